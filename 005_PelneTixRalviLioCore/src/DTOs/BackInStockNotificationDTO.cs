/*
 * Describes a back-in-stock alert request: the product, an email, and an optional customer ID, age
 * and gender.
 */
namespace PelneTix.RalviLio.Core.DTOs
{
    public class BackInStockNotificationDTO
    {
        public int ProductID { get; set; }
        public string Gender { get; set; }
        public int? Age { get; set; }
        public string Email { get; set; }
        public int? CustomerID { get; set; }
    }
}
