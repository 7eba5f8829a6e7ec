// Replacement for the AWS SDK of that time (stubs/AWSSDK): the SES requests and responses that
// src/Client/SESClient.cs uses.
using System;
using System.Collections.Generic;
using System.IO;

namespace Amazon.SimpleEmail.Model
{
    public class RawMessage
    {
        public RawMessage(MemoryStream data)
        {
            Data = data;
        }

        public MemoryStream Data { get; set; }
    }

    /// <summary>
    /// Holds only the raw message in this stub, unlike the SDK's request, which also has Source and
    /// Destinations members.
    /// </summary>
    public class SendRawEmailRequest
    {
        public SendRawEmailRequest(RawMessage rawMessage)
        {
            RawMessage = rawMessage;
        }

        public RawMessage RawMessage { get; set; }
    }

    public class SendRawEmailResponse
    {
        public SendRawEmailResult SendRawEmailResult { get; set; }
    }

    public class SendRawEmailResult
    {
        public string MessageId { get; set; }
    }

    public class GetSendQuotaResponse
    {
        public GetSendQuotaResult GetSendQuotaResult { get; set; }
    }

    public class GetSendQuotaResult
    {
        public double Max24HourSend { get; set; }
        public double MaxSendRate { get; set; }
        public double SentLast24Hours { get; set; }
    }

    public class GetSendStatisticsResponse
    {
        public GetSendStatisticsResult GetSendStatisticsResult { get; set; }
    }

    public class GetSendStatisticsResult
    {
        public List<SendDataPoint> SendDataPoints { get; set; }
    }

    public class SendDataPoint
    {
        public long Bounces { get; set; }
        public long Complaints { get; set; }
        public long DeliveryAttempts { get; set; }
        public long Rejects { get; set; }
        public DateTime Timestamp { get; set; }
    }

    public class ListIdentitiesRequest
    {
        public string IdentityType { get; set; }
        public int MaxItems { get; set; }
        public string NextToken { get; set; }
    }

    public class ListIdentitiesResponse
    {
        public ListIdentitiesResult ListIdentitiesResult { get; set; }
    }

    public class ListIdentitiesResult
    {
        public List<string> Identities { get; set; }
        public string NextToken { get; set; }
    }

    public class VerifyEmailIdentityRequest
    {
        public string EmailAddress { get; set; }
    }

    public class VerifyEmailIdentityResponse
    {
    }

    public class VerifyDomainIdentityRequest
    {
        public string Domain { get; set; }
    }

    public class VerifyDomainIdentityResponse
    {
        public VerifyDomainIdentityResult VerifyDomainIdentityResult { get; set; }
    }

    public class VerifyDomainIdentityResult
    {
        public string VerificationToken { get; set; }
    }

    public class DeleteIdentityRequest
    {
        public string Identity { get; set; }
    }

    public class DeleteIdentityResponse
    {
    }
}
