/*
 * Holds the settings for creating an RDS database instance and moves them between an AmlParam
 * parameter set and properties that raise change notifications. Load reads each key and fills in
 * defaults for the instance type, zone, port, storage and engine. It decrypts the master password
 * only when the context reports it as encrypted. Save writes the same keys back and re-encrypts
 * the password. The R-prefixed properties are read after loading: they either reject blank
 * required values by throwing MissingRequiredParameterException with the parameter key, or hand
 * the raw text to GenericBinder for conversion.
 */
using System.Text;

namespace BelveNex.Plugins.Amazon.Binders.RDS
{
    public class CreateInstanceBinder : SessionBinder
    {
        /// <summary>
        /// Every field holds text exactly as read, including the numeric ones (port, storage size,
        /// backup period); they become integers only through the R-prefixed accessors.
        /// </summary>
        private string    _InstanceIdentifier    ;
        private string    _InstanceType          ;
        private string    _AvailabilityZone      ;
        private string    _MasterUserName        ;
        /// <summary>
        /// Holds the plain-text password after Load, whether the stored value arrived encrypted or
        /// not; Save passes it through context.Encrypt before writing.
        /// </summary>
        private string    _MasterPassword        ;
        private string    _Port                  ;
        private string    _Size                  ;
        private string    _Engine                ;
        private string    _Dataset               ;
        private string    _SecurityGroup;
        private string    _ParameterGroup;
        private string    _DatabaseName;
        private string    _BackupPeriod;
        private string    _BackupWindow;
        private string    _MaintenanceWindow;

        /// <summary>
        /// Each setter stores the value before raising the notification, so a listener that reads
        /// the property back sees the new value.
        /// </summary>
        public string InstanceIdentifier
        {
            get { return _InstanceIdentifier; }
            set 
            { 
                _InstanceIdentifier = value;
                RaisePropertyChanged("InstanceIdentifier");
            }
        }
        public string InstanceType
        {
            get { return _InstanceType; }
            set 
            { 
                _InstanceType = value;
                RaisePropertyChanged("InstanceType");
            }
        }
        public string AvailabilityZone
        {
            get { return _AvailabilityZone; }
            set 
            { 
                _AvailabilityZone = value;
                RaisePropertyChanged("AvailabilityZone");
            }
        }
        public string MasterUserName
        {
            get { return _MasterUserName; }
            set 
            { 
                _MasterUserName = value;
                RaisePropertyChanged("MasterUserName");
            }
        }
        public string MasterPassword
        {
            get { return _MasterPassword; }
            set 
            { 
                _MasterPassword = value;
                RaisePropertyChanged("MasterPassword");
            }
        }
        public string Port
        {
            get { return _Port; }
            set 
            { 
                _Port = value;
                RaisePropertyChanged("Port");
            }
        }
        public string Size
        {
            get { return _Size; }
            set 
            { 
                _Size = value;
                RaisePropertyChanged("Size");
            }
        }
        public string Engine
        {
            get { return _Engine; }
            set 
            { 
                _Engine = value;
                RaisePropertyChanged("Engine");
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
        public string SecurityGroup
        {
            get { return _SecurityGroup; }
            set
            {
                _SecurityGroup = value;
                RaisePropertyChanged("SecurityGroup");
            }
        }
        public string ParameterGroup
        {
            get { return _ParameterGroup; }
            set
            {
                _ParameterGroup = value;
                RaisePropertyChanged("ParameterGroup");
            }
        }
        public string DatabaseName
        {
            get { return _DatabaseName; }
            set
            {
                _DatabaseName = value;
                RaisePropertyChanged("DatabaseName");
            }
        }
        public string BackupPeriod
        {
            get { return _BackupPeriod; }
            set
            {
                _BackupPeriod = value;
                RaisePropertyChanged("BackupPeriod");
            }
        }
        public string BackupWindow
        {
            get { return _BackupWindow; }
            set
            {
                _BackupWindow = value;
                RaisePropertyChanged("BackupWindow");
            }
        }
        public string MaintenanceWindow
        {
            get { return _MaintenanceWindow; }
            set
            {
                _MaintenanceWindow = value;
                RaisePropertyChanged("MaintenanceWindow");
            }
        }

        /// <summary>
        /// Validated read: a null, empty or whitespace-only identifier throws
        /// MissingRequiredParameterException naming INSTANCEID, the same key Load reads it from.
        /// </summary>
        public string RInstanceIdentifier
        {
            get
            {
                if (string.IsNullOrWhiteSpace(InstanceIdentifier)) throw new MissingRequiredParameterException("INSTANCEID");
                return InstanceIdentifier;
            }
        }
        /// <summary>
        /// Load gives this property a default, but the check still catches a value that was set to
        /// blank afterwards.
        /// </summary>
        public string RInstanceType
        {
            get
            {
                if (string.IsNullOrWhiteSpace(InstanceType))
                    throw new MissingRequiredParameterException("INSTANCETYPE");
                return InstanceType;
            }
        }
        /// <summary>
        /// Has no blank check; the zone text, which Load defaults to No Preference, goes to
        /// GenericBinder.GetString together with its key.
        /// </summary>
        public string RAvailabilityZone
        {
            get
            {
                return GenericBinder.GetString("ZONE", AvailabilityZone);
            }
        }
        public string RMasterUserName
        {
            get
            {
                return GenericBinder.GetString("MASTERUSER", MasterUserName);
            }
        }
        /// <summary>
        /// The port text goes to GenericBinder.GetInt with the PORT key; Load seeds it from
        /// Actions.Parameters.Default_RDSPort when the key is absent.
        /// </summary>
        public int RPort
        {
            get
            {
                return GenericBinder.GetInt("PORT", Port);
            }
        }
        /// <summary>
        /// Storage size is converted the same way as the port, using the STORAGE key, with
        /// Default_RDSStorageSize as its Load default.
        /// </summary>
        public int RSize
        {
            get
            {
                return GenericBinder.GetInt("STORAGE", Size);
            }
        }
        /// <summary>
        /// BACKUPPERIOD has no default in Load, so BackupPeriod stays null (or keeps an earlier
        /// value) when the key is absent; GenericBinder decides what GetInt does with that.
        /// </summary>
        public int RBackupPeriod
        {
            get
            {
                return GenericBinder.GetInt("BACKUPPERIOD", BackupPeriod);
            }
        }

        public override void Load(Session.AmlParam p, Context.IContext context)
        {
            // The base load runs first so that the shared session settings are in place before the
            // RDS-specific keys are read.
            base.Load(p, context);
            InstanceIdentifier = p.GetString("INSTANCEID");
            InstanceType = p.GetString("INSTANCETYPE", "db.m1.small");
            AvailabilityZone = p.GetString("ZONE", "No Preference");
            MasterUserName = p.GetString("MASTERUSER");
            // An empty or missing password leaves MasterPassword untouched, so an earlier value
            // survives. Otherwise the text is decrypted only when context.IsEncrypted recognises
            // it, and plain text is taken as is.
            string password = p.GetString("MASTERPWD");
            if (!(string.IsNullOrEmpty(password)))
            {
                if (context.IsEncrypted(password))
                {
                    MasterPassword = context.Decrypt(password);
                }
                else
                {
                    MasterPassword = password;
                }
            }
            Port = p.GetString("PORT", Actions.Parameters.Default_RDSPort);
            Size = p.GetString("STORAGE", Actions.Parameters.Default_RDSStorageSize);
            Engine = p.GetString("ENGINE", Actions.Parameters.Default_RdsEngine);
            // Optional keys are assigned only when present, so an absent key leaves the property's
            // existing value in place instead of resetting it to null.
            if (p.Has("SECURITYGROUP")) SecurityGroup = p.GetString("SECURITYGROUP");
            if (p.Has("PARAMGROUP")) ParameterGroup = p.GetString("PARAMGROUP");
            if (p.Has("DATABASE")) DatabaseName = p.GetString("DATABASE");
            if (p.Has("BACKUPPERIOD")) BackupPeriod = p.GetString("BACKUPPERIOD");
            if (p.Has("BACKUPWINDOW")) BackupWindow = p.GetString("BACKUPWINDOW");
            if (p.Has("MAINTENANCEWINDOW")) MaintenanceWindow = p.GetString("MAINTENANCEWINDOW");
            if (p.Has("RESULTDATASET")) Dataset = p.GetString("RESULTDATASET");
        }
        /// <summary>
        /// Mirrors Load key for key. Keys that Load reads only when present are written with an
        /// extra false argument; the others are written without it.
        /// </summary>
        public override void Save(Session.AmlParam p, Context.IContext context)
        {
            base.Save(p, context);
            p.Set("INSTANCEID", InstanceIdentifier);
            p.Set("INSTANCETYPE", InstanceType);
            p.Set("ZONE", AvailabilityZone);
            p.Set("MASTERUSER", MasterUserName);
            // Encrypting here and checking IsEncrypted in Load lets the password round-trip back
            // to plain text.
            p.Set("MASTERPWD", context.Encrypt(MasterPassword));
            p.Set("PORT", Port);
            p.Set("STORAGE", Size);
            p.Set("ENGINE", Engine);
            p.Set("SECURITYGROUP", SecurityGroup, false);
            p.Set("PARAMGROUP", ParameterGroup, false);
            p.Set("DATABASE", DatabaseName, false);
            p.Set("BACKUPPERIOD", BackupPeriod, false);
            p.Set("BACKUPWINDOW", BackupWindow, false);
            p.Set("MAINTENANCEWINDOW", MaintenanceWindow, false);
            p.Set("RESULTDATASET", Dataset, false);
        }
    }
}
