/*
 * Tests the two gateway clients against a local HTTP server. GatewayFixture serves the
 * stubs/gateway folder with python3's http.server on a free loopback port and waits until the port
 * takes connections. xUnit builds the fixture once for the class, hands it to the test constructor
 * and disposes it after the class's tests. Each client is aimed at the server through an in-memory
 * GatewayURL setting.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Communicator.Infrastructure.Clients;
using Microsoft.Extensions.Configuration;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>The gateway stand-in: stubs/gateway served by python3's http.server on a free loopback port.</summary>
    public sealed class GatewayFixture : IDisposable
    {
        private readonly Process server;

        public GatewayFixture()
        {
            // Port 0 lets the OS choose a free port; the listener is stopped again so that python
            // can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // python3 is looked up on the PATH; if it cannot be started, the fixture fails and so
            // does every test in the class.
            server = Process.Start(new ProcessStartInfo("python3", $"-m http.server --bind 127.0.0.1 {port} --directory \"{GatewayFolder()}\"") { UseShellExecute = false });
            Url = "http://127.0.0.1:" + port;
            // Makes up to 100 connect attempts, 100 ms apart, about 10 seconds in all; after the
            // last failure the constructor returns anyway.
            for (var tries = 0; tries < 100; tries++)
            {
                try { new TcpClient("127.0.0.1", port).Close(); return; }
                catch (SocketException) { Thread.Sleep(100); }
            }
        }

        public string Url { get; }

        /// <summary>
        /// CallerFilePath supplies this source file's path, so the folder is found from the source
        /// tree whatever the working directory is.
        /// </summary>
        private static string GatewayFolder([CallerFilePath] string file = null) => Path.Combine(Path.GetDirectoryName(file), "..", "stubs", "gateway");

        public void Dispose() => server.Kill();
    }

    public class GatewayClientTests : IClassFixture<GatewayFixture>
    {
        private readonly HttpClient client = new HttpClient();
        private readonly IConfiguration configuration;

        public GatewayClientTests(GatewayFixture gateway)
        {
            configuration = Configuration(gateway.Url);
        }

        private static IConfiguration Configuration(string gatewayUrl) =>
            new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string> { ["GatewayURL"] = gatewayUrl }).Build();

        [Fact]
        public async Task HubSpotClientGivesTheContactsLinkAndNullForAnUnknownNumber()
        {
            var hubSpot = new HubSpotClient(client, configuration);

            Assert.Equal("https://app.hubspot.com/contacts/100/contact/5001", await hubSpot.GetContactURL(100, "0301234567"));
            Assert.Null(await hubSpot.GetContactURL(100, "0309999999"));
        }

        [Fact]
        public async Task ResellerMobileClientReadsTheMobiles()
        {
            var response = await new ResellerMobileClient(client, configuration).GetResellerMobiles(7, 100);

            Assert.Null(response.Error);
            Assert.Equal(new[] { "Anna Berger +491701234567", "Tom Kraus +491707654321" }, response.Data.Select(m => m.Name + " " + m.Number));
        }

        [Fact]
        public async Task ResellerMobileClientGivesCodeMinusOneForAnErrorBodyOrWhenNothingListens()
        {
            // Company 999 is expected to get an error body, and port 1 to have no listener. Both
            // must give code -1, a message and null Data.
            var notFound = await new ResellerMobileClient(client, configuration).GetResellerMobiles(7, 999);
            var unreachable = await new ResellerMobileClient(client, Configuration("http://127.0.0.1:1")).GetResellerMobiles(7, 100);

            foreach (var response in new[] { notFound, unreachable })
            {
                Assert.Equal(-1, response.Error.Code);
                Assert.False(string.IsNullOrEmpty(response.Error.Message));
                Assert.Null(response.Data);
            }
        }
    }
}
