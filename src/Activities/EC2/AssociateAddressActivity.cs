/*
 * Adds the EC2 step that binds an elastic public address to an instance. DescribeStep writes a
 * summary naming the address, the instance and where the credentials come from. Execute opens a
 * client through EC2Steps and makes one call inside EC2Steps.Run, returning nothing to the
 * workflow.
 */
using BelveNex.Plugins;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Binders.EC2;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols.EC2;

namespace BelveNex.Plugins.Amazon.Activities.EC2
{
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelEC2AssociateAddress", TitleResource = "ActivityTitleEC2AssociateAddress", CategoryResource = "EC2CategoryAddress", KeywordsResource = "KeywordsEC2AssociateAddress", HelpId = 100302)]
    [Activity(Id = "associate_address", BinderType = typeof(AssociateAddressBinder), BelongsTo = typeof(EC2Action))]
    public class AssociateAddressActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            AssociateAddressBinder binder = (AssociateAddressBinder)args.Binder;

            args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDEC2AssociateAddress, binder.PublicIP, binder.InstanceID);

            // Only the session-based mode names a session, and any other mode falls through to the
            // access-key line.
            if (binder.Mode == Provider.Session_Based) args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDSession, binder.SessionName);
            else args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDAccessKey, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            AssociateAddressBinder binder = (AssociateAddressBinder)args.Binder;
            EC2Steps.Run(() =>
            {
                EC2Client client = EC2Steps.GetClient(binder, args.Context);
                // Execute reads the R-prefixed binder properties, while DescribeStep shows the
                // plain ones. No result is stored in the context.
                client.AssociateAddress(binder.RPublicIP, binder.RInstanceID);
            });
        }
    }
}
