/*
 * Describes and runs a step that lists running instances into a named dataset, optionally for one
 * instance id. Execute passes InstanceID as it stands to GetRunningInstances, converts the result
 * with Steps.ToDataSet and stores it under RDataset.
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

namespace BelveNex.Plugins.Amazon.Activities.EC2
{
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelEC2ListRunningInstances",
        TitleResource = "ActivityTitleEC2ListRunningInstances", CategoryResource = "EC2CategoryInstance",
        KeywordsResource = "KeywordsEC2ListRunningInstances", HelpId = 100322)]
    [Activity(Id = "list_runninginstances", BinderType = typeof(ListRunningInstancesBinder), BelongsTo = typeof(EC2Action))]
    public class ListRunningInstancesActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = (ListRunningInstancesBinder)args.Binder;
            args.Builder.AppendFormat(R.ActivitySDEC2ListRunningInstances, binder.Dataset);

            // The instance id text is added only when InstanceID is non-empty.
            if (!String.IsNullOrEmpty(binder.InstanceID))
            {
                args.Builder.AppendFormat(R.ActivitySDRDSInstanceIdentifier, binder.InstanceID);
            }
            // Session mode shows the session name; any other mode shows the access key.
            if (binder.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            ListRunningInstancesBinder binder = (ListRunningInstancesBinder)args.Binder;
            EC2Steps.Run(() =>
            {
                EC2Client client = EC2Steps.GetClient(binder, args.Context);
                // InstanceID goes in with no R-prefixed form, so whatever it holds, empty
                // included, reaches GetRunningInstances, while the dataset name uses RDataset.
                args.Context.SetDataset(binder.RDataset, Steps.ToDataSet(client.GetRunningInstances(binder.InstanceID)));
            });
        }
    }
}
