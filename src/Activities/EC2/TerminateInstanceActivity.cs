/*
 * Registers the EC2 step that terminates an instance. The description names the instance, adds the
 * dataset clause only for a named dataset, and ends with the session or access key. Execute
 * terminates the instance through a client and may keep the reported state changes.
 */
using System;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders;
using BelveNex.Plugins.Amazon.Binders.EC2;
using BelveNex.Resources.Plugins.Amazon;
using System.Collections.Generic;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols;
using BelveNex.Plugins.Amazon.Protocols.EC2;
using BelveNex.Plugins.Amazon.Constructs.EC2;

namespace BelveNex.Plugins.Amazon.Activities.EC2
{
    /// <summary>
    /// This activity terminates an instance on Amazon EC2 service
    /// </summary>
    [ActivityMetadata(ResourceClass = typeof(R),
        LabelResource = LocalizableKeys.ActivityLabelEC2TerminateInstance,
        TitleResource = LocalizableKeys.ActivityTitleEC2TerminateInstance,
        CategoryResource = LocalizableKeys.EC2CategoryInstance,
        KeywordsResource = LocalizableKeys.KeywordsEC2TerminateInstance,
        HelpId = 100331
    )]
    [Activity(Id = "terminate_instance",
        BinderType = typeof(TerminateInstanceBinder),
        BelongsTo = typeof(EC2Action))]
    public class TerminateInstanceActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
  
            TerminateInstanceBinder binder = (TerminateInstanceBinder)args.Binder;

            args.Builder.AppendFormat(R.ActivitySDEC2TerminateInstance, binder.InstanceID);

            // This is the same non-empty test as in Execute, so the sentence mentions the dataset
            // exactly when results are stored.
            if (!String.IsNullOrEmpty(binder.Dataset))
            {
                args.Builder.AppendFormat(R.ActivitySDEC2StoreEC2InstanceIntoDataset, binder.Dataset);
            }

            // Session-based mode shows the session name; any other mode shows the access key.
            if (binder.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            TerminateInstanceBinder binder = (TerminateInstanceBinder)args.Binder;
            EC2Steps.Run(() =>
            {
                EC2Client client = EC2Steps.GetClient(binder, args.Context);
                // The instance ID comes from RInstanceID, whereas the description shows the plain
                // InstanceID.
                List<EC2InstanceStateChangeConstruct> changes = client.TerminateInstance(binder.RInstanceID);
                // An empty dataset name only skips storing; the termination has already been
                // requested by this point.
                if (!string.IsNullOrEmpty(binder.Dataset))
                    args.Context.SetDataset(binder.Dataset, Steps.ToDataSet(changes));
            });
        }
    }
}
