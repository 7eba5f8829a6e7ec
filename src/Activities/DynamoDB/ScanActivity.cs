/*
 * Reads a whole DynamoDB table into a dataset. Execute passes only RTable to the client's Scan
 * inside DynamoDBSteps.Run and stores the result in the context under RResultDataset.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.DynamoDB;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols.DynamoDB;
using BelveNex.Resources.Plugins.Amazon;

namespace BelveNex.Plugins.Amazon.Activities.DynamoDB
{
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelDynamoDBScan", TitleResource = "ActivityTitleDynamoDBScan", CategoryResource = "DynamoDBCategoryItem", KeywordsResource = "KeywordDynamoDBScan", HelpId = 100211)]
    [Activity(Id = "scan", BinderType = typeof(ScanBinder), BelongsTo = typeof(DynamoDBAction))]
    public class ScanActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            ScanBinder profile = (ScanBinder)args.Binder;

            // The summary shows Table, followed by the session name or the access key depending on
            // Mode.
            args.Builder.AppendFormat(R.ActivitySDDynamoDBScan, profile.Table);
            if (profile.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, profile.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, profile.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            ScanBinder binder = (ScanBinder)args.Binder;
            DynamoDBSteps.Run(() =>
            {
                DynamoDBClient client = DynamoDBSteps.GetClient(binder, args.Context);
                // Scan receives only the table name: no key, operator or filter is passed.
                args.Context.SetDataset(binder.RResultDataset, client.Scan(binder.RTable));
            });
        }
    }
}
