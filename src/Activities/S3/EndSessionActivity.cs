/*
 * Registers the S3 "end_session" step, which closes a session opened by the S3 create_session
 * step. DescribeStep names the session, and Execute passes that name to Steps.EndSession typed
 * with S3Client.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols;

namespace BelveNex.Plugins.Amazon.Activities.S3
{
    [Activity(Id = "end_session", BinderType = typeof(Binders.S3.EndSessionBinder), BelongsTo = typeof(S3Action))]
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelS3EndSession", TitleResource = "ActivityTitleS3EndSession", CategoryResource = "S3CategorySession", KeywordsResource = "KeywordsS3EndSession", HelpId = 100506)]
    public class EndSessionActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            Binders.S3.EndSessionBinder binder = (Binders.S3.EndSessionBinder)args.Binder;
            args.Builder.AppendFormat(R.ActivitySDEndSession, R.ActionTitleS3, binder.SessionName);
        } // end method DescribeStep

        public override void Execute(ExecuteStepArgs args)
        {
            Binders.S3.EndSessionBinder binder = (Binders.S3.EndSessionBinder)args.Binder;
            // Unlike the other S3 Execute methods shown, this call is made directly rather than
            // through S3Steps.Run, with S3Client as the type argument.
            Steps.EndSession<S3Client>(args.Context, binder.SessionName);
        }
    } // end class EndSessionActivity
} // end namespace BelveNex.Plugins.Amazon.Activities.S3
