/*
 * Holds shared constants in two groups, cloud settings and common settings. The time values are in
 * milliseconds and serve as HttpClient timeouts and elapsed-time limits in the downloader and the
 * cloud request code.
 */
namespace Tizen.TV.Service.Ambient.Util
{
	internal static class DEFINE
	{
		public static class SCLOUD
		{
			public static readonly string DEVICE_ID = "YOUR_DEVICE_ID";
			public static readonly string DOMAIN_URL = "https://api.cloud.example/";
			public static readonly string DOMAIN_URL_CHINA = "https://api.cloudcn.example/";
		}

		public static class COMMON
		{
			public static readonly string AMBIENT_CLIENT_ID = "YOUR_APP_ID";
			public static readonly string LOG_TAG = "AmbientUtil";

			/// <summary>
			/// The base unit is milliseconds, so MINUTES is 60000, TIMEOUT is 60000 and
			/// TIMEOUT_DOWNLOAD is 1800000.
			/// </summary>
			public static readonly int SECONDS = 1000;
			public static readonly int MINUTES = 60 * SECONDS;
			public static readonly int TIMEOUT = 1 * MINUTES;
			public static readonly int TIMEOUT_DOWNLOAD = 30 * MINUTES;
			public static readonly int RETRY_MAX = 3;

			public static readonly string REGENERATE_TOKEN = "REGENERATE_TOKEN";
			public static readonly string VCONF_KEY_SAT = "db/ambient/cl_server/sat_info";
		}
	}
}
