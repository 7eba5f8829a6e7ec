/*
 * Moves one public IP setting between a saved parameter block, under PUBLICIP, and a notifying
 * property, after the base class handles its own keys. RPublicIP is the checked read.
 */
namespace BelveNex.Plugins.Amazon.Binders.EC2
{
    using BelveNex.Plugins.Amazon.Binders;
    using BelveNex.Plugins.Amazon.Actions;

    public class ReleaseAddressBinder : SessionBinder
    {
        #region Fields

        private string _PublicIP;
        #endregion

        #region Properties
     

        public string PublicIP
        {
            get { return _PublicIP; }
            set { _PublicIP = value; RaisePropertyChanged(nameof(PublicIP)); }
        }
        #endregion

        #region Required Properties

        public string RPublicIP
        {
            // Null, empty or whitespace-only text throws with the PUBLICIP key name; otherwise the
            // text is returned as held.
            get { if (string.IsNullOrWhiteSpace(PublicIP)) throw new MissingRequiredParameterException("PUBLICIP"); return PublicIP; }
        }
        #endregion

        #region Methods

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            PublicIP = p.GetString("PUBLICIP");
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set("PUBLICIP", PublicIP);
        }

        #endregion
    }
}
