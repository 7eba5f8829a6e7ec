namespace BelveNex.Plugins.Amazon.Constructs.SES
{
    /// <summary>
    /// The connection settings SESClient reads.
    /// </summary>
    public class SESConfigConstruct : AmazonConfigConstruct
    {
    }
}
