using System.Text;

namespace BelveNex.Plugins.Amazon.Binders.RDS
{
    /// <summary>
    /// Carries the settings for listing database instances between an AmlParam set and notifying
    /// properties. Here the result dataset name is required, while the instance filter, the paging
    /// marker and the record limit are optional. Load and Save swap the required and optional
    /// handling relative to the create and delete binders. The R-prefixed accessors validate the
    /// dataset and identifier and convert the record limit.
    /// </summary>
    public class ListInstancesBinder : SessionBinder
    {
        private string _InstanceIdentifier;
        private string _Marker;
        private string _Records;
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

        public string RInstanceIdentifier
        {
            get 
            {
                // Load treats INSTANCEID as optional, so this throws whenever that key was absent
                // and nothing else set the property.
                if (string.IsNullOrWhiteSpace(InstanceIdentifier)) throw new MissingRequiredParameterException("INSTANCEID");
                return InstanceIdentifier;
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
                // Converts the MAXRECORDS text through GenericBinder.GetInt. Records has no
                // default, so it is null unless the key was present or the property was set.
                return GenericBinder.GetInt("MAXRECORDS", Records);
            }
        }

        public override void Load(Session.AmlParam p, Context.IContext context)
        {
            base.Load(p, context);
            if (p.Has("INSTANCEID")) InstanceIdentifier = p.GetString("INSTANCEID");
            // RESULTDATASET is read unconditionally here, while INSTANCEID, MARKER and MAXRECORDS
            // are assigned only when present and otherwise keep their earlier values.
            Dataset = p.GetString("RESULTDATASET");
            if (p.Has("MARKER")) Marker = p.GetString("MARKER");
            if (p.Has("MAXRECORDS")) Records = p.GetString("MAXRECORDS");
        }
        public override void Save(Session.AmlParam p, Context.IContext context)
        {
            base.Save(p, context);
            p.Set("INSTANCEID", InstanceIdentifier, false);
            // The dataset is written without the false argument, matching its required read; the
            // three filter and paging keys carry it.
            p.Set("RESULTDATASET", Dataset);
            p.Set("MARKER", Marker, false);
            p.Set("MAXRECORDS", Records, false);
        }
    }
}
