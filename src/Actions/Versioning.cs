/*
 * Lists two versioning states whose parameter strings keep the capitalized member names, unlike
 * the lowercase parameters elsewhere.
 */
using BelveNex.Utilities.UI.Attributes;
using BelveNex.Resources.Plugins.Amazon;

namespace BelveNex.Plugins.Amazon.Actions
{
    public enum Versioning
    {
        [EnumMarkup(ResourceClass = typeof(R), Parameter = "Enabled")]
        Enabled = 0,
        [EnumMarkup(ResourceClass = typeof(R), Parameter = "Suspended")]
        Suspended = 1,
    }
}
