// Replacement for the AWS SDK of that time (stubs/AWSSDK): the SimpleDB client, its config and
// factory method, sending each call as a SimpleDB Query API request (sdb, 2009-04-15).
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Amazon.Runtime;
using Amazon.SimpleDB;
using Amazon.SimpleDB.Model;

namespace Amazon
{
    public static partial class AWSClientFactory
    {
        public static AmazonSimpleDB CreateAmazonSimpleDBClient(string accessKey, string secretKey, AmazonSimpleDBConfig config)
        {
            return new AmazonSimpleDB(accessKey, secretKey, config);
        }
    }
}

namespace Amazon.SimpleDB
{
    /// <summary>The old config kept the signature method as text.</summary>
    public class AmazonSimpleDBConfig : QueryApiConfig
    {
        /// <summary>
        /// Code that takes this config as a QueryApiConfig sees the base SignatureMethod, not this
        /// text, so a value set here does not reach it. The old SDK signed each request with the
        /// method this property names.
        /// </summary>
        public new string SignatureMethod { get; set; }
    }

    /// <summary>
    /// AmazonSimpleDB is a class here. In the old SDK it was an interface, implemented by
    /// AmazonSimpleDBClient, which AWSClientFactory handed back.
    /// </summary>
    public class AmazonSimpleDB
    {
        private readonly QueryApiClient client;

        public AmazonSimpleDB(string accessKey, string secretKey, AmazonSimpleDBConfig config)
        {
            client = new QueryApiClient(accessKey, secretKey, "sdb", "2009-04-15", config);
        }

        public CreateDomainResponse CreateDomain(CreateDomainRequest request)
        {
            client.Send("CreateDomain", new Dictionary<string, string> { { "DomainName", request.DomainName } });
            return new CreateDomainResponse();
        }

        public ListDomainsResponse ListDomains(ListDomainsRequest request)
        {
            XElement root = client.Send("ListDomains", new Dictionary<string, string>
            {
                { "MaxNumberOfDomains", request.MaxNumberOfDomains.HasValue ? request.MaxNumberOfDomains.Value.ToString(CultureInfo.InvariantCulture) : null },
                { "NextToken", request.NextToken }
            });
            return new ListDomainsResponse { ListDomainsResult = new ListDomainsResult
            {
                NextToken = QueryApiClient.Value(root, "NextToken"),
                DomainName = QueryApiClient.All(root, "DomainName").Select(e => e.Value).ToList()
            } };
        }

        public DeleteDomainResponse DeleteDomain(DeleteDomainRequest request)
        {
            client.Send("DeleteDomain", new Dictionary<string, string> { { "DomainName", request.DomainName } });
            return new DeleteDomainResponse();
        }

        public PutAttributesResponse PutAttributes(PutAttributesRequest request)
        {
            Dictionary<string, string> parameters = Item(request.DomainName, request.ItemName, request.Expected);
            int n = 1;
            foreach (ReplaceableAttribute attribute in request.Attribute ?? new List<ReplaceableAttribute>())
            {
                parameters["Attribute." + n + ".Name"] = attribute.Name;
                parameters["Attribute." + n + ".Value"] = attribute.Value;
                if (attribute.Replace) parameters["Attribute." + n + ".Replace"] = "true";
                n++;
            }
            client.Send("PutAttributes", parameters);
            return new PutAttributesResponse();
        }

        public DeleteAttributesResponse DeleteAttributes(DeleteAttributesRequest request)
        {
            Dictionary<string, string> parameters = Item(request.DomainName, request.ItemName, request.Expected);
            int n = 1;
            foreach (Model.Attribute attribute in request.Attribute ?? new List<Model.Attribute>())
            {
                parameters["Attribute." + n + ".Name"] = attribute.Name;
                parameters["Attribute." + n + ".Value"] = attribute.Value;
                n++;
            }
            client.Send("DeleteAttributes", parameters);
            return new DeleteAttributesResponse();
        }

        public GetAttributesResponse GetAttributes(GetAttributesRequest request)
        {
            Dictionary<string, string> parameters = Item(request.DomainName, request.ItemName, null);
            parameters["ConsistentRead"] = request.ConsistentRead ? "true" : null;
            int n = 1;
            foreach (string name in request.AttributeName ?? new List<string>())
                parameters["AttributeName." + n++] = name;
            XElement root = client.Send("GetAttributes", parameters);
            return new GetAttributesResponse { GetAttributesResult = new GetAttributesResult { Attribute = Attributes(root) } };
        }

        public SelectResponse Select(SelectRequest request)
        {
            XElement root = client.Send("Select", new Dictionary<string, string>
            {
                { "SelectExpression", request.SelectExpression },
                { "NextToken", request.NextToken },
                { "ConsistentRead", request.ConsistentRead ? "true" : null }
            });
            return new SelectResponse { SelectResult = new SelectResult
            {
                NextToken = QueryApiClient.Value(root, "NextToken"),
                Item = QueryApiClient.All(root, "Item").Select(item => new Item { Name = Child(item, "Name"), Attribute = Attributes(item) }).ToList()
            } };
        }

        public DomainMetadataResponse DomainMetadata(DomainMetadataRequest request)
        {
            XElement root = client.Send("DomainMetadata", new Dictionary<string, string> { { "DomainName", request.DomainName } });
            return new DomainMetadataResponse { DomainMetadataResult = new DomainMetadataResult(root) };
        }

        private static Dictionary<string, string> Item(string domainName, string itemName, UpdateCondition expected)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string> { { "DomainName", domainName }, { "ItemName", itemName } };
            if (expected != null)
            {
                parameters["Expected.1.Name"] = expected.Name;
                parameters["Expected.1.Value"] = expected.Value;
                parameters["Expected.1.Exists"] = expected.Exists ? "true" : "false";
            }
            return parameters;
        }

        private static List<Model.Attribute> Attributes(XElement element)
        {
            return QueryApiClient.All(element, "Attribute")
                .Select(a => new Model.Attribute { Name = Child(a, "Name"), Value = Child(a, "Value") }).ToList();
        }

        private static string Child(XElement element, string name)
        {
            XElement child = element.Elements().FirstOrDefault(e => e.Name.LocalName == name);
            return child == null ? null : child.Value;
        }
    }
}
