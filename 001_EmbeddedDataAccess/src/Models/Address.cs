/*
 * Holds contact details and a postal address, copied from an API-side address or set directly, and
 * prints the address as newline-separated text. Name is computed from the two name parts and
 * marked BsonIgnore, so LiteDB does not store it.
 */
using System;
using IDataAccess.Models;
using LiteDB;
using System.Linq;
using IApi.Models;

namespace EmbeddedDataAccess.Models
{
    public class Address : IAddress
    {
        public Address() { }
        /// <summary>
        /// A null source leaves every property at its default value.
        /// </summary>
        public Address(IAddressApi address)
        {
            if (address != null)
            {
                Id = address.Id;
                FirstName = address.FirstName;
                LastName = address.LastName;
                Email = address.Email;
                PhoneNumber = address.PhoneNumber;
               
                AddressLines = address.AddressLines;
                City = address.City;
                Postcode = address.Postcode;
                SpecialInstructions = address.SpecialInstructions;
                Country = address.Country;
            }
        }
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

        public string PrintForWeb()
        {
            // Blank lines after the first are skipped. City and Postcode each get their own line
            // when not blank, and Country ends the text with no newline after it. For example,
            // lines ["A", " ", "B"] start the text as "A\nB\n".
            return (AddressLines == null?"" :AddressLines.Aggregate((a,b)=> (string.IsNullOrWhiteSpace(b)?(string.IsNullOrWhiteSpace(a)?"":a):($"{a}\n{b}")))+"\n")
                + (string.IsNullOrWhiteSpace(City)?"":City+"\n")
                +(string.IsNullOrWhiteSpace(Postcode)?"":Postcode+"\n")
                + Country;
        }

        [BsonIgnore]
        public string Name { get {
                // When both names are empty this gives a single space, which Order.HasWarning
                // treats as too short.
                return FirstName + " " + LastName;
            } }

        public bool IsBFPO()
        {
            // Checks only whether the trimmed postcode starts with BF1 or BF2, and the comparison
            // is case-sensitive.
            return (Postcode.Trim().StartsWith("BF1") || Postcode.Trim().StartsWith("BF2"));
        }
    }
}
