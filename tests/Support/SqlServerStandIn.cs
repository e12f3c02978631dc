using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Tests.Support
{
    /// <summary>
    /// Starts the SQL Server stand-in (stubs/SqlServer, built by tests/run.sh) once per test run on a
    /// free loopback port, and stops it when the run ends. Each test takes a fresh database file;
    /// the stand-in creates it from 001_Ekonomi/Database/Ekonomi.sql on the first connection.
    /// </summary>
    public static class SqlServerStandIn
    {
        static readonly Lazy<int> port = new Lazy<int>(Start);
        static Process server;

        /// <summary>The DataSource setting that reaches the stand-in: "127.0.0.1,port".</summary>
        public static string DataSource => "127.0.0.1," + port.Value;

        /// <summary>A database file path that does not exist yet, in a temporary folder.</summary>
        public static string NewDatabaseFile()
        {
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, Guid.NewGuid().ToString("N") + ".mdf");
        }

        static readonly string folder = Path.Combine(Path.GetTempPath(), "ekonomi-tests-" + Guid.NewGuid().ToString("N"));

        /// <summary>The connection string that the program builds for these settings (SQL authentication).</summary>
        public static string ConnectionString(string databaseFile) =>
            "Data Source=" + DataSource + ";AttachDbFilename=" + databaseFile + ";Integrated Security=False;Connect Timeout=30;User Instance=False;User ID=test;Password=test";

        static int Start()
        {
            int free = Start("", out server);
            AppDomain.CurrentDomain.ProcessExit += (s, e) => Stop();
            AppDomain.CurrentDomain.DomainUnload += (s, e) => Stop();
            return free;
        }

        /// <summary>
        /// Starts a stand-in of its own on a free port, whose login with no AttachDbFilename opens
        /// defaultDatabase (empty: none), and returns its port; the caller ends the process.
        /// </summary>
        public static int Start(string defaultDatabase, out Process process)
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "stubs", "SqlServer"))) dir = dir.Parent;
            if (dir == null) throw new InvalidOperationException("stubs/SqlServer not found above " + AppDomain.CurrentDomain.BaseDirectory);
            string dll = Path.Combine(dir.FullName, "stubs", "SqlServer", "bin", "Debug", "net10.0", "SqlServer.dll");
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int free = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            process = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" " + free + " \"" + defaultDatabase + "\"") { UseShellExecute = false });
            for (var until = DateTime.Now.AddSeconds(20); ; Thread.Sleep(100))
            {
                try { using (var c = new TcpClient()) c.Connect(IPAddress.Loopback, free); return free; }
                catch (SocketException) when (DateTime.Now < until && !process.HasExited) { }
            }
        }

        static void Stop()
        {
            try { if (server != null && !server.HasExited) server.Kill(); } catch (InvalidOperationException) { }
            try { if (server != null && Directory.Exists(folder)) { server.WaitForExit(5000); Directory.Delete(folder, true); } } catch (IOException) { }
        }
    }
}
