/*
 * Registers the EC2 step that closes a session opened earlier under a given name. The description
 * names only the session, and execution asks the shared Steps helper to end the session with that
 * name.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols.EC2;
using BelveNex.Plugins.Amazon.Protocols;

namespace BelveNex.Plugins.Amazon.Activities.EC2
{
    /// <summary>
    /// This activity Ends a session for the EC2 API 
    /// </summary>
    [ActivityMetadata(ResourceClass = typeof(R),
        LabelResource = LocalizableKeys.ActivityLabelEC2EndSession,
        TitleResource = LocalizableKeys.ActivityTitleEC2EndSession,
        CategoryResource = LocalizableKeys.EC2CategorySession,
        KeywordsResource = LocalizableKeys.KeywordsEC2EndSession,
        HelpId = 100317
    )]

    [Activity(Id = "end_session",
        BinderType = typeof(EndSessionBinder),
        BelongsTo = typeof(EC2Action))]
    public class EndSessionActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            EndSessionBinder binder = (EndSessionBinder)args.Binder;

            args.Builder.AppendFormat(R.ActivitySDEndSession, R.ActionTitleEC2, binder.SessionName);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            EndSessionBinder binder = (EndSessionBinder)args.Binder;
            // Unlike the other EC2 steps, this call is not wrapped in EC2Steps.Run, so it goes
            // straight to the shared generic helper. The type argument selects the EC2 client type
            // for that helper.
            Steps.EndSession<EC2Client>(args.Context, binder.SessionName);
        }

    }
}
