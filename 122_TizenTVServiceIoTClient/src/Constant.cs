/*
 * Static strings shared by the client, including the tag passed to Log calls.
 */
namespace Tizen.TV.Service.IoT.Client
{
    class Constant
    {
        public Constant()
        {
        }
        public static string tag = "IOT_SESCLIENT";
        public static string ignoreDeviceType = "oic.wk.d";
    }
}
