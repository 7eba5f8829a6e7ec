/*
 * Describes and runs a step that creates a volume of a given size, optionally from a snapshot, and
 * can keep the result in a named dataset. DescribeStep adds zone, snapshot and dataset text only
 * for non-empty values. Execute passes zone, size and snapshot id to CreateVolume and stores the
 * returned EC2VolumeConstruct only when Dataset is set.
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
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelEC2CreateVolume",
        TitleResource = "ActivityTitleEC2CreateVolume", CategoryResource = "EC2CategoryVolume",
        KeywordsResource = "KeywordsEC2CreateVolume", HelpId = 100310)]
    [Activity(Id = "create_volume", BinderType = typeof(CreateVolumeBinder), BelongsTo = typeof(EC2Action))]
    public class CreateVolumeActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = (CreateVolumeBinder)args.Binder;
            args.Builder.AppendFormat(R.ActivitySDEC2CreateVolume, binder.VolumeSize);
            // DescribeStep treats AvailabilityZone as optional, while Execute reads its R-prefixed
            // form.
            if (!String.IsNullOrEmpty(binder.AvailabilityZone)) args.Builder.AppendFormat(R.ActivitySDEC2AvailabilityZone, binder.AvailabilityZone);
            if (!String.IsNullOrEmpty(binder.SnapShotID)) args.Builder.AppendFormat(R.ActivitySDEC2SanpShotID, binder.SnapShotID);
            if (!String.IsNullOrEmpty(binder.Dataset)) args.Builder.AppendFormat(R.ActivitySDEC2StoreEC2InstanceIntoDataset, binder.Dataset);
            if (binder.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            CreateVolumeBinder binder = (CreateVolumeBinder)args.Binder;
            EC2Steps.Run(() =>
            {
                EC2Client client = EC2Steps.GetClient(binder, args.Context);
                // SnapShotID is passed with no R-prefixed form, so an empty value reaches
                // CreateVolume as it stands.
                EC2VolumeConstruct volume = client.CreateVolume(binder.RAvailabilityZone, binder.RVolumeSize, binder.SnapShotID);
                if (!string.IsNullOrEmpty(binder.Dataset))
                    args.Context.SetDataset(binder.Dataset, Steps.ToDataSet(new[] { volume }));
            });
        }

    }
}
