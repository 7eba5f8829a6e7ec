/*
 * Holds the settings of an S3 object copy as change-notifying properties and moves them to and
 * from an AmlParam store under fixed key names. Load reads its keys after the base class has
 * loaded its own, and Save writes them after base.Save, so each key name has to match in both
 * methods. Callers get required values through the R-prefixed properties. Each of these throws
 * MissingRequiredParameterException naming the store key when the value is blank. The constructor
 * creates the header list, the metadata list and both date binders once, and each Load refills
 * them in place.
 */
using System.Collections.ObjectModel;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Constructs;

namespace BelveNex.Plugins.Amazon.Binders.S3
{
    /// <summary>
    /// Derives from SessionBinder and uses its Load, Save, GetInt and RaisePropertyChanged; its own
    /// keys share one AmlParam with whatever the base class stores.
    /// </summary>
    public class CopyObjectBinder : SessionBinder
    {
        #region Variables

        /// <summary>
        /// Key names that Load and Save use through these constants for the match-case,
        /// exclude-mask and date filters.
        /// </summary>
        public const string PMatchCase = "MATCHCASE";
        public const string PIncludeSubFolders = "SUBFOLDERS";
        public const string PPreserveFolderStructure = "KEEPFOLDERSTRUCT";
        private const string PValidateChecksum = "VALIDATECHECKSUM";
        public const string POverwriteIfExist = "OVERWRITE";
        public const string POverwriteNewer = "ISNEWER";
        public const string POverwriteIfAtDestination = "ONLYIFEXIST";
        public const string POverwriteReadOnly = "OVERWRITEREADONLY";
        public const string POverwriteHidden = "OVERWRITEHIDDEN";
        public const string PResetArchiveFlag = "ARCHIVETURNOFF";
        public const string PExcludeMask = "EXCLUDE";
        public const string PExcludeRegularExpression = "RE";
        public const string PIfNewerThan = "ISNEWERTHAN";
        public const string PIfOlderThan = "ISOLDERTHAN";
        private const string PAttributeFilter = "ATTRFILTER";

        /// <summary>
        /// Backing fields are assigned through their properties, including in Load, so every loaded
        /// value also raises a change notification.
        /// </summary>
        private string _BucketName;
        private string _KeyName;
        private string _DestinationBucket;
        private string _DestinationKey;
        /// <summary>
        /// When the ACL or DIRECTIVE key is read, Load passes CannedACL.Private and
        /// MetaDataDirective.Copy to GetEnum as the defaults.
        /// </summary>
        private CannedACL _ACLOptions;
        private MetaDataDirective _MetaDataOptions;
        private string _SourceVersionID;
        /// <summary>
        /// Held as the text the user entered; RTimeout converts it to an int only when read.
        /// </summary>
        private string _Timeout;
        private string _Dataset;
        private bool _OverwriteIfExist;
        private bool _OverwriteNewer;
        private bool _OverwriteIfAtDestination;
        private bool _OverwriteReadOnly;
        private bool _OverwriteHidden;
        private bool _IncludeSubFolders;
        private bool _MatchCase;
        private bool _ValidateChecksum;
        private bool _ResetArchiveFlag;
        private string _ExcludeMask;
        private bool _ExcludeRegularExpression;
        private bool _HasIfNewerThan;
        private bool _HasIfOlderThan;
        #endregion

        #region Properties
        /// <summary>
        /// Each setter stores the value and then raises RaisePropertyChanged with the property name
        /// as a literal string, so renaming a property means changing that string too.
        /// </summary>
        public string BucketName
        {
            get { return _BucketName; }
            set { _BucketName = value; RaisePropertyChanged("BucketName"); }
        }
        public string KeyName
        {
            get { return _KeyName; }
            set { _KeyName = value; RaisePropertyChanged("KeyName"); }
        }
        public string DestinationBucket
        {
            get { return _DestinationBucket; }
            set { _DestinationBucket = value; RaisePropertyChanged("DestinationBucket"); }
        }
        public string DestinationKey
        {
            get { return _DestinationKey; }
            set { _DestinationKey = value; RaisePropertyChanged("DestinationKey"); }
        }
        public CannedACL ACLOptions
        {
            get { return _ACLOptions; }
            set { _ACLOptions = value; RaisePropertyChanged("ACLOptions"); }
        }
        public MetaDataDirective MetaDataOptions
        {
            get { return _MetaDataOptions; }
            set { _MetaDataOptions = value; RaisePropertyChanged("MetaDataOptions"); }
        }
        public string SourceVersionID
        {
            get { return _SourceVersionID; }
            set { _SourceVersionID = value; RaisePropertyChanged("SourceVersionID"); }
        }
        public string Timeout
        {
            get { return _Timeout; }
            set { _Timeout = value; RaisePropertyChanged("Timeout"); }
        }
        public string Dataset
        {
            get { return _Dataset; }
            set { _Dataset = value; RaisePropertyChanged("Dataset"); }
        }
        /// <summary>
        /// One-line forms of the same store-then-notify pattern.
        /// </summary>
        public bool OverwriteIfExist { get { return _OverwriteIfExist; } set { _OverwriteIfExist = value; RaisePropertyChanged("OverwriteIfExist"); } }
        public bool OverwriteNewer { get { return _OverwriteNewer; } set { _OverwriteNewer = value; RaisePropertyChanged("OverwriteNewer"); } }
        public bool OverwriteIfAtDestination { get { return _OverwriteIfAtDestination; } set { _OverwriteIfAtDestination = value; RaisePropertyChanged("OverwriteIfAtDestination"); } }
        public bool OverwriteReadOnly { get { return _OverwriteReadOnly; } set { _OverwriteReadOnly = value; RaisePropertyChanged("OverwriteReadOnly"); } }
        public bool OverwriteHidden { get { return _OverwriteHidden; } set { _OverwriteHidden = value; RaisePropertyChanged("OverwriteHidden"); } }
        public bool IncludeSubFolders { get { return _IncludeSubFolders; } set { _IncludeSubFolders = value; RaisePropertyChanged("IncludeSubFolders"); } }
        public bool MatchCase { get { return _MatchCase; } set { _MatchCase = value; RaisePropertyChanged("MatchCase"); } }
        public bool ValidateChecksum { get { return _ValidateChecksum; } set { _ValidateChecksum = value; RaisePropertyChanged("ValidateChecksum"); } }
        public bool ResetArchiveFlag { get { return _ResetArchiveFlag; } set { _ResetArchiveFlag = value; RaisePropertyChanged("ResetArchiveFlag"); } }
        public string ExcludeMask { get { return _ExcludeMask; } set { _ExcludeMask = value; RaisePropertyChanged("ExcludeMask"); } }
        public bool ExcludeRegularExpression { get { return _ExcludeRegularExpression; } set { _ExcludeRegularExpression = value; RaisePropertyChanged("ExcludeRegularExpression"); } }
        /// <summary>
        /// Save writes the IfNewerThan expression only while this is true, and Load sets it from
        /// whether the ISNEWERTHAN key is present, not from the key's value.
        /// </summary>
        public bool HasIfNewerThan { get { return _HasIfNewerThan; } set { _HasIfNewerThan = value; RaisePropertyChanged("HasIfNewerThan"); } }
        /// <summary>
        /// The setter is private because the constructor creates the instance once. Load and Save
        /// then change only its DateTimeExpression, so bindings to the instance stay valid.
        /// </summary>
        public DateTimeBinder IfNewerThan { get; private set; }
        public bool HasIfOlderThan { get { return _HasIfOlderThan; } set { _HasIfOlderThan = value; RaisePropertyChanged("HasIfOlderThan"); } }
        public DateTimeBinder IfOlderThan { get; private set; }
        /// <summary>
        /// Headers and metadata are stored as child objects of the AmlParam, not as keyed values.
        /// Load clears and refills these same instances instead of replacing them.
        /// </summary>
        public ObservableCollection<Header> ItemAttribute { get; set; }
        public ObservableCollection<MetaData> MetaDataAttribute { get; set; }

        // These properties provide methods that when used in binding expressions
        // simplify the process of converting user-interface input strings
        // into the correct data-type. Note: the underlying property must not be null AND
        // it must contain a valid value otherwise an exception will be thrown.
        // UI's should be written defensively to prevent non-valid values from staying
        // in the bound Properties.
        public string RBucketName
        {
            get
            {
                // Whitespace counts as missing. For example, a BucketName of "  " throws with
                // BUCKETNAME, the key Load reads it from.
                if (string.IsNullOrWhiteSpace(BucketName))
                    throw new MissingRequiredParameterException("BUCKETNAME");
                return BucketName;
            }
        }
        public string RKeyName
        {
            get
            {
                if (string.IsNullOrWhiteSpace(KeyName))
                    throw new MissingRequiredParameterException("KEYNAME");
                return KeyName;
            }
        }
        public string RDestinationBucket
        {
            get
            {
                if (string.IsNullOrWhiteSpace(DestinationBucket))
                    throw new MissingRequiredParameterException("DESTBUCKET");
                return DestinationBucket;
            }
        }
        public string RDataset
        {
            get
            {
                // Load assigns Dataset only when RESULTDATASET is present, so on a new binder
                // loaded without that key this getter throws.
                if (string.IsNullOrWhiteSpace(Dataset))
                    throw new MissingRequiredParameterException("RESULTDATASET");
                return Dataset;
            }
        }
        public int RTimeout
        {
            // Passes the Timeout text to the base GetInt together with the TIMEOUT key name.
            get { return GetInt("TIMEOUT", Timeout); }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public CopyObjectBinder()
        {
            // These objects must exist before Load runs, because Load writes into them and clears
            // them without checking for null.
            IfNewerThan = new DateTimeBinder();
            IfOlderThan = new DateTimeBinder();
            ItemAttribute = new ObservableCollection<Header>();
            MetaDataAttribute = new ObservableCollection<MetaData>();
        }
        #endregion

        #region Persistence
        /// <inheritdoc/>
        public override void Load(AmlParam p, IContext context)
        {
            // The base class loads first, and then this class reads its own keys from the same
            // AmlParam.
            base.Load(p, context);
            BucketName = p.GetString("BUCKETNAME");
            KeyName = p.GetString("KEYNAME");
            DestinationBucket = p.GetString("DESTBUCKET");
            // DESTKEY, SOURCEVERSION and RESULTDATASET are optional. When one is absent, its
            // property is not assigned and keeps the value it already had.
            if (p.Has("DESTKEY"))
                DestinationKey = p.GetString("DESTKEY");
            // An absent ACL or DIRECTIVE key falls back to the default passed here, Private or
            // Copy.
            ACLOptions = p.GetEnum<CannedACL>("ACL", CannedACL.Private, false);
            MetaDataOptions = p.GetEnum<MetaDataDirective>("DIRECTIVE", MetaDataDirective.Copy, false);
            // When TIMEOUT is absent, the default is Parameters.Default_S3Timeout turned into
            // text, so Timeout stays a string either way.
            Timeout = p.GetString("TIMEOUT", Parameters.Default_S3Timeout.ToString());
            if (p.Has("SOURCEVERSION")) SourceVersionID = p.GetString("SOURCEVERSION");
            if (p.Has("RESULTDATASET"))
                Dataset = p.GetString("RESULTDATASET");
            MatchCase = p.GetBoolean(PMatchCase);
            ExcludeMask = p.GetString(PExcludeMask);
            // RE is read only when the mask is non-empty, which matches Save writing RE only in
            // that case. With an empty mask, ExcludeRegularExpression keeps its previous value.
            if (!string.IsNullOrEmpty(ExcludeMask)) ExcludeRegularExpression = p.GetBoolean(PExcludeRegularExpression);
            // The flag comes from whether the key is present, while the expression text is copied
            // whether or not the flag is set.
            HasIfNewerThan = p.Has(PIfNewerThan);
            IfNewerThan.DateTimeExpression = p.GetString(PIfNewerThan);
            HasIfOlderThan = p.Has(PIfOlderThan);
            IfOlderThan.DateTimeExpression = p.GetString(PIfOlderThan);

            // Clearing first stops a second Load on the same binder from appending duplicates of
            // the headers and metadata already held.
            ItemAttribute.Clear();
            MetaDataAttribute.Clear();

            // GetObjects is called once for each type, and each collection is filled only with
            // objects of its own type.
            foreach (Header item in p.GetObjects<Header>())
                ItemAttribute.Add(item);
            foreach (MetaData item in p.GetObjects<MetaData>())
                MetaDataAttribute.Add(item);
        }
        /// <inheritdoc/>
        public override void Save(AmlParam p, IContext context)
        {
            // Base values are written first, and the keys below go into the same AmlParam.
            base.Save(p, context);
            p.Set("BUCKETNAME", BucketName);
            p.Set("KEYNAME", KeyName);
            p.Set("DESTBUCKET", DestinationBucket);
            // The optional keys DESTKEY, SOURCEVERSION and RESULTDATASET get a false third
            // argument, unlike the required keys above.
            p.Set("DESTKEY", DestinationKey, false);
            p.Set("TIMEOUT", Timeout);
            p.Set("ACL", ACLOptions);
            p.Set("DIRECTIVE", MetaDataOptions);
            p.Set("SOURCEVERSION", SourceVersionID, false);
            p.Set("RESULTDATASET", Dataset, false);
            p.Set(PMatchCase, MatchCase);
            // For example, mask "*.tmp" with ExcludeRegularExpression true writes EXCLUDE and RE.
            // An empty mask sets EXCLUDE to null and writes no RE.
            if (!string.IsNullOrEmpty(ExcludeMask))
            {
                p.Set(PExcludeMask, ExcludeMask);
                p.Set(PExcludeRegularExpression, ExcludeRegularExpression);
            }
            else
            {
                p.Set(PExcludeMask, null);
            }
            // When the flag is false, the key is set to null whatever text IfNewerThan still
            // holds. The older-than pair below follows the same rule.
            if (HasIfNewerThan)
            {
                p.Set(PIfNewerThan, IfNewerThan.DateTimeExpression);
            }
            else
            {
                p.Set(PIfNewerThan, null);
            }
            if (HasIfOlderThan)
            {
                p.Set(PIfOlderThan, IfOlderThan.DateTimeExpression);
            }
            else
            {
                p.Set(PIfOlderThan, null);
            }
            // Stored objects are removed first, so the saved list replaces them even when empty.
            p.RemoveObjects();
            if (ItemAttribute.Count > 0)
            {
                p.AddObjects(ItemAttribute);
            }
            // Metadata follows any headers written above.
            if (MetaDataAttribute.Count > 0)
            {
                p.AddObjects(MetaDataAttribute);
            }
        }
        #endregion
    }
}
