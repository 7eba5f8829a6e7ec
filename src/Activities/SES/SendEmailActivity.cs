using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.SES;
using BelveNex.Resources.Plugins.Amazon;

namespace BelveNex.Plugins.Amazon.Activities.SES
{
    /// <summary>
    /// Registers the send-email step; BODY is the default attribute, and the summary shows subject,
    /// recipient and sender in that order.
    /// </summary>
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

            // Session mode shows the session name; otherwise the access key is shown.
            if (binder.Mode == Provider.Session_Based)
            {
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            }
            else
            {
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);
            }
        }
    }
}
