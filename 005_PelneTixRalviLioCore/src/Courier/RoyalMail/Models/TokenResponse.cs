/*
 * Reply to the token POST; Token becomes the x-rmg-auth-token header.
 */
namespace PelneTix.RalviLio.Core.Courier.RoyalMail.Models
{
    public class TokenResponse
    {
        public string Token { get; set; }
    }
}
