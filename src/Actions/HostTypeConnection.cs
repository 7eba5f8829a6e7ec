/*
 * Two connection choices, Host at 0 and Session at 1, each mapped to a lowercase Parameter with no
 * label key.
 */
using BelveNex.Utilities.UI.Attributes;
using BelveNex.Utilities.UI;

namespace BelveNex.Plugins.Amazon.Actions
{
    public enum HostTypeConnection
    {
        [EnumMarkup(Parameter = "host", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        Host = 0,

        [EnumMarkup(Parameter = "session", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        Session = 1
    }
}
