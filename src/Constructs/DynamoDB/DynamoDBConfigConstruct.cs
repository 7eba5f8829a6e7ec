namespace BelveNex.Plugins.Amazon.Constructs.DynamoDB
{
    /// <summary>The connection settings DynamoDBClient reads.</summary>
    public class DynamoDBConfigConstruct : AmazonConfigConstruct
    {
    }
}
