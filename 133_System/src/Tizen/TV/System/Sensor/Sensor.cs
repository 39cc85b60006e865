/*
 * Base class that owns a native sensor handle and a listener handle. The constructor picks the
 * sensor at an index from the native list for the subtype's sensor type and creates a listener on
 * it. Start and Stop wrap the native start and stop calls around the subtype's own event hook, and
 * Dispose destroys the listener. Every native call returns an int code that SensorErrorFactory
 * turns into the exception thrown.
 */
using System;

namespace Tizen.TV.System.Sensor
{
    /// <summary>
    /// Base of the TV sensors: opens the default sensor of the derived type and a listener on it,
    /// and starts or stops the listening that the derived class sets up.
    /// </summary>
    public abstract class Sensor : IDisposable
    {
        private IntPtr _sensorHandle = IntPtr.Zero;
        private IntPtr _listenerHandle = IntPtr.Zero;
        private uint _interval = 0;
        private bool _isSensing = false;

        /// <summary>
        /// GetSensorType is called here, before the derived constructor body runs, so overrides
        /// must not depend on derived fields.
        /// </summary>
        internal Sensor(uint index)
        {
            int ret = Interop.SensorManager.GetSensorList(GetSensorType(), out IntPtr list, out int count);
            if (ret != (int)SensorError.None)
            {
                throw SensorErrorFactory.CheckAndThrowException(ret, "Unable to get sensor list");
            }
            // index is unsigned, so only the upper bound is checked: with count 2, indexes 0 and 1
            // pass and 2 throws. The native list is freed before throwing.
            if (index >= count)
            {
                Interop.Libc.Free(list);
                throw new ArgumentException("Invalid sensor index");
            }
            // The chosen handle is read out before the list's memory is freed.
            _sensorHandle = Interop.IntPtrToIntPtrArray(list, count)[index];
            Interop.Libc.Free(list);
            ret = Interop.SensorListener.CreateListener(_sensorHandle, out _listenerHandle);
            if (ret != (int)SensorError.None)
            {
                throw SensorErrorFactory.CheckAndThrowException(ret, "Unable to create sensor listener");
            }
        }

        internal abstract SensorType GetSensorType();

        internal abstract void EventListenStart();

        internal abstract void EventListenStop();

        /// <summary>
        /// Time of the latest sample.
        /// </summary>
        public TimeSpan TimeSpan { get; set; }

        /// <summary>
        /// Interval between samples in milliseconds.
        /// </summary>
        public uint Interval
        {
            get => _interval;
            set
            {
                // The value is stored first, so the getter reflects it even when no listener
                // exists and the native call is skipped.
                _interval = value;
                if (_listenerHandle != IntPtr.Zero)
                {
                    Interop.SensorListener.SetInterval(_listenerHandle, value);
                }
            }
        }

        /// <summary>
        /// Whether the sensor is listening.
        /// </summary>
        public bool IsSensing => _isSensing;

        internal IntPtr ListenerHandle => _listenerHandle;

        internal static bool CheckIfSupported(SensorType type)
        {
            int ret = Interop.SensorManager.SensorIsSupported(type, out bool supported);
            // A failed support query counts as unsupported.
            return ret == (int)SensorError.None && supported;
        }

        /// <summary>
        /// Starts listening: the derived class sets its event callback, then the listener starts.
        /// </summary>
        public void Start()
        {
            // The subtype hook runs before the listener starts. If the start fails, the hook stays
            // in place and IsSensing stays false.
            EventListenStart();
            int ret = Interop.SensorListener.StartListener(_listenerHandle);
            if (ret != (int)SensorError.None)
            {
                throw SensorErrorFactory.CheckAndThrowException(ret, "Unable to start sensor listener");
            }
            _isSensing = true;
        }

        /// <summary>
        /// Stops listening.
        /// </summary>
        public void Stop()
        {
            // Stop needs a prior successful Start and throws otherwise.
            if (!_isSensing)
            {
                throw new InvalidOperationException("Sensor is not started");
            }
            int ret = Interop.SensorListener.StopListener(_listenerHandle);
            if (ret != (int)SensorError.None)
            {
                throw SensorErrorFactory.CheckAndThrowException(ret, "Unable to stop sensor listener");
            }
            // The order is the reverse of Start: the native listener stops before the subtype
            // removes its hook, and IsSensing clears only when both succeed.
            EventListenStop();
            _isSensing = false;
        }

        internal void SetAttribute(SensorAttribute attribute, int option)
        {
            int ret = Interop.SensorListener.SetAttribute(_listenerHandle, attribute, option);
            if (ret != (int)SensorError.None)
            {
                throw SensorErrorFactory.CheckAndThrowException(ret, "Unable to set attribute");
            }
        }

        internal void GetAttribute(SensorAttribute attribute, out int status)
        {
            int ret = Interop.SensorListener.GetAttribute(_listenerHandle, attribute, out status);
            if (ret != (int)SensorError.None)
            {
                throw SensorErrorFactory.CheckAndThrowException(ret, "Unable to get attribute");
            }
        }

        /// <summary>
        /// Destroys the listener.
        /// </summary>
        public void Dispose()
        {
            // Zeroing the handle makes a second Dispose do nothing, and later Interval sets skip
            // the native call. Only the listener is destroyed here, and Stop is not called.
            if (_listenerHandle != IntPtr.Zero)
            {
                Interop.SensorListener.DestroyListener(_listenerHandle);
                _listenerHandle = IntPtr.Zero;
            }
        }
    }
}
