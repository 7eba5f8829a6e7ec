/*
 * Binds a get-bucket-location action's bucket name, result variable name and Header list to an
 * AmlParam, after SessionBinder has handled the connection settings. Load reads the two names as
 * stored and refills the header collection in place. Save writes both names, then replaces the
 * stored header objects with the collection's contents. RBucketName and RResultVariable throw
 * MissingRequiredParameterException, keyed "BUCKETNAME" or "RESULTVARIABLE", when their value is
 * null, empty or whitespace.
 */
using System.Collections.ObjectModel;
using System.Linq;
using BelveNex.Plugins.Amazon.Constructs;

namespace BelveNex.Plugins.Amazon.Binders.S3
{
    public class GetBucketLocationBinder : SessionBinder
    {
        public GetBucketLocationBinder()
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

        #region Result Variable

        private string _ResultVariable;
        public string ResultVariable
        {
            get => _ResultVariable;
            set
            {
                _ResultVariable = value;
                RaisePropertyChanged("ResultVariable");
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

        /// <summary>
        /// The required values are checked only when these getters run, so the binder can load and
        /// save blanks and fail only when an accessor is read.
        /// </summary>
        public string RResultVariable
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ResultVariable))
                    throw new MissingRequiredParameterException("RESULTVARIABLE");
                return ResultVariable;
            }
        }

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            BucketName = p.GetString("BUCKETNAME");
            ResultVariable = p.GetString("RESULTVARIABLE");

            // Clearing before refilling keeps headers from an earlier Load on the same instance
            // from remaining alongside the new ones.
            ItemAttribute.Clear();
            foreach (var h in p.GetObjects<Header>())
                ItemAttribute.Add(h);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set("BUCKETNAME", BucketName);
            // The result variable is written with the two-argument Set, the same form as the
            // required bucket name.
            p.Set("RESULTVARIABLE", ResultVariable);

            // Stored objects are removed first, so the saved list replaces them even when empty.
            p.RemoveObjects();
            if (ItemAttribute.Count > 0)
            {
                p.AddObjects(ItemAttribute.ToList());
            }
        }
    }
}
