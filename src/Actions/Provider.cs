/*
 * Two provider choices: Custom at 0 maps to custom, and Session_Based at 1 maps to session_based
 * and has its own label key.
 */
using BelveNex.Utilities.UI.Attributes;
using BelveNex.Utilities.UI;

namespace BelveNex.Plugins.Amazon.Actions
{
    public enum Provider
    {
        [EnumMarkup(Parameter = "custom", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        Custom = 0,

        [EnumMarkup(Parameter = "session_based", LabelResource = "EnumLabelSessionBased", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        Session_Based = 1
    }
}
