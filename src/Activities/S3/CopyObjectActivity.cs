/*
 * Copies S3 objects from one bucket to another and describes that step in text. DescribeStep
 * appends formatted text to args.Builder from the binder's settings, and mentions the optional
 * settings only when they differ from their defaults. Execute works out the list of source keys
 * and sends one CopyObject request per key. Each request uses the same version, metadata
 * directive, ACL and timeout, and the returned items are collected. When a dataset name is set,
 * those items are written to it after all copies are done.
 */
using System.Collections.Generic;
using System.Linq;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.S3;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Constructs.S3;
using BelveNex.Plugins.Amazon.Protocols;
using BelveNex.Plugins.Amazon.Protocols.S3;

namespace BelveNex.Plugins.Amazon.Activities.S3
{
    [ActivityMetadata(
		ResourceClass = typeof( R ),
		LabelResource = "ActivityLabelS3CopyObject",
		TitleResource = "ActivityTitleS3CopyObject",
		CategoryResource = "S3CategoryObject",
		KeywordsResource = "KeywordsS3CopyObject",
		HelpId = 100501 )]
    [Activity(
		Id = "copy_object",
		BinderType = typeof( CopyObjectBinder ),
		BelongsTo = typeof( S3Action ) )]
    public class CopyObjectActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            CopyObjectBinder binder = (CopyObjectBinder)args.Binder;

            args.Builder.AppendFormat(R.ActivitySDS3CopyObject, binder.KeyName, binder.BucketName, binder.DestinationBucket);

            if (!string.IsNullOrEmpty(binder.DestinationKey))
            {
                args.Builder.AppendFormat(R.ActivitySDS3DestinationKey, binder.DestinationKey);
            }

            if (!string.IsNullOrEmpty(binder.SourceVersionID))
            {
                args.Builder.AppendFormat(R.ActivitySDS3SourceVersionID, binder.SourceVersionID);
            }

            // Any directive other than Copy adds the overwrite sentence; Copy adds nothing.
            if (binder.MetaDataOptions != MetaDataDirective.Copy)
            {
                args.Builder.AppendFormat(R.ActivitySDS3OverwriteExistingObject);
            }

            // Private is the one ACL left unmentioned; any other value is printed by its enum
            // name.
            if (binder.ACLOptions != CannedACL.Private)
            {
                args.Builder.AppendFormat(R.ActivitySDS3SetObjectAccessControlList, binder.ACLOptions.ToString());
            }

            args.Builder.AppendFormat(R.ActivitySDS3Timeout, binder.Timeout.ToString());

            // Session_Based names the session; every other mode names the access key instead.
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
            CopyObjectBinder binder = (CopyObjectBinder)args.Binder;
            S3Steps.Run(() =>
            {
                S3Client client = S3Steps.GetClient(binder, args.Context, binder.ItemAttribute, binder.MetaDataAttribute);
                // KEYNAME is a mask, as in get_object, unless SOURCEVERSION names one version of one
                // key; each key is copied under its own name, or under DESTKEY when it is the only one.
                List<string> keys = string.IsNullOrEmpty(binder.SourceVersionID)
                    ? S3Steps.Keys(client, binder.RBucketName, binder.RKeyName, binder.MatchCase, binder.ExcludeMask, binder.ExcludeRegularExpression,
                        binder.HasIfNewerThan, binder.IfNewerThan, binder.HasIfOlderThan, binder.IfOlderThan)
                    : new List<string> { binder.RKeyName };
                // Example: a mask matching a.txt and b.txt, with DESTKEY c.txt, copies to a.txt
                // and b.txt, because DESTKEY is used only when the list holds one key, whether
                // that key came from a mask or from a version. An empty key list sends no request.
                // ToList runs the copies at once, in key order, so a failing copy throws out of
                // the lambda before any dataset is set.
                List<S3ObjectItemConstruct> items = keys.Select(key => client.CopyObject(new S3CopyObjectRequestConstruct
                {
                    SourceBucket = binder.RBucketName,
                    SourceKey = key,
                    SourceVersionId = binder.SourceVersionID,
                    DestinationBucket = binder.RDestinationBucket,
                    DestinationKey = keys.Count == 1 && !string.IsNullOrEmpty(binder.DestinationKey) ? binder.DestinationKey : key,
                    Directive = binder.MetaDataOptions.ToString(),
                    CannedACL = binder.ACLOptions.ToString(),
                    // TIMEOUT is in seconds, the request's in milliseconds.
                    Timeout = binder.RTimeout * 1000
                })).ToList();
                // The dataset gets S3Steps.ObjectColumns as its columns; with no dataset name set,
                // the copied items are not kept.
                if (!string.IsNullOrEmpty(binder.Dataset))
                    args.Context.SetDataset(binder.Dataset, Steps.ToDataSet(items, S3Steps.ObjectColumns));
            });
        }
    }
}
