// Replacement for the AWS SDK of that time (stubs/AWSSDK): the SNS requests and responses that
// src/Client/SNSClient.cs uses. The callers read no member of a subscription or an attribute.
using System.Collections.Generic;

namespace Amazon.SimpleNotificationService.Model
{
    public class Topic
    {
        public string TopicArn { get; set; }
    }

    /// <summary>
    /// Empty in this stub, unlike the SDK's Subscription, which carries SubscriptionArn, Owner,
    /// Protocol, Endpoint and TopicArn.
    /// </summary>
    public class Subscription
    {
    }

    /// <summary>
    /// Has no members here, whereas the SDK's topic attribute holds a Key and a Value.
    /// </summary>
    public class TopicAttribute
    {
    }

    /// <summary>
    /// Has no members here, whereas the SDK's subscription attribute holds a Key and a Value.
    /// </summary>
    public class SubscriptionAttribute
    {
    }

    public class CreateTopicRequest
    {
        public string Name { get; set; }
    }

    public class CreateTopicResponse
    {
        public CreateTopicResult CreateTopicResult { get; set; }
    }

    public class CreateTopicResult
    {
        public string TopicArn { get; set; }
    }

    public class DeleteTopicRequest
    {
        public string TopicArn { get; set; }
    }

    public class DeleteTopicResponse
    {
    }

    public class ListTopicsRequest
    {
        public string NextToken { get; set; }
    }

    public class ListTopicsResponse
    {
        public ListTopicsResult ListTopicsResult { get; set; }
    }

    public class ListTopicsResult
    {
        public List<Topic> Topics { get; set; }
        public string NextToken { get; set; }
    }

    public class SubscribeRequest
    {
        public string Endpoint { get; set; }
        public string Protocol { get; set; }
        public string TopicArn { get; set; }
    }

    public class SubscribeResponse
    {
        public SubscribeResult SubscribeResult { get; set; }
    }

    public class SubscribeResult
    {
        public string SubscriptionArn { get; set; }
    }

    public class UnsubscribeRequest
    {
        public string SubscriptionArn { get; set; }
    }

    public class UnsubscribeResponse
    {
    }

    public class ListSubscriptionsRequest
    {
        public string NextToken { get; set; }
    }

    public class ListSubscriptionsResponse
    {
        public ListSubscriptionsResult ListSubscriptionsResult { get; set; }
    }

    public class ListSubscriptionsResult
    {
        public List<Subscription> Subscriptions { get; set; }
        public string NextToken { get; set; }
    }

    public class ListSubscriptionsByTopicRequest
    {
        public string TopicArn { get; set; }
        public string NextToken { get; set; }
    }

    public class ListSubscriptionsByTopicResponse
    {
        public ListSubscriptionsByTopicResult ListSubscriptionsByTopicResult { get; set; }
    }

    public class ListSubscriptionsByTopicResult
    {
        public List<Subscription> Subscriptions { get; set; }
        public string NextToken { get; set; }
    }

    public class GetSubscriptionAttributesRequest
    {
        public string SubscriptionArn { get; set; }
    }

    public class GetSubscriptionAttributesResponse
    {
        public GetSubscriptionAttributesResult GetSubscriptionAttributesResult { get; set; }
    }

    public class GetSubscriptionAttributesResult
    {
        public List<SubscriptionAttribute> Attributes { get; set; }
    }

    public class GetTopicAttributesRequest
    {
        public string TopicArn { get; set; }
    }

    public class GetTopicAttributesResponse
    {
        public GetTopicAttributesResult GetTopicAttributesResult { get; set; }
    }

    public class GetTopicAttributesResult
    {
        public List<TopicAttribute> Attributes { get; set; }
    }

    public class SetTopicAttributesRequest
    {
        public string AttributeName { get; set; }
        public string AttributeValue { get; set; }
        public string TopicArn { get; set; }
    }

    public class SetTopicAttributesResponse
    {
    }

    public class PublishRequest
    {
        public string TopicArn { get; set; }
        public string Subject { get; set; }
        public string Message { get; set; }
        public string MessageStructure { get; set; }
    }

    public class PublishResponse
    {
        public PublishResult PublishResult { get; set; }
    }

    public class PublishResult
    {
        public string MessageId { get; set; }
    }
}
