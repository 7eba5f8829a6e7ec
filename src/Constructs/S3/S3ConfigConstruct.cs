namespace BelveNex.Plugins.Amazon.Constructs.S3
{
    /// <summary>
    /// The S3 connection settings: the shared ones and the protocol ("http" or "https").
    /// </summary>
    public class S3ConfigConstruct : AmazonConfigConstruct
    {
        public string CommunicationProtocol { get; set; }
    }
}
