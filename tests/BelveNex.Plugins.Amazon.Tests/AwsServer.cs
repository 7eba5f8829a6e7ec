using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace BelveNex.Plugins.Amazon.Tests
{
    /// <summary>Starts stubs/aws-server/server.py on a free loopback port, and stops it after.</summary>
    public class AwsServer : IDisposable
    {
        private readonly Process process;

        public AwsServer()
        {
            // Binding to port 0 lets the system choose a free port. The listener is stopped at
            // once so the server can bind that number.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Url = "http://127.0.0.1:" + port;

            // The script path is relative, so the search walks up from the test output folder to
            // the folder holding the solution file.
            string root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "BelveNex.Plugins.Amazon.sln"))) root = Path.GetDirectoryName(root);
            ProcessStartInfo start = new ProcessStartInfo("python3", "stubs/aws-server/server.py -p " + port)
            {
                WorkingDirectory = root,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            process = Process.Start(start);
            // Both redirected streams are read and discarded, so the server cannot block on a full
            // pipe.
            process.OutputDataReceived += (s, e) => { };
            process.ErrorDataReceived += (s, e) => { };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();

            // Any HTTP response ends the wait, whatever its status, because GetAsync throws
            // HttpRequestException only when the connection fails. The loop makes 300 tries 100 ms
            // apart, about 30 seconds in all.
            using (HttpClient http = new HttpClient())
            {
                for (int i = 0; i < 300; i++)
                {
                    try
                    {
                        http.GetAsync(Url).GetAwaiter().GetResult();
                        return;
                    }
                    catch (HttpRequestException)
                    {
                        Thread.Sleep(100);
                    }
                }
            }
            throw new InvalidOperationException("The AWS stand-in server did not start.");
        }

        public string Url { get; private set; }

        public void Dispose()
        {
            // Kill(true) ends the whole process tree, including children the script started.
            process.Kill(true);
            process.Dispose();
        }
    }

    /// <summary>
    /// xUnit builds one AwsServer before the first test of the collection and disposes it after the
    /// last.
    /// </summary>
    [CollectionDefinition("aws")]
    public class AwsCollection : ICollectionFixture<AwsServer>
    {
    }
}
