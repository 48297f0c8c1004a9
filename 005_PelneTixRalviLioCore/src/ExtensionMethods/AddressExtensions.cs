/*
 * Maps an AddressField value to the matching string property of an IAddress, so callers can read
 * one address part chosen at run time.
 */
using PelneTix.RalviLio.Core.Enums;
using PelneTix.RalviLio.Core.Interfaces;

namespace PelneTix.RalviLio.Core.ExtensionMethods
{
    public static class AddressExtensions
    {
        public static string GetField(this IAddress address, AddressField field)
        {
            // A null address gives null instead of throwing, so callers can use this on an absent
            // address.
            if (address == null)
            {
                return null;
            }

            switch (field)
            {
                case AddressField.Line1:
                    return address.AddressLine1;

                case AddressField.Line2:
                    return address.AddressLine2;

                case AddressField.Line3:
                    return address.AddressLine3;

                case AddressField.TownCity:
                    return address.TownCity;

                case AddressField.State:
                    return address.State;

                case AddressField.Postcode:
                    return address.Postcode;

                case AddressField.Country:
                    return address.CountryCode;
            }

            // Reached only by an AddressField value with no case above; it gives null, the same as
            // a null address.
            return null;
        }
    }
}
