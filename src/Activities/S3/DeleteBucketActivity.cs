/*
 * Registers a "delete_bucket" step under S3Action, configured by a DeleteBucketBinder.
 * DescribeStep writes the bucket name and then either the session name or the access key. Execute
 * gets a client for the binder and context and deletes the bucket named by RBucketName inside
 * S3Steps.Run.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.S3;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Protocols.S3;

namespace BelveNex.Plugins.Amazon.Activities.S3
{
    [Activity(Id = "delete_bucket", BinderType = typeof(DeleteBucketBinder), BelongsTo = typeof(S3Action))]
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelS3DeleteBucket", TitleResource = "ActivityTitleS3DeleteBucket", CategoryResource = "S3CategoryBucket", KeywordsResource = "KeywordsS3DeleteBucket", HelpId = 100504)]
    public class DeleteBucketActivity : ActivityInfo
    {
        /// <summary>
        /// The credential text after the bucket name depends on Mode: Session_Based shows
        /// SessionName, and any other mode shows AccessKey.
        /// </summary>
        public override void DescribeStep(DescribeStepArgs args)
        {
            DeleteBucketBinder binder = (DeleteBucketBinder)args.Binder;
            args.Builder.AppendFormat(R.ActivitySDS3DeleteBucket, binder.BucketName);

            //Add In Session details
            if (binder.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);

        } // end method DescribeStep

        public override void Execute(ExecuteStepArgs args)
        {
            DeleteBucketBinder binder = (DeleteBucketBinder)args.Binder;
            // ItemAttribute is passed to GetClient along with the binder and context, as in the
            // other S3 client steps here.
            S3Steps.Run(() => S3Steps.GetClient(binder, args.Context, binder.ItemAttribute).DeleteBucket(binder.RBucketName));
        }
    } // end class DeleteBucketActivity
} // end namespace BelveNex.Plugins.Amazon.Activities.S3
