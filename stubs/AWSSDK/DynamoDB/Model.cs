// Replacement for the AWS SDK of that time (stubs/AWSSDK): the first DynamoDB API's requests, results and values (Amazon.DynamoDB.Model).
extern alias V4;
using System;
using System.Collections.Generic;
using System.Linq;
using V4Model = V4::Amazon.DynamoDBv2.Model;

namespace Amazon.DynamoDB.Model
{
    /// <summary>The first API's key schema: a hash key element and an optional range key element.</summary>
    public class KeySchema
    {
        public KeySchemaElement HashKeyElement { get; set; }
        public KeySchemaElement RangeKeyElement { get; set; }
    }

    public class KeySchemaElement
    {
        public string AttributeName { get; set; }

        /// <summary>"S" or "N".</summary>
        public string AttributeType { get; set; }
    }

    /// <summary>A capacity left unset is not sent.</summary>
    public class ProvisionedThroughput
    {
        public long? ReadCapacityUnits { get; set; }
        public long? WriteCapacityUnits { get; set; }

        internal V4Model.ProvisionedThroughput ToV4()
        {
            return new V4Model.ProvisionedThroughput(ReadCapacityUnits, WriteCapacityUnits);
        }
    }

    public class ProvisionedThroughputDescription
    {
        public long ReadCapacityUnits { get; set; }
        public long WriteCapacityUnits { get; set; }
    }

    public class CreateTableRequest
    {
        public string TableName { get; set; }
        public KeySchema KeySchema { get; set; }
        public ProvisionedThroughput ProvisionedThroughput { get; set; }
    }

    public class CreateTableResponse
    {
    }

    public class DeleteTableRequest
    {
        public string TableName { get; set; }
    }

    public class DeleteTableResponse
    {
    }

    public class UpdateTableRequest
    {
        public string TableName { get; set; }
        public ProvisionedThroughput ProvisionedThroughput { get; set; }
    }

    public class UpdateTableResponse
    {
    }

    public class ListTablesRequest
    {
        public int Limit { get; set; }
        public string ExclusiveStartTableName { get; set; }
    }

    public class ListTablesResponse
    {
        public ListTablesResult ListTablesResult { get; set; }
    }

    public class ListTablesResult
    {
        public List<string> TableNames { get; set; }
        public string LastEvaluatedTableName { get; set; }
    }

    public class DescribeTableRequest
    {
        public string TableName { get; set; }
    }

    public class DescribeTableResponse
    {
        public DescribeTableResult DescribeTableResult { get; set; }
    }

    public class DescribeTableResult
    {
        public TableDescription Table { get; set; }
    }

    public class TableDescription
    {
        public string TableName { get; set; }
        public KeySchema KeySchema { get; set; }
        public DateTime CreationDateTime { get; set; }
        public long ItemCount { get; set; }
        public long TableSizeBytes { get; set; }
        public string TableStatus { get; set; }
        public ProvisionedThroughputDescription ProvisionedThroughput { get; set; }
    }

    public class PutItemRequest
    {
        public string TableName { get; set; }
        public Dictionary<string, AttributeValue> Item { get; set; }
        public Dictionary<string, ExpectedAttributeValue> Expected { get; set; }
    }

    public class PutItemResponse
    {
    }

    /// <summary>A put's condition on an attribute: Exists = false puts only when the item lacks it.</summary>
    public class ExpectedAttributeValue
    {
        /// <summary>
        /// The SDK's ExpectedAttributeValue also has a Value that the stored attribute must equal.
        /// This stub holds only Exists, so a put can check presence alone.
        /// </summary>
        public bool Exists { get; set; }
    }

    /// <summary>One value: a string, a number (as text), or a set of either.</summary>
    public class AttributeValue
    {
        public string S { get; set; }
        public string N { get; set; }
        public List<string> SS { get; set; }
        public List<string> NS { get; set; }

        internal V4Model.AttributeValue ToV4()
        {
            return new V4Model.AttributeValue { S = S, N = N, SS = SS, NS = NS };
        }

        internal static Dictionary<string, V4Model.AttributeValue> ToV4(Dictionary<string, AttributeValue> values)
        {
            return values.ToDictionary(v => v.Key, v => v.Value.ToV4());
        }
    }
}
