// Replacement for the AWS SDK of that time (stubs/AWSSDK): the SQS client, its config and factory
// method, handing each call on to AWSSDK.SQS v4.
extern alias V4;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Amazon.Runtime;
using Amazon.SQS;
using Amazon.SQS.Model;
using V4SQS = V4::Amazon.SQS;

namespace Amazon
{
    public static partial class AWSClientFactory
    {
        public static AmazonSQS CreateAmazonSQSClient(string accessKey, string secretKey, AmazonSQSConfig config)
        {
            return new AmazonSQS(accessKey, secretKey, config);
        }
    }
}

namespace Amazon.SQS
{
    /// <summary>The old config kept the signature method as text.</summary>
    public class AmazonSQSConfig : QueryApiConfig
    {
        /// <summary>
        /// Code that holds this config as a QueryApiConfig reads the base SignatureMethod, not this
        /// text. AmazonSQS never reads it either, because signing is left to the v4 client. The old
        /// SDK instead signed its requests with the method this property names.
        /// </summary>
        public new string SignatureMethod { get; set; }
    }

    /// <summary>
    /// This is a class that wraps an AWSSDK.SQS v4 client. In the old SDK, AmazonSQS was an
    /// interface, implemented by AmazonSQSClient, which AWSClientFactory handed back.
    /// </summary>
    public class AmazonSQS
    {
        private readonly V4SQS.AmazonSQSClient client;

        public AmazonSQS(string accessKey, string secretKey, AmazonSQSConfig config)
        {
            V4SQS.AmazonSQSConfig v4Config = new V4SQS.AmazonSQSConfig { AuthenticationRegion = "us-east-1" };
            if (!string.IsNullOrEmpty(config.ServiceURL)) v4Config.ServiceURL = config.ServiceURL;
            else v4Config.RegionEndpoint = V4::Amazon.RegionEndpoint.USEast1;
            if (!string.IsNullOrEmpty(config.ProxyHost))
            {
                v4Config.ProxyHost = config.ProxyHost;
                v4Config.ProxyPort = config.ProxyPort;
                if (!string.IsNullOrEmpty(config.ProxyUsername)) v4Config.ProxyCredentials = new NetworkCredential(config.ProxyUsername, config.ProxyPassword);
            }
            if (config.MaxErrorRetry > 0) v4Config.MaxErrorRetry = config.MaxErrorRetry;
            client = new V4SQS.AmazonSQSClient(new V4::Amazon.Runtime.BasicAWSCredentials(accessKey, secretKey), v4Config);
        }

        public CreateQueueResponse CreateQueue(CreateQueueRequest request)
        {
            V4SQS.Model.CreateQueueRequest v4 = new V4SQS.Model.CreateQueueRequest { QueueName = request.QueueName };
            if (request.DefaultVisibilityTimeout.HasValue)
                v4.Attributes = new Dictionary<string, string> { { "VisibilityTimeout", request.DefaultVisibilityTimeout.Value.ToString() } };
            V4SQS.Model.CreateQueueResponse answer = Call(() => client.CreateQueueAsync(v4));
            return new CreateQueueResponse { CreateQueueResult = new CreateQueueResult { QueueUrl = answer.QueueUrl } };
        }

        public ListQueuesResponse ListQueues(ListQueuesRequest request)
        {
            V4SQS.Model.ListQueuesResponse answer = Call(() => client.ListQueuesAsync(new V4SQS.Model.ListQueuesRequest { QueueNamePrefix = request.QueueNamePrefix }));
            return new ListQueuesResponse { ListQueuesResult = new ListQueuesResult { QueueUrl = answer.QueueUrls ?? new List<string>() } };
        }

        public DeleteQueueResponse DeleteQueue(DeleteQueueRequest request)
        {
            Call(() => client.DeleteQueueAsync(new V4SQS.Model.DeleteQueueRequest { QueueUrl = request.QueueUrl }));
            return new DeleteQueueResponse();
        }

        public SendMessageResponse SendMessage(SendMessageRequest request)
        {
            V4SQS.Model.SendMessageResponse answer = Call(() => client.SendMessageAsync(new V4SQS.Model.SendMessageRequest(request.QueueUrl, request.MessageBody)));
            return new SendMessageResponse { SendMessageResult = new SendMessageResult { MD5OfMessageBody = answer.MD5OfMessageBody, MessageId = answer.MessageId } };
        }

        public ReceiveMessageResponse ReceiveMessage(ReceiveMessageRequest request)
        {
            V4SQS.Model.ReceiveMessageRequest v4 = new V4SQS.Model.ReceiveMessageRequest(request.QueueUrl);
            if (request.MaxNumberOfMessages.HasValue) v4.MaxNumberOfMessages = (int)request.MaxNumberOfMessages.Value;
            if (request.VisibilityTimeout.HasValue) v4.VisibilityTimeout = (int)request.VisibilityTimeout.Value;
            if (request.AttributeName != null) v4.MessageSystemAttributeNames = request.AttributeName;
            V4SQS.Model.ReceiveMessageResponse answer = Call(() => client.ReceiveMessageAsync(v4));
            List<Message> messages = (answer.Messages ?? new List<V4SQS.Model.Message>()).Select(m => new Message
            {
                Body = m.Body,
                MD5OfBody = m.MD5OfBody,
                MessageId = m.MessageId,
                ReceiptHandle = m.ReceiptHandle,
                Attribute = Attributes(m.Attributes)
            }).ToList();
            return new ReceiveMessageResponse { ReceiveMessageResult = new ReceiveMessageResult { Message = messages } };
        }

        public DeleteMessageResponse DeleteMessage(DeleteMessageRequest request)
        {
            Call(() => client.DeleteMessageAsync(new V4SQS.Model.DeleteMessageRequest(request.QueueUrl, request.ReceiptHandle)));
            return new DeleteMessageResponse();
        }

        public AddPermissionResponse AddPermission(AddPermissionRequest request)
        {
            Call(() => client.AddPermissionAsync(new V4SQS.Model.AddPermissionRequest
            {
                QueueUrl = request.QueueUrl,
                Label = request.Label,
                Actions = request.ActionName,
                AWSAccountIds = request.AWSAccountId
            }));
            return new AddPermissionResponse();
        }

        public RemovePermissionResponse RemovePermission(RemovePermissionRequest request)
        {
            Call(() => client.RemovePermissionAsync(new V4SQS.Model.RemovePermissionRequest(request.QueueUrl, request.Label)));
            return new RemovePermissionResponse();
        }

        public GetQueueAttributesResponse GetQueueAttributes(GetQueueAttributesRequest request)
        {
            V4SQS.Model.GetQueueAttributesResponse answer = Call(() => client.GetQueueAttributesAsync(
                new V4SQS.Model.GetQueueAttributesRequest { QueueUrl = request.QueueUrl, AttributeNames = request.AttributeName }));
            return new GetQueueAttributesResponse { GetQueueAttributesResult = new GetQueueAttributesResult { Attribute = Attributes(answer.Attributes) } };
        }

        public SetQueueAttributesResponse SetQueueAttributes(SetQueueAttributesRequest request)
        {
            Dictionary<string, string> attributes = (request.Attribute ?? new List<Model.Attribute>()).ToDictionary(a => a.Name, a => a.Value);
            Call(() => client.SetQueueAttributesAsync(new V4SQS.Model.SetQueueAttributesRequest(request.QueueUrl, attributes)));
            return new SetQueueAttributesResponse();
        }

        public ChangeMessageVisibilityResponse ChangeMessageVisibility(ChangeMessageVisibilityRequest request)
        {
            Call(() => client.ChangeMessageVisibilityAsync(
                new V4SQS.Model.ChangeMessageVisibilityRequest(request.QueueUrl, request.ReceiptHandle, (int)request.VisibilityTimeout)));
            return new ChangeMessageVisibilityResponse();
        }

        private static List<Model.Attribute> Attributes(Dictionary<string, string> attributes)
        {
            return (attributes ?? new Dictionary<string, string>()).Select(a => new Model.Attribute { Name = a.Key, Value = a.Value }).ToList();
        }

        /// <summary>
        /// Waits on the v4 call; its error becomes the old AmazonServiceException under the old
        /// code name (AWS.SimpleQueueService.NonExistentQueue and QueueDoesNotExist are NonExistentQueue).
        /// </summary>
        private static T Call<T>(Func<Task<T>> call)
        {
            try
            {
                return V4Call.Wait(call);
            }
            catch (AmazonServiceException e)
            {
                string code = e.ErrorCode == "QueueDoesNotExist" ? "NonExistentQueue" : (e.ErrorCode ?? string.Empty).Replace("AWS.SimpleQueueService.", "");
                throw new AmazonServiceException(e.Message, code, e.StatusCode, e.InnerException);
            }
        }
    }
}
