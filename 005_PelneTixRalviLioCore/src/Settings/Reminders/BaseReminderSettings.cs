/*
 * Sender, reply-to and subject settings shared by reminders, each stored under its property name.
 * They are virtual so subclasses can override them.
 */
namespace PelneTix.RalviLio.Core.Settings.Reminders
{
	public class BaseReminderSettings : BaseSettings
	{
		public virtual string FromAddress { get => Get(nameof(FromAddress)); set => Set(nameof(FromAddress), value); }
		public virtual string ReplyToAddress { get => Get(nameof(ReplyToAddress)); set => Set(nameof(ReplyToAddress), value); }
		public virtual string Subject { get => Get(nameof(Subject)); set => Set(nameof(Subject), value); }
	}
}
