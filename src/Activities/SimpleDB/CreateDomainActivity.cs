/*
 * Adds the SimpleDB step that creates a domain by name. DescribeStep describes the domain and
 * where the credentials come from. Execute gets a client from SimpleDBSteps.GetClient and calls
 * CreateDomain inside SimpleDBSteps.Run, all in one expression.
 */
using BelveNex.Plugins;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Binders.SimpleDB;
using BelveNex.Plugins.Amazon.Protocols.SimpleDB;

namespace BelveNex.Plugins.Amazon.Activities.SimpleDB
{
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelSimpleDBCreateDomain", TitleResource = "ActivityTitleSimpleDBCreateDomain", CategoryResource = "SimpleDBCategoryDomain", KeywordsResource = "KeywordsSimpleDBCreateDomain", HelpId = 100701)]
    [Activity(Id = "create_domain", BinderType = typeof(CreateDomainsBinder), BelongsTo = typeof(SimpleDBAction))]
    public class CreateDomainActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            CreateDomainsBinder binder = (CreateDomainsBinder)args.Binder;

            args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDSimpleDBCreateDomain, binder.DomainName);

            // Session-based mode names the session, and every other mode names the access key.
            if (binder.Mode == Provider.Session_Based) args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDSession, binder.SessionName);
            else args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDAccessKey, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            CreateDomainsBinder binder = (CreateDomainsBinder)args.Binder;
            // The client is fetched inside the lambda, so obtaining it runs under
            // SimpleDBSteps.Run together with the create call.
            SimpleDBSteps.Run(() => SimpleDBSteps.GetClient(binder, args.Context).CreateDomain(binder.RDomainName));
        }
    }
}
