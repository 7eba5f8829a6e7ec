/*
 * Runs S3 step lines through Tasks against the AwsServer and checks the buckets, objects,
 * variables, datasets and local files they produce. Most steps carry the credentials and
 * SERVICEURL directly rather than naming a session, so each runs on its own. Bucket creates a
 * bucket in a separate run and returns the BUCKETNAME attribute that later steps build into their
 * lines. Bucket names differ per test and per row, so tests do not meet each other's buckets;
 * results are read back by column with Column.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Types;
using Xunit;

namespace BelveNex.Plugins.Amazon.Tests
{
    /// <summary>Each S3 step as a task runs it, against the AWS stand-in server.</summary>
    [Collection("aws")]
    public class S3Tests
    {
        /// <summary>
        /// Attribute text with the access key, secret key and server address; Step adds it to each
        /// line, so no create_session step is needed.
        /// </summary>
        private readonly string keys;
        private readonly Tasks tasks = new Tasks();

        public S3Tests(AwsServer server)
        {
            keys = "ACCESSKEY=\"testing\" SECRETKEY=\"testing\" SERVICEURL=\"" + server.Url + "\"";
        }

        private string Step(string activity, string attributes, string children = null)
        {
            // children go between the opening and closing tags; null adds nothing, since C# string
            // concatenation treats null as empty.
            return "<AMAWSS3 ACTIVITY=\"" + activity + "\" " + keys + " " + attributes + ">" + children + "</AMAWSS3>";
        }

        private string Bucket(string name)
        {
            // Runs at once, before any step that uses the bucket, so a failing create fails at
            // this call.
            tasks.Run(Step("create_bucket", "BUCKETNAME=\"" + name + "\""));
            return "BUCKETNAME=\"" + name + "\"";
        }

        private static object[] Column(DataSet dataSet, string column)
        {
            // Reads the named column from every row, in row order; the column's position is looked
            // up by name.
            return dataSet.Rows.Select(r => r[dataSet.Columns.IndexOf(column)]).ToArray();
        }

        [Fact]
        public void BucketsAreCreatedListedLocatedAndDeleted()
        {
            string bucket = Bucket("buckets-1");
            // get_bucket_location writes its result into the variable where instead of a dataset.
            tasks.Run(Step("list_buckets", "RESULTDATASET=\"all\""), Step("get_bucket_location", bucket + " RESULTVARIABLE=\"where\""));
            Assert.Contains("buckets-1", Column(tasks.Context.Datasets["all"], "BucketName"));
            // The location read back for this bucket is the empty string.
            Assert.Equal("", tasks.Context.Variables["where"]);

            tasks.Run(Step("delete_bucket", bucket), Step("list_buckets", "RESULTDATASET=\"all\""));
            Assert.DoesNotContain("buckets-1", Column(tasks.Context.Datasets["all"], "BucketName"));
        }

        [Fact]
        public void VersioningIsSetAndRead()
        {
            string bucket = Bucket("versioning-1");
            // The versioning state is written as Suspended and read back unchanged.
            tasks.Run(Step("set_bucket_versioning", bucket + " VERSIONING=\"Suspended\""), Step("get_bucket_versioning", bucket + " RESULTVARIABLE=\"state\""));
            Assert.Equal("Suspended", tasks.Context.Variables["state"]);
        }

        [Fact]
        public void DataIsPutWithHeadersAndMetadataAndReadIntoAVariable()
        {
            string bucket = Bucket("data-1");
            // The header and metadata come in as HEADER and METADATA children. get_object writes
            // the body to a variable and the object's details to a dataset.
            tasks.Run(Step("put_object", bucket + " KEYNAME=\"note.txt\" DATA=\"hello\" GenerateMD5=\"yes\"",
                    "<HEADER NAME=\"Cache-Control\" VALUE=\"no-cache\" /><METADATA NAME=\"owner\" VALUE=\"ann\" />"),
                Step("get_object", bucket + " KEYNAME=\"note.txt\" RESULTVARIABLE=\"body\" RESULTDATASET=\"got\""));
            Assert.Equal("hello", tasks.Context.Variables["body"]);
            DataSet got = tasks.Context.Datasets["got"];
            // Metadata reads back as name=value; Headers is checked with Contains, since the
            // column may hold more than this one header.
            Assert.Equal("owner=ann", Column(got, "Metadata")[0]);
            Assert.Contains("Cache-Control=no-cache", (string)Column(got, "Headers")[0]);
        }

        [Fact]
        public void FilesArePutAndFetchedIntoAFolder()
        {
            string bucket = Bucket("files-1");
            // Two temp folders: the source holds a.txt and sub/b.txt, and the target receives what
            // get_object fetches.
            string from = Directory.CreateTempSubdirectory().FullName, to = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllText(Path.Combine(from, "a.txt"), "first");
            Directory.CreateDirectory(Path.Combine(from, "sub"));
            File.WriteAllText(Path.Combine(from, "sub", "b.txt"), "second");

            tasks.Run(Step("put_object", bucket + " FILE=\"" + Path.Combine(from, "*.txt") + "\" SUBFOLDERS=\"yes\" KEYNAME=\"up/\" RESULTDATASET=\"put\""),
                Step("get_object", bucket + " KEYNAME=\"up/*\" FILE=\"" + to + "\""));
            // The keys are sorted before comparing, so the test does not depend on the order of
            // the put dataset.
            Assert.Equal(new object[] { "up/a.txt", "up/sub/b.txt" }, Column(tasks.Context.Datasets["put"], "KeyName").OrderBy(k => k));
            Assert.Equal("second", File.ReadAllText(Path.Combine(to, "up", "sub", "b.txt")));
        }

        [Fact]
        public void AnObjectIsCopiedAndDeleted()
        {
            string bucket = Bucket("copy-1");
            // Only key a is deleted after the copy, so the final listing holds the copy b alone.
            tasks.Run(Step("put_object", bucket + " KEYNAME=\"a\" DATA=\"x\""),
                Step("copy_object", bucket + " KEYNAME=\"a\" DESTBUCKET=\"copy-1\" DESTKEY=\"b\""),
                Step("delete_object", bucket + " KEYNAME=\"a\""),
                Step("list_objects", bucket + " RESULTDATASET=\"left\""));
            Assert.Equal(new object[] { "b" }, Column(tasks.Context.Datasets["left"], "KeyName"));
        }

        [Fact]
        public void ObjectsAndVersionsAreListed()
        {
            string bucket = Bucket("list-1");
            // Versioning is turned on first, so the second put to logs/a keeps the first write as
            // an older version.
            tasks.Run(Step("set_bucket_versioning", bucket + " VERSIONING=\"Enabled\""),
                Step("put_object", bucket + " KEYNAME=\"logs/a\" DATA=\"1\""),
                Step("put_object", bucket + " KEYNAME=\"logs/a\" DATA=\"2\""),
                Step("put_object", bucket + " KEYNAME=\"other\" DATA=\"3\""),
                Step("list_objects", bucket + " PREFIX=\"logs/\" RESULTDATASET=\"objects\""),
                Step("list_versions", bucket + " PREFIX=\"logs/\" RESULTDATASET=\"versions\""));
            // PREFIX keeps the key other out of both listings; the object listing shows logs/a
            // once despite its two writes.
            Assert.Equal(new object[] { "logs/a" }, Column(tasks.Context.Datasets["objects"], "KeyName"));
            // Both versions are of logs/a, listed newest first, so IsLatest reads true then false.
            Assert.Equal(new object[] { true, false }, Column(tasks.Context.Datasets["versions"], "IsLatest"));
        }

        [Fact]
        public async Task APresignedUrlFetchesTheObject()
        {
            string bucket = Bucket("url-1");
            // EXPIRES is local time one hour ahead, in the invariant culture, so the URL is still
            // valid when it is fetched.
            string expires = DateTime.Now.AddHours(1).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            tasks.Run(Step("put_object", bucket + " KEYNAME=\"page\" DATA=\"shared\""),
                Step("get_presigned_url", bucket + " KEYNAME=\"page\" EXPIRES=\"" + expires + "\" RESULTVARIABLE=\"url\""));
            // A plain HttpClient with no credentials fetches the URL, so the signed URL alone must
            // give access to the object.
            using (HttpClient http = new HttpClient())
                Assert.Equal("shared", await http.GetStringAsync((string)tasks.Context.Variables["url"]));
        }

        /// <summary>
        /// Each row gives the ACL attributes, any grant children, and the grantee that must end up
        /// with READ. The rows cover the canned ACLs PublicRead and AuthenticateRead, and an ACL
        /// built from OWNERID and DISPLAYNAME with one S3ACLCONSTRUCT grant.
        /// </summary>
        [Theory]
        [InlineData("ACL=\"PublicRead\"", "", "http://acs.amazonaws.com/groups/global/AllUsers")]
        [InlineData("ACL=\"AuthenticateRead\"", "", "http://acs.amazonaws.com/groups/global/AuthenticatedUsers")]
        [InlineData("OWNERID=\"75aa57f09aa0c8caeab4f8c24e99d10f8e7faeebf76c078efc7c6caea54ba06a\" DISPLAYNAME=\"webfile\"",
            "<S3ACLCONSTRUCT USER=\"http://acs.amazonaws.com/groups/global/AuthenticatedUsers\" READ=\"yes\" />", "http://acs.amazonaws.com/groups/global/AuthenticatedUsers")]
        public void AnAclIsSetAndRead(string acl, string grants, string reader)
        {
            // The bucket name includes the hash of the row's ACL text, so each row gets its own
            // bucket; string hash codes can differ between processes but are stable within one
            // run.
            string bucket = Bucket("acl-" + Math.Abs(acl.GetHashCode()));
            tasks.Run(Step("put_object", bucket + " KEYNAME=\"k\" DATA=\"v\""),
                Step("set_acl", bucket + " KEYNAME=\"k\" " + acl, grants),
                Step("get_acl", bucket + " KEYNAME=\"k\" RESULTDATASET=\"acl\""));
            DataSet got = tasks.Context.Datasets["acl"];
            // Each get_acl row holds the grantee in column 0 and the permission in column 1.
            Assert.Contains(got.Rows, r => (string)r[0] == reader && (string)r[1] == "READ");
        }

        [Fact]
        public void ASessionIsCreatedUsedAndEnded()
        {
            // Here the credentials appear only on create_session; the other steps name session s
            // instead.
            tasks.Run("<AMAWSS3 ACTIVITY=\"create_session\" SESSION=\"s\" " + keys + " />",
                "<AMAWSS3 ACTIVITY=\"create_bucket\" SESSION=\"s\" BUCKETNAME=\"session-1\" />",
                "<AMAWSS3 ACTIVITY=\"list_buckets\" SESSION=\"s\" RESULTDATASET=\"all\" />",
                "<AMAWSS3 ACTIVITY=\"end_session\" SESSION=\"s\" />");
            Assert.Contains("session-1", Column(tasks.Context.Datasets["all"], "BucketName"));
            // end_session removes the session, so the context is left with none open.
            Assert.Empty(tasks.Context.Sessions);
        }

        /// <summary>
        /// The rows cover KEYNAME patterns: * wildcards (*.txt also matches sub/d.txt), | for
        /// alternatives, EXCLUDE to remove matches, and RE="yes" for regular expressions.
        /// ISNEWERTHAN 2000-01-01 keeps every key, and ISOLDERTHAN keeps none.
        /// </summary>
        [Theory]
        [InlineData("KEYNAME=\"*.txt\"", "a.txt b.txt sub/d.txt")]
        [InlineData("KEYNAME=\"a.txt\"", "a.txt")]
        [InlineData("KEYNAME=\"*.txt|*.log\" EXCLUDE=\"b*|sub/*\"", "a.txt c.log")]
        [InlineData("KEYNAME=\"^(a|b)\\.txt$\" EXCLUDE=\"^b\" RE=\"yes\"", "a.txt")]
        [InlineData("KEYNAME=\"log$\" EXCLUDE=\"^b\" RE=\"yes\"", "c.log")]
        [InlineData("KEYNAME=\"*\" ISNEWERTHAN=\"2000-01-01\"", "a.txt b.txt c.log sub/d.txt")]
        [InlineData("KEYNAME=\"*\" ISOLDERTHAN=\"2000-01-01\"", "")]
        public void GetObjectFetchesTheKeysThatPassTheFilter(string filter, string expected)
        {
            // Hashing the filter text gives each row its own bucket, which then receives the same
            // four keys.
            string bucket = Bucket("filter-" + Math.Abs(filter.GetHashCode()));
            foreach (string key in new[] { "a.txt", "b.txt", "c.log", "sub/d.txt" })
                tasks.Run(Step("put_object", bucket + " KEYNAME=\"" + key + "\" DATA=\"x\""));
            string folder = Directory.CreateTempSubdirectory().FullName;
            tasks.Run(Step("get_object", bucket + " " + filter + " FILE=\"" + folder + "\""));
            // Fetched paths are made relative to the folder, given / separators and sorted
            // ordinally, so they compare the same on Windows and Unix.
            string[] fetched = Directory.GetFiles(folder, "*", SearchOption.AllDirectories)
                .Select(f => Path.GetRelativePath(folder, f).Replace(Path.DirectorySeparatorChar, '/')).OrderBy(f => f, StringComparer.Ordinal).ToArray();
            // The names are joined with spaces to match the expected string; when nothing is
            // fetched the result is the empty string.
            Assert.Equal(expected, string.Join(" ", fetched));
        }

        [Fact]
        public void CopyDeleteAndPutTakeTheKeysThatPassTheFilter()
        {
            // Three buckets: the source receives the four keys, and the other two receive the
            // copies and the uploads.
            string source = Bucket("filter-source"), copies = Bucket("filter-copies"), uploads = Bucket("filter-uploads");
            string folder = Directory.CreateTempSubdirectory().FullName;
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            foreach (string key in new[] { "a.txt", "b.txt", "c.log", "sub/d.txt" })
            {
                // The same four names are also written as local files, with sub/d.txt inside the
                // sub folder, for the put_object step.
                File.WriteAllText(Path.Combine(folder, key), "x");
                tasks.Run(Step("put_object", source + " KEYNAME=\"" + key + "\" DATA=\"x\""));
            }
            // In all three steps, *.txt with EXCLUDE b* matches a.txt and sub/d.txt. So two copies
            // are made, the source keeps b.txt and c.log, and both target buckets hold a.txt and
            // sub/d.txt.
            tasks.Run(Step("copy_object", source + " KEYNAME=\"*.txt\" EXCLUDE=\"b*\" DESTBUCKET=\"filter-copies\" RESULTDATASET=\"copied\""),
                Step("delete_object", source + " KEYNAME=\"*.txt\" EXCLUDE=\"b*\""),
                Step("put_object", uploads + " FILE=\"" + Path.Combine(folder, "*.txt") + "\" SUBFOLDERS=\"yes\" EXCLUDE=\"b*\""),
                Step("list_objects", source + " RESULTDATASET=\"left\""),
                Step("list_objects", copies + " RESULTDATASET=\"copies\""),
                Step("list_objects", uploads + " RESULTDATASET=\"uploads\""));
            Assert.Equal(2, tasks.Context.Datasets["copied"].Rows.Count);
            Assert.Equal(new object[] { "b.txt", "c.log" }, Column(tasks.Context.Datasets["left"], "KeyName"));
            Assert.Equal(new object[] { "a.txt", "sub/d.txt" }, Column(tasks.Context.Datasets["copies"], "KeyName"));
            Assert.Equal(new object[] { "a.txt", "sub/d.txt" }, Column(tasks.Context.Datasets["uploads"], "KeyName"));
        }

        [Fact]
        public void AnUnknownBucketGivesNoSuchBucket()
        {
            // No bucket of that name is created, so listing its objects fails with NoSuchBucket.
            Assert.Equal(AmazonError.NoSuchBucket, Tasks.ErrorOf(tasks.Fail(Step("list_objects", "BUCKETNAME=\"no-such-bucket\" RESULTDATASET=\"d\""))));
        }

        [Fact]
        public void AStepNamingNoOpenSessionGivesSessionNotFound()
        {
            // The SESSION names a session never created, which gives SessionNotFoundException
            // rather than an AmazonError code.
            Assert.IsType<SessionNotFoundException>(tasks.Fail("<AMAWSS3 ACTIVITY=\"list_buckets\" SESSION=\"nowhere\" RESULTDATASET=\"d\" />"));
        }

        [Fact]
        public void ASecondSessionUnderOneNameGivesSessionInUse()
        {
            // Within one Tasks, the second create_session under the same name fails with
            // SessionInUseException while the first is still open.
            string create = "<AMAWSS3 ACTIVITY=\"create_session\" SESSION=\"twice\" " + keys + " />";
            tasks.Run(create);
            Assert.IsType<SessionInUseException>(tasks.Fail(create));
        }
    }
}
