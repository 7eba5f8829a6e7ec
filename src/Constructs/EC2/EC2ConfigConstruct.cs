namespace BelveNex.Plugins.Amazon.Constructs.EC2
{
    /// <summary>
    /// The connection settings of an EC2 client.
    /// </summary>
    public class EC2ConfigConstruct : AmazonConfigConstruct
    {
    }
}
