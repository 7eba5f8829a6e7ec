/*
 * Defines the parameter-name constants and defaults for four cloud actions covering S3, SQS,
 * SimpleDB and EC2. Each action is described to the framework through attributes that give a tag,
 * a default activity, and help, resource and license ids. Each action class overrides ActionInfo
 * members. DeclareExceptions appends generic framework exceptions after the base entries, then
 * pairs AmazonError codes with resource messages. GetActivityOrder returns the activity types in a
 * fixed order, with session creation and ending first. The SQS and SimpleDB classes also override
 * UpgradeAML, which rewrites one tagline string by plain text replacement; no state is shared
 * between the classes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BelveNex.Core;
using BelveNex.Plugins.Amazon.Activities.S3;
using BelveNex.Plugins.Amazon.Activities.SimpleDB;
using BelveNex.Plugins.Amazon.Activities.SQS;
using BelveNex.Plugins.Amazon.Activities.EC2;
using BelveNex.Resources.Plugins.Amazon;

namespace BelveNex.Plugins.Amazon.Actions
{
    /// <summary>
    /// Holds only compile-time string and int constants, so nothing here is created or changed at
    /// run time. Several names share one value: ParamResultVariable and ParamVarWithReturnNextToken
    /// are both "RESULTVARIABLE", ParamData and ParamMessageData are both "DATA", and
    /// ParamDomainDataset and ParamResultDataset are both "RESULTDATASET". Either name of such a
    /// pair therefore yields the same key text.
    /// </summary>
    public class Parameters
    {
        #region Parameter's
        public const string ParamSimpleDBSession = "SimpleDB";
        public const string ParamRDSSession = "RDS";
        public const string ParamSQSSession = "SQS";
        /// <summary>
        /// ParamS3Session holds the same text as Default_S3Session, and ParamEC2Session the same as
        /// Default_EC2Session. In contrast, ParamSimpleDBSession ("SimpleDB") differs from
        /// Default_SimpleDBSession ("SimpleDBSession"), and ParamSQSSession ("SQS") differs from
        /// Default_SQSSession.
        /// </summary>
        public const string ParamS3Session = "S3Session";
        public const string ParamEC2Session = "EC2Session";
        public const string ParamSession = "SESSION";
        public const string ParamAccessKey = "ACCESSKEY";
        public const string ParamSecretKey = "SECRETKEY";
        public const string ParamServiceURL = "SERVICEURL";
        public const string ParamProxyHost = "PROXYHOST";
        public const string ParamUserAgent = "USERAGENT";
        public const string ParamProxyPort = "PROXYPORT";
        public const string ParamProxyUser = "PROXYUSER";
        public const string ParamProxyPwd = "PROXYPWD";
        public const string ParamMaximumErrorRetry = "MAXERRORRETRY";
        public const string ParamSignMethod = "SIGNMETHOD";
        public const string ParamSignVersion = "SIGNVERSION";
        public const string ParamProvider = "PROVIDER";
        public const string ParamDomainName = "DOMAIN";
        public const string ParamDomainDataset = "RESULTDATASET";
        /// <summary>
        /// "RESULTDATSET" is the exact text that every action class's ParameterMapAttribute lists
        /// as From, with ParamDomainDataset's "RESULTDATASET" as To. Both strings must stay in step
        /// with those attributes.
        /// </summary>
        public const string ParamDomainDataset901 = "RESULTDATSET";
        public const string ParamMaxNumberOfDomains = "MAXDOMAIN";
        public const string ParamDomainNextToken = "NEXTTOKEN";
        public const string ParamVarWithReturnNextToken = "RESULTVARIABLE";
        public const string ParamQueryNextToken = "QUERY";
        public const string ParamConsistentRead = "CONSISTENTREAD";
        public const string ParamItemName = "ITEM";
        public const string ParamAttributes = "ATTR";
        public const string ParamAttrName = "ATTRNAME";
        public const string ParamAttrValue = "ATTRVALUE";
        public const string ParamAttrExist = "ATTREXISTS";
        public const string ParamQueue = "QUEUE";
        public const string ParamResultVariable = "RESULTVARIABLE";
        public const string ParamTimeout = "TIMEOUT";
        public const string ParamPrefix = "PREFIX";
        public const string ParamQueueURL = "QUEUEURL";
        public const string ParamMessageData = "DATA";
        public const string ParamMaxNumMessage = "MAXMSG";
        public const string ParamReceiptHandle = "RECEIPT";
        public const string ParamLabel = "LABEL";
        public const string ParamAction = "ACTION";
        public const string ParamAwsAccount = "AWSACCOUNT";
        public const string Default_UserAgent = "BelveNex";
        public const string Default_SimpleDBSession = "SimpleDBSession";
        public const string Default_RDSSession = "RDSSession";        

        public const string ParamInstanceId = "INSTANCEID";
        public const string ParamInstanceType = "INSTANCETYPE";
        public const string ParamAvailabilityZone = "ZONE";
        public const string ParamMasterUser = "MASTERUSER";
        public const string ParamMasterPassword = "MASTERPWD";
        public const string ParamPort = "PORT";
        public const string ParamSize = "STORAGE";
        public const string ParamEngine = "ENGINE";
        public const string ParamSecurityGroup = "SECURITYGROUP";
        public const string ParamParamGroup = "PARAMGROUP";
        public const string ParamDatabaseName = "DATABASE";
        public const string ParamBackupRetentionPeriod = "BACKUPPERIOD";
        public const string ParamPreferredBackupWindow = "BACKUPWINDOW";
        public const string ParamPreferredMaintenanceWindow = "MAINTENANCEWINDOW";
        public const string ParamFinalSnapShotId = "SNAPSHOTID";
        public const string ParamSkipFinalSnapshot = "SKIPSNAPSHOTID";
        public const string ParamApplyImmediately = "APPLYFAST";
        public const string ParamMarker = "MARKER";
        public const string ParamMaxRecords = "MAXRECORDS";
        public const string ParamGroupDescription = "GROUPDESC";
        public const string ParamCIDRIP = "CIDRIP";
        public const string ParamEC2Group = "EC2GROUP";
        public const string ParamEC2OwnerId = "EC2OWNERID";

        /// <summary>
        /// Numeric defaults here are stored as strings, for example "3306" for the port, "5" for
        /// storage and "100" for Default_MaxNumDomain. Only Default_S3Timeout and
        /// Default_SQSTimeout are typed as int.
        /// </summary>
        public const string Default_RDSPort = "3306";
        public const string Default_RDSStorageSize = "5";
        public const string Default_RdsEngine = "MySQL";

        public const string Default_EC2Session = "EC2Session";
        public const string ParamImageID = "IMAGEID";
        public const string ParamOwner = "OWNER";
        public const string ParamExecuteBy = "EXECUTEBY";
        public const string ParamForce = "FORCE";
        public const string ParamEC2Size = "SIZE";
        public const string ParamVolumeId = "VOLUMEID";
        public const string ParamDevice = "DEVICE";
        public const string ParamSnapShotDesc = "SNAPSHOTDESC";
        public const string ParamRestoreableBy = "RESTOREABLEBY";
        public const string ParamSecurityGroupDescription = "SECURITYGROUPDESC";
        public const string ParamKeyPair = "KEYPAIR";
        public const string ParamFile = "FILE";
        public const string ParamOverWriteFile = "OVERWRITEFILE";
        public const string ParamPublicIP = "PUBLICIP";
        public const string ParamUserID = "USERID";
        public const string ParamIPProtocol = "IPPROTOCOL";
        public const string ParamFromPort = "FROMPORT";
        /// <summary>
        /// Most values in this class are upper case, but "ToPORT", ParamKernalID's "KernalID" and
        /// ParamGenerateMD5's "GenerateMD5" are mixed case. Copy their exact text when writing
        /// matching keys.
        /// </summary>
        public const string ParamToPort = "ToPORT";
        public const string ParamSourceGroup = "SOURCEGROUP";
        public const string ParamSourceOwnerID = "SOURCEOWNERID";

        public const string Default_Owner = "Self";
        public const string ParamNumberOfInstances = "TOTALINSTANCES";
        public const string ParamKernalID = "KernalID";
        public const string ParamRamDiskID = "RAMDISKID";
        public const string ParamUserData = "USERDATA";
        public const string ParamSubNetID = "SUBNETID";
        public const string ParamMonitoring = "MONITORING";
        public const string ParamEmail = "EMAIL";
        public const string ParamResultDataset = "RESULTDATASET";
        public const string ParamStatisticsDataset = "STATISTICSDATASET";

        /// <summary>
        /// Each of these two defaults packs two parts into one string, separated by " | ". Code
        /// that compares against them has to use the whole string, separator included.
        /// </summary>
        public const string Default_EC2ImageId = "ami-b232d0db | Getting Started on Fedora Core 8";
        public const string Default_EC2LaunchInstanceType = "m1.small | Small (32-bit)";
        public const string Default_EC2NoOfInstances = "1";
        /// <summary>
        /// Like Default_EnableMFCDelete below, this default is readable choice text rather than an
        /// identifier.
        /// </summary>
        public const string Default_EC2AvailabilityZone = "No Preference";

        public const string Default_SQSSession = "SQSSession";
        public const string ParamVersionIdMarker = "VERSIONMARKER";

        public const string Default_S3Session = "S3Session";

        /// <summary>
        /// Typed as int, unlike the string defaults around it. No unit is stated in this code.
        /// </summary>
        public const int Default_S3Timeout = 20;

        public const string ParamBucketName = "BUCKETNAME";
        public const string ParamRegion = "REGION";
        public const string ParamData = "DATA";
        public const string ParamKeyName = "KEYNAME";
        public const string ParamMD5 = "MD5";
        public const string ParamContentType = "CONTENTTYPE";
        public const string ParamGenerateMD5 = "GenerateMD5";
        public const string ParamACL = "ACL";
        public const string ParamVersion = "VERSION";
        public const string ParamDestinationBucket = "DESTBUCKET";
        public const string ParamDirective = "DIRECTIVE";
        public const string ParamDestKey = "DESTKEY";
        public const string ParamSourceVersion = "SOURCEVERSION";
        public const string ParamMFACodes = "MFACODES";
        public const string ParamMaxKeys = "MAXKEYS";
        public const string ParamDelimiter = "DELIMITER";
        public const string ParamNextMarker = "NEXTMARKER";
        public const string ParamNextVersionID = "NEXTVERSIONID";
        public const string ParamVersioning = "VERSIONING";
        public const string ParamMFADelete = "ENABLEMFADELETE";
        public const string ParamOwnerID = "OWNERID";
        public const string ParamDisplayName = "DISPLAYNAME";

        public const string ParamS3Protocol = "URLPROTOCOL";
        public const string ParamProtocol = "PROTOCOL";
        public const string ParamHTTPVerb = "HTTPVERB";
        public const string ParamExpires = "EXPIRES";

        public const string Default_URLProtocol = "HTTP";
        public const string Default_HTTPVerb = "Get";
        public const string Default_Provider = "Custom";
        public const string Default_S3Region = "US";
        public const string Default_CannedACL = "Private";
        public const string Default_MetaDataDirective = "Copy";
        public const string Default_Versioning = "Enabled";
        public const string Default_EnableMFCDelete = "Doesn't matter";
        public const string ParamAttrFilter = "ATTRFILTER";
        public const string Default_MaxNumDomain = "100";    

        public const string ParamStorageClass = "STORAGECLASS";

        public const string ParamEncryptionType = "ENCRYPTIONTYPE";

        public const int Default_SQSTimeout = 30;
            
        #endregion

    }
    /// <summary>
    /// ParameterMapAttribute pairs the "RESULTDATSET" spelling with "RESULTDATASET". Tag "amawss3"
    /// and DefaultActivity GetObjectActivity identify this action. All four action classes repeat
    /// this attribute pattern with their own tag, default activity, help id, resource names and
    /// license id.
    /// </summary>
    [BelveNex.Core.ParameterMapAttribute(From = "RESULTDATSET", To = "RESULTDATASET")]
    [BelveNex.Core.ActionMetadataAttribute(ResourceClass = typeof(BelveNex.Resources.Plugins.Amazon.R), HelpId = 100500, TitleResource = "ActionTitleS3", DescriptionResource = "ActionDescriptionS31", KeywordsResource = "KeywordsS3Action", LicenseId = "62F0EBB9-E10B-46DE-BB8A-84768D7BF2C8", Category = BelveNex.Core.ActionCategory.CloudCategory, LicenseNeeded = BelveNex.Core.LicenseType.AutostartOnly)]
    [BelveNex.Core.ActionAttribute(Tag = "amawss3", DefaultActivity = typeof(BelveNex.Plugins.Amazon.Activities.S3.GetObjectActivity))]
    public class S3Action : ActionInfo
    {
        /// <summary>
        /// Overrides the base property with a constant. All four action classes in this file return
        /// the identical string.
        /// </summary>
        public override string CryptPassphrase
        {
            get { return "CRYPT_PASSPHRASE_PLACEHOLDER"; }
        }

        /// <summary>
        /// Adds to the caller's list instead of returning a new one, so entries accumulate in
        /// order. The base entries come first, then the generic framework exceptions, then one
        /// ActivityException per AmazonError code. Unlike the SQS and SimpleDB versions, this list
        /// adds DatasetPopulationException but not SessionNotFoundException.
        /// </summary>
        public override void DeclareExceptions(IList<BelveNexException> exceptions)
        {
            // Called first so the base class's declarations stay at the front of the list, ahead
            // of the S3-specific ones.
            base.DeclareExceptions(exceptions);

            exceptions.Add(new ActionNotSupportedException());
            exceptions.Add(new MissingRequiredParameterException());
            exceptions.Add(new VariableNotFoundException());
            exceptions.Add(new VariableUpdateException());
            exceptions.Add(new SessionInUseException());
            exceptions.Add(new DatasetPopulationException());
            exceptions.Add(new SyntaxException());

            // Each ActivityException ties an AmazonError code to a message from the resource class
            // R. The code and resource names do not always read alike, as with BucketNotEmpty and
            // R.BucketEmpty, so check both sides when adding or moving a pair.
            exceptions.Add(new ActivityException(AmazonError.NoFilesToGet, R.ErrorNoFilesToGet));
            exceptions.Add(new ActivityException(AmazonError.NoFilesToPut, R.ErrorNoFilesToPut));
            exceptions.Add(new ActivityException(AmazonError.NoFilesToCopy, R.ErrorNoFilesToCopy));
            exceptions.Add(new ActivityException(AmazonError.NoFilesToDelete, R.ErrorNoFilesToDelete));
            exceptions.Add(new ActivityException(AmazonError.BucketAlreadyExists, R.BucketnotAvailable));
            exceptions.Add(new ActivityException(AmazonError.InvalidBucketName, R.BucketnotValid));
            exceptions.Add(new ActivityException(AmazonError.NoSuchBucket, R.BucketdoesnotExist));
            exceptions.Add(new ActivityException(AmazonError.BucketNotEmpty, R.BucketEmpty));
            exceptions.Add(new ActivityException(AmazonError.NoSuchKey, R.ErrorNoSuchKey));
            exceptions.Add(new ActivityException(AmazonError.AccessDenied, R.ErrorAccessDenied));    
            exceptions.Add(new ActivityException(AmazonError.CouldNotDetermineLocation, R.ErrorCouldNotDetermineLocation));
            exceptions.Add(new ActivityException(AmazonError.ChecksumFailed, R.ErrorChecksumFailed));
            exceptions.Add(new ActivityException(AmazonError.FileAlreadyExist, R.ErrorFileAlreadyExist));
            exceptions.Add(new ActivityException(AmazonError.FileNotExist, R.ErrorFileNotExist));
            exceptions.Add(new ActivityException(AmazonError.FileNotExistAtDestination, R.ErrorFileNotExistAtDestination));
        }

        /// <summary>
        /// Builds a new array on each call. The two session activities are written with full
        /// namespaces because the S3, SQS, SimpleDB and EC2 activity namespaces are all imported.
        /// Each of those namespaces has a CreateSessionActivity and an EndSessionActivity, so a
        /// short name would be ambiguous and fail to compile.
        /// </summary>
        protected override Type[] GetActivityOrder()
        {
            // Session creation and ending come first, then bucket operations, then object
            // operations, then the presigned URL and ACL activities.
            return new Type[] { 
                typeof(BelveNex.Plugins.Amazon.Activities.S3.CreateSessionActivity),
                typeof(BelveNex.Plugins.Amazon.Activities.S3.EndSessionActivity),
                typeof(CreateBucketActivity),
                typeof(DeleteBucketActivity),
                typeof(ListBucketsActivity),
                typeof(GetBucketLocationActivity),
                typeof(GetBucketVersioningActivity),
                typeof(SetBucketVersioningActivity),
                typeof(PutObjectActivity),
                typeof(GetObjectActivity),
                typeof(CopyObjectActivity),
                typeof(DeleteObjectActivity),
                typeof(ListObjectsActivity),
                typeof(ListVersionsActivity),
                typeof(GetPresignedUrlActivity),
                typeof(GetAclActivity),
                typeof(SetAclActivity)};
        }
    }

    /// <summary>
    /// Same attribute pattern as S3Action, with tag "amawssqs" and SendMessageActivity as the
    /// default activity.
    /// </summary>
    [BelveNex.Core.ParameterMapAttribute(From = "RESULTDATSET", To = "RESULTDATASET")]
    [BelveNex.Core.ActionMetadataAttribute(ResourceClass = typeof(BelveNex.Resources.Plugins.Amazon.R), HelpId = 100800, TitleResource = "ActionTitleSQS", DescriptionResource = "ActionDescriptionSQS1", KeywordsResource = "KeywordsSQSAction", LicenseId = "B1404643-61DC-4F6F-B679-80D12A8720A1", Category = BelveNex.Core.ActionCategory.CloudCategory, LicenseNeeded = BelveNex.Core.LicenseType.AutostartOnly)]
    [BelveNex.Core.ActionAttribute(Tag = "amawssqs", DefaultActivity = typeof(BelveNex.Plugins.Amazon.Activities.SQS.SendMessageActivity))]
    public class SQSAction : ActionInfo
    {
        public override string CryptPassphrase
        {
            get { return "CRYPT_PASSPHRASE_PLACEHOLDER"; }
        }

        /// <summary>
        /// Follows the same build order as S3Action. This list adds SessionNotFoundException and
        /// leaves out DatasetPopulationException, and it ends with four queue and message error
        /// codes.
        /// </summary>
        public override void DeclareExceptions(IList<BelveNexException> exceptions)
        {
            base.DeclareExceptions(exceptions);

            exceptions.Add(new ActionNotSupportedException());
            exceptions.Add(new MissingRequiredParameterException());
            exceptions.Add(new VariableNotFoundException());
            exceptions.Add(new VariableUpdateException());
            exceptions.Add(new SessionInUseException());
            exceptions.Add(new SessionNotFoundException());
            exceptions.Add(new SyntaxException());

            exceptions.Add(new ActivityException(AmazonError.QueueAlreadyExists, R.ErrorQueueAlreadyExists));
            exceptions.Add(new ActivityException(AmazonError.InvalidAddress, R.ErrorInvalidAddress));
            exceptions.Add(new ActivityException(AmazonError.NonExistentQueue, R.ErrorNonExistentQueue));
            exceptions.Add(new ActivityException(AmazonError.ReceiptHandleIsInvalid, R.ErrorReceiptHandleIsInvalid));
        }

        /// <summary>
        /// Session activities come first, then queue management, queue attributes, message send,
        /// receive, delete and visibility, and finally the permission activities.
        /// </summary>
        protected override Type[] GetActivityOrder()
        {
            return new Type[] { 
                typeof(BelveNex.Plugins.Amazon.Activities.SQS.CreateSessionActivity),
                typeof(BelveNex.Plugins.Amazon.Activities.SQS.EndSessionActivity),
                typeof(CreateQueueActivity),                
                typeof(ListQueuesActivity),
                typeof(DeleteQueueActivity),
                typeof(GetQueueAttributesActivity),                
                typeof(SetQueueAttributesActivity),
                typeof(SendMessageActivity),                
                typeof(ReceiveMessageActivity),
                typeof(DeleteMessageActivity),
                typeof(ChangeMessageVisibilityActivity),
                typeof(AddPermissionActivity),
                typeof(RemovePermissionActivity)};
        }

        /// <summary>
        /// Rewrites a single tagline that uses the old singular queue-attribute activity names.
        /// Example: ACTIVITY="get_queue_attribute" ATTR="VisibilityTimeout" becomes
        /// ACTIVITY="get_queue_attributes" ATTR="visibility_timeout".
        /// </summary>
        public override string UpgradeAML(string strTagline, int MajorVersion, int MinorVersion, int ReleaseVersion)
        {
            // Starts empty rather than as strTagline. A line that names neither old activity
            // therefore comes back as an empty string, not unchanged.
            string strResult = string.Empty;

            // The search text includes the closing quote. A line that already reads
            // get_queue_attributes does not match, so it is not renamed a second time.
            if (strTagline.Contains("ACTIVITY=\"get_queue_attribute\""))
            {
                strResult = strTagline.Replace("ACTIVITY=\"get_queue_attribute\"", "ACTIVITY=\"get_queue_attributes\"");
                // Each ATTR test also ends with the closing quote, so
                // "ApproximateNumberOfMessages" does not match inside
                // "ApproximateNumberOfMessagesNotVisible", and the order of the tests does not
                // matter. The tests read strTagline while the edits build up in strResult. This
                // works because the activity rename above never touches ATTR text.
                if (strTagline.Contains("ATTR=\"ApproximateNumberOfMessages\""))
                {
                    strResult = strResult.Replace("ATTR=\"ApproximateNumberOfMessages\"", "ATTR=\"numberof_messages\"");
                }
                if (strTagline.Contains("ATTR=\"ApproximateNumberOfMessagesNotVisible\""))
                {
                    strResult = strResult.Replace("ATTR=\"ApproximateNumberOfMessagesNotVisible\"", "ATTR=\"messages_not_visible\"");
                }
                if (strTagline.Contains("ATTR=\"VisibilityTimeout\""))
                {
                    strResult = strResult.Replace("ATTR=\"VisibilityTimeout\"", "ATTR=\"visibility_timeout\"");
                }
                if (strTagline.Contains("ATTR=\"LastModifiedTimestamp\""))
                {
                    strResult = strResult.Replace("ATTR=\"LastModifiedTimestamp\"", "ATTR=\"last_modified\"");
                }
                if (strTagline.Contains("ATTR=\"Policy\""))
                {
                    strResult = strResult.Replace("ATTR=\"Policy\"", "ATTR=\"policy\"");
                }
            }
            // Starts again from strTagline instead of strResult. On a line that contained both old
            // activity names, only this rename would remain in the result.
            if (strTagline.Contains("ACTIVITY=\"set_queue_attribute\""))
            {
                strResult = strTagline.Replace("ACTIVITY=\"set_queue_attribute\"", "ACTIVITY=\"set_queue_attributes\"");
            }

            return strResult;
        }
    }

    /// <summary>
    /// Same attribute pattern as the other actions, with tag "amawssimpledb" and QueryActivity as
    /// the default activity.
    /// </summary>
    [BelveNex.Core.ParameterMapAttribute(From = "RESULTDATSET", To = "RESULTDATASET")]
    [BelveNex.Core.ActionMetadataAttribute(ResourceClass = typeof(BelveNex.Resources.Plugins.Amazon.R), HelpId = 100700, TitleResource = "ActionTitleSimpleDB", DescriptionResource = "ActionDescriptionSimpleDB1", KeywordsResource = "KeywordsSimpleDBAction", LicenseId = "FEA7D5BC-632F-4AB3-9B31-A49F86921747", Category = BelveNex.Core.ActionCategory.CloudCategory, LicenseNeeded = BelveNex.Core.LicenseType.AutostartOnly)]
    [BelveNex.Core.ActionAttribute(Tag = "amawssimpledb", DefaultActivity = typeof(BelveNex.Plugins.Amazon.Activities.SimpleDB.QueryActivity))]
    public class SimpleDBAction : ActionInfo
    {
        public override string CryptPassphrase
        {
            get { return "CRYPT_PASSPHRASE_PLACEHOLDER"; }
        }

        /// <summary>
        /// Follows the same build order as the other actions. It declares SessionNotFoundException
        /// but not DatasetPopulationException, and it adds five SimpleDB error codes.
        /// </summary>
        public override void DeclareExceptions(IList<BelveNexException> exceptions)
        {
            base.DeclareExceptions(exceptions);

            exceptions.Add(new ActionNotSupportedException());
            exceptions.Add(new MissingRequiredParameterException());
            exceptions.Add(new VariableNotFoundException());
            exceptions.Add(new VariableUpdateException());
            exceptions.Add(new SessionInUseException());
            exceptions.Add(new SessionNotFoundException());
            exceptions.Add(new SyntaxException());

            // DynamoDBFailed is paired here with R.ErrorDomainDoesNotExist. Keep each code next to
            // the message meant for it when reordering.
            exceptions.Add(new ActivityException(AmazonError.InvalidClientTokenId, R.ErrorInvalidClientTokenId));
            exceptions.Add(new ActivityException(AmazonError.DynamoDBFailed, R.ErrorDomainDoesNotExist));
            exceptions.Add(new ActivityException(AmazonError.InvalidQueryExpression, R.ErrorInvalidQueryExpression));
            exceptions.Add(new ActivityException(AmazonError.SDBFailed, R.ErrroSimpleDBFailed));
            exceptions.Add(new ActivityException(AmazonError.SignatureDoesNotMatch, R.ErrorSignatureDoesNotMatch));
        }

        /// <summary>
        /// Session activities come first, then domain management, then attribute put, get and
        /// delete, and QueryActivity last.
        /// </summary>
        protected override Type[] GetActivityOrder()
        {
            return new Type[] { 
                typeof(BelveNex.Plugins.Amazon.Activities.SimpleDB.CreateSessionActivity),
                typeof(BelveNex.Plugins.Amazon.Activities.SimpleDB.EndSessionActivity),
                typeof(CreateDomainActivity),                
                typeof(ListDomainsActivity),
                typeof(DeleteDomainActivity),
                typeof(GetDomainMetaDataActivity),
                typeof(PutAttributesActivity),
                typeof(GetAttributesActivity),
                typeof(DeleteAttributesActivity),
                typeof(QueryActivity)};
        }

        /// <summary>
        /// Unlike the SQS version, this starts from strTagline, so a line needing no change is
        /// returned as it came in. It runs three steps in a fixed order: REPLACE="no" becomes
        /// "False", REPLACE="yes" becomes "True", then delete_attributes lines get a default
        /// REPLACE flag.
        /// </summary>
        public override string UpgradeAML(string strTagline, int MajorVersion, int MinorVersion, int ReleaseVersion)
        {
            string strResult = strTagline;

            // string.Replace changes every occurrence on the line. For example, two ATTRIBUTE
            // elements that both carry REPLACE="no" both become REPLACE="False".
            if (strResult.Contains("REPLACE=\"no\""))
            {
                strResult = strResult.Replace("REPLACE=\"no\"", "REPLACE=\"False\"");
            }
            if (strResult.Contains("REPLACE=\"yes\""))
            {
                strResult = strResult.Replace("REPLACE=\"yes\"", "REPLACE=\"True\"");
            }
            // Runs after the flag renames and checks the already updated text. A line that had
            // REPLACE="yes" or "no" still contains the word REPLACE, so it is skipped here.
            if(strResult.Contains("ACTIVITY=\"delete_attributes\""))
            {
                if (strResult.Contains("<ATTRIBUTE"))
                {                
                    // The check covers the whole line, not each element. If any one element
                    // already has REPLACE, none of the others get the default.
                    if (!strResult.Contains("REPLACE"))
                    {
                        // Inserts the flag right after every occurrence of "<ATTRIBUTE", which
                        // also matches any tag that starts with that text. For example, <ATTRIBUTE
                        // NAME="a"> becomes <ATTRIBUTE REPLACE="False" NAME="a">. A second upgrade
                        // pass then finds REPLACE and leaves the line alone.
                        strResult = strResult.Replace("<ATTRIBUTE", "<ATTRIBUTE REPLACE=\"False\"");
                    }                               
                }
            }

            return strResult;
        }
    }

    /// <summary>
    /// Same attribute pattern as the other actions, with tag "amawsec2" and LaunchInstanceActivity
    /// as the default activity.
    /// </summary>
    [BelveNex.Core.ParameterMapAttribute(From = "RESULTDATSET", To = "RESULTDATASET")]
    [BelveNex.Core.ActionMetadataAttribute(ResourceClass = typeof(BelveNex.Resources.Plugins.Amazon.R), HelpId = 100300, TitleResource = "ActionTitleEC2", DescriptionResource = "ActionDescriptionEC21", KeywordsResource = "KeywordsEC2Action", LicenseId = "744ACAB6-D50F-4DDF-8665-F7ED005EECBE", Category = BelveNex.Core.ActionCategory.CloudCategory, LicenseNeeded = BelveNex.Core.LicenseType.AutostartOnly)]
    [BelveNex.Core.ActionAttribute(Tag = "amawsec2", DefaultActivity = typeof(BelveNex.Plugins.Amazon.Activities.EC2.LaunchInstanceActivity))]
    public class EC2Action : ActionInfo
    {
        public override string CryptPassphrase
        {
            get { return "CRYPT_PASSPHRASE_PLACEHOLDER"; }
        }

        /// <summary>
        /// Follows the same build order as the other actions. Of the four action classes, this is
        /// the only one that declares both SessionNotFoundException and DatasetPopulationException.
        /// </summary>
        public override void DeclareExceptions(IList<BelveNexException> exceptions)
        {
            base.DeclareExceptions(exceptions);

            exceptions.Add(new ActionNotSupportedException());
            exceptions.Add(new MissingRequiredParameterException());
            exceptions.Add(new VariableNotFoundException());
            exceptions.Add(new VariableUpdateException());
            exceptions.Add(new SessionInUseException());
            exceptions.Add(new SessionNotFoundException());
            exceptions.Add(new DatasetPopulationException());
            exceptions.Add(new SyntaxException());

            // The Duplicate and NotFound codes for key pairs, groups, permissions, volumes and
            // snapshots each get their own message. AuthFailure is paired with R.AddressNotBelong.
            exceptions.Add(new ActivityException(AmazonError.InvalidKeyPair_Duplicate, R.KeyPairAlreadyExist));
            exceptions.Add(new ActivityException(AmazonError.InvalidKeyPair_NotFound, R.Keypairdnotexist));
            exceptions.Add(new ActivityException(AmazonError.InvalidAddress_NotFound, R.AddressNotFound));
            exceptions.Add(new ActivityException(AmazonError.InvalidInstanceID_NotFound, R.InstancdIDnotExist));
            exceptions.Add(new ActivityException(AmazonError.AuthFailure, R.AddressNotBelong));
            exceptions.Add(new ActivityException(AmazonError.InvalidGroup_NotFound, R.SecurityGroupnotExist));
            exceptions.Add(new ActivityException(AmazonError.InvalidGroup_Duplicate, R.SecurityGroupAlreadyExist));
            exceptions.Add(new ActivityException(AmazonError.InvalidPermission_Duplicate, R.PermissionAlready));
            exceptions.Add(new ActivityException(AmazonError.InvalidVolume_NotFound, R.VolumeExist));
            exceptions.Add(new ActivityException(AmazonError.InvalidSnapshot_NotFound, R.SnapshotExist));
        }

        /// <summary>
        /// Session activities come first, then groups for instances, images, volumes, snapshots,
        /// security groups, key pairs and addresses. Within each group the activities run in the
        /// order create or launch, change, then list.
        /// </summary>
        protected override Type[] GetActivityOrder()
        {
            return new Type[] 
            { 
            typeof(BelveNex.Plugins.Amazon.Activities.EC2.CreateSessionActivity), 
            typeof(BelveNex.Plugins.Amazon.Activities.EC2.EndSessionActivity),
            typeof(LaunchInstanceActivity), 
            typeof(StartInstanceActivity), 
            typeof(StopInstanceActivity), 
            typeof(TerminateInstanceActivity), 
            typeof(RebootInstanceActivity), 
            typeof(ListRunningInstancesActivity), 
            typeof(ListImagesActivity), 
            typeof(CreateVolumeActivity), 
            typeof(DeleteVolumeActivity), 
            typeof(ListVolumesActivity), 
            typeof(AttachVolumeActivity), 
            typeof(DetachVolumeActivity), 
            typeof(CreateSnapshotActivity), 
            typeof(DeleteSnapshotActivity), 
            typeof(ListSnapShotsActivity), 
            typeof(CreateSecurityGroupActivity), 
            typeof(DeleteSecurityGroupActivity), 
            typeof(ListSecurityGroupsActivity), 
            typeof(AuthorizeSecurityGroupActivity), 
            typeof(RevokeSecurityGroupActivity), 
            typeof(CreateKeyPairActivity), 
            typeof(DeleteKeyPairActivity), 
            typeof(ListKeyPairsActivity),
            typeof(AllocateAddressActivity),
            typeof(ReleaseAddressActivity),
            typeof(ListAddressesActivity),
            typeof(AssociateAddressActivity),
            typeof(DisassociateAddressActivity)
            };
        }      
    }
}
