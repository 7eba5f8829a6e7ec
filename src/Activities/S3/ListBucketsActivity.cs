/*
 * Registers a "list_buckets" step that stores the buckets returned by the client as a dataset.
 * DescribeStep names the target dataset and the credential source chosen by Mode. Execute runs
 * inside S3Steps.Run: it fetches the bucket list with a client for the binder and context and
 * writes it to the context under RDataset.
 */
using System.Collections.Generic;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Constructs.S3;
using BelveNex.Plugins.Amazon.Protocols;
using BelveNex.Plugins.Amazon.Protocols.S3;

namespace BelveNex.Plugins.Amazon.Activities.S3
{
    [Activity(Id = "list_buckets", BinderType = typeof(Binders.S3.ListBucketsBinder), BelongsTo = typeof(S3Action))]
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelS3ListBuckets", TitleResource = "ActivityTitleS3ListBuckets", CategoryResource = "S3CategoryBucket", KeywordsResource = "KeywordsS3ListBuckets", HelpId = 100512)]
    public class ListBucketsActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            Binders.S3.ListBucketsBinder binder = (Binders.S3.ListBucketsBinder)args.Binder;
            args.Builder.AppendFormat(R.ActivitySDS3ListBuckets, binder.Dataset);

            //Add In Session details
            if (binder.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);

        } // end method DescribeStep

        public override void Execute(ExecuteStepArgs args)
        {
            Binders.S3.ListBucketsBinder binder = (Binders.S3.ListBucketsBinder)args.Binder;
            S3Steps.Run(() =>
            {
                List<BucketConstruct> buckets = S3Steps.GetClient(binder, args.Context, binder.ItemAttribute).GetBuckets();
                // The dataset is built from the BucketConstruct list using the names BucketName
                // and CreationDate. SetDataset stores it under RDataset, while the summary shows
                // Dataset.
                args.Context.SetDataset(binder.RDataset, Steps.ToDataSet(buckets, "BucketName", "CreationDate"));
            });
        }
    } // end class ListBucketsActivity
} // end namespace BelveNex.Plugins.Amazon.Activities.S3
