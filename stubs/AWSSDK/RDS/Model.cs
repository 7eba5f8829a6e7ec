// Replacement for the AWS SDK of that time (stubs/AWSSDK): the RDS requests, responses and types
// that src/Client/RDSClient.cs uses. A number or flag left unset (null) is not sent.
using System;
using System.Collections.Generic;

namespace Amazon.RDS.Model
{
    /// <summary>
    /// Plain data classes for RDS requests and results, read by AmazonRDSClient to build parameters
    /// and filled by it from the reply XML. Unlike the AWS SDK classes, these hold only a subset of
    /// the properties, and no response carries ResponseMetadata.
    /// </summary>
    public class DBInstance
    {
        public int AllocatedStorage { get; set; }
        public string AvailabilityZone { get; set; }
        public int BackupRetentionPeriod { get; set; }
        public string DBInstanceClass { get; set; }
        public string DBInstanceIdentifier { get; set; }
        public string DBInstanceStatus { get; set; }
        public string DBName { get; set; }
        public List<DBParameterGroupStatus> DBParameterGroups { get; set; }
        public List<DBSecurityGroupMembership> DBSecurityGroups { get; set; }
        public Endpoint Endpoint { get; set; }
        public string Engine { get; set; }
        public DateTime InstanceCreateTime { get; set; }
        public DateTime LatestRestorableTime { get; set; }
        public string MasterUsername { get; set; }
        public string PreferredBackupWindow { get; set; }
        public string PreferredMaintenanceWindow { get; set; }
    }

    public class Endpoint
    {
        public string Address { get; set; }
        public int Port { get; set; }
    }

    /// <summary>
    /// Holds only the name; the SDK class also has ParameterApplyStatus.
    /// </summary>
    public class DBParameterGroupStatus
    {
        public string DBParameterGroupName { get; set; }
    }

    /// <summary>
    /// Holds only the name; the SDK class also has Status.
    /// </summary>
    public class DBSecurityGroupMembership
    {
        public string DBSecurityGroupName { get; set; }
    }

    public class DBSnapshot
    {
        public int AllocatedStorage { get; set; }
        public string AvailabilityZone { get; set; }
        public string DBInstanceIdentifier { get; set; }
        public string DBSnapshotIdentifier { get; set; }
        public string Engine { get; set; }
        public DateTime InstanceCreateTime { get; set; }
        public string MasterUsername { get; set; }
        public int Port { get; set; }
        public DateTime SnapshotCreateTime { get; set; }
        public string Status { get; set; }
    }

    public class DBSecurityGroup
    {
        public string DBSecurityGroupName { get; set; }
        public string DBSecurityGroupDescription { get; set; }
        public List<EC2SecurityGroup> EC2SecurityGroups { get; set; }
        public List<IPRange> IPRanges { get; set; }
        public string OwnerId { get; set; }
    }

    /// <summary>
    /// Holds only the name; the SDK class also has the owner id and Status.
    /// </summary>
    public class EC2SecurityGroup
    {
        public string EC2SecurityGroupName { get; set; }
    }

    public class IPRange
    {
        public string CIDRIP { get; set; }
        public string Status { get; set; }
    }

    public class CreateDBInstanceRequest
    {
        public string DBInstanceIdentifier { get; set; }
        public string DBInstanceClass { get; set; }
        public string DBName { get; set; }
        public string Engine { get; set; }
        public string MasterUsername { get; set; }
        public string MasterUserPassword { get; set; }
        public int? AllocatedStorage { get; set; }
        public int? Port { get; set; }
        public int? BackupRetentionPeriod { get; set; }
        public string AvailabilityZone { get; set; }
        public string DBParameterGroupName { get; set; }
        public List<string> DBSecurityGroups { get; set; }
        public string PreferredBackupWindow { get; set; }
        public string PreferredMaintenanceWindow { get; set; }
    }

    public class ModifyDBInstanceRequest
    {
        public string DBInstanceIdentifier { get; set; }
        public string DBInstanceClass { get; set; }
        public string MasterUserPassword { get; set; }
        public int? AllocatedStorage { get; set; }
        public bool? ApplyImmediately { get; set; }
        public int? BackupRetentionPeriod { get; set; }
        public string DBParameterGroupName { get; set; }
        public List<string> DBSecurityGroups { get; set; }
        public string PreferredBackupWindow { get; set; }
        public string PreferredMaintenanceWindow { get; set; }
    }

    public class DeleteDBInstanceRequest
    {
        public string DBInstanceIdentifier { get; set; }
        public bool? SkipFinalSnapshot { get; set; }
        public string FinalDBSnapshotIdentifier { get; set; }
    }

    public class RebootDBInstanceRequest
    {
        public string DBInstanceIdentifier { get; set; }
    }

    public class DescribeDBInstancesRequest
    {
        public string DBInstanceIdentifier { get; set; }
        public string Marker { get; set; }
        public int? MaxRecords { get; set; }
    }

    public class CreateDBSnapshotRequest
    {
        public string DBInstanceIdentifier { get; set; }
        public string DBSnapshotIdentifier { get; set; }
    }

    public class DeleteDBSnapshotRequest
    {
        public string DBSnapshotIdentifier { get; set; }
    }

    public class DescribeDBSnapshotsRequest
    {
        public string DBInstanceIdentifier { get; set; }
        public string DBSnapshotIdentifier { get; set; }
        public string Marker { get; set; }
        public int? MaxRecords { get; set; }
    }

    public class CreateDBSecurityGroupRequest
    {
        public string DBSecurityGroupName { get; set; }
        public string DBSecurityGroupDescription { get; set; }
    }

    public class DeleteDBSecurityGroupRequest
    {
        public string DBSecurityGroupName { get; set; }
    }

    public class DescribeDBSecurityGroupsRequest
    {
        public string DBSecurityGroupName { get; set; }
        public string Marker { get; set; }
        public int? MaxRecords { get; set; }
    }

    /// <summary>The fields that AuthorizeDBSecurityGroupIngress and RevokeDBSecurityGroupIngress share.</summary>
    public class DBSecurityGroupIngressRequest
    {
        public string DBSecurityGroupName { get; set; }
        public string CIDRIP { get; set; }
        public string EC2SecurityGroupName { get; set; }
        public string EC2SecurityGroupOwnerId { get; set; }
    }

    public class AuthorizeDBSecurityGroupIngressRequest : DBSecurityGroupIngressRequest
    {
    }

    public class RevokeDBSecurityGroupIngressRequest : DBSecurityGroupIngressRequest
    {
    }

    public class CreateDBInstanceResponse
    {
        public CreateDBInstanceResult CreateDBInstanceResult { get; set; }
    }

    public class CreateDBInstanceResult
    {
        public DBInstance DBInstance { get; set; }
    }

    public class ModifyDBInstanceResponse
    {
        public ModifyDBInstanceResult ModifyDBInstanceResult { get; set; }
    }

    public class ModifyDBInstanceResult
    {
        public DBInstance DBInstance { get; set; }
    }

    public class DeleteDBInstanceResponse
    {
        public DeleteDBInstanceResult DeleteDBInstanceResult { get; set; }
    }

    public class DeleteDBInstanceResult
    {
        public DBInstance DBInstance { get; set; }
    }

    public class RebootDBInstanceResponse
    {
        public RebootDBInstanceResult RebootDBInstanceResult { get; set; }
    }

    public class RebootDBInstanceResult
    {
        public DBInstance DBInstance { get; set; }
    }

    public class DescribeDBInstancesResponse
    {
        public DescribeDBInstancesResult DescribeDBInstancesResult { get; set; }
    }

    /// <summary>
    /// Unlike the SDK result, this class has no Marker property, so a caller cannot get the token
    /// for the next page.
    /// </summary>
    public class DescribeDBInstancesResult
    {
        public List<DBInstance> DBInstances { get; set; }
    }

    public class CreateDBSnapshotResponse
    {
        public CreateDBSnapshotResult CreateDBSnapshotResult { get; set; }
    }

    public class CreateDBSnapshotResult
    {
        public DBSnapshot DBSnapshot { get; set; }
    }

    public class DeleteDBSnapshotResponse
    {
        public DeleteDBSnapshotResult DeleteDBSnapshotResult { get; set; }
    }

    public class DeleteDBSnapshotResult
    {
        public DBSnapshot DBSnapshot { get; set; }
    }

    public class DescribeDBSnapshotsResponse
    {
        public DescribeDBSnapshotsResult DescribeDBSnapshotsResult { get; set; }
    }

    /// <summary>
    /// This result also has no Marker.
    /// </summary>
    public class DescribeDBSnapshotsResult
    {
        public List<DBSnapshot> DBSnapshots { get; set; }
    }

    public class CreateDBSecurityGroupResponse
    {
        public CreateDBSecurityGroupResult CreateDBSecurityGroupResult { get; set; }
    }

    public class CreateDBSecurityGroupResult
    {
        public DBSecurityGroup DBSecurityGroup { get; set; }
    }

    public class DeleteDBSecurityGroupResponse
    {
    }

    public class AuthorizeDBSecurityGroupIngressResponse
    {
        public AuthorizeDBSecurityGroupIngressResult AuthorizeDBSecurityGroupIngressResult { get; set; }
    }

    public class AuthorizeDBSecurityGroupIngressResult
    {
        public DBSecurityGroup DBSecurityGroup { get; set; }
    }

    public class RevokeDBSecurityGroupIngressResponse
    {
        public RevokeDBSecurityGroupIngressResult RevokeDBSecurityGroupIngressResult { get; set; }
    }

    public class RevokeDBSecurityGroupIngressResult
    {
        public DBSecurityGroup DBSecurityGroup { get; set; }
    }

    public class DescribeDBSecurityGroupsResponse
    {
        public DescribeDBSecurityGroupsResult DescribeDBSecurityGroupsResult { get; set; }
    }

    /// <summary>
    /// This result also has no Marker.
    /// </summary>
    public class DescribeDBSecurityGroupsResult
    {
        public List<DBSecurityGroup> DBSecurityGroups { get; set; }
    }
}
