/*
 * Registers an S3 "create_session" step, marked CreatesSession, that opens a named session for
 * later S3 steps. DescribeStep summarises the session name and access key and notes HTTPS use.
 * Execute builds a configuration from the binder, connects with it, and registers the result under
 * the session name through Steps.OpenSession.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Protocols.S3;
using BelveNex.Plugins.Amazon.Protocols;

namespace BelveNex.Plugins.Amazon.Activities.S3
{
    [Activity(Id = "create_session", BinderType = typeof(Binders.S3.CreateSessionBinder), BelongsTo = typeof(S3Action))]
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelS3CreateSession", TitleResource = "ActivityTitleS3CreateSession", CategoryResource = "S3CategorySession", KeywordsResource = "KeywordsS3CreateSession", HelpId = 100503, CreatesSession = true)]
    public class CreateSessionActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            Binders.S3.CreateSessionBinder binder = (Binders.S3.CreateSessionBinder)args.Binder;
            args.Builder.AppendFormat(R.ActivitySDCreateSession, R.ActionTitleS3, binder.SessionName, binder.AccessKey);

            // Any protocol value other than URLProtocol.HTTP adds the HTTPS note; only an HTTP
            // setting leaves it out.
            if(binder.URLProtocol != URLProtocol.HTTP)
            {
                args.Builder.AppendFormat(R.ActivitySDS3UseHttps);
            }
        } // end method DescribeStep

        public override void Execute(ExecuteStepArgs args)
        {
            Binders.S3.CreateSessionBinder binder = (Binders.S3.CreateSessionBinder)args.Binder;
            // The calls run inside out: S3Steps.Config builds the settings from the binder,
            // S3Steps.Connect uses them, and OpenSession stores what Connect returns under
            // SessionName, all within S3Steps.Run.
            S3Steps.Run(() => Steps.OpenSession(args.Context, binder.SessionName, S3Steps.Connect(S3Steps.Config(binder))));
        }
    } // end class CreateSessionActivity
} // end namespace BelveNex.Plugins.Amazon.Activities.S3
