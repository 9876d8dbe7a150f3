// Test side of the loyalty service stand-in (stubs/ManzanaServer): starts it on a free port,
// trusts only the certificate it made, and points the plug-in's settings at it.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Resto.Front.Api.ManzanaPlugin.Tests
{
    /// <summary>
    /// xUnit builds one LoyaltyServer for every test class marked [Collection("loyalty")], hands it
    /// to their constructors and disposes it after the last of them. Classes in one collection do
    /// not run in parallel, and the process-wide settings and certificate callback set below depend
    /// on that.
    /// </summary>
    [CollectionDefinition("loyalty")]
    public class LoyaltyCollection : ICollectionFixture<LoyaltyServer> { }

    public sealed class LoyaltyServer : IDisposable
    {
        // Values of stubs/ManzanaServer/data.json.
        public const string Login = "manzana";
        public const string Password = "manzana";
        public const string ManagerSession = "6f1c2a9e-3b7d-4c55-9a10-2e8f4d6b7c01";
        public const string AnonymousCard = "0000000000000";                          // balance 0, discount 0
        public const string GuestCard = "1000000000001";                              // balance 500, discount 10%, charge 5%
        public const string GuestPhone = "+79000000001";
        public const string GuestContactId = "8d2f1b3a-5c6e-4f70-9a81-b2c3d4e5f601";  // two personal offers
        public const string EmptyCard = "1000000000002";                              // balance 0, discount 5%, charge 3%
        public const string EmptyPhone = "+79000000002";
        public const string EmptyContactId = "3e4a5b6c-7d8e-4f90-a1b2-c3d4e5f6a702";  // no offers
        public const string Coupon10 = "COUPON10";
        public const string Coupon5 = "COUPON5";

        private readonly Process process;

        public int Port { get; }
        public string BaseUrl => $"https://127.0.0.1:{Port}";
        /// <summary>
        /// This is the upper-case hex SHA-1 of the server's certificate, as the server printed it.
        /// The certificate callback compares it by ordinal string equality with GetCertHashString,
        /// which also gives upper-case hex.
        /// </summary>
        public string Thumbprint { get; }

        public LoyaltyServer()
        {
            var dll = FindServer();
            Port = FreePort();
            var output = new StringBuilder();
            string thumbprint = null;
            var listening = new ManualResetEventSlim();
            // Runs the server dll with the dotnet named by DOTNET_HOST_PATH when that is set, else
            // the dotnet found on PATH, and passes the chosen port and the data.json that sits
            // beside the dll. Both output streams are redirected so the handler below can read
            // them.
            process = new Process
            {
                StartInfo = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet",
                    $"\"{dll}\" --port {Port} --data \"{Path.Combine(Path.GetDirectoryName(dll), "data.json")}\"")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    CreateNoWindow = true,
                },
            };
            DataReceivedEventHandler read = (s, e) =>
            {
                if (e.Data == null) return;
                lock (output) output.AppendLine(e.Data);
                var m = Regex.Match(e.Data, @"^listening https://127\.0\.0\.1:\d+ sha1=([0-9A-F]+)$");
                if (m.Success)
                {
                    thumbprint = m.Groups[1].Value;
                    listening.Set();
                }
            };
            process.OutputDataReceived += read;
            process.ErrorDataReceived += read;
            process.Start();
            // Reading can begin only after Start. Without these two calls no line events are
            // raised, so the wait below would always time out.
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();

            // Polls in 200 ms steps and stops at the first of three events: the listening line
            // arrived, the process exited (a crash at start fails at once instead of after 30 s),
            // or 30 s passed.
            var deadline = DateTime.UtcNow.AddSeconds(30);
            while (!listening.Wait(200) && !process.HasExited && DateTime.UtcNow < deadline) { }
            if (!listening.IsSet)
            {
                // Kills the process if it still runs, then throws with everything it printed. The
                // lock keeps a late line from being appended while the message is built.
                Dispose();
                lock (output) throw new InvalidOperationException($"Loyalty server {dll} did not start:\n{output}");
            }
            Thumbprint = thumbprint;

            // ServicePointManager is process-wide. Every later HTTPS call in the test process uses
            // TLS 1.2 and accepts a certificate that either validates normally or whose hash
            // equals the printed thumbprint, so the server's self-made certificate is accepted
            // without installing it.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            ServicePointManager.ServerCertificateValidationCallback = (s, cert, chain, errors) =>
                errors == SslPolicyErrors.None || (cert != null && cert.GetCertHashString() == Thumbprint);

            // Points every endpoint of the plug-in at this one server, each on its own path.
            // Setting values through the indexer changes only the in-memory values, because
            // nothing calls Save. default_card is the card with zero balance and zero discount.
            var settings = Properties.Settings.Default;
            settings["server"] = BaseUrl + "/POSProcessing.asmx";
            settings["login"] = Login;
            settings["password"] = Password;
            settings["lk_server"] = BaseUrl + "/EntityService.svc";
            settings["lk_login"] = Login;
            settings["lk_password"] = Password;
            settings["campaigns_url"] = BaseUrl + "/ManagerOfficeService/PersonalOffer/GetAllByContact";
            settings["manager_session"] = ManagerSession;
            settings["default_card"] = AnonymousCard;
        }

        /// <summary>Runs the action with the plug-in pointed at a port where no loyalty service listens.</summary>
        public static void WhileDown(Action action)
        {
            // Only the server setting moves, to port 1 on loopback, so POS processing calls fail
            // while the lk_server and campaigns_url endpoints still answer. The finally block
            // restores the old address even when the action throws, for example on a failed
            // Assert.
            var address = Properties.Settings.Default.server;
            Properties.Settings.Default["server"] = "https://127.0.0.1:1/POSProcessing.asmx";
            try
            {
                action();
            }
            finally
            {
                Properties.Settings.Default["server"] = address;
            }
        }

        public void Dispose()
        {
            try
            {
                // Kill can still throw InvalidOperationException if the process exits between the
                // HasExited check and the call, and the catch swallows that. The wait for exit is
                // capped at 5 s.
                if (!process.HasExited)
                {
                    process.Kill();
                    process.WaitForExit(5000);
                }
            }
            catch (InvalidOperationException) { }
            process.Dispose();
        }

        // stubs/ManzanaServer/bin/<Debug|Release>/net10.0/ManzanaServer.dll under the folder holding the .slnx.
        private static string FindServer()
        {
            // Searches upward first from the test assembly's folder and then from the app domain's
            // base folder, skipping a start that is empty. The first folder holding any .slnx ends
            // the search from that start. Debug is tried before Release, so a Debug build wins
            // when both exist. If neither is built, it throws at once without looking further up
            // or trying the second start.
            var starts = new[] { Path.GetDirectoryName(typeof(LoyaltyServer).Assembly.Location), AppDomain.CurrentDomain.BaseDirectory };
            foreach (var start in starts.Where(s => !string.IsNullOrEmpty(s)))
            {
                for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    if (!dir.EnumerateFiles("*.slnx").Any()) continue;
                    foreach (var configuration in new[] { "Debug", "Release" })
                    {
                        var dll = Path.Combine(dir.FullName, "stubs", "ManzanaServer", "bin", configuration, "net10.0", "ManzanaServer.dll");
                        if (File.Exists(dll)) return dll;
                    }
                    throw new FileNotFoundException($"ManzanaServer.dll is not built under {dir.FullName}/stubs/ManzanaServer/bin: run dotnet build");
                }
            }
            throw new DirectoryNotFoundException("No folder holding the .slnx above the test assembly");
        }

        private static int FreePort()
        {
            // Port 0 asks the OS for any free loopback port. The listener is stopped before
            // returning so that the server process can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try { return ((IPEndPoint)listener.LocalEndpoint).Port; }
            finally { listener.Stop(); }
        }
    }
}
