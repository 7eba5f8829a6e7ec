using System;
using System.Collections.Generic;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Constructs.SQS;
using BelveNex.Plugins.Types;

namespace BelveNex.Plugins.Amazon.Protocols
{
    /// <summary>The client of an SQS step, and its errors as SQS codes (SQSFailed for the rest).</summary>
    public static class SQSSteps
    {
        public static SQSClient Connect(SQSConfigConstruct config)
        {
            SQSClient client = new SQSClient();
            client.ConnectToAmazon(config);
            return client;
        }

        public static SQSClient GetClient(SessionBinder binder, IContext context)
        {
            return Steps.GetClient(binder, context, () => Connect(Steps.Config<SQSConfigConstruct>(binder)));
        }

        public static void Run(Action calls)
        {
            Steps.Run(AmazonError.SQSFailed, calls);
        }

        /// <summary>A dataset of messages, one row each.</summary>
        public static DataSet Messages(IEnumerable<SQSMessagConstruct> messages)
        {
            return Steps.ToDataSet(messages, "MessageId", "ReceiptHandle", "MD5OfBody", "Body", "Attribute");
        }
    }
}
