/*
 * Registers the RDS step that deletes a database snapshot by identifier. The description names the
 * snapshot, adds a dataset clause only when a dataset is named, and ends with the session or
 * access key. Execute deletes the snapshot and passes the call's result to RDSSteps.SetDataset.
 */
using System;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.RDS;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols.RDS;
using BelveNex.Resources.Plugins.Amazon;

namespace BelveNex.Plugins.Amazon.Activities.RDS
{
    [ActivityMetadata(ResourceClass = typeof(R),
        LabelResource = LocalizableKeys.ActivityLabelRDSDeleteSnapShot,
        TitleResource = LocalizableKeys.ActivityTitleRDSDeleteSnapShot,
        CategoryResource = LocalizableKeys.RDSCategorySnapShot,
        KeywordsResource = LocalizableKeys.KeywordsRDSDeleteSnapShot,
        HelpId = 100408
    )]
    [Activity(Id = "delete_snapshot",
        BinderType = typeof(DeleteSnapShotBinder),
        BelongsTo = typeof(RDSAction))]
    public class DeleteSnapShotActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            DeleteSnapShotBinder binder = (DeleteSnapShotBinder)args.Binder;

            // The sentence shows the plain SnapshotIdentifier value.
            args.Builder.AppendFormat(R.ActivitySDRDSDeleteSnapShot, binder.SnapshotIdentifier);

            // Only a non-empty dataset name is mentioned, but Execute passes the name to
            // SetDataset either way.
            if (!String.IsNullOrEmpty(binder.Dataset))
            {
                args.Builder.AppendFormat(R.ActivitySDRDSStoreRDSDatabaseInfoIntoDataset, binder.Dataset);
            }

            if (binder.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            DeleteSnapShotBinder binder = (DeleteSnapShotBinder)args.Binder;
            RDSSteps.Run(() =>
            {
                RDSClient client = RDSSteps.GetClient(binder, args.Context);
                // The identifier comes from RSnapshotIdentifier, and the deletion result is handed
                // straight on with the plain Dataset name.
                RDSSteps.SetDataset(args.Context, binder.Dataset, client.DeleteDBSnapshot(binder.RSnapshotIdentifier));
            });
        }
    }
}
