/*
 * Binds the sensor listener API. A listener is created from a sensor handle and configured with an
 * event callback and interval, an accuracy callback, batch latency and integer attributes. It is
 * then started and stopped, and finally destroyed. Each of the two delegate types passes back the
 * data pointer given when it was set.
 */
using Tizen.TV.System.Sensor;
using System;
using System.Runtime.InteropServices;

internal static partial class Interop
{
    internal static partial class SensorListener
    {
        /// <summary>
        /// eventData is a raw pointer, which IntPtrToSensorEventStruct can copy into a
        /// SensorEventStruct.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void SensorEventCallback(IntPtr sensorHandle, IntPtr eventData, IntPtr data);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void SensorAccuracyCallback(IntPtr sensorHandle, ulong timestamp, SensorDataAccuracy accuracy, IntPtr data);

        [DllImport(Libraries.Sensor, EntryPoint = "sensor_create_listener")]
        internal static extern int CreateListener(IntPtr sensorHandle, out IntPtr listenerHandle);

        [DllImport(Libraries.Sensor, EntryPoint = "sensor_destroy_listener")]
        internal static extern int DestroyListener(IntPtr listenerHandle);

        [DllImport(Libraries.Sensor, EntryPoint = "sensor_listener_start")]
        internal static extern int StartListener(IntPtr listenerHandle);

        [DllImport(Libraries.Sensor, EntryPoint = "sensor_listener_stop")]
        internal static extern int StopListener(IntPtr listenerHandle);

        /// <summary>
        /// The delegate becomes a native pointer that is valid only while the delegate is
        /// reachable, so the caller must keep it referenced until UnsetEventCallback.
        /// </summary>
        [DllImport(Libraries.Sensor, EntryPoint = "sensor_listener_set_event_cb")]
        internal static extern int SetEventCallback(IntPtr listenerHandle, uint intervalMs, SensorEventCallback callback, IntPtr data);

        [DllImport(Libraries.Sensor, EntryPoint = "sensor_listener_unset_event_cb")]
        internal static extern int UnsetEventCallback(IntPtr listernerHandle);

        /// <summary>
        /// The same lifetime rule applies to the accuracy delegate, until UnsetAccuracyCallback.
        /// </summary>
        [DllImport(Libraries.Sensor, EntryPoint = "sensor_listener_set_accuracy_cb")]
        internal static extern int SetAccuracyCallback(IntPtr listenerHandle, SensorAccuracyCallback callback, IntPtr data);

        [DllImport(Libraries.Sensor, EntryPoint = "sensor_listener_unset_accuracy_cb")]
        internal static extern int UnsetAccuracyCallback(IntPtr listernerHandle);

        [DllImport(Libraries.Sensor, EntryPoint = "sensor_listener_set_interval")]
        internal static extern int SetInterval(IntPtr listenerHandle, uint intervalMs);

        [DllImport(Libraries.Sensor, EntryPoint = "sensor_listener_set_max_batch_latency")]
        internal static extern int SetMaxBatchLatency(IntPtr listenerHandle, uint maxBatchLatency);

        [DllImport(Libraries.Sensor, EntryPoint = "sensor_listener_set_attribute_int")]
        internal static extern int SetAttribute(IntPtr listenerHandle, SensorAttribute sensorAttribute, int option);

        [DllImport(Libraries.Sensor, EntryPoint = "sensor_listener_get_attribute_int")]
        internal static extern int GetAttribute(IntPtr listenerHandle, SensorAttribute sensorAttribute, out int status);
    }
}
