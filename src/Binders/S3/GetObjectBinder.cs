
/*
 * Holds the parameters of an S3 step that names a bucket, key and optional version, and sends its
 * result either to a file or to a variable. It also holds overwrite and filter switches, two date
 * limits and a header list. Load fills the properties from an AmlParam after the base class loads,
 * and Save writes them back after the base class saves. Several values are read or written only
 * when a controlling value is set: OverwriteIfAtDestination depends on OverwriteIfExist, and
 * ExcludeRegularExpression depends on a non-empty ExcludeMask. The two DateTimeBinder instances
 * are created once, and Load and Save change only their expressions.
 */
namespace BelveNex.Plugins.Amazon.Binders.S3
{
    public class GetObjectBinder : SessionBinder
    {
        private string _BucketName;
        private string _KeyName;
        private bool _IsStoreFile;
        private string _StoreFile;
        private bool _IsStoreVariable;
        private string _ResultVariable;
        private string _VersionID;
        private string _Dataset;

        private bool _OverwriteIfExist;
        private bool _OverwriteIfAtDestination;

        private bool _OverwriteNewer;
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

        /// <summary>
        /// Key names shared by Load and Save, so each property is read and written under the same
        /// key.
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
        /// Creates the date binders and the header list up front, because Load and Save use them
        /// without null checks.
        /// </summary>
        public GetObjectBinder()
        {
            IfNewerThan = new DateTimeBinder();
            IfOlderThan = new DateTimeBinder();
            ItemAttribute = new System.Collections.ObjectModel.ObservableCollection<Constructs.Header>();
        }

        /// <summary>
        /// Like every setter here, it stores the value and then calls RaisePropertyChanged with the
        /// property's name, even when the value is unchanged.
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

        public bool IsStoreFile
        {
            get { return _IsStoreFile; }
            set
            {
                _IsStoreFile = value;
                RaisePropertyChanged("IsStoreFile");
            }
        }

        public string StoreFile
        {
            get { return _StoreFile; }
            set
            {
                _StoreFile = value;
                RaisePropertyChanged("StoreFile");
            }
        }

        public bool IsStoreVariable
        {
            get { return _IsStoreVariable; }
            set
            {
                _IsStoreVariable = value;
                RaisePropertyChanged("IsStoreVariable");
            }
        }

        public string ResultVariable
        {
            get { return _ResultVariable; }
            set
            {
                _ResultVariable = value;
                RaisePropertyChanged("ResultVariable");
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

        public bool OverwriteIfExist
        {
            get { return _OverwriteIfExist; }
            set
            {
                _OverwriteIfExist = value;
                RaisePropertyChanged("OverwriteIfExist");
            }
        }

        public bool OverwriteNewer
        {
            get { return _OverwriteNewer; }
            set
            {
                _OverwriteNewer = value;
                RaisePropertyChanged("OverwriteNewer");
            }
        }

        public bool OverwriteIfAtDestination
        {
            get { return _OverwriteIfAtDestination; }
            set
            {
                _OverwriteIfAtDestination = value;
                RaisePropertyChanged("OverwriteIfAtDestination");
            }
        }

        public bool OverwriteReadOnly
        {
            get { return _OverwriteReadOnly; }
            set
            {
                _OverwriteReadOnly = value;
                RaisePropertyChanged("OverwriteReadOnly");
            }
        }

        public bool OverwriteHidden
        {
            get { return _OverwriteHidden; }
            set
            {
                _OverwriteHidden = value;
                RaisePropertyChanged("OverwriteHidden");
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

        public bool ResetArchiveFlag
        {
            get { return _ResetArchiveFlag; }
            set
            {
                _ResetArchiveFlag = value;
                RaisePropertyChanged("ResetArchiveFlag");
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

        /// <summary>
        /// The private setter keeps this instance fixed after construction; Load replaces only its
        /// DateTimeExpression.
        /// </summary>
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

        public System.Collections.ObjectModel.ObservableCollection<Constructs.Header> ItemAttribute { get; set; }
        /// <summary>
        /// Checked read: returns BucketName unchanged, or throws MissingRequiredParameterException
        /// naming BUCKETNAME when the value is null, empty or whitespace only.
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
        /// <summary>
        /// The same check for KeyName, reported under KEYNAME.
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

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            // Preset to file mode; the branch below sets both mode flags in either case.
            IsStoreFile = true;
            BucketName = p.GetString("BUCKETNAME");
            KeyName = p.GetString("KEYNAME");

            if (p.Has("VERSION")) VersionID = p.GetString("VERSION");
            if (p.Has("RESULTDATASET")) Dataset = p.GetString("RESULTDATASET");
            // Key presence chooses the mode. Any stored RESULTVARIABLE selects variable mode, and
            // FILE is then not read at all.
            if (!p.Has("RESULTVARIABLE"))
            {
                IsStoreFile = true;
                IsStoreVariable = false;
                StoreFile = p.GetString("FILE");
            }
            else
            {
                IsStoreVariable = true;
                IsStoreFile = false;
                ResultVariable = p.GetString("RESULTVARIABLE");
            }

            // These switches are read on every Load, unlike the dependent values further down.
            MatchCase = p.GetBoolean(PMatchCase);
            ValidateChecksum = p.GetBoolean(PValidateChecksum);
            OverwriteIfExist = p.GetBoolean(POverwriteIfExist);
            OverwriteNewer = p.GetBoolean(POverwriteNewer);
            OverwriteReadOnly = p.GetBoolean(POverwriteReadOnly);
            OverwriteHidden = p.GetBoolean(POverwriteHidden);
            IncludeSubFolders = p.GetBoolean(PIncludeSubFolders);
            ResetArchiveFlag = p.GetBoolean(PResetArchiveFlag);
            // OverwriteIfAtDestination is read only when overwrite is on. Otherwise it keeps
            // whatever the binder held before, which matches Save writing it only in that case.
            if (OverwriteIfExist)
            {
                OverwriteIfAtDestination = p.GetBoolean(POverwriteIfAtDestination);
            }

            ExcludeMask = p.GetString(PExcludeMask);
            // The RE flag is read only with a non-empty mask, so a leftover RE key is ignored when
            // EXCLUDE is empty or absent.
            if (!string.IsNullOrEmpty(ExcludeMask)) ExcludeRegularExpression = p.GetBoolean(PExcludeRegularExpression);

            // HasIfNewerThan and HasIfOlderThan come from key presence alone.
            HasIfNewerThan = p.Has(PIfNewerThan);
            // The expression is assigned on every Load, whether or not the key exists.
            IfNewerThan.DateTimeExpression = p.GetString(PIfNewerThan);

            HasIfOlderThan = p.Has(PIfOlderThan);
            IfOlderThan.DateTimeExpression = p.GetString(PIfOlderThan);

            // Clear then refill, so the list matches the stored headers rather than growing across
            // Loads.
            ItemAttribute.Clear();
            foreach (var obj in p.GetObjects<Constructs.Header>())
                ItemAttribute.Add(obj);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set("BUCKETNAME", BucketName);
            p.Set("KEYNAME", KeyName);
            // Only IsStoreFile decides the mode here; IsStoreVariable is not read, only brought in
            // line. RESULTVARIABLE is dropped in file mode because Load picks variable mode
            // whenever that key exists.
            if (IsStoreFile)
            {
                p.Set("FILE", StoreFile);
                p.Set("RESULTVARIABLE", null);
                IsStoreVariable = false;
            }
            else
            {
                // FILE is left as stored in this branch, and Load skips it while RESULTVARIABLE is
                // present. If ResultVariable is null, this write drops the key, and the next Load
                // falls back to file mode.
                p.Set("RESULTVARIABLE", ResultVariable);
                IsStoreFile = false;
            }
            p.Set("VERSION", VersionID, false);
            p.Set("RESULTDATASET", Dataset, false);

            // Both overwrite keys are written together and only when overwrite is on; a false
            // value removes both.
            if (OverwriteIfExist)
            {
                p.Set(POverwriteIfExist, OverwriteIfExist);
                p.Set(POverwriteIfAtDestination, OverwriteIfAtDestination);
            }
            else
            {
                p.Set(POverwriteIfExist, null);
                p.Set(POverwriteIfAtDestination, null);
            }

            // These switches are written on every Save, true or false. The overwrite, checksum,
            // mask and date keys are instead removed when off.
            p.Set(POverwriteNewer, OverwriteNewer);
            p.Set(POverwriteReadOnly, OverwriteReadOnly);
            p.Set(POverwriteHidden, OverwriteHidden);
            p.Set(PIncludeSubFolders, IncludeSubFolders);
            p.Set(PResetArchiveFlag, ResetArchiveFlag);
            p.Set(PMatchCase, MatchCase);
            // ValidateChecksum is stored only when true; false removes the key.
            if (ValidateChecksum)
            { p.Set(PValidateChecksum, ValidateChecksum); }
            else
            { p.Set(PValidateChecksum, null); }

            // When the mask is empty, only EXCLUDE is removed, and an existing RE key stays, which
            // Load skips without a mask. Example: mask "*.tmp" with RE false writes both keys,
            // while mask "" removes only EXCLUDE.
            if (!string.IsNullOrEmpty(ExcludeMask))
            {
                p.Set(PExcludeMask, ExcludeMask);
                p.Set(PExcludeRegularExpression, ExcludeRegularExpression);
            }
            else
            {
                p.Set(PExcludeMask, null);
            }

            // Writing the key only when HasIfNewerThan is set is what lets Load's p.Has test
            // restore the flag. For example, HasIfNewerThan false removes ISNEWERTHAN, and the
            // next Load reads the flag as false.
            if (HasIfNewerThan)
            {
                p.Set(PIfNewerThan, IfNewerThan.DateTimeExpression);
            }
            else
            {
                p.Set(PIfNewerThan, null);
            }

            // The same round trip for the older-than limit.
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
                // Nothing is added for an empty list, so after RemoveObjects the store holds no
                // headers.
                p.AddObjects<Constructs.Header>(ItemAttribute);
            }
        }
    }
}
