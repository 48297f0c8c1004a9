using System.Runtime.Serialization;

namespace RalviLio.PostageOrderingApiClient.Model
{
    /// <summary>
    /// A postal address with its contact.
    /// </summary>
    [DataContract(Name = "Address")]
    public class Address
    {
        /// <summary>
        /// Name of the addressee.
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Email of the addressee.
        /// </summary>
        [DataMember(Name = "email")]
        public string Email { get; set; }

        /// <summary>
        /// Phone number of the addressee.
        /// </summary>
        [DataMember(Name = "phoneNumber")]
        public string PhoneNumber { get; set; }

        /// <summary>
        /// Address printed on the sheets as given; empty when not printed.
        /// </summary>
        [DataMember(Name = "printedAddress")]
        public string PrintedAddress { get; set; }

        /// <summary>
        /// First address line.
        /// </summary>
        [DataMember(Name = "addressLine1")]
        public string AddressLine1 { get; set; }

        /// <summary>
        /// Second address line.
        /// </summary>
        [DataMember(Name = "addressLine2")]
        public string AddressLine2 { get; set; }

        /// <summary>
        /// Third address line.
        /// </summary>
        [DataMember(Name = "addressLine3")]
        public string AddressLine3 { get; set; }

        /// <summary>
        /// Town.
        /// </summary>
        [DataMember(Name = "town")]
        public string Town { get; set; }

        /// <summary>
        /// Postcode.
        /// </summary>
        [DataMember(Name = "postcode")]
        public string Postcode { get; set; }

        /// <summary>
        /// Country.
        /// </summary>
        [DataMember(Name = "country")]
        public string Country { get; set; }
    }
}
