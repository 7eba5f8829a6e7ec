/*
 * Carries the identifiers for taking a snapshot of a database instance, plus an optional result
 * dataset name, between an AmlParam set and notifying properties. Load reads SNAPSHOTID and
 * INSTANCEID unconditionally and RESULTDATASET only when present, and Save writes them back. The
 * two R-prefixed accessors enforce that both identifiers are non-blank.
 */
using System.Text;

namespace BelveNex.Plugins.Amazon.Binders.RDS
{
    public class CreateSnapShotBinder : SessionBinder
    {
        private string _SnapshotIdentifier;
        private string _InstanceIdentifier;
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

        /// <summary>
        /// Throws MissingRequiredParameterException with INSTANCEID when the source instance
        /// identifier is null, empty or whitespace.
        /// </summary>
        public string RInstanceIdentifier
        {
            get 
            {
                if (string.IsNullOrWhiteSpace(InstanceIdentifier)) throw new MissingRequiredParameterException("INSTANCEID");
                return InstanceIdentifier;
            }
        }
        /// <summary>
        /// The snapshot name is required as well; a blank value throws with the SNAPSHOTID key.
        /// </summary>
        public string RSnapshotIdentifier
        {
            get 
            {
                if (string.IsNullOrWhiteSpace(SnapshotIdentifier)) throw new MissingRequiredParameterException("SNAPSHOTID");
                return SnapshotIdentifier;
            }
        }

        public override void Load(Session.AmlParam p, Context.IContext context)
        {
            base.Load(p, context);
            SnapshotIdentifier = p.GetString("SNAPSHOTID");
            InstanceIdentifier = p.GetString("INSTANCEID");
            // RESULTDATASET is optional: when it is absent, Dataset keeps whatever it held before
            // Load.
            if (p.Has("RESULTDATASET")) Dataset = p.GetString("RESULTDATASET");
        }
        public override void Save(Session.AmlParam p, Context.IContext context)
        {
            base.Save(p, context);
            p.Set("SNAPSHOTID", SnapshotIdentifier);
            p.Set("INSTANCEID", InstanceIdentifier);
            // Only the optional dataset key carries the extra false argument.
            p.Set("RESULTDATASET", Dataset, false);
        }
    }
}
