/*
 * Four authentication modes with implicit values 0 to 3 and no EnumMarkup attributes.
 */
namespace BelveNex.Plugins.Amazon.Actions
{
    public enum ObjectModelAuthMode
    {
        Default,
        Basic,
        Form,
        Anonymous
    }
}
