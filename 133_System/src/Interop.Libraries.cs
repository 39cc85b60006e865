internal static partial class Interop
{
    internal static partial class Libraries
    {
        /// <summary>
        /// Every constant is an absolute path, so each import loads that exact file instead of
        /// searching library directories. Changing a path changes every import that names it.
        /// </summary>
        public const string libavoc = "/usr/lib/libavoc.so";
        public const string libavoc_ubd = "/usr/lib/libavoc-ubd.so";
        public const string Capture = "/usr/lib/libdisplay-capture-api.so.0.0";
        public const string SystemInfo = "/usr/lib/libcapi-system-info.so.0";
        public const string Feedback = "/usr/lib/libfeedback.so.0";
        public const string RuntimeInfo = "/usr/lib/libcapi-system-runtime-info.so.0";
        public const string SystemSettings = "/usr/lib/libcapi-system-system-settings.so.0";
        public const string UsbDevice = "/usr/lib/libcapi-system-usbdevice.so";
        /// <summary>
        /// UsbEvents and UsbHost are aliases, so imports under all three names load one library;
        /// InternalStorage also names UsbDevice.
        /// </summary>
        public const string UsbEvents = UsbDevice;
        public const string UsbHost = UsbDevice;
        public const string Vconf = "/usr/lib/libvconf.so.0";
        public const string Deviced = "/usr/lib/libdeviced.so.1";
        public const string CommonBridge = "/usr/lib/libdotnet-native-bridge.so";
        public const string SysEvent = "/usr/lib/libcapi-sys-event.so";
        public const string DisplayRotator = "/usr/lib/libcapi-system-display-rotator.so.0";
        public const string Sensor = "/usr/lib/libcapi-system-sensor.so.0";
        /// <summary>
        /// Used by Libc.Free, so memory released through it must come from this C library's
        /// allocator.
        /// </summary>
        public const string Libc = "/usr/lib/libc.so.6";
        public const string RscManager = "/usr/lib/libtv-resource-manager.so.1";
        public const string KeyLockControl = "/usr/lib/libkey-lock-control.so";
        public const string RscCenter = "/usr/lib/libresource-center-api.so.0";
    }
}
