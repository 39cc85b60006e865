using System;
using System.Runtime.InteropServices;

namespace Tizen.TV.Service.IoT.Sensor
{
    // Callback for tv_sensor_register_activation_callback
    // Gets called whenever the light-/sean-/cam-sensor changes the mode in motion or stopped
    public delegate void Callback(IntPtr userData);

    public class IoTSensor
    {
        /// <summary>
        /// Enumeration for SensorType
        /// </summary>
        public enum SensorType
        {
            /// <summary>
            /// The values are passed to the native library as integers 0 to 2, so they must keep
            /// this order and numbering. Inserting a member would shift SoundSensor and
            /// CameraSensor onto other sensors.
            /// </summary>
            LightSensor = 0,
            SoundSensor,
            CameraSensor
        }

        /// <summary>
        /// This is the log tag for every call in this class. Changing it changes how these entries
        /// are found in the platform log.
        /// </summary>
        private const string Tag = "lib_iot_sensor_cs";

        /// <summary>
        /// Gets the sensor status(OFF/ON).
        /// <param name="sensorType">sensorType specifies SensorType.</param>
        /// <returns>Returns Sensor value for success, error for failure </returns>
        /// </summary>
        public static bool GetSensorActiveValue(SensorType sensorType)
        {
            // The native result is only logged and returned. A failure and an inactive sensor both
            // come back as false.
            bool ret = Interop.SensorApi.GetActiveValue(sensorType);
            Log.Info(Tag, "GetSensorActiveValue : " + ret);
            return ret;
        }

        /// <summary>
        /// Set the sensor status(OFF/ON).
        /// <param name="sensorType">sensorType specifies SensorType.</param>
        /// <param name="bOn">bOn specifies switch on or off SensorStatus.</param>
        /// <returns>Returns true for success, false for failure.</returns>
        /// </summary>
        public static bool SetSensorActiveValue(SensorType sensorType, bool bOn)
        {
            bool ret = Interop.SensorApi.SetActiveValue(sensorType, bOn);
            Log.Info(Tag, "SetSensorActiveValue : " + ret);
            return ret;
        }

        /// <summary>
        /// While sensor is activated, this callback will be called.
        /// <param name="cb">cb specifies Callback function for Sensor Activation.</param>
        /// <param name="userData">userData specifies user changable context as IntPtr.</param>
        /// <returns>Returns true for success, false for failure.</returns>
        /// </summary>
        public static bool RegisterSensorActivationCallback(Callback cb, IntPtr userData)
        {
            // The function pointer does not keep the delegate alive. The caller must hold a
            // reference to cb for as long as it stays registered, or the native side may call into
            // a collected delegate.
            IntPtr cbIntPtr = Marshal.GetFunctionPointerForDelegate(cb);
            bool ret = Interop.SensorApi.RegisterActivationCallback(cbIntPtr, userData);
            Log.Info(Tag, "RegisterSensorActivationCallback : " + ret);
            return ret;
        }

        /// <summary>
        /// Removes a callback registered for sensor activation.
        /// <param name="cb">cb specifies Callbackfunction of sensor activation.</param>
        /// <returns>Returns true for success, false for failure.</returns>
        /// </summary>
        public static bool UnregisterSensorActivationCallback(Callback cb)
        {
            // Pass the same delegate instance that was registered. The pointer is derived from
            // that instance, so a new delegate for the same method may not match what the native
            // side stored.
            IntPtr cbIntPtr = Marshal.GetFunctionPointerForDelegate(cb);
            bool ret = Interop.SensorApi.UnregisterActivationCallback(cbIntPtr);
            Log.Info(Tag, "UnregisterSensorActivationCallback : " + ret);
            return ret;
        }
    }
}
