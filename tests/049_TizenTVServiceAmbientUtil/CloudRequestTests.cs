/*
 * Sends CLHttpRequest calls to an HttpListener on a free loopback port, whose address is set
 * through environment variables the native HTTP layer reads. Without tokens, the request fails
 * after its retries without ever reaching the server. With tokens, the server sees the path and
 * token header and answers in the CLCrypto format, and the decrypted answer parses as JSON.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Tizen.TV.Service.Ambient.Util;
using Xunit;

namespace Tests.P049
{
    /// <summary>
    /// CL requests go to the curl stand-in's server (VDCURL_SERVER, here a server on this machine); they carry the
    /// tokens the TV holds (settings of the curl stand-in; none unless a test sets them). Answers come in the data format CLCrypto reads.
    /// </summary>
    public class CloudRequestTests
    {

        [Fact]
        public async Task Request_WithNoTokens_FailsAfterItsRetries_ServerIsNotAsked()
        {
            // A free port is found by binding port 0 and releasing it at once, so the HttpListener
            // can take it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using (var server = new HttpListener())
            {
                server.Prefixes.Add($"http://127.0.0.1:{port}/");
                server.Start();
                // Stays pending until the first request arrives, so still being pending at the end
                // proves the server was never asked.
                Task<HttpListenerContext> asked = server.GetContextAsync();
                Environment.SetEnvironmentVariable("VDCURL_SERVER", $"http://127.0.0.1:{port}");
                try
                {
                    // Without tokens, the request fails with a plain Exception carrying this
                    // message once its retries are used up.
                    var error = await Assert.ThrowsAsync<Exception>(() => new CLHttpRequest("/ambient/v1/items").GetResponseAsync());

                    Assert.Equal("retry count exceeded", error.Message);
                    Assert.False(asked.IsCompleted);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("VDCURL_SERVER", null);
                }
            }
        }

        [Fact]
        public async Task Request_WithTheTokens_ReachesTheServer_AnswerIsDecryptedAndParsed()
        {
            const string secret = "0123456789abcdef0123456789abcdef";
            // The answer is a random 16-byte block followed by the AES-CBC encryption of the body,
            // base64 encoded. Before encryption, byte i of the body is XOR-ed with rand[i % 16];
            // for this 25-byte body, byte 20 uses rand[4].
            byte[] rand = RandomNumberGenerator.GetBytes(16);
            byte[] body = Encoding.UTF8.GetBytes("{\"items\":[{\"id\":\"art1\"}]}");
            for (int i = 0; i < body.Length; i++)
            {
                body[i] ^= rand[i % 16];
            }
            string answer;
            using (Aes aes = Aes.Create())
            {
                aes.Key = Encoding.UTF8.GetBytes(secret);
                // The AES key is the secret's UTF-8 bytes and the IV is the key's first 16 bytes;
                // EncryptCbc pads with PKCS7 by default.
                answer = Convert.ToBase64String(rand.Concat(aes.EncryptCbc(body, aes.Key.Take(16).ToArray())).ToArray());
            }
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // The server address plus the tokens that let the request go out.
            string[] settings = { "VDCURL_SERVER", "VDCURL_ATOKEN", "VDCURL_USER_TOKEN", "VDCURL_DUID", "VDCURL_SMART_TV_CLIENT" };
            using (var server = new HttpListener())
            {
                server.Prefixes.Add($"http://127.0.0.1:{port}/");
                server.Start();
                Task<HttpListenerContext> asked = server.GetContextAsync();
                string[] values = { $"http://127.0.0.1:{port}", "a-token", "Bearer user-token", "duid", "client" };
                for (int i = 0; i < settings.Length; i++)
                {
                    // The curl stand-in is native: it reads the settings from the process's own environment.
                    FreshLoad.setenv(settings[i], values[i], 1);
                }
                try
                {
                    Task<string> response = new CLHttpRequest("/ambient/v1/items").GetResponseAsync();
                    // WhenAny returning asked shows that the request reached the server before the
                    // response task finished.
                    Assert.Same(asked, await Task.WhenAny(asked, response));
                    HttpListenerContext context = await asked;
                    Assert.Equal("/ambient/v1/items", context.Request.Url.AbsolutePath);
                    Assert.Equal("a-token", context.Request.Headers["X-APP-ATOKEN"]);
                    byte[] bytes = Encoding.UTF8.GetBytes(answer);
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    // Closing the response ends the body, so the pending request can complete.
                    context.Response.Close();

                    // Decrypt with the same secret undoes both layers, giving the JSON whose first
                    // item id is art1.
                    Assert.Equal("art1", JObject.Parse(CLCrypto.Decrypt(await response, secret))["items"][0]["id"].ToString());
                }
                finally
                {
                    // The settings are removed in finally, so later tests run without tokens
                    // again.
                    Array.ForEach(settings, setting => FreshLoad.unsetenv(setting));
                }
            }
        }
    }
}
