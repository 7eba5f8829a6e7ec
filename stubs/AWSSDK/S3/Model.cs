// Replacement for the AWS SDK of that time (stubs/AWSSDK): the S3 requests, responses, model types
// and enums that src/Client/S3Client.cs uses, as that SDK shaped them.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;

namespace Amazon.S3.Model
{
    public enum S3Region { US, EU, SFO, USW2, APS1, APS2, APN1, SAE1 }

    /// <summary>NoACL first: a request that names no canned ACL sends none.</summary>
    public enum S3CannedACL { NoACL, Private, PublicRead, PublicReadWrite, AuthenticatedRead, BucketOwnerRead, BucketOwnerFullControl }

    public enum S3StorageClass { Standard, ReducedRedundancy, Glacier }

    public enum ServerSideEncryptionMethod { None, AES256 }

    public enum Protocol { HTTPS, HTTP }

    public enum HttpVerb { GET, HEAD, PUT, DELETE }

    public enum S3Permission { READ, WRITE, READ_ACP, WRITE_ACP, FULL_CONTROL }

    public enum S3MetadataDirective { COPY, REPLACE }

    public class Tuple<T1, T2>
    {
        public T1 First { get; set; }
        public T2 Second { get; set; }
    }

    /// <summary>What every request carries: extra headers, metadata and a timeout in milliseconds.</summary>
    public class S3Request
    {
        internal NameValueCollection Headers = new NameValueCollection();
        internal NameValueCollection Metadata = new NameValueCollection();

        public int Timeout { get; set; }

        public void AddHeaders(NameValueCollection headers)
        {
            Headers.Add(headers);
        }

        public void WithMetaData(NameValueCollection metadata)
        {
            Metadata.Add(metadata);
        }
    }

    /// <summary>What every response carries: the answer's headers, its x-amz-meta- values and x-amz-id-2.</summary>
    public class S3Response : IDisposable
    {
        public NameValueCollection Headers { get; internal set; }
        public NameValueCollection Metadata { get; internal set; }
        public string AmazonId2 { get; internal set; }

        public virtual void Dispose()
        {
        }
    }

    public class S3Bucket
    {
        public string BucketName { get; set; }
        public string CreationDate { get; set; }
    }

    public class Owner
    {
        public string Id { get; set; }
        public string DisplayName { get; set; }
    }

    public class S3Object
    {
        public string Key { get; set; }
        public long Size { get; set; }
        public string ETag { get; set; }
        public string LastModified { get; set; }
        public Owner Owner { get; set; }
        public string StorageClass { get; set; }
    }

    public class S3ObjectVersion : S3Object
    {
        public bool IsDeleteMarker { get; set; }
        public bool IsLatest { get; set; }
        public string VersionId { get; set; }
    }

    public class S3Grantee
    {
        public string URI { get; set; }
        public string EmailAddress { get; set; }
        /// <summary>First: the canonical id; Second: the display name.</summary>
        public Tuple<string, string> CanonicalUser { get; set; }
    }

    public class S3Grant
    {
        public S3Grantee Grantee { get; set; }
        public S3Permission Permission { get; set; }
    }

    public class S3AccessControlList
    {
        public S3AccessControlList()
        {
            Grants = new List<S3Grant>();
        }

        public Owner Owner { get; set; }
        public List<S3Grant> Grants { get; set; }

        public void AddGrant(S3Grantee grantee, S3Permission permission)
        {
            Grants.Add(new S3Grant { Grantee = grantee, Permission = permission });
        }
    }

    public class S3BucketVersioningConfig
    {
        public string Status { get; set; }
        public bool? EnableMfaDelete { get; set; }
    }

    public class ListBucketsRequest : S3Request
    {
    }

    public class ListBucketsResponse : S3Response
    {
        public List<S3Bucket> Buckets { get; internal set; }
    }

    public class PutBucketRequest : S3Request
    {
        public string BucketName { get; set; }
        public S3Region BucketRegion { get; set; }
    }

    public class DeleteBucketRequest : S3Request
    {
        public string BucketName { get; set; }
    }

    public class PutObjectRequest : S3Request
    {
        public string BucketName { get; set; }
        public string Key { get; set; }
        public string FilePath { get; set; }
        public string ContentBody { get; set; }
        public S3CannedACL CannedACL { get; set; }
        public S3StorageClass StorageClass { get; set; }
        public ServerSideEncryptionMethod ServerSideEncryptionMethod { get; set; }
        public string ContentType { get; set; }
        public bool GenerateMD5Digest { get; set; }
        public string MD5Digest { get; set; }
    }

    public class PutObjectResponse : S3Response
    {
        public string ETag { get; internal set; }
        public string VersionId { get; internal set; }
    }

    public class DeleteObjectRequest : S3Request
    {
        public string BucketName { get; set; }
        public string Key { get; set; }
        public string VersionId { get; set; }
        /// <summary>First: the MFA device's serial number; Second: its current code.</summary>
        public Tuple<string, string> MfaCodes { get; set; }
    }

    public class GetObjectRequest : S3Request
    {
        public string BucketName { get; set; }
        public string Key { get; set; }
        public string VersionId { get; set; }
    }

    public class GetObjectResponse : S3Response
    {
        internal IDisposable Answer;

        public Stream ResponseStream { get; internal set; }
        public string ETag { get; internal set; }
        public long ContentLength { get; internal set; }
        public string ContentType { get; internal set; }
        public string VersionId { get; internal set; }

        public override void Dispose()
        {
            Answer.Dispose();
        }
    }

    public class ListObjectsRequest : S3Request
    {
        public string BucketName { get; set; }
        public string Prefix { get; set; }
        public string Marker { get; set; }
        public string Delimiter { get; set; }
        public int MaxKeys { get; set; }
    }

    public class ListObjectsResponse : S3Response
    {
        public List<S3Object> S3Objects { get; internal set; }
        public bool IsTruncated { get; internal set; }
        public string NextMarker { get; internal set; }
    }

    public class ListVersionsRequest : S3Request
    {
        public string BucketName { get; set; }
        public string Prefix { get; set; }
        public string KeyMarker { get; set; }
        public string VersionIdMarker { get; set; }
        public string Delimiter { get; set; }
        public int MaxKeys { get; set; }
    }

    public class ListVersionsResponse : S3Response
    {
        public List<S3ObjectVersion> Versions { get; internal set; }
        public bool IsTruncated { get; internal set; }
        public string NextKeyMarker { get; internal set; }
        public string NextVersionIdMarker { get; internal set; }
    }

    public class CopyObjectRequest : S3Request
    {
        public string SourceBucket { get; set; }
        public string SourceKey { get; set; }
        public string SourceVersionId { get; set; }
        public string DestinationBucket { get; set; }
        /// <summary>Without one, the copy keeps the source key.</summary>
        public string DestinationKey { get; set; }
        public S3MetadataDirective Directive { get; set; }
        public S3CannedACL CannedACL { get; set; }
        public string ContentType { get; set; }
    }

    public class CopyObjectResponse : S3Response
    {
        public string ETag { get; internal set; }
        public string LastModified { get; internal set; }
        public string SourceVersionId { get; internal set; }
        public string VersionId { get; internal set; }
    }

    public class GetPreSignedUrlRequest : S3Request
    {
        public string BucketName { get; set; }
        public string Key { get; set; }
        public DateTime? Expires { get; set; }
        public Protocol Protocol { get; set; }
        public HttpVerb Verb { get; set; }
    }

    public class GetBucketVersioningRequest : S3Request
    {
        public string BucketName { get; set; }
    }

    public class GetBucketVersioningResponse : S3Response
    {
        public S3BucketVersioningConfig VersioningConfig { get; internal set; }
    }

    public class SetBucketVersioningRequest : S3Request
    {
        public string BucketName { get; set; }
        public Tuple<string, string> MfaCodes { get; set; }
        public S3BucketVersioningConfig VersioningConfig { get; set; }
    }

    public class GetBucketLocationRequest : S3Request
    {
        public string BucketName { get; set; }
    }

    public class GetBucketLocationResponse : S3Response
    {
        public string Location { get; internal set; }
    }

    public class SetACLRequest : S3Request
    {
        public string BucketName { get; set; }
        public string Key { get; set; }
        public string VersionId { get; set; }
        public S3CannedACL CannedACL { get; set; }
        public S3AccessControlList ACL { get; set; }
    }

    public class GetACLRequest : S3Request
    {
        public string BucketName { get; set; }
        public string Key { get; set; }
        public string VersionId { get; set; }
    }

    public class GetACLResponse : S3Response
    {
        public S3AccessControlList AccessControlList { get; internal set; }
    }
}
