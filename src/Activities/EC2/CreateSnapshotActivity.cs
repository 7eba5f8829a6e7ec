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
    /// <summary>
    /// Designer entry for taking a snapshot of a volume.
    /// </summary>
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelEC2CreateSnapshot",
        TitleResource = "ActivityTitleEC2CreateSnapshot", CategoryResource = "EC2CategorySnapShot",
        KeywordsResource = "KeywordsEC2CreateSnapshot", HelpId = 100309)]
    [Activity(Id = "create_snapshot", BinderType = typeof(CreateSnapShotBinder), BelongsTo = typeof(EC2Action))]
    public class CreateSnapshotActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            var Binder = (CreateSnapShotBinder)args.Binder;
            string volume = Binder.VolumeID;
            // The source volume always leads; description and dataset follow only when set.
            args.Builder.AppendFormat(R.ActivitySDEC2CreateSnapshot, volume);
            if (!String.IsNullOrEmpty(Binder.Description)) args.Builder.AppendFormat(R.ActivitySDEC2SnapShotDescription, Binder.Description);
            // The dataset wording is shared with the instance steps; only the resource key is
            // reused.
            if (!String.IsNullOrEmpty(Binder.Dataset)) args.Builder.AppendFormat(R.ActivitySDEC2StoreEC2InstanceIntoDataset, Binder.Dataset);
            // Credential text always closes the description.
            if (Binder.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, Binder.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, Binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            CreateSnapShotBinder binder = (CreateSnapShotBinder)args.Binder;
            EC2Steps.Run(() =>
            {
                EC2Client client = EC2Steps.GetClient(binder, args.Context);
                EC2SnapshotConstruct snapshot = client.CreateSnapshot(binder.RVolumeID, binder.Description);
                if (!string.IsNullOrEmpty(binder.Dataset))
                    args.Context.SetDataset(binder.Dataset, Steps.ToDataSet(new[] { snapshot }));
            });
        }

    }
}
