/*
 * Moves an instance ID and an optional result dataset name between a saved parameter block and
 * notifying properties. INSTANCEID is read and written on every Load and Save, while RESULTDATASET
 * is read only when present, and RInstanceID is the only checked read.
 */
namespace BelveNex.Plugins.Amazon.Binders.EC2
{
    using BelveNex.Plugins.Amazon.Actions;
    using BelveNex.Plugins.Amazon.Binders;

    /// <summary>
    /// Holds the instance to start and an optional dataset name for the result.
    /// </summary>
    public class StartInstanceBinder : SessionBinder
    {
        #region Fields

        private string _InstanceID;
        private string _Dataset;

        #endregion

        #region Properties
     

        public string InstanceID
        {
            get { return _InstanceID; }
            set { _InstanceID = value; RaisePropertyChanged(nameof(InstanceID)); }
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
            // An absent key leaves Dataset at its earlier value rather than clearing it.
            if (p.Has("RESULTDATASET")) Dataset = p.GetString("RESULTDATASET");

        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set("INSTANCEID", InstanceID);
            // Written with a false third argument, as the launch step does for its optional keys.
            p.Set("RESULTDATASET", Dataset, false);
        }
        #endregion
    }
}
