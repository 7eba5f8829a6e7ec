/*
 * Inserts one item into a DynamoDB table. DescribeStep writes a readable summary of the step, and
 * Execute makes the call. Execute takes the table from RTable and the attributes from
 * ItemAttribute, wraps them in an ItemConstruct, and sends that through a client from
 * DynamoDBSteps.GetClient, all inside DynamoDBSteps.Run.
 */
using System.Linq;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.DynamoDB;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols.DynamoDB;
using BelveNex.Plugins.Amazon.Constructs.DynamoDB;
using BelveNex.Resources.Plugins.Amazon;

namespace BelveNex.Plugins.Amazon.Activities.DynamoDB
{
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelDynamoDBCreateItem", TitleResource = "ActivityTitleDynamoDBCreateItem", CategoryResource = "DynamoDBCategoryItem", KeywordsResource = "KeywordDynamoDBCreateItem", HelpId = 100201)]
    [Activity(Id = "create_item", BinderType = typeof(CreateItemBinder), BelongsTo = typeof(DynamoDBAction))]
    public class CreateItemActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            CreateItemBinder profile = (CreateItemBinder)args.Binder;

            // The summary shows Table, while Execute uses RTable. Exactly one suffix follows: the
            // session name in session-based mode, otherwise the access key.
            args.Builder.AppendFormat(R.ActivitySDDynamoDBCreateItem, profile.Table);
            if (profile.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, profile.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, profile.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            CreateItemBinder binder = (CreateItemBinder)args.Binder;
            DynamoDBSteps.Run(() =>
            {
                DynamoDBClient client = DynamoDBSteps.GetClient(binder, args.Context);
                // ToList copies the attribute sequence into a new list, so the construct holds
                // fixed items rather than a lazily evaluated sequence.
                client.CreateItem(new ItemConstruct { TableName = binder.RTable, ItemAttribute = binder.ItemAttribute.ToList() });
            });
        }
    }
}
