/*
 * Converts Gender values to and from the strings and booleans used elsewhere: sales identifiers,
 * category labels, customer kid labels and a nullable bool where true is Boy, false is Girl and
 * null is Neuter.
 */
using System;

namespace PelneTix.RalviLio.Core.Enums
{
	public static class GenderExtensions
	{
		public static string ToSalesIdentifier(this Gender gender)
		{
			switch (gender)
			{
				case Gender.Boy:
					return "boys";
				case Gender.Girl:
					return "girls";
				// Any value other than Boy or Girl, including Neuter, gives "neut".
				default:
					return "neut";
			}
		}

        public static string ToSalesIdentifier(this Gender? gender)
        {
            // A null gender gives the "all" identifier rather than a gender.
            return gender != null ? gender.Value.ToSalesIdentifier() : SalesIdentifier.All;
        }

        public static string ToCategoryDescription(this Gender gender)
        {
            switch (gender)
            {
                case Gender.Boy:
                    return "Boys";
                case Gender.Girl:
                    return "Girls";
                default:
                    return "Neutral";
            }
        }

		public static string ToCustomerKidGender(this Gender gender)
		{
			switch (gender)
			{
				case Gender.Boy:
					return "Boy";
				case Gender.Girl:
					return "Girl";
			}
			return "Neut";
		}


		public static string ToCategoryDescription(this Gender? gender)
        {
            return gender != null ? gender.Value.ToCategoryDescription() : "All";
        }

		public static Gender AsEnum(this string gender)
		{
			// Accepts "Neut" in any case, the text ToCustomerKidGender emits for non-Boy, non-Girl
			// values; other text goes to Enum.Parse, which is case-sensitive and throws on null or
			// unknown names.
			return string.Equals(gender, "Neut", StringComparison.OrdinalIgnoreCase) ? Gender.Neuter : (Gender)Enum.Parse(typeof(Gender), gender);
		}

        public static bool? ToBool(this Gender gender)
        {
            switch (gender)
            {
            case Gender.Boy: return true;
            case Gender.Girl: return false;
            }
            return null;
        }
        public static bool? ToBool(this Gender? gender)
        {
            return gender == null ? null : ToBool(gender.Value); 
        }
        /// <summary>
        /// Round-trips with ToBool: Neuter maps to null and back to Neuter.
        /// </summary>
        public static Gender AsGender(this bool? gender)
        {
            return gender == null ? Gender.Neuter : (gender == true ? Gender.Boy : Gender.Girl); 
        }
    }
}
