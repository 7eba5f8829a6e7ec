/*
 * Lists canned access-control choices. Each has a Parameter in the same PascalCase as its name,
 * plus a label key, and NoACL at 0 is the enum's default value.
 */
using BelveNex.Utilities.UI.Attributes;
using BelveNex.Utilities.UI;

namespace BelveNex.Plugins.Amazon.Actions
{
    public enum CannedACL
    {
        /// <summary>
        /// Label key prefixes vary between EnumLabelCannedACL and EnumLabelCanned, so each key must
        /// be copied exactly as written.
        /// </summary>
        [EnumMarkup(Parameter = "NoACL", LabelResource = "EnumLabelCannedACLNoACL", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        NoACL = 0,

        [EnumMarkup(Parameter = "Private", LabelResource = "EnumLabelCannedPrivate", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        Private = 1,


        [EnumMarkup(Parameter = "PublicRead", LabelResource = "EnumLabelCannedACLPublicRead", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        PublicRead = 2,


        [EnumMarkup(Parameter = "PublicReadWrite", LabelResource = "EnumLabelCannedPublicReadWrite", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        PublicReadWrite = 3,
        

        /// <summary>
        /// The Parameter reads AuthenticateRead while the member is AuthenticatedRead, so matching
        /// by Parameter text needs the attribute's spelling.
        /// </summary>
        [EnumMarkup(Parameter = "AuthenticateRead", LabelResource = "EnumLabelCannedAuthenticateRead", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        AuthenticatedRead = 4,
        

        [EnumMarkup(Parameter = "BucketOwnerRead", LabelResource = "EnumLabelCannedBucketOwnerRead", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        BucketOwnerRead = 5,
        

        [EnumMarkup(Parameter = "BucketOwnerFullControl", LabelResource = "EnumLabelCannedACLBucketOwnerFullControl", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        BucketOwnerFullControl = 6
    }
}
