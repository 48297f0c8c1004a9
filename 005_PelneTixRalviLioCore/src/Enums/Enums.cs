/*
 * Declares a product sort order whose members carry Description display labels, and lowercase
 * string constants naming subscription states.
 */
using System.Web;
using System.Web.Security;
using System.ComponentModel;

namespace PelneTix.RalviLio.Core.Enums
{
	public enum AgeCatProductSortOrder
	{
		[Description("Most Popular First")]
		MostPopularFirst = 0,
		[Description("Most Expensive First")]
		MostExpensiveFirst = 1,
		[Description("Least Expensive First")]
		LeastExpensiveFirst = 2
	}

	/// <summary>
	/// Held as string constants rather than enum members, so the values are plain compile-time
	/// text.
	/// </summary>
	public static class SubscriptionStatus
	{
	    public const string Normal = "normal";
	    public const string Unsubscribed = "unsubscribed";
	    public const string DoNotContact = "donotcontact";
	}

}
