/*
 * Adds the SimpleDB step that runs a query and stores the matching items in a two-column dataset,
 * with paging through a next token. DescribeStep shows the query and the dataset, plus the input
 * token and the output variable when they are set. Execute runs QueryData inside
 * SimpleDBSteps.Run, adds one row per item, and stores any returned token.
 */
using BelveNex.Plugins;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Binders.SimpleDB;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Constructs.SimpleDB;
using BelveNex.Plugins.Amazon.Protocols.SimpleDB;
using BelveNex.Plugins.Types;

namespace BelveNex.Plugins.Amazon.Activities.SimpleDB
{
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelSimpleDBQuery", TitleResource = "ActivityTitleSimpleDBQuery", KeywordsResource = "KeywordsSimpleDBQuery", HelpId = 100710)]
    [Activity(Id = "query", BinderType = typeof(QueryBinder), BelongsTo = typeof(SimpleDBAction))]
    public class QueryActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            QueryBinder binder = (QueryBinder)args.Binder;
            string nextToken = binder.NextToken;
            // The outgoing token lands in the binder's ResultVariable.
            string nextTokenVar = binder.ResultVariable;

            args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDSimpleDBQuery, binder.Query);
            args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDSimpleDBPopulateDatasetWithQueryResult, binder.Dataset);

            if (!string.IsNullOrEmpty(nextToken))
            {
                args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDSimpleDBNextToken, nextToken);
            }
            if (!string.IsNullOrEmpty(nextTokenVar))
            {
                args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDSimpleDBPopulateVariableWithNextToken, nextTokenVar);
            }

            if (binder.Mode == Provider.Session_Based) args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDSession, binder.SessionName);
            else args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDAccessKey, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            QueryBinder binder = (QueryBinder)args.Binder;
            SimpleDBSteps.Run(() =>
            {
                SimpleDBClient client = SimpleDBSteps.GetClient(binder, args.Context);
                string nextToken;
                // Each row holds the item name and the item's Attributes value as a single cell,
                // so the attributes are not spread across columns.
                DataSet dataSet = new DataSet("ItemName", "Attributes");
                // The query comes from RQuery, while the input token and the IsRead flag are
                // passed as stored.
                foreach (SimpleDBItemConstruct item in client.QueryData(binder.RQuery, binder.NextToken, binder.IsRead, out nextToken))
                    dataSet.Rows.Add(dataSet.CreateRow(item.ItemName, item.Attributes));
                args.Context.SetDataset(binder.RDataset, dataSet);
                // The token is written only when ResultVariable is non-empty; otherwise the
                // returned token is dropped after the dataset has been stored.
                if (!string.IsNullOrEmpty(binder.ResultVariable))
                    args.Context.SetVariable(binder.ResultVariable, nextToken);
            });
        }
    }
}
