/*
 * Runs the SQS activities through Tasks against the shared server and checks the variables,
 * datasets and error codes they leave. Queue opens session s and creates a queue with a unique
 * name, and Line then builds steps bound to that session and queue URL, so each test calls Queue
 * once before using Line. Tests reach each message through the rows of the sent and received
 * datasets, whose columns carry the id, the receipt handle, the body and the attributes.
 */
using System;
using BelveNex.Plugins.Amazon.Actions;
using Xunit;

namespace BelveNex.Plugins.Amazon.Tests
{
    /// <summary>The SQS steps as a task runs them, against the AWS stand-in server.</summary>
    [Collection("aws")]
    public class SQSTests
    {
        private readonly AwsServer server;
        private readonly Tasks tasks = new Tasks();

        public SQSTests(AwsServer server)
        {
            this.server = server;
        }

        /// <summary>Opens session s and creates a queue of a fresh name; returns its URL.</summary>
        private string Queue()
        {
            // This opens session s, so a second call in the same test would fail with
            // SessionInUse, as ASessionIsUsedUntilItEnds shows.
            tasks.Run("<AMAWSSQS ACTIVITY=\"create_session\" SESSION=\"s\" ACCESSKEY=\"testing\" SECRETKEY=\"testing\" SERVICEURL=\"" + server.Url + "\" />",
                "<AMAWSSQS ACTIVITY=\"create_queue\" SESSION=\"s\" QUEUE=\"q" + Guid.NewGuid().ToString("N") + "\" RESULTVARIABLE=\"url\" />");
            return (string)tasks.Context.Variables["url"];
        }

        private string Line(string activity, string url, string rest)
        {
            // The rest text is appended unquoted, so callers supply ready attributes or an empty
            // string.
            return "<AMAWSSQS ACTIVITY=\"" + activity + "\" SESSION=\"s\" QUEUEURL=\"" + url + "\" " + rest + " />";
        }

        [Fact]
        public void QueuesAreCreatedListedAndDeleted()
        {
            string url = Queue();
            Assert.StartsWith(server.Url + "/123456789012/q", url);
            // The last path segment is the queue name, which serves as a prefix matching only this
            // queue.
            string prefix = url.Substring(url.LastIndexOf('/') + 1);

            // This listing passes credentials directly instead of a session, so both ways of
            // connecting are covered.
            tasks.Run("<AMAWSSQS ACTIVITY=\"list_queues\" ACCESSKEY=\"testing\" SECRETKEY=\"testing\" SERVICEURL=\"" + server.Url + "\" PREFIX=\"" + prefix + "\" RESULTDATASET=\"queues\" />");
            Assert.Equal(url, tasks.Context.Datasets["queues"].Rows[0][0]);

            // After the delete, the same prefix is listed through the session and must match
            // nothing.
            tasks.Run(Line("delete_queue", url, ""),
                "<AMAWSSQS ACTIVITY=\"list_queues\" SESSION=\"s\" PREFIX=\"" + prefix + "\" RESULTDATASET=\"queues\" />");
            Assert.Empty(tasks.Context.Datasets["queues"].Rows);
        }

        [Fact]
        public void QueueAttributesAreSetAndRead()
        {
            string url = Queue();
            // set_queue_attributes takes its name and value pairs as ATTRIBUTE child elements, not
            // as attributes of the step.
            tasks.Run("<AMAWSSQS ACTIVITY=\"set_queue_attributes\" SESSION=\"s\" QUEUEURL=\"" + url + "\"><ATTRIBUTE NAME=\"VisibilityTimeout\" VALUE=\"45\" /></AMAWSSQS>",
                Line("get_queue_attributes", url, "ATTR=\"visibility_timeout\" RESULTVARIABLE=\"attrs\""));
            // The result comes back as one name=value string, e.g. "VisibilityTimeout=45".
            Assert.Equal("VisibilityTimeout=45", tasks.Context.Variables["attrs"]);
        }

        [Fact]
        public void AMessageIsSentReceivedMadeVisibleAndDeleted()
        {
            string url = Queue();
            tasks.Run(Line("send_message", url, "DATA=\"hello\" RESULTDATASET=\"sent\""),
                Line("receive_message", url, "MAXMSG=\"1\" ATTR=\"sender_id\" RESULTDATASET=\"got\""));
            object[] sent = tasks.Context.Datasets["sent"].Rows[0];
            object[] got = tasks.Context.Datasets["got"].Rows[0];
            // Column 0 is the message id, so equal ids tie the received message to the one sent;
            // column 3 holds the body and column 4 the requested attributes.
            Assert.Equal(sent[0], got[0]);
            Assert.Equal("hello", got[3]);
            Assert.StartsWith("SenderId=", (string)got[4]);

            // Column 1 is the receipt handle; a timeout of 0 makes the message visible again at
            // once, otherwise the second receive would find it still hidden.
            tasks.Run(Line("change_message_visibility", url, "RECEIPT=\"" + got[1] + "\" TIMEOUT=\"0\""),
                Line("receive_message", url, "RESULTDATASET=\"again\""));
            object[] again = tasks.Context.Datasets["again"].Rows[0];
            Assert.Equal(sent[0], again[0]);

            // The delete uses the handle from the latest receive, again[1].
            tasks.Run(Line("delete_message", url, "RECEIPT=\"" + again[1] + "\""),
                Line("get_queue_attributes", url, "ATTR=\"numberof_messages\" RESULTVARIABLE=\"count\""));
            Assert.Equal("ApproximateNumberOfMessages=0", tasks.Context.Variables["count"]);
        }

        [Fact]
        public void PermissionsAreAddedAndRemoved()
        {
            string url = Queue();
            tasks.Run(Line("add_permission", url, "LABEL=\"p1\" ACTION=\"SendMessage\" AWSACCOUNT=\"111122223333\""),
                Line("get_queue_attributes", url, "ATTR=\"policy\" RESULTVARIABLE=\"policy\""));
            // The account appears in the queue policy only while the permission labelled p1
            // exists.
            Assert.Contains("111122223333", (string)tasks.Context.Variables["policy"]);

            tasks.Run(Line("remove_permission", url, "LABEL=\"p1\""),
                Line("get_queue_attributes", url, "ATTR=\"policy\" RESULTVARIABLE=\"policy\""));
            Assert.DoesNotContain("111122223333", (string)tasks.Context.Variables["policy"]);
        }

        [Fact]
        public void ASessionIsUsedUntilItEnds()
        {
            string url = Queue();
            // Queue already opened session s, so creating it again is refused with the code
            // SessionInUse.
            Assert.Equal("SessionInUse", tasks.Fail("<AMAWSSQS ACTIVITY=\"create_session\" SESSION=\"s\" ACCESSKEY=\"testing\" SECRETKEY=\"testing\" SERVICEURL=\"" + server.Url + "\" />").Code);
            tasks.Run("<AMAWSSQS ACTIVITY=\"end_session\" SESSION=\"s\" />");
            Assert.Empty(tasks.Context.Sessions);
            // Ending the session removes it, so a step that still names s fails with
            // SessionNotFound.
            Assert.Equal("SessionNotFound", tasks.Fail(Line("delete_queue", url, "")).Code);
        }

        [Fact]
        public void ReceivingFromAnEmptyQueueGivesNoRows()
        {
            string url = Queue();
            tasks.Run(Line("receive_message", url, "RESULTDATASET=\"got\""));
            // An empty queue yields an empty dataset rather than an error.
            Assert.Empty(tasks.Context.Datasets["got"].Rows);
        }

        [Fact]
        public void AllAttributesGiveSeveralNames()
        {
            string url = Queue();
            tasks.Run(Line("get_queue_attributes", url, "ATTR=\"all\" RESULTVARIABLE=\"attrs\""));
            string attrs = (string)tasks.Context.Variables["attrs"];
            // With "all", several name=value pairs come back joined by '&', and VisibilityTimeout
            // is not the first of them.
            Assert.Contains("&VisibilityTimeout=30", attrs);
            Assert.Contains("ApproximateNumberOfMessages=0", attrs);
        }

        [Fact]
        public void AQueueThatDoesNotExistIsNonExistentQueue()
        {
            string url = Queue();
            // Appending x yields the URL of a queue that was never created.
            Assert.Equal(AmazonError.NonExistentQueue, Tasks.ErrorOf(tasks.Fail(Line("send_message", url + "x", "DATA=\"hello\""))));
        }

        [Theory]
        [InlineData("delete_message", "")]
        [InlineData("change_message_visibility", "TIMEOUT=\"10\"")]
        public void ABadReceiptHandleIsReceiptHandleIsInvalid(string activity, string rest)
        {
            string url = Queue();
            // "nohandle" was never issued as a handle, and both activities report it the same way;
            // change_message_visibility also gets the TIMEOUT it needs.
            Assert.Equal(AmazonError.ReceiptHandleIsInvalid, Tasks.ErrorOf(tasks.Fail(Line(activity, url, "RECEIPT=\"nohandle\" " + rest))));
        }
    }
}
