// Replacement for the AWS SDK of that time (stubs/AWSSDK): the SNS client and config, each call
// sent as an SNS Query API request (service "sns", Version 2010-03-31).
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Amazon.Runtime;
using Amazon.SimpleNotificationService.Model;

namespace Amazon.SimpleNotificationService
{
    public class AmazonSimpleNotificationServiceConfig : QueryApiConfig
    {
        /// <summary>The callers set the signature method as text.</summary>
        public new string SignatureMethod { get; set; }
    }

    public class AmazonSimpleNotificationServiceClient
    {
        private readonly QueryApiClient query;

        public AmazonSimpleNotificationServiceClient(string accessKey, string secretKey, AmazonSimpleNotificationServiceConfig config)
        {
            query = new QueryApiClient(accessKey, secretKey, "sns", "2010-03-31", config);
        }

        public CreateTopicResponse CreateTopic(CreateTopicRequest request)
        {
            XElement root = query.Send("CreateTopic", new Dictionary<string, string> { { "Name", request.Name } });
            return new CreateTopicResponse { CreateTopicResult = new CreateTopicResult { TopicArn = QueryApiClient.Value(root, "TopicArn") } };
        }

        public DeleteTopicResponse DeleteTopic(DeleteTopicRequest request)
        {
            query.Send("DeleteTopic", new Dictionary<string, string> { { "TopicArn", request.TopicArn } });
            return new DeleteTopicResponse();
        }

        public ListTopicsResponse ListTopics(ListTopicsRequest request)
        {
            XElement root = query.Send("ListTopics", new Dictionary<string, string> { { "NextToken", request.NextToken } });
            return new ListTopicsResponse
            {
                ListTopicsResult = new ListTopicsResult
                {
                    Topics = QueryApiClient.All(root, "member").Select(m => new Topic { TopicArn = QueryApiClient.Value(m, "TopicArn") }).ToList(),
                    NextToken = QueryApiClient.Value(root, "NextToken")
                }
            };
        }

        public SubscribeResponse Subscribe(SubscribeRequest request)
        {
            XElement root = query.Send("Subscribe", new Dictionary<string, string>
            {
                { "TopicArn", request.TopicArn },
                { "Protocol", request.Protocol },
                { "Endpoint", request.Endpoint }
            });
            return new SubscribeResponse { SubscribeResult = new SubscribeResult { SubscriptionArn = QueryApiClient.Value(root, "SubscriptionArn") } };
        }

        public UnsubscribeResponse Unsubscribe(UnsubscribeRequest request)
        {
            query.Send("Unsubscribe", new Dictionary<string, string> { { "SubscriptionArn", request.SubscriptionArn } });
            return new UnsubscribeResponse();
        }

        public ListSubscriptionsResponse ListSubscriptions(ListSubscriptionsRequest request)
        {
            XElement root = query.Send("ListSubscriptions", new Dictionary<string, string> { { "NextToken", request.NextToken } });
            return new ListSubscriptionsResponse
            {
                ListSubscriptionsResult = new ListSubscriptionsResult { Subscriptions = Subscriptions(root), NextToken = QueryApiClient.Value(root, "NextToken") }
            };
        }

        public ListSubscriptionsByTopicResponse ListSubscriptionsByTopic(ListSubscriptionsByTopicRequest request)
        {
            XElement root = query.Send("ListSubscriptionsByTopic", new Dictionary<string, string>
            {
                { "TopicArn", request.TopicArn },
                { "NextToken", request.NextToken }
            });
            return new ListSubscriptionsByTopicResponse
            {
                ListSubscriptionsByTopicResult = new ListSubscriptionsByTopicResult { Subscriptions = Subscriptions(root), NextToken = QueryApiClient.Value(root, "NextToken") }
            };
        }

        /// <summary>
        /// Each element that QueryApiClient.All finds under the name "entry" becomes an empty
        /// SubscriptionAttribute, so the result keeps only how many attributes came back. The SDK
        /// would fill in each attribute's key and value instead.
        /// </summary>
        public GetSubscriptionAttributesResponse GetSubscriptionAttributes(GetSubscriptionAttributesRequest request)
        {
            XElement root = query.Send("GetSubscriptionAttributes", new Dictionary<string, string> { { "SubscriptionArn", request.SubscriptionArn } });
            return new GetSubscriptionAttributesResponse
            {
                GetSubscriptionAttributesResult = new GetSubscriptionAttributesResult
                {
                    Attributes = QueryApiClient.All(root, "entry").Select(e => new SubscriptionAttribute()).ToList()
                }
            };
        }

        /// <summary>
        /// As with subscription attributes, each "entry" element becomes an empty TopicAttribute,
        /// so the count survives but the keys and values are dropped, unlike the SDK.
        /// </summary>
        public GetTopicAttributesResponse GetTopicAttributes(GetTopicAttributesRequest request)
        {
            XElement root = query.Send("GetTopicAttributes", new Dictionary<string, string> { { "TopicArn", request.TopicArn } });
            return new GetTopicAttributesResponse
            {
                GetTopicAttributesResult = new GetTopicAttributesResult
                {
                    Attributes = QueryApiClient.All(root, "entry").Select(e => new TopicAttribute()).ToList()
                }
            };
        }

        public SetTopicAttributesResponse SetTopicAttributes(SetTopicAttributesRequest request)
        {
            query.Send("SetTopicAttributes", new Dictionary<string, string>
            {
                { "TopicArn", request.TopicArn },
                { "AttributeName", request.AttributeName },
                { "AttributeValue", request.AttributeValue }
            });
            return new SetTopicAttributesResponse();
        }

        public PublishResponse Publish(PublishRequest request)
        {
            XElement root = query.Send("Publish", new Dictionary<string, string>
            {
                { "TopicArn", request.TopicArn },
                { "Subject", request.Subject },
                { "Message", request.Message },
                { "MessageStructure", request.MessageStructure }
            });
            return new PublishResponse { PublishResult = new PublishResult { MessageId = QueryApiClient.Value(root, "MessageId") } };
        }

        /// <summary>
        /// Used by both subscription listings; builds one empty Subscription per "member" element,
        /// where the SDK fills each with its ARN, owner, protocol, endpoint and topic.
        /// </summary>
        private static List<Subscription> Subscriptions(XElement root)
        {
            return QueryApiClient.All(root, "member").Select(m => new Subscription()).ToList();
        }
    }
}
