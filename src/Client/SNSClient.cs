/*
 * Wraps the Amazon SNS SDK client for topic, subscription, attribute and publish calls.
 * ConnectToAmazon must run first: it builds an SDK config from the plugin's settings through
 * GetSNSConfiguration and stores the client in the shared field that every other method calls
 * through. Each operation builds one SDK request, sends it synchronously and unpacks the result.
 * The string-returning methods give back the ARN or message ID, or an empty string when the
 * response, its result or that value is missing. The listing methods page through results by
 * passing NextToken back until the service stops returning one.
 */
using Amazon.Runtime;
using BelveNex.Plugins.Amazon.Constructs.SNS;
using BelveNex.Plugins.Types;
using System;

namespace BelveNex.Plugins.Amazon.Client
{
    public class SNSClient
    {
        /// <summary>
        /// Set only by ConnectToAmazon; until then it is null, so any other method called first
        /// throws a NullReferenceException.
        /// </summary>
        global::Amazon.SimpleNotificationService.AmazonSimpleNotificationServiceClient snsClient;

        /// <summary>
        /// Passes the access key pair straight to the SDK client together with the tuned config,
        /// and replaces any client from an earlier call.
        /// </summary>
        public void ConnectToAmazon(SNSConfigConstruct config)
        {
            global::Amazon.SimpleNotificationService.AmazonSimpleNotificationServiceConfig amazonConfig = SNSClient.GetSNSConfiguration(config);
            this.snsClient = new global::Amazon.SimpleNotificationService.AmazonSimpleNotificationServiceClient(config.AccessKeyID, config.SecretAccessKeyID, amazonConfig);
        }

        /// <summary>
        /// Returns the new topic's ARN, or an empty string if no ARN came back, so callers can test
        /// for empty rather than null. SNS returns the existing ARN when a topic of that name
        /// already exists.
        /// </summary>
        public string CreateTopic(string topicName)
        {
            global::Amazon.SimpleNotificationService.Model.CreateTopicRequest request = new global::Amazon.SimpleNotificationService.Model.CreateTopicRequest
            {
                Name = topicName
            };
            global::Amazon.SimpleNotificationService.Model.CreateTopicResponse response = snsClient.CreateTopic(request);
            // Guards each level of the response before reading the ARN, so a missing result
            // becomes the empty-string fallback instead of a null dereference.
            if (response != null && response.CreateTopicResult != null)
            {
                if (!string.IsNullOrEmpty(response.CreateTopicResult.TopicArn)) return response.CreateTopicResult.TopicArn;
            }
            return string.Empty;
        }

        /// <summary>
        /// Sends the delete and returns nothing; failures surface only as exceptions thrown by the
        /// SDK.
        /// </summary>
        public void DeleteTopic(string topicArn)
        {
            global::Amazon.SimpleNotificationService.Model.DeleteTopicRequest request = new global::Amazon.SimpleNotificationService.Model.DeleteTopicRequest
            {
                TopicArn = topicArn
            };
            global::Amazon.SimpleNotificationService.Model.DeleteTopicResponse response = snsClient.DeleteTopic(request);
        }

        /// <summary>
        /// Collects every topic ARN across all pages into a single-column DataSet, one row per
        /// topic.
        /// </summary>
        public DataSet ListTopics()
        {
            DataSet dataset = new DataSet(new string[] { "TopicArn" });
            // A null token asks the service for the first page.
            string nextToken = null;
            do
            {
                global::Amazon.SimpleNotificationService.Model.ListTopicsRequest request = new global::Amazon.SimpleNotificationService.Model.ListTopicsRequest();
                // Reusing the previous page's token makes each request continue where the last one
                // stopped; the loop ends once the service returns no further token.
                request.NextToken = nextToken;
                global::Amazon.SimpleNotificationService.Model.ListTopicsResponse response = snsClient.ListTopics(request);
                if (response != null && response.ListTopicsResult != null)
                {
                    foreach (global::Amazon.SimpleNotificationService.Model.Topic topic in response.ListTopicsResult.Topics)
                    {
                        dataset.Rows.Add(dataset.CreateRow(topic.TopicArn));
                    }
                    // If the first call yields no result, nextToken stays null and the method
                    // returns a DataSet holding no rows.
                    nextToken = response.ListTopicsResult.NextToken;
                }
            }
            while (nextToken != null);
            return dataset;
        }

        /// <summary>
        /// The protocol chooses how SNS reads the endpoint, for example an address for email or a
        /// URL for https. The method returns the subscription ARN, or an empty string when none is
        /// given.
        /// </summary>
        public string Subscribe(string endPoint, string protocol, string topicArn)
        {
            global::Amazon.SimpleNotificationService.Model.SubscribeRequest request = new global::Amazon.SimpleNotificationService.Model.SubscribeRequest();
            request.Endpoint = endPoint;
            request.Protocol = protocol;
            request.TopicArn = topicArn;
            global::Amazon.SimpleNotificationService.Model.SubscribeResponse response = snsClient.Subscribe(request);
            if (response != null && response.SubscribeResult != null)
            {
                if (!string.IsNullOrEmpty(response.SubscribeResult.SubscriptionArn)) return response.SubscribeResult.SubscriptionArn;
            }
            return string.Empty;
        }

        /// <summary>
        /// Takes the ARN that Subscribe returned, not the topic ARN.
        /// </summary>
        public void Unsubscribe(string subscriptionArn)
        {
            global::Amazon.SimpleNotificationService.Model.UnsubscribeRequest request = new global::Amazon.SimpleNotificationService.Model.UnsubscribeRequest
            {
                SubscriptionArn = subscriptionArn
            };
            global::Amazon.SimpleNotificationService.Model.UnsubscribeResponse response = snsClient.Unsubscribe(request);
        }

        /// <summary>
        /// Pages through all subscriptions in the account using the same NextToken loop as
        /// ListTopics, but returns nothing to the caller.
        /// </summary>
        public void ListSubscriptions()
        {
            string nextToken = null;
            do
            {
                global::Amazon.SimpleNotificationService.Model.ListSubscriptionsRequest request = new global::Amazon.SimpleNotificationService.Model.ListSubscriptionsRequest();
                // Null on the first pass, then the token from the previous page.
                request.NextToken = nextToken;
                global::Amazon.SimpleNotificationService.Model.ListSubscriptionsResponse response = snsClient.ListSubscriptions(request);
                if (response != null && response.ListSubscriptionsResult != null)
                {
                    foreach (global::Amazon.SimpleNotificationService.Model.Subscription subscription in response.ListSubscriptionsResult.Subscriptions)
                    {

                    }
                    nextToken = response.ListSubscriptionsResult.NextToken;
                }
            }
            while (nextToken != null);
        }

        /// <summary>
        /// Pages through the subscriptions of one topic only.
        /// </summary>
        public void ListSubscriptionsByTopic(string topicArn)
        {
            string nextToken = null;
            do
            {
                global::Amazon.SimpleNotificationService.Model.ListSubscriptionsByTopicRequest request = new global::Amazon.SimpleNotificationService.Model.ListSubscriptionsByTopicRequest();
                // The topic ARN is set again on every fresh request object, since each page is
                // fetched with a new request.
                request.TopicArn = topicArn;
                request.NextToken = nextToken;
                global::Amazon.SimpleNotificationService.Model.ListSubscriptionsByTopicResponse response = snsClient.ListSubscriptionsByTopic(request);
                if (response != null && response.ListSubscriptionsByTopicResult != null)
                {
                    foreach (global::Amazon.SimpleNotificationService.Model.Subscription subscription in response.ListSubscriptionsByTopicResult.Subscriptions)
                    {

                    }
                    nextToken = response.ListSubscriptionsByTopicResult.NextToken;
                }
            }
            while (nextToken != null);
        }

        /// <summary>
        /// Fetches the attribute list of one subscription and iterates it when the result is
        /// present.
        /// </summary>
        public void GetSubscriptionAttributes(string subscriptionArn)
        {
            global::Amazon.SimpleNotificationService.Model.GetSubscriptionAttributesRequest request = new global::Amazon.SimpleNotificationService.Model.GetSubscriptionAttributesRequest();
            request.SubscriptionArn = subscriptionArn;
            global::Amazon.SimpleNotificationService.Model.GetSubscriptionAttributesResponse response = snsClient.GetSubscriptionAttributes(request);
            if (response != null && response.GetSubscriptionAttributesResult != null)
            {
                foreach (global::Amazon.SimpleNotificationService.Model.SubscriptionAttribute attribute in response.GetSubscriptionAttributesResult.Attributes)
                {

                }
            }
        }

        /// <summary>
        /// Fetches the attribute list of one topic and iterates it when the result is present.
        /// </summary>
        public void GetTopicAttributes(string topicArn)
        {
            global::Amazon.SimpleNotificationService.Model.GetTopicAttributesRequest request = new global::Amazon.SimpleNotificationService.Model.GetTopicAttributesRequest();
            request.TopicArn = topicArn;
            global::Amazon.SimpleNotificationService.Model.GetTopicAttributesResponse response = snsClient.GetTopicAttributes(request);
            if (response != null && response.GetTopicAttributesResult != null)
            {
                foreach (global::Amazon.SimpleNotificationService.Model.TopicAttribute attribute in response.GetTopicAttributesResult.Attributes)
                {

                }
            }
        }

        /// <summary>
        /// Sets one named attribute per call; changing several attributes takes one call each.
        /// </summary>
        public void SetTopicAttributes(string topicArn, string attributeName, string attributeValue)
        {
            global::Amazon.SimpleNotificationService.Model.SetTopicAttributesRequest request = new global::Amazon.SimpleNotificationService.Model.SetTopicAttributesRequest();
            request.AttributeName = attributeName;
            request.AttributeValue = attributeValue;
            request.TopicArn = topicArn;
            global::Amazon.SimpleNotificationService.Model.SetTopicAttributesResponse response = snsClient.SetTopicAttributes(request);
        }

        /// <summary>
        /// Publishes to a topic and returns the service's message ID, or an empty string when no ID
        /// came back.
        /// </summary>
        public string Publish(string topicArn, string subject, string message, bool isJson)
        {
            global::Amazon.SimpleNotificationService.Model.PublishRequest request = new global::Amazon.SimpleNotificationService.Model.PublishRequest();
            request.TopicArn = topicArn;
            request.Subject = subject;
            request.Message = message;
            // With "json", SNS reads Message as a JSON object of per-protocol messages rather than
            // one plain string; otherwise MessageStructure is left unset.
            if (isJson) request.MessageStructure = "json";
            global::Amazon.SimpleNotificationService.Model.PublishResponse response = snsClient.Publish(request);
            if (response != null && response.PublishResult != null)
            {
                if (!string.IsNullOrEmpty(response.PublishResult.MessageId)) return response.PublishResult.MessageId;
            }
            return string.Empty;
        }

        /// <summary>
        /// Starts from SDK defaults and overrides only the settings that are non-empty in the
        /// plugin config, so blank fields keep the SDK's own values.
        /// </summary>
        private static global::Amazon.SimpleNotificationService.AmazonSimpleNotificationServiceConfig GetSNSConfiguration(SNSConfigConstruct config)
        {
            global::Amazon.SimpleNotificationService.AmazonSimpleNotificationServiceConfig amazonSNSConfig = new global::Amazon.SimpleNotificationService.AmazonSimpleNotificationServiceConfig();
            // A blank ServiceURL leaves the SDK's default endpoint in place.
            if (!string.IsNullOrEmpty(config.ServiceURL)) amazonSNSConfig.ServiceURL = config.ServiceURL;
            if (!string.IsNullOrEmpty(config.UserAgent)) amazonSNSConfig.UserAgent = config.UserAgent;
            if (!string.IsNullOrEmpty(config.ProxyHost)) amazonSNSConfig.ProxyHost = config.ProxyHost;
            // The port is held as a string and converted here; "8080" becomes 8080, while
            // non-numeric text throws a FormatException and out-of-range digits an
            // OverflowException, both before any client is created.
            if (!string.IsNullOrEmpty(config.ProxyPort)) amazonSNSConfig.ProxyPort = Convert.ToInt32(config.ProxyPort);
            if (!string.IsNullOrEmpty(config.ProxyUsername)) amazonSNSConfig.ProxyUsername = config.ProxyUsername;
            if (!string.IsNullOrEmpty(config.ProxyPassword)) amazonSNSConfig.ProxyPassword = config.ProxyPassword;
            // Converted the same way as ProxyPort, so "3" becomes 3 retries and invalid text
            // throws during ConnectToAmazon.
            if (!string.IsNullOrEmpty(config.MaxErrorRetry)) amazonSNSConfig.MaxErrorRetry = Convert.ToInt32(config.MaxErrorRetry);
            if (!string.IsNullOrEmpty(config.SignatureMethod)) amazonSNSConfig.SignatureMethod = config.SignatureMethod;
            if (!string.IsNullOrEmpty(config.SignatureVersion)) amazonSNSConfig.SignatureVersion = config.SignatureVersion;
            return amazonSNSConfig;
        }
    }
}
