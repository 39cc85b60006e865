/*
 * Defines the Newtonsoft.Json shapes for server replies. Each reply wraps an 'rsp' object that
 * holds a 'stat' string, a payload list and an 'err' object with a code and a message. The payload
 * is either app records or plain version strings.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace AppInfoViewer
{
    internal class AppData
    {
        [JsonProperty("packageId")]
        public string PackageId { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }

        [JsonProperty("targetGroupTag")]
        public string TargetGroupTag { get; set; }

        /// <summary>
        /// The JSON key is bound by the attribute, so the lowercase C# name has no effect on
        /// deserialization.
        /// </summary>
        [JsonProperty("bgUpdateMode")]
        public string bgUpdateMode { get; set; }
    }

    internal class ErrorData {
        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("msg")]
        public string Message { get; set; }
    }

    internal class AppDataList {
        [JsonProperty("stat")]
        public string Status { get; set; }

        [JsonProperty("apps")]
        public List<AppData> AppList {get; set;}

        [JsonProperty("err")]
        public ErrorData ErrorData {get; set;}
    }

    /// <summary>
    /// This is the outer envelope: if the JSON root has no 'rsp' key, Response stays null after
    /// deserialization.
    /// </summary>
    internal class AppDataResponse
    {
        [JsonProperty("rsp")]
        public AppDataList Response {get; set;}
    }

    internal class AppVersionsList {
        [JsonProperty("stat")]
        public string Status { get; set; }

        /// <summary>
        /// These versions are bare strings, unlike the full AppData records in the app list.
        /// </summary>
        [JsonProperty("versions")]
        public List<string> AppVersions {get; set;}

        [JsonProperty("err")]
        public ErrorData ErrorData {get; set;}
    }

    internal class AppVersionsResponse
    {
        [JsonProperty("rsp")]
        public AppVersionsList Response {get; set;}
    }
}
