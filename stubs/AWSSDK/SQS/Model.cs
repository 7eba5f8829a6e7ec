// Replacement for the AWS SDK of that time (stubs/AWSSDK): the SQS requests, responses and results
// that the plugin's SQSClient uses, with their IsSet… tests.
using System.Collections.Generic;

namespace Amazon.SQS.Model
{
    public class Attribute
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public bool IsSetName() { return Name != null; }
        public bool IsSetValue() { return Value != null; }
    }

    public class Message
    {
        public string Body { get; set; }
        public string MD5OfBody { get; set; }
        public string MessageId { get; set; }
        public string ReceiptHandle { get; set; }
        public List<Attribute> Attribute { get; set; }
        public bool IsSetBody() { return Body != null; }
        public bool IsSetMD5OfBody() { return MD5OfBody != null; }
        public bool IsSetMessageId() { return MessageId != null; }
        public bool IsSetReceiptHandle() { return ReceiptHandle != null; }
    }

    public class CreateQueueRequest
    {
        public string QueueName { get; set; }
        public decimal? DefaultVisibilityTimeout { get; set; }
    }

    public class CreateQueueResult
    {
        public string QueueUrl { get; set; }
        public bool IsSetQueueUrl() { return QueueUrl != null; }
    }

    public class CreateQueueResponse
    {
        public CreateQueueResult CreateQueueResult { get; set; }
        public bool IsSetCreateQueueResult() { return CreateQueueResult != null; }
    }

    public class ListQueuesRequest
    {
        public string QueueNamePrefix { get; set; }
    }

    public class ListQueuesResult
    {
        public List<string> QueueUrl { get; set; }
    }

    public class ListQueuesResponse
    {
        public ListQueuesResult ListQueuesResult { get; set; }
        public bool IsSetListQueuesResult() { return ListQueuesResult != null; }
    }

    public class DeleteQueueRequest
    {
        public string QueueUrl { get; set; }
    }

    public class DeleteQueueResponse
    {
    }

    public class SendMessageRequest
    {
        public string QueueUrl { get; set; }
        public string MessageBody { get; set; }
    }

    public class SendMessageResult
    {
        public string MD5OfMessageBody { get; set; }
        public string MessageId { get; set; }
        public bool IsSetMD5OfMessageBody() { return MD5OfMessageBody != null; }
        public bool IsSetMessageId() { return MessageId != null; }
    }

    public class SendMessageResponse
    {
        public SendMessageResult SendMessageResult { get; set; }
        public bool IsSetSendMessageResult() { return SendMessageResult != null; }
    }

    public class ReceiveMessageRequest
    {
        public string QueueUrl { get; set; }
        public decimal? MaxNumberOfMessages { get; set; }
        public decimal? VisibilityTimeout { get; set; }
        public List<string> AttributeName { get; set; }
    }

    public class ReceiveMessageResult
    {
        public List<Message> Message { get; set; }
    }

    public class ReceiveMessageResponse
    {
        public ReceiveMessageResult ReceiveMessageResult { get; set; }
        public bool IsSetReceiveMessageResult() { return ReceiveMessageResult != null; }
    }

    public class DeleteMessageRequest
    {
        public string QueueUrl { get; set; }
        public string ReceiptHandle { get; set; }
    }

    public class DeleteMessageResponse
    {
    }

    public class AddPermissionRequest
    {
        public string QueueUrl { get; set; }
        public string Label { get; set; }
        public List<string> ActionName { get; set; }
        public List<string> AWSAccountId { get; set; }
    }

    public class AddPermissionResponse
    {
    }

    public class RemovePermissionRequest
    {
        public string QueueUrl { get; set; }
        public string Label { get; set; }
    }

    public class RemovePermissionResponse
    {
    }

    public class GetQueueAttributesRequest
    {
        public string QueueUrl { get; set; }
        public List<string> AttributeName { get; set; }
    }

    public class GetQueueAttributesResult
    {
        public List<Attribute> Attribute { get; set; }
        public bool IsSetAttribute() { return Attribute != null && Attribute.Count > 0; }
    }

    public class GetQueueAttributesResponse
    {
        public GetQueueAttributesResult GetQueueAttributesResult { get; set; }
        public bool IsSetGetQueueAttributesResult() { return GetQueueAttributesResult != null; }
    }

    public class SetQueueAttributesRequest
    {
        public string QueueUrl { get; set; }
        public List<Attribute> Attribute { get; set; }
    }

    public class SetQueueAttributesResponse
    {
    }

    public class ChangeMessageVisibilityRequest
    {
        public string QueueUrl { get; set; }
        public string ReceiptHandle { get; set; }
        public decimal VisibilityTimeout { get; set; }
    }

    public class ChangeMessageVisibilityResponse
    {
    }
}
