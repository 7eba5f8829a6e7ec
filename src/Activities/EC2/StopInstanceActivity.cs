/*
 * Registers the EC2 step that stops an instance, optionally forced. The description names the
 * instance, adds a force clause when the flag is set and a dataset clause when a dataset is named,
 * then adds the session or access key. Execute stops the instance with the same force flag and can
 * store the resulting state changes.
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
    /// This activity stops an instance on Amazon EC2 service
    /// </summary>
    [ActivityMetadata(ResourceClass = typeof(R),
        LabelResource = LocalizableKeys.ActivityLabelEC2StopInstance,
        TitleResource = LocalizableKeys.ActivityTitleEC2StopInstance,
        CategoryResource = LocalizableKeys.EC2CategoryInstance,
        KeywordsResource = LocalizableKeys.KeywordsEC2StopInstance,
        HelpId = 100330
    )]
    [Activity(Id = "stop_instance",
        BinderType = typeof(StopInstanceBinder),
        BelongsTo = typeof(EC2Action))]
    public class StopInstanceActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
  
            StopInstanceBinder binder = (StopInstanceBinder)args.Binder;

            args.Builder.AppendFormat(R.ActivitySDEC2StopInstance, binder.InstanceID);

            // The force flag appears in the description and is passed unchanged to StopInstance,
            // so the two stay in step.
            if (binder.IsForce)
            {
                args.Builder.AppendFormat(R.ActivitySDEC2ForceInstanceStop);
            }

            if (!String.IsNullOrEmpty(binder.Dataset))
            {
                args.Builder.AppendFormat(R.ActivitySDEC2StoreEC2InstanceIntoDataset, binder.Dataset);
            }

            if (binder.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            StopInstanceBinder binder = (StopInstanceBinder)args.Binder;
            EC2Steps.Run(() =>
            {
                EC2Client client = EC2Steps.GetClient(binder, args.Context);
                // The force flag goes straight to the client together with RInstanceID. The result
                // is the list of state changes.
                List<EC2InstanceStateChangeConstruct> changes = client.StopInstance(binder.RInstanceID, binder.IsForce);
                // Storing is optional: without a dataset name the stop still runs and the changes
                // are dropped.
                if (!string.IsNullOrEmpty(binder.Dataset))
                    args.Context.SetDataset(binder.Dataset, Steps.ToDataSet(changes));
            });
        }
    }
}
