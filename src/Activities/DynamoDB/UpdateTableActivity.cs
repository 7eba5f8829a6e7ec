/*
 * Changes a DynamoDB table's throughput. Execute passes RName with the Read and Write values to
 * the client's UpdateTable inside DynamoDBSteps.Run, and DescribeStep summarizes the step with
 * Name and either the session or the access key.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.DynamoDB;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols.DynamoDB;
using BelveNex.Resources.Plugins.Amazon;

namespace BelveNex.Plugins.Amazon.Activities.DynamoDB
{
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelDynamoDBUpdateTable", TitleResource = "ActivityTitleDynamoDBUpdateTable", CategoryResource = "DynamoDBCategoryTable", KeywordsResource = "KeywordDynamoDBUpdateTable", HelpId = 100212)]
    [Activity(Id = "update_table", BinderType = typeof(UpdateTableBinder), BelongsTo = typeof(DynamoDBAction))]
    public class UpdateTableActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            UpdateTableBinder profile = (UpdateTableBinder)args.Binder;

            // The summary shows Name, while Execute updates the table named by RName.
            args.Builder.AppendFormat(R.ActivitySDDynamoDBUpdateTable, profile.Name);
            if (profile.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, profile.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, profile.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            UpdateTableBinder binder = (UpdateTableBinder)args.Binder;
            DynamoDBSteps.Run(() =>
            {
                DynamoDBClient client = DynamoDBSteps.GetClient(binder, args.Context);
                // Only the name and the two capacity values are sent; the key schema is not part
                // of this call.
                client.UpdateTable(binder.RName, binder.Read, binder.Write);
            });
        }
    }
}
