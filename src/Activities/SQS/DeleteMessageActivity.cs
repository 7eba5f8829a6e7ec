/*
 * Registers an SQS "delete_message" step that removes one message from a queue by its handle.
 * DescribeStep writes the handle and queue URL, then the session name for Session_Based mode or
 * the access key otherwise. Execute calls DeleteMessage with RQueueURL and RHandle on a client
 * from SQSSteps.GetClient, inside SQSSteps.Run.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.SQS;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Protocols;

namespace BelveNex.Plugins.Amazon.Activities.SQS
{
    [Activity(Id = "delete_message", BinderType = typeof(DeleteMessageBinder), BelongsTo = typeof(SQSAction))]
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelSQSDeleteMessage", TitleResource = "ActivityTitleSQSDeleteMessage", CategoryResource = "SQSCategoryMessage", KeywordsResource = "KeywordSQSDeleteMessage", HelpId = 100805)]
    public class DeleteMessageActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            DeleteMessageBinder binder = (DeleteMessageBinder)args.Binder;

            // Handle comes before QueueURL in the summary arguments, which is the reverse of the
            // order DeleteMessage takes them in Execute.
            args.Builder.AppendFormat(R.ActivitySDSQSDeleteMessage, binder.Handle, binder.QueueURL);

            //Add In Session details
            if (binder.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);

        } // end method DescribeStep

        public override void Execute(ExecuteStepArgs args)
        {
            DeleteMessageBinder binder = (DeleteMessageBinder)args.Binder;
            SQSSteps.Run(() => SQSSteps.GetClient(binder, args.Context).DeleteMessage(binder.RQueueURL, binder.RHandle));
        } // end method Execute
    } // end class DeleteMessageActivity
} // end namespace BelveNex.Plugins.Amazon.Activities.SQS
