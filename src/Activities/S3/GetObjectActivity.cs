using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.S3;
using BelveNex.Resources.Plugins.Amazon;

namespace BelveNex.Plugins.Amazon.Activities.S3
{
    /// <summary>
    /// Registers the get-object step; the summary opens with key and bucket, then lists each
    /// destination that was set.
    /// </summary>
    [ActivityMetadata(
		ResourceClass = typeof( R ),
		LabelResource = "ActivityLabelS3GetObject",
		TitleResource = "ActivityTitleS3GetObject",
		CategoryResource = "S3CategoryObject",
		KeywordsResource = "KeywordsS3GetObject",
		HelpId = 100510 )]
    [Activity(
		Id = "get_object",
		BinderType = typeof( GetObjectBinder ),
		BelongsTo = typeof( S3Action ) )]
    public class GetObjectActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            GetObjectBinder binder = (GetObjectBinder)args.Binder;

            args.Builder.AppendFormat(R.ActivitySDS3GetObject, binder.KeyName, binder.BucketName);

            // File, variable and dataset targets are independent checks, so any combination of
            // them may be listed, or none.
            if (!string.IsNullOrEmpty(binder.StoreFile))
            {
                args.Builder.AppendFormat(R.ActivitySDS3StoreItIntoFile, binder.StoreFile);
            }

            if (!string.IsNullOrEmpty(binder.ResultVariable))
            {
                args.Builder.AppendFormat(R.ActivitySDS3StoreItIntoBelvenexVariable, binder.ResultVariable);
            }

            if (!string.IsNullOrEmpty(binder.Dataset))
            {
                args.Builder.AppendFormat(R.ActivitySDS3CreatePopulateDatsetWithS3ObjectInfo, binder.Dataset);
            }

            // Session mode shows the session name; every other mode falls back to showing the
            // access key.
            if (binder.Mode == Provider.Session_Based)
            {
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            }
            else
            {
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);
            }
        }
    }
}
