/*
 * Holds the bucket, object key, optional version, result dataset name and a header list for one S3
 * step, and moves them between an AmlParam store and bindable properties. Load lets the base class
 * load first and then copies each key into its property. Save writes the same keys back after the
 * base class saves. The R-prefixed getters are checked reads that reject blank required values.
 */
using System.Collections.ObjectModel;

namespace BelveNex.Plugins.Amazon.Binders.S3
{
    public class GetACLBinder : SessionBinder
    {
        private string _BucketName;
        private string _KeyName;
        private string _VersionID;
        private string _Dataset;

        public GetACLBinder()
        {
            ItemAttribute = new System.Collections.ObjectModel.ObservableCollection<Constructs.Header>();
        }

        /// <summary>
        /// Each setter stores the value and then calls RaisePropertyChanged with the property's own
        /// name. There is no equality check, so assigning an unchanged value still raises it.
        /// </summary>
        public string BucketName
        {
            get { return _BucketName; }
            set
            {
                _BucketName = value;
                RaisePropertyChanged("BucketName");
            }
        }

        public string KeyName
        {
            get { return _KeyName; }
            set
            {
                _KeyName = value;
                RaisePropertyChanged("KeyName");
            }
        }
        public string VersionID
        {
            get { return _VersionID; }
            set
            {
                _VersionID = value;
                RaisePropertyChanged("VersionID");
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

        public ObservableCollection<Constructs.Header> ItemAttribute { get; set; }
        /// <summary>
        /// Returns BucketName unchanged, or throws MissingRequiredParameterException naming
        /// BUCKETNAME when it is null, empty or whitespace only, such as "  ".
        /// </summary>
        public string RBucketName
        {
            get
            {
                if (string.IsNullOrWhiteSpace(BucketName))
                    throw new MissingRequiredParameterException("BUCKETNAME");
                return BucketName;
            }
        }

        public string RDataset
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Dataset))
                    throw new MissingRequiredParameterException("RESULTDATASET");
                return Dataset;
            }
        }

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            BucketName = p.GetString("BUCKETNAME");
            Dataset = p.GetString("RESULTDATASET");
            // VERSION and KEYNAME are read only when present. On a reused binder, a missing key
            // leaves the earlier value in place instead of clearing it.
            if (p.Has("VERSION")) VersionID = p.GetString("VERSION");
            if (p.Has("KEYNAME")) KeyName = p.GetString("KEYNAME");
            // Clearing before refilling makes the list mirror the stored headers in their stored
            // order, rather than adding to what an earlier Load left.
            ItemAttribute.Clear();
            foreach (var obj in p.GetObjects<Constructs.Header>())
                ItemAttribute.Add(obj);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set("BUCKETNAME", BucketName);
            p.Set("RESULTDATASET", Dataset);
            p.Set("VERSION", VersionID, false);
            p.Set("KEYNAME", KeyName, false);

            // Stored objects are removed first, so the saved list replaces them even when empty.
            p.RemoveObjects();
            if (ItemAttribute.Count > 0)
            {
                p.AddObjects<Constructs.Header>(ItemAttribute);
            }
        }
    }
}
