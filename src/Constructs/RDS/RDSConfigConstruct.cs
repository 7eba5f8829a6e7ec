namespace BelveNex.Plugins.Amazon.Constructs.RDS
{
    /// <summary>
    /// The connection settings of an RDS client.
    /// </summary>
    public class RDSConfigConstruct : AmazonConfigConstruct
    {
    }
}
