/*
 * Closes a named DynamoDB session. DescribeStep names the action and the session, and Execute
 * passes the context and SessionName to Steps.EndSession, with DynamoDBClient as the type
 * argument.
 */
using BelveNex.Plugins.Amazon.Binders;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols;
using BelveNex.Resources.Plugins.Amazon;

namespace BelveNex.Plugins.Amazon.Activities.DynamoDB
{
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelDynamoDBEndSession", TitleResource = "ActivityTitleDynamoDBEndSession", CategoryResource = "DynamoDBCategorySession", KeywordsResource = "KeywordDynamoDBEndSession", HelpId = 100207)]
    [Activity(Id = "end_session", BinderType = typeof(EndSessionBinder), BelongsTo = typeof(Actions.DynamoDBAction))]
    public class EndSessionActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            EndSessionBinder binder = (EndSessionBinder)args.Binder;
            args.Builder.AppendFormat(R.ActivitySDEndSession, R.ActionTitleDynamoDB, binder.SessionName);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            EndSessionBinder binder = (EndSessionBinder)args.Binder;
            // Unlike the other DynamoDB activities, this call is not wrapped in DynamoDBSteps.Run,
            // so anything it throws goes straight to the caller.
            Steps.EndSession<DynamoDBClient>(args.Context, binder.SessionName);
        }
    }
}
