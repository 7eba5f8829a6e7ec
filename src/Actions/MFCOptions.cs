/*
 * Three-way choice mapped to does_not_matter, yes and no; only DoesntMatter, the default at 0,
 * names a label key.
 */
using BelveNex.Utilities.UI.Attributes;
using BelveNex.Utilities.UI;

namespace BelveNex.Plugins.Amazon.Actions
{
    public enum MFCOptions
    {
        [EnumMarkup(Parameter = "does_not_matter", LabelResource = "EnumLabelDoesntMatter", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        DoesntMatter = 0,

        [EnumMarkup(Parameter = "yes", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        Yes = 1,

        [EnumMarkup(Parameter = "no", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        No = 2
    }
}
