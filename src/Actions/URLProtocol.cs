/*
 * Chooses between HTTP and HTTPS; HTTP has value 0, so a default-initialized value selects plain
 * HTTP.
 */
using BelveNex.Utilities.UI.Attributes;
using BelveNex.Resources.Plugins.Amazon;

namespace BelveNex.Plugins.Amazon.Actions
{
    public enum URLProtocol
    {
        [EnumMarkup(ResourceClass = typeof(R), Parameter = "http")]
        HTTP = 0,
        [EnumMarkup(ResourceClass = typeof(R), Parameter = "https")]
        HTTPS = 1,
    }
}
