/*
 * Adds the EC2 step that detaches a volume, optionally naming the instance, the device and a
 * forced detach. DescribeStep appends only the parts that are set. Execute gets a client through
 * EC2Steps and issues one detach call inside EC2Steps.Run.
 */
using BelveNex.Plugins;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Binders.EC2;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols.EC2;

namespace BelveNex.Plugins.Amazon.Activities.EC2
{
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelEC2DetachVolume", TitleResource = "ActivityTitleEC2DetachVolume", CategoryResource = "EC2CategoryVolume", KeywordsResource = "KeywordsEC2DetachVolume", HelpId = 100315)]
    [Activity(Id = "detach_volume", BinderType = typeof(DetachVolumeBinder), BelongsTo = typeof(EC2Action))]
    public class DetachVolumeActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            DetachVolumeBinder binder = (DetachVolumeBinder)args.Binder;

            args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDEC2DetachVolume, binder.VolumeID);

            // The instance and device lines appear only when their values are non-empty. With only
            // a volume set, the summary is the volume line followed by the credentials line.
            if (!string.IsNullOrEmpty(binder.InstanceID))
                args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDRDSInstanceIdentifier, binder.InstanceID);
            if (!string.IsNullOrEmpty(binder.Device))
                args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDEC2Device, binder.Device);
            // A true force flag adds a line that takes no format arguments.
            if (binder.IsForce)
                args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDEC2ForceInstanceStop);

            if (binder.Mode == Provider.Session_Based) args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDSession, binder.SessionName);
            else args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDAccessKey, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            DetachVolumeBinder binder = (DetachVolumeBinder)args.Binder;
            EC2Steps.Run(() =>
            {
                EC2Client client = EC2Steps.GetClient(binder, args.Context);
                // Only the volume ID is read through its R-prefixed property. The instance ID and
                // device are passed as stored, possibly empty, together with the force flag.
                client.DetachVolume(binder.RVolumeID, binder.InstanceID, binder.Device, binder.IsForce);
            });
        }
    }
}
