/*
 * Lists the object versions of an S3 bucket into a dataset. DescribeStep adds the prefix, marker
 * and maximum key count only when each is set. Execute builds one list request carrying both a key
 * marker and a version-id marker. It writes the returned items with the list columns plus three
 * version columns, and can keep the two next markers in separate variables.
 */
using System.Collections.Generic;
using System.Linq;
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
		LabelResource = "ActivityLabelS3ListVersions",
		TitleResource = "ActivityTitleS3ListVersions",
		CategoryResource = "S3CategoryObject",
		KeywordsResource = "KeywordsS3ListVersions",
		HelpId = 100517 )]
    [Activity(
		Id = "list_versions",
		BinderType = typeof( ListVersionsBinder ),
		BelongsTo = typeof( S3Action ) )]
    public class ListVersionsActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            ListVersionsBinder binder = (ListVersionsBinder)args.Binder;

            args.Builder.AppendFormat(R.ActivitySDS3ListVersions, binder.BucketName, binder.Dataset);

            if (!string.IsNullOrEmpty(binder.Prefix))
            {
                args.Builder.AppendFormat(R.ActivitySDS3Prefix, binder.Prefix);
            }

            if (!string.IsNullOrEmpty(binder.Marker))
            {
                args.Builder.AppendFormat(R.ActivitySDS3Marker, binder.Marker);
            }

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
            ListVersionsBinder binder = (ListVersionsBinder)args.Binder;
            S3Steps.Run(() =>
            {
                string nextKeyMarker, nextVersionIdMarker;
                // VersionID becomes VersionIdMarker, alongside Marker as KeyMarker; both go
                // unchanged, empty or not. MaxKeys follows list_objects: an empty MaxKey sends 0
                // without reading RMaxKey.
                List<S3ObjectItemConstruct> items = S3Steps.GetClient(binder, args.Context, binder.ItemAttribute).ListVersions(new S3ListRequestConstruct
                {
                    BucketName = binder.RBucketName,
                    Prefix = binder.Prefix,
                    KeyMarker = binder.Marker,
                    VersionIdMarker = binder.VersionID,
                    Delimiter = binder.Delimiter,
                    MaxKeys = string.IsNullOrEmpty(binder.MaxKey) ? 0 : binder.RMaxKey
                }, out nextKeyMarker, out nextVersionIdMarker);
                // The columns are S3Steps.ListColumns followed by VersionId, IsLatest and
                // IsDeleteMarker, in that order. Concat and ToArray build a new array and leave
                // ListColumns as it was.
                args.Context.SetDataset(binder.RDataset, Steps.ToDataSet(items, S3Steps.ListColumns.Concat(new[] { "VersionId", "IsLatest", "IsDeleteMarker" }).ToArray()));
                // Each next marker is stored only when its own variable is named; either one can
                // be set without the other.
                if (!string.IsNullOrEmpty(binder.ResultVariableNextMarker))
                    args.Context.SetVariable(binder.ResultVariableNextMarker, nextKeyMarker);
                if (!string.IsNullOrEmpty(binder.ResultVariableVersionID))
                    args.Context.SetVariable(binder.ResultVariableVersionID, nextVersionIdMarker);
            });
        }
    }
}
