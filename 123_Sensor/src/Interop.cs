using System;
using System.Runtime.InteropServices;
using Tizen.TV.Service.IoT.Sensor;

internal static class Interop
{
	/// <summary>
	/// Each import uses Cdecl and default bool marshaling. A bool maps to a 4-byte integer by
	/// default, so the native signatures must return and take an int-sized value.
	/// </summary>
	internal static class SensorApi
	{
		/// <summary>
		/// The absolute path binds every import in this class to this one device library. Loading
		/// fails on systems that do not have this file.
		/// </summary>
		private const string soFileName = "/usr/lib/libcapi-tvsensor-tv.so";

		#region Get/Set Values of Sensors

		/// <summary>
		/// Input value is within range 0 to 2 named LightSensor, SoundSensor & CameraSensor. Returns whether the sensor is active.
		/// </summary>
		[DllImport(soFileName, EntryPoint = "tv_sensor_get_active_value", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool GetActiveValue(IoTSensor.SensorType sensorType);

		/// <summary>
		/// Input value is within range 0 to 2 named LightSensor, SoundSensor & CameraSensor. Returns true on success, false on failure.
		/// </summary>
		[DllImport(soFileName, EntryPoint = "tv_sensor_set_active_value", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool SetActiveValue(IoTSensor.SensorType sensorType, bool bOn);

		#endregion

		#region Register/Unregister callback to detect mode of light-/sean-/cam-sensor

		/// <summary>
		/// Registers the callback that gets called whenever the light-/sean-/cam-sensor changes the mode in motion or stopped.
		/// </summary>
		[DllImport(soFileName, EntryPoint = "tv_sensor_register_activation_callback", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool RegisterActivationCallback(IntPtr cb, IntPtr userData);

		/// <summary>
		/// Unregisters the callback registered with tv_sensor_register_activation_callback.
		/// </summary>
		[DllImport(soFileName, EntryPoint = "tv_sensor_unregister_activation_callback", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool UnregisterActivationCallback(IntPtr cb);

		#endregion
	}
}
