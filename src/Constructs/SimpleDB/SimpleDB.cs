namespace BelveNex.Plugins.Amazon.Constructs.SimpleDB
{
    /// <summary>
    /// The connection settings of a SimpleDB client; the shared ones are all it needs.
    /// </summary>
    public class SimpleDBConfigConstruct : AmazonConfigConstruct
    {
    }

    /// <summary>
    /// The counts and sizes of a domain; Timestamp is when they were computed, in seconds since
    /// 1970. Each stays 0 when the answer leaves it out.
    /// </summary>
    public class SimpleDBMetadataConstruct
    {
        public decimal ItemCount { get; set; }
        public decimal ItemNamesSizeBytes { get; set; }
        public decimal AttributeNameCount { get; set; }
        public decimal AttributeNamesSizeBytes { get; set; }
        public decimal AttributeValueCount { get; set; }
        public decimal AttributeValuesSizeBytes { get; set; }
        public decimal Timestamp { get; set; }
    }
}
