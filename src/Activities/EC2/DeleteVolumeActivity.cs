/*
 * Describes and runs a step that deletes a volume by id. DescribeStep names the volume, then the
 * session or access key. Execute gets a client inside EC2Steps.Run and passes the R-prefixed id to
 * DeleteVolume.
 */
using BelveNex.Plugins;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Binders.EC2;
using BelveNex.Plugins.Amazon.Actions;
using Amazon.Runtime;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols.EC2;

namespace BelveNex.Plugins.Amazon.Activities.EC2
{
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelEC2DeleteVolume",
        TitleResource = "ActivityTitleEC2DeleteVolume", CategoryResource = "EC2CategoryVolume",
        KeywordsResource = "KeywordsEC2DeleteVolume", HelpId = 100314)]
    [Activity(Id = "delete_volume", BinderType = typeof(DeleteVolumeBinder), BelongsTo = typeof(EC2Action))]
    public class DeleteVolumeActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = (DeleteVolumeBinder)args.Binder;
            args.Builder.AppendFormat(R.ActivitySDEC2DeleteVolume, binder.VolumeID);
            // Session mode shows the session name; any other mode shows the access key.
            if (binder.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            DeleteVolumeBinder binder = (DeleteVolumeBinder)args.Binder;
            EC2Steps.Run(() =>
            {
                EC2Client client = EC2Steps.GetClient(binder, args.Context);
                // Nothing is returned or stored; unlike the create steps, this one has no dataset
                // output.
                client.DeleteVolume(binder.RVolumeID);
            });
        }
    }
}
