/*
 * Turns FontAwesomeIcon values into CSS class names by reading an IconId attribute on each enum
 * member through reflection, keeping results in a thread-safe dictionary shared by all callers.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;

namespace PelneTix.RalviLio.Core.Enums
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
    class IconIdAttribute : Attribute
    {
        public IconIdAttribute(string id)
        {
            Id = id;
        }

        public string Id { get; set; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
    class IconCategoryAttribute : Attribute
    {
        public IconCategoryAttribute(string category)
        {
            Category = category;
        }

        public string Category { get; set; }
    }
    /// <summary>
    /// Icons that pages show; each member names its icon with IconId. None are used yet.
    /// </summary>
    public enum FontAwesomeIcon
    {
    }

    public static class FontAwesomeIconExtensions
    {
        //cache the names so we can then render these very quickly
        static ConcurrentDictionary<FontAwesomeIcon, string> classNames = new ConcurrentDictionary<FontAwesomeIcon, string>();

        public static string CssClass(this FontAwesomeIcon icon)
        {
            return classNames.GetOrAdd(icon, (key) =>
            {
                MemberInfo[] memInfo = typeof(FontAwesomeIcon).GetMember(key.ToString());
                object[] attributes = memInfo[0].GetCustomAttributes(typeof(IconIdAttribute), false);

                // A member without IconId and an IconId of null both fall back to "fa-page";
                // IconId("home") gives "fa-home".
                if (attributes.Length == 0)
                    return "fa-page";

                var iconId = ((IconIdAttribute)attributes[0]).Id;

                return "fa-" + (iconId ?? "page");

            });
        }
    }
}
