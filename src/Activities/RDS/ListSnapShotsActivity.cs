/*
 * Registers the RDS step that lists database snapshots into a dataset. The description names the
 * dataset and adds marker and maximum-record clauses only when they are set. Execute resolves the
 * optional record count, queries the client with the snapshot identifier, instance identifier and
 * marker, and stores the list under the dataset name.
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
        LabelResource = LocalizableKeys.ActivityLabelRDSListSnapShots,
        TitleResource = LocalizableKeys.ActivityTitleRDSListSnapShots,
        CategoryResource = LocalizableKeys.RDSCategorySnapShot,
        KeywordsResource = LocalizableKeys.KeywordsRDSListSnapShots,
        HelpId = 100412
    )]
    [Activity(Id = "list_snapshots",
        BinderType = typeof(ListSnapShotBinder),
        BelongsTo = typeof(RDSAction))]
    public class ListSnapShotsActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            ListSnapShotBinder binder = (ListSnapShotBinder)args.Binder;

            args.Builder.AppendFormat(R.ActivitySDRDSListSnapShots, binder.Dataset);

            if (!String.IsNullOrEmpty(binder.Marker))
            {
                args.Builder.AppendFormat(R.ActivitySDRDSMarker, binder.Marker);
            }

            // Records is text, so an empty value leaves out the clause. The same text is what
            // Execute passes to RDSSteps.Optional.
            if (!String.IsNullOrEmpty(binder.Records))
            {
                args.Builder.AppendFormat(R.ActivitySDRDSMaxRecords, binder.Records);
            }

            if (binder.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            ListSnapShotBinder binder = (ListSnapShotBinder)args.Binder;
            RDSSteps.Run(() =>
            {
                RDSClient client = RDSSteps.GetClient(binder, args.Context);
                // The lambda defers reading RRecords until Optional calls it, and Optional is
                // given the raw Records text alongside.
                int records = RDSSteps.Optional(binder.Records, () => binder.RRecords);
                // The snapshot and instance identifiers are sent as filters, although the
                // description does not show them.
                RDSSteps.SetDataset(args.Context, binder.RDataset, client.ListDBSnapshots(binder.SnapshotIdentifier, binder.InstanceIdentifier, binder.Marker, records));
            });
        }
    }
}
