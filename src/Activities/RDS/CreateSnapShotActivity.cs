/*
 * Creates a DB snapshot of an RDS instance. DescribeStep summarizes the snapshot and instance
 * identifiers, the optional dataset and the credential source. Execute gets a client, calls
 * CreateDBSnapshot with the snapshot identifier first and the instance identifier second, and
 * passes the result to RDSSteps.SetDataset.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.RDS;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols.RDS;

namespace BelveNex.Plugins.Amazon.Activities.RDS
{
    [Activity(Id = "create_snapshot", BinderType = typeof(CreateSnapShotBinder), BelongsTo = typeof(RDSAction))]
    [ActivityMetadata(ResourceClass = typeof(Resources.Plugins.Amazon.R), LabelResource = "ActivityLabelRDSCreateSnapShot",
                      TitleResource = "ActivityTitleRDSCreateSnapShot", CategoryResource = "RDSCategorySnapShot", KeywordsResource = "KeywordsRDSCreateSnapShot",
                      HelpId = 100405)]
    public class CreateSnapShotActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = (CreateSnapShotBinder)args.Binder;

            // The snapshot and instance identifiers fill the format's first two placeholders in
            // that order, so swapping them would mislabel the summary.
            args.Builder.AppendFormat(Resources.Plugins.Amazon.R.ActivitySDRDSCreateSnapShot, binder.SnapshotIdentifier, binder.InstanceIdentifier);
            if (!string.IsNullOrEmpty(binder.Dataset))
            {
                args.Builder.AppendFormat(Resources.Plugins.Amazon.R.ActivitySDRDSStoreRDSDatabaseInfoIntoDataset, binder.Dataset);
            }

            // Session mode shows the session name, and every other mode shows the access key.
            if (binder.Mode == Provider.Session_Based) args.Builder.AppendFormat(Resources.Plugins.Amazon.R.ActivitySDSession, binder.SessionName);
            else args.Builder.AppendFormat(Resources.Plugins.Amazon.R.ActivitySDAccessKey, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            CreateSnapShotBinder binder = (CreateSnapShotBinder)args.Binder;
            RDSSteps.Run(() =>
            {
                RDSClient client = RDSSteps.GetClient(binder, args.Context);
                // The snapshot call runs before SetDataset sees the dataset name, so the snapshot
                // is requested even when that name is empty.
                RDSSteps.SetDataset(args.Context, binder.Dataset, client.CreateDBSnapshot(binder.RSnapshotIdentifier, binder.RInstanceIdentifier));
            });
        }
    }
}
