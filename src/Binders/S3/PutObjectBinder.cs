/*
 * Holds the parameters of an S3 step that sends either local files or literal data to a bucket
 * under a key. Alongside the source it keeps ACL, storage class, encryption, MD5, content type,
 * timeout, file filters, date limits, an attribute filter, headers and metadata. Load reads these
 * from an AmlParam after the base class, and it chooses file or data mode by whether FILE is
 * stored. Save writes them back, and many values that are at their defaults or switched off are
 * removed instead of written. Load's fallbacks then read those removed keys back as the defaults.
 * Required values are read through R-prefixed getters that throw
 * MissingRequiredParameterException.
 */
using BelveNex.Plugins.Amazon.Actions;

namespace BelveNex.Plugins.Amazon.Binders.S3
{
    public class PutObjectBinder : SessionBinder
    {
        private bool _IsFile;
        private bool _IsData;
        private string _Files;
        private string _Data;
        private string _BucketName;
        private string _KeyName;
        private CannedACL _ACLOptions;
        private string _Timeout;
        private AWSStorageClass _AWSStorageClass;
        private AWSServerSideEncryption _AWSServerSideEncryption;

        private string _MD5Digest;
        private string _ContentType;
        private bool _IsGenerateMD5;
        private string _Dataset;
        private bool _IncludeSubFolders;
        private bool _MatchCase;
        private bool _ValidateChecksum;
        private string _ExcludeMask;
        private bool _ExcludeRegularExpression;
        private bool _HasIfNewerThan;
        private bool _HasIfOlderThan;
        private bool _ResetArchiveFlag;

        /// <summary>
        /// Key names used by Load and Save; PResetArchiveFlag is the only one visible outside the
        /// class.
        /// </summary>
        private const string PIncludeSubFolders = "SUBFOLDERS";
        private const string PPreserveFolderStructure = "KEEPFOLDERSTRUCT";
        private const string POnlyFolderStructure = "ONLYFOLDERSTRUCT";
        private const string PTransferOption = "TRANSFEROPTION";
        private const string PResume = "RESUME";
        private const string PAppend = "APPEND";
        private const string POverwriteIfExist = "OVERWRITE";
        private const string POverwriteNewer = "ISNEWER";
        private const string POverwriteIfAtDestination = "ONLYIFEXIST";
        private const string PPreserveDateTime = "KEEPDATETIME";
        private const string PMatchCase = "MATCHCASE";
        private const string PTransferMode = "TRANSFERTYPE";
        private const string PValidateChecksum = "VALIDATECHECKSUM";
        private const string PChecksumType = "CHECKSUMTYPE";
        private const string PTimeZone = "TIMEZONE";
        private const string PExcludeMask = "EXCLUDE";
        private const string PExcludeRegularExpression = "RE";
        private const string PIfNewerThan = "ISNEWERTHAN";
        private const string PIfOlderThan = "ISOLDERTHAN";
        public const string PResetArchiveFlag = "ARCHIVETURNOFF";
        private const string PAttributeFilter = "ATTRFILTER";

        /// <summary>
        /// Every nested binder and collection is created once here, because Load and Save use them
        /// without null checks.
        /// </summary>
        public PutObjectBinder()
        {
            AttributesBinder = new FileAttributesBinder();
            IfNewerThan = new DateTimeBinder();
            IfOlderThan = new DateTimeBinder();
            ItemAttribute = new System.Collections.ObjectModel.ObservableCollection<Constructs.Header>();
            MetaDataAttribute = new System.Collections.ObjectModel.ObservableCollection<Constructs.MetaData>();
        }

        /// <summary>
        /// IsFile and IsData are the two mode flags. Load sets both, but Save looks only at IsFile.
        /// </summary>
        public bool IsFile
        {
            get { return _IsFile; }
            set
            {
                _IsFile = value;
                RaisePropertyChanged("IsFile");
            }
        }

        public bool IsData
        {
            get { return _IsData; }
            set
            {
                _IsData = value;
                RaisePropertyChanged("IsData");
            }
        }

        public string Files
        {
            get { return _Files; }
            set
            {
                _Files = value;
                RaisePropertyChanged("Files");
            }
        }

        public string Data
        {
            get { return _Data; }
            set
            {
                _Data = value;
                RaisePropertyChanged("Data");
            }
        }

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

        public CannedACL ACLOptions
        {
            get { return _ACLOptions; }
            set
            {
                _ACLOptions = value;
                RaisePropertyChanged("ACLOptions");
            }
        }

        /// <summary>
        /// Timeout is held as text; RTimeout is its integer view.
        /// </summary>
        public string Timeout
        {
            get { return _Timeout; }
            set
            {
                _Timeout = value;
                RaisePropertyChanged("Timeout");
            }
        }

        public AWSStorageClass AWSStorageClass
        {
            get { return _AWSStorageClass; }
            set
            {
                _AWSStorageClass = value;
                RaisePropertyChanged("AWSStorageClass");
            }
        }

        public AWSServerSideEncryption AWSServerSideEncryption
        {
            get { return _AWSServerSideEncryption; }
            set
            {
                _AWSServerSideEncryption = value;
                RaisePropertyChanged("AWSServerSideEncryption");
            }
        }

        public string MD5Digest
        {
            get { return _MD5Digest; }
            set
            {
                _MD5Digest = value;
                RaisePropertyChanged("MD5Digest");
            }
        }

        public string ContentType
        {
            get { return _ContentType; }
            set
            {
                _ContentType = value;
                RaisePropertyChanged("ContentType");
            }
        }

        public bool IsGenerateMD5
        {
            get { return _IsGenerateMD5; }
            set
            {
                _IsGenerateMD5 = value;
                RaisePropertyChanged("IsGenerateMD5");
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

        public bool IncludeSubFolders
        {
            get { return _IncludeSubFolders; }
            set
            {
                _IncludeSubFolders = value;
                RaisePropertyChanged("IncludeSubFolders");
            }
        }

        public bool MatchCase
        {
            get { return _MatchCase; }
            set
            {
                _MatchCase = value;
                RaisePropertyChanged("MatchCase");
            }
        }

        public bool ValidateChecksum
        {
            get { return _ValidateChecksum; }
            set
            {
                _ValidateChecksum = value;
                RaisePropertyChanged("ValidateChecksum");
            }
        }

        public string ExcludeMask
        {
            get { return _ExcludeMask; }
            set
            {
                _ExcludeMask = value;
                RaisePropertyChanged("ExcludeMask");
            }
        }

        public bool ExcludeRegularExpression
        {
            get { return _ExcludeRegularExpression; }
            set
            {
                _ExcludeRegularExpression = value;
                RaisePropertyChanged("ExcludeRegularExpression");
            }
        }

        public bool HasIfNewerThan
        {
            get { return _HasIfNewerThan; }
            set
            {
                _HasIfNewerThan = value;
                RaisePropertyChanged("HasIfNewerThan");
            }
        }

        public DateTimeBinder IfNewerThan { get; private set; }

        public bool HasIfOlderThan
        {
            get { return _HasIfOlderThan; }
            set
            {
                _HasIfOlderThan = value;
                RaisePropertyChanged("HasIfOlderThan");
            }
        }

        public DateTimeBinder IfOlderThan { get; private set; }

        public bool ResetArchiveFlag
        {
            get { return _ResetArchiveFlag; }
            set
            {
                _ResetArchiveFlag = value;
                RaisePropertyChanged("ResetArchiveFlag");
            }
        }

        /// <summary>
        /// The private setter keeps this instance fixed; Load and Save go through its
        /// AttributeFilter only.
        /// </summary>
        public FileAttributesBinder AttributesBinder { get; private set; }

        public System.Collections.ObjectModel.ObservableCollection<Constructs.Header> ItemAttribute { get; set; }

        /// <summary>
        /// A second list stored in the same AmlParam object area as the headers, told apart by the
        /// type passed to GetObjects and AddObjects.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Constructs.MetaData> MetaDataAttribute { get; set; }

        public string RBucketName
        {
            get
            {
                if (string.IsNullOrWhiteSpace(BucketName))
                    throw new MissingRequiredParameterException("BUCKETNAME");
                return BucketName;
            }
        }
        /// <summary>
        /// Checked read: returns KeyName unchanged, or throws MissingRequiredParameterException
        /// naming KEYNAME when it is null, empty or whitespace only.
        /// </summary>
        public string RKeyName
        {
            get
            {
                if (string.IsNullOrWhiteSpace(KeyName))
                    throw new MissingRequiredParameterException("KEYNAME");
                return KeyName;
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

        /// <summary>
        /// Hands the text to GenericBinder.GetInt with TIMEOUT as the key name; no parsing happens
        /// in this class.
        /// </summary>
        public int RTimeout
        {
            get { return GenericBinder.GetInt("TIMEOUT", Timeout); }
        }

        /// <summary>
        /// Checked read for file mode: a blank Files value throws naming FILE.
        /// </summary>
        public string RFiles
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Files))
                    throw new MissingRequiredParameterException("FILE");
                return Files;
            }
        }

        /// <summary>
        /// Checked read for data mode: a blank Data value throws naming DATA.
        /// </summary>
        public string RData
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.Data))
                    throw new MissingRequiredParameterException("DATA");
                return this.Data;
            }
        }

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            // Preset to file mode; the FILE test below sets both flags in either case.
            IsFile = true;
            KeyName = p.GetString("KEYNAME");
            BucketName = p.GetString("BUCKETNAME");
            // When TIMEOUT is absent, the fallback is the text form of
            // Parameters.Default_S3Timeout. Save later writes it out explicitly.
            Timeout = p.GetString("TIMEOUT", Parameters.Default_S3Timeout.ToString());
            // These fallbacks, Private, Standard and None, match what Save relies on when it drops
            // the storage class and encryption keys at their defaults.
            ACLOptions = p.GetEnum<CannedACL>("ACL", CannedACL.Private);
            AWSStorageClass = p.GetEnum<AWSStorageClass>("STORAGECLASS", AWSStorageClass.Standard);
            AWSServerSideEncryption = p.GetEnum<AWSServerSideEncryption>("ENCRYPTIONTYPE", AWSServerSideEncryption.None);
            if (p.Has("RESULTDATASET")) Dataset = p.GetString("RESULTDATASET");
            if (p.Has("MD5")) MD5Digest = p.GetString("MD5");
            if (p.Has("CONTENTTYPE")) ContentType = p.GetString("CONTENTTYPE");
            IsGenerateMD5 = p.GetBoolean("GenerateMD5");

            // Only the FILE key decides the mode. With FILE present DATA is not read; without it
            // DATA is loaded even if it too is missing.
            if (p.Has("FILE"))
            {
                Files = p.GetString("FILE");
                IsFile = true;
                IsData = false;
            }
            else
            {
                this.Data = p.GetString("DATA");
                IsFile = false;
                IsData = true;
            }

            // These four switches are read unconditionally; Save writes IncludeSubFolders and
            // ValidateChecksum only when true.
            IncludeSubFolders = p.GetBoolean(PIncludeSubFolders);
            MatchCase = p.GetBoolean(PMatchCase);
            ValidateChecksum = p.GetBoolean(PValidateChecksum);
            ResetArchiveFlag = p.GetBoolean(PResetArchiveFlag);

            ExcludeMask = p.GetString(PExcludeMask);
            // The RE flag is read only with a non-empty mask, so a leftover RE key is ignored
            // without EXCLUDE.
            if (!string.IsNullOrEmpty(ExcludeMask)) ExcludeRegularExpression = p.GetBoolean(PExcludeRegularExpression);

            // The Has flags come from key presence alone, while the expressions are always read.
            HasIfNewerThan = p.Has(PIfNewerThan);
            IfNewerThan.DateTimeExpression = p.GetString(PIfNewerThan);

            HasIfOlderThan = p.Has(PIfOlderThan);
            IfOlderThan.DateTimeExpression = p.GetString(PIfOlderThan);

            // The attribute filter is read on every Load, and Save drops its key when the filter
            // is blank.
            AttributesBinder.AttributeFilter = p.GetString(PAttributeFilter);

            // Headers and metadata are each cleared and refilled, so both lists match the store
            // rather than growing across Loads.
            ItemAttribute.Clear();
            foreach (var obj in p.GetObjects<Constructs.Header>())
                ItemAttribute.Add(obj);

            MetaDataAttribute.Clear();
            foreach (var obj in p.GetObjects<Constructs.MetaData>())
                MetaDataAttribute.Add(obj);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            // Only IsFile picks the mode, and the other source key is removed so the next Load's
            // FILE test sees a single source. IsData is set in the data branch but not changed in
            // the file branch.
            if (IsFile)
            {
                p.Set("FILE", Files);
                p.Set("DATA", null);
            }
            else
            {
                p.Set("DATA", this.Data);
                p.Set("FILE", null);
                IsData = true;
            }

            // ACL is written every time, even at the Private fallback.
            p.Set("ACL", ACLOptions);
            // Storage class is written only when it differs from Standard. For example, Standard
            // removes STORAGECLASS, and Load's fallback gives Standard back.
            if (AWSStorageClass != AWSStorageClass.Standard)
            { p.Set("STORAGECLASS", AWSStorageClass); }
            else
            { p.Set("STORAGECLASS", null); }
            // Encryption follows the same rule: None removes ENCRYPTIONTYPE, and Load restores
            // None from its fallback.
            if (AWSServerSideEncryption != AWSServerSideEncryption.None)
            { p.Set("ENCRYPTIONTYPE", AWSServerSideEncryption); }
            else
            { p.Set("ENCRYPTIONTYPE", null); }
            p.Set("BUCKETNAME", BucketName);
            p.Set("KEYNAME", KeyName);
            // Timeout is always written, including the default text that Load filled in.
            p.Set("TIMEOUT", Timeout);
            p.Set("MD5", MD5Digest, false);
            p.Set("RESULTDATASET", Dataset, false);
            p.Set("CONTENTTYPE", ContentType, false);
            // The flag is written only when set, as the text "yes"; a false value removes the key,
            // and Load then reads false.
            p.Set("GenerateMD5", IsGenerateMD5 ? "yes" : null);

            // IncludeSubFolders is stored only when true, unlike MatchCase and ResetArchiveFlag
            // below, which are written either way.
            if (IncludeSubFolders)
            {
                p.Set(PIncludeSubFolders, IncludeSubFolders);
            }
            else
            {
                p.Set(PIncludeSubFolders, null);
            }

            p.Set(PMatchCase, MatchCase);
            p.Set(PResetArchiveFlag, ResetArchiveFlag);
            // ValidateChecksum is stored only when true; false removes the key.
            if (ValidateChecksum)
            { p.Set(PValidateChecksum, ValidateChecksum); }
            else
            { p.Set(PValidateChecksum, null); }
            // An empty mask removes only EXCLUDE and leaves any RE key, which Load then skips.
            // Example: mask "*.bak" with RE true writes both keys.
            if (!string.IsNullOrEmpty(ExcludeMask))
            {
                p.Set(PExcludeMask, ExcludeMask);
                p.Set(PExcludeRegularExpression, ExcludeRegularExpression);
            }
            else
            {
                p.Set(PExcludeMask, null);
            }

            // Each date key is written only while its Has flag is set. Removing it makes Load's
            // p.Has test give false, e.g. HasIfOlderThan false removes ISOLDERTHAN.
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

            // A null, empty or whitespace filter removes ATTRFILTER; any other text is stored
            // unchanged.
            if (!string.IsNullOrWhiteSpace(AttributesBinder.AttributeFilter)) p.Set(PAttributeFilter, AttributesBinder.AttributeFilter); else p.Set(PAttributeFilter, null);

            // Stored objects are removed first, so the saved list replaces them even when empty.
            p.RemoveObjects();
            if (ItemAttribute.Count > 0)
            {
                p.AddObjects<Constructs.Header>(ItemAttribute);
            }

            // The metadata is appended to any headers written above.
            if (MetaDataAttribute.Count > 0)
            {
                p.AddObjects<Constructs.MetaData>(MetaDataAttribute);
            }
        }
    }
}
