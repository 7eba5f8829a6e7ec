/*
 * Registers an SQS "set_queue_attributes" step that applies a set of attributes to a queue.
 * DescribeStep writes only the queue URL, then the session name or the access key by Mode, so the
 * attribute values do not appear in the summary. Execute copies binder.Attributes into a list with
 * ToList and passes it with RQueueURL to SetQueueAttributes inside SQSSteps.Run.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.SQS;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Protocols;
using System.Linq;

namespace BelveNex.Plugins.Amazon.Activities.SQS
{
    [Activity(Id = "set_queue_attributes", BinderType = typeof(SetQueueAttributeBinder), BelongsTo = typeof(SQSAction))]
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelSQSSetQueueAttributes", TitleResource = "ActivityTitleSQSSetQueueAttributes", CategoryResource = "SQSCategoryQueue", KeywordsResource = "KeywordSQSSetQueueAttributes", HelpId = 100813)]
    public class SetQueueAttributesActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            SetQueueAttributeBinder binder = (SetQueueAttributeBinder)args.Binder;

            args.Builder.AppendFormat(R.ActivitySDSQSSetQueueAttributes, binder.QueueURL);

            //Add In Session details
            if (binder.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);
        } // end method DescribeStep

        public override void Execute(ExecuteStepArgs args)
        {
            SetQueueAttributeBinder binder = (SetQueueAttributeBinder)args.Binder;
            // ToList enumerates Attributes into a new list at the moment of the call, which is
            // what the System.Linq import is for.
            SQSSteps.Run(() => SQSSteps.GetClient(binder, args.Context).SetQueueAttributes(binder.RQueueURL, binder.Attributes.ToList()));
        } // end method Execute
    } // end class SetQueueAttributesActivity
} // end namespace BelveNex.Plugins.Amazon.Activities.SQS
