/*
 * Three levels centred on zero: Low at -1, Normal at 0 as the default value, and High at 1, each
 * mapped to a lowercase Parameter.
 */
using BelveNex.Utilities.UI.Attributes;
using BelveNex.Utilities.UI;

namespace BelveNex.Plugins.Amazon.Actions
{
    public enum Importance
    {
        [EnumMarkup(Parameter = "low", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        Low = -1,

        [EnumMarkup(Parameter = "normal", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        Normal = 0,

        [EnumMarkup(Parameter = "high", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        High = 1
    }
}
