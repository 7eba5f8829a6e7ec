/*
 * Seven comparison choices, each mapped to a lowercase run-together Parameter such as
 * lessthanorequal.
 */
using BelveNex.Utilities.UI.Attributes;
using BelveNex.Utilities.UI;

namespace BelveNex.Plugins.Amazon.Actions
{
    /// <summary>
    /// Values run from 0 to 6 in declaration order, from Equal through the four inequality
    /// operators to BeginsWith and Between, and no member has a label key.
    /// </summary>
    public enum RangeOperator
    {
        [EnumMarkup(Parameter = "equal", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        Equal = 0,

        [EnumMarkup(Parameter = "lessthanorequal", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        LessThanOrEqual = 1,

        [EnumMarkup(Parameter = "lessthan", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        LessThan = 2,

        [EnumMarkup(Parameter = "greaterthanorequal", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        GreaterThanOrEqual = 3,

        [EnumMarkup(Parameter = "greaterthan", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        GreaterThan = 4,

        [EnumMarkup(Parameter = "beginswith", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        BeginsWith = 5,

        [EnumMarkup(Parameter = "between", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        Between = 6
    }
}
