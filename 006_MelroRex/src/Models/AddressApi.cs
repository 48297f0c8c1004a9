/*
 * Address record for an order, read from the server as part of an order and sent by UpdateAddress,
 * which sets only the id, names, lines, city and postcode.
 */
using IApi.Models;

namespace MelroRex.Models
{
    public class AddressApi : IAddressApi
    {
        public int Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public string[] AddressLines { get; set; }
        public string City { get; set; }
        public string Postcode { get; set; }
        public string SpecialInstructions { get; set; }
        public string Country { get; set; }
    }
}
