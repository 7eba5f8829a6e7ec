namespace BelveNex.Plugins.Amazon.Constructs
{
    /// <summary>
    /// The connection settings every service client reads: keys, endpoint, proxy, retries and
    /// signature. Numbers are kept as text, as the binders hold them.
    /// </summary>
    public class AmazonConfigConstruct
    {
        public string AccessKeyID { get; set; }
        public string SecretAccessKeyID { get; set; }
        public string ServiceURL { get; set; }
        public string UserAgent { get; set; }
        public string ProxyHost { get; set; }
        public string ProxyPort { get; set; }
        public string ProxyUsername { get; set; }
        public string ProxyPassword { get; set; }
        public string MaxErrorRetry { get; set; }
        public string SignatureMethod { get; set; }
        public string SignatureVersion { get; set; }
    }
}
