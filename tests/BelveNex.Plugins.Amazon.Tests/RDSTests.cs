/*
 * Runs RDS step lines through Tasks against the AwsServer at server.Url. It checks the datasets
 * the steps fill and the AmazonError codes of the steps that fail. Most tests start with Session,
 * which opens session r with fixed test keys; every Step line then names that session. Value reads
 * one cell by column name from a dataset in the task context, so each step under test sets
 * RESULTDATASET to the name its assertions read.
 */
using System.Linq;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Types;
using Xunit;

namespace BelveNex.Plugins.Amazon.Tests
{
    /// <summary>The RDS steps as a task runs them, against the AWS stand-in server.</summary>
    [Collection("aws")]
    public class RDSTests
    {
        private readonly AwsServer server;
        /// <summary>
        /// Each test gets a new Tasks, so datasets and sessions from one test are not seen by
        /// another; the server comes from the aws collection and is shared by the test classes in
        /// it.
        /// </summary>
        private readonly Tasks tasks = new Tasks();

        public RDSTests(AwsServer server)
        {
            this.server = server;
        }

        private string Session()
        {
            // SERVICEURL points the client at the server's address; both keys are the fixed value
            // testing.
            return "<AMAWSRDS ACTIVITY=\"create_session\" SESSION=\"r\" ACCESSKEY=\"testing\" SECRETKEY=\"testing\" SERVICEURL=\"" + server.Url + "\" />";
        }

        private static string Step(string activity, string values)
        {
            // values is inserted as raw attribute text, so callers quote their own values; an
            // empty string leaves only the activity and the session.
            return "<AMAWSRDS ACTIVITY=\"" + activity + "\" SESSION=\"r\" " + values + " />";
        }

        private static string Create(string id)
        {
            // The smallest create_instance line used here: the id plus a master user and password,
            // with no RESULTDATASET.
            return Step("create_instance", "INSTANCEID=\"" + id + "\" MASTERUSER=\"admin\" MASTERPWD=\"secret123\"");
        }

        private DataSet Dataset(string name)
        {
            return tasks.Context.Datasets[name];
        }

        private object Value(string dataset, string column, int row = 0)
        {
            // Looks up the column's position by name in the named dataset, then reads that cell
            // from the given row, the first row by default.
            return Dataset(dataset).Rows[row][Dataset(dataset).Columns.IndexOf(column)];
        }

        [Fact]
        public void InstancesAreCreatedModifiedRebootedListedAndDeleted()
        {
            // All steps run in order in one task, so each step acts on the instance as the earlier
            // steps left it; the second reboot has no RESULTDATASET and must still run.
            tasks.Run(
                Session(),
                Step("create_instance", "INSTANCEID=\"rds-main\" MASTERUSER=\"admin\" MASTERPWD=\"secret123\" ENGINE=\"mysql\" PORT=\"3307\" DATABASE=\"shop\" RESULTDATASET=\"created\""),
                Step("modify_instance", "INSTANCEID=\"rds-main\" INSTANCETYPE=\"db.m1.large\" STORAGE=\"20\" APPLYFAST=\"yes\" RESULTDATASET=\"modified\""),
                Step("reboot_instance", "INSTANCEID=\"rds-main\" RESULTDATASET=\"rebooted\""),
                Step("reboot_instance", "INSTANCEID=\"rds-main\""),
                Step("list_instances", "INSTANCEID=\"rds-main\" RESULTDATASET=\"listed\""),
                Step("delete_instance", "INSTANCEID=\"rds-main\" SKIPSNAPSHOTID=\"yes\" RESULTDATASET=\"deleted\""),
                Step("list_instances", "RESULTDATASET=\"after\""));

            // Values keep their types, so port 3307 and storage 5 compare as ints; storage 5 is
            // not in the create line, so it comes from the response.
            Assert.Equal(new object[] { "rds-main", "shop", 3307, 5 },
                new[] { Value("created", "DBInstanceIdentifier"), Value("created", "DBName"), Value("created", "EndPointPort"), Value("created", "AllocatedStorage") });
            // The row taken right after modify_instance already shows the new class db.m1.large
            // and storage 20.
            Assert.Equal(new object[] { "db.m1.large", 20 }, new[] { Value("modified", "DBInstanceClass"), Value("modified", "AllocatedStorage") });
            Assert.Equal("rds-main", Value("rebooted", "DBInstanceIdentifier"));
            Assert.Equal("db.m1.large", Value("listed", "DBInstanceClass"));
            // Delete returns the instance still present with status deleting; only the later
            // listing shows it gone.
            Assert.Equal("deleting", Value("deleted", "DBInstanceStatus"));
            Assert.DoesNotContain(Dataset("after").Rows, r => (string)r[Dataset("after").Columns.IndexOf("DBInstanceIdentifier")] == "rds-main");
        }

        [Fact]
        public void SnapshotsAreCreatedListedAndDeleted()
        {
            tasks.Run(
                Session(),
                Create("rds-snapped"),
                Step("create_snapshot", "INSTANCEID=\"rds-snapped\" SNAPSHOTID=\"rds-snap-1\" RESULTDATASET=\"snap\""),
                Step("list_snapshots", "SNAPSHOTID=\"rds-snap-1\" RESULTDATASET=\"listed\""),
                Step("delete_snapshot", "SNAPSHOTID=\"rds-snap-1\" RESULTDATASET=\"deleted\""),
                Step("list_snapshots", "INSTANCEID=\"rds-snapped\" RESULTDATASET=\"after\""));

            // The snapshot row names both the snapshot and its source instance, with status
            // available at once.
            Assert.Equal(new object[] { "rds-snap-1", "rds-snapped", "available" },
                new[] { Value("snap", "DBSnapshotIdentifier"), Value("snap", "DBInstanceIdentifier"), Value("snap", "Status") });
            Assert.Equal("rds-snap-1", Value("listed", "DBSnapshotIdentifier"));
            Assert.Equal("rds-snap-1", Value("deleted", "DBSnapshotIdentifier"));
            // Listing by instance id after delete_snapshot no longer returns rds-snap-1.
            Assert.DoesNotContain(Dataset("after").Rows, r => (string)r[Dataset("after").Columns.IndexOf("DBSnapshotIdentifier")] == "rds-snap-1");
        }

        [Fact]
        public void SecurityGroupsAreCreatedAuthorizedRevokedListedAndDeleted()
        {
            // The group description contains braces and must come back unchanged.
            tasks.Run(
                Session(),
                Step("create_security_group", "SECURITYGROUP=\"rdsWeb\" GROUPDESC=\"web servers {eu}\" RESULTDATASET=\"created\""),
                Step("authorize_security_group", "SECURITYGROUP=\"rdsWeb\" CIDRIP=\"10.0.0.0/24\""),
                Step("authorize_security_group", "SECURITYGROUP=\"rdsWeb\" CIDRIP=\"10.1.0.0/24\" RESULTDATASET=\"authorized\""),
                Step("revoke_security_group", "SECURITYGROUP=\"rdsWeb\" CIDRIP=\"10.0.0.0/24\" RESULTDATASET=\"revoked\""),
                Step("list_security_groups", "SECURITYGROUP=\"rdsWeb\" RESULTDATASET=\"listed\""));
            // Revoking a range already revoked fails. Fail captures the error, and the group is
            // deleted afterwards in a separate Run.
            BelveNexException again = tasks.Fail(Step("revoke_security_group", "SECURITYGROUP=\"rdsWeb\" CIDRIP=\"10.0.0.0/24\""));
            tasks.Run(Step("delete_security_group", "SECURITYGROUP=\"rdsWeb\""));

            Assert.Equal("web servers {eu}", Value("created", "DBSecurityGroupDescription"));
            // IPRange joins each range with its status in parentheses, comma separated, here in
            // the order the ranges were authorized.
            Assert.Equal("10.0.0.0/24 (authorized),10.1.0.0/24 (authorized)", Value("authorized", "IPRange"));
            Assert.Equal("10.1.0.0/24 (authorized)", Value("revoked", "IPRange"));
            Assert.Equal("10.1.0.0/24 (authorized)", Value("listed", "IPRange"));
            Assert.Equal(AmazonError.AuthorizationNotFound, Tasks.ErrorOf(again));
        }

        [Fact]
        public void SessionIsOpenedUsedAndEnded()
        {
            // end_session runs last, after the session has served one listing.
            tasks.Run(Session(), Step("list_security_groups", "RESULTDATASET=\"g\""), Step("end_session", ""));

            // Once the session has ended its name is unknown, so the next step fails with code
            // SessionNotFound.
            Assert.Equal("SessionNotFound", tasks.Fail(Step("list_security_groups", "RESULTDATASET=\"g\"")).Code);
        }

        /// <summary>
        /// The skip row passes SKIPSNAPSHOTID and expects no snapshot named rds-final-snap; the
        /// other row names that final snapshot and expects exactly one.
        /// </summary>
        [Theory]
        [InlineData("rds-skip", "SKIPSNAPSHOTID=\"yes\"", 0)]
        [InlineData("rds-final", "SNAPSHOTID=\"rds-final-snap\"", 1)]
        public void DeletingTakesAFinalSnapshotUnlessSkipped(string id, string snapshot, int finalSnapshots)
        {
            tasks.Run(
                Session(),
                Create(id),
                Step("delete_instance", "INSTANCEID=\"" + id + "\" " + snapshot),
                Step("list_snapshots", "INSTANCEID=\"" + id + "\" RESULTDATASET=\"s\""));

            // Counts only rows named rds-final-snap among the instance's snapshots, not every row.
            Assert.Equal(finalSnapshots, Dataset("s").Rows.Count(r => (string)r[Dataset("s").Columns.IndexOf("DBSnapshotIdentifier")] == "rds-final-snap"));
        }

        [Fact]
        public void ListingTakesAMaximumAndSendsTheMarker()
        {
            // Two instances exist, so MAXRECORDS="1" must cut the page to one row.
            tasks.Run(Session(), Create("rds-page-1"), Create("rds-page-2"), Step("list_instances", "MAXRECORDS=\"1\" RESULTDATASET=\"page\""));

            Assert.Single(Dataset("page").Rows);
            // A marker that no earlier listing gave is refused by the server.
            Assert.Equal(AmazonError.RDSFailed, Tasks.ErrorOf(tasks.Fail(Step("list_instances", "MARKER=\"rds-page-1\" MAXRECORDS=\"1\" RESULTDATASET=\"page\""))));
        }

        [Fact]
        public void AnUnknownInstanceFailsWithDBInstanceNotFound()
        {
            tasks.Run(Session());

            // reboot_instance on an id that was never created fails with DBInstanceNotFound.
            Assert.Equal(AmazonError.DBInstanceNotFound, Tasks.ErrorOf(tasks.Fail(Step("reboot_instance", "INSTANCEID=\"rds-missing\" RESULTDATASET=\"r\""))));
        }

        [Fact]
        public void CreatingAnInstanceTwiceFailsWithDBInstanceAlreadyExists()
        {
            tasks.Run(Session(), Create("rds-twice"));

            // The second create with the same id fails with DBInstanceAlreadyExists.
            Assert.Equal(AmazonError.DBInstanceAlreadyExists, Tasks.ErrorOf(tasks.Fail(Create("rds-twice"))));
        }
    }
}
