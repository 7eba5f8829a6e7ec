/*
 * Registers the SQS "create_session" step, marked CreatesSession, using the shared
 * Binders.CreateSessionBinder. DescribeStep shows the SQS title, the session name and the access
 * key. Execute builds an SQSConfigConstruct from the binder with Steps.Config, connects with
 * SQSSteps.Connect, and opens the named session with the result.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Constructs.SQS;
using BelveNex.Plugins.Amazon.Protocols;

namespace BelveNex.Plugins.Amazon.Activities.SQS
{
    [Activity(Id = "create_session", BinderType = typeof(Binders.CreateSessionBinder), BelongsTo = typeof(SQSAction))]
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelSQSCreateSession", TitleResource = "ActivityTitleSQSCreateSession", CategoryResource = "SQSCategorySession", KeywordsResource = "KeywordSQSCreateSession", HelpId = 100804, CreatesSession = true)]
    public class CreateSessionActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            Binders.CreateSessionBinder binder = (Binders.CreateSessionBinder)args.Binder;
            args.Builder.AppendFormat(R.ActivitySDCreateSession, R.ActionTitleSQS, binder.SessionName, binder.AccessKey);
        } // end method DescribeStep

        public override void Execute(ExecuteStepArgs args)
        {
            Binders.CreateSessionBinder binder = (Binders.CreateSessionBinder)args.Binder;
            // Unlike the S3 version, this step has no protocol setting to report. The
            // configuration type is chosen through the generic argument of Steps.Config.
            SQSSteps.Run(() => Steps.OpenSession(args.Context, binder.SessionName, SQSSteps.Connect(Steps.Config<SQSConfigConstruct>(binder))));
        } // end method Execute
    } // end class CreateSessionActivity
} // end namespace BelveNex.Plugins.Amazon.Activities.SQS
