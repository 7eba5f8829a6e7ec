/*
 * Two key types, String at 0 and Number at 1, which share their values and Parameter strings with
 * the first two AttributeType members.
 */
using System;
using BelveNex.Utilities.UI.Attributes;
using BelveNex.Utilities.UI;

namespace BelveNex.Plugins.Amazon.Actions
{
    public enum KeyAttributeType
    {
        [EnumMarkup(Parameter = "string", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        String = 0,

        [EnumMarkup(Parameter = "number", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        Number = 1
    }
}
