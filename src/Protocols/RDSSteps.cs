using System;
using System.Collections.Generic;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Constructs.RDS;

namespace BelveNex.Plugins.Amazon.Protocols.RDS
{
    /// <summary>
    /// What the RDS steps share: the client of a step, the mapping of an RDS error, and the
    /// dataset of a list of constructs.
    /// </summary>
    public static class RDSSteps
    {
        public static RDSClient Connect(RDSConfigConstruct config)
        {
            RDSClient c = new RDSClient();
            c.ConnectToAmazon(config);
            return c;
        }

        public static RDSClient GetClient(SessionBinder binder, IContext context)
        {
            return Steps.GetClient(binder, context, () => Connect(Steps.Config<RDSConfigConstruct>(binder)));
        }

        public static void Run(Action calls)
        {
            Steps.Run(AmazonError.RDSFailed, calls);
        }

        /// <summary>The number written in the step, or 0 when none is written.</summary>
        public static int Optional(string text, Func<int> number)
        {
            return string.IsNullOrEmpty(text) ? 0 : number();
        }

        /// <summary>Puts the constructs into the dataset, one column per property, when a dataset is named.</summary>
        public static void SetDataset<T>(IContext context, string name, IEnumerable<T> items)
        {
            if (string.IsNullOrEmpty(name)) return;
            context.SetDataset(name, Steps.ToDataSet(items));
        }
    }
}
