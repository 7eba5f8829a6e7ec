/*
 * Runs a key-based DynamoDB query into a dataset. Execute builds an ItemConstruct with
 * DynamoDBSteps.Key, sets the comparison Operator on it, calls the client's Query, and stores the
 * result under RResultDataset, all inside DynamoDBSteps.Run.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.DynamoDB;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols.DynamoDB;
using BelveNex.Plugins.Amazon.Constructs.DynamoDB;
using BelveNex.Resources.Plugins.Amazon;

namespace BelveNex.Plugins.Amazon.Activities.DynamoDB
{
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelDynamoDBQuery", TitleResource = "ActivityTitleDynamoDBQuery", CategoryResource = "DynamoDBCategoryItem", KeywordsResource = "KeywordDynamoDBQuery", HelpId = 100210)]
    [Activity(Id = "query", BinderType = typeof(QueryBinder), BelongsTo = typeof(DynamoDBAction))]
    public class QueryActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            QueryBinder profile = (QueryBinder)args.Binder;

            // Two values fill this format: the table, then the result dataset name.
            args.Builder.AppendFormat(R.ActivitySDDynamoDBQuery, profile.Table, profile.ResultDataset);
            if (profile.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, profile.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, profile.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            QueryBinder binder = (QueryBinder)args.Binder;
            DynamoDBSteps.Run(() =>
            {
                DynamoDBClient client = DynamoDBSteps.GetClient(binder, args.Context);
                // The key construct also serves as the query. Key fills in the table and key
                // values, then Operator is copied from the binder before the construct goes to
                // Query, so the operator must be set before that call.
                ItemConstruct query = DynamoDBSteps.Key(binder.RTable, binder.RHash, binder.HashType, binder.Range, binder.RangeType);
                query.Operator = binder.Operator;
                args.Context.SetDataset(binder.RResultDataset, client.Query(query));
            });
        }
    }
}
