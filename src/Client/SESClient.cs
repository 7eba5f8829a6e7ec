/*
 * Wraps the Amazon SES SDK client to send mail, read sending quota and statistics, and manage
 * verified identities. ConnectToAmazon must run first: it builds the SDK client from a config
 * object, and every other instance method uses that client. Query results are flattened into
 * DataSet rows with fixed column names. SendEmail builds a MIME message with Rebex from a binder,
 * saves it into a memory stream and sends it as a raw email, returning the SES message id or an
 * empty string. The static file helpers read a message body from disk and strip control characters
 * before it is used.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text;
using Amazon;
using Amazon.SimpleEmail;
using Amazon.SimpleEmail.Model;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.SES;
using BelveNex.Plugins.Amazon.Constructs.SES;
using BelveNex.Plugins.Types;
using BelveNex.Utilities.v11;
using Rebex.Mail;
using Attachment = Rebex.Mail.Attachment;
using IdentityType = BelveNex.Plugins.Amazon.Actions.IdentityType;

namespace BelveNex.Plugins.Amazon.Client
{
    public class SESClient
    {
        /// <summary>
        /// Stays null until ConnectToAmazon assigns it, so calling any other instance method first
        /// fails on a null reference.
        /// </summary>
        private AmazonSimpleEmailServiceClient sesClient;

        public void ConnectToAmazon(SESConfigConstruct config)
        {
            // The SDK config is built first because it carries the endpoint, proxy and retry
            // settings that the client constructor takes along with the key pair.
            var sesConfig = GetSESConfiguration(config);
            sesClient = new AmazonSimpleEmailServiceClient(config.AccessKeyID, config.SecretAccessKeyID, sesConfig);
        }

        public DataSet GetSendQuota()
        {
            var ds = new DataSet("Max24HourSend", "MaxSendRate", "SentLast24Hours");
            var response = sesClient.GetSendQuota();
            // When the response or its result is null, the DataSet is returned with its three
            // columns and no rows; otherwise it holds exactly one row.
            if (response != null && response.GetSendQuotaResult != null)
            {
                ds.Rows.Add(ds.CreateRow(response.GetSendQuotaResult.Max24HourSend, response.GetSendQuotaResult.MaxSendRate, response.GetSendQuotaResult.SentLast24Hours));
            }
            return ds;
        }

        public DataSet GetSendStatistics()
        {
            var ds = new DataSet("Bounces", "Complaints", "DeliveryAttempts", "Rejects", "Timestamp");
            var response = sesClient.GetSendStatistics();
            if (response != null && response.GetSendStatisticsResult != null)
            {
                // Each returned data point becomes one row, kept in the order SES returned them; a
                // null list yields a DataSet with columns only.
                if (response.GetSendStatisticsResult.SendDataPoints != null)
                {
                    foreach (var item in response.GetSendStatisticsResult.SendDataPoints)
                    {
                        ds.Rows.Add(ds.CreateRow(item.Bounces, item.Complaints, item.DeliveryAttempts, item.Rejects, item.Timestamp));
                    }
                }
            }
            return ds;
        }

        public string SendEmail(SendEmailBinder binder)
        {
            var message = new MailMessage();
            // From and To are read without a null check, so both must be set. Cc, Bcc and ReplyTo
            // below are only applied when non-empty. A value without "@" is wrapped in a
            // MailAddress built from that value passed twice; a value with "@" is assigned as a
            // string.
            if (!binder.From.Contains("@"))
                message.From = new Rebex.Mime.Headers.MailAddress(binder.From, binder.From);
            else
                message.From = binder.From;
            if (!binder.To.Contains("@"))
                message.To = new Rebex.Mime.Headers.MailAddress(binder.To, binder.To);
            else
                message.To = binder.To;
            if (!String.IsNullOrEmpty(binder.Cc))
            {
                if (!binder.Cc.Contains("@"))
                    message.CC = new Rebex.Mime.Headers.MailAddress(binder.Cc, binder.Cc);
                else
                    message.CC = binder.Cc;

            }
            if (!String.IsNullOrEmpty(binder.Bcc))
            {
                if (!binder.Bcc.Contains("@"))
                    message.Bcc = new Rebex.Mime.Headers.MailAddress(binder.Bcc, binder.Bcc);
                else
                    message.Bcc = binder.Bcc;

            }
            if (!String.IsNullOrEmpty(binder.ReplyTo))
            {
                if (!binder.ReplyTo.Contains("@"))
                    message.ReplyTo = new Rebex.Mime.Headers.MailAddress(binder.ReplyTo, binder.ReplyTo);
                else
                    message.ReplyTo = binder.ReplyTo;

            }
            message.Subject = binder.Subject;
            // Reading the body file overwrites binder.Body, so the caller's binder is changed and
            // later holds the filtered file text.
            if (binder.IsBodyFile)
            {
                binder.Body = GetFileContents(binder.BodyFile);
            }

            // Only one body part is set: HTML when IsBodyHtml is true, plain text otherwise.
            if (binder.IsBodyHtml)
                message.BodyHtml = binder.Body;
            else
                message.BodyText = binder.Body;

            if (!String.IsNullOrEmpty(binder.Attachments))
            {
                // Entries are separated by semicolons and empty ones are dropped, so
                // "a.pdf;;b.txt" yields two entries.
                var attachments = binder.Attachments.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var attachment in attachments)
                {
                    // Each entry is split into a folder and a file-name pattern, so wildcards
                    // work. For example "C:\docs\*.pdf" attaches every PDF in that folder, and a
                    // pattern matching nothing adds no attachment. A bare file name is looked for
                    // in the current folder.
                    var filenames = Directory.GetFiles(Path.GetDirectoryName(Path.GetFullPath(attachment)), Path.GetFileName(attachment));
                    foreach (var filename in filenames)
                    {
                        message.Attachments.Add(new Attachment(filename));
                    }
                }
            }
            // The read-receipt header asks for the notification to go to the same From value that
            // was used as the sender.
            if (binder.IsReadReceiptRequested)
            {
                message.Headers.Add("Disposition-Notification-To", binder.From);

            }

            // This is a numeric cast, so each Importance value lands on the MailPriority member
            // with the same underlying number.
            message.Priority = (MailPriority)binder.Importance;

            // Confidential is written as "Company-Confidential"; every other Sensitivity value is
            // written as its enum member name.
            if (binder.Sensitivity == Sensitivity.Confidential)
                message.Headers.Add("Sensitivity", "Company-Confidential");
            else
                message.Headers.Add("Sensitivity", binder.Sensitivity.ToString());
            // The request is built and sent inside the using block, so the stream holding the
            // saved message is still open while the SDK reads it.
            using (MemoryStream messageStream = new MemoryStream())
            {
                message.Save(messageStream);

                var rawMessage = new RawMessage(messageStream);

                SendRawEmailRequest sendRequest = new SendRawEmailRequest(rawMessage);

                SendRawEmailResponse response = sesClient.SendRawEmail(sendRequest);
                if (response != null && response.SendRawEmailResult != null)
                {
                    if (!String.IsNullOrEmpty(response.SendRawEmailResult.MessageId))
                        return response.SendRawEmailResult.MessageId;
                }
            }
            // Reached when the response or its result is null, or when SES returned an empty
            // message id.
            return string.Empty;
        }

        /// <summary>
        /// The response is not inspected, so the method returns nothing whether or not SES reports
        /// a result.
        /// </summary>
        public void DeleteIdentity(string identity)
        {
            var request = new DeleteIdentityRequest
            {
                Identity = identity
            };
            var response = sesClient.DeleteIdentity(request);

        }

        public string VerifyIdentity(string identity, IdentityType type)
        {
            // For an email address the response is ignored and the method returns an empty string.
            // Only the domain branch can return a value: the verification token SES issues for
            // that domain.
            if (type == IdentityType.EmailAddress)
            {
                var request = new VerifyEmailIdentityRequest
                {
                    EmailAddress = identity
                };
                var response = sesClient.VerifyEmailIdentity(request);
            }
            else
            {
                var request = new VerifyDomainIdentityRequest
                {
                    Domain = identity
                };
                var response = sesClient.VerifyDomainIdentity(request);
                if (response != null && response.VerifyDomainIdentityResult != null)
                {
                    if (!String.IsNullOrEmpty(response.VerifyDomainIdentityResult.VerificationToken))
                        return response.VerifyDomainIdentityResult.VerificationToken;
                }
            }
            return string.Empty;
        }


        [SuppressMessage("ReSharper", "PossibleNullReferenceException")]
        public DataSet ListIdentities()
        {
            // The identity list is built from two paged loops, email addresses first and then
            // domains, each asking for at most 20 items per call. The Type column records which
            // loop added the row.
            var ds = new DataSet("Identity", "Type");
            string emailAddressNextToken = string.Empty;
            string domainNextToken = string.Empty;
            bool emailAddressToPullMore = true;
            while (emailAddressToPullMore)
            {
                var request = new ListIdentitiesRequest()
                {
                    IdentityType = "EmailAddress",
                    MaxItems = 20,
                    NextToken = emailAddressNextToken
                };

                var response = sesClient.ListIdentities(request);
                if (response != null && response.ListIdentitiesResult != null)
                {
                    if (response.ListIdentitiesResult.Identities != null)
                    {
                        foreach (var item in response.ListIdentitiesResult.Identities)
                            ds.Rows.Add(ds.CreateRow(item, "EmailAddress"));
                    }
                    // An empty NextToken marks the last page and ends the loop; otherwise the
                    // token is stored and sent with the next request. For example, 45 email
                    // identities take three calls, returning 20, 20 and 5 rows.
                    if (String.IsNullOrEmpty(response.ListIdentitiesResult.NextToken))
                        emailAddressToPullMore = false;
                    else
                        emailAddressNextToken = response.ListIdentitiesResult.NextToken;
                }
            }
            // The domain loop uses its own token and flag, so its paging starts from the first
            // page regardless of where the email loop stopped.
            bool domainToPullMore = true;
            while (domainToPullMore)
            {
                var request = new ListIdentitiesRequest()
                {
                    IdentityType = "Domain",
                    MaxItems = 20,
                    NextToken = domainNextToken
                };

                var response = sesClient.ListIdentities(request);
                if (response != null && response.ListIdentitiesResult != null)
                {
                    if (response.ListIdentitiesResult.Identities != null)
                    {
                        foreach (var item in response.ListIdentitiesResult.Identities)
                            ds.Rows.Add(ds.CreateRow(item, "Domain"));
                    }
                    if (String.IsNullOrEmpty(response.ListIdentitiesResult.NextToken))
                        domainToPullMore = false;
                    else
                        domainNextToken = response.ListIdentitiesResult.NextToken;
                }
            }



            return ds;
        }


        private static AmazonSimpleEmailServiceConfig GetSESConfiguration(SESConfigConstruct config)
        {
            // Each setting overrides the SDK default only when the config string is non-empty.
            // Blank values leave the defaults in place.
            var sc = new AmazonSimpleEmailServiceConfig();
            if (!string.IsNullOrEmpty(config.ServiceURL))
                sc.ServiceURL = config.ServiceURL;

            if (!String.IsNullOrEmpty(config.UserAgent))
                sc.UserAgent = config.UserAgent;
            if (!String.IsNullOrEmpty(config.ProxyHost))
                sc.ProxyHost = config.ProxyHost;
            // ProxyPort and MaxErrorRetry are stored as strings and converted with
            // Convert.ToInt32, so a non-numeric value such as "80a" throws a FormatException here.
            if (!String.IsNullOrEmpty(config.ProxyPort))
                sc.ProxyPort = Convert.ToInt32(config.ProxyPort);
            if (!String.IsNullOrEmpty(config.ProxyUsername))
                sc.ProxyUsername = config.ProxyUsername;
            if (!String.IsNullOrEmpty(config.ProxyPassword))
                sc.ProxyPassword = config.ProxyPassword;
            if (!String.IsNullOrEmpty(config.MaxErrorRetry))
                sc.MaxErrorRetry = Convert.ToInt32(config.MaxErrorRetry);
            // The signing method name goes through StringUtilities.StringToEnum, with HmacSHA256
            // passed as the second argument.
            if (!String.IsNullOrEmpty(config.SignatureMethod))
                sc.SignatureMethod = StringUtilities.StringToEnum(config.SignatureMethod, global::Amazon.Runtime.SigningAlgorithm.HmacSHA256);

            if (!String.IsNullOrEmpty(config.SignatureVersion))
                sc.SignatureVersion = config.SignatureVersion;

            return sc;
        }

        public static string GetFileContents(string fileName)
        {
            string sLine = string.Empty;
            // The whole file is read in one pass using Encoding.Default, and then passed through
            // RemoveCharacters, so the caller never sees raw control characters.
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                using (StreamReader sr = new StreamReader(stream, Encoding.Default))
                {
                    sLine = sr.ReadToEnd();
                }
            }
            return RemoveCharacters(sLine);
        }

        private static string RemoveCharacters(string fileContent)
        {
            var content = new StringBuilder();
            for (int i = 0; i < fileContent.Length; i++)
            {
                char character = fileContent[i];

                if (character >= ' ')
                {
                    content.Append(character);
                    continue;
                }

                switch (character)
                {
                    case '\t':
                        content.Append(character);
                        break;
                    case '\n':
                        // The bare line feed is replaced with the platform newline. Because the
                        // "\r" before it was already dropped, Windows-style line endings come out
                        // as a single newline and are not doubled.
                        content.Append(Environment.NewLine);
                        break;
                }
            }

            return content.ToString();
        }

    }
}
