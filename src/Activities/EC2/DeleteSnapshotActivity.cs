/*
 * Describes and runs a step that deletes a snapshot by id. DescribeStep names the snapshot, then
 * the session or access key. Execute gets a client inside EC2Steps.Run and passes the R-prefixed
 * id to DeleteSnapshot.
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
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelEC2DeleteSnapshot",
        TitleResource = "ActivityTitleEC2DeleteSnapshot", CategoryResource = "EC2CategorySnapShot",
        KeywordsResource = "KeywordsEC2DeleteSnapshot", HelpId = 100313)]
    [Activity(Id = "delete_snapshot", BinderType = typeof(DeleteSnapShotBinder), BelongsTo = typeof(EC2Action))]
    public class DeleteSnapshotActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = (DeleteSnapShotBinder)args.Binder;
            args.Builder.AppendFormat(R.ActivitySDEC2DeleteSnapshot, binder.SnapShotID);
            // Session mode shows the session name; any other mode shows the access key.
            if (binder.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            DeleteSnapShotBinder binder = (DeleteSnapShotBinder)args.Binder;
            EC2Steps.Run(() =>
            {
                EC2Client client = EC2Steps.GetClient(binder, args.Context);
                // DescribeStep shows the plain SnapShotID, while this call sends RSnapShotID;
                // nothing is returned or stored.
                client.DeleteSnapshot(binder.RSnapShotID);
            });
        }

    }
}
