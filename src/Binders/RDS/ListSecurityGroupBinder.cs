using System.Text;

namespace BelveNex.Plugins.Amazon.Binders.RDS
{
    /// <summary>
    /// Carries the settings for listing security groups between an AmlParam set and notifying
    /// properties. The required result dataset name is read on every Load, while the group filter,
    /// paging marker and record limit are read only when present. Save writes the same keys back.
    /// RDataset validates the dataset and RRecords converts the limit.
    /// </summary>
    public class ListSecurityGroupBinder : SessionBinder
    {
        private string _GroupName;
        private string _Marker;
        private string _Records;
        private string _Dataset;

        public string GroupName
        {
            get { return _GroupName; }
            set 
            { 
                _GroupName = value;
                RaisePropertyChanged("GroupName");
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
                // name is null, empty or whitespace.
                if (string.IsNullOrWhiteSpace(Dataset)) throw new MissingRequiredParameterException("RESULTDATASET");
                return Dataset;
            }
        }
        public int RRecords
        {
            get 
            {
                // The MAXRECORDS text goes to GenericBinder.GetInt; when the key was absent,
                // Records is still null or holds an earlier value.
                return GenericBinder.GetInt("MAXRECORDS", Records);
            }
        }

        public override void Load(Session.AmlParam p, Context.IContext context)
        {
            base.Load(p, context);
            // Read unconditionally, unlike the three optional keys below, which leave their
            // properties unchanged when missing.
            Dataset = p.GetString("RESULTDATASET");
            if (p.Has("SECURITYGROUP")) GroupName = p.GetString("SECURITYGROUP");
            if (p.Has("MARKER")) Marker = p.GetString("MARKER");
            if (p.Has("MAXRECORDS")) Records = p.GetString("MAXRECORDS");
        }
        public override void Save(Session.AmlParam p, Context.IContext context)
        {
            base.Save(p, context);
            // Only RESULTDATASET is written without the false argument, mirroring the required and
            // optional split in Load.
            p.Set("RESULTDATASET", Dataset);
            p.Set("SECURITYGROUP", GroupName, false);
            p.Set("MARKER", Marker, false);
            p.Set("MAXRECORDS", Records, false);
        }
    }
}
