/*
 * Adds the EC2 step that allocates an elastic address and stores what the client returns in a
 * workflow variable. DescribeStep builds the step's text summary from the binder. Execute gets a
 * client through EC2Steps and makes the call inside EC2Steps.Run.
 */
using BelveNex.Plugins;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Binders.EC2;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols.EC2;

namespace BelveNex.Plugins.Amazon.Activities.EC2
{
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelEC2AllocateAddress", TitleResource = "ActivityTitleEC2AllocateAddress", CategoryResource = "EC2CategoryAddress", KeywordsResource = "KeywordsEC2AllocateAddress", HelpId = 100301)]
    [Activity(Id = "allocate_address", BinderType = typeof(AllocateAddressBinder), BelongsTo = typeof(EC2Action))]
    public class AllocateAddressActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            AllocateAddressBinder binder = (AllocateAddressBinder)args.Binder;

            args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDEC2AllocateAddress, binder.ResultVariable);

            // Session-based steps name the session they reuse, and every other mode shows the
            // access key instead.
            if (binder.Mode == Provider.Session_Based) args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDSession, binder.SessionName);
            else args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDAccessKey, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            AllocateAddressBinder binder = (AllocateAddressBinder)args.Binder;
            EC2Steps.Run(() =>
            {
                EC2Client client = EC2Steps.GetClient(binder, args.Context);
                // The client's result goes into the variable named by RResultVariable, while the
                // summary shows the ResultVariable property.
                args.Context.SetVariable(binder.RResultVariable, client.AllocateAddress());
            });
        }
    }
}
