/*
 * Maps three storage class choices to the lowercase parameter strings standard, reduced_redundancy
 * and glacier. Only ReducedRedundancy names a LabelResource; the other two carry a Parameter
 * alone.
 */
using BelveNex.Utilities.UI.Attributes;
using BelveNex.Utilities.UI;

namespace BelveNex.Plugins.Amazon.Actions
{
    public enum AWSStorageClass
    {
        [EnumMarkup(Parameter = "standard", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        Standard = 0,

        [EnumMarkup(Parameter = "reduced_redundancy", LabelResource = "EnumLabelSReducedRedundancy", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        ReducedRedundancy = 1,

        [EnumMarkup(Parameter = "glacier", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        Glacier = 2
    }
}
