namespace Tizen.TV.System.Sensor
{
    /// <summary>
    /// Shared values of the sensor module.
    /// </summary>
    internal static class Globals
    {
        /// <summary>
        /// Tag used for log output.
        /// </summary>
        internal const string LogTag = "SensorTV";
    }
}
