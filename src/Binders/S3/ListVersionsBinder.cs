/*
 * Holds the settings of an S3 version listing and moves them to and from an AmlParam store. Load
 * and Save run after the base class and pair the same keys. Some keys differ from the property
 * names: VERSIONMARKER holds VersionID, NEXTMARKER holds ResultVariableNextMarker and
 * NEXTVERSIONID holds ResultVariableVersionID. Callers get checked or converted values from
 * RBucketName, RDataset and RMaxKey. Request headers are kept as child objects refilled into one
 * collection.
 */
using System.Collections.ObjectModel;
using BelveNex.Plugins.Amazon.Constructs;

namespace BelveNex.Plugins.Amazon.Binders.S3
{
    public class ListVersionsBinder : SessionBinder
    {
        #region Variables
        private string _BucketName;
        private string _Dataset;
        private string _Prefix;
        private string _Marker;
        private string _MaxKey;
        private string _Delimiter;
        /// <summary>
        /// Stored under the VERSIONMARKER key, not a key named after the property.
        /// </summary>
        private string _VersionID;
        /// <summary>
        /// Both are stored under keys of their own, NEXTMARKER and NEXTVERSIONID. Load assigns each
        /// only when its key is present.
        /// </summary>
        private string _ResultVariableNextMarker;
        private string _ResultVariableVersionID;
        #endregion

        #region Properties
        public string BucketName { get { return _BucketName; } set { _BucketName = value; RaisePropertyChanged("BucketName"); } }
        public string Dataset { get { return _Dataset; } set { _Dataset = value; RaisePropertyChanged("Dataset"); } }
        public string Prefix { get { return _Prefix; } set { _Prefix = value; RaisePropertyChanged("Prefix"); } }
        public string Marker { get { return _Marker; } set { _Marker = value; RaisePropertyChanged("Marker"); } }
        public string MaxKey { get { return _MaxKey; } set { _MaxKey = value; RaisePropertyChanged("MaxKey"); } }
        public string Delimiter { get { return _Delimiter; } set { _Delimiter = value; RaisePropertyChanged("Delimiter"); } }
        public string VersionID { get { return _VersionID; } set { _VersionID = value; RaisePropertyChanged("VersionID"); } }
        public string ResultVariableNextMarker { get { return _ResultVariableNextMarker; } set { _ResultVariableNextMarker = value; RaisePropertyChanged("ResultVariableNextMarker"); } }
        public string ResultVariableVersionID { get { return _ResultVariableVersionID; } set { _ResultVariableVersionID = value; RaisePropertyChanged("ResultVariableVersionID"); } }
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

        #region Constructors
        public ListVersionsBinder()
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
            // RESULTDATASET is read whether or not the key is present. Every key after it is
            // assigned only when present and otherwise keeps its earlier value.
            Dataset = p.GetString("RESULTDATASET");
            if (p.Has("PREFIX")) Prefix = p.GetString("PREFIX");
            if (p.Has("MARKER")) Marker = p.GetString("MARKER");
            if (p.Has("MAXKEYS")) MaxKey = p.GetString("MAXKEYS");
            if (p.Has("DELIMITER")) Delimiter = p.GetString("DELIMITER");
            if (p.Has("VERSIONMARKER")) VersionID = p.GetString("VERSIONMARKER");
            if (p.Has("NEXTMARKER")) ResultVariableNextMarker = p.GetString("NEXTMARKER");
            if (p.Has("NEXTVERSIONID")) ResultVariableVersionID = p.GetString("NEXTVERSIONID");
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
            // Mirrors Load's mapping, so VersionID goes back under VERSIONMARKER and the two
            // result variables under NEXTMARKER and NEXTVERSIONID.
            p.Set("VERSIONMARKER", VersionID, false);
            p.Set("NEXTMARKER", ResultVariableNextMarker, false);
            p.Set("NEXTVERSIONID", ResultVariableVersionID, false);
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
