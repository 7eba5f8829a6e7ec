using System.Text;

namespace BelveNex.Plugins.Amazon.Binders.RDS
{
    /// <summary>
    /// Carries the snapshot identifier for deleting a snapshot, plus an optional result dataset
    /// name, between an AmlParam set and notifying properties. Load reads SNAPSHOTID
    /// unconditionally and RESULTDATASET only when present, and Save writes both back, the dataset
    /// with the extra false argument.
    /// </summary>
    public class DeleteSnapShotBinder : SessionBinder
    {
        private string _SnapshotIdentifier;
        private string _Dataset;

        public string SnapshotIdentifier
        {
            get { return _SnapshotIdentifier; }
            set 
            { 
                _SnapshotIdentifier = value;
                RaisePropertyChanged("SnapshotIdentifier");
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

        public string RSnapshotIdentifier
        {
            get 
            {
                // Throws MissingRequiredParameterException with SNAPSHOTID when the identifier is
                // null, empty or whitespace.
                if (string.IsNullOrWhiteSpace(SnapshotIdentifier)) throw new MissingRequiredParameterException("SNAPSHOTID");
                return SnapshotIdentifier;
            }
        }

        public override void Load(Session.AmlParam p, Context.IContext context)
        {
            base.Load(p, context);
            SnapshotIdentifier = p.GetString("SNAPSHOTID");
            // Dataset keeps its previous value when RESULTDATASET is absent.
            if (p.Has("RESULTDATASET")) Dataset = p.GetString("RESULTDATASET");
        }
        public override void Save(Session.AmlParam p, Context.IContext context)
        {
            base.Save(p, context);
            p.Set("SNAPSHOTID", SnapshotIdentifier);
            p.Set("RESULTDATASET", Dataset, false);
        }
    }
}
