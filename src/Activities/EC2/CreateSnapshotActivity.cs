/*
 * Describes and runs a step that snapshots a volume and can keep the result in a named dataset.
 * Description and Dataset are both optional. DescribeStep mentions each one only when it is
 * non-empty, and Execute stores the returned EC2SnapshotConstruct only when a dataset name is
 * given.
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
using BelveNex.Plugins.Amazon.Constructs.EC2;

namespace BelveNex.Plugins.Amazon.Activities.EC2
{
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelEC2CreateSnapshot",
        TitleResource = "ActivityTitleEC2CreateSnapshot", CategoryResource = "EC2CategorySnapShot",
        KeywordsResource = "KeywordsEC2CreateSnapshot", HelpId = 100309)]
    [Activity(Id = "create_snapshot", BinderType = typeof(CreateSnapShotBinder), BelongsTo = typeof(EC2Action))]
    public class CreateSnapshotActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = (CreateSnapShotBinder)args.Binder;
            args.Builder.AppendFormat(R.ActivitySDEC2CreateSnapshot, binder.VolumeID);
            // The description text and the dataset text are each added only for a non-empty value.
            if (!String.IsNullOrEmpty(binder.Description)) args.Builder.AppendFormat(R.ActivitySDEC2SnapShotDescription, binder.Description);
            if (!String.IsNullOrEmpty(binder.Dataset)) args.Builder.AppendFormat(R.ActivitySDEC2StoreEC2InstanceIntoDataset, binder.Dataset);
            if (binder.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            CreateSnapShotBinder binder = (CreateSnapShotBinder)args.Binder;
            EC2Steps.Run(() =>
            {
                EC2Client client = EC2Steps.GetClient(binder, args.Context);
                // Description is passed with no R-prefixed form, so an empty or null description
                // reaches CreateSnapshot unchanged.
                EC2SnapshotConstruct snapshot = client.CreateSnapshot(binder.RVolumeID, binder.Description);
                if (!string.IsNullOrEmpty(binder.Dataset))
                    args.Context.SetDataset(binder.Dataset, Steps.ToDataSet(new[] { snapshot }));
            });
        }

    }
}
