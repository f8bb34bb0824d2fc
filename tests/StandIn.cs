/*
 * Helpers that launch a built executable under mono from the test output folder, find a free
 * loopback port, wait for a server's first output line, and stop processes afterward. Tests run
 * one at a time because of the assembly attribute.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts a program of the build output under mono, the way the README starts it.
    /// </summary>
    public static class StandIn
    {
        public static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;

        public static int FreePort()
        {
            // Port 0 lets the operating system choose a free port, which is read back and released
            // for the caller to use.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public static Process Start(string exe, params string[] args)
        {
            // Each argument, including the full executable path, is wrapped in double quotes and
            // joined with spaces, so a path containing spaces stays one argument.
            ProcessStartInfo info = new ProcessStartInfo("mono", string.Join(" ", new[] { Path.Combine(Folder, exe) }.Concat(args).Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = Folder
            };
            return Process.Start(info);
        }

        /// <summary>Starts a server and waits for the line it prints once it listens.</summary>
        public static Process StartServer(string exe, params string[] args)
        {
            Process server = Start(exe, args);
            // Blocks until the server writes its first line; null means output ended first, which
            // fails the test.
            Assert.NotNull(server.StandardOutput.ReadLine());
            return server;
        }

        public static void Stop(Process process)
        {
            // Kill runs only while the process is alive; Dispose runs either way.
            if (!process.HasExited) process.Kill();
            process.Dispose();
        }
    }
}
