/*
 * Reads the access control list of an S3 bucket or object into a dataset. DescribeStep appends the
 * dataset and the bucket, and adds the key and version only when they are set. Execute gets a
 * client, calls GetACL and stores the returned entries under the dataset name.
 */
using System.Collections.Generic;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.S3;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Constructs.S3;
using BelveNex.Plugins.Amazon.Protocols;
using BelveNex.Plugins.Amazon.Protocols.S3;

namespace BelveNex.Plugins.Amazon.Activities.S3
{
    [ActivityMetadata(
        ResourceClass = typeof(R),
        LabelResource = "ActivityLabelS3GetAcl",
        TitleResource = "ActivityTitleS3GetAcl",
        CategoryResource = "S3CategoryAcl",
        KeywordsResource = "KeywordsS3GetAcl",
        HelpId = 100507)]
    [Activity(
        Id = "get_acl",
        BinderType = typeof(GetACLBinder),
        BelongsTo = typeof(S3Action))]
    public class GetAclActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            GetACLBinder binder = (GetACLBinder)args.Binder;

            args.Builder.AppendFormat(R.ActivitySDS3GetAcl, binder.Dataset);

            args.Builder.AppendFormat(R.ActivitySDS3BucketName, binder.BucketName);

            if (!string.IsNullOrEmpty(binder.KeyName))
            {
                args.Builder.AppendFormat(R.ActivitySDS3KeyName, binder.KeyName);
            }

            if (!string.IsNullOrEmpty(binder.VersionID))
            {
                args.Builder.AppendFormat(R.ActivitySDS3VersionID, binder.VersionID);
            }

            if (binder.Mode == Provider.Session_Based)
            {
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            }
            else
            {
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);
            }
         }

        public override void Execute(ExecuteStepArgs args)
        {
            GetACLBinder binder = (GetACLBinder)args.Binder;
            S3Steps.Run(() =>
            {
                // Only the bucket and dataset are read through their R-prefixed properties;
                // KeyName and VersionID are passed as they stand, so an empty key reaches GetACL
                // unchanged.
                List<S3ACLConstruct> acl = S3Steps.GetClient(binder, args.Context, binder.ItemAttribute).GetACL(binder.RBucketName, binder.KeyName, binder.VersionID);
                // Steps.ToDataSet gets the returned list and the column names User and Permission.
                args.Context.SetDataset(binder.RDataset, Steps.ToDataSet(acl, "User", "Permission"));
            });
        }
    }
}
