/*
 * Creates a DynamoDB table from the binder's settings. Execute builds a CreateTableConstruct with
 * the name, the hash and range key names and types, and the read and write capacity, then passes
 * it to the client's CreateTable inside DynamoDBSteps.Run.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.DynamoDB;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols.DynamoDB;
using BelveNex.Plugins.Amazon.Constructs.DynamoDB;
using BelveNex.Resources.Plugins.Amazon;

namespace BelveNex.Plugins.Amazon.Activities.DynamoDB
{
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelDynamoDBCreateTable", TitleResource = "ActivityTitleDynamoDBCreateTable", CategoryResource = "DynamoDBCategoryTable", KeywordsResource = "KeywordDynamoDBCreateTable", HelpId = 100203)]
    [Activity(Id = "create_table", BinderType = typeof(CreateTableBinder), BelongsTo = typeof(DynamoDBAction))]
    public class CreateTableActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            CreateTableBinder profile = (CreateTableBinder)args.Binder;

            // The summary names the table from Name, while Execute uses RName. It then adds the
            // session name for session-based mode, or the access key otherwise.
            args.Builder.AppendFormat(R.ActivitySDDynamoDBCreateTable, profile.Name);
            if (profile.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, profile.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, profile.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            CreateTableBinder binder = (CreateTableBinder)args.Binder;
            DynamoDBSteps.Run(() =>
            {
                // A client is obtained on each execution, from the binder and the step context.
                DynamoDBClient client = DynamoDBSteps.GetClient(binder, args.Context);
                // Both key types pass through DynamoDBSteps.KeyType before they become attribute
                // types. The table and hash names come from RName and RHash, while the range name
                // is taken from Range and the capacities from Read and Write.
                client.CreateTable(new CreateTableConstruct
                {
                    Name = binder.RName,
                    HashAttributeName = binder.RHash,
                    HashAttributeType = DynamoDBSteps.KeyType(binder.HashType),
                    RangeAttributeName = binder.Range,
                    RangeAttributeType = DynamoDBSteps.KeyType(binder.RangeType),
                    ReadCapacity = binder.Read,
                    WriteCapacity = binder.Write
                });
            });
        }
    }
}
