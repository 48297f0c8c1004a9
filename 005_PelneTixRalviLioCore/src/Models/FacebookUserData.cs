using PelneTix.Facebook.ConversionsAPI.Model;
using PelneTix.RalviLio.Core.ExtensionMethods;
using PelneTix.RalviLio.Core.Facades;
using PelneTix.RalviLio.Core.Helpers;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Web;

namespace PelneTix.RalviLio.Core.Models;

/// <summary>
/// Short member names are kept as the wire keys; EmitDefaultValue false drops any field left null.
/// </summary>
[DataContract]
public class FacebookUserData
{
	/// <summary>
	/// Email address may be passed as actual text or SHA256 hash.
	/// </summary>
	[DataMember(Name = "em", EmitDefaultValue = false)]
	public string em { get; set; }

	[DataMember(Name = "ph", EmitDefaultValue = false)]
	public string ph { get; set; }

	[DataMember(Name = "ge", EmitDefaultValue = false)]
	public string ge { get; set; }

	[DataMember(Name = "db", EmitDefaultValue = false)]
	public string db { get; set; }

	[DataMember(Name = "ln", EmitDefaultValue = false)]
	public string ln { get; set; }

	[DataMember(Name = "fn", EmitDefaultValue = false)]
	public string fn { get; set; }

	[DataMember(Name = "ct", EmitDefaultValue = false)]
	public string ct { get; set; }

	[DataMember(Name = "country", EmitDefaultValue = false)]
	public string country { get; set; }

	[DataMember(Name = "st", EmitDefaultValue = false)]
	public string st { get; set; }

	[DataMember(Name = "zp", EmitDefaultValue = false)]
	public string zp { get; set; }

	[DataMember(Name = "external_id", EmitDefaultValue = false)]
	public string external_id { get; set; }

	/// <summary>
	/// Client IP address.
	/// </summary>
	[DataMember(Name = "client_ip_address", EmitDefaultValue = false)]
	public string client_ip_address { get; set; }

	/// <summary>
	/// The user agent for the visitor's browser session. For example:
	/// "Mozilla/5.0 (iPhone; CPU iPhone OS 10_3_1 like Mac OS X) AppleWebKit/603.1.30 (KHTML, like Gecko) Version/10.0 Mobile/14E304 Safari/602.1"
	/// </summary>
	[DataMember(Name = "client_user_agent", EmitDefaultValue = false)]
	public string client_user_agent { get; set; }

	/// <summary>
	/// A string which may be passed to the API to match clicks
	/// </summary>
	[DataMember(Name = "fbc", EmitDefaultValue = false)]
	public string fbc { get; set; }

	/// <summary>
	/// A string which may be passed to the API to match browsers
	/// </summary>
	[DataMember(Name = "fbp", EmitDefaultValue = false)]
	public string fbp { get; set; }

	/// <summary>
	/// Passed through unhashed, unlike the personal fields.
	/// </summary>
	[DataMember(Name = "subscription_id", EmitDefaultValue = false)]
	public string subscription_id { get; set; }

	/// <summary>
	/// Return the same object in the form required by the Facebook Conversions API
	/// </summary>
	public UserData ToApiObject()
	{
		// One SHA256 instance is shared by every HashString call below and is disposed once the
		// UserData is built.
		using (var sha256 = SHA256.Create())
		{
			// Names, city, country, state and zip are lower-cased before hashing, so "Smith" and
			// "smith" give the same hash; phone, gender, birth date and external id are hashed as
			// given.
			return new UserData(
					// hash client-sent email addresses, otherwise assume the API client has done this already
					email: sha256.HashString(em?.ToLower()),
					phone: sha256.HashString(ph),
					gender: sha256.HashString(ge),
					dateOfBirth: sha256.HashString(db),
					// hash the following details as they may be sent from the client in plain text
					lastName: sha256.HashString(ln?.ToLower()),
					firstName: sha256.HashString(fn?.ToLower()),
					city: sha256.HashString(ct?.ToLower()),
					country: sha256.HashString(country?.ToLower()),
					state: sha256.HashString(st?.ToLower()),
					zipCode: sha256.HashString(zp?.ToLower()),
					externalId: sha256.HashString(external_id),
					clientIpAddress: !string.IsNullOrWhiteSpace(client_ip_address) ? client_ip_address : HttpHelper.GetUserIP(),
					clientUserAgent: !string.IsNullOrWhiteSpace(client_user_agent) ? client_user_agent : HttpContext.Current?.Request?.UserAgent,
					fbClickId: !string.IsNullOrWhiteSpace(fbc) ? fbc : Cookies.Get("_fbc"),
					fbBrowserId: !string.IsNullOrWhiteSpace(fbp) ? fbp : Cookies.Get("_fbp"),
					subscriptionID: subscription_id
				);
		}
	}
}
