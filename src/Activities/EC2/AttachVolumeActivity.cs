/*
 * Adds the EC2 step that attaches a volume to an instance at a given device. DescribeStep appends
 * a line for the volume and instance, a second for the device, then one for the session or access
 * key. Execute fetches a client through EC2Steps and issues the attach inside EC2Steps.Run.
 */
using BelveNex.Plugins;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Binders.EC2;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols.EC2;

namespace BelveNex.Plugins.Amazon.Activities.EC2
{
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelEC2AttachVolume", TitleResource = "ActivityTitleEC2AttachVolume", CategoryResource = "EC2CategoryVolume", KeywordsResource = "KeywordsEC2AttachVolume", HelpId = 100303)]
    [Activity(Id = "attach_volume", BinderType = typeof(AttachVolumeBinder), BelongsTo = typeof(EC2Action))]
    public class AttachVolumeActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            AttachVolumeBinder binder = (AttachVolumeBinder)args.Binder;

            args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDEC2AttachVolume, binder.VolumeID, binder.InstanceID);
            // The device line is always written here, whereas the detach step adds it only when a
            // device is set.
            args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDEC2Device, binder.Device);

            if (binder.Mode == Provider.Session_Based) args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDSession, binder.SessionName);
            else args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDAccessKey, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            AttachVolumeBinder binder = (AttachVolumeBinder)args.Binder;
            EC2Steps.Run(() =>
            {
                EC2Client client = EC2Steps.GetClient(binder, args.Context);
                // All three arguments come from the R-prefixed binder properties, in volume,
                // instance, device order. Nothing is written back to the context.
                client.AttachVolume(binder.RVolumeID, binder.RInstanceID, binder.RDevice);
            });
        }
    }
}
