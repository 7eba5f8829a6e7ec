/*
 * Wraps the Amazon RDS SDK client so callers work with the plugin's own construct objects for
 * database instances, snapshots and DB security groups. ConnectToAmazon builds an AmazonRDSConfig
 * from an RDSConfigConstruct and stores the SDK client in a field that every other public method
 * uses, so it must be called first. Each operation copies its arguments into an SDK request,
 * leaving optional strings out when empty and optional numbers out when zero or less, then sends
 * the request. The returned SDK objects are mapped back through the three private Get helpers.
 * Single-object operations still return a one-element list, so their results have the same shape
 * as the list operations.
 */
using System;
using System.Collections.Generic;
using BelveNex.Utilities.v11;
using Amazon.Runtime;
using Amazon.RDS;
using Amazon.RDS.Model;
using BelveNex.Plugins.Amazon.Constructs.RDS;

namespace BelveNex.Plugins.Amazon.Client
{
	public class RDSClient
	{
		//Credentials used for authenticating requests
		public string AccessKeyID { get; set; }
		//Credentials used for authenticating requests
		public string SecretAccessKeyID { get; set; }
		//Amazon service endpoint (optional)
		public string ServiceURL { get; set; }
		//Useragent (optional)
		public string UserAgent { get; set; }

		/// <summary>
		/// Null until ConnectToAmazon runs; calling any other public method before that throws a
		/// NullReferenceException when it tries to send its request.
		/// </summary>
		AmazonRDSClient rdsClient;
		/// <summary>
		/// Credentials are read from the config argument, not from the AccessKeyID and
		/// SecretAccessKeyID properties of this class; calling it again replaces the stored client.
		/// </summary>
		public void ConnectToAmazon(RDSConfigConstruct config)
		{
			AmazonRDSConfig RDSConfig = GetRDSConfiguration(config);
			rdsClient = new AmazonRDSClient(config.AccessKeyID, config.SecretAccessKeyID, RDSConfig);
		}
		/// <summary>
		/// Identifier, class, database name, engine, user name, storage, port and retention period
		/// are copied as they are, even when empty or zero. Availability zone, parameter group,
		/// security groups and the two windows are sent only when non-empty. The password comes in
		/// as its own argument rather than from the construct. The result holds the one instance as
		/// reported in the create response.
		/// </summary>
		public List<RDSDBInstanceConstruct> CreateDBInstance(RDSDBInstanceConstruct dbInstanceRequest, string masterUserPassword)
		{
			List<RDSDBInstanceConstruct> rdsDbInstanceList = new List<RDSDBInstanceConstruct>();
			CreateDBInstanceRequest createRequest = new CreateDBInstanceRequest();
			createRequest.DBInstanceIdentifier = dbInstanceRequest.DBInstanceIdentifier;
			createRequest.DBInstanceClass = dbInstanceRequest.DBInstanceClass;
			createRequest.DBName = dbInstanceRequest.DBName;
			createRequest.Engine = dbInstanceRequest.Engine;
			createRequest.MasterUsername = dbInstanceRequest.MasterUsername;
			createRequest.MasterUserPassword = masterUserPassword;
			createRequest.AllocatedStorage = dbInstanceRequest.AllocatedStorage;
			createRequest.Port = dbInstanceRequest.EndPointPort;
			createRequest.BackupRetentionPeriod = dbInstanceRequest.BackupRetentionPeriod;
			if (!string.IsNullOrEmpty(dbInstanceRequest.AvailabilityZone))
				createRequest.AvailabilityZone = dbInstanceRequest.AvailabilityZone;
			if (!string.IsNullOrEmpty(dbInstanceRequest.DBParameterGroup))
				createRequest.DBParameterGroupName = dbInstanceRequest.DBParameterGroup;
			if(!string.IsNullOrEmpty(dbInstanceRequest.DBSecurityGroup)) {
				List<string> security = new List<string>();
				// Splits on commas without trimming, so "web,db" yields ["web", "db"] but "web,
				// db" yields ["web", " db"] with the leading space kept.
				security.AddRange(dbInstanceRequest.DBSecurityGroup.Split(','));
				createRequest.DBSecurityGroups = security;
			}
			if (!string.IsNullOrEmpty(dbInstanceRequest.PreferredBackupWindow))
				createRequest.PreferredBackupWindow = dbInstanceRequest.PreferredBackupWindow;
			if (!string.IsNullOrEmpty(dbInstanceRequest.PreferredMaintenanceWindow))
				createRequest.PreferredMaintenanceWindow = dbInstanceRequest.PreferredMaintenanceWindow;

			CreateDBInstanceResponse createResponse = rdsClient.CreateDBInstance(createRequest);
			RDSDBInstanceConstruct newRDSDBInstanceConstruct = GetRDSDBInstance(createResponse.CreateDBInstanceResult.DBInstance);
			rdsDbInstanceList.Add(newRDSDBInstanceConstruct);
			return rdsDbInstanceList;
		}
		/// <summary>
		/// Apart from the identifier and ApplyImmediately, every field is optional. Empty strings
		/// and numbers of zero or less are left unset, so that setting is not sent. As a result, a
		/// backup retention period of 0 cannot be requested here, while CreateDBInstance passes 0
		/// through. An empty password leaves MasterUserPassword unset.
		/// </summary>
		public List<RDSDBInstanceConstruct> ModifyDBInstance(RDSDBInstanceConstruct dbInstanceRequest, string masterUserPassword, bool applyImmediately)
		{
			List<RDSDBInstanceConstruct> rdsDbInstanceList = new List<RDSDBInstanceConstruct>();
			ModifyDBInstanceRequest modifyRequest = new ModifyDBInstanceRequest();
			modifyRequest.DBInstanceIdentifier = dbInstanceRequest.DBInstanceIdentifier;
			if (!string.IsNullOrEmpty(dbInstanceRequest.DBInstanceClass))
				modifyRequest.DBInstanceClass = dbInstanceRequest.DBInstanceClass;
			if (!string.IsNullOrEmpty(masterUserPassword))
				modifyRequest.MasterUserPassword = masterUserPassword;
			if (dbInstanceRequest.AllocatedStorage > 0)
				modifyRequest.AllocatedStorage = dbInstanceRequest.AllocatedStorage;
			// Always set, unlike the optional fields, so a false from the caller reaches the
			// request just as true does.
			modifyRequest.ApplyImmediately = applyImmediately;
			if (dbInstanceRequest.BackupRetentionPeriod > 0)
				modifyRequest.BackupRetentionPeriod = dbInstanceRequest.BackupRetentionPeriod;
			if (!string.IsNullOrEmpty(dbInstanceRequest.DBParameterGroup))
				modifyRequest.DBParameterGroupName = dbInstanceRequest.DBParameterGroup;
			if(!string.IsNullOrEmpty(dbInstanceRequest.DBSecurityGroup)) {
				List<string> security = new List<string>();
				// Same untrimmed comma split as in CreateDBInstance.
				security.AddRange(dbInstanceRequest.DBSecurityGroup.Split(','));
				modifyRequest.DBSecurityGroups = security;
			}
			if (!string.IsNullOrEmpty(dbInstanceRequest.PreferredBackupWindow))
				modifyRequest.PreferredBackupWindow = dbInstanceRequest.PreferredBackupWindow;
			if (!string.IsNullOrEmpty(dbInstanceRequest.PreferredMaintenanceWindow))
				modifyRequest.PreferredMaintenanceWindow = dbInstanceRequest.PreferredMaintenanceWindow;
			
			ModifyDBInstanceResponse modifyResponse = rdsClient.ModifyDBInstance(modifyRequest);
			RDSDBInstanceConstruct newRDSDBInstanceConstruct = GetRDSDBInstance(modifyResponse.ModifyDBInstanceResult.DBInstance);
			rdsDbInstanceList.Add(newRDSDBInstanceConstruct);
			return rdsDbInstanceList;
		}
		/// <summary>
		/// Deletes by identifier and returns the instance as described in the delete response.
		/// </summary>
		public List<RDSDBInstanceConstruct> DeleteDBInstance(string dBInstanceIdentifier, bool skipFinalSnapshot, string finalDBSnapshotIdentifier)
		{
			List<RDSDBInstanceConstruct> rdsDbInstanceList = new List<RDSDBInstanceConstruct>();
			DeleteDBInstanceRequest deleteRequest = new DeleteDBInstanceRequest();
			deleteRequest.DBInstanceIdentifier = dBInstanceIdentifier;
			deleteRequest.SkipFinalSnapshot = skipFinalSnapshot;
			// The snapshot name is attached only when a final snapshot is wanted; with
			// skipFinalSnapshot true, whatever was passed in finalDBSnapshotIdentifier is ignored.
			if(!skipFinalSnapshot)
				deleteRequest.FinalDBSnapshotIdentifier = finalDBSnapshotIdentifier;
			DeleteDBInstanceResponse deleteResponse = rdsClient.DeleteDBInstance(deleteRequest);
			RDSDBInstanceConstruct newRDSDBInstanceConstruct = GetRDSDBInstance(deleteResponse.DeleteDBInstanceResult.DBInstance);
			rdsDbInstanceList.Add(newRDSDBInstanceConstruct);
			return rdsDbInstanceList;
		}
		/// <summary>
		/// Reboots by identifier and returns the instance as described in the reboot response.
		/// </summary>
		public List<RDSDBInstanceConstruct> RebootDBInstance(string dBInstanceIdentifier)
		{
			List<RDSDBInstanceConstruct> rdsDbInstanceList = new List<RDSDBInstanceConstruct>();
			RebootDBInstanceRequest rebootRequest = new RebootDBInstanceRequest();
			rebootRequest.DBInstanceIdentifier = dBInstanceIdentifier;
			RebootDBInstanceResponse rebootResponse = rdsClient.RebootDBInstance(rebootRequest);
			RDSDBInstanceConstruct newRDSDBInstanceConstruct = GetRDSDBInstance(rebootResponse.RebootDBInstanceResult.DBInstance);
			rdsDbInstanceList.Add(newRDSDBInstanceConstruct);
			return rdsDbInstanceList;
		}
		/// <summary>
		/// An empty identifier sends no filter, so the request is not narrowed to one instance.
		/// marker and maxRecords page through results: a marker from an earlier response continues
		/// from there, and a maxRecords of 0 or less is not sent at all.
		/// </summary>
		public List<RDSDBInstanceConstruct> ListDBInstances(string dBInstanceIdentifier, string marker, int maxRecords)
		{
			List<RDSDBInstanceConstruct> rdsDbInstanceList = new List<RDSDBInstanceConstruct>();
			DescribeDBInstancesRequest describeRequest = new DescribeDBInstancesRequest();
			if (!string.IsNullOrEmpty(dBInstanceIdentifier))
				describeRequest.DBInstanceIdentifier = dBInstanceIdentifier;
			if (!string.IsNullOrEmpty(marker))
				describeRequest.Marker = marker;
			if (maxRecords > 0)
				describeRequest.MaxRecords = maxRecords;
			DescribeDBInstancesResponse describeResponse = rdsClient.DescribeDBInstances(describeRequest);
			// Each returned DBInstance is mapped in the order the response lists them; an empty
			// result gives an empty list.
			foreach (DBInstance dbInstance in describeResponse.DescribeDBInstancesResult.DBInstances)
			{
				RDSDBInstanceConstruct newRDSDBInstanceConstruct = GetRDSDBInstance(dbInstance);
				rdsDbInstanceList.Add(newRDSDBInstanceConstruct);
			}
			return rdsDbInstanceList;
		}
		/// <summary>
		/// The snapshot name comes first and the source instance second, the reverse of the order
		/// in which they are set on the request.
		/// </summary>
		public List<RDSDBSnapshotConstruct> CreateDBSnapshot(string dBSnapshotIdentifier, string dBInstanceIdentifier)
		{
			List<RDSDBSnapshotConstruct> dbSnapshotList = new List<RDSDBSnapshotConstruct>();
			CreateDBSnapshotRequest createRequest = new CreateDBSnapshotRequest();
			createRequest.DBInstanceIdentifier = dBInstanceIdentifier;
			createRequest.DBSnapshotIdentifier = dBSnapshotIdentifier;
			CreateDBSnapshotResponse createResponse = rdsClient.CreateDBSnapshot(createRequest);
			RDSDBSnapshotConstruct rdsSnapshotConstruct = GetRDSDBSnapshot(createResponse.CreateDBSnapshotResult.DBSnapshot);
			dbSnapshotList.Add(rdsSnapshotConstruct);
			return dbSnapshotList;
		}
		public List<RDSDBSnapshotConstruct> DeleteDBSnapshot(string dBSnapshotIdentifier)
		{
			List<RDSDBSnapshotConstruct> dbSnapshotList = new List<RDSDBSnapshotConstruct>();
			DeleteDBSnapshotRequest deleteRequest = new DeleteDBSnapshotRequest();
			deleteRequest.DBSnapshotIdentifier = dBSnapshotIdentifier;
			DeleteDBSnapshotResponse deleteResponse = rdsClient.DeleteDBSnapshot(deleteRequest);
			RDSDBSnapshotConstruct rdsSnapshotConstruct = GetRDSDBSnapshot(deleteResponse.DeleteDBSnapshotResult.DBSnapshot);
			dbSnapshotList.Add(rdsSnapshotConstruct);
			return dbSnapshotList;
		}
		/// <summary>
		/// Both filters are optional and are sent only when non-empty; paging works as in
		/// ListDBInstances.
		/// </summary>
		public List<RDSDBSnapshotConstruct> ListDBSnapshots(string dBSnapshotIdentifier, string dBInstanceIdentifier, string marker, int maxRecords)
		{
			List<RDSDBSnapshotConstruct> dbSnapshotList = new List<RDSDBSnapshotConstruct>();
			DescribeDBSnapshotsRequest describeRequest = new DescribeDBSnapshotsRequest();
			if (!string.IsNullOrEmpty(dBInstanceIdentifier))
				describeRequest.DBInstanceIdentifier = dBInstanceIdentifier;
			if (!string.IsNullOrEmpty(dBSnapshotIdentifier))
				describeRequest.DBSnapshotIdentifier = dBSnapshotIdentifier;
			if (!string.IsNullOrEmpty(marker))
				describeRequest.Marker = marker;
			if (maxRecords > 0)
				describeRequest.MaxRecords = maxRecords;
			DescribeDBSnapshotsResponse describeResponse = rdsClient.DescribeDBSnapshots(describeRequest);
			foreach (DBSnapshot dbSnapshot in describeResponse.DescribeDBSnapshotsResult.DBSnapshots)
			{
				RDSDBSnapshotConstruct newDBSnapshotConstruct = GetRDSDBSnapshot(dbSnapshot);
				dbSnapshotList.Add(newDBSnapshotConstruct);
			}
			return dbSnapshotList;
		}
		/// <summary>
		/// Creates a group from a name and description and returns it in a one-element list.
		/// </summary>
		public List<RDSSecurityGroupConstruct> CreateDBSecurityGroup(string groupName, string groupDescription)
		{
			List<RDSSecurityGroupConstruct> securityGroupList = new List<RDSSecurityGroupConstruct>();
			CreateDBSecurityGroupRequest createRequest = new CreateDBSecurityGroupRequest();
			createRequest.DBSecurityGroupName = groupName;
			createRequest.DBSecurityGroupDescription = groupDescription;
			CreateDBSecurityGroupResponse createResponse = rdsClient.CreateDBSecurityGroup(createRequest);
			RDSSecurityGroupConstruct rdsSecurityGroupConstruct = GetRDSSecurityGroup(createResponse.CreateDBSecurityGroupResult.DBSecurityGroup);
			securityGroupList.Add(rdsSecurityGroupConstruct);
			return securityGroupList;
		}
		/// <summary>
		/// The response is not read and nothing is returned; a failed call surfaces only as an
		/// exception from the SDK.
		/// </summary>
		public void DeleteDBSecurityGroup(string groupName)
		{
			DeleteDBSecurityGroupRequest deleteRequest = new DeleteDBSecurityGroupRequest();
			deleteRequest.DBSecurityGroupName = groupName;
			DeleteDBSecurityGroupResponse deleteResponse = rdsClient.DeleteDBSecurityGroup(deleteRequest);
		}
		public List<RDSSecurityGroupConstruct> AuthorizeDBSecurityGroup(string groupName, string CIDRIP, string ec2GroupName, string ec2GroupOwnerId)
		{
			List<RDSSecurityGroupConstruct> securityGroupList = new List<RDSSecurityGroupConstruct>();
			AuthorizeDBSecurityGroupIngressRequest authRequest = new AuthorizeDBSecurityGroupIngressRequest();
			authRequest.DBSecurityGroupName = groupName;
			// A CIDR range takes precedence. When CIDRIP is non-empty, the EC2 group name and
			// owner are ignored even if given. Only when CIDRIP is empty are those two sent,
			// copied as they are.
			if (!string.IsNullOrEmpty(CIDRIP))
			{
				authRequest.CIDRIP = CIDRIP;
			}
			else
			{
				authRequest.EC2SecurityGroupName = ec2GroupName;
				authRequest.EC2SecurityGroupOwnerId = ec2GroupOwnerId;
			}
			AuthorizeDBSecurityGroupIngressResponse authResponse = rdsClient.AuthorizeDBSecurityGroupIngress(authRequest);
			RDSSecurityGroupConstruct rdsSecurityGroupConstruct = GetRDSSecurityGroup(authResponse.AuthorizeDBSecurityGroupIngressResult.DBSecurityGroup);
			securityGroupList.Add(rdsSecurityGroupConstruct);
			return securityGroupList;
		}
		/// <summary>
		/// Mirrors AuthorizeDBSecurityGroup, including the rule that a non-empty CIDRIP wins over
		/// the EC2 group pair.
		/// </summary>
		public List<RDSSecurityGroupConstruct> RevokeDBSecurityGroup(string groupName, string CIDRIP, string ec2GroupName, string ec2GroupOwnerId)
		{
			List<RDSSecurityGroupConstruct> securityGroupList = new List<RDSSecurityGroupConstruct>();
			RevokeDBSecurityGroupIngressRequest revokeRequest = new RevokeDBSecurityGroupIngressRequest();
			revokeRequest.DBSecurityGroupName = groupName;
			if (!string.IsNullOrEmpty(CIDRIP))
			{
				revokeRequest.CIDRIP = CIDRIP;
			}
			else
			{
				revokeRequest.EC2SecurityGroupName = ec2GroupName;
				revokeRequest.EC2SecurityGroupOwnerId = ec2GroupOwnerId;
			}
			RevokeDBSecurityGroupIngressResponse revokeResponse = rdsClient.RevokeDBSecurityGroupIngress(revokeRequest);
			RDSSecurityGroupConstruct rdsSecurityGroupConstruct = GetRDSSecurityGroup(revokeResponse.RevokeDBSecurityGroupIngressResult.DBSecurityGroup);
			securityGroupList.Add(rdsSecurityGroupConstruct);
			return securityGroupList;
		}
		/// <summary>
		/// An empty groupName sends no name filter; marker and maxRecords page through results as
		/// in ListDBInstances.
		/// </summary>
		public List<RDSSecurityGroupConstruct> ListDBSecurityGroups(string groupName, string marker, int maxRecords)
		{
			List<RDSSecurityGroupConstruct> securityGroupList = new List<RDSSecurityGroupConstruct>();
			DescribeDBSecurityGroupsRequest describeRequest = new DescribeDBSecurityGroupsRequest();
			if(!string.IsNullOrEmpty(groupName))
				describeRequest.DBSecurityGroupName = groupName;
			if (!string.IsNullOrEmpty(marker))
				describeRequest.Marker = marker;
			if(maxRecords > 0)
				describeRequest.MaxRecords = maxRecords;
			DescribeDBSecurityGroupsResponse describeResponse = rdsClient.DescribeDBSecurityGroups(describeRequest);
			foreach(DBSecurityGroup dbSecurityGroup in describeResponse.DescribeDBSecurityGroupsResult.DBSecurityGroups)
			{
				RDSSecurityGroupConstruct rdsSecurityGroupConstruct = GetRDSSecurityGroup(dbSecurityGroup);
				securityGroupList.Add(rdsSecurityGroupConstruct);
			}
			return securityGroupList;
		}

		/// <summary>
		/// Returns RDS configuration
		/// </summary>
		private static AmazonRDSConfig GetRDSConfiguration(RDSConfigConstruct config)
		{
			// Each setting is copied only when non-empty, so unset values keep whatever
			// AmazonRDSConfig starts with.
			AmazonRDSConfig RDSConfig = new AmazonRDSConfig();
			if (!string.IsNullOrEmpty(config.ServiceURL)) RDSConfig.ServiceURL = config.ServiceURL;
			if (!string.IsNullOrEmpty(config.UserAgent)) RDSConfig.UserAgent = config.UserAgent;
			if (!string.IsNullOrEmpty(config.ProxyHost)) RDSConfig.ProxyHost = config.ProxyHost;
			// ProxyPort and MaxErrorRetry are held as text and parsed with Convert.ToInt32. It
			// throws FormatException for text such as "80a" and OverflowException beyond the Int32
			// range, so ConnectToAmazon fails before any client is created.
			if (!string.IsNullOrEmpty(config.ProxyPort)) RDSConfig.ProxyPort = Convert.ToInt32(config.ProxyPort);
			if (!string.IsNullOrEmpty(config.ProxyUsername)) RDSConfig.ProxyUsername = config.ProxyUsername;
			if (!string.IsNullOrEmpty(config.ProxyPassword)) RDSConfig.ProxyPassword = config.ProxyPassword;
			if (!string.IsNullOrEmpty(config.MaxErrorRetry)) RDSConfig.MaxErrorRetry = Convert.ToInt32(config.MaxErrorRetry);
			// The signature method text is turned into a SigningAlgorithm through
			// StringUtilities.StringToEnum, with SigningAlgorithm.HmacSHA256 given as its second
			// argument.
			if (!string.IsNullOrEmpty(config.SignatureMethod)) RDSConfig.SignatureMethod = StringUtilities.StringToEnum(config.SignatureMethod, SigningAlgorithm.HmacSHA256);
			if (!string.IsNullOrEmpty(config.SignatureVersion)) RDSConfig.SignatureVersion = config.SignatureVersion;
			return RDSConfig;
		}
		/// <summary>
		/// Copies an SDK DBInstance into the plugin construct. Multi-valued parameter groups and
		/// security groups are flattened into comma-separated strings, the same form
		/// CreateDBInstance and ModifyDBInstance split on commas.
		/// </summary>
		private static RDSDBInstanceConstruct GetRDSDBInstance(DBInstance dbInstance)
		{
			RDSDBInstanceConstruct newRDSDBInstanceConstruct = new RDSDBInstanceConstruct();
			newRDSDBInstanceConstruct.AllocatedStorage = dbInstance.AllocatedStorage;
			newRDSDBInstanceConstruct.AvailabilityZone = dbInstance.AvailabilityZone;
			newRDSDBInstanceConstruct.BackupRetentionPeriod = dbInstance.BackupRetentionPeriod;
			newRDSDBInstanceConstruct.DBInstanceClass = dbInstance.DBInstanceClass;
			newRDSDBInstanceConstruct.DBInstanceIdentifier = dbInstance.DBInstanceIdentifier;
			newRDSDBInstanceConstruct.DBInstanceStatus = dbInstance.DBInstanceStatus;
			newRDSDBInstanceConstruct.DBName = dbInstance.DBName;
			foreach (DBParameterGroupStatus paramGroupStatus in dbInstance.DBParameterGroups)
			{
				// The first name is appended with +=, and in C# null plus a string gives the
				// string. Each later name is prefixed with a comma, so groups a and b become
				// "a,b".
				if (!string.IsNullOrEmpty(newRDSDBInstanceConstruct.DBParameterGroup))
					newRDSDBInstanceConstruct.DBParameterGroup = newRDSDBInstanceConstruct.DBParameterGroup + "," + paramGroupStatus.DBParameterGroupName;
				else
					newRDSDBInstanceConstruct.DBParameterGroup += paramGroupStatus.DBParameterGroupName;
			}
			foreach (DBSecurityGroupMembership securityGroup in dbInstance.DBSecurityGroups)
			{
				if (!string.IsNullOrEmpty(newRDSDBInstanceConstruct.DBSecurityGroup))
					newRDSDBInstanceConstruct.DBSecurityGroup = newRDSDBInstanceConstruct.DBSecurityGroup + "," + securityGroup.DBSecurityGroupName;
				else
					newRDSDBInstanceConstruct.DBSecurityGroup += securityGroup.DBSecurityGroupName;
			}
			// Endpoint is checked for null; when it is absent, the address and port keep the
			// values the new construct was created with.
			if (dbInstance.Endpoint != null)
			{
				newRDSDBInstanceConstruct.EndPointAddress = dbInstance.Endpoint.Address;
				newRDSDBInstanceConstruct.EndPointPort = dbInstance.Endpoint.Port;
			}
			newRDSDBInstanceConstruct.Engine = dbInstance.Engine;
			// Timestamps are stored on the construct as the text their ToString call produces.
			newRDSDBInstanceConstruct.InstanceCreateTime = dbInstance.InstanceCreateTime.ToString();
			newRDSDBInstanceConstruct.LatestRestorableTime = dbInstance.LatestRestorableTime.ToString();
			newRDSDBInstanceConstruct.MasterUsername = dbInstance.MasterUsername;
			newRDSDBInstanceConstruct.PreferredBackupWindow = dbInstance.PreferredBackupWindow;
			newRDSDBInstanceConstruct.PreferredMaintenanceWindow = dbInstance.PreferredMaintenanceWindow;
			return newRDSDBInstanceConstruct;
		}
		/// <summary>
		/// Maps a DBSnapshot. Storage, port and both timestamps are converted with ToString because
		/// the snapshot construct keeps them as text.
		/// </summary>
		private static RDSDBSnapshotConstruct GetRDSDBSnapshot(DBSnapshot dbSnapshot)
		{
			RDSDBSnapshotConstruct dbSnapshotConstruct = new RDSDBSnapshotConstruct();
			dbSnapshotConstruct.AllocatedStorage = dbSnapshot.AllocatedStorage.ToString();
			dbSnapshotConstruct.AvailabilityZone = dbSnapshot.AvailabilityZone;
			dbSnapshotConstruct.DBInstanceIdentifier = dbSnapshot.DBInstanceIdentifier;
			dbSnapshotConstruct.DBSnapshotIdentifier = dbSnapshot.DBSnapshotIdentifier;
			dbSnapshotConstruct.Engine = dbSnapshot.Engine;
			dbSnapshotConstruct.InstanceCreateTime = dbSnapshot.InstanceCreateTime.ToString();
			dbSnapshotConstruct.MasterUsername = dbSnapshot.MasterUsername;
			dbSnapshotConstruct.Port = dbSnapshot.Port.ToString();
			dbSnapshotConstruct.SnapshotCreateTime = dbSnapshot.SnapshotCreateTime.ToString();
			dbSnapshotConstruct.Status = dbSnapshot.Status;
			return dbSnapshotConstruct;
		}
		private static RDSSecurityGroupConstruct GetRDSSecurityGroup(DBSecurityGroup dbSecurityGroup)
		{
			RDSSecurityGroupConstruct securityGroupConstruct = new RDSSecurityGroupConstruct();
			securityGroupConstruct.DBSecurityGroupName = dbSecurityGroup.DBSecurityGroupName;
			securityGroupConstruct.DBSecurityGroupDescription = dbSecurityGroup.DBSecurityGroupDescription;
			foreach (EC2SecurityGroup ec2Group in dbSecurityGroup.EC2SecurityGroups)
			{
				// The field is overwritten only while it equals string.Empty. Any other current
				// value gets a comma and the next name appended, so names x then y give "x,y".
				if (securityGroupConstruct.EC2SecurityGroup == string.Empty) securityGroupConstruct.EC2SecurityGroup = ec2Group.EC2SecurityGroupName;
				else securityGroupConstruct.EC2SecurityGroup = securityGroupConstruct.EC2SecurityGroup + "," + ec2Group.EC2SecurityGroupName;
			}
			foreach (IPRange ipGroup in dbSecurityGroup.IPRanges)
			{
				if (securityGroupConstruct.IPRange == string.Empty)
					securityGroupConstruct.IPRange = string.Format("{0} ({1})", ipGroup.CIDRIP, ipGroup.Status);
				else
					securityGroupConstruct.IPRange = securityGroupConstruct.IPRange + string.Format(",{0} ({1})", ipGroup.CIDRIP, ipGroup.Status);
			}
			securityGroupConstruct.OwnerId = dbSecurityGroup.OwnerId;
			return securityGroupConstruct;
		}
	}
}
