/*
 * Sends an email through SES and can keep the returned message id. DescribeStep appends the
 * subject, recipients and sender, then the session or access key. Execute hands the whole binder
 * to SendEmail. The activity's default attribute is BODY.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.SES;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Protocols;

namespace BelveNex.Plugins.Amazon.Activities.SES
{
    [ActivityMetadata(
		ResourceClass = typeof( R ),
		LabelResource = "ActivityLabelSESSendEmail",
		TitleResource = "ActivityTitleSESSendEmail",
		CategoryResource = "SESCategoryEmail",
		KeywordsResource = "KeywordSESSendEmail",
		HelpId = 100605 )]
    [Activity(
		Id = "send_email",
		BinderType = typeof( SendEmailBinder ),
		BelongsTo = typeof( SESAction ),
		DefaultAttribute = "BODY" )]
    public class SendEmailActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            SendEmailBinder binder = (SendEmailBinder)args.Binder;

            args.Builder.AppendFormat(R.ActivitySDSESSendEmail, binder.Subject, binder.To, binder.From);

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
            SendEmailBinder binder = (SendEmailBinder)args.Binder;
            SESSteps.Run(() =>
            {
                // From and To are required; the client reads the rest of the binder itself.
                string from = binder.RFrom, to = binder.RTo;
                // SendEmail gets the whole binder rather than single fields, so any binder setting
                // it reads reaches the request without passing through this method.
                string messageId = SESSteps.GetClient(binder, args.Context).SendEmail(binder);
                // The message id is stored only when a result variable is named; otherwise it is
                // not kept.
                if (!string.IsNullOrEmpty(binder.ResultVariable)) args.Context.SetVariable(binder.ResultVariable, messageId);
            });
        }
    }
}
