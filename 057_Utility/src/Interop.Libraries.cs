internal static partial class Interop
{
    internal static partial class Libraries
    {
        /// <summary>
        /// Resolved by file name on first call.
        /// </summary>
        public const string Icuuc = "libicuuc.so";
        /// <summary>
        /// Serves every TimeUtil import and the timer GetDate import.
        /// </summary>
        public const string TimeUtil = "libdotnet-native-bridge.so";
        public const string TVTimer = "libcapi-system-tvtimer.so";
    }
}
