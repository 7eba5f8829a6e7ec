/*
 * Adds the SimpleDB step that closes a named session. DescribeStep shows the session name
 * alongside the SimpleDB title. Execute hands the context and the name to Steps.EndSession, typed
 * with SimpleDBClient.
 */
using BelveNex.Plugins;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Binders;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols;

namespace BelveNex.Plugins.Amazon.Activities.SimpleDB
{
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelSimpleDBEndSession", TitleResource = "ActivityTitleSimpleDBEndSession", CategoryResource = "SimpleDBCategorySession", KeywordsResource = "KeywordsSimpleDBEndSession", HelpId = 100705)]
    [Activity(Id = "end_session", BinderType = typeof(EndSessionBinder), BelongsTo = typeof(SimpleDBAction))]
    public class EndSessionActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            EndSessionBinder binder = (EndSessionBinder)args.Binder;

            args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDEndSession, BelveNex.Resources.Plugins.Amazon.R.ActionTitleSimpleDB, binder.SessionName);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            EndSessionBinder binder = (EndSessionBinder)args.Binder;
            // Unlike the other SimpleDB steps here, this call is not wrapped in SimpleDBSteps.Run.
            Steps.EndSession<SimpleDBClient>(args.Context, binder.SessionName);
        }
    }
}
