/*
 * Lists sensitivity levels, each marked with a lowercase parameter string and the resource class
 * R, but, unlike SQSAttributes, with no label resource key.
 */
using BelveNex.Utilities.UI.Attributes;
using R = BelveNex.Resources.Plugins.Amazon.R;

namespace BelveNex.Plugins.Amazon.Actions
{
    public enum Sensitivity
    {
        [EnumMarkup(ResourceClass = typeof(R), Parameter = "normal")]
        Normal = 0,
        [EnumMarkup(ResourceClass = typeof(R), Parameter = "personal")]
        Personal = 1,
        [EnumMarkup(ResourceClass = typeof(R), Parameter = "private")]
        Private = 2,
        [EnumMarkup(ResourceClass = typeof(R), Parameter = "confidential")]
        Confidential = 3,
    }
}
