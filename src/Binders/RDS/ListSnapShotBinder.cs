using System.Text;

namespace BelveNex.Plugins.Amazon.Binders.RDS
{
    /// <summary>
    /// Carries the settings for listing snapshots between an AmlParam set and notifying properties.
    /// A result dataset name is required. A snapshot identifier, an instance identifier, a paging
    /// marker and a record limit can each narrow or page the listing. Load reads the dataset
    /// unconditionally and the other four keys only when present, and Save writes them back. There
    /// is no validated accessor for either identifier, so both stay optional.
    /// </summary>
    public class ListSnapShotBinder : SessionBinder
    {
        private string _SnapshotIdentifier;
        private string _InstanceIdentifier;
        private string _Marker;
        private string _Records;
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
        public string Marker
        {
            get { return _Marker; }
            set 
            { 
                _Marker = value;
                RaisePropertyChanged("Marker");
            }
        }
        public string Records
        {
            get { return _Records; }
            set 
            { 
                _Records = value;
                RaisePropertyChanged("Records");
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

        public string RDataset
        {
            get 
            {
                // Throws MissingRequiredParameterException with RESULTDATASET when the dataset
                // name is blank.
                if (string.IsNullOrWhiteSpace(Dataset)) throw new MissingRequiredParameterException("RESULTDATASET");
                return Dataset;
            }
        }
        public int RRecords
        {
            get 
            {
                // The MAXRECORDS text is converted by GenericBinder.GetInt; Records is null when
                // the key was never present and the property was never set.
                return GenericBinder.GetInt("MAXRECORDS", Records);
            }
        }

        public override void Load(Session.AmlParam p, Context.IContext context)
        {
            base.Load(p, context);
            // The dataset is assigned on every Load. The filter and paging keys below are assigned
            // only when present, so missing ones keep their previous values.
            Dataset = p.GetString("RESULTDATASET");
            if (p.Has("SNAPSHOTID")) SnapshotIdentifier = p.GetString("SNAPSHOTID");
            if (p.Has("INSTANCEID")) InstanceIdentifier = p.GetString("INSTANCEID");
            if (p.Has("MARKER")) Marker = p.GetString("MARKER");
            if (p.Has("MAXRECORDS")) Records = p.GetString("MAXRECORDS");
        }
        public override void Save(Session.AmlParam p, Context.IContext context)
        {
            base.Save(p, context);
            // The required dataset is written plainly, and the four optional keys get the false
            // argument.
            p.Set("RESULTDATASET", Dataset);
            p.Set("SNAPSHOTID", SnapshotIdentifier, false);
            p.Set("INSTANCEID", InstanceIdentifier, false);
            p.Set("MARKER", Marker, false);
            p.Set("MAXRECORDS", Records, false);
        }
    }
}
