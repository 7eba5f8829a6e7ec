/*
 * Starts verification of an SES identity and, for domains, can keep the returned token.
 * DescribeStep appends the identity, its type and the session or access key. Execute verifies the
 * identity and stores the token only for the Domain type.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.SES;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Protocols;

namespace BelveNex.Plugins.Amazon.Activities.SES
{
    [ActivityMetadata(
		ResourceClass = typeof( R ),
		LabelResource = "ActivityLabelSESVerifyIdentity",
		TitleResource = "ActivityTitleSESVerifyIdentity",
		CategoryResource = "SESCategoryIdentity",
		KeywordsResource = "KeywordSESVerifyIdentity",
		HelpId = 100607 )]
    [Activity(
		Id = "verify_identity",
		BinderType = typeof( VerifyIdentityBinder ),
		BelongsTo = typeof( SESAction ) )]
    public class VerifyIdentityActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            VerifyIdentityBinder binder = (VerifyIdentityBinder)args.Binder;

            args.Builder.AppendFormat(R.ActivitySDSESVerifyIdentity, binder.Identity, binder.IdentityType);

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
            VerifyIdentityBinder binder = (VerifyIdentityBinder)args.Binder;
            SESSteps.Run(() =>
            {
                // Only a domain has a token; an address is verified without one.
                string identity = binder.RIdentity;
                // For any type other than Domain, RResultVariable is not read and resultVariable
                // stays null.
                string resultVariable = binder.IdentityType == IdentityType.Domain ? binder.RResultVariable : null;
                // VerifyIdentity gets the identity and its type; its return value is not kept when
                // resultVariable is null.
                string token = SESSteps.GetClient(binder, args.Context).VerifyIdentity(identity, binder.IdentityType);
                // Example: IdentityType Domain with a result variable stores the token; any other
                // type stores nothing.
                if (resultVariable != null) args.Context.SetVariable(resultVariable, token);
            });
        }
    }
}
