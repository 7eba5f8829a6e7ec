// The start: does the host's part for a task file. Hands the plugin assembly and the file's AML
// lines to TaskRunner and prints each step's report.
using System;
using System.IO;
using BelveNex.Plugins;
using BelveNex.Plugins.Amazon;

namespace RunTask
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: dotnet run --project examples/RunTask -- FILE.aml");
                return 2;
            }
            TaskRunner runner = new TaskRunner(typeof(AmazonPlugin).Assembly);
            int failed = 0;
            foreach (string line in TaskRunner.ReadLines(File.ReadAllText(args[0])))
            {
                StepReport report = runner.RunLine(line);
                Console.WriteLine(report);
                if (report.Error != null) failed++;
            }
            return failed == 0 ? 0 : 1;
        }
    }
}
