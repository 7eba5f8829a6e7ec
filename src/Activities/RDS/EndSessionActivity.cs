/*
 * Closes a named RDS session opened by the create-session step. DescribeStep shows the RDS action
 * title and the session name. Execute calls Steps.EndSession, typed on RDSClient, with the run
 * context and the session name.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols;

namespace BelveNex.Plugins.Amazon.Activities.RDS
{
    [Activity(Id = "end_session", BinderType = typeof(EndSessionBinder), BelongsTo = typeof(RDSAction))]
    [ActivityMetadata(ResourceClass = typeof(Resources.Plugins.Amazon.R), LabelResource = "ActivityLabelRDSEndSession",
                      TitleResource = "ActivityTitleRDSEndSession", CategoryResource = "RDSCategorySession", KeywordsResource = "KeywordsRDSEndSession",
                      HelpId = 100409)]
    public class EndSessionActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = (EndSessionBinder)args.Binder;
            args.Builder.AppendFormat(Resources.Plugins.Amazon.R.ActivitySDEndSession, Resources.Plugins.Amazon.R.ActionTitleRDS, binder.SessionName);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            EndSessionBinder binder = (EndSessionBinder)args.Binder;
            // Unlike the other RDS steps, this call is not wrapped in RDSSteps.Run, so anything
            // EndSession throws leaves Execute directly.
            Steps.EndSession<RDSClient>(args.Context, binder.SessionName);
        }
    }
}
