/*
 * Sets the versioning state of an S3 bucket, optionally with an MFA delete setting. DescribeStep
 * names the chosen Versions value and the bucket. Execute passes the bucket and the versioning
 * parameter, and, depending on MFC, the MFA code and the MFA delete parameter.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.S3;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols.S3;

namespace BelveNex.Plugins.Amazon.Activities.S3
{
    [ActivityMetadata(
		ResourceClass = typeof( R ),
		LabelResource = "ActivityLabelS3SetBucketVersioning",
		TitleResource = "ActivityTitleS3SetBucketVersioning",
		CategoryResource = "S3CategoryBucket",
		KeywordsResource = "KeywordsS3SetBucketVersioning",
		HelpId = 100516 )]
    [Activity(
		Id = "set_bucket_versioning",
		BinderType = typeof( SetBucketVersioningBinder ),
		BelongsTo = typeof( S3Action ) )]
    public class SetBucketVersioningActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            SetBucketVersioningBinder binder = (SetBucketVersioningBinder)args.Binder;

            // Versions appears in the text by its enum name.
            args.Builder.AppendFormat(R.ActivitySDS3SetBucketVersioning, binder.Versions.ToString(), binder.BucketName);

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
            SetBucketVersioningBinder binder = (SetBucketVersioningBinder)args.Binder;
            S3Steps.Run(() =>
            {
                S3Client client = S3Steps.GetClient(binder, args.Context, binder.ItemAttribute);
                // Turning MFA delete on or off needs the MFA codes; otherwise they are optional.
                bool mfaDelete = binder.MFC != MFCOptions.DoesntMatter;
                // Example: MFC DoesntMatter sends MFACode as it stands and null for the MFA delete
                // parameter; any other MFC value reads RMFACode and sends MFC.GetParameter().
                client.SetBucketVersioning(binder.RBucketName, binder.Versions.GetParameter(), mfaDelete ? binder.RMFACode : binder.MFACode,
                    mfaDelete ? binder.MFC.GetParameter() : null);
            });
        }
    }
}
