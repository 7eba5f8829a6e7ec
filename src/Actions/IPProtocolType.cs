/*
 * Three protocol choices, TCP, UDP and ICMP, at values 0 to 2. Each maps to an uppercase Parameter
 * and to a label key in the ActivityEC2 family that the zone choices also use.
 */
using BelveNex.Utilities.UI.Attributes;
using BelveNex.Utilities.UI;

namespace BelveNex.Plugins.Amazon.Actions
{
    public enum IPProtocolType
    {
        [EnumMarkup(Parameter = "TCP", LabelResource = "ActivityEC2TCP", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        TCP = 0,

        [EnumMarkup(Parameter = "UDP", LabelResource = "ActivityEC2UDP", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        UDP = 1,

        [EnumMarkup(Parameter = "ICMP", LabelResource = "ActivityEC2ICMP", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        ICMP = 2
    }
}
