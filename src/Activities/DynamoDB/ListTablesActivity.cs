/*
 * Lists the account's DynamoDB tables into a dataset. DescribeStep summarizes the step with the
 * target dataset name and either the session or the access key. Execute calls the client's
 * ListTables inside DynamoDBSteps.Run and stores the result under RResultDataset.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.DynamoDB;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols.DynamoDB;
using BelveNex.Resources.Plugins.Amazon;

namespace BelveNex.Plugins.Amazon.Activities.DynamoDB
{
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelDynamoDBListTables", TitleResource = "ActivityTitleDynamoDBListTables", CategoryResource = "DynamoDBCategoryTable", KeywordsResource = "KeywordDynamoDBListTables", HelpId = 100209)]
    [Activity(Id = "list_tables", BinderType = typeof(ListTablesBinder), BelongsTo = typeof(DynamoDBAction))]
    public class ListTablesActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            ListTablesBinder profile = (ListTablesBinder)args.Binder;

            // ListTables takes no table argument, so the summary names the result dataset
            // (ResultDataset) instead of a table.
            args.Builder.AppendFormat(R.ActivitySDDynamoDBListTables, profile.ResultDataset);
            if (profile.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, profile.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, profile.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            ListTablesBinder binder = (ListTablesBinder)args.Binder;
            DynamoDBSteps.Run(() =>
            {
                DynamoDBClient client = DynamoDBSteps.GetClient(binder, args.Context);
                // The result is stored under RResultDataset, while the summary above shows
                // ResultDataset.
                args.Context.SetDataset(binder.RResultDataset, client.ListTables());
            });
        }
    }
}
