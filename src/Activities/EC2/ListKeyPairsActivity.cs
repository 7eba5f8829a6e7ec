/*
 * Describes and runs a step that lists key pair names into a named dataset. Execute gets a client
 * inside EC2Steps.Run, builds a DataSet from "KeyName" with one row per name from GetKeyPairs, and
 * stores it under RDataset. DescribeStep names the dataset, then the session or access key.
 */
using BelveNex.Plugins;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Binders.EC2;
using BelveNex.Plugins.Amazon.Actions;
using Amazon.Runtime;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols.EC2;
using BelveNex.Plugins.Types;

namespace BelveNex.Plugins.Amazon.Activities.EC2
{
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelEC2ListKeyPairs",
        TitleResource = "ActivityTitleEC2ListKeyPairs", CategoryResource = "EC2CategoryKeyPair",
        KeywordsResource = "KeywordsEC2ListKeyPairs", HelpId = 100321)]
    [Activity(Id = "list_keypairs", BinderType = typeof(ListKeyPairsBinder), BelongsTo = typeof(EC2Action))]
    public class ListKeyPairsActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = (ListKeyPairsBinder)args.Binder;
            args.Builder.AppendFormat(R.ActivitySDEC2ListKeyPairs, binder.Dataset);
            // Session mode shows the session name; any other mode shows the access key.
            if(binder.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            ListKeyPairsBinder binder = (ListKeyPairsBinder)args.Binder;
            EC2Steps.Run(() =>
            {
                EC2Client client = EC2Steps.GetClient(binder, args.Context);
                // The dataset is made before the loop, so when no key names come back an empty
                // dataset is still stored under RDataset.
                DataSet dataSet = new DataSet("KeyName");
                foreach (string keyName in client.GetKeyPairs())
                    dataSet.Rows.Add(dataSet.CreateRow(keyName));
                args.Context.SetDataset(binder.RDataset, dataSet);
            });
        }

    }
}
