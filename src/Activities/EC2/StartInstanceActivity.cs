/*
 * Registers the EC2 step that starts an instance by ID. The description names the instance, adds a
 * dataset clause only when a dataset is named, and ends with the session or access key. Execute
 * starts the instance through a client and can keep the reported state changes.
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
    /// This activity starts an instance on Amazon EC2 service
    /// </summary>
    [ActivityMetadata(ResourceClass = typeof(R),
        LabelResource = LocalizableKeys.ActivityLabelEC2StartInstance,
        TitleResource = LocalizableKeys.ActivityTitleEC2StartInstance,
        CategoryResource = LocalizableKeys.EC2CategoryInstance,
        KeywordsResource = LocalizableKeys.KeywordsEC2StartInstance,
        HelpId = 100329)]
    [Activity(Id = "start_instance",
        BinderType = typeof(StartInstanceBinder),
        BelongsTo = typeof(EC2Action))]
    public class StartInstanceActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {

            StartInstanceBinder binder = (StartInstanceBinder)args.Binder;

  
            args.Builder.AppendFormat(R.ActivitySDEC2StartInstance, binder.InstanceID);

            // The dataset clause mirrors the optional store in Execute, so both use the same
            // non-empty test.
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
            StartInstanceBinder binder = (StartInstanceBinder)args.Binder;
            EC2Steps.Run(() =>
            {
                EC2Client client = EC2Steps.GetClient(binder, args.Context);
                // The call yields a list of state-change records for the instance, and this list
                // is what may be stored.
                List<EC2InstanceStateChangeConstruct> changes = client.StartInstance(binder.RInstanceID);
                // With no dataset name the start still happens and the changes are dropped. With a
                // name, they go through Steps.ToDataSet into the context.
                if (!string.IsNullOrEmpty(binder.Dataset))
                    args.Context.SetDataset(binder.Dataset, Steps.ToDataSet(changes));
            });
        }
    }
}
