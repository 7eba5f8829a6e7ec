/*
 * Runs the SimpleDB activities through Tasks against the shared server, each test in its own
 * Guid-named domain. Open starts session s and creates that domain, and Line, Put and Query then
 * build AMAWSSIMPLEDB steps for the session, with ATTRIBUTE children where a step takes them.
 * Query names the domain inside its select text instead of a DOMAIN attribute and always writes to
 * the items dataset. Rows copies a dataset's rows into an array so tests can compare them with
 * LINQ.
 */
using System;
using System.Linq;
using BelveNex.Plugins.Amazon.Actions;
using Xunit;

namespace BelveNex.Plugins.Amazon.Tests
{
    /// <summary>The SimpleDB steps as a task runs them, against the AWS stand-in server.</summary>
    [Collection("aws")]
    public class SimpleDBTests
    {
        private readonly AwsServer server;
        private readonly Tasks tasks = new Tasks();
        /// <summary>
        /// The "d" prefix puts a letter before the hex digits of the Guid.
        /// </summary>
        private readonly string domain = "d" + Guid.NewGuid().ToString("N");

        public SimpleDBTests(AwsServer server)
        {
            this.server = server;
        }

        /// <summary>Opens session s and creates this test's domain.</summary>
        private void Open()
        {
            // This opens session s, so each test calls Open only once, before its other steps.
            tasks.Run("<AMAWSSIMPLEDB ACTIVITY=\"create_session\" SESSION=\"s\" ACCESSKEY=\"testing\" SECRETKEY=\"testing\" SERVICEURL=\"" + server.Url + "\" />",
                Line("create_domain", ""));
        }

        private string Line(string activity, string rest, string children = null)
        {
            string start = "<AMAWSSIMPLEDB ACTIVITY=\"" + activity + "\" SESSION=\"s\" DOMAIN=\"" + domain + "\" " + rest;
            // Without children the element is self-closing; with children they are placed between
            // a start and an end tag.
            return children == null ? start + " />" : start + ">" + children + "</AMAWSSIMPLEDB>";
        }

        private string Put(string item, string children, string rest = "")
        {
            return Line("put_attributes", "ITEM=\"" + item + "\" " + rest, children);
        }

        private string Query(string query, string rest = "")
        {
            // No DOMAIN attribute is added here, so the query text must name the domain itself.
            return "<AMAWSSIMPLEDB ACTIVITY=\"query\" SESSION=\"s\" QUERY=\"" + query + "\" RESULTDATASET=\"items\" " + rest + " />";
        }

        private object[][] Rows(string dataset)
        {
            // ToArray takes a copy, so later runs that write the same dataset name do not change a
            // result already read.
            return tasks.Context.Datasets[dataset].Rows.ToArray();
        }

        [Fact]
        public void DomainsAreCreatedListedDescribedAndDeleted()
        {
            Open();
            tasks.Run("<AMAWSSIMPLEDB ACTIVITY=\"list_domains\" SESSION=\"s\" RESULTDATASET=\"domains\" />",
                Put("i1", "<ATTRIBUTE NAME=\"a\" VALUE=\"xy\" /><ATTRIBUTE NAME=\"b\" VALUE=\"z\" />"),
                Line("get_domain_metadata", "RESULTDATASET=\"meta\""));
            Assert.Contains(Rows("domains"), row => (string)row[0] == domain);
            // The expected values are decimals because Equal compares boxed objects, where 1 would
            // not equal 1m; only the first six columns are checked.
            Assert.Equal(new object[] { 1m, 2m, 2m, 2m, 2m, 3m }, Rows("meta")[0].Take(6));

            tasks.Run(Line("delete_domain", ""), "<AMAWSSIMPLEDB ACTIVITY=\"list_domains\" SESSION=\"s\" RESULTDATASET=\"domains\" />");
            Assert.DoesNotContain(Rows("domains"), row => (string)row[0] == domain);
        }

        [Fact]
        public void AttributesArePutReadAndDeleted()
        {
            Open();
            // ATTR="a,b" limits the read to those two names, so c is left out.
            tasks.Run(Put("i1", "<ATTRIBUTE NAME=\"a\" VALUE=\"1\" /><ATTRIBUTE NAME=\"b\" VALUE=\"2\" /><ATTRIBUTE NAME=\"c\" VALUE=\"3\" />"),
                Line("get_attributes", "ITEM=\"i1\" ATTR=\"a,b\" RESULTDATASET=\"got\""));
            Assert.Equal(new[] { "a=1", "b=2" }, Rows("got").Select(r => r[0] + "=" + r[1]));

            // A child naming only a deletes that attribute and keeps b and c.
            tasks.Run(Line("delete_attributes", "ITEM=\"i1\"", "<ATTRIBUTE NAME=\"a\" />"),
                Line("get_attributes", "ITEM=\"i1\" RESULTDATASET=\"got\""));
            Assert.Equal(new[] { "b=2", "c=3" }, Rows("got").Select(r => r[0] + "=" + r[1]));

            // With no children, every attribute goes, and the item then yields no rows.
            tasks.Run(Line("delete_attributes", "ITEM=\"i1\""), Line("get_attributes", "ITEM=\"i1\" RESULTDATASET=\"got\""));
            Assert.Empty(Rows("got"));
        }

        [Fact]
        public void AQueryGivesTheMatchingItems()
        {
            Open();
            // like 'r%' matches red and rose but not blue; '{9}' is taken literally, since this
            // text is never formatted, so n != '{9}' holds for all three items.
            tasks.Run(Put("i1", "<ATTRIBUTE NAME=\"color\" VALUE=\"red\" /><ATTRIBUTE NAME=\"n\" VALUE=\"1\" />"),
                Put("i2", "<ATTRIBUTE NAME=\"color\" VALUE=\"blue\" /><ATTRIBUTE NAME=\"n\" VALUE=\"2\" />"),
                Put("i3", "<ATTRIBUTE NAME=\"color\" VALUE=\"rose\" /><ATTRIBUTE NAME=\"n\" VALUE=\"3\" />"),
                Query("select color from " + domain + " where color like 'r%' and n != '{9}' order by n desc"));
            // Column 0 holds the item name and column 1 a name=value pair, and order by n desc
            // puts i3 before i1.
            Assert.Equal(new[] { "i3:color=rose", "i1:color=red" }, Rows("items").Select(r => r[0] + ":" + r[1]));

            // The domain is quoted in backticks here; all three items have a color, so the count
            // row reads "Count=3".
            tasks.Run(Query("select count(*) from `" + domain + "` where color is not null or n = '7'"));
            Assert.Equal("Count=3", Rows("items")[0][1]);
        }

        [Fact]
        public void ASessionIsUsedUntilItEnds()
        {
            Open();
            // Open already started session s, so a second create_session is refused with
            // SessionInUse.
            Assert.Equal("SessionInUse", tasks.Fail("<AMAWSSIMPLEDB ACTIVITY=\"create_session\" SESSION=\"s\" ACCESSKEY=\"testing\" SECRETKEY=\"testing\" SERVICEURL=\"" + server.Url + "\" />").Code);
            tasks.Run("<AMAWSSIMPLEDB ACTIVITY=\"end_session\" SESSION=\"s\" />");
            Assert.Empty(tasks.Context.Sessions);
            Assert.Equal("SessionNotFound", tasks.Fail(Line("delete_domain", "")).Code);
        }

        [Theory]
        [InlineData("true", "a=2")]
        [InlineData("false", "a=1|a=2")]
        public void ReplaceTrueOverwritesAndFalseAddsAValue(string replace, string expected)
        {
            Open();
            // The second put targets the same item and name: REPLACE="true" leaves only 2, while
            // "false" keeps both values.
            tasks.Run(Put("i1", "<ATTRIBUTE NAME=\"a\" VALUE=\"1\" />"),
                Put("i1", "<ATTRIBUTE NAME=\"a\" VALUE=\"2\" REPLACE=\"" + replace + "\" />"),
                Line("get_attributes", "ITEM=\"i1\" RESULTDATASET=\"got\""));
            // The pairs are sorted before joining because the row order of a multi-valued
            // attribute is not asserted.
            Assert.Equal(expected, string.Join("|", Rows("got").Select(r => r[0] + "=" + r[1]).OrderBy(s => s)));
        }

        [Theory]
        [InlineData("put_attributes", "ATTRNAME=\"a\" ATTRVALUE=\"{9}\"", "Conditional check failed")]
        [InlineData("put_attributes", "ATTRNAME=\"a\" ATTREXISTS=\"no\"", "Conditional check failed")]
        [InlineData("delete_attributes", "ATTRNAME=\"zz\" ATTRVALUE=\"{1}\"", "does not exist")]
        public void AConditionThatFailsLeavesTheItem(string activity, string condition, string message)
        {
            Open();
            // Each condition fails against a=1: the literal "{9}" differs from 1, ATTREXISTS="no"
            // is false because a exists, and the delete names zz, which does not exist.
            tasks.Run(Put("i1", "<ATTRIBUTE NAME=\"a\" VALUE=\"1\" />"));
            BelveNexException error = tasks.Fail(Line(activity, "ITEM=\"i1\" " + condition, "<ATTRIBUTE NAME=\"a\" VALUE=\"5\" />"));
            Assert.Equal(AmazonError.SDBFailed, Tasks.ErrorOf(error));
            Assert.Contains(message, error.Message);

            // The failed step's child value 5 was never applied, so a still reads 1.
            tasks.Run(Line("get_attributes", "ITEM=\"i1\" RESULTDATASET=\"got\""));
            Assert.Equal("1", Rows("got")[0][1]);
        }

        [Fact]
        public void AQueryIsPagedWithTheNextToken()
        {
            Open();
            tasks.Run(Put("i1", "<ATTRIBUTE NAME=\"a\" VALUE=\"1\" />"), Put("i2", "<ATTRIBUTE NAME=\"a\" VALUE=\"2\" />"),
                Put("i3", "<ATTRIBUTE NAME=\"a\" VALUE=\"3\" />"),
                Query("select itemName() from " + domain + " limit 2", "RESULTVARIABLE=\"next\""));
            // limit 2 returns i1 and i2 along with a non-empty next token in the result variable.
            Assert.Equal(new[] { "i1", "i2" }, Rows("items").Select(r => r[0]));
            string next = (string)tasks.Context.Variables["next"];
            Assert.NotEmpty(next);

            // Passing that token back returns the remaining item, and the token variable becomes
            // an empty string.
            tasks.Run(Query("select itemName() from " + domain + " limit 2", "NEXTTOKEN=\"" + next + "\" RESULTVARIABLE=\"next\""));
            Assert.Equal(new[] { "i3" }, Rows("items").Select(r => r[0]));
            Assert.Equal("", tasks.Context.Variables["next"]);
        }

        [Theory]
        [InlineData("get_attributes", "ITEM=\"i1\" RESULTDATASET=\"got\"")]
        [InlineData("put_attributes", "ITEM=\"i1\"")]
        [InlineData("get_domain_metadata", "RESULTDATASET=\"meta\"")]
        public void AnUnknownDomainIsNoSuchDomain(string activity, string rest)
        {
            Open();
            // The session stays open while the domain is gone, so the steps below fail with
            // NoSuchDomain rather than a session error.
            tasks.Run(Line("delete_domain", ""));
            // Every activity receives the same ATTRIBUTE child, which put_attributes needs.
            Assert.Equal(AmazonError.NoSuchDomain, Tasks.ErrorOf(tasks.Fail(Line(activity, rest, "<ATTRIBUTE NAME=\"a\" VALUE=\"1\" />"))));
        }

        [Theory]
        [InlineData("select * from")]
        [InlineData("select * form {0}")]
        [InlineData("select * from {0} where a = 1")]
        [InlineData("select * from {0} where a = '1' limit x")]
        public void AMalformedQueryIsInvalidQueryExpression(string query)
        {
            Open();
            // string.Format puts the domain in place of {0}, so the cases cover a missing domain,
            // a misspelled from, an unquoted value and a non-numeric limit.
            Assert.Equal(AmazonError.InvalidQueryExpression, Tasks.ErrorOf(tasks.Fail(Query(string.Format(query, domain)))));
        }
    }
}
