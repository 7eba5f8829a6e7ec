using System.Linq;
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Types;
using Xunit;

namespace BelveNex.Plugins.Amazon.Tests
{
    /// <summary>The DynamoDB steps as a task runs them, against the AWS stand-in server.</summary>
    [Collection("aws")]
    public class DynamoDBTests
    {
        private readonly AwsServer server;
        /// <summary>
        /// xUnit creates a new class instance per test, so every test starts with an empty context
        /// and no sessions.
        /// </summary>
        private readonly Tasks tasks = new Tasks();

        public DynamoDBTests(AwsServer server)
        {
            this.server = server;
        }

        /// <summary>
        /// Later Step and Item lines name session "d", so this line must run earlier on the same
        /// tasks.
        /// </summary>
        private string Session()
        {
            return "<AMAWSDYNAMODB ACTIVITY=\"create_session\" SESSION=\"d\" ACCESSKEY=\"testing\" SECRETKEY=\"testing\" SERVICEURL=\"" + server.Url + "\" />";
        }

        /// <summary>
        /// The values text is inserted verbatim. An empty string gives a line with only the
        /// activity and session, as end_session uses.
        /// </summary>
        private static string Step(string activity, string values)
        {
            return "<AMAWSDYNAMODB ACTIVITY=\"" + activity + "\" SESSION=\"d\" " + values + " />";
        }

        /// <summary>
        /// Item values are child ATTRIBUTE elements inside the step, each with its own TYPE, NAME
        /// and VALUE. They are not attributes of the step element.
        /// </summary>
        private static string Item(string table, params string[] attributes)
        {
            return "<AMAWSDYNAMODB ACTIVITY=\"create_item\" SESSION=\"d\" TABLE=\"" + table + "\">" + string.Concat(attributes) + "</AMAWSDYNAMODB>";
        }

        private static string Attribute(string type, string name, string value)
        {
            return "<ATTRIBUTE TYPE=\"" + type + "\" NAME=\"" + name + "\" VALUE=\"" + value + "\" />";
        }

        private DataSet Dataset(string name)
        {
            return tasks.Context.Datasets[name];
        }

        /// <summary>
        /// The first case has a hash key only, so its expected range-key column is "". The second
        /// adds a numeric range key named Year.
        /// </summary>
        [Theory]
        [InlineData("ddbHash", "", "")]
        [InlineData("ddbHashRange", "RANGE=\"Year\" RANGETYPE=\"number\"", "Year")]
        public void TablesAreCreatedDescribedUpdatedListedAndDeleted(string table, string range, string rangeKey)
        {
            // Steps with their own keys, no session.
            string keys = "ACCESSKEY=\"testing\" SECRETKEY=\"testing\" SERVICEURL=\"" + server.Url + "\"";
            tasks.Run(
                "<AMAWSDYNAMODB ACTIVITY=\"create_table\" " + keys + " NAME=\"" + table + "\" HASH=\"Artist\" " + range + " />",
                "<AMAWSDYNAMODB ACTIVITY=\"update_table\" " + keys + " NAME=\"" + table + "\" READ=\"7\" WRITE=\"8\" />",
                "<AMAWSDYNAMODB ACTIVITY=\"describe_table\" " + keys + " NAME=\"" + table + "\" RESULTDATASET=\"t\" />",
                "<AMAWSDYNAMODB ACTIVITY=\"list_tables\" " + keys + " RESULTDATASET=\"before\" />",
                "<AMAWSDYNAMODB ACTIVITY=\"delete_table\" " + keys + " NAME=\"" + table + "\" />",
                "<AMAWSDYNAMODB ACTIVITY=\"list_tables\" " + keys + " RESULTDATASET=\"after\" />");

            // Skip(7) must yield exactly the read and write values set by update_table, 7 and 8,
            // as longs. So the single "t" row has nine values, and its first three are the table
            // name, the hash key and the range key.
            Assert.Equal(new object[] { table, "Artist", rangeKey }, Dataset("t").Rows.Single().Take(3));
            Assert.Equal(new object[] { 7L, 8L }, Dataset("t").Rows.Single().Skip(7));
            Assert.Contains(Dataset("before").Rows, r => (string)r[0] == table);
            Assert.DoesNotContain(Dataset("after").Rows, r => (string)r[0] == table);
        }

        [Fact]
        public void ItemsAreCreatedReadQueriedScannedAndDeleted()
        {
            // Two items share the hash key "Beatles", with Year 1965 (tagged rock) and 1969.
            // get_item on 1965 gives that one row with Tags as a third column. greaterthan 1966
            // finds only 1969. After 1969 is deleted, scan leaves the 1965 item. Number values
            // come back as text, "1965". The scan's Year column is found by name because its
            // position is not fixed.
            tasks.Run(
                Session(),
                Step("create_table", "NAME=\"ddbItems\" HASH=\"Artist\" RANGE=\"Year\" RANGETYPE=\"number\""),
                Item("ddbItems", Attribute("String", "Artist", "Beatles"), Attribute("Number", "Year", "1965"), Attribute("StringSet", "Tags", "rock")),
                Item("ddbItems", Attribute("String", "Artist", "Beatles"), Attribute("Number", "Year", "1969")),
                Step("get_item", "TABLE=\"ddbItems\" HASH=\"Beatles\" RANGE=\"1965\" RANGETYPE=\"number\" RESULTDATASET=\"item\""),
                Step("query", "TABLE=\"ddbItems\" HASH=\"Beatles\" OPERATOR=\"greaterthan\" RANGE=\"1966\" RANGETYPE=\"number\" RESULTDATASET=\"found\""),
                Step("delete_item", "TABLE=\"ddbItems\" HASH=\"Beatles\" RANGE=\"1969\" RANGETYPE=\"number\""),
                Step("scan", "TABLE=\"ddbItems\" RESULTDATASET=\"all\""));

            Assert.Equal(new[] { "Artist", "Year", "Tags" }, Dataset("item").Columns);
            Assert.Equal(new object[] { "Beatles", "1965", "rock" }, Dataset("item").Rows.Single());
            Assert.Equal("1969", Dataset("found").Rows.Single()[1]);
            Assert.Equal("1965", Dataset("all").Rows.Single()[Dataset("all").Columns.IndexOf("Year")]);
        }

        [Fact]
        public void MoreThanTwentyTablesAreAllListed()
        {
            // Each Run call here takes one line. The session opened by the first call stays in
            // tasks.Context for all the later calls.
            tasks.Run(Session());
            for (int i = 0; i < 21; i++)
                tasks.Run(Step("create_table", "NAME=\"ddbPage" + i + "\" HASH=\"Id\""));
            tasks.Run(Step("list_tables", "RESULTDATASET=\"t\""));
            // 21 is one more than twenty. The count holds only if list_tables returns every table,
            // not just a first batch of twenty.
            Assert.Equal(21, Dataset("t").Rows.Count(r => ((string)r[0]).StartsWith("ddbPage")));
        }

        [Fact]
        public void SessionIsOpenedUsedAndEnded()
        {
            tasks.Run(Session(), Step("list_tables", "RESULTDATASET=\"t\""), Step("end_session", ""));

            // end_session removes the session from the context. A later step naming "d" then fails
            // with code SessionNotFound.
            Assert.Empty(tasks.Context.Sessions);
            Assert.Equal("SessionNotFound", tasks.Fail(Step("list_tables", "RESULTDATASET=\"t\"")).Code);
        }

        [Fact]
        public void CreatingAnItemWhoseHashKeyExistsFails()
        {
            tasks.Run(Session(), Step("create_table", "NAME=\"ddbUnique\" HASH=\"Id\""), Item("ddbUnique", Attribute("String", "Id", "a")));

            // The second item repeats Id "a". The test expects create_item to refuse rather than
            // replace the item, with a message mentioning a conditional check.
            BelveNexException error = tasks.Fail(Item("ddbUnique", Attribute("String", "Id", "a"), Attribute("String", "Name", "again")));

            Assert.Equal(AmazonError.DynamoDBFailed, Tasks.ErrorOf(error));
            Assert.Contains("conditional", error.Message);
        }

        [Fact]
        public void BetweenTakesTwoBounds()
        {
            // The two bounds are written comma-separated in RANGE, "2,8". Of the range keys 1, 5
            // and 9, only 5 lies between them.
            tasks.Run(
                Session(),
                Step("create_table", "NAME=\"ddbBetween\" HASH=\"Id\" RANGE=\"N\" RANGETYPE=\"number\""),
                Item("ddbBetween", Attribute("String", "Id", "a"), Attribute("Number", "N", "1")),
                Item("ddbBetween", Attribute("String", "Id", "a"), Attribute("Number", "N", "5")),
                Item("ddbBetween", Attribute("String", "Id", "a"), Attribute("Number", "N", "9")),
                Step("query", "TABLE=\"ddbBetween\" HASH=\"a\" OPERATOR=\"between\" RANGE=\"2,8\" RANGETYPE=\"number\" RESULTDATASET=\"found\""));

            Assert.Equal("5", Dataset("found").Rows.Single()[1]);
        }

        [Theory]
        [InlineData("number", 2)]
        [InlineData("string", 1)]
        public void NumericKeysCompareAsNumbersAndStringKeysAsText(string type, int count)
        {
            // The table name includes the key type, so the number and string cases never share a
            // table on the shared server.
            string table = "ddbOrder" + type;
            // Against the bound 5, the number case finds both 9 and 10, giving 2 rows. The string
            // case finds only "9", giving 1 row.
            tasks.Run(
                Session(),
                Step("create_table", "NAME=\"" + table + "\" HASH=\"Id\" RANGE=\"K\" RANGETYPE=\"" + type + "\""),
                Item(table, Attribute("String", "Id", "a"), Attribute(type, "K", "9")),
                Item(table, Attribute("String", "Id", "a"), Attribute(type, "K", "10")),
                Step("query", "TABLE=\"" + table + "\" HASH=\"a\" OPERATOR=\"greaterthan\" RANGE=\"5\" RANGETYPE=\"" + type + "\" RESULTDATASET=\"found\""));

            // "10" sorts before "5" as text.
            Assert.Equal(count, Dataset("found").Rows.Count);
        }

        [Fact]
        public void AMissingTableFailsWithDynamoDBFailed()
        {
            tasks.Run(Session());

            // The session is opened first because the step names "d". The failure then comes only
            // from the table that was never created.
            BelveNexException error = tasks.Fail(Step("describe_table", "NAME=\"ddbMissing\" RESULTDATASET=\"t\""));

            Assert.Equal(AmazonError.DynamoDBFailed, Tasks.ErrorOf(error));
            Assert.Contains("not found", error.Message);
        }
    }
}
