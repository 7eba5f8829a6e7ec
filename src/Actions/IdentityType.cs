/*
 * Two identity kinds with implicit values, EmailAddress at 0 and Domain at 1, whose Parameter
 * strings email and domain differ from the member names.
 */
using BelveNex.Utilities.UI.Attributes;
using BelveNex.Utilities.UI;

namespace BelveNex.Plugins.Amazon.Actions
{
    public enum IdentityType
    {
        [EnumMarkup(Parameter = "email", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        EmailAddress,

        [EnumMarkup(Parameter = "domain", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        Domain
    }
}
