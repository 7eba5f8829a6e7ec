// Replacement for the AWS SDK of that time (stubs/AWSSDK): sends a Query API request (a form POST
// of Action, Version and the parameters, signed with AWS Signature Version 4) for the services
// that no NuGet package serves here (SimpleDB, RDS, SES, SNS), and reads the XML answer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace Amazon.Runtime
{
    /// <summary>Settings shared by the Query API services' configs.</summary>
    public class QueryApiConfig
    {
        public string ServiceURL { get; set; }
        public string UserAgent { get; set; }
        public string ProxyHost { get; set; }
        public int ProxyPort { get; set; }
        public string ProxyUsername { get; set; }
        public string ProxyPassword { get; set; }
        public int MaxErrorRetry { get; set; }
        public SigningAlgorithm SignatureMethod { get; set; }
        public string SignatureVersion { get; set; }
    }

    public class QueryApiClient
    {
        private const string Region = "us-east-1";
        private readonly string accessKey;
        private readonly string secretKey;
        private readonly string service;
        private readonly string version;
        private readonly Uri endpoint;
        private readonly HttpClient http;

        /// <param name="service">The signing name: sdb, rds, email or sns.</param>
        public QueryApiClient(string accessKey, string secretKey, string service, string version, QueryApiConfig config)
        {
            this.accessKey = accessKey;
            this.secretKey = secretKey;
            this.service = service;
            this.version = version;
            if (string.IsNullOrEmpty(config.ServiceURL))
                throw new AmazonServiceException("No ServiceURL is set for " + service + ".", "MissingEndpoint", HttpStatusCode.BadRequest);
            endpoint = new Uri(config.ServiceURL);
            HttpClientHandler handler = new HttpClientHandler();
            if (!string.IsNullOrEmpty(config.ProxyHost))
            {
                WebProxy proxy = new WebProxy(config.ProxyHost, config.ProxyPort);
                if (!string.IsNullOrEmpty(config.ProxyUsername))
                    proxy.Credentials = new NetworkCredential(config.ProxyUsername, config.ProxyPassword);
                handler.Proxy = proxy;
            }
            http = new HttpClient(handler);
            if (!string.IsNullOrEmpty(config.UserAgent))
                http.DefaultRequestHeaders.TryAddWithoutValidation("User-Agent", config.UserAgent);
        }

        /// <summary>
        /// Sends the action with its parameters and returns the answer's root element; an
        /// ErrorResponse becomes AmazonServiceException.
        /// </summary>
        public XElement Send(string action, IDictionary<string, string> parameters)
        {
            List<KeyValuePair<string, string>> form = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("Action", action),
                new KeyValuePair<string, string>("Version", version)
            };
            form.AddRange(parameters.Where(p => p.Value != null));
            string body = string.Join("&", form.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value)));

            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, endpoint);
            request.Content = new StringContent(body, Encoding.UTF8, "application/x-www-form-urlencoded");
            Sign(request, body);

            HttpResponseMessage response = http.SendAsync(request).GetAwaiter().GetResult();
            string text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            XElement root;
            try
            {
                root = XElement.Parse(text);
            }
            catch (System.Xml.XmlException)
            {
                throw new AmazonServiceException(text, response.StatusCode.ToString(), response.StatusCode);
            }
            XElement error = root.Descendants().FirstOrDefault(e => e.Name.LocalName == "Error");
            if (!response.IsSuccessStatusCode || error != null)
            {
                string code = error == null ? response.StatusCode.ToString() : Value(error, "Code");
                string message = error == null ? text : Value(error, "Message");
                throw new AmazonServiceException(message, code, response.StatusCode);
            }
            return root;
        }

        /// <summary>The text of the first descendant of that local name, or null.</summary>
        public static string Value(XElement element, string name)
        {
            XElement found = element.Descendants().FirstOrDefault(e => e.Name.LocalName == name);
            return found == null ? null : found.Value;
        }

        /// <summary>The descendants of that local name.</summary>
        public static IEnumerable<XElement> All(XElement element, string name)
        {
            return element.Descendants().Where(e => e.Name.LocalName == name);
        }

        private void Sign(HttpRequestMessage request, string body)
        {
            DateTime now = DateTime.UtcNow;
            string amzDate = now.ToString("yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture);
            string date = now.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
            string host = endpoint.IsDefaultPort ? endpoint.Host : endpoint.Host + ":" + endpoint.Port;
            request.Headers.TryAddWithoutValidation("X-Amz-Date", amzDate);

            string canonical = "POST\n" + endpoint.AbsolutePath + "\n\nhost:" + host + "\nx-amz-date:" + amzDate
                + "\n\nhost;x-amz-date\n" + Hex(SHA256.HashData(Encoding.UTF8.GetBytes(body)));
            string scope = date + "/" + Region + "/" + service + "/aws4_request";
            string toSign = "AWS4-HMAC-SHA256\n" + amzDate + "\n" + scope + "\n" + Hex(SHA256.HashData(Encoding.UTF8.GetBytes(canonical)));
            byte[] key = Hmac(Encoding.UTF8.GetBytes("AWS4" + secretKey), date);
            key = Hmac(Hmac(Hmac(key, Region), service), "aws4_request");
            request.Headers.TryAddWithoutValidation("Authorization", "AWS4-HMAC-SHA256 Credential=" + accessKey + "/" + scope
                + ", SignedHeaders=host;x-amz-date, Signature=" + Hex(Hmac(key, toSign)));
        }

        private static byte[] Hmac(byte[] key, string data)
        {
            return HMACSHA256.HashData(key, Encoding.UTF8.GetBytes(data));
        }

        private static string Hex(byte[] bytes)
        {
            return Convert.ToHexString(bytes).ToLowerInvariant();
        }
    }
}
