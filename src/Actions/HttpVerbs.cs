/*
 * Four HTTP methods in the order Put, Get, Head, Delete with values 0 to 3, each mapped to a
 * capitalised Parameter. The enum is named HTTPVerbs, not after the file.
 */
using BelveNex.Utilities.UI.Attributes;
using BelveNex.Utilities.UI;

namespace BelveNex.Plugins.Amazon.Actions
{
    public enum HTTPVerbs
    {
        [EnumMarkup(Parameter = "Put", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        Put = 0,

        [EnumMarkup(Parameter = "Get", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        Get = 1,

        [EnumMarkup(Parameter = "Head", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        Head = 2,

        [EnumMarkup(Parameter = "Delete", ResourceClass = typeof(Resources.Plugins.Amazon.R))]
        Delete = 3
    }
}
