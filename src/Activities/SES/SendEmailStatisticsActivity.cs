/*
 * Reads the SES sending quota, and optionally the sending statistics, into datasets. DescribeStep
 * appends the result dataset and the session or access key. Execute uses one client for both
 * calls. The quota goes to the result dataset on each successful run, and the statistics go to
 * their own dataset only when one is named.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.SES;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols;

namespace BelveNex.Plugins.Amazon.Activities.SES
{
    [ActivityMetadata(
		ResourceClass = typeof( R ),
		LabelResource = "ActivityLabelSESSendEmailStatistics",
		TitleResource = "ActivityTitleSESSendEmailStatistics",
		CategoryResource = "SESCategoryEmail",
		KeywordsResource = "KeywordSESSendEmailStatistics",
		HelpId = 100606 )]
    [Activity(
		Id = "email_statistics",
		BinderType = typeof( SendEmailStatisticsBinder ),
		BelongsTo = typeof( SESAction ) )]
    public class SendEmailStatisticsActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            SendEmailStatisticsBinder binder = (SendEmailStatisticsBinder)args.Binder;

            args.Builder.AppendFormat(R.ActivitySDSESSendEmailStatistics, binder.ResultDataset);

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
            SendEmailStatisticsBinder binder = (SendEmailStatisticsBinder)args.Binder;
            SESSteps.Run(() =>
            {
                // The result dataset name is read before the client is made.
                string resultDataset = binder.RResultDataset;
                SESClient client = SESSteps.GetClient(binder, args.Context);
                args.Context.SetDataset(resultDataset, client.GetSendQuota());
                // Statistics are requested only after the quota is stored, and only when
                // StatisticsDataset is set, so a run without it makes just the quota call.
                if (!string.IsNullOrEmpty(binder.StatisticsDataset)) args.Context.SetDataset(binder.StatisticsDataset, client.GetSendStatistics());
            });
        }
    }
}
