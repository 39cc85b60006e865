/*
 * Holds one shared read-only string: the key name for hot-plug auto detection.
 */
namespace Tizen.TV.App.Hotplug.Common
{
    public static class Config
    {
        public static readonly string MBR_UG_HOT_PLUG_AUTO_DETECTION = "mbr-hot-plug-auto-detection";
    }
}
