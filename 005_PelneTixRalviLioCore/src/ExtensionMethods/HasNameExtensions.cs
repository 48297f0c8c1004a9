using System;
using PelneTix.RalviLio.Core.ExtensionMethods;
using PelneTix.RalviLio.Core.Interfaces;

namespace PelneTix.RalviLio.Core.ExtensionMethods
{
    /// <summary>
    /// A static class of extended methods of the <see cref="IHasName"/> interface
    /// </summary>
    public static class HasNameExtensions
    {
        /// <summary>
        /// Joins a first and last name together to make one full name
        /// </summary>
        /// <param name="self">The object with a forst and last name</param>
        /// <returns>The full name, but removes any preceding or trailing space incase on is missing</returns> 
        public static string FullName(this IHasName self)
        {
            // A null object gives a null name, not an empty string.
            if (self == null)
                return null;

            // Trim removes the joining space when one part is missing, so "Ann" with no last name
            // gives "Ann".
            return $"{self.FirstName} {self.LastName}".Trim();
        }

        /// <summary>
        /// Determines wether an object has had a name populated
        /// </summary>
        /// <param name="self">The object to determine a name
        /// </param>
        /// <returns>Returns true if the object has a name populated; otherwise false.
        /// Also returns false if the name is a pre| signup name </returns>
        public static bool HasName(this IHasName self)
        {
            if (self == null)
                return false;

            var fullName = self.FullName();

            // Placeholder names given to unfinished accounts count as no name.
            return (!string.IsNullOrEmpty(fullName) && fullName != "Pre Account" && fullName != "New Customer");
        }
    }
}
