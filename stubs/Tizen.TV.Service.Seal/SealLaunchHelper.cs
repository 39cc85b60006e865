// Stand-in for the TV Seal library's launch helper (Tizen.TV.Service.Seal.SealLaunchHelper): with no
// Seal server to carry the request, the callback gets a failure result.
using System;
using LitJson;

namespace Tizen.TV.Service.Seal
{
    public static class SealLaunchHelper
    {
        public static void LaunchApp(string launchType, string appId, string appName, string contentId, string amazonType, string payload, JsonData detail, Action<JsonData> callback)
        {
            JsonData result = new JsonData();
            result["result"] = "fail";
            result["reason"] = WebsocketConnection.IsConnected ? "" : "not connected";
            result["appId"] = appId ?? "";
            callback?.Invoke(result);
        }
    }
}
