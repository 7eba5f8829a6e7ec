using System;
using System.IO;
using System.Linq;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Types;
using Xunit;

namespace BelveNex.Plugins.Amazon.Tests
{
    [Collection("aws")]
    public class EC2Tests
    {
        /// <summary>
        /// Every launch and image listing uses this image id. ImagesAreListed expects the server to
        /// report it as public.
        /// </summary>
        private const string Image = "ami-1e749f67";
        private readonly AwsServer server;
        private readonly Tasks tasks = new Tasks();
        /// <summary>
        /// "N" formats the Guid as 32 hex digits with no hyphens, so the value fits inside a key
        /// pair or group name.
        /// </summary>
        private readonly string name = "ec2-" + Guid.NewGuid().ToString("N");

        public EC2Tests(AwsServer server)
        {
            this.server = server;
        }

        private string Line(string activity, string attributes)
        {
            // Attributes are appended verbatim after the credentials and URL.
            return "<AMAWSEC2 ACTIVITY=\"" + activity + "\" ACCESSKEY=\"testing\" SECRETKEY=\"testing\" SERVICEURL=\"" + server.Url + "\" " + attributes + " />";
        }

        /// <summary>The values of one column of a dataset the steps set.</summary>
        private string[] Column(string dataset, string column)
        {
            DataSet data = tasks.Context.Datasets[dataset];
            int index = data.Columns.IndexOf(column);
            // Values are cast to string, so numeric columns such as Size are compared as text
            // ("8").
            return data.Rows.Select(r => (string)r[index]).ToArray();
        }

        private string Launch()
        {
            // The launch names a key pair called name and the zone us-east-1a. The tests below
            // check the running instance against that zone.
            tasks.Run(Line("launch_instance", "IMAGEID=\"" + Image + "\" INSTANCETYPE=\"t2.micro\" SECURITYGROUP=\"default\" KEYPAIR=\"" + name + "\" ZONE=\"us-east-1a\" RESULTDATASET=\"launched\""));
            // Single requires the launch to report exactly one instance.
            return Column("launched", "InstanceId").Single();
        }

        [Fact]
        public void InstancesAreLaunchedListedStoppedStartedRebootedAndTerminated()
        {
            string id = Launch();
            tasks.Run(Line("list_runninginstances", "INSTANCEID=\"" + id + "\" RESULTDATASET=\"running\""),
                Line("stop_instance", "INSTANCEID=\"" + id + "\" RESULTDATASET=\"stopped\""),
                Line("start_instance", "INSTANCEID=\"" + id + "\" RESULTDATASET=\"started\""),
                Line("reboot_instance", "INSTANCEID=\"" + id + "\""),
                Line("terminate_instance", "INSTANCEID=\"" + id + "\" RESULTDATASET=\"terminated\""));
            // The stop step reports the instance as stopping. The start step then sees stopped as
            // its previous state, so the test expects the server to finish the stop between steps.
            // reboot_instance stores no dataset and is only expected not to fail.
            Assert.Equal(new[] { "us-east-1a" }, Column("running", "Placement"));
            Assert.Equal(new[] { "stopping" }, Column("stopped", "CurrentState"));
            Assert.Equal(new[] { "stopped" }, Column("started", "PreviousState"));
            Assert.Equal(new[] { "shutting-down" }, Column("terminated", "CurrentState"));
        }

        [Fact]
        public void ImagesAreListed()
        {
            tasks.Run(Line("list_images", "IMAGEID=\"" + Image + "\" RESULTDATASET=\"images\""));
            Assert.Equal(new[] { Image }, Column("images", "ImageId"));
            Assert.Equal(new[] { "public" }, Column("images", "Visibility"));
        }

        [Fact]
        public void VolumesAreCreatedAttachedDetachedAndDeleted()
        {
            // An instance is launched first because attach_volume needs one.
            string instance = Launch();
            tasks.Run(Line("create_volume", "SIZE=\"8\" ZONE=\"us-east-1a\" RESULTDATASET=\"volume\""));
            string volume = Column("volume", "VolumeId").Single();
            tasks.Run(Line("attach_volume", "VOLUMEID=\"" + volume + "\" INSTANCEID=\"" + instance + "\" DEVICE=\"/dev/sdf\""),
                Line("list_volumes", "VOLUMEID=\"" + volume + "\" RESULTDATASET=\"attached\""),
                Line("detach_volume", "VOLUMEID=\"" + volume + "\" INSTANCEID=\"" + instance + "\" DEVICE=\"/dev/sdf\""),
                Line("list_volumes", "VOLUMEID=\"" + volume + "\" RESULTDATASET=\"detached\""),
                Line("delete_volume", "VOLUMEID=\"" + volume + "\""),
                Line("list_volumes", "RESULTDATASET=\"left\""));
            Assert.Equal(new[] { "8" }, Column("volume", "Size"));
            // The Attachment column reads "instance:device (attached)". After detaching, the
            // volume is expected back as available, and after deleting it must be absent from the
            // full listing.
            Assert.Equal(new[] { instance + ":/dev/sdf (attached)" }, Column("attached", "Attachment"));
            Assert.Equal(new[] { "available" }, Column("detached", "Status"));
            Assert.DoesNotContain(volume, Column("left", "VolumeId"));
        }

        [Fact]
        public void SnapshotsAreCreatedListedAndDeleted()
        {
            tasks.Run(Line("create_volume", "SIZE=\"4\" ZONE=\"us-east-1a\" RESULTDATASET=\"volume\""));
            string volume = Column("volume", "VolumeId").Single();
            tasks.Run(Line("create_snapshot", "VOLUMEID=\"" + volume + "\" SNAPSHOTDESC=\"{nightly}\" RESULTDATASET=\"snapshot\""));
            string snapshot = Column("snapshot", "SnapshotId").Single();
            tasks.Run(Line("list_snapshots", "SNAPSHOTID=\"" + snapshot + "\" RESULTDATASET=\"snapshots\""),
                Line("delete_snapshot", "SNAPSHOTID=\"" + snapshot + "\""),
                Line("list_snapshots", "RESULTDATASET=\"left\""));
            // The description is expected back unchanged, braces included.
            Assert.Equal(new[] { "{nightly}" }, Column("snapshots", "Description"));
            Assert.Equal(new[] { volume }, Column("snapshots", "VolumeId"));
            Assert.DoesNotContain(snapshot, Column("left", "SnapshotId"));
        }

        [Fact]
        public void SecurityGroupRulesAreAuthorizedAndRevoked()
        {
            // The same rule text is used for authorizing and revoking, so revoke names exactly the
            // permission that was added. The attribute name ToPORT is written here as it stands.
            string rule = "SECURITYGROUP=\"" + name + "\" USERID=\"123456789012\" IPPROTOCOL=\"TCP\" CIDRIP=\"10.0.0.0/16\" FROMPORT=\"22\" ToPORT=\"23\"";
            tasks.Run(Line("create_security_group", "SECURITYGROUP=\"" + name + "\" SECURITYGROUPDESC=\"{web}\""),
                Line("authorize_security_group", rule),
                Line("list_security_groups", "SECURITYGROUP=\"" + name + "\" RESULTDATASET=\"authorized\""),
                Line("revoke_security_group", rule),
                Line("list_security_groups", "SECURITYGROUP=\"" + name + "\" RESULTDATASET=\"revoked\""),
                Line("delete_security_group", "SECURITYGROUP=\"" + name + "\""));
            Assert.Equal(new[] { "22-23(tcp)10.0.0.0/16" }, Column("authorized", "IpPermission"));
            Assert.Equal(new[] { "{web}" }, Column("authorized", "GroupDescription"));
            Assert.Equal(new[] { "" }, Column("revoked", "IpPermission"));
        }

        [Fact]
        public void EveryGroupPairOfARuleIsListed()
        {
            tasks.Run(Line("create_security_group", "SECURITYGROUP=\"" + name + "\" SECURITYGROUPDESC=\"app\""));
            foreach (string source in new[] { "default", name })
                tasks.Run(Line("authorize_security_group", "SECURITYGROUP=\"" + name + "\" USERID=\"123456789012\" SOURCEGROUP=\"" + source + "\" SOURCEOWNERID=\"123456789012\""));
            tasks.Run(Line("list_security_groups", "SECURITYGROUP=\"" + name + "\" RESULTDATASET=\"pairs\""));
            // Two rules with no ports and no protocol, one per source group, are expected as a
            // single permission. That permission reads "-" for the empty port range and -1 for the
            // protocol, followed by one parenthesised group pair ending in the owner id for each
            // source.
            Assert.Equal(new[] { "-(-1)(,123456789012)(,123456789012)" }, Column("pairs", "IpPermission"));
        }

        [Fact]
        public void KeyPairsAreCreatedWithTheirKeyFileListedAndDeleted()
        {
            // The key file goes to the temp folder under the unique name. File.Delete in finally
            // removes it even when an assertion fails, and it does not throw if the file was never
            // written.
            string file = Path.Combine(Path.GetTempPath(), name + ".pem");
            try
            {
                tasks.Run(Line("create_keypair", "KEYPAIR=\"" + name + "\" FILE=\"" + file + "\""),
                    Line("list_keypairs", "RESULTDATASET=\"keys\""));
                Assert.Contains(name, Column("keys", "KeyName"));
                // The key material written to FILE is expected to start with a PEM header.
                Assert.StartsWith("-----BEGIN", File.ReadAllText(file));

                // The second listing replaces the "keys" dataset, so the check sees the state
                // after deletion.
                tasks.Run(Line("delete_keypair", "KEYPAIR=\"" + name + "\""), Line("list_keypairs", "RESULTDATASET=\"keys\""));
                Assert.DoesNotContain(name, Column("keys", "KeyName"));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void AddressesAreAllocatedAssociatedDisassociatedAndReleased()
        {
            string instance = Launch();
            // allocate_address stores the new public IP in the variable "ip", not in a dataset.
            // The following lines use it to name the address.
            tasks.Run(Line("allocate_address", "RESULTVARIABLE=\"ip\""));
            string ip = (string)tasks.Context.Variables["ip"];
            tasks.Run(Line("associate_address", "PUBLICIP=\"" + ip + "\" INSTANCEID=\"" + instance + "\""),
                Line("list_addresses", "PUBLICIP=\"" + ip + "\" RESULTDATASET=\"associated\""),
                Line("disassociate_address", "PUBLICIP=\"" + ip + "\""),
                Line("list_addresses", "PUBLICIP=\"" + ip + "\" RESULTDATASET=\"disassociated\""),
                Line("release_address", "PUBLICIP=\"" + ip + "\""),
                Line("list_addresses", "RESULTDATASET=\"released\""));
            Assert.Equal(new[] { instance }, Column("associated", "InstanceId"));
            // Once disassociated, the address is still listed but with an empty InstanceId. After
            // release it must not be listed at all.
            Assert.Equal(new[] { "" }, Column("disassociated", "InstanceId"));
            Assert.DoesNotContain(ip, Column("released", "PublicIp"));
        }

        [Fact]
        public void SessionStepsUseTheSessionUntilItEnds()
        {
            // This line carries no keys or URL, so it can work only through the session "ec2".
            // After end_session, the same line is expected to fail with SessionNotFoundException.
            string session = "<AMAWSEC2 ACTIVITY=\"list_images\" SESSION=\"ec2\" IMAGEID=\"" + Image + "\" RESULTDATASET=\"images\" />";
            tasks.Run("<AMAWSEC2 ACTIVITY=\"create_session\" SESSION=\"ec2\" ACCESSKEY=\"testing\" SECRETKEY=\"testing\" SERVICEURL=\"" + server.Url + "\" />",
                session,
                "<AMAWSEC2 ACTIVITY=\"end_session\" SESSION=\"ec2\" />");
            Assert.Equal(new[] { Image }, Column("images", "ImageId"));
            Assert.IsType<SessionNotFoundException>(tasks.Fail(session));
        }

        [Fact]
        public void OneStepTakesSeveralInstanceIds()
        {
            // Two launches give two ids, joined by a comma into one INSTANCEID.
            string ids = Launch() + "," + Launch();
            tasks.Run(Line("stop_instance", "INSTANCEID=\"" + ids + "\" RESULTDATASET=\"stopped\""));
            // Both sides are sorted, so the test does not depend on the order in which the server
            // reports the stopped instances.
            Assert.Equal(ids.Split(',').OrderBy(i => i), Column("stopped", "InstanceId").OrderBy(i => i));
        }

        [Fact]
        public void AnUnknownInstanceIsNotFound()
        {
            // The id has a valid form but names no launched instance. The step is expected to fail
            // with InvalidInstanceID_NotFound.
            Assert.Equal(AmazonError.InvalidInstanceID_NotFound, Tasks.ErrorOf(tasks.Fail(Line("start_instance", "INSTANCEID=\"i-0123456789abcdef0\""))));
        }

        [Fact]
        public void ADuplicateKeyPairIsRefused()
        {
            string file = Path.Combine(Path.GetTempPath(), name + ".pem");
            try
            {
                tasks.Run(Line("create_keypair", "KEYPAIR=\"" + name + "\" FILE=\"" + file + "\""));
                // OVERWRITEFILE="yes" allows replacing the existing key file. The duplicate error
                // is therefore expected to come from the key pair name, not from the file.
                Assert.Equal(AmazonError.InvalidKeyPair_Duplicate, Tasks.ErrorOf(tasks.Fail(Line("create_keypair", "KEYPAIR=\"" + name + "\" FILE=\"" + file + "\" OVERWRITEFILE=\"yes\""))));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
