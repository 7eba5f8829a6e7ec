/*
 * Creates a presigned URL for an S3 object and stores it in a variable. DescribeStep adds the
 * expiry expression, HTTPS and the HTTP verb only when they differ from empty, HTTP and Get.
 * Execute passes the bucket, key, protocol, verb and expression to GetPreSignedUrl and writes the
 * URL it returns.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.S3;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Protocols.S3;

namespace BelveNex.Plugins.Amazon.Activities.S3
{
    [ActivityMetadata(
		ResourceClass = typeof( R ),
		LabelResource = "ActivityLabelS3GetPresignedUrl",
		TitleResource = "ActivityTitleS3GetPresignedUrl",
		CategoryResource = "S3CategoryObject",
		KeywordsResource = "KeywordsS3GetPresignedUrl",
		HelpId = 100511 )]
    [Activity(
		Id = "get_presigned_url",
		BinderType = typeof( GetPresignedURLBinder ),
		BelongsTo = typeof( S3Action ) )]
    public class GetPresignedUrlActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            GetPresignedURLBinder binder = (GetPresignedURLBinder)args.Binder;

            args.Builder.AppendFormat(R.ActivitySDS3GetPresignedUrl, binder.KeyName, binder.BucketName, binder.ResultVariable);

            if (!string.IsNullOrEmpty(binder.Expression))
            {
                args.Builder.AppendFormat(R.ActivitySDS3URLWillExpireAfter, binder.Expression);
            }

            // Any protocol other than HTTP is described with the HTTPS sentence, whatever its
            // value.
            if (binder.ProtocolOptions != URLProtocol.HTTP)
            {
                args.Builder.AppendFormat(R.ActivitySDS3UseHTTPsForURL);
            }

            if (binder.HTTPOptions != HTTPVerbs.Get)
            {
                args.Builder.AppendFormat(R.ActivitySDS3HttpVerb, binder.HTTPOptions.ToString());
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
            GetPresignedURLBinder binder = (GetPresignedURLBinder)args.Binder;
            S3Steps.Run(() =>
            {
                // Protocol and verb are passed as their enum names from ToString; Expression goes
                // unchanged, so an empty expression reaches GetPreSignedUrl as it is.
                string url = S3Steps.GetClient(binder, args.Context, binder.ItemAttribute)
                    .GetPreSignedUrl(binder.RBucketName, binder.RKeyName, binder.ProtocolOptions.ToString(), binder.HTTPOptions.ToString(), binder.Expression);
                // The URL goes to RResultVariable; nothing else from the call is kept.
                args.Context.SetVariable(binder.RResultVariable, url);
            });
        }
    }
}
