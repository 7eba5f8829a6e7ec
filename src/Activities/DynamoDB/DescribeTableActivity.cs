/*
 * Reads a table's description into a dataset. DescribeStep summarizes the step with Name and
 * either the session or the access key. Execute calls the client's DescribeTable with RName and
 * stores the result in the step context under the name in RResultDataset.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.DynamoDB;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols.DynamoDB;
using BelveNex.Resources.Plugins.Amazon;

namespace BelveNex.Plugins.Amazon.Activities.DynamoDB
{
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelDynamoDBDescribeTable", TitleResource = "ActivityTitleDynamoDBDescribeTable", CategoryResource = "DynamoDBCategoryTable", KeywordsResource = "KeywordDynamoDBDescribeTable", HelpId = 100206)]
    [Activity(Id = "describe_table", BinderType = typeof(DescribeTableBinder), BelongsTo = typeof(DynamoDBAction))]
    public class DescribeTableActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            DescribeTableBinder profile = (DescribeTableBinder)args.Binder;

            // The summary uses Name, while Execute reads RName for the table.
            args.Builder.AppendFormat(R.ActivitySDDynamoDBDescribeTable, profile.Name);
            if (profile.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, profile.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, profile.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            DescribeTableBinder binder = (DescribeTableBinder)args.Binder;
            DynamoDBSteps.Run(() =>
            {
                DynamoDBClient client = DynamoDBSteps.GetClient(binder, args.Context);
                // Whatever DescribeTable returns is handed straight to SetDataset. Nothing is
                // stored if the call throws, because the store happens after the call.
                args.Context.SetDataset(binder.RResultDataset, client.DescribeTable(binder.RName));
            });
        }
    }
}
