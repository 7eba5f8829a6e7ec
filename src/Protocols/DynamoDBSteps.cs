using System;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Constructs.DynamoDB;

namespace BelveNex.Plugins.Amazon.Protocols.DynamoDB
{
    /// <summary>The client of a DynamoDB step, and its errors as DynamoDBFailed.</summary>
    public static class DynamoDBSteps
    {
        public static DynamoDBClient Connect(DynamoDBConfigConstruct config)
        {
            DynamoDBClient client = new DynamoDBClient();
            client.ConnectToAmazon(config);
            return client;
        }

        public static DynamoDBClient GetClient(SessionBinder binder, IContext context)
        {
            return Steps.GetClient(binder, context, () => Connect(Steps.Config<DynamoDBConfigConstruct>(binder)));
        }

        /// <summary>The key type as the client reads it: "N" for a number, "S" for a string.</summary>
        public static string KeyType(KeyAttributeType type)
        {
            return type == KeyAttributeType.Number ? "N" : "S";
        }

        /// <summary>An item's key: the hash value, and the range value when given, with their types.</summary>
        public static ItemConstruct Key(string table, string hash, KeyAttributeType hashType, string range, KeyAttributeType rangeType)
        {
            return new ItemConstruct
            {
                TableName = table,
                HashAttributeName = hash,
                HashAttributeType = KeyType(hashType),
                RangeAttributeName = range,
                RangeAttributeType = KeyType(rangeType)
            };
        }

        /// <summary>No AmazonError member is named by a DynamoDB error code, so every one is DynamoDBFailed.</summary>
        public static void Run(Action calls)
        {
            Steps.Run(AmazonError.DynamoDBFailed, calls);
        }
    }
}
