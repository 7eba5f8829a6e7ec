/*
 * Registers an SQS "list_queues" step that writes queue URLs into a dataset. DescribeStep names
 * the dataset, adds the prefix only when one is set, and then the credential source by Mode.
 * Execute runs inside SQSSteps.Run: it gets a client, lists queues for the binder's Prefix, adds
 * one row per URL to a DataSet created with "QueueUrl", and stores it under RDataset.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.SQS;
using BelveNex.Resources.Plugins.Amazon;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Protocols;
using BelveNex.Plugins.Types;
using System.Collections.Generic;

namespace BelveNex.Plugins.Amazon.Activities.SQS
{
    [Activity(Id = "list_queues", BinderType = typeof(ListQueueBinder), BelongsTo = typeof(SQSAction))]
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelSQSListQueues", TitleResource = "ActivityTitleSQSListQueues", CategoryResource = "SQSCategoryQueue", KeywordsResource = "KeywordSQSListQueues", HelpId = 100809)]
    public class ListQueuesActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            ListQueueBinder binder = (ListQueueBinder)args.Binder;

            args.Builder.AppendFormat(R.ActivitySDSQSListQueues, binder.Dataset);

            // A null or empty Prefix adds no prefix text to the summary.
            if (!string.IsNullOrEmpty(binder.Prefix))
            {
                args.Builder.AppendFormat(R.ActivitySDSQSPrefix, binder.Prefix);
            }

            //Add In Session details
            if (binder.Mode == Provider.Session_Based)
                args.Builder.AppendFormat(R.ActivitySDSession, binder.SessionName);
            else
                args.Builder.AppendFormat(R.ActivitySDAccessKey, binder.AccessKey);
        } // end method DescribeStep

        public override void Execute(ExecuteStepArgs args)
        {
            ListQueueBinder binder = (ListQueueBinder)args.Binder;
            SQSSteps.Run(() =>
            {
                SQSClient client = SQSSteps.GetClient(binder, args.Context);
                DataSet dataSet = new DataSet("QueueUrl");
                // A null result from ListQueues is replaced by an empty list, so the loop adds no
                // rows and an empty dataset is still stored. Prefix is passed as it stands, not
                // through an R-prefixed member.
                foreach (string queueUrl in client.ListQueues(binder.Prefix) ?? new List<string>())
                    dataSet.Rows.Add(dataSet.CreateRow(queueUrl));
                args.Context.SetDataset(binder.RDataset, dataSet);
            });
        } // end method Execute
    } // end class ListQueuesActivity
} // end namespace BelveNex.Plugins.Amazon.Activities.SQS
