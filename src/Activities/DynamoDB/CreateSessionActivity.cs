/*
 * Opens a named DynamoDB session, and its metadata sets CreatesSession = true. Execute is
 * evaluated inside out: Steps.Config first builds a DynamoDBConfigConstruct from the binder,
 * DynamoDBSteps.Connect then turns it into a connection, and Steps.OpenSession receives the
 * context, SessionName and that connection, all within DynamoDBSteps.Run.
 */
using BelveNex.Plugins.Amazon.Binders;
using BelveNex.Plugins.Amazon.Constructs.DynamoDB;
using BelveNex.Plugins.Amazon.Protocols;
using BelveNex.Plugins.Amazon.Protocols.DynamoDB;
using BelveNex.Resources.Plugins.Amazon;

namespace BelveNex.Plugins.Amazon.Activities.DynamoDB
{
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelDynamoDBCreateSession", TitleResource = "ActivityTitleDynamoDBCreateSession", CategoryResource = "DynamoDBCategorySession", KeywordsResource = "KeywordDynamoDBCreateSession", CreatesSession = true, HelpId = 100202)]
    [Activity(Id = "create_session", BinderType = typeof(CreateSessionBinder), BelongsTo = typeof(Actions.DynamoDBAction))]
    public class CreateSessionActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            CreateSessionBinder binder = (CreateSessionBinder)args.Binder;
            // The format arguments are the action title, the session name and the access key, in
            // that order.
            args.Builder.AppendFormat(R.ActivitySDCreateSession, R.ActionTitleDynamoDB, binder.SessionName, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            CreateSessionBinder binder = (CreateSessionBinder)args.Binder;
            DynamoDBSteps.Run(() => Steps.OpenSession(args.Context, binder.SessionName, DynamoDBSteps.Connect(Steps.Config<DynamoDBConfigConstruct>(binder))));
        }
    }
}
