/*
 * Registers an SQS "change_message_visibility" step, bound to ChangeMessageBinder, that changes
 * the visibility timeout of one message. DescribeStep writes the timeout and handle, then the
 * queue URL, then the session name or the access key by Mode. Execute calls
 * ChangeMessageVisibility on a client from SQSSteps.GetClient within SQSSteps.Run.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.SQS;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Protocols;

namespace BelveNex.Plugins.Amazon.Activities.SQS
{
    [Activity(Id = "change_message_visibility", BinderType = typeof(ChangeMessageBinder), BelongsTo = typeof(SQSAction))]
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelSQSChangeMessageVisibility", TitleResource = "ActivityTitleSQSChangeMessageVisibility", CategoryResource = "SQSCategoryMessage", KeywordsResource = "KeywordSQSChangeMessageVisibility", HelpId = 100802)]
    public class ChangeMessageVisibilityActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            ChangeMessageBinder binder = (ChangeMessageBinder)args.Binder;

            // The format receives Timeout as its first argument and Handle as its second, so its
            // placeholders are filled in that order.
            args.Builder.AppendFormat(R.ActivitySDSQSChangeMessageVisibility, binder.Timeout, binder.Handle);
            args.Builder.AppendFormat(R.ActivitySDSQSQueueURL, binder.QueueURL);

            //Add In Session details
            if (binder.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);

        } // end method DescribeStep

        public override void Execute(ExecuteStepArgs args)
        {
            ChangeMessageBinder binder = (ChangeMessageBinder)args.Binder;
            // The client call takes queue URL, handle and timeout in that order, which differs
            // from the argument order used in the summary.
            SQSSteps.Run(() => SQSSteps.GetClient(binder, args.Context).ChangeMessageVisibility(binder.RQueueURL, binder.RHandle, binder.RTimeout));
        } // end method Execute
    } // end class ChangeMessageVisibilityActivity
} // end namespace BelveNex.Plugins.Amazon.Activities.SQS
