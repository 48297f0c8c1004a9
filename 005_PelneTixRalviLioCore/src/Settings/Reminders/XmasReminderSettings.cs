/*
 * Adds the Christmas reminder's opening title, opening text and bottom text to the inherited
 * sender and subject settings, each stored under its property name.
 */
namespace PelneTix.RalviLio.Core.Settings.Reminders
{
	public class XmasReminderSettings : BaseReminderSettings
	{
		public virtual string OpeningText { get => Get(nameof(OpeningText)); set => Set(nameof(OpeningText), value); }
		public virtual string OpeningTitle { get => Get(nameof(OpeningTitle)); set => Set(nameof(OpeningTitle), value); }
		public virtual string BottomText { get => Get(nameof(BottomText)); set => Set(nameof(BottomText), value); }
	}
}
