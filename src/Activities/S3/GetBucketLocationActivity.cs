/*
 * Looks up the location of an S3 bucket and stores it in a variable. DescribeStep appends the
 * bucket, the result variable and the session or access key. Execute asks the client for the
 * bucket location and writes the returned string to the variable.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.S3;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Protocols.S3;

namespace BelveNex.Plugins.Amazon.Activities.S3
{
    [ActivityMetadata(
		ResourceClass = typeof( R ),
		LabelResource = "ActivityLabelS3GetBucketLocation",
		TitleResource = "ActivityTitleS3GetBucketLocation",
		CategoryResource = "S3CategoryBucket",
		KeywordsResource = "KeywordsS3GetBucketLocation",
		HelpId = 100508 )]
    [Activity(
		Id = "get_bucket_location",
		BinderType = typeof( GetBucketLocationBinder ),
		BelongsTo = typeof( S3Action ) )]
    public class GetBucketLocationActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            GetBucketLocationBinder binder = (GetBucketLocationBinder)args.Binder;

            args.Builder.AppendFormat(R.ActivitySDS3GetBucketLocation, binder.BucketName, binder.ResultVariable);

            // Session_Based names the session in the text; every other mode names the access key.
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
            GetBucketLocationBinder binder = (GetBucketLocationBinder)args.Binder;
            S3Steps.Run(() =>
            {
                // Only the bucket name goes to GetBucketLocation; the client comes from the
                // binder, the step context and binder.ItemAttribute.
                string location = S3Steps.GetClient(binder, args.Context, binder.ItemAttribute).GetBucketLocation(binder.RBucketName);
                // The string from GetBucketLocation is stored as returned, with no check for null
                // or empty.
                args.Context.SetVariable(binder.RResultVariable, location);
            });
        }
    }
}
