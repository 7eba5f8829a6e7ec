/*
 * Adds the EC2 step that lists elastic addresses into a named dataset, optionally for a single
 * public address. DescribeStep names the dataset and any address filter. Execute converts the
 * client's list with Steps.ToDataSet before storing it.
 */
using BelveNex.Plugins;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Binders.EC2;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols;
using BelveNex.Plugins.Amazon.Protocols.EC2;

namespace BelveNex.Plugins.Amazon.Activities.EC2
{
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelEC2ListAddresses", TitleResource = "ActivityTitleEC2ListAddresses", CategoryResource = "EC2CategoryAddress", KeywordsResource = "KeywordsEC2ListAddresses", HelpId = 100319)]
    [Activity(Id = "list_addresses", BinderType = typeof(ListAddressBinder), BelongsTo = typeof(EC2Action))]
    public class ListAddressesActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            ListAddressBinder binder = (ListAddressBinder)args.Binder;

            args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDEC2ListAddresses, binder.Dataset);

            // With an empty PublicIP the filter line is left out, so the summary shows just the
            // dataset and the credentials.
            if (!string.IsNullOrEmpty(binder.PublicIP))
            {
                args.Builder.AppendFormat(R.ActivitySDEC2ElasticIP, binder.PublicIP);
            }

            if (binder.Mode == Provider.Session_Based) args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDSession, binder.SessionName);
            else args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDAccessKey, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            ListAddressBinder binder = (ListAddressBinder)args.Binder;
            EC2Steps.Run(() =>
            {
                EC2Client client = EC2Steps.GetClient(binder, args.Context);
                // PublicIP goes to the client as stored, possibly empty, and the dataset name
                // comes from RDataset. The conversion runs inside the same EC2Steps.Run call as
                // the fetch.
                args.Context.SetDataset(binder.RDataset, Steps.ToDataSet(client.ListAddresses(binder.PublicIP)));
            });
        }
    }
}
