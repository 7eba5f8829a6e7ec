// Replacement for the AWS SDK of that time (stubs/AWSSDK): the service error type.
using System;
using System.Net;

namespace Amazon.Runtime
{
    /// <summary>An error answered by a service: its code, message and HTTP status.</summary>
    public class AmazonServiceException : Exception
    {
        public AmazonServiceException(string message, string errorCode, HttpStatusCode statusCode, Exception inner = null)
            : base(message, inner)
        {
            ErrorCode = errorCode;
            StatusCode = statusCode;
        }

        public string ErrorCode { get; private set; }

        public HttpStatusCode StatusCode { get; private set; }
    }

    public enum SigningAlgorithm
    {
        HmacSHA1,
        HmacSHA256
    }
}
