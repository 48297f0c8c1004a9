/*
 * Stores Google feed credentials, a custom category list and a flag that limits output to the top
 * 100 custom categories. Username and Password have no fallback and can read as null, while
 * CustomCategoryList reads as "" when unset.
 */
namespace PelneTix.RalviLio.Core.Settings
{
    public class GoogleFeedSettings : BaseSettings
    {
        public virtual string Username
        {
            get => Get(nameof(Username));
            set => Set(nameof(Username), value);
        }

        public virtual string Password
        {
            get => Get(nameof(Password));
            set => Set(nameof(Password), value);
        }

        public virtual string CustomCategoryList
        {
            get => Get(nameof(CustomCategoryList), "");
            set => Set(nameof(CustomCategoryList), value);
        }

        public virtual bool OnlyShowTop100CustomCategories
        {
            get => Boolean(nameof(OnlyShowTop100CustomCategories)) ?? false;
            set => Set(nameof(OnlyShowTop100CustomCategories), value);
        }
    }
}
