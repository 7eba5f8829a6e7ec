/*
 * Moves a public IP and an instance ID between a saved parameter block, under PUBLICIP and
 * INSTANCEID, and two notifying properties. Load and Save call the base class before touching
 * these keys, and the R-prefixed getters give checked reads that reject blank values.
 */
namespace BelveNex.Plugins.Amazon.Binders.EC2
{
    #region using statements

    using BelveNex.Plugins.Amazon.Binders;
    using BelveNex.Plugins.Amazon.Actions;

    #endregion

    /// <summary>
    /// Holds the public address and the instance it should be bound to.
    /// </summary>
    public class AssociateAddressBinder : SessionBinder
    {
        #region Fields

        private string _PublicIP;
        private string _InstanceID;

        #endregion

        #region Properties
     

        public string PublicIP
        {
            get { return _PublicIP; }
            set { _PublicIP = value; RaisePropertyChanged(nameof(PublicIP)); }
        }

        public string InstanceID
        {
            get { return _InstanceID; }
            set { _InstanceID = value; RaisePropertyChanged(nameof(InstanceID)); }
        }

        #endregion

        #region Required Properties

        public string RPublicIP
        {
            // Throws MissingRequiredParameterException carrying PUBLICIP for null, empty or
            // whitespace text; any other value is returned unchanged.
            get { if (string.IsNullOrWhiteSpace(PublicIP)) throw new MissingRequiredParameterException("PUBLICIP"); return PublicIP; }
        }

        public string RInstanceID
        {
            get { if (string.IsNullOrWhiteSpace(InstanceID)) throw new MissingRequiredParameterException("INSTANCEID"); return InstanceID; }
        }

        #endregion

        #region Methods

        public override void Load(AmlParam p, IContext context)
        {
            // Base keys are read first; each assignment below then raises its own change
            // notification.
            base.Load(p, context);
            PublicIP = p.GetString("PUBLICIP");
            InstanceID = p.GetString("INSTANCEID");
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            // These keys must match the ones Load reads, or a saved value won't come back.
            p.Set("PUBLICIP", PublicIP);
            p.Set("INSTANCEID", InstanceID);
        }

        #endregion
    }
}
