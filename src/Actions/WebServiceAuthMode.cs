/*
 * Lists authentication modes; None has value 3, so a default-initialized value is Basic, not None.
 */
namespace BelveNex.Plugins.Amazon.Actions
{
    public enum WebServiceAuthMode
    {
        Basic = 0,

        Digest = 1,

        Proprietary = 2,

        None = 3,

        Ntlm = 4,
    }
}
