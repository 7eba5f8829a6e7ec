/*
 * Checks the Amazon plugin assembly as a TaskRunner reflects over it. Each of the seven action
 * tags must map to its action type. That type's ActivityOrder must list exactly the activity types
 * whose ActivityAttribute names the action, starting with create_session and end_session. Other
 * tests check the service errors each action declares and that a loaded step is described with its
 * target and connection. They also check that binders survive Save and Load round trips, using
 * Resave for the shared load, edit, save and reload sequence. The last tests check that Parse
 * rewrites old step lines into current names and values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BelveNex.Core;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.DynamoDB;
using BelveNex.Plugins.Amazon.Binders.S3;
using BelveNex.Plugins.Amazon.Binders.SES;
using BelveNex.Plugins.Amazon.Binders.SimpleDB;
using Xunit;

namespace BelveNex.Plugins.Amazon.Tests
{
    /// <summary>The plugin as the host loads it: actions, activities, errors, binders and old lines.</summary>
    public class PluginTests
    {
        /// <summary>
        /// xUnit creates a new PluginTests instance for each test case, so each test gets its own
        /// runner and its own runner.Context.
        /// </summary>
        private readonly TaskRunner runner = new TaskRunner(typeof(AmazonPlugin).Assembly);

        /// <summary>
        /// Each row gives the host tag, the action type registered under it and the number of
        /// activities that action owns; for example amawss3 maps to S3Action with 17 activities.
        /// </summary>
        [Theory]
        [InlineData("amawss3", typeof(S3Action), 17)]
        [InlineData("amawssqs", typeof(SQSAction), 13)]
        [InlineData("amawssimpledb", typeof(SimpleDBAction), 10)]
        [InlineData("amawsec2", typeof(EC2Action), 30)]
        [InlineData("amawsrds", typeof(RDSAction), 15)]
        [InlineData("amawsdynamodb", typeof(DynamoDBAction), 12)]
        [InlineData("amawsses", typeof(SESAction), 7)]
        public void EachActionListsAllItsActivitiesInOrder(string tag, Type actionType, int count)
        {
            // The registry must hold exactly seven actions, the ones listed in the rows, so an
            // added or dropped action fails every row.
            Assert.Equal(7, runner.Actions.Count);
            Assert.Equal(actionType, runner.Actions[tag]);

            // ActivityOrder is read from a new instance made by Activator.CreateInstance, so each
            // action type needs a public parameterless constructor.
            Type[] order = ((ActionInfo)Activator.CreateInstance(actionType)).ActivityOrder;
            // Collects every type in the assembly whose ActivityAttribute points back at this
            // action; the first GetCustomAttribute call filters out types that carry no attribute
            // before BelongsTo is read.
            Type[] belonging = runner.Types.Where(t => t.GetCustomAttribute<ActivityAttribute>() != null
                && t.GetCustomAttribute<ActivityAttribute>().BelongsTo == actionType).ToArray();
            // The expected count pins the size of ActivityOrder, so an activity added to the order
            // without updating the row fails here.
            Assert.Equal(count, order.Length);
            // Both sides are sorted by full name, so this compares only the set of types; the
            // order itself is checked just at the first two positions below.
            Assert.Equal(belonging.OrderBy(t => t.FullName), order.OrderBy(t => t.FullName));
            // In every action the session activities come first: create_session at index 0 and
            // end_session at index 1.
            Assert.Equal("create_session", order[0].GetCustomAttribute<ActivityAttribute>().Id);
            Assert.Equal("end_session", order[1].GetCustomAttribute<ActivityAttribute>().Id);
        }

        [Fact]
        public void ActionsDeclareTheirServiceErrors()
        {
            // Declared keeps only ActivityException entries cast to AmazonError, so each line
            // checks one service-specific error code the action adds to its list.
            Assert.Contains(AmazonError.NoSuchBucket, Declared(new S3Action()));
            Assert.Contains(AmazonError.NonExistentQueue, Declared(new SQSAction()));
            Assert.Contains(AmazonError.InvalidQueryExpression, Declared(new SimpleDBAction()));
            Assert.Contains(AmazonError.InvalidKeyPair_Duplicate, Declared(new EC2Action()));
            Assert.Contains(AmazonError.DBInstanceNotFound, Declared(new RDSAction()));
            // DynamoDB adds no ActivityException; any other exception kinds it declares are
            // filtered out by Declared.
            Assert.Empty(Declared(new DynamoDBAction()));

            // SES is checked on the raw list instead, because the expected entries are exception
            // types rather than AmazonError codes.
            List<BelveNexException> errors = new List<BelveNexException>();
            new SESAction().DeclareExceptions(errors);
            Assert.Contains(errors, e => e is SessionNotFoundException);
            Assert.Contains(errors, e => e is MissingRequiredParameterException);
        }

        /// <summary>
        /// Passes a new list to DeclareExceptions to fill, then keeps the ActivityException entries
        /// and casts their Error to AmazonError; entries of other types are skipped, and an empty
        /// list gives an empty result.
        /// </summary>
        private static List<AmazonError> Declared(ActionInfo action)
        {
            List<BelveNexException> errors = new List<BelveNexException>();
            action.DeclareExceptions(errors);
            return errors.OfType<ActivityException>().Select(e => (AmazonError)e.Error).ToList();
        }

        /// <summary>
        /// Each row is a step line, a value it names and the connection it uses: a SESSION name or,
        /// in the SQS row, the ACCESSKEY given in place of a session.
        /// </summary>
        [Theory]
        [InlineData("<AMAWSS3 ACTIVITY=\"put_object\" SESSION=\"S1\" BUCKETNAME=\"bucket1\" KEYNAME=\"key1\" DATA=\"hello\" />", "bucket1", "S1")]
        [InlineData("<AMAWSSQS ACTIVITY=\"send_message\" ACCESSKEY=\"AK1\" SECRETKEY=\"s\" QUEUEURL=\"http://q/1/queue1\" DATA=\"hi\" />", "queue1", "AK1")]
        [InlineData("<AMAWSSIMPLEDB ACTIVITY=\"create_domain\" SESSION=\"S2\" DOMAIN=\"domain1\" />", "domain1", "S2")]
        [InlineData("<AMAWSEC2 ACTIVITY=\"create_keypair\" SESSION=\"S3\" KEYPAIR=\"pair1\" FILE=\"/tmp/pair1.pem\" />", "pair1", "S3")]
        [InlineData("<AMAWSRDS ACTIVITY=\"reboot_instance\" SESSION=\"S4\" INSTANCEID=\"db1\" />", "db1", "S4")]
        [InlineData("<AMAWSDYNAMODB ACTIVITY=\"describe_table\" SESSION=\"S5\" NAME=\"table1\" RESULTDATASET=\"ds\" />", "table1", "S5")]
        [InlineData("<AMAWSSES ACTIVITY=\"verify_identity\" SESSION=\"S6\" IDENTITY=\"a@example.com\" />", "a@example.com", "S6")]
        public void AStepOfEachActionIsDescribedFromItsLine(string line, string value, string connection)
        {
            ActivityInfo activity;
            // Load parses the line and returns the binder filled from it, along with the
            // ActivityInfo it resolved; Describe builds the description text from both.
            GenericBinder binder = runner.Load(line, out activity);
            string description = runner.Describe(activity, binder);
            // The description must contain both the target value, such as bucket1 or queue1, and
            // the session name or access key.
            Assert.Contains(value, description);
            Assert.Contains(connection, description);
        }

        [Fact]
        public void ASavedStepLoadsBackWithItsValues()
        {
            ActivityInfo activity;
            PutObjectBinder binder = (PutObjectBinder)runner.Load(
                "<AMAWSS3 ACTIVITY=\"put_object\" ACCESSKEY=\"AK\" SECRETKEY=\"secret1\" BUCKETNAME=\"b\" KEYNAME=\"k\" DATA=\"d\" ACL=\"PublicRead\" />",
                out activity);
            // After loading from the line, the binder holds the secret key exactly as written.
            Assert.Equal("secret1", binder.SecretKey);

            // Saving into an empty AMAWSS3 element shows only what Save writes itself, with
            // nothing carried over from the original line.
            Aml.Engine.AmlParam saved = new Aml.Engine.AmlParam("<AMAWSS3 />");
            binder.Save(saved, runner.Context);
            // The saved SECRETKEY differs from the typed value, and the context recognises it as
            // encrypted.
            Assert.NotEqual("secret1", saved.GetString("SECRETKEY"));
            Assert.True(runner.Context.IsEncrypted(saved.GetString("SECRETKEY")));

            // A new binder reads the saved step back. The secret key comes back decrypted, and the
            // ACL text PublicRead maps to CannedACL.PublicRead.
            PutObjectBinder loaded = new PutObjectBinder();
            loaded.Load(saved, runner.Context);
            Assert.Equal("secret1", loaded.SecretKey);
            Assert.Equal("AK", loaded.AccessKey);
            Assert.Equal("b", loaded.BucketName);
            Assert.Equal("d", loaded.Data);
            Assert.Equal(CannedACL.PublicRead, loaded.ACLOptions);
        }

        /// <summary>Loads the line as a saved step, edits the binder, saves it over the same step and loads it back.</summary>
        private GenericBinder Resave(string line, Action<GenericBinder> edit, out Aml.Engine.AmlParam step)
        {
            ActivityInfo activity;
            // runner.Load picks the binder type from the line. The binder is then loaded again
            // from a new AmlParam, so that step is the element Save later writes over.
            GenericBinder binder = runner.Load(line, out activity);
            step = new Aml.Engine.AmlParam(line);
            binder.Load(step, runner.Context);
            // The edit runs between load and save, so Save must write the changed value over the
            // attribute or children the line already had.
            edit(binder);
            binder.Save(step, runner.Context);
            // A new instance of the same concrete type reloads the step, so no value left in
            // memory from the first load can hide what Save did not write.
            GenericBinder loaded = (GenericBinder)Activator.CreateInstance(binder.GetType());
            loaded.Load(step, runner.Context);
            return loaded;
        }

        /// <summary>
        /// Every row has at least one child element (ATTRIBUTE, HEADER, METADATA or S3ACLCONSTRUCT)
        /// that loads into an IList property of the binder.
        /// </summary>
        [Theory]
        [InlineData("<AMAWSDYNAMODB ACTIVITY=\"create_item\" SESSION=\"S\" TABLE=\"t\"><ATTRIBUTE TYPE=\"String\" NAME=\"a\" VALUE=\"1\" /></AMAWSDYNAMODB>")]
        [InlineData("<AMAWSS3 ACTIVITY=\"copy_object\" SESSION=\"S\" BUCKETNAME=\"b\" KEYNAME=\"k\" DESTBUCKET=\"c\"><HEADER NAME=\"h\" VALUE=\"1\" /><METADATA NAME=\"m\" VALUE=\"2\" /></AMAWSS3>")]
        [InlineData("<AMAWSS3 ACTIVITY=\"create_bucket\" SESSION=\"S\" BUCKETNAME=\"b\"><HEADER NAME=\"h\" VALUE=\"1\" /></AMAWSS3>")]
        [InlineData("<AMAWSS3 ACTIVITY=\"delete_object\" SESSION=\"S\" BUCKETNAME=\"b\" KEYNAME=\"k\"><HEADER NAME=\"h\" VALUE=\"1\" /></AMAWSS3>")]
        [InlineData("<AMAWSS3 ACTIVITY=\"get_presigned_url\" SESSION=\"S\" BUCKETNAME=\"b\" KEYNAME=\"k\"><HEADER NAME=\"h\" VALUE=\"1\" /></AMAWSS3>")]
        [InlineData("<AMAWSS3 ACTIVITY=\"put_object\" SESSION=\"S\" BUCKETNAME=\"b\" KEYNAME=\"k\" DATA=\"d\"><HEADER NAME=\"h\" VALUE=\"1\" /><METADATA NAME=\"m\" VALUE=\"2\" /></AMAWSS3>")]
        [InlineData("<AMAWSSQS ACTIVITY=\"set_queue_attributes\" SESSION=\"S\" QUEUEURL=\"q\"><ATTRIBUTE NAME=\"VisibilityTimeout\" VALUE=\"5\" /></AMAWSSQS>")]
        [InlineData("<AMAWSSIMPLEDB ACTIVITY=\"delete_attributes\" SESSION=\"S\" DOMAIN=\"d\" ITEM=\"i\"><ATTRIBUTE NAME=\"a\" /></AMAWSSIMPLEDB>")]
        [InlineData("<AMAWSSIMPLEDB ACTIVITY=\"put_attributes\" SESSION=\"S\" DOMAIN=\"d\" ITEM=\"i\"><ATTRIBUTE NAME=\"a\" VALUE=\"1\" /></AMAWSSIMPLEDB>")]
        [InlineData("<AMAWSS3 ACTIVITY=\"delete_bucket\" SESSION=\"S\" BUCKETNAME=\"b\"><HEADER NAME=\"h\" VALUE=\"1\" /></AMAWSS3>")]
        [InlineData("<AMAWSS3 ACTIVITY=\"set_acl\" SESSION=\"S\" BUCKETNAME=\"b\" OWNERID=\"o\" DISPLAYNAME=\"n\"><HEADER NAME=\"h\" VALUE=\"1\" /><S3ACLCONSTRUCT USER=\"u\" READ=\"yes\" /></AMAWSS3>")]
        [InlineData("<AMAWSS3 ACTIVITY=\"get_object\" SESSION=\"S\" BUCKETNAME=\"b\" KEYNAME=\"k\" FILE=\"f\"><HEADER NAME=\"h\" VALUE=\"1\" /></AMAWSS3>")]
        [InlineData("<AMAWSS3 ACTIVITY=\"set_bucket_versioning\" SESSION=\"S\" BUCKETNAME=\"b\"><HEADER NAME=\"h\" VALUE=\"1\" /></AMAWSS3>")]
        public void AStepSavedWithItsListsEmptiedKeepsNoObjects(string line)
        {
            Aml.Engine.AmlParam step;
            Resave(line, binder =>
            {
                // Clears every public property whose type implements IList, whatever its name, so
                // no row needs binder-specific code.
                foreach (PropertyInfo list in binder.GetType().GetProperties().Where(p => typeof(System.Collections.IList).IsAssignableFrom(p.PropertyType)))
                    ((System.Collections.IList)list.GetValue(binder)).Clear();
            }, out step);
            // Saving over the original step must remove the old child elements rather than leave
            // them; the step markup is the failure message.
            Assert.False(step.Element.HasElements, step.Markup);
        }

        /// <summary>
        /// Each row's first line sets values that the second omits: the S3 date filters, or the SES
        /// BODYFILE, which the second line replaces with BODY.
        /// </summary>
        [Theory]
        [InlineData("<AMAWSS3 ACTIVITY=\"put_object\" SESSION=\"S\" BUCKETNAME=\"b\" KEYNAME=\"k\" DATA=\"d\" ISNEWERTHAN=\"2000-01-01\" ISOLDERTHAN=\"2001-01-01\" />",
            "<AMAWSS3 ACTIVITY=\"put_object\" SESSION=\"S\" BUCKETNAME=\"b\" KEYNAME=\"k\" DATA=\"d\" />")]
        [InlineData("<AMAWSS3 ACTIVITY=\"delete_object\" SESSION=\"S\" BUCKETNAME=\"b\" KEYNAME=\"k\" ISNEWERTHAN=\"2000-01-01\" ISOLDERTHAN=\"2001-01-01\" />",
            "<AMAWSS3 ACTIVITY=\"delete_object\" SESSION=\"S\" BUCKETNAME=\"b\" KEYNAME=\"k\" />")]
        [InlineData("<AMAWSSES ACTIVITY=\"send_email\" SESSION=\"S\" FROM=\"a@example.com\" TO=\"b@example.com\" BODYFILE=\"/tmp/body.txt\" />",
            "<AMAWSSES ACTIVITY=\"send_email\" SESSION=\"S\" FROM=\"a@example.com\" TO=\"b@example.com\" BODY=\"hi\" />")]
        public void ABinderLoadedAgainSavesOnlyTheNewStep(string first, string second)
        {
            ActivityInfo activity;
            // The binder is filled from the first line, then loaded again from the parsed second
            // line without being recreated.
            GenericBinder reused = runner.Load(first, out activity);
            Type action;
            reused.Load(runner.Parse(second, out action), runner.Context);
            // Both saves go into identical empty STEP elements, so each markup holds only what its
            // binder writes.
            Aml.Engine.AmlParam fromReused = new Aml.Engine.AmlParam("<STEP />"), fromFresh = new Aml.Engine.AmlParam("<STEP />");
            reused.Save(fromReused, runner.Context);
            runner.Load(second, out activity).Save(fromFresh, runner.Context);
            // Equal markup means loading the second line dropped the values kept from the first; a
            // leftover ISNEWERTHAN or BODYFILE would appear only in fromReused.
            Assert.Equal(fromFresh.Markup, fromReused.Markup);
        }

        [Fact]
        public void AStepSavedAgainKeepsItsEditsOnReload()
        {
            Aml.Engine.AmlParam step;
            // Each Resave starts from a line with a value set and changes one property to
            // something else. The reloaded binder must keep the change, e.g. ResultDataset from
            // old to new, or a true flag to false.
            Assert.Equal("new", ((DescribeTableBinder)Resave("<AMAWSDYNAMODB ACTIVITY=\"describe_table\" SESSION=\"S\" NAME=\"t\" RESULTDATSET=\"old\" />",
                b => ((DescribeTableBinder)b).ResultDataset = "new", out step)).ResultDataset);
            Assert.Equal("new", ((ListIdentitiesBinder)Resave("<AMAWSSES ACTIVITY=\"list_identities\" SESSION=\"S\" RESULTDATSET=\"old\" />",
                b => ((ListIdentitiesBinder)b).ResultDataset = "new", out step)).ResultDataset);
            Assert.False(((DeleteAttributesBinder)Resave("<AMAWSSIMPLEDB ACTIVITY=\"delete_attributes\" SESSION=\"S\" DOMAIN=\"d\" ITEM=\"i\" ATTRNAME=\"a\" ATTRVALUE=\"1\" />",
                b => ((DeleteAttributesBinder)b).IsCondition = false, out step)).IsCondition);
            Assert.True(((Binders.EC2.AuthorizeSecurityGroupBinder)Resave("<AMAWSEC2 ACTIVITY=\"authorize_security_group\" SESSION=\"S\" SECURITYGROUP=\"g\" SOURCEGROUP=\"h\" />",
                b => ((Binders.EC2.AuthorizeSecurityGroupBinder)b).CIDRIPPermission = true, out step)).CIDRIPPermission);
            // VersionID may come back null rather than empty, so null is turned into the empty
            // string before the check.
            Assert.Empty(((DeleteObjectBinder)Resave("<AMAWSS3 ACTIVITY=\"delete_object\" SESSION=\"S\" BUCKETNAME=\"b\" KEYNAME=\"k\" VERSION=\"v1\" />",
                b => ((DeleteObjectBinder)b).VersionID = "", out step)).VersionID ?? "");
            // SKIPSNAPSHOTID="yes" loads as true; after the flag is set to false and saved, the
            // reloaded value must be false, not the yes from the line.
            Assert.False(((Binders.RDS.DeleteInstanceBinder)Resave("<AMAWSRDS ACTIVITY=\"delete_instance\" SESSION=\"S\" INSTANCEID=\"db\" SKIPSNAPSHOTID=\"yes\" />",
                b => ((Binders.RDS.DeleteInstanceBinder)b).IsSkipFinalSnapshot = false, out step)).IsSkipFinalSnapshot);
            Assert.False(((PutObjectBinder)Resave("<AMAWSS3 ACTIVITY=\"put_object\" SESSION=\"S\" BUCKETNAME=\"b\" KEYNAME=\"k\" DATA=\"d\" ISNEWERTHAN=\"2000-01-01\" />",
                b => ((PutObjectBinder)b).HasIfNewerThan = false, out step)).HasIfNewerThan);

            // None of the five GetObjectBinder overwrite and folder options is in the line; all
            // are turned on together, and each must be saved and reloaded as true.
            GetObjectBinder options = (GetObjectBinder)Resave("<AMAWSS3 ACTIVITY=\"get_object\" SESSION=\"S\" BUCKETNAME=\"b\" KEYNAME=\"k\" FILE=\"f\" />", b =>
            {
                GetObjectBinder get = (GetObjectBinder)b;
                get.OverwriteNewer = get.OverwriteReadOnly = get.OverwriteHidden = get.IncludeSubFolders = get.ResetArchiveFlag = true;
            }, out step);
            Assert.True(options.OverwriteNewer && options.OverwriteReadOnly && options.OverwriteHidden && options.IncludeSubFolders && options.ResetArchiveFlag);
        }

        /// <summary>
        /// Each row is an old line and a fragment the parsed markup must contain:
        /// get_queue_attribute becomes get_queue_attributes, ApproximateNumberOfMessages becomes
        /// numberof_messages, REPLACE="yes" becomes REPLACE="True", and delete_attributes children
        /// gain REPLACE="False".
        /// </summary>
        [Theory]
        [InlineData("<AMAWSSQS ACTIVITY=\"get_queue_attribute\" ATTR=\"ApproximateNumberOfMessages\" />", "ACTIVITY=\"get_queue_attributes\" ATTR=\"numberof_messages\"")]
        [InlineData("<AMAWSSQS ACTIVITY=\"set_queue_attribute\" />", "ACTIVITY=\"set_queue_attributes\"")]
        [InlineData("<AMAWSSIMPLEDB ACTIVITY=\"put_attributes\" REPLACE=\"yes\" />", "REPLACE=\"True\"")]
        [InlineData("<AMAWSSIMPLEDB ACTIVITY=\"delete_attributes\"><ATTRIBUTE NAME=\"a\" /><ATTRIBUTE NAME=\"b\" /></AMAWSSIMPLEDB>",
            "<ATTRIBUTE REPLACE=\"False\" NAME=\"a\" /><ATTRIBUTE REPLACE=\"False\" NAME=\"b\" />")]
        [InlineData("<AMAWSDYNAMODB ACTIVITY=\"scan\" RESULTDATSET=\"ds\" />", "RESULTDATASET=\"ds\"")]
        [InlineData("<AMAWSSES ACTIVITY=\"list_identities\" RESULTDATSET=\"ds\" />", "RESULTDATASET=\"ds\"")]
        [InlineData("<AMAWSS3 ACTIVITY=\"list_buckets\" RESULTDATSET=\"ds\" />", "RESULTDATASET=\"ds\"")]
        public void OldLinesAreUpgraded(string line, string expected)
        {
            Type action;
            // Parse applies the upgrade and also reports the action type through its out
            // parameter, which these rows do not check.
            string markup = runner.Parse(line, out action).Markup;
            Assert.Contains(expected, markup);
            // No row's result may keep the old RESULTDATSET spelling, including rows that never
            // used it.
            Assert.DoesNotContain("RESULTDATSET", markup);
        }

        [Fact]
        public void AnSQSLineWithNothingToUpgradeIsKept()
        {
            Type action;
            string line = "<AMAWSSQS ACTIVITY=\"list_queues\" SESSION=\"S\" />";
            // A current SQS line must come back from Parse character for character, so no
            // attribute is added or reordered when no upgrade rule applies.
            Assert.Equal(line, runner.Parse(line, out action).Markup);
        }
    }
}
