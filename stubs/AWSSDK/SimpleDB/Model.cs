// Replacement for the AWS SDK of that time (stubs/AWSSDK): the SimpleDB requests, responses and
// results that the plugin's SimpleDBClient uses, with their IsSet… tests.
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;
using Amazon.Runtime;

namespace Amazon.SimpleDB.Model
{
    public class Attribute
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public bool IsSetName() { return Name != null; }
        public bool IsSetValue() { return Value != null; }
    }

    public class ReplaceableAttribute
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public bool Replace { get; set; }
    }

    public class UpdateCondition
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public bool Exists { get; set; }
    }

    public class Item
    {
        public string Name { get; set; }
        public List<Attribute> Attribute { get; set; }
        public bool IsSetName() { return Name != null; }
    }

    public class CreateDomainRequest
    {
        public string DomainName { get; set; }
    }

    public class CreateDomainResponse
    {
    }

    public class ListDomainsRequest
    {
        public decimal? MaxNumberOfDomains { get; set; }
        public string NextToken { get; set; }
    }

    public class ListDomainsResult
    {
        public string NextToken { get; set; }
        public List<string> DomainName { get; set; }
        public bool IsSetNextToken() { return NextToken != null; }
        public bool IsSetDomainName() { return DomainName != null; }
    }

    public class ListDomainsResponse
    {
        public ListDomainsResult ListDomainsResult { get; set; }
        public bool IsSetListDomainsResult() { return ListDomainsResult != null; }
    }

    public class DeleteDomainRequest
    {
        public string DomainName { get; set; }
    }

    public class DeleteDomainResponse
    {
    }

    public class PutAttributesRequest
    {
        public string DomainName { get; set; }
        public string ItemName { get; set; }
        public UpdateCondition Expected { get; set; }
        public List<ReplaceableAttribute> Attribute { get; set; }
    }

    public class PutAttributesResponse
    {
    }

    public class DeleteAttributesRequest
    {
        public string DomainName { get; set; }
        public string ItemName { get; set; }
        public UpdateCondition Expected { get; set; }
        public List<Attribute> Attribute { get; set; }
    }

    public class DeleteAttributesResponse
    {
    }

    public class GetAttributesRequest
    {
        public string DomainName { get; set; }
        public string ItemName { get; set; }
        public bool ConsistentRead { get; set; }
        public List<string> AttributeName { get; set; }
    }

    public class GetAttributesResult
    {
        public List<Attribute> Attribute { get; set; }
        public bool IsSetAttribute() { return Attribute != null && Attribute.Count > 0; }
    }

    public class GetAttributesResponse
    {
        public GetAttributesResult GetAttributesResult { get; set; }
        public bool IsSetGetAttributesResult() { return GetAttributesResult != null; }
    }

    public class SelectRequest
    {
        public string SelectExpression { get; set; }
        public bool ConsistentRead { get; set; }
        public string NextToken { get; set; }
    }

    public class SelectResult
    {
        public string NextToken { get; set; }
        public List<Item> Item { get; set; }
        public bool IsSetNextToken() { return NextToken != null; }
        public bool IsSetItem() { return Item != null && Item.Count > 0; }
    }

    public class SelectResponse
    {
        public SelectResult SelectResult { get; set; }
        public bool IsSetSelectResult() { return SelectResult != null; }
    }

    public class DomainMetadataRequest
    {
        public string DomainName { get; set; }
    }

    /// <summary>The numbers of a DomainMetadataResult element, read as the caller asks for them.</summary>
    public class DomainMetadataResult
    {
        private readonly XElement element;

        /// <summary>
        /// Unlike the SDK result, whose properties are plain settable values, these are read-only
        /// and parsed from the element on every get; a missing one reads as 0.
        /// </summary>
        public DomainMetadataResult(XElement element)
        {
            this.element = element;
        }

        public decimal ItemCount { get { return Number("ItemCount"); } }
        public decimal ItemNamesSizeBytes { get { return Number("ItemNamesSizeBytes"); } }
        public decimal AttributeNameCount { get { return Number("AttributeNameCount"); } }
        public decimal AttributeNamesSizeBytes { get { return Number("AttributeNamesSizeBytes"); } }
        public decimal AttributeValueCount { get { return Number("AttributeValueCount"); } }
        public decimal AttributeValuesSizeBytes { get { return Number("AttributeValuesSizeBytes"); } }
        public decimal Timestamp { get { return Number("Timestamp"); } }
        public bool IsSetItemCount() { return IsSet("ItemCount"); }
        public bool IsSetItemNamesSizeBytes() { return IsSet("ItemNamesSizeBytes"); }
        public bool IsSetAttributeNameCount() { return IsSet("AttributeNameCount"); }
        public bool IsSetAttributeNamesSizeBytes() { return IsSet("AttributeNamesSizeBytes"); }
        public bool IsSetAttributeValueCount() { return IsSet("AttributeValueCount"); }
        public bool IsSetAttributeValuesSizeBytes() { return IsSet("AttributeValuesSizeBytes"); }
        public bool IsSetTimestamp() { return IsSet("Timestamp"); }

        private bool IsSet(string name)
        {
            return QueryApiClient.Value(element, name) != null;
        }

        private decimal Number(string name)
        {
            return IsSet(name) ? decimal.Parse(QueryApiClient.Value(element, name), CultureInfo.InvariantCulture) : 0;
        }
    }

    public class DomainMetadataResponse
    {
        public DomainMetadataResult DomainMetadataResult { get; set; }
        public bool IsSetDomainMetadataResult() { return DomainMetadataResult != null; }
    }
}
