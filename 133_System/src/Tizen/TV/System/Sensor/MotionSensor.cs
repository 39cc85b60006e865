using System;
using static Interop;

namespace Tizen.TV.System.Sensor
{
    /// <summary>
    /// MotionSensorDataUpdatedEventArg has data of MotionSensor updation
    /// </summary>
    public class MotionSensorDataUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// The native float is truncated toward zero: 2.7 gives 2 and -0.5 gives 0.
        /// </summary>
        internal MotionSensorDataUpdatedEventArgs(float state)
        {
            Motion = (int)state;
        }
        /// <summary>
        /// Motion for sensor
        /// </summary>
        public int Motion { get; private set; }
    }
    /// <summary>
    /// Class that controls the Motion Sensor.
    /// This class only read Motion of sensor
    /// </summary>
    public sealed class MotionSensor : Sensor
    {
        /// <summary>
        /// Holding the delegate in a field keeps it reachable while native code holds it. Each
        /// instance keeps its own delegate, replaced only by its own EventListenStart.
        /// </summary>
        private Interop.SensorListener.SensorEventCallback _callback;
        /// <summary>
        /// Retreives whether the motion sensor is suppoerted or not
        /// </summary>
        public static bool IsSupported
        {
            get
            {
                Log.Info("SensorTV", "Checking if the MotionSensor is supported");
                return (Sensor.CheckIfSupported(SensorType.MotionSensor));
            }
        }
        /// <summary>
        /// Retrieves the count of Motion sensor
        /// </summary>
        public static int Count
        {
            get
            {
                Log.Info("SensorTV", "Getting the count of motion sensors");
                return GetCount();
            }
        }

        /// <summary>
        /// Timer is cached here and never read back from the sensor. It starts at 0 whatever the
        /// device holds.
        /// </summary>
        private int _timer = 0;

        /// <summary>
        /// Latest Motion value updated
        /// </summary>
        public int Motion { get; private set; } = 0;

        /// <summary>
        /// Constructor for MotionSensor
        /// </summary>
        public MotionSensor(uint index = 0) : base(index)
        {
            Log.Info("SensorTV", "Creating MotionSensor object");
        }

        internal override SensorType GetSensorType()
        {
            return SensorType.MotionSensor;
        }

        /// <summary>
        /// This event fires when data from the motion sensor gets updated
        /// </summary>
        public event EventHandler<MotionSensorDataUpdatedEventArgs> DataUpdated;

        /// <summary>
        /// On success the native list is freed and only the count is kept. An error yields 0.
        /// </summary>
        private static int GetCount()
        {
            int count = 0;
            int ret = Interop.SensorManager.GetSensorList(SensorType.MotionSensor, out IntPtr list, out count);
            if (ret != 0)
            {
                Log.Error("SensorTV", "Error getting sensor list for motion");
                count = 0;
            }
            else
            {
                Interop.Libc.Free(list);
            }
            return count;
        }

        internal override void EventListenStart()
        {
            // TimeSpan and Motion are updated before DataUpdated is raised, so handlers that read
            // them see the new sample.
            _callback = (sensorHandle, eventPtr, data) =>
            {
                var sensorEvent = Interop.IntPtrToSensorEventStruct(eventPtr);
                // The timestamp is used directly as ticks of 100 ns each.
                TimeSpan = new TimeSpan((long)sensorEvent.timestamp);
                Motion = (int)sensorEvent.values[0];
                DataUpdated?.Invoke(this, new MotionSensorDataUpdatedEventArgs(sensorEvent.values[0]));
            };
            int ret = Interop.SensorListener.SetEventCallback(ListenerHandle, Interval, _callback, IntPtr.Zero);
            if (ret != (int)SensorError.ErrorNone)
            {
                Log.Error("SensorTV", "Error setting event callback for motion sensor");
                throw SensorErrorFactory.CheckAndThrowException(ret, "Unable to set event callback for motion");
            }
        }

        internal override void EventListenStop()
        {
            int ret = Interop.SensorListener.UnsetEventCallback(ListenerHandle);
            if (ret != (int)SensorError.ErrorNone)
            {
                Log.Error("SensorTV", "Error unsetting event callback for motion sensor");
                throw SensorErrorFactory.CheckAndThrowException(ret, "Unable to unset event callback for motion");
            }
        }

        /// <summary>
        /// Getter and setter for Attribute Sensitivity
        /// </summary>
        public int Sensitivity
        {
            get
            {
                int value = 0;
                GetAttribute(SensorAttribute.Sensitivity, out value);
                Log.Info("SensorTV", "Getting Sensitivity. " + value);
                return value;
            }
            set
            {
                Log.Info("SensorTV", "Setting Sensitivity. " + value);
                SetAttribute(SensorAttribute.Sensitivity, value);
            }
        }

        /// <summary>
        /// Getter and setter for Motion Timer
        /// </summary>
        public int Timer
        {
            get
            {
                Log.Info("SensorTV", "Getting Timer Attr : " + _timer);
                return _timer;
            }
            set
            {
                Log.Info("SensorTV", "Setting Timer Attr. (cur/prev) " + value + "/" + _timer);
                // The cache is updated before SetAttribute, so the getter reports the new value
                // even if setting the attribute throws.
                _timer = value;
                SetAttribute(SensorAttribute.Timer, _timer);
            }
        }

        /// <summary>
        /// Getter and setter for Attribute PowerState
        /// </summary>
        public int PowerState
        {
            get
            {
                int value = 0;
                GetAttribute(SensorAttribute.PowerState, out value);
                return value;
            }
            set
            {
                Log.Info("SensorTV", "Setting PowerState. " + value);
                SetAttribute(SensorAttribute.PowerState, value);
            }
        }
    }
}
