/*
 * Holds the settings of an S3 object listing: bucket, prefix, marker, key limit and delimiter. It
 * moves them to and from an AmlParam store. Load runs after the base class and assigns the
 * optional keys only when they are present. Save writes the same keys back after base.Save.
 * Callers get checked or converted values from RBucketName, RDataset and RMaxKey, and request
 * headers are kept as child objects refilled into one collection.
 */
using System.Collections.ObjectModel;
using BelveNex.Plugins.Amazon.Constructs;

namespace BelveNex.Plugins.Amazon.Binders.S3
{
    public class ListObjectsBinder : SessionBinder
    {
        #region Variables
        private string _BucketName;
        private string _ResultVariable;
        private string _Dataset;
        private string _Prefix;
        private string _Marker;
        /// <summary>
        /// Held as the text the user entered; RMaxKey converts it to an int only when read.
        /// </summary>
        private string _MaxKey;
        private string _Delimiter;
        #endregion

        #region Properties
        public string BucketName { get { return _BucketName; } set { _BucketName = value; RaisePropertyChanged("BucketName"); } }
        public string ResultVariable { get { return _ResultVariable; } set { _ResultVariable = value; RaisePropertyChanged("ResultVariable"); } }
        public string Dataset { get { return _Dataset; } set { _Dataset = value; RaisePropertyChanged("Dataset"); } }
        public string Prefix { get { return _Prefix; } set { _Prefix = value; RaisePropertyChanged("Prefix"); } }
        public string Marker { get { return _Marker; } set { _Marker = value; RaisePropertyChanged("Marker"); } }
        public string MaxKey { get { return _MaxKey; } set { _MaxKey = value; RaisePropertyChanged("MaxKey"); } }
        public string Delimiter { get { return _Delimiter; } set { _Delimiter = value; RaisePropertyChanged("Delimiter"); } }
        public ObservableCollection<Header> ItemAttribute { get; set; }
        public string RBucketName
        {
            get
            {
                // Whitespace counts as missing; the exception names BUCKETNAME, the key Load reads
                // from.
                if (string.IsNullOrWhiteSpace(BucketName))
                    throw new MissingRequiredParameterException("BUCKETNAME");
                return BucketName;
            }
        }
        public string RDataset
        {
            get
            {
                // Load assigns Dataset from RESULTDATASET every time, so a blank value here means
                // the stored value was blank.
                if (string.IsNullOrWhiteSpace(Dataset))
                    throw new MissingRequiredParameterException("RESULTDATASET");
                return Dataset;
            }
        }
        public int RMaxKey
        {
            // Passes the MaxKey text to the base GetInt together with the MAXKEYS key name.
            get { return GetInt("MAXKEYS", MaxKey); }
        }
        #endregion

        #region Constructor
        public ListObjectsBinder()
        {
            // The collection must exist before Load runs, because Load clears it without checking
            // for null.
            ItemAttribute = new ObservableCollection<Header>();
        }
        #endregion

        #region Persistence
        /// <inheritdoc/>
        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            BucketName = p.GetString("BUCKETNAME");
            // RESULTDATASET is read whether or not the key is present, unlike the optional keys
            // that follow.
            Dataset = p.GetString("RESULTDATASET");
            // Optional keys are assigned only when present; otherwise each property keeps its
            // earlier value.
            if (p.Has("PREFIX")) Prefix = p.GetString("PREFIX");
            if (p.Has("MARKER")) Marker = p.GetString("MARKER");
            if (p.Has("MAXKEYS")) MaxKey = p.GetString("MAXKEYS");
            if (p.Has("DELIMITER")) Delimiter = p.GetString("DELIMITER");
            // ResultVariable is the name of the variable that receives the next marker, stored as
            // NEXTMARKER.
            if (p.Has("NEXTMARKER")) ResultVariable = p.GetString("NEXTMARKER");

            // Clearing first stops a repeated Load from appending duplicate headers.
            ItemAttribute.Clear();
            foreach (Header item in p.GetObjects<Header>())
                ItemAttribute.Add(item);
        }
        /// <inheritdoc/>
        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set("BUCKETNAME", BucketName);
            // RESULTDATASET is written with no third argument, like BUCKETNAME. The optional keys
            // below pass false.
            p.Set("RESULTDATASET", Dataset);
            p.Set("PREFIX", Prefix, false);
            p.Set("MARKER", Marker, false);
            p.Set("MAXKEYS", MaxKey, false);
            p.Set("DELIMITER", Delimiter, false);
            p.Set("NEXTMARKER", ResultVariable, false);
            // Stored objects are removed first, so the saved list replaces them even when empty.
            p.RemoveObjects();
            if (ItemAttribute.Count > 0)
            {
                p.AddObjects(ItemAttribute);
            }
        }
        #endregion
    }
}
