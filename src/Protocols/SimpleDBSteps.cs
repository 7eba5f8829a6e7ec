using System;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Constructs.SimpleDB;
using Attribute = BelveNex.Plugins.Amazon.Constructs.Attribute;

namespace BelveNex.Plugins.Amazon.Protocols.SimpleDB
{
    /// <summary>The client of a SimpleDB step, and its errors as SimpleDB codes (SDBFailed for the rest).</summary>
    public static class SimpleDBSteps
    {
        public static SimpleDBClient Connect(SimpleDBConfigConstruct config)
        {
            SimpleDBClient client = new SimpleDBClient();
            client.ConnectToAmazon(config);
            return client;
        }

        public static SimpleDBClient GetClient(SessionBinder binder, IContext context)
        {
            return Steps.GetClient(binder, context, () => Connect(Steps.Config<SimpleDBConfigConstruct>(binder)));
        }

        public static void Run(Action calls)
        {
            Steps.Run(AmazonError.SDBFailed, calls);
        }

        /// <summary>
        /// The condition of a put or delete step, or null without one: Replace carries "has this
        /// value" (true) or "does not exist" (false), as the client reads it.
        /// </summary>
        public static Attribute Condition(bool isCondition, string name, string value, bool isExist)
        {
            return isCondition ? new Attribute { Name = name, Value = value, Replace = isExist } : null;
        }
    }
}
