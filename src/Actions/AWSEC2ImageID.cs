/*
 * Lists the machine image IDs offered as choices. An EnumMarkup attribute ties each member to the
 * exact hyphenated ID string as its Parameter, to a LabelResource key, and to the Amazon resource
 * class. Member names are the ID with the hyphen dropped, because a C# identifier cannot contain
 * one.
 */
using BelveNex.Utilities.UI.Attributes;
using BelveNex.Utilities.UI;

namespace BelveNex.Plugins.Amazon.Actions
{
    /// <summary>
    /// Values run from 0 to 8 and are set explicitly, so reordering members leaves each stored
    /// integer unchanged, while renumbering a member changes what an existing stored value maps to.
    /// </summary>
    public enum AWSEC2ImageID
    {
        [EnumMarkup(Parameter = "ami-b232d0db", LabelResource = "EnumLabelamib232d0db", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        amib232d0db = 0,

        [EnumMarkup(Parameter = "ami-22b0534b", LabelResource = "EnumLabelami22b0534b", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        ami22b0534b = 1,

        [EnumMarkup(Parameter = "ami-2cb05345", LabelResource = "EnumLabelami2cb05345", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        ami2cb05345 = 2,

        [EnumMarkup(Parameter = "ami-84db39ed", LabelResource = "EnumLabelami84db39ed", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        ami84db39ed = 3,

        [EnumMarkup(Parameter = "ami-86db39ef", LabelResource = "EnumLabelami86db39ef", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        ami86db39ef = 4,

        [EnumMarkup(Parameter = "ami-69c32f00", LabelResource = "EnumLabelami69c32f00", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        ami69c32f00 = 5,

        [EnumMarkup(Parameter = "ami-45c22e2c", LabelResource = "EnumLabelami45c22e2c", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        ami45c22e2c = 6,

        [EnumMarkup(Parameter = "ami-cdc22ea4", LabelResource = "EnumLabelamicdc22ea4", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        amicdc22ea4 = 7,

        [EnumMarkup(Parameter = "ami-2bc32f42", LabelResource = "EnumLabelami2bc32f42", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        ami2bc32f42 = 8
    }
}
