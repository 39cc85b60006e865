/*
 * Defines the buffer capacities used when reading device, provider and codeset names from the
 * native detector.
 */
namespace Tizen.TV.App.Hotplug.Common
{
    internal class DeviceDetectorAPIEx
    {
        public const int DEVICE_DETECTOR_MAX_NAME_LEN = 101;
        public const int DEVICE_DETECTOR_MAX_CODESET_LEN = 11;
    }
}
