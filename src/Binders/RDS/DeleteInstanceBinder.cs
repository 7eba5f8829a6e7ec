/*
 * Carries the settings for deleting a database instance: the instance identifier, an optional
 * final snapshot name, a flag to skip that snapshot and an optional result dataset name. Load
 * turns the SKIPSNAPSHOTID text into a bool, and Save writes it back as the text yes or null. Only
 * the instance identifier has a validated accessor.
 */
using System.Text;

namespace BelveNex.Plugins.Amazon.Binders.RDS
{
    public class DeleteInstanceBinder : SessionBinder
    {
        private string _InstanceIdentifier;
        private string _FinalSnapshot;
        /// <summary>
        /// Read from SKIPSNAPSHOTID through GetBoolean rather than as text, unlike the other
        /// fields.
        /// </summary>
        private bool _IsSkipFinalSnapshot;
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
        public string FinalSnapshot
        {
            get { return _FinalSnapshot; }
            set 
            { 
                _FinalSnapshot = value;
                RaisePropertyChanged("FinalSnapshot");
            }
        }
        public bool IsSkipFinalSnapshot
        {
            get { return _IsSkipFinalSnapshot; }
            set 
            { 
                _IsSkipFinalSnapshot = value;
                RaisePropertyChanged("IsSkipFinalSnapshot");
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
                // Throws MissingRequiredParameterException with INSTANCEID when the identifier is
                // blank.
                if (string.IsNullOrWhiteSpace(InstanceIdentifier)) throw new MissingRequiredParameterException("INSTANCEID");
                return InstanceIdentifier;
            }
        }

        public override void Load(Session.AmlParam p, Context.IContext context)
        {
            base.Load(p, context);
            InstanceIdentifier = p.GetString("INSTANCEID");
            // The snapshot name is assigned only when SNAPSHOTID is present, so an absent key
            // keeps the previous value.
            if (p.Has("SNAPSHOTID")) FinalSnapshot = p.GetString("SNAPSHOTID");
            // Read on every Load, so the flag is always overwritten from whatever GetBoolean
            // returns for the key, present or not.
            IsSkipFinalSnapshot = p.GetBoolean("SKIPSNAPSHOTID");
            if (p.Has("RESULTDATASET")) Dataset = p.GetString("RESULTDATASET");
        }
        public override void Save(Session.AmlParam p, Context.IContext context)
        {
            base.Save(p, context);
            p.Set("INSTANCEID", InstanceIdentifier);
            p.Set("SNAPSHOTID", FinalSnapshot, false);
            // The flag is stored as the text yes when set and as null otherwise, rather than
            // through the false-argument form used for optional strings.
            if (IsSkipFinalSnapshot) { p.Set("SKIPSNAPSHOTID", "yes"); } else { p.Set("SKIPSNAPSHOTID", null); }
            p.Set("RESULTDATASET", Dataset, false);
        }
    }
}
