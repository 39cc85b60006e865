using System;
using System.Threading;
using Tizen.TV.Service.IoT.Client;
using Xunit;

namespace Tests.P122
{
    // The IoT client rides on the one smart-home agent connection of the process.
    [Collection("Smart-home agent")]
    public class IoTClientTests
    {
        // The client connects in the background: its status answers once the agent has connected.
        private static ClientStatus WaitForStatus(IClient client)
        {
            for (int i = 0; ; i++)
            {
                try
                {
                    return client.GetClientStatus();
                }
                catch (ClientException) when (i < 100)
                {
                    Thread.Sleep(20);
                }
            }
        }

        [Fact]
        public void ClientConnectsSignedOutWithNoPlacesDevicesOrModes()
        {
            IClient client = ClientFactory.Create();
            try
            {
                Assert.Equal(ClientStatus.SSOSignOut, WaitForStatus(client));
                Assert.False(client.GetConnectionStatus());
                Assert.Empty(client.Places(OrderingOption.AsCloudSent));
                Assert.Empty(client.Devices(OrderingOption.AsCloudSent));
                Assert.Empty(client.Modes(OrderingOption.AsCloudSent));
                Assert.Throws<ClientException>(() => client.FindDevice("p122-device"));
                Assert.Throws<ClientException>(() => client.FindPlace("p122-place"));
            }
            finally
            {
                ClientFactory.Destroy(client);
            }
        }

        // The client's JSON text reads back as written: quotes, a backslash and a capitalised True inside strings.
        [Fact]
        public void JsonStringsReadBackAsWritten()
        {
            const string name = "True \"Blue\" C:\\TV";
            var json = new Tizen.TV.Service.IoT.Client.Json.JObject();
            json.Add("Name", name);
            json.Add("Names", new Tizen.TV.Service.IoT.Client.Json.JArray { name });
            var read = Tizen.TV.Service.IoT.Client.Json.JObject.Parse(json.ToString());
            Assert.Equal(name, read["Name"].Value);
            Assert.Equal(name, read["Names"][0].Value);
        }
    }
}
