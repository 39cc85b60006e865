/*
 * Tests CurlManager's helpers with settings passed through the native environment by libc setenv
 * and unsetenv, each removed in a finally block so later tests see none. One test starts an
 * HttpListener on a free loopback port, points VDCURL_SERVER at it and sends a real GET to the URI
 * GetUri built, to check its path and query. Another reads the InfoLink firmcode header pair, and
 * a third expects an exception when no account is signed in.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using Tizen.TV.Network.Curl;
using Xunit;

namespace Tests.P014
{
    // The libVDCurl stand-in reads its settings (VDCURL_*) from the native environment; privilege
    // checks share the Cynara stand-in's grants, so these run in that collection.
    [Collection("Cynara grants")]
    public class CurlManagerTests
    {
        [DllImport("libc")]
        private static extern int setenv(string name, string value, int overwrite);

        [DllImport("libc")]
        private static extern int unsetenv(string name);

        [Fact]
        public async Task GetUriAddressesTheConfiguredServerWithResourceAndQuery()
        {
            // Binding to port 0 lets the OS pick a free port; the probe is stopped so the
            // HttpListener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string prefix = "http://127.0.0.1:" + port;
            using (var server = new HttpListener())
            {
                server.Prefixes.Add(prefix + "/");
                server.Start();
                setenv("VDCURL_SERVER", prefix, 1);
                try
                {
                    // Resource and query are given separately; the built URI must join them after
                    // the configured server.
                    CurlManager.GetUri("/openapi/v2/content", "?country=DE&lang=de", out StringBuilder uri);

                    // The accept is started before the request is sent, and the send is awaited
                    // only after the server answers, since the request can't finish before then.
                    Task<HttpListenerContext> accept = server.GetContextAsync();
                    using (var client = new HttpClient())
                    {
                        Task<HttpResponseMessage> send = client.GetAsync(uri.ToString());
                        HttpListenerContext context = await accept;
                        Assert.Equal("/openapi/v2/content", context.Request.Url.AbsolutePath);
                        Assert.Equal("DE", context.Request.QueryString["country"]);
                        Assert.Equal("de", context.Request.QueryString["lang"]);
                        // 204 lets the client's pending request finish with no body.
                        context.Response.StatusCode = 204;
                        context.Response.Close();
                        Assert.Equal(HttpStatusCode.NoContent, (await send).StatusCode);
                    }
                }
                finally
                {
                    unsetenv("VDCURL_SERVER");
                }
            }
        }

        [Fact]
        public void InfoLinkFirmcodeComesBackAsHeaderNameAndValue()
        {
            setenv("VDCURL_INFOLINK_FIRMCODE", "T-INFOLINK2024-1000", 1);
            try
            {
                CurlManager.GetInfoLinkFirmcodeout(out StringBuilder key, out StringBuilder value);
                Assert.Equal("X-APP-INFOLINK-firmcode", key.ToString());
                Assert.Equal("T-INFOLINK2024-1000", value.ToString());
            }
            finally
            {
                unsetenv("VDCURL_INFOLINK_FIRMCODE");
            }
        }

        [Fact]
        public void ATokenOfNoSignedInAccountIsReportedAsAnException()
        {
            // Both out values are discarded; only the exception type and its message are checked.
            var e = Assert.Throws<InvalidOperationException>(() => CurlManager.GetATokenValue(out StringBuilder _, out StringBuilder _));
            Assert.Equal("None error occurred", e.Message);
        }
    }
}
