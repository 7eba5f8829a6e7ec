/*
 * Reads the versioning status of an S3 bucket into a variable. DescribeStep appends the bucket,
 * the result variable and the session or access key. Execute asks the client for the status and
 * writes the string it returns.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.S3;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Protocols.S3;

namespace BelveNex.Plugins.Amazon.Activities.S3
{
    [ActivityMetadata(
		ResourceClass = typeof( R ),
		LabelResource = "ActivityLabelS3GetBucketVersioning",
		TitleResource = "ActivityTitleS3GetBucketVersioning",
		CategoryResource = "S3CategoryBucket",
		KeywordsResource = "KeywordsS3GetBucketVersioning",
		HelpId = 100509 )]
    [Activity(
		Id = "get_bucket_versioning",
		BinderType = typeof( GetBucketVersioningBinder ),
		BelongsTo = typeof( S3Action ) )]
    public class GetBucketVersioningActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            GetBucketVersioningBinder binder = (GetBucketVersioningBinder)args.Binder;

            args.Builder.AppendFormat(R.ActivitySDS3GetBucketVersioning, binder.BucketName, binder.ResultVariable);

            // Session_Based names the session; every other mode names the access key.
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
            GetBucketVersioningBinder binder = (GetBucketVersioningBinder)args.Binder;
            S3Steps.Run(() =>
            {
                // GetClient gets the binder, the step context and binder.ItemAttribute, as in the
                // other S3 activities here; only the bucket name goes to GetBucketVersioning.
                string status = S3Steps.GetClient(binder, args.Context, binder.ItemAttribute).GetBucketVersioning(binder.RBucketName);
                // The status string is written unchanged to the variable.
                args.Context.SetVariable(binder.RResultVariable, status);
            });
        }
    }
}
