/*
 * Distinguishes two SharePoint server generations by numeric value, with no markup attributes.
 */
namespace BelveNex.Plugins.Amazon.Actions
{
    public enum ServerType
    {
        SharePoint2010 = 0,
        SharePoint2007 = 1
    }
}
