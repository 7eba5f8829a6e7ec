/*
 * Opens a named SES session, and its metadata sets CreatesSession = true. Execute is evaluated
 * inside out: Steps.Config builds an SESConfigConstruct from the binder, SESSteps.Connect turns it
 * into a connection, and Steps.OpenSession receives the context, SessionName and that connection,
 * all within SESSteps.Run.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Protocols;
using BelveNex.Plugins.Amazon.Constructs.SES;

namespace BelveNex.Plugins.Amazon.Activities.SES
{
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelSESCreateSession", TitleResource = "ActivityTitleSESCreateSession", CategoryResource = "SESCategorySession", KeywordsResource = "KeywordSESCreateSession", CreatesSession = true, HelpId = 100601)]
    [Activity(Id = "create_session", BinderType = typeof(CreateSessionBinder), BelongsTo = typeof(SESAction))]
    public class CreateSessionActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            CreateSessionBinder binder = (CreateSessionBinder)args.Binder;
            // The format arguments are the SES action title, the session name and the access key,
            // in that order.
            args.Builder.AppendFormat(R.ActivitySDCreateSession, R.ActionTitleSES, binder.SessionName, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            CreateSessionBinder binder = (CreateSessionBinder)args.Binder;
            // This follows the same config, connect and open chain as the DynamoDB session step,
            // with SES types in place of the DynamoDB ones.
            SESSteps.Run(() => Steps.OpenSession(args.Context, binder.SessionName, SESSteps.Connect(Steps.Config<SESConfigConstruct>(binder))));
        }
    }
}
