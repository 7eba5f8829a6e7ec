/*
 * Closes a named SES session. DescribeStep names the action and the session, and Execute passes
 * the context and SessionName to Steps.EndSession with SESClient as the type argument.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols;

namespace BelveNex.Plugins.Amazon.Activities.SES
{
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelSESEndSession", TitleResource = "ActivityTitleSESEndSession", CategoryResource = "SESCategorySession", KeywordsResource = "KeywordSESEndSession", HelpId = 100603)]
    [Activity(Id = "end_session", BinderType = typeof(EndSessionBinder), BelongsTo = typeof(SESAction))]
    public class EndSessionActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            EndSessionBinder binder = (EndSessionBinder)args.Binder;
            args.Builder.AppendFormat(R.ActivitySDEndSession, R.ActionTitleSES, binder.SessionName);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            EndSessionBinder binder = (EndSessionBinder)args.Binder;
            // Unlike the other SES steps shown here, this call runs outside SESSteps.Run, so
            // anything it throws goes straight to the caller.
            Steps.EndSession<SESClient>(args.Context, binder.SessionName);
        }
    }
}
