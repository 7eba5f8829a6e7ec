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
    /// <summary>
    /// Designer entry for listing snapshots, with three optional filters.
    /// </summary>
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelEC2ListSnapShots",
        TitleResource = "ActivityTitleEC2ListSnapShots", CategoryResource = "EC2CategorySnapShot",
        KeywordsResource = "KeywordsEC2ListSnapShots", HelpId = 100324)]
    [Activity(Id = "list_snapshots", BinderType = typeof(ListSnapShotsBinder), BelongsTo = typeof(EC2Action))]
    public class ListSnapShotsActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            var Binder = (ListSnapShotsBinder)args.Binder;
            string dataset = Binder.Dataset;
            // The dataset that receives the list always opens the text.
            args.Builder.AppendFormat(R.ActivitySDEC2ListSnapShots, dataset);

            // Each filter is appended only when non-empty, in ID, owner, restorable-by order, so
            // unset filters are left out.
            if (!String.IsNullOrEmpty(Binder.SnapShotID))
            {
                args.Builder.AppendFormat(R.ActivitySDEC2SanpShotID, Binder.SnapShotID);
            }
            if (!String.IsNullOrEmpty(Binder.Owner))
            {
                args.Builder.AppendFormat(R.ActivitySDEC2SnapShotOwner, Binder.Owner);
            }
            if (!String.IsNullOrEmpty(Binder.RestorableBy))
            {
                args.Builder.AppendFormat(R.ActivitySDEC2RestoreableBy, Binder.RestorableBy);
            }
            // The credential text follows the filters and always comes last.
            if (Binder.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, Binder.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, Binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            ListSnapShotsBinder binder = (ListSnapShotsBinder)args.Binder;
            EC2Steps.Run(() =>
            {
                EC2Client client = EC2Steps.GetClient(binder, args.Context);
                args.Context.SetDataset(binder.RDataset, Steps.ToDataSet(client.ListSnapshots(binder.SnapShotID, binder.ROwner, binder.RestorableBy)));
            });
        }

    }
}
