/*
 * Three-way filter in which only DoesNotMatter carries EnumMarkup; Yes and No take values 1 and 2
 * with no attribute.
 */
using BelveNex.Utilities.UI.Attributes;
using BelveNex.Utilities.UI;

namespace BelveNex.Plugins.Amazon.Actions
{
    public enum BoolFilter
    {
        [EnumMarkup(Parameter = "doesnotmatter", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        DoesNotMatter = 0,

        Yes = 1,

        No = 2
    }
}
