/*
 * Deletes an RDS DB instance, optionally with a final snapshot. DescribeStep lists the instance,
 * the final snapshot identifier if one is given, a note when the final snapshot is skipped, the
 * dataset and the credential source. Execute passes the instance identifier, the skip flag and the
 * final snapshot name to DeleteDBInstance. It stores the result through RDSSteps.SetDataset.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.RDS;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols.RDS;

namespace BelveNex.Plugins.Amazon.Activities.RDS
{
    [Activity(Id = "delete_instance", BinderType = typeof(DeleteInstanceBinder), BelongsTo = typeof(RDSAction))]
    [ActivityMetadata(ResourceClass = typeof(Resources.Plugins.Amazon.R), LabelResource = "ActivityLabelRDSDeleteInstance",
                      TitleResource = "ActivityTitleRDSDeleteInstance", CategoryResource = "RDSCategoryInstance", KeywordsResource = "KeywordsRDSDeleteInstance",
                      HelpId = 100406)]
    public class DeleteInstanceActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = (DeleteInstanceBinder)args.Binder;

            args.Builder.AppendFormat(Resources.Plugins.Amazon.R.ActivitySDRDSDeleteInstance, binder.InstanceIdentifier);
            // The final snapshot name and the skip flag are checked independently, so the summary
            // can show both at once. DescribeStep does not reconcile them.
            if (!string.IsNullOrEmpty(binder.FinalSnapshot))
            {
                args.Builder.AppendFormat(Resources.Plugins.Amazon.R.ActivitySDRDSFinalSnapShotID, binder.FinalSnapshot);
            }

            if (binder.IsSkipFinalSnapshot)
            {
                args.Builder.AppendFormat(Resources.Plugins.Amazon.R.ActivitySDRDSSkipFinalSnapShot);
            }

            if (!string.IsNullOrEmpty(binder.Dataset))
            {
                args.Builder.AppendFormat(Resources.Plugins.Amazon.R.ActivitySDRDSStoreRDSDatabaseInfoIntoDataset, binder.Dataset);
            }

            if (binder.Mode == Provider.Session_Based) args.Builder.AppendFormat(Resources.Plugins.Amazon.R.ActivitySDSession, binder.SessionName);
            else args.Builder.AppendFormat(Resources.Plugins.Amazon.R.ActivitySDAccessKey, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            DeleteInstanceBinder binder = (DeleteInstanceBinder)args.Binder;
            RDSSteps.Run(() =>
            {
                RDSClient client = RDSSteps.GetClient(binder, args.Context);
                // FinalSnapshot is passed as entered, possibly empty, next to IsSkipFinalSnapshot.
                // How the two combine is left to DeleteDBInstance.
                RDSSteps.SetDataset(args.Context, binder.Dataset, client.DeleteDBInstance(binder.RInstanceIdentifier, binder.IsSkipFinalSnapshot, binder.FinalSnapshot));
            });
        }
    }
}
