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
    /// account's tokens, and no account is signed in on the stand-ins. Answers come in the data format CLCrypto reads.
    /// </summary>
    public class CloudRequestTests
    {
        [Fact]
        public async Task Request_WithNoAccountSignedIn_FailsAfterItsRetries_ServerIsNotAsked()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using (var server = new HttpListener())
            {
                server.Prefixes.Add($"http://127.0.0.1:{port}/");
                server.Start();
                Task<HttpListenerContext> asked = server.GetContextAsync();
                Environment.SetEnvironmentVariable("VDCURL_SERVER", $"http://127.0.0.1:{port}");
                try
                {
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
        public void Answer_IsDecryptedAndParsed()
        {
            const string secret = "0123456789abcdef0123456789abcdef";
            byte[] rand = RandomNumberGenerator.GetBytes(16);
            byte[] body = Encoding.UTF8.GetBytes("{\"items\":[{\"id\":\"art1\"}]}");
            for (int i = 0; i < body.Length; i++)
            {
                body[i] ^= rand[i % 16];
            }
            using (Aes aes = Aes.Create())
            {
                aes.Key = Encoding.UTF8.GetBytes(secret);
                string answer = Convert.ToBase64String(rand.Concat(aes.EncryptCbc(body, aes.Key.Take(16).ToArray())).ToArray());

                Assert.Equal("art1", JObject.Parse(CLCrypto.Decrypt(answer, secret))["items"][0]["id"].ToString());
            }
        }
    }
}
