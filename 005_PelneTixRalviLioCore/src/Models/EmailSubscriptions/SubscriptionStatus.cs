/*
 * Represents an email subscription status as one of three shared instances rather than an enum;
 * FromString maps stored text to them and ToString gives the text back.
 */
namespace PelneTix.RalviLio.Core.Models.EmailSubscriptions
{
	public class SubscriptionStatus
	{
		// we could probably use enumeration classes
		// but this is simple enough
		private const string normal = "normal";
		private const string unsubscribed = "unsubscribed";
		private const string donotcontract = "donotcontact";

		public static readonly SubscriptionStatus Normal = new SubscriptionStatus("normal");
		public static readonly SubscriptionStatus Unsubscribed = new SubscriptionStatus("unsubscribed");
		public static readonly SubscriptionStatus DoNotContact = new SubscriptionStatus("donotcontact");

		private string Value { get; set; }

		private SubscriptionStatus(string value)
		{
			this.Value = value;
		}

		/// <summary>
		/// Matching is exact and case-sensitive; any other text, null included, returns null.
		/// Results are the shared instances, so reference comparison works.
		/// </summary>
		public static SubscriptionStatus FromString(string value)
		{
			switch (value)
			{
				case normal: return Normal;
				case unsubscribed: return Unsubscribed;
				case donotcontract: return DoNotContact;
				default: return null;
			}
		}

		public override string ToString()
		{
			return Value;
		}
	}
}
