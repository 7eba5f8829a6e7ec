// Replacement for the AWS SDK of that time (stubs/AWSSDK): the first DynamoDB API's document model (Amazon.DynamoDB.DocumentModel), handed on to AWSSDK.DynamoDBv2 v4's low-level calls.
extern alias V4;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Amazon.DynamoDB.Model;
using V4Model = V4::Amazon.DynamoDBv2.Model;
using Item = System.Collections.Generic.Dictionary<string, V4::Amazon.DynamoDBv2.Model.AttributeValue>;

namespace Amazon.DynamoDB.DocumentModel
{
    public enum DynamoDBEntryType
    {
        String,
        Numeric
    }

    /// <summary>In the order of the v4 comparison operators named in Table.Operators.</summary>
    public enum QueryOperator
    {
        Equal,
        LessThanOrEqual,
        LessThan,
        GreaterThanOrEqual,
        GreaterThan,
        BeginsWith,
        Between
    }

    public abstract class DynamoDBEntry
    {
        public virtual Primitive AsPrimitive()
        {
            return this as Primitive;
        }

        public virtual PrimitiveList AsPrimitiveList()
        {
            return this as PrimitiveList;
        }

        internal abstract AttributeValue ToAttributeValue();

        /// <summary>A string, number or set of either; null for the types the first API did not have.</summary>
        internal static DynamoDBEntry FromV4(V4Model.AttributeValue value)
        {
            if (value.S != null) return new Primitive(value.S);
            if (value.N != null) return new Primitive(value.N, true);
            if (value.SS != null) return new PrimitiveList(value.SS, DynamoDBEntryType.String);
            if (value.NS != null) return new PrimitiveList(value.NS, DynamoDBEntryType.Numeric);
            return null;
        }
    }

    /// <summary>One string or number; a number is kept as its text.</summary>
    public class Primitive : DynamoDBEntry
    {
        public Primitive(string value) : this(value, false)
        {
        }

        public Primitive(string value, bool saveAsNumeric)
        {
            Value = value;
            Type = saveAsNumeric ? DynamoDBEntryType.Numeric : DynamoDBEntryType.String;
        }

        public object Value { get; set; }

        public DynamoDBEntryType Type { get; set; }

        private T As<T>()
        {
            return (T)Convert.ChangeType(Value, typeof(T), CultureInfo.InvariantCulture);
        }

        public bool AsBoolean() { return As<bool>(); }
        public byte AsByte() { return As<byte>(); }
        public char AsChar() { return As<char>(); }
        public decimal AsDecimal() { return As<decimal>(); }
        public double AsDouble() { return As<double>(); }
        public short AsShort() { return As<short>(); }
        public int AsInt() { return As<int>(); }
        public long AsLong() { return As<long>(); }
        public sbyte AsSByte() { return As<sbyte>(); }
        public float AsSingle() { return As<float>(); }
        public string AsString() { return As<string>(); }
        public ushort AsUShort() { return As<ushort>(); }
        public uint AsUInt() { return As<uint>(); }
        public ulong AsULong() { return As<ulong>(); }
        public DateTime AsDateTime() { return As<DateTime>(); }

        /// <summary>A set holding this one value.</summary>
        public override PrimitiveList AsPrimitiveList()
        {
            return new PrimitiveList(new[] { Convert.ToString(Value, CultureInfo.InvariantCulture) }, Type);
        }

        internal override AttributeValue ToAttributeValue()
        {
            string text = Convert.ToString(Value, CultureInfo.InvariantCulture);
            return Type == DynamoDBEntryType.Numeric ? new AttributeValue { N = text } : new AttributeValue { S = text };
        }
    }

    /// <summary>A set of strings or of numbers.</summary>
    public class PrimitiveList : DynamoDBEntry
    {
        internal PrimitiveList(IEnumerable<string> values, DynamoDBEntryType type)
        {
            Type = type;
            Entries = values.Select(v => new Primitive(v, type == DynamoDBEntryType.Numeric)).ToList();
        }

        public List<Primitive> Entries { get; set; }

        public DynamoDBEntryType Type { get; set; }

        internal override AttributeValue ToAttributeValue()
        {
            List<string> values = Entries.Select(e => Convert.ToString(e.Value, CultureInfo.InvariantCulture)).ToList();
            return Type == DynamoDBEntryType.Numeric ? new AttributeValue { NS = values } : new AttributeValue { SS = values };
        }
    }

    /// <summary>An item: its attributes by name.</summary>
    public class Document
    {
        private readonly Dictionary<string, DynamoDBEntry> attributes = new Dictionary<string, DynamoDBEntry>();

        public DynamoDBEntry this[string key]
        {
            get { return attributes[key]; }
            set { attributes[key] = value; }
        }

        public List<string> GetAttributeNames()
        {
            return attributes.Keys.ToList();
        }

        /// <summary>The attributes as values to send; an attribute set to null is left out.</summary>
        public Dictionary<string, AttributeValue> ToAttributeMap()
        {
            return attributes.Where(a => a.Value != null).ToDictionary(a => a.Key, a => a.Value.ToAttributeValue());
        }

        internal static Document FromV4(Item item)
        {
            Document document = new Document();
            foreach (KeyValuePair<string, V4Model.AttributeValue> attribute in item)
                document[attribute.Key] = DynamoDBEntry.FromV4(attribute.Value);
            return document;
        }
    }

    /// <summary>A table whose key names were read when it was loaded.</summary>
    public class Table
    {
        private static readonly string[] Operators = { "EQ", "LE", "LT", "GE", "GT", "BEGINS_WITH", "BETWEEN" };

        private readonly AmazonDynamoDBClient client;
        private readonly KeySchema keys;

        private Table(AmazonDynamoDBClient client, string tableName, KeySchema keys)
        {
            this.client = client;
            this.keys = keys;
            TableName = tableName;
        }

        internal string TableName { get; private set; }

        internal V4::Amazon.DynamoDBv2.AmazonDynamoDBClient Service
        {
            get { return client.Service; }
        }

        public static Table LoadTable(AmazonDynamoDBClient client, string tableName)
        {
            DescribeTableResponse response = client.DescribeTable(new DescribeTableRequest { TableName = tableName });
            return new Table(client, tableName, response.DescribeTableResult.Table.KeySchema);
        }

        /// <summary>An item's key: the hash key value, and the range key value when given.</summary>
        internal Item Key(Primitive hashKey, Primitive rangeKey)
        {
            Item key = new Item { { keys.HashKeyElement.AttributeName, hashKey.ToAttributeValue().ToV4() } };
            if (rangeKey != null) key.Add(keys.RangeKeyElement.AttributeName, rangeKey.ToAttributeValue().ToV4());
            return key;
        }

        public DocumentBatchGet CreateBatchGet()
        {
            return new DocumentBatchGet(this);
        }

        /// <summary>The item with this key, or null when there is none.</summary>
        public Document GetItem(Primitive hashKey, Primitive rangeKey)
        {
            Item item = Runtime.V4Call.Wait(() => Service.GetItemAsync(new V4Model.GetItemRequest { TableName = TableName, Key = Key(hashKey, rangeKey) })).Item;
            return item == null || item.Count == 0 ? null : Document.FromV4(item);
        }

        public void DeleteItem(Primitive hashKey, Primitive rangeKey)
        {
            Runtime.V4Call.Wait(() => Service.DeleteItemAsync(new V4Model.DeleteItemRequest { TableName = TableName, Key = Key(hashKey, rangeKey) }));
        }

        /// <summary>The items with the config's hash key whose range key meets its filter, Limit a page.</summary>
        public Search Query(QueryOperationConfig config)
        {
            Dictionary<string, V4Model.Condition> conditions = new Dictionary<string, V4Model.Condition>
            {
                { keys.HashKeyElement.AttributeName, Condition("EQ", new List<AttributeValue> { config.HashKey.ToAttributeValue() }) }
            };
            if (config.Filter != null)
                conditions.Add(keys.RangeKeyElement.AttributeName, Condition(Operators[(int)config.Filter.Operator], config.Filter.Values));

            return new Search(start =>
            {
                V4Model.QueryResponse page = Runtime.V4Call.Wait(() => Service.QueryAsync(new V4Model.QueryRequest
                {
                    TableName = TableName,
                    KeyConditions = conditions,
                    Limit = config.Limit,
                    ExclusiveStartKey = start
                }));
                return Tuple.Create(page.Items, page.LastEvaluatedKey);
            });
        }

        private static V4Model.Condition Condition(string op, List<AttributeValue> values)
        {
            return new V4Model.Condition { ComparisonOperator = op, AttributeValueList = values.Select(v => v.ToV4()).ToList() };
        }

        /// <summary>Every item, Limit a page (the filter holds no conditions).</summary>
        public Search Scan(ScanOperationConfig config)
        {
            return new Search(start =>
            {
                V4Model.ScanResponse page = Runtime.V4Call.Wait(() => Service.ScanAsync(new V4Model.ScanRequest
                {
                    TableName = TableName,
                    Limit = config.Limit,
                    ExclusiveStartKey = start
                }));
                return Tuple.Create(page.Items, page.LastEvaluatedKey);
            });
        }
    }

    /// <summary>Reads several items of one table by key in one request.</summary>
    public class DocumentBatchGet
    {
        private readonly Table table;
        private readonly List<Item> keys = new List<Item>();

        internal DocumentBatchGet(Table table)
        {
            this.table = table;
        }

        public List<string> AttributesToGet { get; set; }

        public List<Document> Results { get; private set; }

        public void AddKey(Primitive hashKey)
        {
            AddKey(hashKey, null);
        }

        public void AddKey(Primitive hashKey, Primitive rangeKey)
        {
            keys.Add(table.Key(hashKey, rangeKey));
        }

        public void Execute()
        {
            V4Model.BatchGetItemResponse response = Runtime.V4Call.Wait(() => table.Service.BatchGetItemAsync(new V4Model.BatchGetItemRequest
            {
                RequestItems = new Dictionary<string, V4Model.KeysAndAttributes>
                {
                    { table.TableName, new V4Model.KeysAndAttributes { Keys = keys, AttributesToGet = AttributesToGet } }
                }
            }));
            List<Item> items;
            // Only this one response is read. Unprocessed keys are not requested again, unlike the
            // SDK's batch get, so Results can miss items.
            Results = response.Responses != null && response.Responses.TryGetValue(table.TableName, out items)
                ? items.Select(Document.FromV4).ToList() : new List<Document>();
        }
    }

    public class QueryOperationConfig
    {
        public int Limit { get; set; }
        public Primitive HashKey { get; set; }
        public RangeFilter Filter { get; set; }
    }

    /// <summary>A condition on the range key: an operator and its one or two values.</summary>
    public class RangeFilter
    {
        public RangeFilter(QueryOperator op, List<AttributeValue> values)
        {
            Operator = op;
            Values = values;
        }

        public QueryOperator Operator { get; private set; }

        public List<AttributeValue> Values { get; private set; }
    }

    public class ScanOperationConfig
    {
        public ScanFilter Filter { get; set; }
        public int Limit { get; set; }
    }

    /// <summary>A scan filter with no conditions: the scan returns every item.</summary>
    public class ScanFilter
    {
    }

    /// <summary>The pages of a query or scan, read one set at a time until IsDone.</summary>
    public class Search
    {
        private readonly Func<Item, Tuple<List<Item>, Item>> nextPage;
        private Item lastKey;

        internal Search(Func<Item, Tuple<List<Item>, Item>> nextPage)
        {
            this.nextPage = nextPage;
        }

        public bool IsDone { get; private set; }

        public List<Document> GetNextSet()
        {
            if (IsDone) return new List<Document>();
            Tuple<List<Item>, Item> page = nextPage(lastKey);
            lastKey = page.Item2;
            IsDone = lastKey == null || lastKey.Count == 0;
            return (page.Item1 ?? new List<Item>()).Select(Document.FromV4).ToList();
        }
    }
}
