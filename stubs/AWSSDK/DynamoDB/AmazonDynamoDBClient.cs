// Replacement for the AWS SDK of that time (stubs/AWSSDK): the first DynamoDB API's client and config, handed on to AWSSDK.DynamoDBv2 v4.
extern alias V4;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Amazon.DynamoDB.Model;
using Amazon.Runtime;
using V4Model = V4::Amazon.DynamoDBv2.Model;

namespace Amazon.DynamoDB
{
    /// <summary>The connection settings, written through to the v4 config.</summary>
    public class AmazonDynamoDBConfig
    {
        internal readonly V4::Amazon.DynamoDBv2.AmazonDynamoDBConfig Settings = new V4::Amazon.DynamoDBv2.AmazonDynamoDBConfig
        {
            RegionEndpoint = V4::Amazon.RegionEndpoint.USEast1
        };

        public string ServiceURL
        {
            get { return Settings.ServiceURL; }
            set { Settings.ServiceURL = value; }
        }

        /// <summary>v4 sets its own user agent and appends this to it as the app id.</summary>
        public string UserAgent
        {
            get { return Settings.ClientAppId; }
            set { Settings.ClientAppId = value; }
        }

        public string ProxyHost
        {
            get { return Settings.ProxyHost; }
            set { Settings.ProxyHost = value; }
        }

        public int ProxyPort
        {
            get { return Settings.ProxyPort; }
            set { Settings.ProxyPort = value; }
        }

        public string ProxyUsername { get; set; }

        public string ProxyPassword { get; set; }

        public int MaxErrorRetry
        {
            get { return Settings.MaxErrorRetry; }
            set { Settings.MaxErrorRetry = value; }
        }

        public SigningAlgorithm SignatureMethod
        {
            get { return (SigningAlgorithm)Enum.Parse(typeof(SigningAlgorithm), Settings.SignatureMethod.ToString()); }
            set { Settings.SignatureMethod = (V4::Amazon.Runtime.SigningAlgorithm)Enum.Parse(typeof(V4::Amazon.Runtime.SigningAlgorithm), value.ToString()); }
        }

        /// <summary>Kept only: v4 signs every request with Signature Version 4.</summary>
        public string SignatureVersion { get; set; }
    }

    public class AmazonDynamoDBClient
    {
        internal readonly V4::Amazon.DynamoDBv2.AmazonDynamoDBClient Service;

        public AmazonDynamoDBClient(string awsAccessKeyId, string awsSecretAccessKey, AmazonDynamoDBConfig config)
        {
            if (!string.IsNullOrEmpty(config.ProxyUsername))
                config.Settings.ProxyCredentials = new NetworkCredential(config.ProxyUsername, config.ProxyPassword);
            Service = new V4::Amazon.DynamoDBv2.AmazonDynamoDBClient(awsAccessKeyId, awsSecretAccessKey, config.Settings);
        }


        /// <summary>
        /// This stub returns an empty CreateTableResponse once the v4 call finishes, while the
        /// SDK's client fills CreateTableResult with the new table's description; DeleteTable and
        /// UpdateTable below likewise return empty responses where the SDK's client gives the
        /// table's description.
        /// </summary>
        public CreateTableResponse CreateTable(CreateTableRequest request)
        {
            V4Model.CreateTableRequest create = new V4Model.CreateTableRequest
            {
                TableName = request.TableName,
                KeySchema = new List<V4Model.KeySchemaElement>(),
                AttributeDefinitions = new List<V4Model.AttributeDefinition>(),
                ProvisionedThroughput = request.ProvisionedThroughput.ToV4()
            };
            AddKey(create, request.KeySchema.HashKeyElement, V4::Amazon.DynamoDBv2.KeyType.HASH);
            AddKey(create, request.KeySchema.RangeKeyElement, V4::Amazon.DynamoDBv2.KeyType.RANGE);
            Runtime.V4Call.Wait(() => Service.CreateTableAsync(create));
            return new CreateTableResponse();
        }

        private static void AddKey(V4Model.CreateTableRequest create, KeySchemaElement key, V4::Amazon.DynamoDBv2.KeyType keyType)
        {
            if (key == null) return;
            create.KeySchema.Add(new V4Model.KeySchemaElement(key.AttributeName, keyType));
            create.AttributeDefinitions.Add(new V4Model.AttributeDefinition(key.AttributeName, key.AttributeType));
        }

        public DeleteTableResponse DeleteTable(DeleteTableRequest request)
        {
            Runtime.V4Call.Wait(() => Service.DeleteTableAsync(new V4Model.DeleteTableRequest { TableName = request.TableName }));
            return new DeleteTableResponse();
        }

        public UpdateTableResponse UpdateTable(UpdateTableRequest request)
        {
            Runtime.V4Call.Wait(() => Service.UpdateTableAsync(new V4Model.UpdateTableRequest
            {
                TableName = request.TableName,
                ProvisionedThroughput = request.ProvisionedThroughput.ToV4()
            }));
            return new UpdateTableResponse();
        }

        public ListTablesResponse ListTables(ListTablesRequest request)
        {
            V4Model.ListTablesResponse response = Runtime.V4Call.Wait(() => Service.ListTablesAsync(new V4Model.ListTablesRequest
            {
                Limit = request.Limit,
                ExclusiveStartTableName = request.ExclusiveStartTableName
            }));
            return new ListTablesResponse
            {
                ListTablesResult = new ListTablesResult
                {
                    TableNames = response.TableNames ?? new List<string>(),
                    LastEvaluatedTableName = response.LastEvaluatedTableName
                }
            };
        }

        public DescribeTableResponse DescribeTable(DescribeTableRequest request)
        {
            V4Model.TableDescription table = Runtime.V4Call.Wait(() => Service.DescribeTableAsync(new V4Model.DescribeTableRequest { TableName = request.TableName })).Table;
            return new DescribeTableResponse
            {
                DescribeTableResult = new DescribeTableResult
                {
                    Table = new TableDescription
                    {
                        TableName = table.TableName,
                        KeySchema = new KeySchema
                        {
                            HashKeyElement = KeyOf(table, V4::Amazon.DynamoDBv2.KeyType.HASH),
                            RangeKeyElement = KeyOf(table, V4::Amazon.DynamoDBv2.KeyType.RANGE)
                        },
                        CreationDateTime = table.CreationDateTime ?? DateTime.MinValue,
                        ItemCount = table.ItemCount ?? 0,
                        TableSizeBytes = table.TableSizeBytes ?? 0,
                        TableStatus = table.TableStatus == null ? null : table.TableStatus.Value,
                        ProvisionedThroughput = new ProvisionedThroughputDescription
                        {
                            ReadCapacityUnits = table.ProvisionedThroughput.ReadCapacityUnits ?? 0,
                            WriteCapacityUnits = table.ProvisionedThroughput.WriteCapacityUnits ?? 0
                        }
                    }
                }
            };
        }

        /// <summary>The hash or range key element of a v4 table, its type read from the attribute definitions; null when the table has none.</summary>
        private static KeySchemaElement KeyOf(V4Model.TableDescription table, V4::Amazon.DynamoDBv2.KeyType keyType)
        {
            V4Model.KeySchemaElement key = table.KeySchema.FirstOrDefault(k => k.KeyType == keyType);
            if (key == null) return null;
            V4Model.AttributeDefinition definition = table.AttributeDefinitions.First(d => d.AttributeName == key.AttributeName);
            return new KeySchemaElement { AttributeName = key.AttributeName, AttributeType = definition.AttributeType.Value };
        }

        public PutItemResponse PutItem(PutItemRequest request)
        {
            V4Model.PutItemRequest put = new V4Model.PutItemRequest
            {
                TableName = request.TableName,
                Item = AttributeValue.ToV4(request.Item)
            };
            // Only the Exists flag of each expected entry reaches the service here, whereas the
            // SDK's client also sends the expected value with it.
            if (request.Expected != null)
                put.Expected = request.Expected.ToDictionary(e => e.Key, e => new V4Model.ExpectedAttributeValue { Exists = e.Value.Exists });
            Runtime.V4Call.Wait(() => Service.PutItemAsync(put));
            // An empty PutItemResponse comes back whatever the request asked for, where the SDK's
            // client returns a PutItemResult with the consumed capacity and any old attributes
            // requested.
            return new PutItemResponse();
        }
    }
}
