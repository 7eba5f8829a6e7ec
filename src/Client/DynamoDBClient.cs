/*
 * Wraps the AWS SDK DynamoDB client for table administration and item reads and writes, and turns
 * every read into the project's DataSet of string rows. ConnectToAmazon must run first, because it
 * stores the AmazonDynamoDBClient that every other instance method calls through. GetItems,
 * GetItem, Query and Scan share one path: each returned Document is flattened by GetDocument into
 * a name-to-string map, while a shared fieldNames dictionary gathers the names seen across all
 * documents. These methods then use those names as the DataSet columns, and they return null when
 * no names were gathered. Key values are read from the construct's "AttributeName" properties, and
 * an "AttributeType" of "n" in any case marks a number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Amazon.DynamoDB;
using BelveNex.Utilities.v11;
using BelveNex.Plugins.Amazon.Constructs.DynamoDB;
using Amazon.DynamoDB.Model;
using Amazon.Runtime;
using Amazon.DynamoDB.DocumentModel;
using BelveNex.Plugins.Amazon.Data;
using BelveNex.Plugins.Types;

namespace BelveNex.Plugins.Amazon.Client
{
    public class DynamoDBClient
    {
        /// <summary>
        /// Null until ConnectToAmazon assigns it, so calling any other instance method before that
        /// fails when it dereferences this field.
        /// </summary>
        private AmazonDynamoDBClient dynamoDBClient;

        /// <summary>
        /// Builds the SDK configuration first and then creates the client with the construct's
        /// access key pair, replacing any client made by an earlier call.
        /// </summary>
        public void ConnectToAmazon(DynamoDBConfigConstruct config)
        {
            AmazonDynamoDBConfig ddbConfig = GetDynamoDBConfiguration(config);
            dynamoDBClient = new AmazonDynamoDBClient(config.AccessKeyID, config.SecretAccessKeyID, ddbConfig);
        }

        /// <summary>
        /// Sends one CreateTableRequest whose key schema, name and provisioned read and write
        /// capacity all come from the construct.
        /// </summary>
        public void CreateTable(CreateTableConstruct construct)
        {
            CreateTableRequest request = new CreateTableRequest();
            request.TableName = construct.Name;
            
            KeySchema keySchema = new KeySchema();
            keySchema.HashKeyElement = new KeySchemaElement();
            keySchema.HashKeyElement.AttributeName = construct.HashAttributeName;
            keySchema.HashKeyElement.AttributeType = construct.HashAttributeType;
            // A range key is added only when both its name and its type are non-empty, so
            // supplying just one of them yields a table with only a hash key.
            if(!String.IsNullOrEmpty(construct.RangeAttributeName) && !String.IsNullOrEmpty(construct.RangeAttributeType))
            {
                keySchema.RangeKeyElement = new KeySchemaElement();
                keySchema.RangeKeyElement.AttributeName = construct.RangeAttributeName;
                keySchema.RangeKeyElement.AttributeType = construct.RangeAttributeType;
            }

            request.KeySchema = keySchema;

            request.ProvisionedThroughput = new ProvisionedThroughput();
            request.ProvisionedThroughput.ReadCapacityUnits = construct.ReadCapacity;
            request.ProvisionedThroughput.WriteCapacityUnits = construct.WriteCapacity;

            CreateTableResponse response = dynamoDBClient.CreateTable(request);
        }

        /// <summary>
        /// Deletes the named table in a single request, with no check that it exists.
        /// </summary>
        public void DeleteTable(string tableName)
        {
            DeleteTableRequest request = new DeleteTableRequest();
            request.TableName = tableName;

            DeleteTableResponse response = dynamoDBClient.DeleteTable(request);
        }

        /// <summary>
        /// A capacity of zero means "leave it out of the request": for example, readCapacity 0 and
        /// writeCapacity 10 send a throughput with only WriteCapacityUnits set to 10.
        /// </summary>
        public void UpdateTable(string tableName, long readCapacity, long writeCapacity)
        {
            UpdateTableRequest request = new UpdateTableRequest();
            request.TableName = tableName;
            request.ProvisionedThroughput = new ProvisionedThroughput();

            if(readCapacity != 0)
                request.ProvisionedThroughput.ReadCapacityUnits = readCapacity;

            if (writeCapacity != 0)
                request.ProvisionedThroughput.WriteCapacityUnits = writeCapacity;

            UpdateTableResponse response = dynamoDBClient.UpdateTable(request);
        }

        public DataSet ListTables()
        {
            // A single "Name" column, with one row for each table name returned across all pages.
            DataSet dataSet = new DataSet("Name");
            // Null on the first pass, so the first request starts from the beginning of the table
            // list.
            string lastEvaluatedTableName = null;
            do
            {
                ListTablesRequest request = new ListTablesRequest();
                // Each request asks for at most 20 names. The loop keeps going while the response
                // reports a last evaluated table name, and starts after it.
                request.Limit = 20;
                request.ExclusiveStartTableName = lastEvaluatedTableName;

                ListTablesResponse response = dynamoDBClient.ListTables(request);
                ListTablesResult result = response.ListTablesResult;
                foreach (string str in result.TableNames)
                    dataSet.Rows.Add(dataSet.CreateRow(str));
                lastEvaluatedTableName = result.LastEvaluatedTableName;
            }
            while (!String.IsNullOrEmpty(lastEvaluatedTableName));

            return dataSet;
        }

        public DataSet DescribeTable(string tableName)
        {
            // Nine columns, and the CreateRow call below supplies its values in this same order.
            DataSet dataSet = new DataSet("Name", "HashKey", "RangeKey", "CreationDateTime", "ItemCount", "SizeBytes", "Status", "ReadCapacity", "WriteCapacity");
            DescribeTableRequest request = new DescribeTableRequest();
            request.TableName = tableName;

            DescribeTableResponse response = dynamoDBClient.DescribeTable(request);

            // If the response, its result or its table is missing, the DataSet is returned with
            // its columns but no rows.
            if (response != null && response.DescribeTableResult != null && response.DescribeTableResult.Table != null)
            {
                TableDescription table = response.DescribeTableResult.Table;

                string hashKey = table.KeySchema.HashKeyElement.AttributeName;
                // Stays empty for tables that have only a hash key, so the RangeKey cell is blank
                // rather than null.
                string rangeKey = string.Empty;
                if (table.KeySchema.RangeKeyElement != null)
                {
                    rangeKey = table.KeySchema.RangeKeyElement.AttributeName;
                }
                
                dataSet.Rows.Add(dataSet.CreateRow(table.TableName, hashKey, rangeKey, table.CreationDateTime, 
                    table.ItemCount, table.TableSizeBytes, table.TableStatus, 
                    table.ProvisionedThroughput.ReadCapacityUnits, table.ProvisionedThroughput.WriteCapacityUnits));
            }

            return dataSet;
        }

        /// <summary>
        /// Builds a batch get holding at most one key, then flattens whatever documents come back
        /// into a DataSet with one column for each attribute name seen.
        /// </summary>
        public DataSet GetItems(GetItemsConstruct construct)
        {
            Table table = Table.LoadTable(dynamoDBClient, construct.TableName);

            DocumentBatchGet batch = table.CreateBatchGet();

            Primitive hashKey = null;
            Primitive rangeKey = null;

            //Hash Key
            if (!String.IsNullOrWhiteSpace(construct.HashAttributeName))
            {
                bool isNumber = false;
                // HashAttributeType is lower-cased before the compare, so "N" and "n" both make
                // the key numeric, and any other type makes it a string.
                if (construct.HashAttributeType.ToLower().Equals("n"))
                    isNumber = true;

                hashKey = new Primitive(construct.HashAttributeName, isNumber);

                //Range Key
                if (!string.IsNullOrWhiteSpace(construct.RangeAttributeName))
                {
                    // isNumber is set again for the range key, so a numeric hash key does not make
                    // the range key numeric.
                    if (construct.RangeAttributeType.ToLower().Equals("n"))
                        isNumber = true;
                    else
                        isNumber = false;
                    rangeKey = new Primitive(construct.RangeAttributeName, isNumber);

                    // With a range key the batch is given a composite key, and otherwise the hash
                    // key alone. When HashAttributeName is blank, no key is added at all.
                    batch.AddKey(hashKey, rangeKey);
                }
                else
                {
                    batch.AddKey(hashKey);
                }
            }

            // Attributes
            if (!String.IsNullOrWhiteSpace(construct.Attributes))
            {
                // The comma split does no trimming, so "a, b" asks for the attributes "a" and "
                // b".
                batch.AttributesToGet = construct.Attributes.Split(',').ToList();
            }

            // Execute
            batch.Execute();

            // Stays null when no document produced any attribute name, and callers get null rather
            // than an empty DataSet.
            DataSet resultset = null;
            Dictionary<string, string> fieldNames = new Dictionary<string, string>();
            List<Dictionary<string, string>> documents = new List<Dictionary<string, string>>();
            foreach (Document item in batch.Results)
            {
                documents.Add(GetDocument(fieldNames, item));
            }

            // Add field headers
            if (fieldNames.Count > 0)
            {
                // Columns are copied from fieldNames.Keys, and each row below walks the same
                // unchanged dictionary, so values line up with their headers.
                string[] fields = new string[fieldNames.Keys.Count];
                fieldNames.Keys.CopyTo(fields, 0);
                resultset = new DataSet(fields);

                foreach (Dictionary<string, string> item in documents)
                {
                    List<string> values = new List<string>();
                    string value;
                    foreach (string fieldname in fieldNames.Keys)
                    {
                        value = string.Empty;
                        // TryGetValue overwrites value with null when the document lacks the
                        // field, so a missing attribute ends up as null in the row, not as the
                        // empty string set just before.
                        item.TryGetValue(fieldname, out value);
                        values.Add(value);
                    }
                    resultset.Rows.Add(resultset.CreateRow(values.ToArray()));
                }
            }

            return resultset;
        }

        /// <summary>
        /// Reads one item by hash key and an optional range key, and returns a one-row DataSet or
        /// null.
        /// </summary>
        public DataSet GetItem(ItemConstruct construct)
        {
            Table table = Table.LoadTable(dynamoDBClient, construct.TableName);

            Primitive hashKey = null;
            Primitive rangeKey = null;

            //Hash Key
            if (!String.IsNullOrWhiteSpace(construct.HashAttributeName))
            {
                bool isNumber = false;
                if (construct.HashAttributeType.ToLower().Equals("n"))
                    isNumber = true;

                hashKey = new Primitive(construct.HashAttributeName, isNumber);

                //Range Key
                if (!string.IsNullOrWhiteSpace(construct.RangeAttributeName))
                {
                    if (construct.RangeAttributeType.ToLower().Equals("n"))
                        isNumber = true;
                    else
                        isNumber = false;
                    // rangeKey stays null when no range name is given, and GetItem below is then
                    // called with only the hash key value filled.
                    rangeKey = new Primitive(construct.RangeAttributeName, isNumber);
                }
            }

            DataSet resultset = null;
            Dictionary<string, string> fieldNames = new Dictionary<string, string>();
            List<Dictionary<string, string>> documents = new List<Dictionary<string, string>>();

            // A null result adds no document, which leaves fieldNames empty and makes the method
            // return null.
            Document item = table.GetItem(hashKey, rangeKey);
            if(item != null)
                documents.Add(GetDocument(fieldNames, item));

            // Add field headers
            if (fieldNames.Count > 0)
            {
                string[] fields = new string[fieldNames.Keys.Count];
                fieldNames.Keys.CopyTo(fields, 0);
                resultset = new DataSet(fields);

                foreach (Dictionary<string, string> document in documents)
                {
                    List<string> values = new List<string>();
                    string value;
                    foreach (string fieldname in fieldNames.Keys)
                    {
                        value = string.Empty;
                        document.TryGetValue(fieldname, out value);
                        values.Add(value);
                    }
                    resultset.Rows.Add(resultset.CreateRow(values.ToArray()));
                }
            }

            return resultset;
        }

        /// <summary>
        /// Builds a Document from the construct's attributes and sends it as a PutItem, made
        /// conditional on the hash key when Overwrite is false.
        /// </summary>
        public void CreateItem(ItemConstruct construct)
        {
            PutItemRequest request = new PutItemRequest();
            request.TableName = construct.TableName;
            request.Item = new Dictionary<string, AttributeValue>();

            Document document = new Document();

            foreach (Data.Attribute attribute in construct.ItemAttribute)
            {
                // The dynamic cast makes the Document indexer pick its overload at run time from
                // the actual type CreatePrimitive returned, a Primitive or a PrimitiveList.
                document[attribute.Name] = (dynamic)CreatePrimitive(attribute.Type, attribute.Value);
            }

            request.Item = document.ToAttributeMap();

            //Always the hash key must be unique
            if (!construct.Overwrite)
            {
                // The table is described first only to learn the name of its hash key attribute,
                // which the condition below needs.
                DescribeTableRequest describeRequest = new DescribeTableRequest();
                describeRequest.TableName = construct.TableName;

                DescribeTableResponse response = dynamoDBClient.DescribeTable(describeRequest);
                request.Expected = new Dictionary<string, ExpectedAttributeValue>();

                if (response != null && response.DescribeTableResult != null && response.DescribeTableResult.Table != null)
                {
                    TableDescription table = response.DescribeTableResult.Table;

                    string hashKey = table.KeySchema.HashKeyElement.AttributeName;
                    
                    // Expecting the hash key attribute not to exist turns the put into a
                    // conditional write, so the service rejects it when an item with that key is
                    // already stored. If the describe result is missing, Expected stays empty and
                    // the put is unconditional.
                    request.Expected.Add(hashKey, new ExpectedAttributeValue()
                    {
                        Exists = false
                    });
                }
            }

            PutItemResponse itemResponse = dynamoDBClient.PutItem(request);
        }

        /// <summary>
        /// Builds the keys the same way as GetItem and deletes the matching item through the
        /// document model Table.
        /// </summary>
        public void DeleteItem(ItemConstruct construct)
        {
            Table table = Table.LoadTable(dynamoDBClient, construct.TableName);

            Primitive hashKey = null;
            Primitive rangeKey = null;

            //Hash Key
            if (!String.IsNullOrWhiteSpace(construct.HashAttributeName))
            {
                bool isNumber = false;
                if (construct.HashAttributeType.ToLower().Equals("n"))
                    isNumber = true;

                hashKey = new Primitive(construct.HashAttributeName, isNumber);

                //Range Key
                if (!string.IsNullOrWhiteSpace(construct.RangeAttributeName))
                {
                    if (construct.RangeAttributeType.ToLower().Equals("n"))
                        isNumber = true;
                    else
                        isNumber = false;
                    rangeKey = new Primitive(construct.RangeAttributeName, isNumber);
                }
            }

            table.DeleteItem(hashKey, rangeKey);
        }

        /// <summary>
        /// Queries by hash key with an optional range condition, reading pages of up to 50 items
        /// until the search is done, then flattens them like the other read methods.
        /// </summary>
        public DataSet Query(ItemConstruct construct)
        {
            Table table = Table.LoadTable(dynamoDBClient, construct.TableName);

            QueryOperationConfig config = new QueryOperationConfig();
            config.Limit = 50;
            // The hash key value comes from HashAttributeName; it starts as a string and becomes
            // Numeric only when the type is "n".
            config.HashKey = new Primitive(construct.HashAttributeName);
            if(construct.HashAttributeType.ToLower().Equals("n"))
                config.HashKey.Type = DynamoDBEntryType.Numeric;

            if (!string.IsNullOrWhiteSpace(construct.RangeAttributeName))
            {
                // Operator is cast straight to QueryOperator, so its numeric value must match that
                // enum's members.
                QueryOperator op = (QueryOperator)construct.Operator;
                List<AttributeValue> attributes = new List<AttributeValue>();

                // For any operator other than Between, the whole RangeAttributeName is one
                // comparison value.
                if (op != QueryOperator.Between)
                {
                    AttributeValue attribute = new AttributeValue();
                    if (construct.RangeAttributeType.ToLower().Equals("n"))
                        attribute.N = construct.RangeAttributeName;
                    else
                        attribute.S = construct.RangeAttributeName;

                    attributes.Add(attribute);
                }
                else
                {
                    // For Between the value is split on commas into bounds: "10,20" with type "n"
                    // gives N "10" and N "20".
                    foreach(string value in construct.RangeAttributeName.Split(','))
                    {
                        AttributeValue attribute = new AttributeValue();
                        if (construct.RangeAttributeType.ToLower().Equals("n"))
                            attribute.N = value;
                        else
                            attribute.S = value;

                        attributes.Add(attribute);
                    }
                }

                config.Filter = new RangeFilter(op, attributes);
            }

            Search search = table.Query(config);

            DataSet resultset = null;
            Dictionary<string, string> fieldNames = new Dictionary<string, string>();

            List<Dictionary<string, string>> documents = new List<Dictionary<string, string>>();
            List<Document> items = new List<Document>();
            // do-while makes sure the first page is always fetched, and the loop then continues
            // until IsDone reports no more pages.
            do
            {
                items = search.GetNextSet();
                foreach (Document item in items)
                    documents.Add(GetDocument(fieldNames, item));
            }
            while (!search.IsDone);
          
            // Add field headers
            if (fieldNames.Count > 0)
            {
                string[] fields = new string[fieldNames.Keys.Count];
                fieldNames.Keys.CopyTo(fields, 0);
                resultset = new DataSet(fields);

                foreach (Dictionary<string, string> document in documents)
                {
                    List<string> values = new List<string>();
                    string value;
                    foreach (string fieldname in fieldNames.Keys)
                    {
                        value = string.Empty;
                        document.TryGetValue(fieldname, out value);
                        values.Add(value);
                    }
                    resultset.Rows.Add(resultset.CreateRow(values.ToArray()));
                }
            }

            return resultset;
        }

        /// <summary>
        /// Reads the whole table: the ScanFilter has no conditions, and Limit only sets the page
        /// size of 50, since the loop below keeps fetching until the search is done.
        /// </summary>
        public DataSet Scan(string tableName)
        {
            Table table = Table.LoadTable(dynamoDBClient, tableName);

            ScanFilter filter = new ScanFilter();
            ScanOperationConfig config = new ScanOperationConfig()
            {
                Filter = filter,
                Limit = 50
            };
            
            Search search = table.Scan(config);

            DataSet resultset = null;
            Dictionary<string, string> fieldNames = new Dictionary<string, string>();

            List<Dictionary<string, string>> documents = new List<Dictionary<string, string>>();
            List<Document> items = new List<Document>();

            do
            {
                items = search.GetNextSet();
                foreach (Document item in items)
                    documents.Add(GetDocument(fieldNames, item));
            }
            while (!search.IsDone);

            // Add field headers
            if (fieldNames.Count > 0)
            {
                string[] fields = new string[fieldNames.Keys.Count];
                fieldNames.Keys.CopyTo(fields, 0);
                resultset = new DataSet(fields);

                foreach (Dictionary<string, string> document in documents)
                {
                    List<string> values = new List<string>();
                    string value;
                    foreach (string fieldname in fieldNames.Keys)
                    {
                        value = string.Empty;
                        document.TryGetValue(fieldname, out value);
                        values.Add(value);
                    }
                    resultset.Rows.Add(resultset.CreateRow(values.ToArray()));
                }
            }

            return resultset;
        }

        #region Private Methods

        /// <summary>
        /// Copies each optional setting onto a fresh AmazonDynamoDBConfig only when its string is
        /// non-empty, so blank settings keep the SDK defaults.
        /// </summary>
        private static AmazonDynamoDBConfig GetDynamoDBConfiguration(DynamoDBConfigConstruct config)
        {
            AmazonDynamoDBConfig dynamoDBConfig = new AmazonDynamoDBConfig();

            if (!string.IsNullOrEmpty(config.ServiceURL))
                dynamoDBConfig.ServiceURL = config.ServiceURL;

            if (!string.IsNullOrEmpty(config.UserAgent))
                dynamoDBConfig.UserAgent = config.UserAgent;

            if (!string.IsNullOrEmpty(config.ProxyHost))
                dynamoDBConfig.ProxyHost = config.ProxyHost;

            // Convert.ToInt32 throws a FormatException for a non-numeric port, so a bad value
            // stops ConnectToAmazon before any client is created.
            if (!string.IsNullOrEmpty(config.ProxyPort))
                dynamoDBConfig.ProxyPort = Convert.ToInt32(config.ProxyPort);

            if (!string.IsNullOrEmpty(config.ProxyUsername))
                dynamoDBConfig.ProxyUsername = config.ProxyUsername;

            if (!string.IsNullOrEmpty(config.ProxyPassword))
                dynamoDBConfig.ProxyPassword = config.ProxyPassword;

            // MaxErrorRetry is parsed the same way and throws a FormatException on text that is
            // not a number.
            if (!string.IsNullOrEmpty(config.MaxErrorRetry))
                dynamoDBConfig.MaxErrorRetry = Convert.ToInt32(config.MaxErrorRetry);

            // The text is turned into a SigningAlgorithm by the StringToEnum extension, with
            // HmacSHA256 passed as its second argument.
            if (!string.IsNullOrEmpty(config.SignatureMethod))
                dynamoDBConfig.SignatureMethod = config.SignatureMethod.StringToEnum(global::Amazon.Runtime.SigningAlgorithm.HmacSHA256);

            if (!string.IsNullOrEmpty(config.SignatureVersion))
                dynamoDBConfig.SignatureVersion = config.SignatureVersion;
            
            return dynamoDBConfig;
        }
        
        /// <summary>
        /// Maps a .NET type name, compared case-insensitively, to the matching Primitive
        /// conversion. For example, ("int32", "42") returns AsInt() of "42", boxed, and an
        /// unrecognised name returns null.
        /// </summary>
        public static object CreateObject(string typeName, string value)
        {
            if (typeName.Equals("Boolean", StringComparison.InvariantCultureIgnoreCase))
                return new Primitive(value).AsBoolean();
            else if (typeName.Equals("Byte", StringComparison.InvariantCultureIgnoreCase))
                return new Primitive(value).AsByte();
            else if (typeName.Equals("Char", StringComparison.InvariantCultureIgnoreCase))
                return new Primitive(value).AsChar();
            else if (typeName.Equals("Decimal", StringComparison.InvariantCultureIgnoreCase))
                return new Primitive(value).AsDecimal();
            else if (typeName.Equals("Double", StringComparison.InvariantCultureIgnoreCase))
                return new Primitive(value).AsDouble();
            else if (typeName.Equals("Int16", StringComparison.InvariantCultureIgnoreCase))
                return new Primitive(value).AsShort();
            else if (typeName.Equals("Int32", StringComparison.InvariantCultureIgnoreCase))
                return new Primitive(value).AsInt();
            else if (typeName.Equals("Int64", StringComparison.InvariantCultureIgnoreCase))
                return new Primitive(value).AsLong();
            else if (typeName.Equals("SByte", StringComparison.InvariantCultureIgnoreCase))
                return new Primitive(value).AsSByte();
            else if (typeName.Equals("Single", StringComparison.InvariantCultureIgnoreCase))
                return new Primitive(value).AsSingle();
            else if (typeName.Equals("String", StringComparison.InvariantCultureIgnoreCase))
                return new Primitive(value).AsString();
            else if (typeName.Equals("UInt16", StringComparison.InvariantCultureIgnoreCase))
                return new Primitive(value).AsUShort();
            else if (typeName.Equals("UInt32", StringComparison.InvariantCultureIgnoreCase))
                return new Primitive(value).AsUInt();
            else if (typeName.Equals("UInt64", StringComparison.InvariantCultureIgnoreCase))
                return new Primitive(value).AsULong();
            else if (typeName.Equals("DateTime", StringComparison.InvariantCultureIgnoreCase))
                return new Primitive(value).AsDateTime();
            else
                return null;
        }

        /// <summary>
        /// Maps the four DynamoDB attribute kinds, compared case-insensitively, to a Primitive:
        /// "Number" and "NumberSet" build numeric primitives, and both set kinds are wrapped
        /// through AsPrimitiveList. Any other name returns null, and a null typeName throws.
        /// </summary>
        public static object CreatePrimitive(string typeName, string value)
        {
            if (typeName.Equals("String", StringComparison.InvariantCultureIgnoreCase))
                return new Primitive(value);
            else if (typeName.Equals("Number", StringComparison.InvariantCultureIgnoreCase))
                return new Primitive(value, true);
            else if (typeName.Equals("StringSet", StringComparison.InvariantCultureIgnoreCase))
                return new Primitive(value).AsPrimitiveList();
            else if (typeName.Equals("NumberSet", StringComparison.InvariantCultureIgnoreCase))
                return new Primitive(value, true).AsPrimitiveList();
            else
                return null;
        }

        /// <summary>
        /// Returns one document's attributes as strings and, as a side effect, adds each name to
        /// fieldNames, whose values are unused; it serves only as the running set of columns across
        /// all documents.
        /// </summary>
        private static Dictionary<string, string> GetDocument(Dictionary<string, string> fieldNames, Document document)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            
            string value;
            DynamoDBEntry dynamoValue;
            foreach (string field in document.GetAttributeNames())
            {
                value = null;
                dynamoValue = document[field];
                // A null entry keeps value as null, so the field is still recorded in both
                // dictionaries.
                if (dynamoValue != null)
                {
                    // Scalars use their raw Value, and a set is joined with commas, so a number
                    // set of 1, 2 and 3 becomes "1,2,3". Any other entry falls back to its own
                    // ToString.
                    if (dynamoValue is Primitive)
                        value = dynamoValue.AsPrimitive().Value.ToString();
                    else if (dynamoValue is PrimitiveList)
                        value = string.Join(",", dynamoValue.AsPrimitiveList().Entries.Select(primitive => primitive.Value).ToArray());
                    else
                        value = dynamoValue.ToString();
                }

                if (!fieldNames.ContainsKey(field))
                    fieldNames.Add(field, string.Empty);

                // Guards against adding the same key twice, which Dictionary.Add would reject with
                // an exception.
                if (!fields.ContainsKey(field))
                    fields.Add(field, value);
            }

            return fields;
        }
        #endregion
    }
}
