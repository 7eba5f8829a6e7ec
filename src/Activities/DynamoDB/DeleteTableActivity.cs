/*
 * Deletes a DynamoDB table by name. DescribeStep summarizes the step with Name and either the
 * session or the access key, and Execute passes RName to the client's DeleteTable inside
 * DynamoDBSteps.Run.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.DynamoDB;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols.DynamoDB;
using BelveNex.Resources.Plugins.Amazon;

namespace BelveNex.Plugins.Amazon.Activities.DynamoDB
{
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelDynamoDBDeleteTable", TitleResource = "ActivityTitleDynamoDBDeleteTable", CategoryResource = "DynamoDBCategoryTable", KeywordsResource = "KeywordDynamoDBDeleteTable", HelpId = 100205)]
    [Activity(Id = "delete_table", BinderType = typeof(DeleteTableBinder), BelongsTo = typeof(DynamoDBAction))]
    public class DeleteTableActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            DeleteTableBinder profile = (DeleteTableBinder)args.Binder;

            // The table shown here comes from Name, but the table deleted comes from RName.
            args.Builder.AppendFormat(R.ActivitySDDynamoDBDeleteTable, profile.Name);
            if (profile.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, profile.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, profile.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            DeleteTableBinder binder = (DeleteTableBinder)args.Binder;
            DynamoDBSteps.Run(() =>
            {
                // A client is fetched per run from the binder and context, for either
                // session-based or access-key mode.
                DynamoDBClient client = DynamoDBSteps.GetClient(binder, args.Context);
                client.DeleteTable(binder.RName);
            });
        }
    }
}
