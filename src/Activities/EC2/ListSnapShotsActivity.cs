/*
 * Describes and runs a step that lists snapshots into a named dataset, with optional snapshot id,
 * owner and restorable-by filters. DescribeStep adds text for each filter only when it is
 * non-empty. Execute passes the three values to ListSnapshots, converts the result with
 * Steps.ToDataSet and stores it under RDataset.
 */
using System;
using BelveNex.Plugins;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Binders.EC2;
using BelveNex.Plugins.Amazon.Actions;
using Amazon.Runtime;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols;
using BelveNex.Plugins.Amazon.Protocols.EC2;

namespace BelveNex.Plugins.Amazon.Activities.EC2
{
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelEC2ListSnapShots",
        TitleResource = "ActivityTitleEC2ListSnapShots", CategoryResource = "EC2CategorySnapShot",
        KeywordsResource = "KeywordsEC2ListSnapShots", HelpId = 100324)]
    [Activity(Id = "list_snapshots", BinderType = typeof(ListSnapShotsBinder), BelongsTo = typeof(EC2Action))]
    public class ListSnapShotsActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = (ListSnapShotsBinder)args.Binder;
            args.Builder.AppendFormat(R.ActivitySDEC2ListSnapShots, binder.Dataset);

            // Each filter text is checked on its own, so any mix of the three can appear, in this
            // order.
            if (!String.IsNullOrEmpty(binder.SnapShotID))
            {
                args.Builder.AppendFormat(R.ActivitySDEC2SanpShotID, binder.SnapShotID);
            }
            if (!String.IsNullOrEmpty(binder.Owner))
            {
                args.Builder.AppendFormat(R.ActivitySDEC2SnapShotOwner, binder.Owner);
            }
            if (!String.IsNullOrEmpty(binder.RestorableBy))
            {
                args.Builder.AppendFormat(R.ActivitySDEC2RestoreableBy, binder.RestorableBy);
            }
            // Session mode shows the session name; any other mode shows the access key.
            if (binder.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            ListSnapShotsBinder binder = (ListSnapShotsBinder)args.Binder;
            EC2Steps.Run(() =>
            {
                EC2Client client = EC2Steps.GetClient(binder, args.Context);
                // Owner is sent as ROwner, while SnapShotID and RestorableBy are sent with no
                // R-prefixed form.
                args.Context.SetDataset(binder.RDataset, Steps.ToDataSet(client.ListSnapshots(binder.SnapShotID, binder.ROwner, binder.RestorableBy)));
            });
        }

    }
}
