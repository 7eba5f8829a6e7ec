/*
 * Lists RDS DB instances into a dataset. DescribeStep always names the target dataset and adds the
 * instance filter, marker and record limit only when they are set. Execute resolves the record
 * limit through RDSSteps.Optional and calls ListDBInstances with the identifier, marker and limit.
 * It stores the result under the dataset name read through RDataset.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.RDS;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols.RDS;

namespace BelveNex.Plugins.Amazon.Activities.RDS
{
    [Activity(Id = "list_instances", BinderType = typeof(ListInstancesBinder), BelongsTo = typeof(RDSAction))]
    [ActivityMetadata(ResourceClass = typeof(Resources.Plugins.Amazon.R), LabelResource = "ActivityLabelRDSListInstances",
                      TitleResource = "ActivityTitleRDSListInstances", CategoryResource = "RDSCategoryInstance", KeywordsResource = "KeywordsRDSListInstances",
                      HelpId = 100410)]
    public class ListInstancesActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = (ListInstancesBinder)args.Binder;

            // The dataset appears unconditionally here, matching Execute, which always reads it
            // through RDataset rather than the plain Dataset property.
            args.Builder.AppendFormat(Resources.Plugins.Amazon.R.ActivitySDRDSListInstances, binder.Dataset);
            if (!string.IsNullOrEmpty(binder.InstanceIdentifier))
            {
                args.Builder.AppendFormat(Resources.Plugins.Amazon.R.ActivitySDRDSInstanceIdentifier, binder.InstanceIdentifier);
            }

            if (!string.IsNullOrEmpty(binder.Marker))
            {
                args.Builder.AppendFormat(Resources.Plugins.Amazon.R.ActivitySDRDSMarker, binder.Marker);
            }

            if (!string.IsNullOrEmpty(binder.Records))
            {
                args.Builder.AppendFormat(Resources.Plugins.Amazon.R.ActivitySDRDSMaxRecords, binder.Records);
            }
            if (binder.Mode == Provider.Session_Based) args.Builder.AppendFormat(Resources.Plugins.Amazon.R.ActivitySDSession, binder.SessionName);
            else args.Builder.AppendFormat(Resources.Plugins.Amazon.R.ActivitySDAccessKey, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            ListInstancesBinder binder = (ListInstancesBinder)args.Binder;
            RDSSteps.Run(() =>
            {
                RDSClient client = RDSSteps.GetClient(binder, args.Context);
                // Records is a string. The lambda defers reading RRecords until Optional calls it,
                // and Optional yields the int passed to ListDBInstances as the record limit.
                int records = RDSSteps.Optional(binder.Records, () => binder.RRecords);
                // InstanceIdentifier and Marker are passed as entered and may be empty, matching
                // the checks in DescribeStep.
                RDSSteps.SetDataset(args.Context, binder.RDataset, client.ListDBInstances(binder.InstanceIdentifier, binder.Marker, records));
            });
        }
    }
}
