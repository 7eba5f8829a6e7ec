/*
 * Registers a "create_bucket" step under S3Action whose settings come from a CreateBucketBinder.
 * DescribeStep turns the binder into a readable summary of the bucket, the region and the
 * credential source. Execute gets a client for the binder and context and asks it to create the
 * bucket, with the call wrapped in S3Steps.Run.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.S3;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Protocols.S3;

namespace BelveNex.Plugins.Amazon.Activities.S3
{
    [Activity(Id = "create_bucket", BinderType = typeof(CreateBucketBinder), BelongsTo = typeof(S3Action))]
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelS3CreateBucket", TitleResource = "ActivityTitleS3CreateBucket", CategoryResource = "S3CategoryBucket", KeywordsResource = "KeywordsS3CreateBucket", HelpId = 100502)]
    public class CreateBucketActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            CreateBucketBinder binder = (CreateBucketBinder)args.Binder;
            // Regions is passed through ToString here, and the same ToString text is what Execute
            // hands to CreateBucket as the region.
            args.Builder.AppendFormat(R.ActivitySDS3CreateBucket, binder.BucketName, binder.Regions.ToString());

            //Add In Session details
            if (binder.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);

        } // end method DescribeStep

        public override void Execute(ExecuteStepArgs args)
        {
            CreateBucketBinder binder = (CreateBucketBinder)args.Binder;
            // Execute uses RBucketName while the summary shows BucketName. GetClient is called
            // inside the lambda passed to S3Steps.Run, not before it, so the client lookup and the
            // create call go to Run together.
            S3Steps.Run(() => S3Steps.GetClient(binder, args.Context, binder.ItemAttribute).CreateBucket(binder.RBucketName, binder.Regions.ToString()));
        }
    } // end class CreateBucketActivity
} // end namespace BelveNex.Plugins.Amazon.Activities.S3
