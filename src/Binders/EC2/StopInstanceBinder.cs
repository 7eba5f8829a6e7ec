/*
 * Moves an instance ID, a force flag and an optional result dataset between a saved parameter
 * block and notifying properties. INSTANCEID is read on each Load, while RESULTDATASET and FORCE
 * are read only when present, so an absent key keeps the earlier value.
 */
namespace BelveNex.Plugins.Amazon.Binders.EC2
{
    using BelveNex.Plugins.Amazon.Actions;
    using BelveNex.Plugins.Amazon.Binders;

    /// <summary>
    /// Holds the instance to stop, whether to force the stop, and an optional result dataset.
    /// </summary>
    public class StopInstanceBinder : SessionBinder
    {
        #region Fields

        private string _InstanceID;
        private bool _IsForce;
        private string _Dataset;

        #endregion

        #region Properties
     

        public string InstanceID
        {
            get { return _InstanceID; }
            set { _InstanceID = value; RaisePropertyChanged(nameof(InstanceID)); }
        }

        public bool IsForce
        {
            get { return _IsForce; }
            set { _IsForce = value; RaisePropertyChanged(nameof(IsForce)); }
        }

        public string Dataset
        {
            get { return _Dataset; }
            set { _Dataset = value; RaisePropertyChanged(nameof(Dataset)); }
        }
        #endregion

        #region Required Properties

        public string RInstanceID
        {
            get { if (string.IsNullOrWhiteSpace(InstanceID)) throw new MissingRequiredParameterException("INSTANCEID"); return InstanceID; }
        }

        #endregion

        #region Methods

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            InstanceID = p.GetString("INSTANCEID");
            if (p.Has("RESULTDATASET")) Dataset = p.GetString("RESULTDATASET");
            // FORCE is read as a boolean from the text Save writes, yes when set.
            if (p.Has("FORCE")) IsForce = p.GetBoolean("FORCE");
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set("INSTANCEID", InstanceID);
            // The dataset key uses the false third argument, unlike INSTANCEID.
            p.Set("RESULTDATASET", Dataset, false);
            // A false flag is saved as null instead of a false text, while the true case writes
            // yes.
            if (IsForce)
            {
                p.Set("FORCE", "yes");
            }
            else
            {
                p.Set("FORCE", null);
            }
        }
        #endregion
    }
}
