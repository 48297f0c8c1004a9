/*
 * EmailSettings holds a subscription thank-you page ID and a child model for the lost-password
 * follow-up email, which GetSettingsModel builds once and then caches. ActionEmailSettings adds
 * button text to the subject and body that GenericEmailSettings provides.
 */
namespace PelneTix.RalviLio.Core.Settings
{
    public class EmailSettings : BaseSettings
    {
        /// <summary>
        /// CallerMemberName supplies "LostPasswordFollowup", so the child's keys become, for
        /// example, "EmailSettings.LostPasswordFollowup.Subject".
        /// </summary>
        public ActionEmailSettings LostPasswordFollowup => GetSettingsModel<ActionEmailSettings>();

        public int? SubscriptionThankYouPageID
        {
            // Null when the value is unset or is not an integer.
            get => Int(nameof(SubscriptionThankYouPageID));
            set => Set(nameof(SubscriptionThankYouPageID), value);
        }
    }

    public class ActionEmailSettings : GenericEmailSettings
    {
        public string ButtonText
        {
            get => Get(nameof(ButtonText));
            set => Set(nameof(ButtonText), value);
        }
    }

    public class GenericEmailSettings : BaseSettings
    {
        public string Subject
        {
            get => Get(nameof(Subject));
            set => Set(nameof(Subject), value);
        }

        public string Body
        {
            get => Get(nameof(Body));
            set => Set(nameof(Body), value);
        }
    }
}
