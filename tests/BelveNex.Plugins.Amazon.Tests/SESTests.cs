/*
 * Exercises the SES activities, plus the SNS client, end to end against the server shared by the
 * "aws" collection. Each test builds AMAWSSES lines, runs them through Tasks and then checks the
 * variables, datasets or error left in the task context. Send verifies the sender before sending,
 * since an unverified sender is refused, and then reads back the raw message the server recorded
 * under the returned id. Guid-based addresses and domains keep tests from matching each other's
 * identities and messages on the shared server.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Client;
using BelveNex.Plugins.Amazon.Constructs.SNS;
using BelveNex.Plugins.Types;
using Xunit;

namespace BelveNex.Plugins.Amazon.Tests
{
    /// <summary>
    /// xUnit runs the classes of one collection one at a time, and each of them receives the same
    /// AwsServer through its constructor.
    /// </summary>
    [Collection("aws")]
    public class SESTests
    {
        private readonly AwsServer server;
        /// <summary>
        /// xUnit builds a new instance for each test, so each test starts with its own runner and
        /// an empty context.
        /// </summary>
        private readonly Tasks tasks = new Tasks();
        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens, so each test gets a sender no other
        /// test has verified.
        /// </summary>
        private readonly string sender = Guid.NewGuid().ToString("N") + "@example.com";

        public SESTests(AwsServer server)
        {
            this.server = server;
        }

        private string Line(string activity, string attributes)
        {
            // The attributes are appended as given, so callers must pass them already quoted.
            return "<AMAWSSES ACTIVITY=\"" + activity + "\" ACCESSKEY=\"testing\" SECRETKEY=\"testing\" SERVICEURL=\"" + server.Url + "\" " + attributes + " />";
        }

        /// <summary>Verifies the sender, sends with the given attributes, and returns the raw message the server got.</summary>
        private string Send(string attributes)
        {
            // The sender is verified in the same call because sending from an unverified address
            // fails, as the last test shows.
            tasks.Run(Line("verify_identity", "IDENTITY=\"" + sender + "\""),
                Line("send_email", "FROM=\"" + sender + "\" TO=\"reader@example.com\" SUBJECT=\"Hi\" RESULTVARIABLE=\"id\" " + attributes));
            string id = (string)tasks.Context.Variables["id"];
            Assert.False(string.IsNullOrEmpty(id));
            using (HttpClient http = new HttpClient())
            {
                // The server's data dump is read synchronously with GetAwaiter().GetResult(),
                // which keeps the helper and the tests non-async.
                JsonElement data = JsonDocument.Parse(http.GetStringAsync(server.Url + "/moto-api/data.json").GetAwaiter().GetResult()).RootElement;
                // Single throws unless exactly one recorded message carries this id, which picks
                // this test's message out of those sent by other tests.
                return data.GetProperty("ses").GetProperty("RawMessage").EnumerateArray()
                    .Single(m => m.GetProperty("id").GetString() == id).GetProperty("raw_data").GetString();
            }
        }

        private long DeliveryAttempts()
        {
            // The quota dataset must hold one row, and the third column of every statistics row is
            // summed.
            tasks.Run(Line("email_statistics", "RESULTDATASET=\"quota\" STATISTICSDATASET=\"stats\""));
            Assert.Single(tasks.Context.Datasets["quota"].Rows);
            // The cast unboxes, so it throws unless the column holds boxed longs.
            return tasks.Context.Datasets["stats"].Rows.Sum(r => (long)r[2]);
        }

        [Fact]
        public void IdentitiesAreVerifiedListedAndDeleted()
        {
            string domain = Guid.NewGuid().ToString("N") + ".example.org";
            // Verifying a domain, unlike an address, yields a token in the result variable.
            tasks.Run(Line("verify_identity", "IDENTITY=\"" + sender + "\""),
                Line("verify_identity", "IDENTITY=\"" + domain + "\" IDENTITYTYPE=\"domain\" RESULTVARIABLE=\"token\""),
                Line("list_identities", "RESULTDATASET=\"ids\""));
            Assert.False(string.IsNullOrEmpty((string)tasks.Context.Variables["token"]));
            DataSet ids = tasks.Context.Datasets["ids"];
            // Column 0 holds the identity and column 1 its type, spelled "EmailAddress" or
            // "Domain".
            Assert.Contains(ids.Rows, r => (string)r[0] == sender && (string)r[1] == "EmailAddress");
            Assert.Contains(ids.Rows, r => (string)r[0] == domain && (string)r[1] == "Domain");

            tasks.Run(Line("delete_identity", "IDENTITY=\"" + sender + "\""), Line("delete_identity", "IDENTITY=\"" + domain + "\""),
                Line("list_identities", "RESULTDATASET=\"ids\""));
            // The dataset is looked up again instead of reusing the local ids, so the check sees
            // the listing made after the deletes.
            Assert.DoesNotContain(tasks.Context.Datasets["ids"].Rows, r => (string)r[0] == sender || (string)r[0] == domain);
        }

        [Fact]
        public void AnEmailWithAnAttachmentIsSentAndCounted()
        {
            // A fresh empty folder makes the *.txt pattern match only report.txt.
            string folder = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllText(Path.Combine(folder, "report.txt"), "attached");
            // The count is taken first because the server is shared, so only the difference of one
            // is asserted.
            long before = DeliveryAttempts();

            string raw = Send("BODY=\"Hello\" ATTACH=\"" + Path.Combine(folder, "*.txt") + ";\"");

            // The raw MIME part must end its headers with the file name, then a blank line, then
            // the file text as written.
            Assert.Contains("filename=report.txt\r\n\r\nattached\r\n", raw);
            Assert.Equal(before + 1, DeliveryAttempts());
        }

        [Fact]
        public void StepsRunInASessionUntilItEnds()
        {
            // Only create_session carries credentials; the later lines name session s alone.
            tasks.Run("<AMAWSSES ACTIVITY=\"create_session\" SESSION=\"s\" ACCESSKEY=\"testing\" SECRETKEY=\"testing\" SERVICEURL=\"" + server.Url + "\" />",
                "<AMAWSSES ACTIVITY=\"list_identities\" SESSION=\"s\" RESULTDATASET=\"ids\" />",
                "<AMAWSSES ACTIVITY=\"end_session\" SESSION=\"s\" />");
            Assert.Empty(tasks.Context.Sessions);
            // Once the session has ended, a step naming it fails with SessionNotFoundException.
            Assert.IsType<SessionNotFoundException>(tasks.Fail("<AMAWSSES ACTIVITY=\"list_identities\" SESSION=\"s\" RESULTDATASET=\"ids\" />"));
        }

        [Fact]
        public void SNSClientCreatesListsPublishesAndDeletesATopic()
        {
            // The SNS client is driven directly rather than through task lines.
            SNSClient client = new SNSClient();
            client.ConnectToAmazon(new SNSConfigConstruct { AccessKeyID = "testing", SecretAccessKeyID = "testing", ServiceURL = server.Url });
            string arn = client.CreateTopic("t" + Guid.NewGuid().ToString("N"));

            Assert.Contains(client.ListTopics().Rows, r => (string)r[0] == arn);
            Assert.False(string.IsNullOrEmpty(client.Publish(arn, "Hi", "Hello", false)));
            client.DeleteTopic(arn);
            Assert.DoesNotContain(client.ListTopics().Rows, r => (string)r[0] == arn);
        }

        [Fact]
        public void ABodyFromAFileDropsControlCharacters()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "one\r\ntwo\u0001\tthree");

            string raw = Send("BODYFILE=\"" + file + "\"");

            Assert.EndsWith("\r\n\r\none\r\ntwo\tthree", raw.TrimEnd('\r', '\n'));
        }

        [Theory]
        [InlineData("confidential", "Sensitivity: Company-Confidential")]
        [InlineData("private", "Sensitivity: Private")]
        public void SensitivityIsWrittenAsItsHeader(string sensitivity, string header)
        {
            // Each value maps to its own header, e.g. "private" yields "Sensitivity: Private".
            Assert.Contains(header + "\r\n", Send("BODY=\"Hello\" SENSITIVITY=\"" + sensitivity + "\""));
        }

        [Fact]
        public void SendingFromAnUnverifiedAddressFails()
        {
            // No verify_identity runs here, so the fresh sender is unverified.
            BelveNexException error = tasks.Fail(Line("send_email", "FROM=\"" + sender + "\" TO=\"reader@example.com\" BODY=\"Hello\""));

            // ErrorOf casts to ActivityException, so another error type would throw here instead
            // of failing the assert.
            Assert.Equal(AmazonError.SESFailed, Tasks.ErrorOf(error));
            Assert.Contains(sender, error.Message);
        }
    }
}
