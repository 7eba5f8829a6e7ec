/*
 * Names the user field a filter uses: login, email or user id.
 */
namespace BelveNex.Plugins.Amazon.Actions
{
    public enum UserFilter
    {
        Login = 0,
        Email = 1,
        UserId = 2
    }
}
