/*
 * Registers an SQS "create_queue" step that creates a queue and keeps what the client returns in a
 * variable. DescribeStep names the queue and the result variable and then the credential source by
 * Mode. Execute runs inside SQSSteps.Run: it gets a client, calls CreateQueue with the queue name
 * and timeout, and stores the return value under RResultVariable.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.SQS;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols;

namespace BelveNex.Plugins.Amazon.Activities.SQS
{
    [Activity(Id = "create_queue", BinderType = typeof(CreateQueueBinder), BelongsTo = typeof(SQSAction))]
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelSQSCreateQueue", TitleResource = "ActivityTitleSQSCreateQueue", CategoryResource = "SQSCategoryQueue", KeywordsResource = "KeywordSQSCreateQueue", HelpId = 100803)]
    public class CreateQueueActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            CreateQueueBinder binder = (CreateQueueBinder)args.Binder;

            args.Builder.AppendFormat(R.ActivitySDSQSCreateQueue, binder.QueueName);

            args.Builder.AppendFormat(R.ActivitySDSQSStoreQueueBelvenexVariable, binder.ResultVariable);

            //Add In Session details
            if (binder.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);

        } // end method DescribeStep

        public override void Execute(ExecuteStepArgs args)
        {
            CreateQueueBinder binder = (CreateQueueBinder)args.Binder;
            SQSSteps.Run(() =>
            {
                SQSClient client = SQSSteps.GetClient(binder, args.Context);
                // RTimeout is sent to CreateQueue although the summary does not mention a timeout.
                // SetVariable runs only after CreateQueue returns, so a call that throws never
                // sets the variable.
                args.Context.SetVariable(binder.RResultVariable, client.CreateQueue(binder.RQueueName, binder.RTimeout));
            });
        } // end method Execute
    } // end class CreateQueueActivity
} // end namespace BelveNex.Plugins.Amazon.Activities.SQS
