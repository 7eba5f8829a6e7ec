// Replacement for the AWS SDK of that time (stubs/AWSSDK): the RDS client and config, each call
// sent as an RDS Query API request (service "rds", Version 2014-10-31) and its XML read back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Amazon.Runtime;
using Amazon.RDS.Model;

namespace Amazon.RDS
{
    /// <summary>
    /// Builds each RDS call by putting the request's fields into one name-to-value dictionary and
    /// passing it, with the action name, to the shared QueryApiClient, then maps the XML it returns
    /// into model objects through Instance, Snapshot or SecurityGroup. Unlike the AWS SDK client,
    /// it reads only a few fields of each result. Its describe calls also return no Marker, so a
    /// caller cannot page past the first set of records.
    /// </summary>
    public class AmazonRDSConfig : QueryApiConfig
    {
    }

    public class AmazonRDSClient
    {
        private readonly QueryApiClient query;

        public AmazonRDSClient(string accessKey, string secretKey, AmazonRDSConfig config)
        {
            query = new QueryApiClient(accessKey, secretKey, "rds", "2014-10-31", config);
        }

        public CreateDBInstanceResponse CreateDBInstance(CreateDBInstanceRequest request)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>
            {
                { "DBInstanceIdentifier", request.DBInstanceIdentifier },
                { "DBInstanceClass", request.DBInstanceClass },
                { "DBName", request.DBName },
                { "Engine", request.Engine },
                { "MasterUsername", request.MasterUsername },
                { "MasterUserPassword", request.MasterUserPassword },
                { "AllocatedStorage", Text(request.AllocatedStorage) },
                { "Port", Text(request.Port) },
                { "BackupRetentionPeriod", Text(request.BackupRetentionPeriod) },
                { "AvailabilityZone", request.AvailabilityZone },
                { "DBParameterGroupName", request.DBParameterGroupName },
                { "PreferredBackupWindow", request.PreferredBackupWindow },
                { "PreferredMaintenanceWindow", request.PreferredMaintenanceWindow }
            };
            AddGroups(parameters, request.DBSecurityGroups);
            return new CreateDBInstanceResponse { CreateDBInstanceResult = new CreateDBInstanceResult { DBInstance = Instance(query.Send("CreateDBInstance", parameters)) } };
        }

        public ModifyDBInstanceResponse ModifyDBInstance(ModifyDBInstanceRequest request)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>
            {
                { "DBInstanceIdentifier", request.DBInstanceIdentifier },
                { "DBInstanceClass", request.DBInstanceClass },
                { "MasterUserPassword", request.MasterUserPassword },
                { "AllocatedStorage", Text(request.AllocatedStorage) },
                { "ApplyImmediately", Text(request.ApplyImmediately) },
                { "BackupRetentionPeriod", Text(request.BackupRetentionPeriod) },
                { "DBParameterGroupName", request.DBParameterGroupName },
                { "PreferredBackupWindow", request.PreferredBackupWindow },
                { "PreferredMaintenanceWindow", request.PreferredMaintenanceWindow }
            };
            AddGroups(parameters, request.DBSecurityGroups);
            return new ModifyDBInstanceResponse { ModifyDBInstanceResult = new ModifyDBInstanceResult { DBInstance = Instance(query.Send("ModifyDBInstance", parameters)) } };
        }

        public DeleteDBInstanceResponse DeleteDBInstance(DeleteDBInstanceRequest request)
        {
            XElement root = query.Send("DeleteDBInstance", new Dictionary<string, string>
            {
                { "DBInstanceIdentifier", request.DBInstanceIdentifier },
                { "SkipFinalSnapshot", Text(request.SkipFinalSnapshot) },
                { "FinalDBSnapshotIdentifier", request.FinalDBSnapshotIdentifier }
            });
            return new DeleteDBInstanceResponse { DeleteDBInstanceResult = new DeleteDBInstanceResult { DBInstance = Instance(root) } };
        }

        public RebootDBInstanceResponse RebootDBInstance(RebootDBInstanceRequest request)
        {
            XElement root = query.Send("RebootDBInstance", new Dictionary<string, string> { { "DBInstanceIdentifier", request.DBInstanceIdentifier } });
            return new RebootDBInstanceResponse { RebootDBInstanceResult = new RebootDBInstanceResult { DBInstance = Instance(root) } };
        }

        public DescribeDBInstancesResponse DescribeDBInstances(DescribeDBInstancesRequest request)
        {
            XElement root = query.Send("DescribeDBInstances", new Dictionary<string, string>
            {
                { "DBInstanceIdentifier", request.DBInstanceIdentifier },
                { "Marker", request.Marker },
                { "MaxRecords", Text(request.MaxRecords) }
            });
            // Only the DBInstance elements are read, and the Marker element the service sends for
            // the next page is dropped; the SDK would return that token in the result.
            List<DBInstance> instances = QueryApiClient.All(root, "DBInstance").Select(Instance).ToList();
            return new DescribeDBInstancesResponse { DescribeDBInstancesResult = new DescribeDBInstancesResult { DBInstances = instances } };
        }

        public CreateDBSnapshotResponse CreateDBSnapshot(CreateDBSnapshotRequest request)
        {
            XElement root = query.Send("CreateDBSnapshot", new Dictionary<string, string>
            {
                { "DBInstanceIdentifier", request.DBInstanceIdentifier },
                { "DBSnapshotIdentifier", request.DBSnapshotIdentifier }
            });
            return new CreateDBSnapshotResponse { CreateDBSnapshotResult = new CreateDBSnapshotResult { DBSnapshot = Snapshot(root) } };
        }

        public DeleteDBSnapshotResponse DeleteDBSnapshot(DeleteDBSnapshotRequest request)
        {
            XElement root = query.Send("DeleteDBSnapshot", new Dictionary<string, string> { { "DBSnapshotIdentifier", request.DBSnapshotIdentifier } });
            return new DeleteDBSnapshotResponse { DeleteDBSnapshotResult = new DeleteDBSnapshotResult { DBSnapshot = Snapshot(root) } };
        }

        public DescribeDBSnapshotsResponse DescribeDBSnapshots(DescribeDBSnapshotsRequest request)
        {
            XElement root = query.Send("DescribeDBSnapshots", new Dictionary<string, string>
            {
                { "DBInstanceIdentifier", request.DBInstanceIdentifier },
                { "DBSnapshotIdentifier", request.DBSnapshotIdentifier },
                { "Marker", request.Marker },
                { "MaxRecords", Text(request.MaxRecords) }
            });
            // The Marker is dropped here as well.
            List<DBSnapshot> snapshots = QueryApiClient.All(root, "DBSnapshot").Select(Snapshot).ToList();
            return new DescribeDBSnapshotsResponse { DescribeDBSnapshotsResult = new DescribeDBSnapshotsResult { DBSnapshots = snapshots } };
        }

        public CreateDBSecurityGroupResponse CreateDBSecurityGroup(CreateDBSecurityGroupRequest request)
        {
            XElement root = query.Send("CreateDBSecurityGroup", new Dictionary<string, string>
            {
                { "DBSecurityGroupName", request.DBSecurityGroupName },
                { "DBSecurityGroupDescription", request.DBSecurityGroupDescription }
            });
            return new CreateDBSecurityGroupResponse { CreateDBSecurityGroupResult = new CreateDBSecurityGroupResult { DBSecurityGroup = SecurityGroup(root) } };
        }

        public DeleteDBSecurityGroupResponse DeleteDBSecurityGroup(DeleteDBSecurityGroupRequest request)
        {
            // The reply is discarded; in the SDK, the response would still carry the request id as
            // ResponseMetadata.
            query.Send("DeleteDBSecurityGroup", new Dictionary<string, string> { { "DBSecurityGroupName", request.DBSecurityGroupName } });
            return new DeleteDBSecurityGroupResponse();
        }

        public AuthorizeDBSecurityGroupIngressResponse AuthorizeDBSecurityGroupIngress(AuthorizeDBSecurityGroupIngressRequest request)
        {
            DBSecurityGroup group = SecurityGroup(query.Send("AuthorizeDBSecurityGroupIngress", Ingress(request)));
            return new AuthorizeDBSecurityGroupIngressResponse { AuthorizeDBSecurityGroupIngressResult = new AuthorizeDBSecurityGroupIngressResult { DBSecurityGroup = group } };
        }

        public RevokeDBSecurityGroupIngressResponse RevokeDBSecurityGroupIngress(RevokeDBSecurityGroupIngressRequest request)
        {
            DBSecurityGroup group = SecurityGroup(query.Send("RevokeDBSecurityGroupIngress", Ingress(request)));
            return new RevokeDBSecurityGroupIngressResponse { RevokeDBSecurityGroupIngressResult = new RevokeDBSecurityGroupIngressResult { DBSecurityGroup = group } };
        }

        public DescribeDBSecurityGroupsResponse DescribeDBSecurityGroups(DescribeDBSecurityGroupsRequest request)
        {
            XElement root = query.Send("DescribeDBSecurityGroups", new Dictionary<string, string>
            {
                { "DBSecurityGroupName", request.DBSecurityGroupName },
                { "Marker", request.Marker },
                { "MaxRecords", Text(request.MaxRecords) }
            });
            // The Marker is dropped here as well.
            List<DBSecurityGroup> groups = QueryApiClient.All(root, "DBSecurityGroup").Select(SecurityGroup).ToList();
            return new DescribeDBSecurityGroupsResponse { DescribeDBSecurityGroupsResult = new DescribeDBSecurityGroupsResult { DBSecurityGroups = groups } };
        }

        private static Dictionary<string, string> Ingress(DBSecurityGroupIngressRequest request)
        {
            return new Dictionary<string, string>
            {
                { "DBSecurityGroupName", request.DBSecurityGroupName },
                { "CIDRIP", request.CIDRIP },
                { "EC2SecurityGroupName", request.EC2SecurityGroupName },
                { "EC2SecurityGroupOwnerId", request.EC2SecurityGroupOwnerId }
            };
        }

        private static void AddGroups(Dictionary<string, string> parameters, List<string> groups)
        {
            for (int i = 0; groups != null && i < groups.Count; i++)
                parameters["DBSecurityGroups.DBSecurityGroupName." + (i + 1)] = groups[i];
        }

        private static string Text(int? value)
        {
            return value.HasValue ? value.Value.ToString(CultureInfo.InvariantCulture) : null;
        }

        private static string Text(bool? value)
        {
            return value.HasValue ? (value.Value ? "true" : "false") : null;
        }

        private static int Number(XElement element, string name)
        {
            string text = QueryApiClient.Value(element, name);
            return string.IsNullOrEmpty(text) ? 0 : int.Parse(text, CultureInfo.InvariantCulture);
        }

        private static DateTime Time(XElement element, string name)
        {
            string text = QueryApiClient.Value(element, name);
            return string.IsNullOrEmpty(text) ? default(DateTime) : DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
        }

        /// <summary>The element itself when it has that name, else its first descendant of that name.</summary>
        private static XElement At(XElement element, string name)
        {
            return element.Name.LocalName == name ? element : QueryApiClient.All(element, name).First();
        }

        private static DBInstance Instance(XElement element)
        {
            XElement instance = At(element, "DBInstance");
            XElement endpoint = QueryApiClient.All(instance, "Endpoint").FirstOrDefault();
            // Only these elements are mapped. The SDK type also fills others the service returns,
            // such as EngineVersion, MultiAZ and PendingModifiedValues, which this stub never
            // reads.
            return new DBInstance
            {
                AllocatedStorage = Number(instance, "AllocatedStorage"),
                AvailabilityZone = QueryApiClient.Value(instance, "AvailabilityZone"),
                BackupRetentionPeriod = Number(instance, "BackupRetentionPeriod"),
                DBInstanceClass = QueryApiClient.Value(instance, "DBInstanceClass"),
                DBInstanceIdentifier = QueryApiClient.Value(instance, "DBInstanceIdentifier"),
                DBInstanceStatus = QueryApiClient.Value(instance, "DBInstanceStatus"),
                DBName = QueryApiClient.Value(instance, "DBName"),
                DBParameterGroups = QueryApiClient.All(instance, "DBParameterGroup")
                    .Select(g => new DBParameterGroupStatus { DBParameterGroupName = QueryApiClient.Value(g, "DBParameterGroupName") }).ToList(),
                DBSecurityGroups = QueryApiClient.All(instance, "DBSecurityGroup")
                    .Select(g => new DBSecurityGroupMembership { DBSecurityGroupName = QueryApiClient.Value(g, "DBSecurityGroupName") }).ToList(),
                Endpoint = endpoint == null ? null : new Endpoint { Address = QueryApiClient.Value(endpoint, "Address"), Port = Number(endpoint, "Port") },
                Engine = QueryApiClient.Value(instance, "Engine"),
                InstanceCreateTime = Time(instance, "InstanceCreateTime"),
                LatestRestorableTime = Time(instance, "LatestRestorableTime"),
                MasterUsername = QueryApiClient.Value(instance, "MasterUsername"),
                PreferredBackupWindow = QueryApiClient.Value(instance, "PreferredBackupWindow"),
                PreferredMaintenanceWindow = QueryApiClient.Value(instance, "PreferredMaintenanceWindow")
            };
        }

        private static DBSnapshot Snapshot(XElement element)
        {
            XElement snapshot = At(element, "DBSnapshot");
            return new DBSnapshot
            {
                AllocatedStorage = Number(snapshot, "AllocatedStorage"),
                AvailabilityZone = QueryApiClient.Value(snapshot, "AvailabilityZone"),
                DBInstanceIdentifier = QueryApiClient.Value(snapshot, "DBInstanceIdentifier"),
                DBSnapshotIdentifier = QueryApiClient.Value(snapshot, "DBSnapshotIdentifier"),
                Engine = QueryApiClient.Value(snapshot, "Engine"),
                InstanceCreateTime = Time(snapshot, "InstanceCreateTime"),
                MasterUsername = QueryApiClient.Value(snapshot, "MasterUsername"),
                Port = Number(snapshot, "Port"),
                SnapshotCreateTime = Time(snapshot, "SnapshotCreateTime"),
                Status = QueryApiClient.Value(snapshot, "Status")
            };
        }

        private static DBSecurityGroup SecurityGroup(XElement element)
        {
            XElement group = At(element, "DBSecurityGroup");
            return new DBSecurityGroup
            {
                DBSecurityGroupName = QueryApiClient.Value(group, "DBSecurityGroupName"),
                DBSecurityGroupDescription = QueryApiClient.Value(group, "DBSecurityGroupDescription"),
                EC2SecurityGroups = QueryApiClient.All(group, "EC2SecurityGroup")
                    .Select(g => new EC2SecurityGroup { EC2SecurityGroupName = QueryApiClient.Value(g, "EC2SecurityGroupName") }).ToList(),
                IPRanges = QueryApiClient.All(group, "IPRange")
                    .Select(r => new IPRange { CIDRIP = QueryApiClient.Value(r, "CIDRIP"), Status = QueryApiClient.Value(r, "Status") }).ToList(),
                OwnerId = QueryApiClient.Value(group, "OwnerId")
            };
        }
    }
}
