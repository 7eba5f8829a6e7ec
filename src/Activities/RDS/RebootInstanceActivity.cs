/*
 * Reboots an RDS DB instance. DescribeStep summarizes the instance, the optional dataset and the
 * credential source. Inside RDSSteps.Run, Execute gets a client through RDSSteps.GetClient and
 * calls RebootDBInstance with the identifier from RInstanceIdentifier. It passes the result to
 * RDSSteps.SetDataset.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.RDS;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols.RDS;

namespace BelveNex.Plugins.Amazon.Activities.RDS
{
    [Activity(Id = "reboot_instance", BinderType = typeof(RebootInstanceBinder), BelongsTo = typeof(RDSAction))]
    [ActivityMetadata(ResourceClass = typeof(Resources.Plugins.Amazon.R), LabelResource = "ActivityLabelRDSRebootInstance",
                      TitleResource = "ActivityTitleRDSRebootInstance", CategoryResource = "RDSCategoryInstance", KeywordsResource = "KeywordsRDSRebootInstance",
                      HelpId = 100414)]
    public class RebootInstanceActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = (RebootInstanceBinder)args.Binder;
            args.Builder.AppendFormat(Resources.Plugins.Amazon.R.ActivitySDEC2RebootInstance,binder.InstanceIdentifier);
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
            RebootInstanceBinder binder = (RebootInstanceBinder)args.Binder;
            RDSSteps.Run(() =>
            {
                RDSClient client = RDSSteps.GetClient(binder, args.Context);
                // The reboot request is sent before SetDataset runs, so it happens even when no
                // dataset name is set.
                RDSSteps.SetDataset(args.Context, binder.Dataset, client.RebootDBInstance(binder.RInstanceIdentifier));
            });
        }
    }
}
