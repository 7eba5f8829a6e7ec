/*
 * Lists region choices. Each maps to an uppercase code Parameter equal to its member name, and to
 * a label key formed as EnumLabel plus the code plus Region.
 */
using BelveNex.Utilities.UI.Attributes;
using BelveNex.Utilities.UI;

namespace BelveNex.Plugins.Amazon.Actions
{
    /// <summary>
    /// US is 0 and is therefore the enum's default value. Values climb by one through SAE1 at 7,
    /// and because they are explicit, reordering lines keeps each code's number.
    /// </summary>
    public enum S3Regions
    {
        [EnumMarkup(Parameter = "US", LabelResource = "EnumLabelUSRegion", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        US = 0,

        [EnumMarkup(Parameter = "EU", LabelResource = "EnumLabelEURegion", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        EU = 1,

        [EnumMarkup(Parameter = "SFO", LabelResource = "EnumLabelSFORegion", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        SFO = 2,

        [EnumMarkup(Parameter = "USW2", LabelResource = "EnumLabelUSW2Region", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        USW2 = 3,

        [EnumMarkup(Parameter = "APS1", LabelResource = "EnumLabelAPS1Region", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        APS1 = 4,

        [EnumMarkup(Parameter = "APS2", LabelResource = "EnumLabelAPS2Region", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        APS2 = 5,

        [EnumMarkup(Parameter = "APN1", LabelResource = "EnumLabelAPN1Region", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        APN1 = 6,

        [EnumMarkup(Parameter = "SAE1", LabelResource = "EnumLabelSAE1Region", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        SAE1 = 7
    }
}
