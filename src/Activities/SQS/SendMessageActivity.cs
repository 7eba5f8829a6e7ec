/*
 * Registers an SQS "send_message" step that sends one message body to a queue and can record the
 * result. DescribeStep writes the message data and the queue URL, adds the dataset when one is
 * named, and then the credential source by Mode. Execute sends RMessageData to RQueueURL. When
 * Dataset is set, it wraps the returned SQSMessagConstruct in a one-element array so that the
 * SQSSteps.Messages conversion used for received messages can build the dataset.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.SQS;
using BelveNex.Resources.Plugins.Amazon;
using System.Linq;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols;
using BelveNex.Plugins.Amazon.Constructs.SQS;

namespace BelveNex.Plugins.Amazon.Activities.SQS
{
    [Activity(Id = "send_message", BinderType = typeof(SendMessageBinder), BelongsTo = typeof(SQSAction))]
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelSQSSendMessage", TitleResource = "ActivityTitleSQSSendMessage", CategoryResource = "SQSCategoryMessage", KeywordsResource = "KeywordSQSSendMessage", HelpId = 100812)]
    public class SendMessageActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            SendMessageBinder binder = (SendMessageBinder)args.Binder;

            args.Builder.Append(string.Format(R.ActivitySDSQSSendMessage, binder.MessageData, binder.QueueURL));

            if(!string.IsNullOrEmpty(binder.Dataset))
            {
                args.Builder.AppendFormat(R.ActivitySDSQSStoreMessageIntoDataSet, binder.Dataset);
            }

            //Add In Session details
            if (binder.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);

        } // end method DescribeStep

        public override void Execute(ExecuteStepArgs args)
        {
            SendMessageBinder binder = (SendMessageBinder)args.Binder;
            SQSSteps.Run(() =>
            {
                SQSClient client = SQSSteps.GetClient(binder, args.Context);
                SQSMessagConstruct message = client.SendMessage(binder.RQueueURL, binder.RMessageData);
                // An empty Dataset skips the storing step, but the message is still sent. The
                // dataset is stored under Dataset, not under an R-prefixed member.
                if (!string.IsNullOrEmpty(binder.Dataset))
                    args.Context.SetDataset(binder.Dataset, SQSSteps.Messages(new[] { message }));
            });
        } // end method Execute
    } // end class SendMessageActivity
} // end namespace BelveNex.Plugins.Amazon.Activities.SQS
