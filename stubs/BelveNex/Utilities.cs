// Stand-in for the BelveNex automation host (not rebuilt): enum markup, labels and conversions.
using System;
using System.Reflection;
using System.Resources;

namespace BelveNex.Utilities.UI.Attributes
{
    /// <summary>The text an enum member is written as in a step's line, and its label resource.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumMarkupAttribute : Attribute
    {
        public string Parameter { get; set; }
        public string LabelResource { get; set; }
        public Type ResourceClass { get; set; }
    }
}

namespace BelveNex.Utilities.UI
{
    using BelveNex.Utilities.UI.Attributes;

    public static class EnumExtensions
    {
        public static EnumMarkupAttribute GetMarkup(this Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            return field == null ? null : field.GetCustomAttribute<EnumMarkupAttribute>();
        }

        /// <summary>The member's label from its resource class, or its name when it has none.</summary>
        public static string GetLabel(this Enum value)
        {
            EnumMarkupAttribute markup = value.GetMarkup();
            if (markup == null || markup.ResourceClass == null || string.IsNullOrEmpty(markup.LabelResource))
                return value.ToString();
            PropertyInfo manager = markup.ResourceClass.GetProperty("ResourceManager", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
            string label = manager == null ? null : ((ResourceManager)manager.GetValue(null)).GetString(markup.LabelResource);
            return label ?? value.ToString();
        }

        /// <summary>The text the member is written as: its markup parameter, else its name.</summary>
        public static string GetParameter(this Enum value)
        {
            EnumMarkupAttribute markup = value.GetMarkup();
            return markup != null && markup.Parameter != null ? markup.Parameter : value.ToString();
        }
    }
}

namespace BelveNex.Utilities.v11
{
    using BelveNex.Utilities.UI;

    public static class StringUtilities
    {
        /// <summary>
        /// The member whose name or markup parameter is the text, ignoring case; the default when
        /// the text is empty or names no member.
        /// </summary>
        public static T StringToEnum<T>(this string text, T defaultValue) where T : struct, Enum
        {
            if (string.IsNullOrEmpty(text)) return defaultValue;
            foreach (T member in Enum.GetValues(typeof(T)))
            {
                if (string.Equals(member.ToString(), text, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(member.GetParameter(), text, StringComparison.OrdinalIgnoreCase))
                    return member;
            }
            return defaultValue;
        }
    }
}
