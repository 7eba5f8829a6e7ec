/*
 * Adds the SimpleDB step that deletes a domain by name. DescribeStep names the domain and where
 * the credentials come from. Execute gets a client from SimpleDBSteps.GetClient and calls
 * DeleteDomain with RDomainName, all inside SimpleDBSteps.Run.
 */
using BelveNex.Plugins;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Binders.SimpleDB;
using BelveNex.Plugins.Amazon.Protocols.SimpleDB;

namespace BelveNex.Plugins.Amazon.Activities.SimpleDB
{
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelSimpleDBDeleteDomain", TitleResource = "ActivityTitleSimpleDBDeleteDomain", CategoryResource = "SimpleDBCategoryDomain", KeywordsResource = "KeywordsSimpleDBDeleteDomain", HelpId = 100704)]
    [Activity(Id = "delete_domain", BinderType = typeof(DeleteDomainBinder), BelongsTo = typeof(SimpleDBAction))]
    public class DeleteDomainActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            DeleteDomainBinder binder = (DeleteDomainBinder)args.Binder;

            args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDSimpleDBDeleteDomain, binder.DomainName);

            // Session-based mode names the session, and every other mode names the access key.
            if (binder.Mode == Provider.Session_Based) args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDSession, binder.SessionName);
            else args.Builder.AppendFormat(BelveNex.Resources.Plugins.Amazon.R.ActivitySDAccessKey, binder.AccessKey);
        }

        public override void Execute(ExecuteStepArgs args)
        {
            DeleteDomainBinder binder = (DeleteDomainBinder)args.Binder;
            // The client lookup sits inside the lambda, so it runs under SimpleDBSteps.Run
            // together with the delete. Nothing is stored back.
            SimpleDBSteps.Run(() => SimpleDBSteps.GetClient(binder, args.Context).DeleteDomain(binder.RDomainName));
        }
    }
}
