/*
 * Registers an SQS "get_queue_attributes" step that reads selected attributes of a queue into a
 * variable. DescribeStep writes the queue URL, the chosen attribute option and the result
 * variable, then the credential source by Mode. Execute runs inside SQSSteps.Run: it gets a
 * client, calls GetQueueAttributes with RQueueURL and the option text, and stores the returned
 * value under RResultVariable.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.SQS;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols;

namespace BelveNex.Plugins.Amazon.Activities.SQS
{
    [Activity(Id = "get_queue_attributes", BinderType = typeof(GetQueueAttributeBinder), BelongsTo = typeof(SQSAction))]
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelSQSGetQueueAttributes", TitleResource = "ActivityTitleSQSGetQueueAttributes", CategoryResource = "SQSCategoryQueue", KeywordsResource = "KeywordSQSGetQueueAttributes", HelpId = 100808)]
    public class GetQueueAttributesActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            GetQueueAttributeBinder binder = (GetQueueAttributeBinder)args.Binder;

            args.Builder.AppendFormat(R.ActivitySDSQSGetQueueAttributes, binder.QueueURL, 
                binder.SQSAttributesOptions.ToString(), binder.ResultVariable);

            //Add In Session details
            if (binder.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);
        } // end method DescribeStep

        public override void Execute(ExecuteStepArgs args)
        {
            GetQueueAttributeBinder binder = (GetQueueAttributeBinder)args.Binder;
            SQSSteps.Run(() =>
            {
                SQSClient client = SQSSteps.GetClient(binder, args.Context);
                // SQSAttributesOptions is passed as its ToString text, the same text the summary
                // shows, and no R-prefixed counterpart is used for it. SetVariable runs only after
                // GetQueueAttributes returns.
                args.Context.SetVariable(binder.RResultVariable, client.GetQueueAttributes(binder.RQueueURL, binder.SQSAttributesOptions.ToString()));
            });
        } // end method Execute
    } // end class GetQueueAttributesActivity
} // end namespace BelveNex.Plugins.Amazon.Activities.SQS
