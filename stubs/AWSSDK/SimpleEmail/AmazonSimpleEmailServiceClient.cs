// Replacement for the AWS SDK of that time (stubs/AWSSDK): the SES client and config, each call
// sent as an SES Query API request (service "email", Version 2010-12-01).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Amazon.Runtime;
using Amazon.SimpleEmail.Model;

namespace Amazon.SimpleEmail
{
    public class AmazonSimpleEmailServiceConfig : QueryApiConfig
    {
    }

    public class AmazonSimpleEmailServiceClient
    {
        private readonly QueryApiClient query;

        /// <summary>
        /// MaxItems goes out on every call, as 0 when the caller leaves it unset, whereas the SDK
        /// sends it only when the request sets it.
        /// </summary>
        public AmazonSimpleEmailServiceClient(string accessKey, string secretKey, AmazonSimpleEmailServiceConfig config)
        {
            query = new QueryApiClient(accessKey, secretKey, "email", "2010-12-01", config);
        }

        public SendRawEmailResponse SendRawEmail(SendRawEmailRequest request)
        {
            XElement root = query.Send("SendRawEmail", new Dictionary<string, string>
            {
                { "RawMessage.Data", Convert.ToBase64String(request.RawMessage.Data.ToArray()) }
            });
            return new SendRawEmailResponse { SendRawEmailResult = new SendRawEmailResult { MessageId = QueryApiClient.Value(root, "MessageId") } };
        }

        public GetSendQuotaResponse GetSendQuota()
        {
            XElement root = query.Send("GetSendQuota", new Dictionary<string, string>());
            return new GetSendQuotaResponse
            {
                GetSendQuotaResult = new GetSendQuotaResult
                {
                    Max24HourSend = Number(root, "Max24HourSend"),
                    MaxSendRate = Number(root, "MaxSendRate"),
                    SentLast24Hours = Number(root, "SentLast24Hours")
                }
            };
        }

        public GetSendStatisticsResponse GetSendStatistics()
        {
            XElement root = query.Send("GetSendStatistics", new Dictionary<string, string>());
            List<SendDataPoint> points = QueryApiClient.All(root, "member").Select(m => new SendDataPoint
            {
                Bounces = (long)Number(m, "Bounces"),
                Complaints = (long)Number(m, "Complaints"),
                DeliveryAttempts = (long)Number(m, "DeliveryAttempts"),
                Rejects = (long)Number(m, "Rejects"),
                Timestamp = DateTime.Parse(QueryApiClient.Value(m, "Timestamp"), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal)
            }).ToList();
            return new GetSendStatisticsResponse { GetSendStatisticsResult = new GetSendStatisticsResult { SendDataPoints = points } };
        }

        public ListIdentitiesResponse ListIdentities(ListIdentitiesRequest request)
        {
            XElement root = query.Send("ListIdentities", new Dictionary<string, string>
            {
                { "IdentityType", request.IdentityType },
                { "MaxItems", request.MaxItems.ToString(CultureInfo.InvariantCulture) },
                { "NextToken", request.NextToken }
            });
            return new ListIdentitiesResponse
            {
                ListIdentitiesResult = new ListIdentitiesResult
                {
                    Identities = QueryApiClient.All(root, "member").Select(m => m.Value).ToList(),
                    NextToken = QueryApiClient.Value(root, "NextToken")
                }
            };
        }

        public VerifyEmailIdentityResponse VerifyEmailIdentity(VerifyEmailIdentityRequest request)
        {
            query.Send("VerifyEmailIdentity", new Dictionary<string, string> { { "EmailAddress", request.EmailAddress } });
            return new VerifyEmailIdentityResponse();
        }

        public VerifyDomainIdentityResponse VerifyDomainIdentity(VerifyDomainIdentityRequest request)
        {
            XElement root = query.Send("VerifyDomainIdentity", new Dictionary<string, string> { { "Domain", request.Domain } });
            return new VerifyDomainIdentityResponse
            {
                VerifyDomainIdentityResult = new VerifyDomainIdentityResult { VerificationToken = QueryApiClient.Value(root, "VerificationToken") }
            };
        }

        public DeleteIdentityResponse DeleteIdentity(DeleteIdentityRequest request)
        {
            query.Send("DeleteIdentity", new Dictionary<string, string> { { "Identity", request.Identity } });
            return new DeleteIdentityResponse();
        }

        private static double Number(XElement element, string name)
        {
            return double.Parse(QueryApiClient.Value(element, name), CultureInfo.InvariantCulture);
        }
    }
}
