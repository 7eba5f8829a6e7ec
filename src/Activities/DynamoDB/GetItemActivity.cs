/*
 * Fetches one item by its key into a dataset. Execute builds the key with DynamoDBSteps.Key from
 * the table, hash and range values and types, calls the client's GetItem, and stores the result in
 * the context under RResultDataset, all inside DynamoDBSteps.Run.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.DynamoDB;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols.DynamoDB;
using BelveNex.Plugins.Amazon.Constructs.DynamoDB;
using BelveNex.Resources.Plugins.Amazon;

namespace BelveNex.Plugins.Amazon.Activities.DynamoDB
{
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelDynamoDBGetItem", TitleResource = "ActivityTitleDynamoDBGetItem", CategoryResource = "DynamoDBCategoryItem", KeywordsResource = "KeywordDynamoDBGetItem", HelpId = 100208)]
    [Activity(Id = "get_item", BinderType = typeof(GetItemBinder), BelongsTo = typeof(DynamoDBAction))]
    public class GetItemActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            GetItemBinder profile = (GetItemBinder)args.Binder;

            // The summary shows Table, with the session name or access key after it depending on
            // Mode.
            args.Builder.AppendFormat(R.ActivitySDDynamoDBGetItem, profile.Table);
            if (profile.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, profile.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, profile.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            GetItemBinder binder = (GetItemBinder)args.Binder;
            DynamoDBSteps.Run(() =>
            {
                DynamoDBClient client = DynamoDBSteps.GetClient(binder, args.Context);
                // This is the same key construction as in DeleteItemActivity, so matching binder
                // values address the same item in both steps.
                ItemConstruct key = DynamoDBSteps.Key(binder.RTable, binder.RHash, binder.HashType, binder.Range, binder.RangeType);
                // SetDataset runs only after GetItem returns, so a failed lookup leaves the
                // dataset untouched.
                args.Context.SetDataset(binder.RResultDataset, client.GetItem(key));
            });
        }
    }
}
