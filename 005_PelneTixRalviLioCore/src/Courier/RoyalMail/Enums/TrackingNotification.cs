/*
 * Channels for tracking notices: email, text message, or both together.
 */
namespace PelneTix.RalviLio.Core.Courier.RoyalMail.Enums
{
    public enum TrackingNotification
    {
        Email,
        SMS,
        EmailAndSMS
    }
}
