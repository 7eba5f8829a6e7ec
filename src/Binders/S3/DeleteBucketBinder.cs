/*
 * Binds a delete-bucket action's bucket name and Header list to an AmlParam, on top of the
 * connection settings that SessionBinder loads and saves first. Load replaces the collection's
 * contents rather than the collection itself, and Save rewrites the stored objects from it.
 * RBucketName hands the name to callers and throws MissingRequiredParameterException("BUCKETNAME")
 * when it is null, empty or whitespace.
 */
using System.Collections.ObjectModel;
using System.Linq;
using BelveNex.Plugins.Amazon.Constructs;

namespace BelveNex.Plugins.Amazon.Binders.S3
{
    public class DeleteBucketBinder : SessionBinder
    {
        public DeleteBucketBinder()
        {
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

        #region Headers

        public ObservableCollection<Header> ItemAttribute { get; set; }

        #endregion

        public string RBucketName
        {
            get
            {
                if (string.IsNullOrWhiteSpace(BucketName))
                    throw new MissingRequiredParameterException(nameof(BucketName).ToUpper());
                return BucketName;
            }
        }

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            // The name is read without a check; blank values are rejected only when RBucketName is
            // read, so Load accepts a missing name.
            BucketName = p.GetString("BUCKETNAME");

            ItemAttribute.Clear();
            foreach (var h in p.GetObjects<Header>())
                ItemAttribute.Add(h);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set("BUCKETNAME", BucketName);

            // Stored objects are removed first, so the saved list replaces them even when empty.
            p.RemoveObjects();
            // An empty list adds nothing, which leaves p with no header objects after the removal
            // above.
            if (ItemAttribute.Count > 0)
            {
                p.AddObjects(ItemAttribute.ToList());
            }
        }
    }
}
