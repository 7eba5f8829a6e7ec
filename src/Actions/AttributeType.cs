/*
 * Four attribute value types, each mapped by EnumMarkup to a lowercase Parameter with no label
 * key. The first two entries share values and parameter strings with KeyAttributeType, so the two
 * enums agree on string and number.
 */
using System;
using BelveNex.Utilities.UI.Attributes;
using BelveNex.Utilities.UI;

namespace BelveNex.Plugins.Amazon.Actions
{
    public enum AttributeType
    {
        [EnumMarkup(Parameter = "string", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        String = 0,

        [EnumMarkup(Parameter = "number", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        Number = 1,

        [EnumMarkup(Parameter = "stringset", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        StringSet = 2,

        [EnumMarkup(Parameter = "numberset", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        NumberSet = 3
    }
}
