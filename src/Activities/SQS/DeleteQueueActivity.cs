/*
 * Registers an SQS "delete_queue" step, configured by DeleteQueueBinder, that deletes the queue at
 * a given URL. DescribeStep writes the queue URL, then the session name for Session_Based mode or
 * the access key for any other mode. Execute gets a client for the binder and context and calls
 * DeleteQueue with RQueueURL inside SQSSteps.Run.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.SQS;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Protocols;

namespace BelveNex.Plugins.Amazon.Activities.SQS
{
    [Activity(Id = "delete_queue", BinderType = typeof(DeleteQueueBinder), BelongsTo = typeof(SQSAction))]
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelSQSDeleteQueue", TitleResource = "ActivityTitleSQSDeleteQueue", CategoryResource = "SQSCategoryQueue", KeywordsResource = "KeywordSQSDeleteQueue", HelpId = 100806)]
    public class DeleteQueueActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            DeleteQueueBinder binder = (DeleteQueueBinder)args.Binder;

            args.Builder.AppendFormat(R.ActivitySDSQSDeleteQueue, binder.QueueURL);

            //Add In Session details
            if (binder.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);

        } // end method DescribeStep

        public override void Execute(ExecuteStepArgs args)
        {
            DeleteQueueBinder binder = (DeleteQueueBinder)args.Binder;
            // No result is stored in the context; the only output of the step is the DeleteQueue
            // call itself.
            SQSSteps.Run(() => SQSSteps.GetClient(binder, args.Context).DeleteQueue(binder.RQueueURL));
        } // end method Execute
    } // end class DeleteQueueActivity
} // end namespace BelveNex.Plugins.Amazon.Activities.SQS
