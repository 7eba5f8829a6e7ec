/*
 * Lists instance type choices, pairing each member with its dotted type name as Parameter and with
 * a label resource key.
 */
using BelveNex.Utilities.UI.Attributes;
using BelveNex.Utilities.UI;

namespace BelveNex.Plugins.Amazon.Actions
{
    /// <summary>
    /// Member names drop the dot, since identifiers cannot contain one: m1.small becomes m1small
    /// with value 0, and m2.4xlarge becomes m24xlarge with value 6.
    /// </summary>
    public enum AWSEC2InstanceType
    {
        [EnumMarkup(Parameter = "m1.small", LabelResource = "EnumLabelm1small", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        m1small = 0,

        [EnumMarkup(Parameter = "c1.medium", LabelResource = "EnumLabelc1medium", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        c1medium = 1,

        [EnumMarkup(Parameter = "m1.large", LabelResource = "EnumLabelm1large", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        m1large = 2,

        [EnumMarkup(Parameter = "m1.xlarge", LabelResource = "EnumLabelm1xlarge", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        m1xlarge = 3,

        [EnumMarkup(Parameter = "m2.xlarge", LabelResource = "EnumLabelm2xlarge", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        m2xlarge = 4,

        [EnumMarkup(Parameter = "m2.2xlarge", LabelResource = "EnumLabelm22xlarge", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        m22xlarge = 5,

        [EnumMarkup(Parameter = "m2.4xlarge", LabelResource = "EnumLabelm24xlarge", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        m24xlarge = 6,

        /// <summary>
        /// c1xlarge takes 7 at the end, so the two c1 entries are not adjacent by value, and value
        /// order does not follow type family.
        /// </summary>
        [EnumMarkup(Parameter = "c1.xlarge", LabelResource = "EnumLabelc1xlarge", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        c1xlarge = 7
    }
}
