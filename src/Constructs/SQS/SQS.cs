using System;

namespace BelveNex.Plugins.Amazon.Constructs.SQS
{
    /// <summary>
    /// The connection settings of an SQS client; the shared ones are all it needs.
    /// </summary>
    public class SQSConfigConstruct : AmazonConfigConstruct
    {
    }

    /// <summary>
    /// One message sent or received. Every string starts empty, never null; Attribute holds the
    /// message attributes as Name=value&amp;Name=value.
    /// </summary>
    public class SQSMessagConstruct
    {
        public String MessageId { get; set; }
        public String ReceiptHandle { get; set; }
        public String MD5OfBody { get; set; }
        public String Body { get; set; }
        public String Attribute { get; set; }

        public SQSMessagConstruct()
        {
            MessageId = String.Empty;
            ReceiptHandle = String.Empty;
            MD5OfBody = String.Empty;
            Body = String.Empty;
            Attribute = String.Empty;
        }
    }
}
