/*
 * Adds the EC2 step that releases an elastic address. DescribeStep summarizes the address and the
 * credentials in use. Execute fetches a client through EC2Steps and sends the release inside
 * EC2Steps.Run.
 */
using BelveNex.Plugins;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Binders.EC2;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols.EC2;


namespace BelveNex.Plugins.Amazon.Activities.EC2
{
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelEC2ReleaseAddress", TitleResource = "ActivityTitleEC2ReleaseAddress", CategoryResource = "EC2CategoryAddress", KeywordsResource = "KeywordsEC2ReleaseAddress", HelpId = 100327)]
    [Activity(Id = "release_address", BinderType = typeof(ReleaseAddressBinder), BelongsTo = typeof(EC2Action))]
    public class ReleaseAddressActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            ReleaseAddressBinder binder = (ReleaseAddressBinder)args.Binder;

            args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDEC2ReleaseAddress, binder.PublicIP);

            // Session-based mode names the session, and every other mode names the access key.
            if (binder.Mode == Provider.Session_Based) args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDSession, binder.SessionName);
            else args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDAccessKey, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            ReleaseAddressBinder binder = (ReleaseAddressBinder)args.Binder;
            EC2Steps.Run(() =>
            {
                EC2Client client = EC2Steps.GetClient(binder, args.Context);
                // The call uses RPublicIP rather than the PublicIP value shown in the summary, and
                // stores nothing back into the context.
                client.ReleaseAddress(binder.RPublicIP);
            });
        }
    }
}
