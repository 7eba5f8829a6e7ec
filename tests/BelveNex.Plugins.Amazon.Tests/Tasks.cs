using System.Collections.Generic;
using BelveNex.Plugins.Amazon.Actions;
using Xunit;

namespace BelveNex.Plugins.Amazon.Tests
{
    /// <summary>Runs AML lines through the host's TaskRunner, as a task does.</summary>
    public class Tasks
    {
        public Tasks()
        {
            Runner = new TaskRunner(typeof(AmazonPlugin).Assembly);
        }

        public TaskRunner Runner { get; private set; }

        public TaskContext Context
        {
            get { return Runner.Context; }
        }

        /// <summary>Runs each line and fails on the first step that reports an error.</summary>
        public List<StepReport> Run(params string[] lines)
        {
            List<StepReport> reports = new List<StepReport>();
            foreach (string line in lines)
            {
                StepReport report = Runner.RunLine(line);
                Assert.True(report.Error == null, line + " -> " + (report.Error == null ? "" : report.Error.Code + ": " + report.Error.Message));
                reports.Add(report);
            }
            return reports;
        }

        /// <summary>Runs one line that must fail, and returns its error.</summary>
        public BelveNexException Fail(string line)
        {
            StepReport report = Runner.RunLine(line);
            Assert.NotNull(report.Error);
            return report.Error;
        }

        public static AmazonError ErrorOf(BelveNexException error)
        {
            return (AmazonError)((ActivityException)error).Error;
        }
    }
}
