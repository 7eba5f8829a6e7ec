/*
 * Wraps the AWS SDK's SQS and SimpleDB clients, turning strings and the plugin's constructs into
 * SDK requests and responses back into constructs or strings. Each wrapper holds one SDK client
 * field that ConnectToAmazon creates from the keys and a config built by a private helper. Every
 * other method dereferences that field, so ConnectToAmazon must run first or the call throws
 * NullReferenceException. Comma lists are split into name lists, zero or empty arguments keep SDK
 * defaults, and returned attribute sets are flattened into '&'-joined name=value pairs.
 */
using Amazon;
using Amazon.SimpleDB;
using Amazon.SQS;
using System;
using System.Collections.Generic;
using Amazon.SimpleDB.Model;
using BelveNex.Plugins.Amazon.Constructs.SimpleDB;
using Amazon.SQS.Model;
using BelveNex.Plugins.Amazon.Constructs.SQS;
using BelveNex.Plugins.Amazon.Constructs;
using Attribute = BelveNex.Plugins.Amazon.Constructs.Attribute;

namespace BelveNex.Plugins.Amazon.Client
{
    /// <summary>
    /// One instance holds one SQS connection. Queues are addressed by the URL that CreateQueue or
    /// ListQueues return, and messages by the receipt handle that ReceiveMessage hands out.
    /// </summary>
    public class SQSClient
    {
        #region private variable
        private AmazonSQS sqsClient;
        #endregion
        /// <summary>
        /// Calling this again replaces the client, so later calls use the new keys and settings.
        /// </summary>
        public void ConnectToAmazon(SQSConfigConstruct config)
        {
            AmazonSQSConfig sqsConfig = GetSQSConfiguration(config);  // sqsConfig --> Set the ServiceURL and other parameters required by user
            sqsClient = AWSClientFactory.CreateAmazonSQSClient(config.AccessKeyID, config.SecretAccessKeyID, sqsConfig);
        }
        public string CreateQueue(string queueName, int visibilityTimeout)
        {
            CreateQueueRequest request = new CreateQueueRequest();
            request.QueueName = queueName;
            // A zero timeout leaves DefaultVisibilityTimeout unset, so the queue gets the service
            // default; an explicit zero cannot be requested through this method.
            if (visibilityTimeout != 0) request.DefaultVisibilityTimeout = visibilityTimeout;
            CreateQueueResponse response = sqsClient.CreateQueue(request);
            // The method returns string.Empty, not null, when the response carries no result or no
            // URL.
            string queueUrl = string.Empty;
            if (response.IsSetCreateQueueResult())
            {
                if (response.CreateQueueResult.IsSetQueueUrl())
                {
                    queueUrl = response.CreateQueueResult.QueueUrl;
                }
            }
            return queueUrl;
        }
        public List<string> ListQueues(string prefix)
        {
            ListQueuesRequest request = new ListQueuesRequest();
            // An empty or null prefix lists queues without a name filter. The method returns the
            // SDK's own URL list, or null when the response carries no result.
            if (!string.IsNullOrEmpty(prefix)) request.QueueNamePrefix = prefix;
            ListQueuesResponse response = sqsClient.ListQueues(request);
            if (response.IsSetListQueuesResult())
            {
                ListQueuesResult listQueuesResult = response.ListQueuesResult;
                return listQueuesResult.QueueUrl;
            }
            return null;
        }
        public void DeleteQueue(string queueUrl)
        {
            DeleteQueueRequest request = new DeleteQueueRequest();
            request.QueueUrl = queueUrl;
            DeleteQueueResponse response = sqsClient.DeleteQueue(request);
        }
        /// <summary>
        /// Only the body MD5 and the message ID are copied back; the construct's other fields stay
        /// at their defaults.
        /// </summary>
        public SQSMessagConstruct SendMessage(string queueUrl, string messageBody)
        {
            SQSMessagConstruct sqsMessage = new SQSMessagConstruct();
            SendMessageRequest request = new SendMessageRequest();
            request.QueueUrl = queueUrl;
            request.MessageBody = messageBody;
            SendMessageResponse response = sqsClient.SendMessage(request);
            if (response.IsSetSendMessageResult())
            {
                if (response.SendMessageResult.IsSetMD5OfMessageBody()) sqsMessage.MD5OfBody = response.SendMessageResult.MD5OfMessageBody;
                if (response.SendMessageResult.IsSetMessageId()) sqsMessage.MessageId = response.SendMessageResult.MessageId;
            }
            return sqsMessage;
        }
        /// <summary>
        /// A maxNumberOfMessages or visibilityTimeout of zero stays unset so service defaults
        /// apply. The attributes argument is split on commas without trimming, so "A, B" requests
        /// "A" and " B".
        /// </summary>
        public List<SQSMessagConstruct> ReceiveMessage(string queueUrl, decimal maxNumberOfMessages, decimal visibilityTimeout, string attributes)
        {
            List<SQSMessagConstruct> sqsMessages = new List<SQSMessagConstruct>();
            ReceiveMessageRequest request = new ReceiveMessageRequest();
            request.QueueUrl = queueUrl;
            if (maxNumberOfMessages != 0) request.MaxNumberOfMessages = maxNumberOfMessages;
            if (visibilityTimeout != 0) request.VisibilityTimeout = visibilityTimeout;
            if (!string.IsNullOrEmpty(attributes))
            {
                List<string> lstAttributes = new List<string>();
                lstAttributes.AddRange(attributes.Split(','));
                request.AttributeName = lstAttributes;
            }
            ReceiveMessageResponse response = sqsClient.ReceiveMessage(request);
            if (response.IsSetReceiveMessageResult())
            {
                ReceiveMessageResult receiveMessageResult = response.ReceiveMessageResult;
                // Each message becomes one construct, even when none of its fields are set.
                foreach (Message msg in receiveMessageResult.Message)
                {
                    SQSMessagConstruct sqsMessage = new SQSMessagConstruct();
                    if (msg.IsSetBody()) sqsMessage.Body = msg.Body;
                    if (msg.IsSetMD5OfBody()) sqsMessage.MD5OfBody = msg.MD5OfBody;
                    if (msg.IsSetMessageId()) sqsMessage.MessageId = msg.MessageId;
                    if (msg.IsSetReceiptHandle()) sqsMessage.ReceiptHandle = msg.ReceiptHandle;
                    foreach (global::Amazon.SQS.Model.Attribute attribute in msg.Attribute)
                    {
                        string attributeName = string.Empty;
                        string attributeValue = string.Empty;
                        if (attribute.IsSetName())
                        {
                            attributeName = attribute.Name;
                        }
                        if (attribute.IsSetValue())
                        {
                            attributeValue = attribute.Value;
                        }
                        // Attributes are flattened into one string: pairs A=1 and B=2 give
                        // "A=1&B=2". The '&' is skipped only while Attribute still equals
                        // string.Empty, and an unset name or value becomes empty, giving for
                        // example "=2".
                        if (sqsMessage.Attribute != string.Empty)
                        {
                            sqsMessage.Attribute += string.Format("&{0}={1}", attributeName, attributeValue);
                        }
                        else
                        {
                            sqsMessage.Attribute += string.Format("{0}={1}", attributeName, attributeValue);
                        }
                    }
                    sqsMessages.Add(sqsMessage);
                }
            }
            return sqsMessages;
        }
        /// <summary>
        /// The receipt handle comes from a ReceiveMessage result; SQS identifies the message to
        /// delete by it, not by message ID.
        /// </summary>
        public void DeleteMessage(string queueUrl, string receiptHandle)
        {
            DeleteMessageRequest request = new DeleteMessageRequest();
            request.QueueUrl = queueUrl;
            request.ReceiptHandle = receiptHandle;
            DeleteMessageResponse response = sqsClient.DeleteMessage(request);
        }
        /// <summary>
        /// actionName and awsAccount are comma lists, each split without trimming, so
        /// "SendMessage,ReceiveMessage" gives two actions. An empty string leaves that list unset
        /// on the request.
        /// </summary>
        public void AddPermission(string queueUrl, string label, string actionName, string awsAccount)
        {
            AddPermissionRequest request = new AddPermissionRequest();
            request.QueueUrl = queueUrl;
            request.Label = label;
            if (!string.IsNullOrEmpty(actionName))
            {
                List<string> lstActionName = new List<string>();
                lstActionName.AddRange(actionName.Split(','));
                request.ActionName = lstActionName;
            }
            if (!string.IsNullOrEmpty(awsAccount))
            {
                List<string> lstAwsAccount = new List<string>();
                lstAwsAccount.AddRange(awsAccount.Split(','));
                request.AWSAccountId = lstAwsAccount;
            }

            AddPermissionResponse response = sqsClient.AddPermission(request);
        }
        /// <summary>
        /// The label names the permission set that AddPermission added under the same label.
        /// </summary>
        public void RemovePermission(string queueUrl, string label)
        {
            RemovePermissionRequest request = new RemovePermissionRequest();
            request.QueueUrl = queueUrl;
            request.Label = label;
            RemovePermissionResponse response = sqsClient.RemovePermission(request);
        }
        /// <summary>
        /// Returns the queue's attributes as one '&amp;'-joined string, for example "A=1&amp;B=2",
        /// or string.Empty when the response has none. The attributes argument is a comma list of
        /// names to fetch and stays unset when empty.
        /// </summary>
        public string GetQueueAttributes(string queueUrl, string attributes)
        {
            string queueAttributes = string.Empty;
            GetQueueAttributesRequest request = new GetQueueAttributesRequest();
            request.QueueUrl = queueUrl;
            if (!string.IsNullOrEmpty(attributes))
            {
                List<string> lstAttributes = new List<string>();
                lstAttributes.AddRange(attributes.Split(','));
                request.AttributeName = lstAttributes;
            }
            GetQueueAttributesResponse response = sqsClient.GetQueueAttributes(request);
            if (response.IsSetGetQueueAttributesResult())
            {
                if (response.GetQueueAttributesResult.IsSetAttribute())
                {
                    foreach (global::Amazon.SQS.Model.Attribute attribute in response.GetQueueAttributesResult.Attribute)
                    {
                        string attributeName = string.Empty;
                        string attributeValue = string.Empty;
                        if (attribute.IsSetName())
                        {
                            attributeName = attribute.Name;
                        }
                        if (attribute.IsSetValue())
                        {
                            attributeValue = attribute.Value;
                        }
                        if (queueAttributes != string.Empty)
                        {
                            queueAttributes += string.Format("&{0}={1}", attributeName, attributeValue);
                        }
                        else
                        {
                            queueAttributes += string.Format("{0}={1}", attributeName, attributeValue);
                        }
                    }
                }
            }
            return queueAttributes;
        }
        /// <summary>
        /// A null or empty list sends the request with no attributes. Each construct is mapped by
        /// Name and Value only.
        /// </summary>
        public void SetQueueAttributes(string queueUrl, List<Attribute> attributes)
        {
            SetQueueAttributesRequest request = new SetQueueAttributesRequest();
            request.QueueUrl = queueUrl;
            if ((attributes != null) && (attributes.Count > 0))
            {
                List<global::Amazon.SQS.Model.Attribute> lstAttr = new List<global::Amazon.SQS.Model.Attribute>();
                foreach (Attribute attrConstruct in attributes)
                {
                    global::Amazon.SQS.Model.Attribute attr = new global::Amazon.SQS.Model.Attribute();
                    attr.Name = attrConstruct.Name;
                    attr.Value = attrConstruct.Value;
                    lstAttr.Add(attr);
                }
                request.Attribute = lstAttr;
            }
            SetQueueAttributesResponse response = sqsClient.SetQueueAttributes(request);
        }
        /// <summary>
        /// Changes the timeout of the message received under receiptHandle. Unlike ReceiveMessage,
        /// a zero is passed through as given.
        /// </summary>
        public void ChangeMessageVisibility(string queueUrl, string receiptHandle, decimal visibilityTimeout)
        {
            ChangeMessageVisibilityRequest request = new ChangeMessageVisibilityRequest();
            request.QueueUrl = queueUrl;
            request.ReceiptHandle = receiptHandle;
            request.VisibilityTimeout = visibilityTimeout;
            ChangeMessageVisibilityResponse response = sqsClient.ChangeMessageVisibility(request);
        }
        /// <summary>
        /// Copies only non-empty settings so that SDK defaults survive. ProxyPort and MaxErrorRetry
        /// go through Convert.ToInt32, which throws FormatException for text such as "80a" and
        /// OverflowException beyond the Int32 range.
        /// </summary>
        private static AmazonSQSConfig GetSQSConfiguration(SQSConfigConstruct config)
        {
            AmazonSQSConfig sqsConfig = new AmazonSQSConfig();
            if (!string.IsNullOrEmpty(config.ServiceURL)) sqsConfig.ServiceURL = config.ServiceURL;
            if (!string.IsNullOrEmpty(config.UserAgent)) sqsConfig.UserAgent = config.UserAgent;
            if (!string.IsNullOrEmpty(config.ProxyHost)) sqsConfig.ProxyHost = config.ProxyHost;
            if (!string.IsNullOrEmpty(config.ProxyPort)) sqsConfig.ProxyPort = Convert.ToInt32(config.ProxyPort);
            if (!string.IsNullOrEmpty(config.ProxyUsername)) sqsConfig.ProxyUsername = config.ProxyUsername;
            if (!string.IsNullOrEmpty(config.ProxyPassword)) sqsConfig.ProxyPassword = config.ProxyPassword;
            if (!string.IsNullOrEmpty(config.MaxErrorRetry)) sqsConfig.MaxErrorRetry = Convert.ToInt32(config.MaxErrorRetry);
            if (!string.IsNullOrEmpty(config.SignatureMethod)) sqsConfig.SignatureMethod = config.SignatureMethod;
            if (!string.IsNullOrEmpty(config.SignatureVersion)) sqsConfig.SignatureVersion = config.SignatureVersion;
            return sqsConfig;
        }
    }

    /// <summary>
    /// Follows the same pattern for SimpleDB: domains hold named items, and items hold name/value
    /// attributes. ConnectToAmazon appears after the operations but must still be called before any
    /// of them.
    /// </summary>
    public class SimpleDBClient
    {
        #region private variable
        private AmazonSimpleDB simpleDBClient;
        #endregion
        public void CreateDomain(string domainName)
        {
            CreateDomainRequest request = new CreateDomainRequest();
            request.DomainName = domainName;
            CreateDomainResponse response = simpleDBClient.CreateDomain(request);
        }
        /// <summary>
        /// Pages through domain names: pass the returned returnNextToken as nextToken to get the
        /// next page. It is string.Empty when no page follows. The method returns null, not an
        /// empty list, when the page holds no names. A maxNumberOfDomains of zero or less leaves
        /// the limit unset.
        /// </summary>
        public List<string> ListDomains(decimal maxNumberOfDomains, string nextToken, out string returnNextToken)
        {
            ListDomainsRequest request = new ListDomainsRequest();
            returnNextToken = string.Empty;

            if (maxNumberOfDomains > 0) request.MaxNumberOfDomains = maxNumberOfDomains;
            if (!string.IsNullOrEmpty(nextToken)) request.NextToken = nextToken;

            ListDomainsResponse response = simpleDBClient.ListDomains(request);
            if (response.IsSetListDomainsResult())
            {
                ListDomainsResult listDomainsResult = response.ListDomainsResult;
                if (listDomainsResult.IsSetNextToken())
                {
                    returnNextToken = listDomainsResult.NextToken;
                }
                if (listDomainsResult.IsSetDomainName())
                {
                    if (listDomainsResult.DomainName.Count > 0)
                    {
                        return listDomainsResult.DomainName;
                    }
                }
            }
            return null;

        }

        public void DeleteDomain(string domainName)
        {
            DeleteDomainRequest request = new DeleteDomainRequest();
            request.DomainName = domainName;
            DeleteDomainResponse response = simpleDBClient.DeleteDomain(request);
        }
        /// <summary>
        /// A given condition becomes the request's expected state. Its Replace flag is sent as
        /// UpdateCondition.Exists, and its Name and Value name the attribute to check. Each
        /// attribute's own Replace flag decides whether its value replaces existing values of that
        /// name or is added beside them.
        /// </summary>
        public void PutAttributes(string domainName, string itemName, List<Attribute> attributes, Attribute condition)
        {
            PutAttributesRequest request = new PutAttributesRequest();
            request.DomainName = domainName;
            request.ItemName = itemName;
            if (condition != null)
            {
                UpdateCondition updateCondition = new UpdateCondition();
                updateCondition.Exists = condition.Replace;
                updateCondition.Name = condition.Name;
                updateCondition.Value = condition.Value;
                request.Expected = updateCondition;
            }
            if ((attributes != null) && (attributes.Count > 0))
            {
                List<ReplaceableAttribute> replaceableAttributes = new List<ReplaceableAttribute>();
                foreach (Attribute item in attributes)
                {
                    ReplaceableAttribute replaceableAttribute = new ReplaceableAttribute();
                    replaceableAttribute.Name = item.Name;
                    replaceableAttribute.Value = item.Value;
                    replaceableAttribute.Replace = item.Replace;
                    replaceableAttributes.Add(replaceableAttribute);
                }
                request.Attribute = replaceableAttributes;
            }
            PutAttributesResponse response = simpleDBClient.PutAttributes(request);
        }
        /// <summary>
        /// Maps the condition the same way as PutAttributes. A null or empty attribute list leaves
        /// Attribute unset on the request.
        /// </summary>
        public void DeleteAttributes(string domainName, string itemName, List<Attribute> attributes, Attribute condition)
        {
            DeleteAttributesRequest request = new DeleteAttributesRequest();
            request.DomainName = domainName;
            request.ItemName = itemName;
            if (condition != null)
            {
                UpdateCondition updateCondition = new UpdateCondition();
                updateCondition.Exists = condition.Replace;
                updateCondition.Name = condition.Name;
                updateCondition.Value = condition.Value;
                request.Expected = updateCondition;
            }
            if ((attributes != null) && (attributes.Count > 0))
            {
                List<global::Amazon.SimpleDB.Model.Attribute> lstAttributes = new List<global::Amazon.SimpleDB.Model.Attribute>();
                foreach (Attribute item in attributes)
                {
                    global::Amazon.SimpleDB.Model.Attribute attribute = new global::Amazon.SimpleDB.Model.Attribute();
                    attribute.Name = item.Name;
                    attribute.Value = item.Value;
                    lstAttributes.Add(attribute);
                }
                request.Attribute = lstAttributes;
            }
            DeleteAttributesResponse response = simpleDBClient.DeleteAttributes(request);
        }
        /// <summary>
        /// Returns a list that is empty when the response has no attributes. Each SDK attribute
        /// becomes its own construct, so a name with several values appears once per value instead
        /// of being flattened.
        /// </summary>
        public List<Attribute> GetAttributes(string domainName, string itemName, string attributes, bool consistentRead)
        {
            List<Attribute> lstAttributes = new List<Attribute>();
            GetAttributesRequest request = new GetAttributesRequest();
            request.DomainName = domainName;
            request.ItemName = itemName;
            request.ConsistentRead = consistentRead;
            if (!string.IsNullOrEmpty(attributes))
            {
                List<string> lstItem = new List<string>();
                lstItem.AddRange(attributes.Split(','));
                request.AttributeName = lstItem;
            }
            GetAttributesResponse response = simpleDBClient.GetAttributes(request);
            if (response.IsSetGetAttributesResult())
            {
                if (response.GetAttributesResult.IsSetAttribute())
                {
                    foreach (global::Amazon.SimpleDB.Model.Attribute attribute in response.GetAttributesResult.Attribute)
                    {
                        Attribute attr = new Attribute();
                        attr.Name = attribute.Name;
                        attr.Value = attribute.Value;
                        lstAttributes.Add(attr);
                    }
                }
            }
            return lstAttributes;
        }
        /// <summary>
        /// Runs a select expression and returns one construct per item with attributes flattened as
        /// in ReceiveMessage, for example "color=red&amp;size=M". returnNextToken holds the paging
        /// token or string.Empty. Unlike ListDomains, a missing result gives an empty list.
        /// </summary>
        public List<SimpleDBItemConstruct> QueryData(string query, string nextToken, bool consistentRead, out string returnNextToken)
        {
            returnNextToken = string.Empty;
            SelectRequest request = new SelectRequest();
            request.SelectExpression = query;
            request.ConsistentRead = consistentRead;
            if (!string.IsNullOrEmpty(nextToken)) request.NextToken = nextToken;

            SelectResponse response = simpleDBClient.Select(request);
            List<SimpleDBItemConstruct> lstSdbItems = new List<SimpleDBItemConstruct>();
            if (response.IsSetSelectResult())
            {
                SelectResult selectResult = response.SelectResult;
                if (selectResult.IsSetNextToken())
                {
                    returnNextToken = selectResult.NextToken;
                }
                if (selectResult.IsSetItem())
                {
                    foreach (Item item in selectResult.Item)
                    {
                        SimpleDBItemConstruct itemConstruct = new SimpleDBItemConstruct();
                        if (item.IsSetName())
                        {
                            itemConstruct.ItemName = item.Name;
                        }
                        foreach (global::Amazon.SimpleDB.Model.Attribute attribute in item.Attribute)
                        {
                            string attributeName = string.Empty;
                            string attributeValue = string.Empty;
                            if (attribute.IsSetName())
                            {
                                attributeName = attribute.Name;
                            }
                            if (attribute.IsSetValue())
                            {
                                attributeValue = attribute.Value;
                            }
                            if (itemConstruct.Attributes != string.Empty)
                            {
                                itemConstruct.Attributes += string.Format("&{0}={1}", attributeName, attributeValue);
                            }
                            else
                            {
                                itemConstruct.Attributes += string.Format("{0}={1}", attributeName, attributeValue);
                            }
                        }
                        lstSdbItems.Add(itemConstruct);
                    }
                }
            }
            return lstSdbItems;
        }
        /// <summary>
        /// Returns null when the response has no result. Otherwise only the fields the response
        /// reports as set are copied, and the rest keep the construct's defaults.
        /// </summary>
        public SimpleDBMetadataConstruct DomainMetadata(string domainName)
        {
            SimpleDBMetadataConstruct metaData = null;
            DomainMetadataRequest request = new DomainMetadataRequest();
            request.DomainName = domainName;
            DomainMetadataResponse response = simpleDBClient.DomainMetadata(request);
            if (response.IsSetDomainMetadataResult())
            {
                DomainMetadataResult domainMetaData = response.DomainMetadataResult;
                metaData = new SimpleDBMetadataConstruct();
                if (domainMetaData.IsSetAttributeNameCount()) metaData.AttributeNameCount = domainMetaData.AttributeNameCount;
                if (domainMetaData.IsSetAttributeNamesSizeBytes()) metaData.AttributeNamesSizeBytes = domainMetaData.AttributeNamesSizeBytes;
                if (domainMetaData.IsSetAttributeValueCount()) metaData.AttributeValueCount = domainMetaData.AttributeValueCount;
                if (domainMetaData.IsSetAttributeValuesSizeBytes()) metaData.AttributeValuesSizeBytes = domainMetaData.AttributeValuesSizeBytes;
                if (domainMetaData.IsSetItemCount()) metaData.ItemCount = domainMetaData.ItemCount;
                if (domainMetaData.IsSetItemNamesSizeBytes()) metaData.ItemNamesSizeBytes = domainMetaData.ItemNamesSizeBytes;
                if (domainMetaData.IsSetTimestamp()) metaData.Timestamp = domainMetaData.Timestamp;
            }
            return metaData;
        }
        /// <summary>
        /// The config is built before the client so the client is created with those settings.
        /// </summary>
        public void ConnectToAmazon(SimpleDBConfigConstruct config)
        {
            AmazonSimpleDBConfig sdConfig = GetSDBConfiguration(config);
            simpleDBClient = AWSClientFactory.CreateAmazonSimpleDBClient(config.AccessKeyID, config.SecretAccessKeyID, sdConfig);
        }
        /// <summary>
        /// Follows the same rules as GetSQSConfiguration, including Convert.ToInt32 on the proxy
        /// port and the retry count.
        /// </summary>
        private static AmazonSimpleDBConfig GetSDBConfiguration(SimpleDBConfigConstruct config)
        {
            AmazonSimpleDBConfig sdConfig = new AmazonSimpleDBConfig();
            if (!string.IsNullOrEmpty(config.ServiceURL)) sdConfig.ServiceURL = config.ServiceURL;
            if (!string.IsNullOrEmpty(config.UserAgent)) sdConfig.UserAgent = config.UserAgent;
            if (!string.IsNullOrEmpty(config.ProxyHost)) sdConfig.ProxyHost = config.ProxyHost;
            if (!string.IsNullOrEmpty(config.ProxyPort)) sdConfig.ProxyPort = Convert.ToInt32(config.ProxyPort);
            if (!string.IsNullOrEmpty(config.ProxyUsername)) sdConfig.ProxyUsername = config.ProxyUsername;
            if (!string.IsNullOrEmpty(config.ProxyPassword)) sdConfig.ProxyPassword = config.ProxyPassword;
            if (!string.IsNullOrEmpty(config.MaxErrorRetry)) sdConfig.MaxErrorRetry = Convert.ToInt32(config.MaxErrorRetry);
            if (!string.IsNullOrEmpty(config.SignatureMethod)) sdConfig.SignatureMethod = config.SignatureMethod;
            if (!string.IsNullOrEmpty(config.SignatureVersion)) sdConfig.SignatureVersion = config.SignatureVersion;
            return sdConfig;
        }
    }
}
