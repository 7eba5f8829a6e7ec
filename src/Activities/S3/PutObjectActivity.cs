using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.S3;
using BelveNex.Resources.Plugins.Amazon;

namespace BelveNex.Plugins.Amazon.Activities.S3
{
    /// <summary>
    /// Registers the put-object step under S3; DATA is the default attribute, so the step's main
    /// value binds to the data to upload.
    /// </summary>
    [ActivityMetadata(
		ResourceClass = typeof( R ),
		LabelResource = "ActivityLabelS3PutObject",
		TitleResource = "ActivityTitleS3PutObject",
		CategoryResource = "S3CategoryObject",
		KeywordsResource = "KeywordsS3PutObject",
		HelpId = 100514 )]
    [Activity(
		Id = "put_object",
		BinderType = typeof( PutObjectBinder ),
		BelongsTo = typeof( S3Action ),
		DefaultAttribute = "DATA" )]
    public class PutObjectActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            PutObjectBinder binder = (PutObjectBinder)args.Binder;

            // File mode and data mode are exclusive; exactly one of the two opening lines is
            // written.
            if (binder.IsFile)
            {
                args.Builder.AppendFormat(R.ActivitySDS3PutObject, binder.Files, binder.BucketName);
            }
            else
            {
                args.Builder.AppendFormat(R.ActivitySDS3PutData, binder.Data, binder.BucketName);
            }

            if (!string.IsNullOrEmpty(binder.KeyName))
            {
                args.Builder.AppendFormat(R.ActivitySDS3KeyName, binder.KeyName);
            }

            // Private is treated as the default and left out of the summary; any other canned ACL
            // is named.
            if (!(binder.ACLOptions == CannedACL.Private))
            {
                args.Builder.AppendFormat(R.ActivitySDS3SetObjectAccessControlList, binder.ACLOptions.ToString());
            }

            if (!string.IsNullOrEmpty(binder.MD5Digest))
            {
                args.Builder.AppendFormat(R.ActivitySDS3MD5Digest, binder.MD5Digest.ToString());
            }

            if (!string.IsNullOrEmpty(binder.ContentType))
            {
                args.Builder.AppendFormat(R.ActivitySDS3ContentType, binder.ContentType.ToString());
            }

            // Generating the digest is listed separately from a supplied MD5Digest, so both lines
            // can appear.
            if (binder.IsGenerateMD5)
            {
                args.Builder.AppendFormat(R.ActivitySDS3GenerateMD5Digest);
            }

            // Timeout is always written, even when it holds its default value.
            args.Builder.AppendFormat(R.ActivitySDS3Timeout, binder.Timeout.ToString());

            // Only the credential source in use is shown: the session name for session mode,
            // otherwise the access key.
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
