using System;
using System.Collections.Generic;
using System.IO;
using System.Collections.Specialized;
using BelveNex.Plugins.Amazon.Constructs.S3;
using BelveNex.Libraries.AWS.S3.Filter;

namespace BelveNex.Plugins.Amazon.Client
{
	/// <summary>
	/// Provides access to the Amazon S3 service.
	/// </summary>
	public class S3Client
	{
		private global::Amazon.S3.AmazonS3 s3Client;

		/// <summary>
		/// Establishes connection to Amazon S3 service.
		/// </summary>
		/// <param name="config">S3 configuration construct.</param>
		public void ConnectToAmazon(S3ConfigConstruct config)
		{
            global::Amazon.S3.AmazonS3Config s3Config = GetS3Configuration(config);
			// Must be called before any other member; until then s3Client is null and every call
			// throws NullReferenceException.
			s3Client = global::Amazon.AWSClientFactory.CreateAmazonS3Client(config.AccessKeyID, config.SecretAccessKeyID, s3Config);
		}

		/// <summary>
		/// Retrieves owned buckets.
		/// </summary>
		/// <returns>List of owned buckets.</returns>
		public List<BucketConstruct> GetBuckets()
		{
			List<BucketConstruct> buckets = new List<BucketConstruct>();
			global::Amazon.S3.Model.ListBucketsRequest request = new global::Amazon.S3.Model.ListBucketsRequest();
			// Headers set on this client are attached to every request it sends; a null or empty
			// collection adds nothing.
			if (Headers != null && Headers.Count > 0)
			{
				request.AddHeaders(Headers);
			}
			using (global::Amazon.S3.Model.ListBucketsResponse response = s3Client.ListBuckets(request))
			{
				foreach (global::Amazon.S3.Model.S3Bucket b in response.Buckets)
				{
					BucketConstruct bucket = new BucketConstruct();
					bucket.BucketName = b.BucketName;
					bucket.CreationDate = b.CreationDate;
					buckets.Add(bucket);
				}
			}
			return buckets;
		}

		/// <summary>
		/// Creates a new bucket.
		/// </summary>
		/// <param name="bucketName">Required. Name of the bucket to create.</param>
		/// <param name="bucketRegion">Optional. Specifies the region where the new bucket should reside.</param>
		public void CreateBucket(string bucketName, string bucketRegion)
		{
			global::Amazon.S3.Model.PutBucketRequest request = new global::Amazon.S3.Model.PutBucketRequest();
			request.BucketName = bucketName;
            // An empty or unrecognised region name creates the bucket in the US region.
            request.BucketRegion = Utilities.v11.StringUtilities.StringToEnum<global::Amazon.S3.Model.S3Region>(bucketRegion, global::Amazon.S3.Model.S3Region.US);
			if (Headers != null && Headers.Count > 0)
			{
				request.AddHeaders(Headers);
			}			
			// The response is disposed at once because only success or an exception matters here.
			using (s3Client.PutBucket(request));
		}

		/// <summary>
		/// Deletes an existing bucket.
		/// </summary>
		/// <param name="bucketName">Name of the bucket to delete.</param>
		public void DeleteBucket(string bucketName)
		{
			global::Amazon.S3.Model.DeleteBucketRequest request = new global::Amazon.S3.Model.DeleteBucketRequest();
			request.BucketName = bucketName;
			if (Headers != null && Headers.Count > 0)
			{
				request.AddHeaders(Headers);
			}			
			using (s3Client.DeleteBucket(request));
		}

		/// <summary>
		/// Adds an object to a bucket.
		/// </summary>
		/// <param name="objRequest">S3 object construct.</param>
		/// <returns>S3 object item construct.</returns>
		public S3ObjectItemConstruct PutObject(S3ObjectRequestConstruct objRequest)
		{
			S3ObjectItemConstruct s3Object = null;
			global::Amazon.S3.Model.PutObjectRequest s3ObjectRequest = new global::Amazon.S3.Model.PutObjectRequest();
			s3ObjectRequest.BucketName = objRequest.BucketName;
			s3ObjectRequest.Key = objRequest.Key;
			// A file path, when given, takes precedence and ContentBody is not sent.
			if (!string.IsNullOrEmpty(objRequest.FilePath))
				s3ObjectRequest.FilePath = objRequest.FilePath;
			else
				s3ObjectRequest.ContentBody = objRequest.ContentBody;
			// Unrecognised or empty canned ACL, storage class and encryption names fall back to
			// Private, Standard and None respectively.
			s3ObjectRequest.CannedACL = Utilities.v11.StringUtilities.StringToEnum<global::Amazon.S3.Model.S3CannedACL>(objRequest.CannedACL, global::Amazon.S3.Model.S3CannedACL.Private);
            s3ObjectRequest.StorageClass = Utilities.v11.StringUtilities.StringToEnum<global::Amazon.S3.Model.S3StorageClass>(objRequest.AWSStorageClass, global::Amazon.S3.Model.S3StorageClass.Standard);
            s3ObjectRequest.ServerSideEncryptionMethod = Utilities.v11.StringUtilities.StringToEnum<global::Amazon.S3.Model.ServerSideEncryptionMethod>(objRequest.AWSServerSideEncryption, global::Amazon.S3.Model.ServerSideEncryptionMethod.None);
			if (!string.IsNullOrEmpty(objRequest.ContentType))
				s3ObjectRequest.ContentType = objRequest.ContentType;
			// Zero or negative timeouts leave the SDK default in place.
			if (objRequest.Timeout > 0)
				s3ObjectRequest.Timeout = objRequest.Timeout;
			s3ObjectRequest.GenerateMD5Digest = objRequest.GenerateMD5Digest;
			if (!string.IsNullOrEmpty(objRequest.MD5Digest))
				s3ObjectRequest.MD5Digest = objRequest.MD5Digest;
			if (Headers != null && Headers.Count > 0)
			{
				s3ObjectRequest.AddHeaders(Headers);
			}
			// Metadata from the Metadata property is applied to every upload and copy made by this
			// client until it is cleared.
			if (Metadata != null && Metadata.Count > 0)
			{
				s3ObjectRequest.WithMetaData(Metadata);
			}

			using (global::Amazon.S3.Model.PutObjectResponse response = s3Client.PutObject(s3ObjectRequest))
			{
				s3Object = new S3ObjectItemConstruct();
				s3Object.KeyName = objRequest.Key;
				s3Object.ETag = response.ETag;
				s3Object.AmazonId2 = response.AmazonId2;
				s3Object.VersionId = response.VersionId;
				if (response.Headers != null && response.Headers.Count > 0)
				{
					// Response headers are flattened to one "name=value&name=value" string; values
					// are not escaped, so a value containing "&" or "=" cannot be split back
					// reliably.
					for (int j = 0; j < response.Headers.Count; j++)
					{
						if (s3Object.Headers != string.Empty)
						{
							s3Object.Headers += string.Format("&{0}={1}", response.Headers.GetKey(j), response.Headers.Get(j));
						}
						else
						{
							s3Object.Headers = string.Format("{0}={1}", response.Headers.GetKey(j), response.Headers.Get(j));
						}
					}
				}
				if (response.Metadata != null && response.Metadata.Count > 0)
				{
					for (int j = 0; j < response.Metadata.Count; j++)
					{
						if (s3Object.Metadata != string.Empty)
						{
							s3Object.Metadata += string.Format("&{0}={1}", response.Metadata.GetKey(j), response.Metadata.Get(j));
						}
						else
						{
							s3Object.Metadata = string.Format("{0}={1}", response.Metadata.GetKey(j), response.Metadata.Get(j));
						}
					}
				}
			}
			return s3Object;
		}

		/// <summary>
		/// Deletes an object from a bucket.
		/// </summary>
		/// <param name="bucketName">Name of the bucket that hosts the object.</param>
		/// <param name="keyName">Name of the object.</param>
		/// <param name="versionId">Optional. Version of the object.</param>
		/// <param name="mfaCodes">Optional. Serial number and value of the MFA card separated by a comma.</param>
		public void DeleteObject(string bucketName, string keyName, string versionId, string mfaCodes)
		{
			global::Amazon.S3.Model.DeleteObjectRequest request = new global::Amazon.S3.Model.DeleteObjectRequest();
			request.BucketName = bucketName;
			request.Key = keyName;
			if (!string.IsNullOrEmpty(versionId))
				request.VersionId = versionId;
			if (!string.IsNullOrEmpty(mfaCodes))
			{
				// The MFA value must be "serial,code"; a value without a comma makes codes[1]
				// throw IndexOutOfRangeException.
				string[] codes = mfaCodes.Split(',');
				global::Amazon.S3.Model.Tuple<string, string> codeStr = new global::Amazon.S3.Model.Tuple<string, string>();
				codeStr.First = codes[0];
				codeStr.Second = codes[1];
				request.MfaCodes = codeStr;
			}
			if (Headers != null && Headers.Count > 0)
			{
				request.AddHeaders(Headers);
			}
			using (s3Client.DeleteObject(request));
		}

		/// <summary>
		/// Obtains the content of an object and saves it in a file.
		/// </summary>
		/// <param name="bucketName">Name of the bucket that hosts the object.</param>
		/// <param name="keyName">Name of the object.</param>
		/// <param name="versionID">Optional. Version of the object.</param>
		/// <param name="filePath">Path where the downloaded object will be saved.</param>
		/// <returns>S3 object item construct.</returns>
		public S3ObjectItemConstruct GetObjectInFile(string bucketName, string keyName, string versionID, string filePath)
		{
			S3ObjectItemConstruct s3Object = null;
			global::Amazon.S3.Model.GetObjectRequest request = new global::Amazon.S3.Model.GetObjectRequest();
			request.BucketName = bucketName;
			request.Key = keyName;
			if (!string.IsNullOrEmpty(versionID))
				request.VersionId = versionID;
			if (Headers != null && Headers.Count > 0)
			{
				request.AddHeaders(Headers);
			}
			using (global::Amazon.S3.Model.GetObjectResponse response = s3Client.GetObject(request))
			{
				// The file is created only after GetObject succeeds, so a failed request leaves no
				// empty file behind.
				using (FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write))
				{
					// Copies the response stream to the file in 256-byte chunks until Read returns
					// 0; an existing file at filePath is overwritten because of FileMode.Create.
					int bufferSize = 256;
					byte[] data = new byte[bufferSize];
					int bytesRead = response.ResponseStream.Read(data, 0, bufferSize);
					while (bytesRead > 0)
					{
						fs.Write(data, 0, bytesRead);
						bytesRead = response.ResponseStream.Read(data, 0, bufferSize);
					}
				}
				// The s3Object argument is ignored by GetS3ObjectItem, which always builds a new
				// item.
				s3Object = GetS3ObjectItem(keyName, s3Object, response);
			}
			return s3Object;
		}

		/// <summary>
		/// Obtains the content of an object and provides the content in an output variable.
		/// </summary>
		/// <param name="bucketName">Name of the bucket that hosts the object.</param>
		/// <param name="keyName">Name of the object.</param>
		/// <param name="versionID">Optional. Version of the object.</param>
		/// <param name="body">Content of the object.</param>
		/// <returns>S3 object item construct.</returns>
		public S3ObjectItemConstruct GetObjectInString(string bucketName, string keyName, string versionID, out string body)
		{
			S3ObjectItemConstruct s3Object = null;
			global::Amazon.S3.Model.GetObjectRequest request = new global::Amazon.S3.Model.GetObjectRequest();
			request.BucketName = bucketName;
			request.Key = keyName;
			if (!string.IsNullOrEmpty(versionID))
				request.VersionId = versionID;
			if (Headers != null && Headers.Count > 0)
			{
				request.AddHeaders(Headers);
			}
			using (global::Amazon.S3.Model.GetObjectResponse response = s3Client.GetObject(request))
			{
				// Reads the whole object into memory using StreamReader's default encoding
				// detection, so large objects need matching memory.
				using (StreamReader reader = new StreamReader(response.ResponseStream))
				{
					body = reader.ReadToEnd();
				}
				s3Object = GetS3ObjectItem(keyName, s3Object, response);
			}
			return s3Object;
		}

		/// <summary>
		/// Retrieves object list.
		/// </summary>
		/// <param name="listObjectsRequest">List request construct.</param>
		/// <param name="nextKeyMarker">Output value that will hold the key marker upon multipage listings.</param>
		/// <returns>S3 object item construct list.</returns>
		public List<S3ObjectItemConstruct> ListObjects(S3ListRequestConstruct listObjectsRequest, out string nextKeyMarker)
		{
			global::Amazon.S3.Model.ListObjectsRequest request = new global::Amazon.S3.Model.ListObjectsRequest();
			request.BucketName = listObjectsRequest.BucketName;
			if (!string.IsNullOrEmpty(listObjectsRequest.Prefix))
				request.Prefix = listObjectsRequest.Prefix;
			if (!string.IsNullOrEmpty(listObjectsRequest.KeyMarker))
				request.Marker = listObjectsRequest.KeyMarker;
			if (!string.IsNullOrEmpty(listObjectsRequest.Delimiter))
				request.Delimiter = listObjectsRequest.Delimiter;
			if (listObjectsRequest.MaxKeys > 0)
				request.MaxKeys = listObjectsRequest.MaxKeys;
			if (Headers != null && Headers.Count > 0)
			{
				request.AddHeaders(Headers);
			}

			List<S3ObjectItemConstruct> s3ObjectList = new List<S3ObjectItemConstruct>();
			nextKeyMarker = string.Empty;
			using (global::Amazon.S3.Model.ListObjectsResponse response = s3Client.ListObjects(request))
			{
				foreach (global::Amazon.S3.Model.S3Object s3Object in response.S3Objects)
				{
					S3ObjectItemConstruct item = new S3ObjectItemConstruct();
					item.KeyName = s3Object.Key;
					item.Size = s3Object.Size.ToString();
					item.ETag = s3Object.ETag;
					item.LastModified = s3Object.LastModified;
					// Owner is formatted as "DisplayName (Id)" and stays unset when the listing
					// omits owner data.
					if (s3Object.Owner != null)
						item.Owner = string.Format("{0} ({1})", s3Object.Owner.DisplayName, s3Object.Owner.Id);
					item.StorageClass = s3Object.StorageClass;
					s3ObjectList.Add(item);
				}
				// Only one page is fetched; nextKeyMarker stays empty unless the listing is
				// truncated. It is then NextMarker, else (no delimiter) the page's last key, and
				// callers pass it back as KeyMarker to get the next page.
				if (response.IsTruncated)
				{
					if (!string.IsNullOrEmpty(response.NextMarker))
						nextKeyMarker = response.NextMarker;
					else if (response.S3Objects.Count > 0)
						nextKeyMarker = response.S3Objects[response.S3Objects.Count - 1].Key;
				}
			}
			return s3ObjectList;
		}

		/// <summary>
		/// Copies an object from source to destination.
		/// </summary>
		/// <param name="copyObject">S3 copy object request construct.</param>
		/// <returns>S3 object item construct.</returns>
		public S3ObjectItemConstruct CopyObject(S3CopyObjectRequestConstruct copyObject)
		{
			S3ObjectItemConstruct s3Object = null;
			global::Amazon.S3.Model.CopyObjectRequest request = new global::Amazon.S3.Model.CopyObjectRequest();
			request.SourceBucket = copyObject.SourceBucket;
			request.SourceKey = copyObject.SourceKey;
			request.DestinationBucket = copyObject.DestinationBucket;
			// With no destination key the request keeps whatever the SDK default is for
			// DestinationKey.
			if (!string.IsNullOrEmpty(copyObject.DestinationKey))
				request.DestinationKey = copyObject.DestinationKey;
			if (!string.IsNullOrEmpty(copyObject.SourceVersionId))
				request.SourceVersionId = copyObject.SourceVersionId;
			// Directive and canned ACL are set only when supplied, so an empty value keeps the SDK
			// default rather than the fallback enum value.
			if (!string.IsNullOrEmpty(copyObject.Directive))
                request.Directive = Utilities.v11.StringUtilities.StringToEnum<global::Amazon.S3.Model.S3MetadataDirective>(copyObject.Directive, global::Amazon.S3.Model.S3MetadataDirective.COPY);
			if (!string.IsNullOrEmpty(copyObject.CannedACL))
                request.CannedACL = Utilities.v11.StringUtilities.StringToEnum<global::Amazon.S3.Model.S3CannedACL>(copyObject.CannedACL, global::Amazon.S3.Model.S3CannedACL.Private);
			if (!string.IsNullOrEmpty(copyObject.ContentType))
				request.ContentType = copyObject.ContentType;
			if (copyObject.Timeout > 0)
				request.Timeout = copyObject.Timeout;
			if (Headers != null && Headers.Count > 0)
			{
				request.AddHeaders(Headers);
			}
			if (Metadata != null && Metadata.Count > 0)
			{
				request.WithMetaData(Metadata);
			}

			using (global::Amazon.S3.Model.CopyObjectResponse response = s3Client.CopyObject(request))
			{
				s3Object = new S3ObjectItemConstruct();
				s3Object.ETag = response.ETag;
				s3Object.LastModified = response.LastModified;
				s3Object.SourceVersionId = response.SourceVersionId;
				s3Object.VersionId = response.VersionId;
				s3Object.AmazonId2 = response.AmazonId2;
				if (response.Headers != null && response.Headers.Count > 0)
				{
					for (int j = 0; j < response.Headers.Count; j++)
					{
						if (s3Object.Headers != string.Empty)
						{
							s3Object.Headers += string.Format("&{0}={1}", response.Headers.GetKey(j), response.Headers.Get(j));
						}
						else
						{
							s3Object.Headers = string.Format("{0}={1}", response.Headers.GetKey(j), response.Headers.Get(j));
						}
					}
				}
				if (response.Metadata != null && response.Metadata.Count > 0)
				{
					for (int j = 0; j < response.Metadata.Count; j++)
					{
						if (s3Object.Metadata != string.Empty)
						{
							s3Object.Metadata += string.Format("&{0}={1}", response.Metadata.GetKey(j), response.Metadata.Get(j));
						}
						else
						{
							s3Object.Metadata = string.Format("{0}={1}", response.Metadata.GetKey(j), response.Metadata.Get(j));
						}
					}
				}
			}
			return s3Object;
		}

		/// <summary>
		/// Builds a preSigned url.
		/// </summary>
		/// <param name="bucketName">Name of the bucket that hosts the object.</param>
		/// <param name="keyName">Name of the object.</param>
		/// <param name="protocol">Protocol as HTTP or HTTPS.</param>
		/// <param name="verb">Verb as GET or PUT.</param>
		/// <param name="expire">Date when the url expires.</param>
		/// <returns>PreSigned Url.</returns>
		public string GetPreSignedUrl(string bucketName, string keyName, string protocol, string verb, string expire)
		{
			global::Amazon.S3.Model.GetPreSignedUrlRequest request = new global::Amazon.S3.Model.GetPreSignedUrlRequest();
			request.BucketName = bucketName;
			request.Key = keyName;
			// Without an expiry the request keeps the SDK default; a text that Convert.ToDateTime
			// cannot parse throws FormatException.
			if (!string.IsNullOrEmpty(expire))
				request.Expires = Convert.ToDateTime(expire);
            // Protocol defaults to HTTP and verb to GET when the text is empty or unrecognised.
            request.Protocol = Utilities.v11.StringUtilities.StringToEnum<global::Amazon.S3.Model.Protocol>(protocol, global::Amazon.S3.Model.Protocol.HTTP);
            request.Verb = Utilities.v11.StringUtilities.StringToEnum<global::Amazon.S3.Model.HttpVerb>(verb, global::Amazon.S3.Model.HttpVerb.GET);
			if (Headers != null && Headers.Count > 0)
			{
				request.AddHeaders(Headers);
			}
			return s3Client.GetPreSignedURL(request);
		}

		/// <summary>
		/// Retrieves the Bucket Versioning state.
		/// </summary>
		/// <param name="bucketName">Name of the bucket.</param>
		/// <returns>Status of the version config.</returns>
		public string GetBucketVersioning(string bucketName)
		{
			global::Amazon.S3.Model.GetBucketVersioningRequest request = new global::Amazon.S3.Model.GetBucketVersioningRequest();
			request.BucketName = bucketName;
			if (Headers != null && Headers.Count > 0)
			{
				request.AddHeaders(Headers);
			}			
			using (global::Amazon.S3.Model.GetBucketVersioningResponse response = s3Client.GetBucketVersioning(request))
			{
				string result = string.Empty;
				// An empty string is returned when the service sends no versioning configuration.
				if (response.VersioningConfig != null)
				{
					result = response.VersioningConfig.Status;
				}
				return result;
			}
		}

		/// <summary>
		/// Sets the versioning state for a bucket.
		/// </summary>
		/// <param name="bucketName">Name of the bucket.</param>
		/// <param name="versionStatus">Versionong status.</param>
		/// <param name="mfaCodes">Optional. Serial number and value of the MFA card separated by a comma.</param>
		/// <param name="enableMFAdelete">Optional. If Yes, MFA delete will be enabled.</param>
		public void SetBucketVersioning(string bucketName, string versionStatus, string mfaCodes, string enableMFAdelete)
		{
			global::Amazon.S3.Model.SetBucketVersioningRequest request = new global::Amazon.S3.Model.SetBucketVersioningRequest();
			request.BucketName = bucketName;
			if (Headers != null && Headers.Count > 0)
			{
				request.AddHeaders(Headers);
			}			
			if (!string.IsNullOrEmpty(mfaCodes))
			{
                // Same "serial,code" format as in DeleteObject; a missing comma throws before the
                // request is sent.
                string[] codes = mfaCodes.Split(',');
                global::Amazon.S3.Model.Tuple<string, string> codeStr = new global::Amazon.S3.Model.Tuple<string, string>();
				codeStr.First = codes[0];
				codeStr.Second = codes[1];
				request.MfaCodes = codeStr;
			}
            global::Amazon.S3.Model.S3BucketVersioningConfig config = new global::Amazon.S3.Model.S3BucketVersioningConfig();
			config.Status = versionStatus;
			// Only "yes" in any letter case enables MFA delete; any other non-empty text disables
			// it, and an empty value leaves the setting unset on the request.
			if (!string.IsNullOrEmpty(enableMFAdelete))
			{
				if (enableMFAdelete.Equals("yes", StringComparison.InvariantCultureIgnoreCase))
					config.EnableMfaDelete = true;
				else
					config.EnableMfaDelete = false;
			}
			request.VersioningConfig = config;
			using (s3Client.SetBucketVersioning(request));
		}

		/// <summary>
		/// Retrieves the location of a specific bucket.
		/// </summary>
		/// <param name="bucketName">Name of the bucket.</param>
		/// <returns>Location label.</returns>
		public string GetBucketLocation(string bucketName)
		{
			global::Amazon.S3.Model.GetBucketLocationRequest request = new global::Amazon.S3.Model.GetBucketLocationRequest();
			request.BucketName = bucketName;
			if (Headers != null && Headers.Count > 0)
			{
				request.AddHeaders(Headers);
			}
			using (global::Amazon.S3.Model.GetBucketLocationResponse response = s3Client.GetBucketLocation(request))
			{
				return response.Location;
			}
		}
		
		/// <summary>
		/// Sets the ACL to an existing bucket or object.
		/// </summary>
		/// <param name="setaclRequest">SetACL request construct.</param>
		public void SetACL(S3SetACLRequestConstruct setaclRequest)
		{
			global::Amazon.S3.Model.SetACLRequest request = new global::Amazon.S3.Model.SetACLRequest();
			request.BucketName = setaclRequest.BucketName;
			if (!string.IsNullOrEmpty(setaclRequest.Key))
			{
				request.Key = setaclRequest.Key;
				if (!string.IsNullOrEmpty(setaclRequest.VersionId))
					request.VersionId = setaclRequest.VersionId;
			}
			// A canned ACL, when given, wins and the explicit ACL list is ignored; an unrecognised
			// canned name falls back to Private.
			if (!string.IsNullOrEmpty(setaclRequest.CannedACL))
                request.CannedACL = Utilities.v11.StringUtilities.StringToEnum<global::Amazon.S3.Model.S3CannedACL>(setaclRequest.CannedACL, global::Amazon.S3.Model.S3CannedACL.Private);
			else
			{
				string allUsersGroup = "http://acs.amazonaws.com/groups/global/AllUsers";
                string authenticatedUsersGroup = "http://acs.amazonaws.com/groups/global/AuthenticatedUsers";
                global::Amazon.S3.Model.S3AccessControlList acl = new global::Amazon.S3.Model.S3AccessControlList();
                global::Amazon.S3.Model.Owner owner = new global::Amazon.S3.Model.Owner();
				owner.Id = setaclRequest.OwnerID;
				owner.DisplayName = setaclRequest.DisplayName;
				acl.Owner = owner;
				foreach (S3ACLConstruct aclItem in setaclRequest.ACL)
				{
                    global::Amazon.S3.Model.S3Grantee grantee = new global::Amazon.S3.Model.S3Grantee();
					if (aclItem.User.Equals(allUsersGroup))
					{
						grantee.URI = allUsersGroup;
					}
					else if (aclItem.User.Equals(authenticatedUsersGroup))
					{
						grantee.URI = authenticatedUsersGroup;
					}
					else if (aclItem.User.StartsWith("http://"))
					{
						grantee.URI = aclItem.User;
					}
					else if (aclItem.User.Contains("@"))
					{
						grantee.EmailAddress = aclItem.User;
					}
					else
					{
						// Any other user text must be "id,displayName"; without a comma users[1]
						// throws IndexOutOfRangeException.
						string[] users = aclItem.User.Split(',');
                        global::Amazon.S3.Model.Tuple<string, string> userStr = new global::Amazon.S3.Model.Tuple<string, string>();
						userStr.First = users[0];
						userStr.Second = users[1];
						grantee.CanonicalUser = userStr;
					}
					// Each enabled flag adds a separate grant for the same grantee, so one entry
					// with Read and Write yields two grants.
					if (aclItem.FullControl)
                        acl.AddGrant(grantee, global::Amazon.S3.Model.S3Permission.FULL_CONTROL);
                    if (aclItem.Read)
                        acl.AddGrant(grantee, global::Amazon.S3.Model.S3Permission.READ);
					if (aclItem.Write)
                        acl.AddGrant(grantee, global::Amazon.S3.Model.S3Permission.WRITE);
                    if (aclItem.Read_ACP)
                        acl.AddGrant(grantee, global::Amazon.S3.Model.S3Permission.READ_ACP);
                    if (aclItem.Write_ACP)
                        acl.AddGrant(grantee, global::Amazon.S3.Model.S3Permission.WRITE_ACP);
				}
				request.ACL = acl;
			}
			if (Headers != null && Headers.Count > 0)
			{
				request.AddHeaders(Headers);
			}			
			using (s3Client.SetACL(request));
		}

		/// <summary>
		/// Retrieves the ACL for a bucket or object.
		/// </summary>
		/// <param name="bucketName">Name of the bucket.</param>
		/// <param name="keyName">Optional. Name of the object key.</param>
		/// <param name="versionID">Optional. Version id.</param>
		/// <returns>ACL list.</returns>
		public List<S3ACLConstruct> GetACL(string bucketName, string keyName, string versionID)
		{
			List<S3ACLConstruct> acl = new List<S3ACLConstruct>();
			global::Amazon.S3.Model.GetACLRequest request = new global::Amazon.S3.Model.GetACLRequest();
			request.BucketName = bucketName;
			if (!string.IsNullOrEmpty(keyName))
			{
				request.Key = keyName;
				if (!string.IsNullOrEmpty(versionID))
					request.VersionId = versionID;
			}
			if (Headers != null && Headers.Count > 0)
			{
				request.AddHeaders(Headers);
			}
			using (global::Amazon.S3.Model.GetACLResponse response = s3Client.GetACL(request))
			{
				// Each grant becomes one entry holding a single permission, so a grantee with
				// several permissions appears several times.
				foreach (global::Amazon.S3.Model.S3Grant g in response.AccessControlList.Grants)
				{
					S3ACLConstruct item = new S3ACLConstruct();
					item.User = string.Empty;
					if (g.Grantee != null)
					{
						if (!string.IsNullOrEmpty(g.Grantee.EmailAddress))
							item.User = g.Grantee.EmailAddress;
						else if (!string.IsNullOrEmpty(g.Grantee.URI))
							item.User = g.Grantee.URI;
						else
						{
							// A grantee with no email and no URI is read as a canonical user; its
							// name is shown only when both parts are non-empty, as "Second
							// (First)", otherwise User stays empty.
							if (g.Grantee.CanonicalUser.First != string.Empty && g.Grantee.CanonicalUser.Second != string.Empty)
							{
								item.User = string.Format("{0} ({1})", g.Grantee.CanonicalUser.Second, g.Grantee.CanonicalUser.First);
							}
						}
					}
					item.Permission = g.Permission.ToString();
					acl.Add(item);
				}
			}
			return acl;
		}

		/// <summary>
		/// Retrieves objects based on filter.
		/// </summary>
		/// <param name="filter">S3 Filter.</param>
		/// <returns>Key list.</returns>
		public List<string> GetObjectsFilter(S3Filter filter)
		{
			global::Amazon.S3.Model.ListObjectsRequest request = new global::Amazon.S3.Model.ListObjectsRequest();
			request.BucketName = filter.BucketName;
            // A mask with no wildcard characters ("*", "?", "|") is used as a server-side prefix
            // to narrow the listing; wildcard and regular-expression masks list the whole bucket
            // and rely on CheckKeyName alone.
            if (!filter.RegularExpression && !filter.KeyNameMask.Contains("*") && !filter.KeyNameMask.Contains("?") && !filter.KeyNameMask.Contains("|"))
            {
				request.Prefix = filter.KeyNameMask;
            }		
			if (Headers != null && Headers.Count > 0)
			{
				request.AddHeaders(Headers);
			}
			List<string> list = new List<string>();
			bool next = true;
			while (next)
			{
				using (global::Amazon.S3.Model.ListObjectsResponse response = s3Client.ListObjects(request))
				{
					foreach (global::Amazon.S3.Model.S3Object s3Object in response.S3Objects)
					{
                        if (filter.CheckKeyName(s3Object.Key, s3Object.LastModified))
						{
                            list.Add(s3Object.Key);
						}
					}
					// Keeps paging until the listing is complete; NextMarker is preferred, else
					// the last key of this page is used, and an empty truncated page stops the
					// loop so it cannot repeat the same request forever.
					next = response.IsTruncated;
					if (next)
					{
						if (!string.IsNullOrEmpty(response.NextMarker))
							request.Marker = response.NextMarker;
						else if (response.S3Objects.Count > 0)
							request.Marker = response.S3Objects[response.S3Objects.Count - 1].Key;
						else
							next = false;
					}
				}
			}

			return list;
		}

		/// <summary>
		/// Retrieves the versions of an object.
		/// </summary>
		/// <param name="listVersionsRequest">List versions construct.</param>
		/// <param name="nextKeyMarker">Output value. If not empty, then upon next run add this parameter to the key marker field.</param>
		/// <param name="nextVersionIdMarker">Output value. If not empty, then upon next run add this parameter to the version id marker field.</param>
		/// <returns>S3 Object item list.</returns>
		public List<S3ObjectItemConstruct> ListVersions(S3ListRequestConstruct listVersionsRequest, out string nextKeyMarker, out string nextVersionIdMarker)
		{
			global::Amazon.S3.Model.ListVersionsRequest request = new global::Amazon.S3.Model.ListVersionsRequest();
			request.BucketName = listVersionsRequest.BucketName;
			if (!string.IsNullOrEmpty(listVersionsRequest.Delimiter))
				request.Delimiter = listVersionsRequest.Delimiter;
			if (!string.IsNullOrEmpty(listVersionsRequest.KeyMarker))
				request.KeyMarker = listVersionsRequest.KeyMarker;
			if (listVersionsRequest.MaxKeys > 0)
				request.MaxKeys = listVersionsRequest.MaxKeys;
			if (!string.IsNullOrEmpty(listVersionsRequest.Prefix))
				request.Prefix = listVersionsRequest.Prefix;
			if (!string.IsNullOrEmpty(listVersionsRequest.VersionIdMarker))
				request.VersionIdMarker = listVersionsRequest.VersionIdMarker;
			if (Headers != null && Headers.Count > 0)
			{
				request.AddHeaders(Headers);
			}

			nextKeyMarker = string.Empty;
			nextVersionIdMarker = string.Empty;
			List<S3ObjectItemConstruct> objList = new List<S3ObjectItemConstruct>();
			using (global::Amazon.S3.Model.ListVersionsResponse response = s3Client.ListVersions(request))
			{
				foreach (global::Amazon.S3.Model.S3ObjectVersion s3ObjVer in response.Versions)
				{
					S3ObjectItemConstruct item = new S3ObjectItemConstruct();
					item.KeyName = s3ObjVer.Key;
                    item.IsDeleteMarker = s3ObjVer.IsDeleteMarker;
					item.IsLatest = s3ObjVer.IsLatest;
					item.VersionId = s3ObjVer.VersionId;
					item.Size = s3ObjVer.Size.ToString();
					item.ETag = s3ObjVer.ETag;
					item.LastModified = s3ObjVer.LastModified;
					if (s3ObjVer.Owner != null)
						item.Owner = string.Format("{0} ({1})", s3ObjVer.Owner.DisplayName, s3ObjVer.Owner.Id);
					item.StorageClass = s3ObjVer.StorageClass;
					objList.Add(item);
				}
				// Both markers are needed together on the next call to continue a truncated
				// version listing; they stay empty when the listing is complete.
				if (response.IsTruncated)
				{
					if (!string.IsNullOrEmpty(response.NextKeyMarker))
						nextKeyMarker = response.NextKeyMarker;
					if (!string.IsNullOrEmpty(response.NextVersionIdMarker))
						nextVersionIdMarker = response.NextVersionIdMarker;
				}
			}
			return objList;
		}
		
		/// <summary>
		/// Gets and sets headers and metadata.
		/// </summary>
		public NameValueCollection Headers { get; set; }
		public NameValueCollection Metadata { get; set; }
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public S3Client()
		{
		}

		/// <summary>
		/// Obtains and sets the configuration.
		/// </summary>
		/// <param name="config">S3 configuration.</param>
		/// <returns>S3 configuration.</returns>
		static global::Amazon.S3.AmazonS3Config GetS3Configuration(S3ConfigConstruct config)
		{
			global::Amazon.S3.AmazonS3Config s3Config = new global::Amazon.S3.AmazonS3Config();
            // An empty or unrecognised protocol name falls back to HTTPS.
            s3Config.CommunicationProtocol = Utilities.v11.StringUtilities.StringToEnum<global::Amazon.S3.Model.Protocol>(config.CommunicationProtocol, global::Amazon.S3.Model.Protocol.HTTPS);
			if (!string.IsNullOrEmpty(config.ServiceURL))
				s3Config.ServiceURL = config.ServiceURL;
			if (!string.IsNullOrEmpty(config.UserAgent))
				s3Config.UserAgent = config.UserAgent;
			if (!string.IsNullOrEmpty(config.ProxyHost))
				s3Config.ProxyHost = config.ProxyHost;
			// Proxy port and retry count are text and must parse as integers, otherwise
			// Convert.ToInt32 throws FormatException while connecting.
			if (!string.IsNullOrEmpty(config.ProxyPort))
				s3Config.ProxyPort = Convert.ToInt32(config.ProxyPort);
			if (!string.IsNullOrEmpty(config.ProxyUsername))
				s3Config.ProxyUsername = config.ProxyUsername;
			if (!string.IsNullOrEmpty(config.ProxyPassword))
				s3Config.ProxyPassword = config.ProxyPassword;
			if (!string.IsNullOrEmpty(config.MaxErrorRetry))
				s3Config.MaxErrorRetry = Convert.ToInt32(config.MaxErrorRetry);
			return s3Config;
		}

		/// <summary>
		/// Uses the response to populate the S3 object item.
		/// </summary>
		/// <param name="keyName">Name of the key.</param>
		/// <param name="s3Object">S3 object item.</param>
		/// <param name="response">Response that holds meta-data.</param>
		/// <returns>S3 object item construct.</returns>
        static S3ObjectItemConstruct GetS3ObjectItem(string keyName, S3ObjectItemConstruct s3Object, global::Amazon.S3.Model.GetObjectResponse response)
		{
			// The incoming s3Object is replaced here, so the value passed in never matters.
			s3Object = new S3ObjectItemConstruct();
			s3Object.KeyName = keyName;
			s3Object.ETag = response.ETag;
			// Size is stored as text, for example a ContentLength of 1024 becomes "1024".
			s3Object.Size = response.ContentLength.ToString();
			s3Object.ContentType = response.ContentType;
			s3Object.VersionId = response.VersionId;
			s3Object.AmazonId2 = response.AmazonId2;
			if (response.Headers != null && response.Headers.Count > 0)
			{
				for (int j = 0; j < response.Headers.Count; j++)
				{
					if (s3Object.Headers != string.Empty)
					{
						s3Object.Headers += string.Format("&{0}={1}", response.Headers.GetKey(j), response.Headers.Get(j));
					}
					else
					{
						s3Object.Headers = string.Format("{0}={1}", response.Headers.GetKey(j), response.Headers.Get(j));
					}
				}
			}
			if (response.Metadata != null && response.Metadata.Count > 0)
			{
				for (int j = 0; j < response.Metadata.Count; j++)
				{
					if (s3Object.Metadata != string.Empty)
					{
						s3Object.Metadata += string.Format("&{0}={1}", response.Metadata.GetKey(j), response.Metadata.Get(j));
					}
					else
					{
						s3Object.Metadata = string.Format("{0}={1}", response.Metadata.GetKey(j), response.Metadata.Get(j));
					}
				}
			}
			return s3Object;
		}
	}
}
