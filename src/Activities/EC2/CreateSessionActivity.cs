/*
 * Registers the EC2 step that opens a named session, marked in its metadata as a step that creates
 * a session. Describing the step shows the session name and the access key. Executing it builds an
 * EC2 configuration from the binder, connects with it, and stores the connection in the run
 * context under the session name.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols.EC2;
using BelveNex.Plugins.Amazon.Constructs.EC2;
using BelveNex.Plugins.Amazon.Protocols;

namespace BelveNex.Plugins.Amazon.Activities.EC2
{
    /// <summary>
    /// This activity creates a session for the EC2 API 
    /// </summary>
    [ActivityMetadata(ResourceClass = typeof(R),
        LabelResource = LocalizableKeys.ActivityLabelEC2CreateSession,
        TitleResource = LocalizableKeys.ActivityTitleEC2CreateSession,
        CategoryResource = LocalizableKeys.EC2CategorySession,
        KeywordsResource = LocalizableKeys.KeywordsEC2CreateSession,
        CreatesSession = true,
        HelpId = 100308
    )]

    [Activity(Id = "create_session",
        BinderType = typeof(CreateSessionBinder),
        BelongsTo = typeof(EC2Action))]
    public class CreateSessionActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            CreateSessionBinder binder = (CreateSessionBinder)args.Binder;

            args.Builder.AppendFormat(R.ActivitySDCreateSession, R.ActionTitleEC2, binder.SessionName, binder.AccessKey);

        }

        public override void Execute(ExecuteStepArgs args)
        {
            CreateSessionBinder binder = (CreateSessionBinder)args.Binder;
            // This is evaluated inside out within EC2Steps.Run. The configuration is built from
            // the binder first and Connect uses it. OpenSession receives the connection under the
            // binder's session name only if Connect returns without throwing.
            EC2Steps.Run(() => Steps.OpenSession(args.Context, binder.SessionName, EC2Steps.Connect(Steps.Config<EC2ConfigConstruct>(binder))));
        }

    }
}
