/*
 * Defines numeric error codes grouped by service; RDSAction passes its RDS codes to
 * ActivityException together with a resource message.
 */
namespace BelveNex.Plugins.Amazon.Actions
{
    /// <summary>
    /// Every member has an explicit value and no two members share one, so converting a code back
    /// to its name gives a single result. A new member must pick an unused number.
    /// </summary>
    public enum AmazonError
    {
        // Service Errors - these are errors that should only
        // occur if something is wrong with a service

        S3Failed = 48002,

        SDBFailed = 48003,

        EC2Failed = 48004,

        RDSFailed = 48005,

        SQSFailed = 48006,

        SESFailed = 48007,
        
        DynamoDBFailed = 48008,

        // S3 Errors - Information contained below can be found at
        // https://docs.aws.amazon.com/AmazonS3/latest/API/ErrorResponses.html
        NoFilesToGet = 48035,
        NoFilesToPut = 48036,
        NoFilesToCopy = 48037,
        NoFilesToDelete = 48038,
        BucketAlreadyExists = 48039,
        InvalidBucketName = 48040,
        NoSuchBucket = 48041,
        BucketNotEmpty = 48042,
        NoSuchKey = 48043,
        AccessDenied = 48044,
        /// <summary>
        /// CouldNotDetermineLocation, ChecksumFailed and the three File codes fall outside the
        /// 48000 range used by the other members, at 27106, 27118 and 7003 to 7007.
        /// </summary>
        CouldNotDetermineLocation = 27106,

        ChecksumFailed = 27118,

        FileAlreadyExist = 7003,
        FileNotExist = 7004,
        FileNotExistAtDestination = 7007,

        // SQS Errors
        QueueAlreadyExists = 48013,
        InvalidAddress = 48014,
        NonExistentQueue = 48015,
        ReceiptHandleIsInvalid = 48016,

        // SDB Errors

        InvalidClientTokenId = 48011,
        SignatureDoesNotMatch = 48012,
        NoSuchDomain = 48010,
        InvalidQueryExpression = 48009,

        // RDS Exceptions

        DBInstanceAlreadyExists = 48017,
        DBInstanceNotFound = 48018,
        DBSnapshotAlreadyExists = 48019,
        DBSnapshotNotFound = 48020,
        DBSecurityGroupAlreadyExists = 48021,
        DBSecurityGroupNotFound = 48022,
        AuthorizationAlreadyExists = 48023,
        AuthorizationNotFound = 48024,

        // EC2 Exceptions

        InvalidKeyPair_Duplicate = 48025,
        InvalidKeyPair_NotFound = 48026,
        InvalidAddress_NotFound = 48027,
        InvalidInstanceID_NotFound = 48028,
        AuthFailure = 48029,
        InvalidGroup_NotFound = 48030,
        InvalidGroup_Duplicate = 48031,
        InvalidPermission_Duplicate = 48032,
        InvalidVolume_NotFound = 48033,
        InvalidSnapshot_NotFound = 48034,
    }
}
