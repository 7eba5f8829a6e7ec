/*
 * Two directive choices with implicit values, Copy at 0 and Replace at 1, whose Parameter strings
 * match the member names exactly.
 */
using BelveNex.Utilities.UI.Attributes;
using BelveNex.Utilities.UI;

namespace BelveNex.Plugins.Amazon.Actions
{
    public enum MetaDataDirective
    {
        [EnumMarkup(Parameter = "Copy", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        Copy,

        [EnumMarkup(Parameter = "Replace", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        Replace
    }
}
