/*
 * Defines S3 request and result holders: access-control entries and set-ACL requests, buckets,
 * copy, list and single-object requests, and listed object items. The classes store values only;
 * none builds a request, calls the service or checks a field. S3ACLConstruct is the only one here
 * marked with the serialization attributes, and it is the element type of
 * S3SetACLRequestConstruct.ACL. Dates, sizes and most identifiers are kept as strings, and whether
 * a string starts empty or null depends on each class's constructor.
 */
using System;
using System.Collections.Generic;
using BelveNex.Plugins.Amazon.Actions;

namespace BelveNex.Plugins.Amazon.Constructs.S3
{
    #region S3 Constructs

    #region S3ACLConstruct

    /// <summary>
    /// One grant entry with five rights flags, FullControl, Read, Write, Read_ACP and Write_ACP,
    /// all false by default. User and Permission start null because the constructor sets nothing,
    /// and nothing here keeps Permission consistent with the flags.
    /// </summary>
    [SerializableClass]
    public class S3ACLConstruct
    {
        [SerializableProperty]
        public string User { get; set; }

        [SerializableProperty]
        public bool FullControl { get; set; }

        [SerializableProperty]
        public bool Read { get; set; }

        [SerializableProperty]
        public bool Write { get; set; }

        [SerializableProperty]
        public bool Read_ACP { get; set; }

        [SerializableProperty]
        public bool Write_ACP { get; set; }

        [SerializableProperty]
        public string Permission { get; set; }

        public S3ACLConstruct() { }
    }

    #endregion

    #region BucketConstruct

    /// <summary>
    /// Holds a bucket's name and creation date as text. Both start null, and CreationDate is never
    /// parsed here.
    /// </summary>
    public class BucketConstruct : IDisposable
    {
        private string _bucketName;
        private string _creationDate;

        public string BucketName
        {
            get { return _bucketName; }
            set { _bucketName = value; }
        }

        public string CreationDate
        {
            get { return _creationDate; }
            set { _creationDate = value; }
        }

        public void Dispose()
        {
        }

        public BucketConstruct() { }
    }

    #endregion

    #region S3CopyObjectRequestConstruct

    /// <summary>
    /// Names a copy from SourceBucket and SourceKey to DestinationBucket and DestinationKey, with
    /// an optional source version id. The class does not check that source and destination differ.
    /// Timeout is an int that starts at 0, and no unit is fixed here.
    /// </summary>
    public class S3CopyObjectRequestConstruct
    {
        private string _cannedACL;
        private string _destBucket;
        private string _destKey;
        private string _directive;
        private string _sourceBucket;
        private string _sourceKey;
        private string _sourceVersionId;
        private int _timeout;
        /// <summary>
        /// Not set by the constructor, so ContentType starts null while the other seven strings
        /// start empty.
        /// </summary>
        private string _contentType;

        public string CannedACL
        {
            get { return _cannedACL; }
            set { _cannedACL = value; }
        }

        public string DestinationBucket
        {
            get { return _destBucket; }
            set { _destBucket = value; }
        }

        public string DestinationKey
        {
            get { return _destKey; }
            set { _destKey = value; }
        }

        public string Directive
        {
            get { return _directive; }
            set { _directive = value; }
        }

        public string SourceBucket
        {
            get { return _sourceBucket; }
            set { _sourceBucket = value; }
        }

        public string SourceKey
        {
            get { return _sourceKey; }
            set { _sourceKey = value; }
        }

        public string SourceVersionId
        {
            get { return _sourceVersionId; }
            set { _sourceVersionId = value; }
        }

        public int Timeout
        {
            get { return _timeout; }
            set { _timeout = value; }
        }

        public string ContentType
        {
            get { return _contentType; }
            set { _contentType = value; }
        }
        
        public S3CopyObjectRequestConstruct()
        {
            _cannedACL = String.Empty;
            _destBucket = String.Empty;
            _destKey = String.Empty;
            _directive = String.Empty;
            _sourceBucket = String.Empty;
            _sourceKey = String.Empty;
            _sourceVersionId = String.Empty;
        }
    }

    #endregion

    #region S3ListRequestConstruct

    /// <summary>
    /// Holds the parameters of one list request. The empty constructor leaves the five strings null
    /// and MaxKeys at 0, and nothing here rejects a negative MaxKeys.
    /// </summary>
    public class S3ListRequestConstruct
    {
        private string _bucketName;
        private string _delimiter;
        private string _keyMarker;
        private int _maxKeys;
        private string _prefix;
        private string _versionIdMarker;

        public string BucketName
        {
            get { return _bucketName; }
            set { _bucketName = value; }
        }

        public string Delimiter
        {
            get { return _delimiter; }
            set { _delimiter = value; }
        }

        public string KeyMarker
        {
            get { return _keyMarker; }
            set { _keyMarker = value; }
        }

        public int MaxKeys
        {
            get { return _maxKeys; }
            set { _maxKeys = value; }
        }

        public string Prefix
        {
            get { return _prefix; }
            set { _prefix = value; }
        }

        public string VersionIdMarker
        {
            get { return _versionIdMarker; }
            set { _versionIdMarker = value; }
        }

        public S3ListRequestConstruct()
        {
        }
    }

    #endregion

    #region S3ObjectItemConstruct

    /// <summary>
    /// Describes one listed object or object version. Every string field starts empty and both
    /// flags start false, so an item with IsDeleteMarker and IsLatest both false looks the same as
    /// one that was never filled.
    /// </summary>
    public class S3ObjectItemConstruct : IDisposable
    {
        private string _keyName;
        /// <summary>
        /// Size is text, so adding sizes up needs long.Parse on each value, which throws
        /// FormatException on the empty default.
        /// </summary>
        private string _size;
        private string _eTag;
        private string _owner;
        /// <summary>
        /// Text, not DateTime. S3Filter's IsOlderThan and IsNewerThan take such a string and parse
        /// it with Convert.ToDateTime, which throws FormatException on the empty default.
        /// </summary>
        private string _lastModified;
        private string _storageClass;
        private string _versionId;
        private string _amazonId2;
        /// <summary>
        /// Headers and Metadata are each one string, so any list of name/value pairs is flattened
        /// into text by the code that fills them. The Header and MetaData classes in the parent
        /// Constructs namespace hold such pairs separately.
        /// </summary>
        private string _headers;
        private string _metadata;
        private string _contentType;
        private string _sourceVersionId;
        private bool _isDeleteMarker;
        private bool _isLatest;

        public string KeyName
        {
            get { return _keyName; }
            set { _keyName = value; }
        }

        public string Size
        {
            get { return _size; }
            set { _size = value; }
        }

        public string ETag
        {
            get { return _eTag; }
            set { _eTag = value; }
        }

        public string Owner
        {
            get 
            {
                return _owner; 
            }
            set
            { 
                _owner = value;
            }
        }

        public string LastModified
        {
            get { return _lastModified; }
            set { _lastModified = value; }
        }

        public string StorageClass
        {
            get { return _storageClass; }
            set { _storageClass = value; }
        }

        public string VersionId
        {
            get { return _versionId; }
            set { _versionId = value; }
        }

        public string AmazonId2
        {
            get { return _amazonId2; }
            set { _amazonId2 = value; }
        }

        public string Headers
        {
            get { return _headers; }
            set { _headers = value; }
        }

        public string Metadata
        {
            get { return _metadata; }
            set { _metadata = value; }
        }

        public string ContentType
        {
            get { return _contentType; }
            set { _contentType = value; }
        }

        public string SourceVersionId
        {
            get { return _sourceVersionId; }
            set { _sourceVersionId = value; }
        }

        public bool IsDeleteMarker
        {
            get { return _isDeleteMarker; }
            set { _isDeleteMarker = value; }
        }

        public bool IsLatest
        {
            get { return _isLatest; }
            set { _isLatest = value; }
        }

        public S3ObjectItemConstruct()
        {
            _keyName = String.Empty;
            _size = String.Empty;
            _eTag = String.Empty;
            _owner = String.Empty;
            _lastModified = String.Empty;
            _storageClass = String.Empty;
            _versionId = String.Empty;
            _amazonId2 = String.Empty;
            _headers = String.Empty;
            _metadata = String.Empty;
            _contentType = String.Empty;
            _sourceVersionId = String.Empty;
        }

        public void Dispose()
        {
        }
    }

    #endregion

    #region S3ObjectRequestConstruct

    /// <summary>
    /// Describes one object request whose content can come from ContentBody text or from a
    /// FilePath; the class does not check that only one is set. GenerateMD5Digest and MD5Digest are
    /// independent fields, and nothing here computes the digest or keeps the two in step.
    /// </summary>
    public class S3ObjectRequestConstruct
    {
        private string _bucketName;
        private string _cannedACL;
        private string _awsStorageClass;
        private string _awsServerSideEncryption;
        private string _contentBody;
        private string _contentType;
        private string _filePath;
        private Boolean _generateMD5Digest;
        private String _key;
        private String _md5Digest;
        private int _timeOut;

        public string BucketName
        {
            get { return _bucketName; }
            set { _bucketName = value; }
        }

        public string CannedACL
        {
            get { return _cannedACL; }
            set { _cannedACL = value; }
        }

        public string AWSStorageClass
        {
            get { return _awsStorageClass; }
            set { _awsStorageClass = value; }
        }

        public string AWSServerSideEncryption
        {
            get { return _awsServerSideEncryption; }
            set { _awsServerSideEncryption = value; }
        }

        public string ContentBody
        {
            get { return _contentBody; }
            set { _contentBody = value; }
        }

        public string ContentType
        {
            get { return _contentType; }
            set { _contentType = value; }
        }

        public string FilePath
        {
            get { return _filePath; }
            set { _filePath = value; }
        }

        public Boolean GenerateMD5Digest
        {
            get { return _generateMD5Digest; }
            set { _generateMD5Digest = value; }
        }

        public String Key
        {
            get { return _key; }
            set { _key = value; }
        }

        public String MD5Digest
        {
            get { return _md5Digest; }
            set { _md5Digest = value; }
        }

        public int Timeout
        {
            get { return _timeOut; }
            set { _timeOut = value; }
        }

        /// <summary>
        /// Sets all nine strings to empty, while GenerateMD5Digest stays false and Timeout stays 0.
        /// </summary>
        public S3ObjectRequestConstruct()
        {
            _bucketName = String.Empty;
            _cannedACL = String.Empty;
            _awsStorageClass = String.Empty;
            _awsServerSideEncryption = String.Empty;
            _contentBody = String.Empty;
            _contentType = String.Empty;
            _filePath = String.Empty;
            _key = String.Empty;
            _md5Digest = String.Empty;
        }
    }

    #endregion

    #region S3SetACLRequestConstruct

    /// <summary>
    /// Holds grant entries in ACL alongside a CannedACL string, an owner id and a display name. The
    /// class does not decide which of ACL and CannedACL applies.
    /// </summary>
    public class S3SetACLRequestConstruct
    {
        /// <summary>
        /// Starts null because the constructor is empty. Assign a list before calling Add, or
        /// ACL.Add throws NullReferenceException.
        /// </summary>
        private List<S3ACLConstruct> _acl;
        private string _bucketName;
        private string _cannedACL;
        private string _key;
        private string _versionId;
        private string _ownerId;
        private string _displayName;

        public List<S3ACLConstruct> ACL
        {
            get { return _acl; }
            set { _acl = value; }
        }

        public string BucketName
        {
            get { return _bucketName; }
            set { _bucketName = value; }
        }

        public string CannedACL
        {
            get { return _cannedACL; }
            set { _cannedACL = value; }
        }

        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }

        public string VersionId
        {
            get { return _versionId; }
            set { _versionId = value; }
        }

        public string OwnerID
        {
            get { return _ownerId; }
            set { _ownerId = value; }
        }

        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }

        public S3SetACLRequestConstruct() { }
    }

    #endregion

    #endregion
}
