namespace BelveNex.Plugins.Amazon.Constructs.SNS
{
    /// <summary>
    /// The connection settings SNSClient reads.
    /// </summary>
    public class SNSConfigConstruct : AmazonConfigConstruct
    {
    }
}
