/*
 * Three proxy choices, from Default at 0 to Http at 2, whose EnumMarkup names the Common resource
 * class rather than the Amazon one used by the other enums here.
 */
using BelveNex.Utilities.UI.Attributes;
using BelveNex.Utilities.UI;

namespace BelveNex.Plugins.Amazon.Actions
{
    public enum ProxyType
    {
        [EnumMarkup(Parameter = "default", LabelResource = "EnumLabelProxyDefault", ResourceClass = typeof(Resources.Plugins.Common.R))]
        Default = 0,

        [EnumMarkup(Parameter = "none", LabelResource = "EnumLabelProxyNone", ResourceClass = typeof(Resources.Plugins.Common.R))]
        None = 1,

        [EnumMarkup(Parameter = "http", LabelResource = "EnumLabelProxyHttp", ResourceClass = typeof(Resources.Plugins.Common.R))]
        Http = 2
    }
}
