/*
 * Adds the SimpleDB step that opens a named session, marked with CreatesSession in its metadata.
 * Execute first builds a SimpleDBConfigConstruct from the binder with Steps.Config, then connects
 * with SimpleDBSteps.Connect. Finally it passes that connection to Steps.OpenSession with the
 * context and the binder's session name.
 */
using BelveNex.Plugins;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Binders;
using BelveNex.Plugins.Amazon.Constructs.SimpleDB;
using BelveNex.Plugins.Amazon.Protocols;
using BelveNex.Plugins.Amazon.Protocols.SimpleDB;

namespace BelveNex.Plugins.Amazon.Activities.SimpleDB
{
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelSimpleDBCreateSession", TitleResource = "ActivityTitleSimpleDBCreateSession", CategoryResource = "SimpleDBCategorySession", KeywordsResource = "KeywordsSimpleDBCreateSession", CreatesSession = true, HelpId = 100702)]
    [Activity(Id = "create_session", BinderType = typeof(CreateSessionBinder), BelongsTo = typeof(SimpleDBAction))]
    public class CreateSessionActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            CreateSessionBinder binder = (CreateSessionBinder)args.Binder;

            // There is no mode branch here: the summary always shows the session name and the
            // access key.
            args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDCreateSession, BelveNex.Resources.Plugins.Amazon.R.ActionTitleSimpleDB, binder.SessionName, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            CreateSessionBinder binder = (CreateSessionBinder)args.Binder;
            // Arguments are evaluated inner to outer, so the config and the connection exist
            // before OpenSession runs.
            SimpleDBSteps.Run(() => Steps.OpenSession(args.Context, binder.SessionName, SimpleDBSteps.Connect(Steps.Config<SimpleDBConfigConstruct>(binder))));
        }
    }
}
