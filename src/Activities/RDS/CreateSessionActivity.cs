/*
 * Opens a named RDS session that later steps can refer to. Execute builds an RDSConfigConstruct
 * from the binder with Steps.Config and connects it through RDSSteps.Connect. It then registers
 * the connection under the binder's session name with Steps.OpenSession. The metadata flags the
 * activity with CreatesSession.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Constructs.RDS;
using BelveNex.Plugins.Amazon.Protocols;
using BelveNex.Plugins.Amazon.Protocols.RDS;

namespace BelveNex.Plugins.Amazon.Activities.RDS
{
    [Activity(Id="create_session", BinderType=typeof(CreateSessionBinder),BelongsTo=typeof(RDSAction))]
    [ActivityMetadata(ResourceClass = typeof(Resources.Plugins.Amazon.R), LabelResource = "ActivityLabelRDSCreateSession",
                      TitleResource = "ActivityTitleRDSCreateSession", CategoryResource = "RDSCategorySession", KeywordsResource = "KeywordsRDSCreateSession", CreatesSession = true,
                      HelpId = 100404)]
    public class CreateSessionActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = (CreateSessionBinder)args.Binder;
            // The summary names both the session and the access key it is created with, so steps
            // that use this session can be traced back to its credentials.
            args.Builder.AppendFormat(Resources.Plugins.Amazon.R.ActivitySDCreateSession, Resources.Plugins.Amazon.R.ActionTitleRDS, binder.SessionName, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            CreateSessionBinder binder = (CreateSessionBinder)args.Binder;
            RDSSteps.Run(() =>
            {
                // Connect is evaluated before OpenSession runs, so a connection that throws leaves
                // nothing registered under this session name.
                Steps.OpenSession(args.Context, binder.SessionName, RDSSteps.Connect(Steps.Config<RDSConfigConstruct>(binder)));
            });
        }
    }
}
