/*
 * Deletes one item identified by its key. Execute has DynamoDBSteps.Key build an ItemConstruct
 * from the table, the hash value and type, and the range value and type, then passes it to the
 * client's DeleteItem inside DynamoDBSteps.Run. GetItemActivity and QueryActivity build their keys
 * with the same call.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.DynamoDB;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols.DynamoDB;
using BelveNex.Plugins.Amazon.Constructs.DynamoDB;
using BelveNex.Resources.Plugins.Amazon;

namespace BelveNex.Plugins.Amazon.Activities.DynamoDB
{
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelDynamoDBDeleteItem", TitleResource = "ActivityTitleDynamoDBDeleteItem", CategoryResource = "DynamoDBCategoryItem", KeywordsResource = "KeywordDynamoDBDeleteItem", HelpId = 100204)]
    [Activity(Id = "delete_item", BinderType = typeof(DeleteItemBinder), BelongsTo = typeof(DynamoDBAction))]
    public class DeleteItemActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            DeleteItemBinder profile = (DeleteItemBinder)args.Binder;

            // The summary shows Table, while the key is built from RTable. The suffix is the
            // session name in session-based mode, or the access key otherwise.
            args.Builder.AppendFormat(R.ActivitySDDynamoDBDeleteItem, profile.Table);
            if (profile.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, profile.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, profile.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            DeleteItemBinder binder = (DeleteItemBinder)args.Binder;
            DynamoDBSteps.Run(() =>
            {
                DynamoDBClient client = DynamoDBSteps.GetClient(binder, args.Context);
                // Key gets the same five arguments, in the same order, as in GetItemActivity, so
                // the two steps build their keys alike.
                client.DeleteItem(DynamoDBSteps.Key(binder.RTable, binder.RHash, binder.HashType, binder.Range, binder.RangeType));
            });
        }
    }
}
