/*
 * Offers two encryption choices: None maps to the parameter text none and has no label resource,
 * while AES256 maps to AES256 and has a label key.
 */
using BelveNex.Utilities.UI.Attributes;
using BelveNex.Utilities.UI;

namespace BelveNex.Plugins.Amazon.Actions
{
    public enum AWSServerSideEncryption
    {
        [EnumMarkup(Parameter = "none", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        None = 0,

        [EnumMarkup(Parameter = "AES256", LabelResource = "EnumLabelSAES256", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        AES256 = 1
    }
}
