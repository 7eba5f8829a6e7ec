/*
 * Deletes an SES identity and describes that step with the identity and the session or access key.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.SES;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Protocols;

namespace BelveNex.Plugins.Amazon.Activities.SES
{
    [ActivityMetadata(
		ResourceClass = typeof( R ),
		LabelResource = "ActivityLabelSESDeleteIdentity",
		TitleResource = "ActivityTitleSESDeleteIdentity",
		CategoryResource = "SESCategoryIdentity",
		KeywordsResource = "KeywordSESDeleteIdentity",
		HelpId = 100602 )]
    [Activity(
		Id = "delete_identity",
		BinderType = typeof( DeleteIdentityBinder ),
		BelongsTo = typeof( SESAction ) )]
    public class DeleteIdentityActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            DeleteIdentityBinder binder = (DeleteIdentityBinder)args.Binder;

            args.Builder.AppendFormat(R.ActivitySDSESDeleteIdentity, binder.Identity);

            // Session_Based names the session; every other mode names the access key.
            if (binder.Mode == Provider.Session_Based)
            {
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            }
            else
            {
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);
            }
        }

        public override void Execute(ExecuteStepArgs args)
        {
            DeleteIdentityBinder binder = (DeleteIdentityBinder)args.Binder;
            // Gets the client and deletes RIdentity in one call inside SESSteps.Run; nothing is
            // stored in the context.
            SESSteps.Run(() => SESSteps.GetClient(binder, args.Context).DeleteIdentity(binder.RIdentity));
        }
    }
}
