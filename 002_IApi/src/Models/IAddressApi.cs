/*
 * Address shape used for both the billing and the shipping address of IOrderApi; street lines are
 * an array, so their count can vary, as in UpdateAddress.
 */
namespace IApi.Models
{
    public interface IAddressApi
    {
        int Id { get; set; }
        string City { get; set; }
        string Country { get; set; }
        string FirstName { get; set; }
        string LastName { get; set; }
        string Email { get; set; }
        string PhoneNumber { get; set; }
        string Postcode { get; set; }
        string SpecialInstructions { get; set; }
        string[] AddressLines { get; set; }
    }
}
