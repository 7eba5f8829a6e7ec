/*
 * Holds the settings of an S3 object delete as change-notifying properties and moves them to and
 * from an AmlParam store. Load and Save each run after the base class and handle the same key
 * names, so a key renamed in one must be renamed in the other. Callers read the bucket and key
 * through RBucketName and RKeyName, which throw MissingRequiredParameterException naming the store
 * key when the value is blank. Request headers are kept as child objects of the store and refilled
 * into one collection that the constructor creates.
 */
using BelveNex.Plugins.Amazon.Constructs;
using System.Collections.ObjectModel;

namespace BelveNex.Plugins.Amazon.Binders.S3
{
    /// <summary>
    /// Follows the same persistence pattern as CopyObjectBinder, but stores VersionID and MFACode
    /// instead of a destination, and keeps headers without a metadata list.
    /// </summary>
    public class DeleteObjectBinder : SessionBinder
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
        /// Backing fields are assigned through their properties, including in Load, so each loaded
        /// value also raises a change notification.
        /// </summary>
        private string _BucketName;
        private string _KeyName;
        /// <summary>
        /// Load assigns these two only when VERSION or MFACODES is present; otherwise they keep
        /// their earlier values.
        /// </summary>
        private string _VersionID;
        private string _MFACode;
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
        /// Each setter raises RaisePropertyChanged with the property name as a literal string, so
        /// renaming a property means changing that string too.
        /// </summary>
        public string BucketName { get { return _BucketName; } set { _BucketName = value; RaisePropertyChanged("BucketName"); } }
        public string KeyName { get { return _KeyName; } set { _KeyName = value; RaisePropertyChanged("KeyName"); } }
        public string VersionID { get { return _VersionID; } set { _VersionID = value; RaisePropertyChanged("VersionID"); } }
        public string MFACode { get { return _MFACode; } set { _MFACode = value; RaisePropertyChanged("MFACode"); } }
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
        /// Load sets this from whether the ISNEWERTHAN key is present, and Save writes the
        /// IfNewerThan expression only while it is true.
        /// </summary>
        public bool HasIfNewerThan { get { return _HasIfNewerThan; } set { _HasIfNewerThan = value; RaisePropertyChanged("HasIfNewerThan"); } }
        /// <summary>
        /// The setter is private because the constructor creates the instance once. Persistence
        /// changes only its DateTimeExpression, so bindings to the instance stay valid.
        /// </summary>
        public DateTimeBinder IfNewerThan { get; private set; }
        public bool HasIfOlderThan { get { return _HasIfOlderThan; } set { _HasIfOlderThan = value; RaisePropertyChanged("HasIfOlderThan"); } }
        public DateTimeBinder IfOlderThan { get; private set; }
        /// <summary>
        /// Request headers stored as child objects of the AmlParam. Load refills this instance in
        /// place.
        /// </summary>
        public ObservableCollection<Header> ItemAttribute { get; set; }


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
                // Whitespace counts as missing. For example, a BucketName of " " throws with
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
                // An empty or blank KeyName throws here with KEYNAME before any use of the value.
                if (string.IsNullOrWhiteSpace(KeyName))
                    throw new MissingRequiredParameterException("KEYNAME");
                return KeyName;
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public DeleteObjectBinder()
        {
            // These objects must exist before Load runs, because Load sets the date expressions
            // and clears the header list without checking for null.
            IfNewerThan = new DateTimeBinder();
            IfOlderThan = new DateTimeBinder();
            ItemAttribute = new ObservableCollection<Header>();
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
            if (p.Has("VERSION"))
                VersionID = p.GetString("VERSION");
            // The MFACODES key fills MFACode only when present, in the same way as VERSION above.
            if (p.Has("MFACODES")) MFACode = p.GetString("MFACODES");
            MatchCase = p.GetBoolean(PMatchCase);
            ExcludeMask = p.GetString(PExcludeMask);
            // RE is read only when the mask is non-empty, which matches Save. With an empty mask,
            // ExcludeRegularExpression keeps its previous value.
            if (!string.IsNullOrEmpty(ExcludeMask)) ExcludeRegularExpression = p.GetBoolean(PExcludeRegularExpression);
            // The flag comes from whether the key is present, while the expression text is copied
            // in either case.
            HasIfNewerThan = p.Has(PIfNewerThan);
            IfNewerThan.DateTimeExpression = p.GetString(PIfNewerThan);
            HasIfOlderThan = p.Has(PIfOlderThan);
            IfOlderThan.DateTimeExpression = p.GetString(PIfOlderThan);

            // Clearing first stops a repeated Load from appending duplicate headers.
            ItemAttribute.Clear();

            foreach (Header item in p.GetObjects<Header>())
                ItemAttribute.Add(item);
        }
        /// <inheritdoc/>
        public override void Save(AmlParam p, IContext context)
        {
            // Base values are written first, into the same AmlParam as the keys below.
            base.Save(p, context);
            p.Set("BUCKETNAME", BucketName);
            p.Set("KEYNAME", KeyName);
            // The optional keys VERSION and MFACODES get a false third argument, unlike BUCKETNAME
            // and KEYNAME.
            p.Set("VERSION", VersionID, false);
            p.Set("MFACODES", MFACode, false);
            p.Set(PMatchCase, MatchCase);
            // For example, mask "*.bak" with ExcludeRegularExpression true writes EXCLUDE and RE.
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
            // When a flag is false, its key is set to null whatever text its DateTimeBinder still
            // holds. This applies to both date filters.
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
        }
        #endregion
    }
}
