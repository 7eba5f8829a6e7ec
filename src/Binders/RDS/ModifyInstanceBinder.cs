/*
 * Carries the settings for changing an existing database instance between an AmlParam set and
 * notifying properties. Load gives the instance type and storage their defaults and decrypts a
 * non-empty stored password. Other optional keys are assigned only when present. It also turns
 * APPLYFAST into a bool. Save encrypts the password only when one is set and writes the flag as
 * yes or null. The R-prefixed accessors validate the identifier and type and convert the storage
 * size and backup period.
 */
using System.Text;

namespace BelveNex.Plugins.Amazon.Binders.RDS
{
    public class ModifyInstanceBinder : SessionBinder
    {
        private string _InstanceIdentifier;
        private string _InstanceType;
        private string _Size;
        /// <summary>
        /// Plain text after Load; Save stores the encrypted form, or null when the password is
        /// empty.
        /// </summary>
        private string _MasterPassword;
        private string _BackupPeriod;
        private string _SecurityGroup;
        private string _ParameterGroup;
        private string _BackupWindow;
        private string _MaintenanceWindow;
        /// <summary>
        /// Read from APPLYFAST through GetBoolean and written back as yes or null.
        /// </summary>
        private bool _IsApply;
        private string _Dataset;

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
        public string Size
        {
            get { return _Size; }
            set 
            { 
                _Size = value;
                RaisePropertyChanged("Size");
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
        public string BackupPeriod
        {
            get { return _BackupPeriod; }
            set 
            { 
                _BackupPeriod = value;
                RaisePropertyChanged("BackupPeriod");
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
        public bool IsApply
        {
            get { return _IsApply; }
            set 
            { 
                _IsApply = value;
                RaisePropertyChanged("IsApply");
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

        public string RInstanceIdentifier
        {
            get
            {
                // Throws MissingRequiredParameterException with INSTANCEID when the identifier is
                // blank.
                if (string.IsNullOrWhiteSpace(InstanceIdentifier)) throw new MissingRequiredParameterException("INSTANCEID");
                return InstanceIdentifier;
            }
        }
        public string RInstanceType
        {
            get
            {
                // Load supplies db.m1.small when INSTANCETYPE is absent, so this throws only if
                // the value read was blank or was cleared later.
                if (string.IsNullOrWhiteSpace(InstanceType))
                    throw new MissingRequiredParameterException("INSTANCETYPE");
                return InstanceType;
            }
        }
        public int RSize
        {
            get
            {
                // The storage text goes to GenericBinder.GetInt with the STORAGE key; Load seeds
                // it from Default_RDSStorageSize.
                return GenericBinder.GetInt("STORAGE", Size);
            }
        }
        public int RBackupPeriod
        {
            get
            {
                // The backup period has no Load default, so it is null unless BACKUPPERIOD was
                // present or the property was set.
                return GenericBinder.GetInt("BACKUPPERIOD", BackupPeriod);
            }
        }

        public override void Load(Session.AmlParam p, Context.IContext context)
        {
            base.Load(p, context);
            InstanceIdentifier = p.GetString("INSTANCEID");
            // Uses the same defaults as CreateInstanceBinder for instance type and storage size.
            InstanceType = p.GetString("INSTANCETYPE", "db.m1.small");
            Size = p.GetString("STORAGE", Actions.Parameters.Default_RDSStorageSize);
            // Unlike CreateInstanceBinder, a non-empty password goes straight to context.Decrypt
            // without an IsEncrypted check, so the stored text is treated as the encrypted form
            // that Save writes. An empty or missing password leaves MasterPassword unchanged.
            string password = p.GetString("MASTERPWD");
            if (!(string.IsNullOrEmpty(password)))
                MasterPassword = context.Decrypt(password);
            if (p.Has("BACKUPPERIOD")) BackupPeriod = p.GetString("BACKUPPERIOD");
            if (p.Has("SECURITYGROUP")) SecurityGroup = p.GetString("SECURITYGROUP");
            if (p.Has("PARAMGROUP")) ParameterGroup = p.GetString("PARAMGROUP");
            if (p.Has("BACKUPWINDOW")) BackupWindow = p.GetString("BACKUPWINDOW");
            if (p.Has("MAINTENANCEWINDOW")) MaintenanceWindow = p.GetString("MAINTENANCEWINDOW");
            // Assigned on every Load, whether or not APPLYFAST is present.
            IsApply = p.GetBoolean("APPLYFAST");
            if (p.Has("RESULTDATASET")) Dataset = p.GetString("RESULTDATASET");
        }
        public override void Save(Session.AmlParam p, Context.IContext context)
        {
            base.Save(p, context);
            p.Set("INSTANCEID", InstanceIdentifier);
            // Only INSTANCEID is written without the false argument; INSTANCETYPE and STORAGE
            // carry it even though Load gives them defaults.
            p.Set("INSTANCETYPE", InstanceType, false);
            p.Set("STORAGE", Size, false);
            // An empty password writes null instead of calling Encrypt. The next Load then sees an
            // empty value and skips decryption.
            if (!(string.IsNullOrEmpty(MasterPassword))) p.Set("MASTERPWD", context.Encrypt(MasterPassword)); else p.Set("MASTERPWD", null);
            p.Set("BACKUPPERIOD", BackupPeriod, false);
            p.Set("SECURITYGROUP", SecurityGroup, false);
            p.Set("PARAMGROUP", ParameterGroup, false);
            p.Set("BACKUPWINDOW", BackupWindow, false);
            p.Set("MAINTENANCEWINDOW", MaintenanceWindow, false);
            // The flag becomes the text yes when set and null otherwise; GetBoolean in Load reads
            // it back.
            if (IsApply) p.Set("APPLYFAST", "yes"); else p.Set("APPLYFAST", null);
            p.Set("RESULTDATASET", Dataset, false);
        }
    }
}
