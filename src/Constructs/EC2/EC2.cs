/*
 * Defines plain property holders for EC2 data: addresses, security group authorizations and
 * groups, images, instance state changes, run-instance requests, running instances, snapshots and
 * volumes. No class here calls a service or validates a value; each stores what a caller sets. The
 * constructors differ in one way that matters to readers. EC2AddressConstruct,
 * EC2AuthorizeSecurityGroupConstruct, EC2ImageConstruct, EC2InstanceStateChangeConstruct,
 * EC2SecurityGroupConstruct and EC2VolumeConstruct start their string fields at String.Empty,
 * while EC2RunInstancesRequestConstruct, EC2RunningInstanceConstruct and EC2SnapshotConstruct
 * leave them null. Every Dispose shown has an empty body, so wrapping an instance in a using block
 * releases nothing.
 */
using System;

namespace BelveNex.Plugins.Amazon.Constructs.EC2
{
    #region EC2AddressConstruct

    /// <summary>
    /// Pairs an instance id with a public IP. Both start empty, so a fresh object reads as no
    /// association rather than as null.
    /// </summary>
    public class EC2AddressConstruct : IDisposable
    {
        String _instanceId;
        String _publicIp;

        public string InstanceId
        {
            get { return _instanceId; }
            set { _instanceId = value; }
        }

        public string PublicIp
        {
            get { return _publicIp; }
            set { _publicIp = value; }
        }

        public EC2AddressConstruct()
        {
            _instanceId = String.Empty;
            _publicIp = String.Empty;
        }

        public void Dispose()
        {
        }
    }

    #endregion

    #region EC2AuthorizeSecurityGroupConstruct

    /// <summary>
    /// Holds the fields of one group authorization: a CIDR block, a protocol and a port span, plus
    /// a source group name, its owner id and a user id. The class does not check which of these are
    /// filled, nor that FromPort is not above ToPort.
    /// </summary>
    public class EC2AuthorizeSecurityGroupConstruct : IDisposable
    {
        private string _cidrIp;
        /// <summary>
        /// Ports are decimal, not int. A caller that needs an integer port must convert, and a
        /// value with a fraction or outside 0 to 65535 is stored exactly as given.
        /// </summary>
        private decimal _fromPort;
        private string _groupName;
        private string _ipProtocol;
        private string _sourceSecurityGroupName;
        private string _sourceSecurityGroupOwnerId;
        private decimal _toPort;
        private string _userId;

        public string CidrIp
        {
            get { return _cidrIp; }
            set { _cidrIp = value; }
        }

        public decimal FromPort
        {
            get { return _fromPort; }
            set { _fromPort = value; }
        }

        public string GroupName
        {
            get { return _groupName; }
            set { _groupName = value; }
        }

        public string IpProtocol
        {
            get { return _ipProtocol; }
            set { _ipProtocol = value; }
        }

        public string SourceSecurityGroupName
        {
            get { return _sourceSecurityGroupName; }
            set { _sourceSecurityGroupName = value; }
        }

        public string SourceSecurityGroupOwnerId
        {
            get { return _sourceSecurityGroupOwnerId; }
            set { _sourceSecurityGroupOwnerId = value; }
        }

        public decimal ToPort
        {
            get { return _toPort; }
            set { _toPort = value; }
        }

        public string UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        /// <summary>
        /// Only the six string fields are set here. The two decimal ports keep their default 0, so
        /// an untouched object describes the port span 0 to 0.
        /// </summary>
        public EC2AuthorizeSecurityGroupConstruct()
        {
            _cidrIp = String.Empty;
            _groupName = String.Empty;
            _ipProtocol = String.Empty;
            _sourceSecurityGroupName = String.Empty;
            _sourceSecurityGroupOwnerId = String.Empty;
            _userId = String.Empty;
        }

        public void Dispose()
        {
        }
    }

    #endregion

    #region EC2ImageConstruct

    /// <summary>
    /// Describes one machine image entirely as text, including ImageState, Visibility and
    /// Architecture. Comparisons on them are string comparisons, and no fixed set of values is
    /// enforced.
    /// </summary>
    public class EC2ImageConstruct : IDisposable
    {
        private string _architecture;
        private string _description;
        private string _imageId;
        private string _imageLocation;
        private string _imageOwnerAlias;
        private string _imageState;
        private string _imageType;
        private string _kernelId;
        private string _name;
        private string _ownerId;
        private string _platform;
        private string _productCode;
        private string _ramdiskId;
        private string _rootDeviceName;
        private string _rootDeviceType;
        private string _stateReason;
        private string _visibility;

        public string Architecture
        {
            get { return _architecture; }
            set { _architecture = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public string ImageId
        {
            get { return _imageId; }
            set { _imageId = value; }
        }

        public string ImageLocation
        {
            get { return _imageLocation; }
            set { _imageLocation = value; }
        }

        public string ImageOwnerAlias
        {
            get { return _imageOwnerAlias; }
            set { _imageOwnerAlias = value; }
        }

        public string ImageState
        {
            get { return _imageState; }
            set { _imageState = value; }
        }

        public string ImageType
        {
            get { return _imageType; }
            set { _imageType = value; }
        }

        public string KernelId
        {
            get { return _kernelId; }
            set { _kernelId = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string OwnerId
        {
            get { return _ownerId; }
            set { _ownerId = value; }
        }

        public string Platform
        {
            get { return _platform; }
            set { _platform = value; }
        }

        public string ProductCode
        {
            get { return _productCode; }
            set { _productCode = value; }
        }

        public string RamdiskId
        {
            get { return _ramdiskId; }
            set { _ramdiskId = value; }
        }

        public string RootDeviceName
        {
            get { return _rootDeviceName; }
            set { _rootDeviceName = value; }
        }

        public string RootDeviceType
        {
            get { return _rootDeviceType; }
            set { _rootDeviceType = value; }
        }

        public string StateReason
        {
            get { return _stateReason; }
            set { _stateReason = value; }
        }

        public string Visibility
        {
            get { return _visibility; }
            set { _visibility = value; }
        }

        /// <summary>
        /// All seventeen fields become String.Empty, so each getter returns empty text rather than
        /// null until a setter is given null.
        /// </summary>
        public EC2ImageConstruct()
        {
            _architecture = String.Empty;
            _description = String.Empty;
            _imageId = String.Empty;
            _imageLocation = String.Empty;
            _imageOwnerAlias = String.Empty;
            _imageState = String.Empty;
            _imageType = String.Empty;
            _kernelId = String.Empty;
            _name = String.Empty;
            _ownerId = String.Empty;
            _platform = String.Empty;
            _productCode = String.Empty;
            _ramdiskId = String.Empty;
            _rootDeviceName = String.Empty;
            _rootDeviceType = String.Empty;
            _stateReason = String.Empty;
            _visibility = String.Empty;
        }

        public void Dispose()
        {
        }
    }

    #endregion

    #region EC2InstanceStateChangeConstruct

    /// <summary>
    /// Records one instance's transition as a PreviousState and CurrentState pair of strings.
    /// Nothing ties the two together: equal values, or an empty CurrentState, are stored unchanged.
    /// Unlike several of its siblings it does not implement IDisposable.
    /// </summary>
    public class EC2InstanceStateChangeConstruct
    {
        private string _currentState;
        private string _instanceId;
        private string _previousState;

        public string CurrentState
        {
            get { return _currentState; }
            set { _currentState = value; }
        }

        public string InstanceId
        {
            get { return _instanceId; }
            set { _instanceId = value; }
        }

        public string PreviousState
        {
            get { return _previousState; }
            set { _previousState = value; }
        }

        public EC2InstanceStateChangeConstruct()
        {
            _currentState = String.Empty;
            _instanceId = String.Empty;
            _previousState = String.Empty;
        }
    }

    #endregion

    #region EC2RunInstancesRequestConstruct

    /// <summary>
    /// Gathers the inputs of one launch request. MinCount and MaxCount are decimals that start at
    /// 0; the class does not check that MinCount is at most MaxCount or that either is a whole
    /// number.
    /// </summary>
    public class EC2RunInstancesRequestConstruct
    {
        private string _additionalInfo;
        private string _imageId;
        private string _instanceType;
        private string _kernelId;
        private string _keyName;
        private decimal _maxCount;
        private decimal _minCount;
        /// <summary>
        /// A bool here, while EC2RunningInstanceConstruct keeps Monitoring as a string, so moving a
        /// value between the two needs an explicit conversion.
        /// </summary>
        private bool _monitoring;
        private string _placement;
        private string _ramdiskId;
        /// <summary>
        /// A single string rather than a collection, so any way of packing several groups into it
        /// is up to the code that fills and reads it.
        /// </summary>
        private string _securityGroup;
        private string _subnetId;
        /// <summary>
        /// Stored exactly as given; no encoding or size check is applied here.
        /// </summary>
        private string _userData;

        public string AdditionalInfo
        {
            get { return _additionalInfo; }
            set { _additionalInfo = value; }
        }

        public string ImageId
        {
            get { return _imageId; }
            set { _imageId = value; }
        }

        public string InstanceType
        {
            get { return _instanceType; }
            set { _instanceType = value; }
        }

        public string KernelId
        {
            get { return _kernelId; }
            set { _kernelId = value; }
        }

        public string KeyName
        {
            get { return _keyName; }
            set { _keyName = value; }
        }

        public decimal MaxCount
        {
            get { return _maxCount; }
            set { _maxCount = value; }
        }

        public decimal MinCount
        {
            get { return _minCount; }
            set { _minCount = value; }
        }

        public bool Monitoring
        {
            get { return _monitoring; }
            set { _monitoring = value; }
        }

        public string Placement
        {
            get { return _placement; }
            set { _placement = value; }
        }

        public string RamdiskId
        {
            get { return _ramdiskId; }
            set { _ramdiskId = value; }
        }

        public string SecurityGroup
        {
            get { return _securityGroup; }
            set { _securityGroup = value; }
        }

        public string SubnetId
        {
            get { return _subnetId; }
            set { _subnetId = value; }
        }

        public string UserData
        {
            get { return _userData; }
            set { _userData = value; }
        }

        /// <summary>
        /// Sets nothing: all ten string properties return null until assigned, both counts read 0,
        /// and Monitoring reads false.
        /// </summary>
        public EC2RunInstancesRequestConstruct()
        {
        }
    }

    #endregion

    #region EC2RunningInstanceConstruct

    /// <summary>
    /// Flattens a reservation and one of its instances into a single record. The four fields before
    /// the instance block describe the reservation and the rest describe the instance, so several
    /// instances of one reservation take several objects that repeat those four values.
    /// </summary>
    public class EC2RunningInstanceConstruct
    {
        // Reservation Fields
        private string _groupName;
        private string _ownerId;
        private string _reservationId;
        private string _requesterId;
        
        // Running instances fields
        private string _amiLaunchIndex;
        private string _architecture;
        private string _imageId;
        private string _instanceId;
        private string _instanceLifecycle;
        private string _instanceState;
        private string _instanceType;
        private string _ipAddress;
        private string _kernelId;
        private string _keyName;
        /// <summary>
        /// Kept as text rather than DateTime, so any ordering or age check has to parse it first.
        /// </summary>
        private string _launchTime;
        /// <summary>
        /// Text here, unlike the bool Monitoring on the run-instances request.
        /// </summary>
        private string _monitoring;
        private string _placement;
        private string _platform;
        private string _privateDnsName;
        private string _privateIpAddress;
        private string _productCode;
        private string _publicDnsName;
        private string _ramdiskId;
        private string _rootDeviceName;
        private string _rootDeviceType;
        private string _spotInstanceRequestId;
        private string _stateReason;
        private string _stateTransitionReason;
        private string _subnetId;
        private string _vpcId;

        public string GroupName
        {
            get { return _groupName; }
            set { _groupName = value; }
        }

        public string OwnerId
        {
            get { return _ownerId; }
            set { _ownerId = value; }
        }

        public string ReservationId
        {
            get { return _reservationId; }
            set { _reservationId = value; }
        }

        public string RequesterId
        {
            get { return _requesterId; }
            set { _requesterId = value; }
        }

        public string AmiLaunchIndex
        {
            get { return _amiLaunchIndex; }
            set { _amiLaunchIndex = value; }
        }

        public string Architecture
        {
            get { return _architecture; }
            set { _architecture = value; }
        }

        public string ImageId
        {
            get { return _imageId; }
            set { _imageId = value; }
        }

        public string InstanceId
        {
            get { return _instanceId; }
            set { _instanceId = value; }
        }

        public string InstanceLifecycle
        {
            get { return _instanceLifecycle; }
            set { _instanceLifecycle = value; }
        }

        public string InstanceState
        {
            get { return _instanceState; }
            set { _instanceState = value; }
        }

        public string InstanceType
        {
            get { return _instanceType; }
            set { _instanceType = value; }
        }

        public string IpAddress
        {
            get { return _ipAddress; }
            set { _ipAddress = value; }
        }

        public string KernelId
        {
            get { return _kernelId; }
            set { _kernelId = value; }
        }

        public string KeyName
        {
            get { return _keyName; }
            set { _keyName = value; }
        }

        public string LaunchTime
        {
            get { return _launchTime; }
            set { _launchTime = value; }
        }

        public string Monitoring
        {
            get { return _monitoring; }
            set { _monitoring = value; }
        }

        public string Placement
        {
            get { return _placement; }
            set { _placement = value; }
        }

        public string Platform
        {
            get { return _platform; }
            set { _platform = value; }
        }

        public string PrivateDnsName
        {
            get { return _privateDnsName; }
            set { _privateDnsName = value; }
        }

        public string PrivateIpAddress
        {
            get { return _privateIpAddress; }
            set { _privateIpAddress = value; }
        }

        public string ProductCode
        {
            get { return _productCode; }
            set { _productCode = value; }
        }

        public string PublicDnsName
        {
            get { return _publicDnsName; }
            set { _publicDnsName = value; }
        }

        public string RamdiskId
        {
            get { return _ramdiskId; }
            set { _ramdiskId = value; }
        }

        public string RootDeviceName
        {
            get { return _rootDeviceName; }
            set { _rootDeviceName = value; }
        }

        public string RootDeviceType
        {
            get { return _rootDeviceType; }
            set { _rootDeviceType = value; }
        }

        public string SpotInstanceRequestId
        {
            get { return _spotInstanceRequestId; }
            set { _spotInstanceRequestId = value; }
        }

        public string StateReason
        {
            get { return _stateReason; }
            set { _stateReason = value; }
        }

        public string StateTransitionReason
        {
            get { return _stateTransitionReason; }
            set { _stateTransitionReason = value; }
        }

        public string SubnetId
        {
            get { return _subnetId; }
            set { _subnetId = value; }
        }

        public string VpcId
        {
            get { return _vpcId; }
            set { _vpcId = value; }
        }

        /// <summary>
        /// Empty, so all thirty fields start null. Readers should test with String.IsNullOrEmpty
        /// rather than comparing against String.Empty.
        /// </summary>
        public EC2RunningInstanceConstruct()
        {
        }
    }

    #endregion

    #region EC2SecurityGroupConstruct

    /// <summary>
    /// Summarizes one security group, with its permissions folded into the single IpPermission
    /// string rather than a list of rules. All four strings start empty.
    /// </summary>
    public class EC2SecurityGroupConstruct
    {
        private string _groupDescription;
        private string _groupName;
        /// <summary>
        /// Whatever structure this text has is set and read by other code; this class treats it as
        /// one opaque value.
        /// </summary>
        private string _ipPermission;
        private string _ownerId;

        public string GroupDescription
        {
            get { return _groupDescription; }
            set { _groupDescription = value; }
        }

        public string GroupName
        {
            get { return _groupName; }
            set { _groupName = value; }
        }

        public string IpPermission
        {
            get { return _ipPermission; }
            set { _ipPermission = value; }
        }

        public string OwnerId
        {
            get { return _ownerId; }
            set { _ownerId = value; }
        }

        public EC2SecurityGroupConstruct()
        {
            _groupDescription = String.Empty;
            _groupName = String.Empty;
            _ownerId = String.Empty;
            _ipPermission = String.Empty;
        }
    }

    #endregion

    #region EC2SnapshotConstruct

    /// <summary>
    /// Holds snapshot details entirely as text. Progress, StartTime and VolumeSize are not numbers
    /// or dates, so arithmetic or sorting on them needs parsing first. Text order also differs from
    /// numeric order: under ordinal comparison '9' sorts after '10'.
    /// </summary>
    public class EC2SnapshotConstruct
    {
        private string _description;
        private string _ownerAlias;
        private string _ownerId;
        private string _progress;
        private string _snapshotId;
        private string _startTime;
        private string _status;
        private string _volumeId;
        private string _volumeSize;

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public string OwnerAlias
        {
            get { return _ownerAlias; }
            set { _ownerAlias = value; }
        }

        public string OwnerId
        {
            get { return _ownerId; }
            set { _ownerId = value; }
        }

        public string Progress
        {
            get { return _progress; }
            set { _progress = value; }
        }

        public string SnapshotId
        {
            get { return _snapshotId; }
            set { _snapshotId = value; }
        }

        public string StartTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }

        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public string VolumeId
        {
            get { return _volumeId; }
            set { _volumeId = value; }
        }

        public string VolumeSize
        {
            get { return _volumeSize; }
            set { _volumeSize = value; }
        }

        /// <summary>
        /// Empty, so all nine fields start null, unlike the volume record, whose constructor sets
        /// every field to String.Empty.
        /// </summary>
        public EC2SnapshotConstruct()
        {
        }
    }

    #endregion

    #region EC2VolumeConstruct

    /// <summary>
    /// Size and CreateTime are text here too. Attachment is a single string, so a volume's
    /// attachment details are whatever text the filling code stores there.
    /// </summary>
    public class EC2VolumeConstruct : IDisposable
    {
        private string _availabilityZone;
        private string _attachment;
        private string _createTime;
        private string _size;
        private string _snapshotId;
        private string _status;
        private string _volumeId;

        public string AvailabilityZone
        {
            get { return _availabilityZone; }
            set { _availabilityZone = value; }
        }

        public string Attachment
        {
            get { return _attachment; }
            set { _attachment = value; }
        }

        public string CreateTime
        {
            get { return _createTime; }
            set { _createTime = value; }
        }

        public string Size
        {
            get { return _size; }
            set { _size = value; }
        }

        public string SnapshotId
        {
            get { return _snapshotId; }
            set { _snapshotId = value; }
        }

        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public string VolumeId
        {
            get { return _volumeId; }
            set { _volumeId = value; }
        }

        /// <summary>
        /// All seven fields start empty, so a fresh volume reads as blank text, never null.
        /// </summary>
        public EC2VolumeConstruct()
        {
            _availabilityZone = String.Empty;
            _attachment = String.Empty;
            _createTime = String.Empty;
            _size = String.Empty;
            _snapshotId = String.Empty;
            _status = String.Empty;
            _volumeId = String.Empty;
        }

        public void Dispose()
        {
        }
    }

    #endregion
}
