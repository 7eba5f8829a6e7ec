/*
 * Registers an SQS "receive_message" step that pulls messages from a queue and can save them as a
 * dataset. DescribeStep writes the queue URL and adds the dataset, maximum count and visibility
 * timeout only when each of them is non-empty. Execute receives messages with those settings and,
 * when Dataset is set, converts them with SQSSteps.Messages and stores them, all inside
 * SQSSteps.Run.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.SQS;
using BelveNex.Resources.Plugins.Amazon;
using System;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols;
using BelveNex.Plugins.Amazon.Constructs.SQS;
using System.Collections.Generic;

namespace BelveNex.Plugins.Amazon.Activities.SQS
{
    [Activity(Id = "receive_message", BinderType = typeof(ReceiveMessageBinder), BelongsTo = typeof(SQSAction))]
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelSQSReceiveMessage", TitleResource = "ActivityTitleSQSReceiveMessage", CategoryResource = "SQSCategoryMessage", KeywordsResource = "KeywordSQSReceiveMessage", HelpId = 100810)]
    public class ReceiveMessageActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            ReceiveMessageBinder binder = (ReceiveMessageBinder)args.Binder;

            args.Builder.AppendFormat(R.ActivitySDSQSReceiveMessage, binder.QueueURL);

            if(!string.IsNullOrEmpty(binder.Dataset))
            {
                args.Builder.AppendFormat(R.ActivitySDSQSStoreMessageIntoDataSet, binder.Dataset);
            }
            
            if(!String.IsNullOrEmpty(binder.MaxNumber))
            {
                args.Builder.AppendFormat(R.ActivitySDSQSReturnMessages, binder.MaxNumber);
            }
            
            if(!String.IsNullOrEmpty(binder.Timeout))
            {
                args.Builder.AppendFormat(R.ActivitySDSQSSetVisibilityTimeout, binder.Timeout);
            }

            // The attributes setting is always shown.
            args.Builder.AppendFormat(R.ActivitySDSQSReturnMessageAttributes, binder.MessageAttributes.ToString());

            //Add In Session details
            if (binder.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);

        } // end method DescribeStep

        public override void Execute(ExecuteStepArgs args)
        {
            ReceiveMessageBinder binder = (ReceiveMessageBinder)args.Binder;
            SQSSteps.Run(() =>
            {
                SQSClient client = SQSSteps.GetClient(binder, args.Context);
                // MaxNumber and Timeout are optional text fields: when either is null or empty, 0
                // is passed in its place instead of reading RMaxNumber or RTimeout. For example,
                // an empty MaxNumber with Timeout set sends 0 as the count and RTimeout as the
                // timeout.
                List<SQSMessagConstruct> messages = client.ReceiveMessage(binder.RQueueURL,
                    string.IsNullOrEmpty(binder.MaxNumber) ? 0 : binder.RMaxNumber,
                    string.IsNullOrEmpty(binder.Timeout) ? 0 : binder.RTimeout,
                    binder.MessageAttributes.ToString());
                // With no Dataset the messages are still received, but nothing is stored. The
                // dataset is written under Dataset itself, not under an R-prefixed member.
                if (!string.IsNullOrEmpty(binder.Dataset))
                    args.Context.SetDataset(binder.Dataset, SQSSteps.Messages(messages));
            });
        } // end method Execute
    } // end class ReceiveMessageActivity
} // end namespace BelveNex.Plugins.Amazon.Activities.SQS
