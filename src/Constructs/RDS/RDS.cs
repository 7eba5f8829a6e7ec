/*
 * Defines property holders for RDS data: a database instance, a database snapshot and a database
 * security group. They only store values; no service call, parsing or validation happens here.
 * Numeric fields differ by class. The instance record keeps AllocatedStorage,
 * BackupRetentionPeriod and EndPointPort as int, while the snapshot record keeps AllocatedStorage
 * and Port as strings, so copying between them needs a conversion. Each class implements
 * IDisposable with an empty Dispose.
 */
using System;

namespace BelveNex.Plugins.Amazon.Constructs.RDS
{
    #region RDSDBInstanceConstruct

    /// <summary>
    /// Describes one database instance. Its endpoint is split into EndPointAddress text and an
    /// EndPointPort number, so any combined host-and-port string has to be assembled by the reader.
    /// </summary>
    public class RDSDBInstanceConstruct : IDisposable
    {
        /// <summary>
        /// The three int fields start at 0 because the constructor leaves them alone. A 0 storage
        /// size, retention period or port can therefore mean "never set" as well as a real zero.
        /// </summary>
        private int _allocatedStorage;
        private string _availabilityZone;
        private int _backupRetentionPeriod;
        private string _dbClass;
        private string _dbInstanceId;
        private string _dbInstanceStatus;
        private string _dbName;
        private string _dbParamGroup;
        private string _dbSecGroup;
        private string _endPointAddress;
        private int _endPointPort;
        private string _engine;
        /// <summary>
        /// The create time, the latest restorable time and both window fields are kept as text and
        /// are not parsed or checked for format here.
        /// </summary>
        private string _instanceCreateTime;
        private string _latestRestorableTime;
        private string _masterUsername;
        private string _preferredBackupWindow;
        private string _preferredMaintenanceWindow;

        public int AllocatedStorage
        {
            get { return _allocatedStorage; }
            set { _allocatedStorage = value; }
        }

        public string AvailabilityZone
        {
            get { return _availabilityZone; }
            set { _availabilityZone = value; }
        }

        public int BackupRetentionPeriod
        {
            get { return _backupRetentionPeriod; }
            set { _backupRetentionPeriod = value; }
        }

        public string DBInstanceClass
        {
            get { return _dbClass; }
            set { _dbClass = value; }
        }

        public string DBInstanceIdentifier
        {
            get { return _dbInstanceId; }
            set { _dbInstanceId = value; }
        }
     
        public string DBInstanceStatus
        {
            get { return _dbInstanceStatus; }
            set { _dbInstanceStatus = value; }
        }

        public string DBName
        {
            get { return _dbName; }
            set { _dbName = value; }
        }

        public string DBParameterGroup
        {
            get { return _dbParamGroup; }
            set { _dbParamGroup = value; }
        }

        public string DBSecurityGroup
        {
            get { return _dbSecGroup; }
            set { _dbSecGroup = value; }
        }

        public string EndPointAddress
        {
            get { return _endPointAddress; }
            set { _endPointAddress = value; }
        }

        public int EndPointPort
        {
            get { return _endPointPort; }
            set { _endPointPort = value; }
        }

        public string Engine
        {
            get { return _engine; }
            set { _engine = value; }
        }

        public string InstanceCreateTime
        {
            get { return _instanceCreateTime; }
            set { _instanceCreateTime = value; }
        }

        public string LatestRestorableTime
        {
            get { return _latestRestorableTime; }
            set { _latestRestorableTime = value; }
        }
        public string MasterUsername
        {
            get { return _masterUsername; }
            set { _masterUsername = value; }
        }

        public string PreferredBackupWindow
        {
            get { return _preferredBackupWindow; }
            set { _preferredBackupWindow = value; }
        }

        public string PreferredMaintenanceWindow
        {
            get { return _preferredMaintenanceWindow; }
            set { _preferredMaintenanceWindow = value; }
        }

        /// <summary>
        /// Sets each of the fourteen string fields to String.Empty, so readers see empty text, not
        /// null. The int fields are left untouched and stay 0.
        /// </summary>
        public RDSDBInstanceConstruct()
        {
            _availabilityZone = String.Empty;
            _dbClass = String.Empty;
            _dbInstanceId = String.Empty;
            _dbInstanceStatus = String.Empty;
            _dbName = String.Empty;
            _dbParamGroup = String.Empty;
            _dbSecGroup = String.Empty;
            _endPointAddress = String.Empty;
            _engine = String.Empty;
            _instanceCreateTime = String.Empty;
            _latestRestorableTime = String.Empty;
            _dbParamGroup = String.Empty;
            _masterUsername = String.Empty;
            _preferredBackupWindow = String.Empty;
            _preferredMaintenanceWindow = String.Empty;
        }

        public void Dispose()
        {
        }
    }

    #endregion

    #region RDSDBSnapshotConstruct

    /// <summary>
    /// Has no constructor, so all ten string fields start null. This differs from the instance and
    /// security-group records, whose constructors set their strings to String.Empty.
    /// </summary>
    public class RDSDBSnapshotConstruct : IDisposable
    {
        /// <summary>
        /// Text rather than the int used on the instance record. Copying a storage size of 100 from
        /// an instance needs 100.ToString(); going the other way needs int.Parse, which throws on
        /// null or non-numeric text.
        /// </summary>
        private string _allocatedStorage;
        private string _availabilityZone;
        private string _dbInstanceId;
        private string _dbSnapshotId;
        private string _engine;
        private string _instanceCreateTime;
        private string _masterUsername;
        /// <summary>
        /// Text as well, unlike EndPointPort on the instance record, so the same conversions apply
        /// when copying a port between the two.
        /// </summary>
        private string _port;
        private string _snapshotCreateTime;
        private string _status;

        public string AllocatedStorage
        {
            get { return _allocatedStorage; }
            set { _allocatedStorage = value; }
        }

        public string AvailabilityZone
        {
            get { return _availabilityZone; }
            set { _availabilityZone = value; }
        }

        public string DBInstanceIdentifier
        {
            get { return _dbInstanceId; }
            set { _dbInstanceId = value; }
        }

        public string DBSnapshotIdentifier
        {
            get { return _dbSnapshotId; }
            set { _dbSnapshotId = value; }
        }

        public string Engine
        {
            get { return _engine; }
            set { _engine = value; }
        }

        public string InstanceCreateTime
        {
            get { return _instanceCreateTime; }
            set { _instanceCreateTime = value; }
        }

        public string MasterUsername
        {
            get { return _masterUsername; }
            set { _masterUsername = value; }
        }

        public string Port
        {
            get { return _port; }
            set { _port = value; }
        }

        public string SnapshotCreateTime
        {
            get { return _snapshotCreateTime; }
            set { _snapshotCreateTime = value; }
        }

        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public void Dispose()
        {
        }
    }

    #endregion

    #region RDSSecurityGroupConstruct

    /// <summary>
    /// Holds one database security group, with its EC2 group and IP range each kept as a single
    /// string. Several entries, if any, share one string whose format this class does not define.
    /// All five fields start empty.
    /// </summary>
    public class RDSSecurityGroupConstruct : IDisposable
    {
        private string _dbSecGroupDesc;
        private string _dbSecGroupName;
        private string _ec2SecGroup;
        private string _ipRange;
        private string _ownerId;

        public string DBSecurityGroupDescription
        {
            get { return _dbSecGroupDesc; }
            set { _dbSecGroupDesc = value; }
        }

        public string DBSecurityGroupName
        {
            get { return _dbSecGroupName; }
            set { _dbSecGroupName = value; }
        }

        public string EC2SecurityGroup
        {
            get { return _ec2SecGroup; }
            set { _ec2SecGroup = value; }
        }

        public string IPRange
        {
            get { return _ipRange; }
            set { _ipRange = value; }
        }

        public string OwnerId
        {
            get { return _ownerId; }
            set { _ownerId = value; }
        }

        public RDSSecurityGroupConstruct()
        {
            _dbSecGroupDesc = String.Empty;
            _dbSecGroupName = String.Empty;
            _ec2SecGroup = String.Empty;
            _ipRange = String.Empty;
            _ownerId = String.Empty;
        }

        public void Dispose()
        {
        }
    }

    #endregion
}
