/*
 * Binds a create-bucket action's bucket name, region and list of Header objects, kept in
 * properties that raise change notifications. Load fills them from an AmlParam after the
 * SessionBinder base has read the connection settings, and Save writes them back after the base
 * has written its own. RBucketName gives callers the name or throws
 * MissingRequiredParameterException when it is blank.
 */
using System.Collections.ObjectModel;
using System.Linq;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Constructs;

namespace BelveNex.Plugins.Amazon.Binders.S3
{
    public class CreateBucketBinder : SessionBinder
    {
        public CreateBucketBinder()
        {
            // The header collection is created once and then cleared and refilled by Load instead
            // of being replaced, so anything holding a reference to it sees the loaded headers.
            ItemAttribute = new ObservableCollection<Header>();
        }

        #region Bucket Name

        private string _BucketName;
        public string BucketName
        {
            get => _BucketName;
            set
            {
                _BucketName = value;
                RaisePropertyChanged("BucketName");
            }
        }

        #endregion

        #region Region

        private S3Regions _Regions;
        public S3Regions Regions
        {
            get => _Regions;
            set
            {
                _Regions = value;
                RaisePropertyChanged("Regions");
            }
        }

        #endregion

        #region Headers

        public ObservableCollection<Header> ItemAttribute { get; set; }

        #endregion

        public string RBucketName
        {
            get
            {
                // nameof(BucketName).ToUpper() yields "BUCKETNAME", the same key that Load and
                // Save use.
                if (string.IsNullOrWhiteSpace(BucketName))
                    throw new MissingRequiredParameterException(nameof(BucketName).ToUpper());
                return BucketName;
            }
        }

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            BucketName = p.GetString("BUCKETNAME");
            // A missing REGION falls back to S3Regions.US.
            Regions = p.GetEnum("REGION", S3Regions.US,false);

            ItemAttribute.Clear();
            foreach (var h in p.GetObjects<Header>())
                ItemAttribute.Add(h);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set("BUCKETNAME", BucketName);
            // US, the load fallback, is stored as null instead of being written, so loading the
            // saved data returns US through the GetEnum default.
            if (Regions != S3Regions.US)
            {
                p.Set("REGION", Regions);
            }
            else
            {
                p.Set("REGION", null);
            }

            // Stored objects are removed first, so the saved list replaces them even when empty.
            p.RemoveObjects();
            if (ItemAttribute.Count > 0)
            {
                p.AddObjects(ItemAttribute.ToList());
            }
        }
    }
}
