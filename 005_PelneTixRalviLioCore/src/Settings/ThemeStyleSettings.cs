/*
 * Holds one theme's title, subtitle and HTML snippets for the header, the Feefo call-to-action and
 * the footer, and renders them with fallback to the Default theme. Each render method returns the
 * theme's own value when it is non-empty. Otherwise a non-default theme calls the Default theme's
 * same method, and the Default theme returns its own empty value, which ends the recursion.
 */
using System;
using System.Collections.Generic;
using PelneTix.RalviLio.Core.Facades;

namespace PelneTix.RalviLio.Core.Settings
{
    public class ThemeStyleSettings : BaseSettings
    {
        public string Title
        {
            get => Get(nameof(Title), "");
            set => Set(nameof(Title), value);
        }

        public string Subtitle
        {
            get => Get(nameof(Subtitle), "");
            set => Set(nameof(Subtitle), value);
        }

        public string WebsiteHeaderHTMLTemplate
        {
            get => Get(nameof(WebsiteHeaderHTMLTemplate), "");
            set => Set(nameof(WebsiteHeaderHTMLTemplate), value);
        }

        public string HomePageFeefoCTAHTML
        {
            get => Get(nameof(HomePageFeefoCTAHTML), "");
            set => Set(nameof(HomePageFeefoCTAHTML), value);
        }

        public string FooterHTML
        {
            get => Get(nameof(FooterHTML), "");
            set => Set(nameof(FooterHTML), value);
        }

        /// <summary>
        /// Caller pairs are applied before {title} and {subtitle}, so a caller value that contains
        /// "{title}" is itself replaced. For example, the template "&lt;h1&gt;{title}&lt;/h1&gt;"
        /// with Title "Sale" gives "&lt;h1&gt;Sale&lt;/h1&gt;".
        /// </summary>
        public string RenderHeader(List<Tuple<string, string>> replacements)
        {
            var html = WebsiteHeaderHTMLTemplate;
            if (!string.IsNullOrEmpty(html))
            {
                if (replacements == null)
                    replacements = new List<Tuple<string, string>>();

                // Appends to the caller's own list, so it grows by two entries on each call, and a
                // list reused across calls carries the earlier pairs along.
                replacements.Add(new Tuple<string, string>("{title}", Title));
                replacements.Add(new Tuple<string, string>("{subtitle}", Subtitle));

                foreach (var replacement in replacements)
                {
                    html = html.Replace(replacement.Item1, replacement.Item2);
                }

                return html;
            }

            // The Default theme's own empty template is returned as it is.
            return Name == Core.Facades.Settings.Themes.Default.Name ? html : Core.Facades.Settings.Themes.Default.RenderHeader(replacements);
        }

        public string RenderFeefoCTA_Html()
        {
            if (!string.IsNullOrEmpty(HomePageFeefoCTAHTML)) return HomePageFeefoCTAHTML;

            // Compares names rather than instances, because each theme model is identified by its
            // "ThemeStyles.x" key name.
            return Name == Core.Facades.Settings.Themes.Default.Name ? HomePageFeefoCTAHTML : Core.Facades.Settings.Themes.Default.RenderFeefoCTA_Html();
        }

        public string RenderFooterHtml()
        {
            if (!string.IsNullOrEmpty(FooterHTML)) return FooterHTML;

            return Name == Core.Facades.Settings.Themes.Default.Name ? FooterHTML : Core.Facades.Settings.Themes.Default.RenderFooterHtml();
        }
    }
}
