using System.Text;

namespace BelveNex.Plugins.Amazon.Binders.RDS
{
    /// <summary>
    /// Carries the instance identifier for rebooting a database instance, plus an optional result
    /// dataset name, between an AmlParam set and notifying properties. Load reads INSTANCEID
    /// unconditionally and RESULTDATASET only when present, and Save writes both back.
    /// RInstanceIdentifier and RDataset throw MissingRequiredParameterException when their value is
    /// blank.
    /// </summary>
    public class RebootInstanceBinder : SessionBinder
    {
        private string _InstanceIdentifier;
        private string _Dataset;

        public string InstanceIdentifier
        {
            get { return _InstanceIdentifier; }
            set 
            { 
                _InstanceIdentifier = value;
                RaisePropertyChanged("InstanceIdentifier");
            }
        }
        public string Dataset
        {
            get { return _Dataset; }
            set 
            { 
                _Dataset = value;
                RaisePropertyChanged("Dataset");
            }
        }

        public string RInstanceIdentifier
        {
            get 
            {
                // Throws with the INSTANCEID key when the identifier is null, empty or whitespace.
                if (string.IsNullOrWhiteSpace(InstanceIdentifier)) throw new MissingRequiredParameterException("INSTANCEID");
                return InstanceIdentifier;
            }
        }
        public string RDataset
        {
            get 
            {
                // Load reads RESULTDATASET only when present, so this throws if the key was absent
                // and no earlier value remains.
                if (string.IsNullOrWhiteSpace(Dataset)) throw new MissingRequiredParameterException("RESULTDATASET");
                return Dataset;
            }
        }

        public override void Load(Session.AmlParam p, Context.IContext context)
        {
            base.Load(p, context);
            InstanceIdentifier = p.GetString("INSTANCEID");
            // An absent RESULTDATASET leaves Dataset as it was.
            if (p.Has("RESULTDATASET")) Dataset = p.GetString("RESULTDATASET");
        }
        public override void Save(Session.AmlParam p, Context.IContext context)
        {
            base.Save(p, context);
            p.Set("INSTANCEID", InstanceIdentifier);
            p.Set("RESULTDATASET", Dataset, false);
        }
    }
}
