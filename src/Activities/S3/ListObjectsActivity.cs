/*
 * Lists the objects of an S3 bucket into a dataset. DescribeStep adds the prefix, marker and
 * maximum key count only when each is set. Execute builds one list request and puts the returned
 * items into the dataset with S3Steps.ListColumns. It can also keep the next marker the client
 * returns.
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
		ResourceClass = typeof( R ),
		LabelResource = "ActivityLabelS3ListObjects",
		TitleResource = "ActivityTitleS3ListObjects",
		CategoryResource = "S3CategoryObject",
		KeywordsResource = "KeywordsS3ListObjects",
		HelpId = 100513 )]
    [Activity(
		Id = "list_objects",
		BinderType = typeof( ListObjectsBinder ),
		BelongsTo = typeof( S3Action ) )]
    public class ListObjectsActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            ListObjectsBinder binder = (ListObjectsBinder)args.Binder;

            args.Builder.AppendFormat(R.ActivitySDS3ListObjects, binder.BucketName, binder.Dataset);

            if (!string.IsNullOrEmpty(binder.Prefix))
            {
                args.Builder.AppendFormat(R.ActivitySDS3Prefix, binder.Prefix);
            }

            if (!string.IsNullOrEmpty(binder.Marker))
            {
                args.Builder.AppendFormat(R.ActivitySDS3Marker, binder.Marker);
            }

            // MaxKey is checked as text here; its value is shown as entered.
            if (!string.IsNullOrEmpty(binder.MaxKey))
            {
                args.Builder.AppendFormat(R.ActivitySDS3MaxKeys, binder.MaxKey);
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
            ListObjectsBinder binder = (ListObjectsBinder)args.Binder;
            S3Steps.Run(() =>
            {
                string nextMarker;
                // An empty MaxKey sends 0 without reading RMaxKey; any other text is read through
                // RMaxKey. Prefix, Marker and Delimiter go unchanged, empty or not, and Marker
                // becomes the request's KeyMarker.
                List<S3ObjectItemConstruct> items = S3Steps.GetClient(binder, args.Context, binder.ItemAttribute).ListObjects(new S3ListRequestConstruct
                {
                    BucketName = binder.RBucketName,
                    Prefix = binder.Prefix,
                    KeyMarker = binder.Marker,
                    Delimiter = binder.Delimiter,
                    MaxKeys = string.IsNullOrEmpty(binder.MaxKey) ? 0 : binder.RMaxKey
                }, out nextMarker);
                // The dataset is set first and the marker variable after it, so a failing list
                // call sets neither.
                args.Context.SetDataset(binder.RDataset, Steps.ToDataSet(items, S3Steps.ListColumns));
                // The next marker comes from the out parameter of ListObjects and is kept only
                // when a variable is named.
                if (!string.IsNullOrEmpty(binder.ResultVariable))
                    args.Context.SetVariable(binder.ResultVariable, nextMarker);
            });
        }
    }
}
