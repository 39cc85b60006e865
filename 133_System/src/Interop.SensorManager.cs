/*
 * Binds sensor discovery and adds helpers that copy native sensor data into managed form: a
 * pointer array for sensor lists and a fixed event record.
 */
using Tizen.TV.System.Sensor;
using System;
using System.Runtime.InteropServices;

internal static partial class Interop
{
    internal static partial class SensorManager
    {
        [DllImport(Libraries.Sensor, EntryPoint = "sensor_is_supported")]
        internal static extern int SensorIsSupported(SensorType type, out bool supported);

        [DllImport(Libraries.Sensor, EntryPoint = "sensor_get_default_sensor")]
        internal static extern int GetDefaultSensor(SensorType type, out IntPtr sensor);

        [DllImport(Libraries.Sensor, EntryPoint = "sensor_get_sensor_list")]
        internal static extern int GetSensorList(SensorType type, out IntPtr list, out int sensor_count);
    }

    /// <summary>
    /// Laid out in declaration order to mirror the native event: accuracy, timestamp, value count,
    /// then 16 floats.
    /// </summary>
    internal struct SensorEventStruct
    {
        internal SensorDataAccuracy accuracy;
        internal ulong timestamp;
        internal int value_count;
        /// <summary>
        /// All 16 floats are copied inline every time, and value_count tells how many are in use.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        internal float[] values;
    }

    internal static IntPtr[] IntPtrToIntPtrArray(IntPtr unmanagedArray, int size)
    {
        IntPtr[] result = new IntPtr[size];
        // Copies exactly size pointers, so size must not exceed the native array, for example the
        // sensor_count from GetSensorList.
        Marshal.Copy(unmanagedArray, result, 0, size);
        return result;
    }

    internal static SensorEventStruct IntPtrToSensorEventStruct(IntPtr unmanagedVariable)
    {
        SensorEventStruct result = Marshal.PtrToStructure<SensorEventStruct>(unmanagedVariable);
        return result;
    }
}
