/*
 * Registers the EC2 step that reboots one instance. The description names the instance and then
 * the session or access key. Execute obtains a client and sends the reboot request for the
 * instance ID inside EC2Steps.Run.
 */
using System;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders;
using BelveNex.Plugins.Amazon.Binders.EC2;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols.EC2;

namespace BelveNex.Plugins.Amazon.Activities.EC2
{
    /// <summary>
    /// This activity reboots an instance on Amazon EC2 service
    /// </summary>
    [ActivityMetadata(ResourceClass = typeof(R),
        LabelResource = LocalizableKeys.ActivityLabelEC2RebootInstance,
        TitleResource = LocalizableKeys.ActivityTitleEC2RebootInstance,
        CategoryResource = LocalizableKeys.EC2CategoryInstance,
        KeywordsResource = LocalizableKeys.KeywordsEC2RebootInstance,
        HelpId = 100326)]
    [Activity(Id = "reboot_instance",
        BinderType = typeof(RebootInstanceBinder),
        BelongsTo = typeof(EC2Action))]
    public class RebootInstanceActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
  
            RebootInstanceBinder binder = (RebootInstanceBinder)args.Binder;

 
            // The description uses the plain InstanceID, while Execute sends RInstanceID.
            args.Builder.AppendFormat(R.ActivitySDEC2RebootInstance, binder.InstanceID);

            // Session-based mode reports the session name; every other mode reports the access
            // key.
            if (binder.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            RebootInstanceBinder binder = (RebootInstanceBinder)args.Binder;
            EC2Steps.Run(() =>
            {
                EC2Client client = EC2Steps.GetClient(binder, args.Context);
                // Any result of the call is discarded. Unlike start, stop and terminate, this step
                // has no dataset option.
                client.RebootInstance(binder.RInstanceID);
            });
        }
    }
}
