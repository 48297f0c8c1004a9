namespace IDataAccess.Models
{
    /// <summary>
    /// A billing or shipping address of a local order.
    /// </summary>
    public interface IAddress
    {
        string FirstName { get; }
        string LastName { get; }
        /// <summary>
        /// First and last name joined by a space.
        /// </summary>
        string Name { get; }
        string Email { get; }
        string PhoneNumber { get; }
        string[] AddressLines { get; }
        string City { get; }
        string Postcode { get; }
        string SpecialInstructions { get; }
        string Country { get; }

        /// <summary>
        /// The address as lines joined by newlines, blank lines left out.
        /// </summary>
        string PrintForWeb();

        /// <summary>
        /// True for a British Forces (BFPO) postcode.
        /// </summary>
        bool IsBFPO();
    }
}
