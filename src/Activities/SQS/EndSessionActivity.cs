/*
 * Registers the SQS "end_session" step, which closes a session opened by the SQS create_session
 * step. DescribeStep shows the SQS title and the session name, and Execute passes the name to
 * Steps.EndSession typed with SQSClient.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols;

namespace BelveNex.Plugins.Amazon.Activities.SQS
{
    [Activity(Id = "end_session", BinderType = typeof(Binders.EndSessionBinder), BelongsTo = typeof(SQSAction))]
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelSQSEndSession", TitleResource = "ActivityTitleSQSEndSession", CategoryResource = "SQSCategorySession", KeywordsResource = "KeywordSQSEndSession", HelpId = 100807)]
    public class EndSessionActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            Binders.EndSessionBinder binder = (Binders.EndSessionBinder)args.Binder;
            args.Builder.AppendFormat(R.ActivitySDEndSession, R.ActionTitleSQS, binder.SessionName);
        } // end method DescribeStep

        public override void Execute(ExecuteStepArgs args)
        {
            Binders.EndSessionBinder binder = (Binders.EndSessionBinder)args.Binder;
            // This call is made directly instead of through SQSSteps.Run. Its SQSClient type
            // argument is what sets it apart from the S3 end_session step, which passes S3Client.
            Steps.EndSession<SQSClient>(args.Context, binder.SessionName);
        } // end method Execute
    } // end class EndSessionActivity
} // end namespace BelveNex.Plugins.Amazon.Activities.SQS
