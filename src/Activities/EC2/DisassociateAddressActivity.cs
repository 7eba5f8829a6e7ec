/*
 * DescribeStep summarizes the address and the credentials source. Execute opens a client through
 * EC2Steps and sends the disassociate call inside EC2Steps.Run. The binder type,
 * DiassociateAddressBinder, is the same one named in the Activity attribute and cast in both
 * methods.
 */
using BelveNex.Plugins;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Binders.EC2;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols.EC2;

namespace BelveNex.Plugins.Amazon.Activities.EC2
{
    /// <summary>
    /// Registers the step that unbinds an elastic address.
    /// </summary>
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelEC2DisassociateAddress", TitleResource = "ActivityTitleEC2DisassociateAddress", CategoryResource = "EC2CategoryAddress", KeywordsResource = "KeywordsEC2DisassociateAddress", HelpId = 100316)]
    [Activity(Id = "disassociate_address", BinderType = typeof(DiassociateAddressBinder), BelongsTo = typeof(EC2Action))]
    public class DisassociateAddressActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            DiassociateAddressBinder binder = (DiassociateAddressBinder)args.Binder;

            args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDEC2DisassociateAddress, binder.PublicIP);

            // Session-based mode shows the session name, and any other mode shows the access key.
            if (binder.Mode == Provider.Session_Based) args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDSession, binder.SessionName);
            else args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDAccessKey, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            DiassociateAddressBinder binder = (DiassociateAddressBinder)args.Binder;
            EC2Steps.Run(() =>
            {
                EC2Client client = EC2Steps.GetClient(binder, args.Context);
                // The address is read from RPublicIP rather than the PublicIP value shown in the
                // summary, and no result is stored.
                client.DisassociateAddress(binder.RPublicIP);
            });
        }
    }
}
