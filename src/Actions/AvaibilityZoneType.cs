/*
 * Lists zone choices. NoPreference at 0 carries the parameter text No Preference, with a space,
 * and the other five map to us-east-1a through us-east-1e at values 1 to 5.
 */
using BelveNex.Utilities.UI.Attributes;
using BelveNex.Utilities.UI;

namespace BelveNex.Plugins.Amazon.Actions
{
    public enum AvaibilityZoneType
    {
        [EnumMarkup(Parameter = "No Preference", LabelResource = "ActivityEC2NoPreference", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        NoPreference = 0,

        [EnumMarkup(Parameter = "us-east-1a", LabelResource = "ActivityEC2Useast1a", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        Useast1a = 1,

        [EnumMarkup(Parameter = "us-east-1b", LabelResource = "ActivityEC2Useast1b", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        Useast1b = 2,

        [EnumMarkup(Parameter = "us-east-1c", LabelResource = "ActivityEC2Useast1c", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        Useast1c = 3,

        /// <summary>
        /// This label key ends in an extra P, unlike the other zone keys, so the resource entry
        /// must be named ActivityEC2Useast1dP.
        /// </summary>
        [EnumMarkup(Parameter = "us-east-1d", LabelResource = "ActivityEC2Useast1dP", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        Useast1d = 4,

        [EnumMarkup(Parameter = "us-east-1e", LabelResource = "ActivityEC2Useast1e", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        Useast1e = 5
    }
}
