/*
 * Switching the sound sensor on must read back as active, leave the camera sensor inactive and
 * fire the registered activation callback exactly once. The `finally` block unregisters the
 * callback and switches the sensor off again, so later runs start from the off state.
 */
using System;
using Tizen.TV.Service.IoT.Sensor;
using Xunit;

namespace Tests.P123
{
    public class IoTSensorTests
    {
        /// <summary>
        /// Static because the callback receives only `userData` and no test instance.
        /// </summary>
        private static int s_activations;

        private static void OnActivated(IntPtr userData) => s_activations++;

        [Fact]
        public void SwitchingASensorIsReadBackAndReachesTheRegisteredCallback()
        {
            // The delegate is held in a local and passed to `GC.KeepAlive` at the end, so it stays
            // reachable for the whole test.
            Callback cb = OnActivated;
            Assert.True(IoTSensor.RegisterSensorActivationCallback(cb, IntPtr.Zero));
            try
            {
                int before = s_activations;
                Assert.True(IoTSensor.SetSensorActiveValue(IoTSensor.SensorType.SoundSensor, true));
                Assert.True(IoTSensor.GetSensorActiveValue(IoTSensor.SensorType.SoundSensor));
                Assert.False(IoTSensor.GetSensorActiveValue(IoTSensor.SensorType.CameraSensor));
                // Exactly one activation is counted per switch-on.
                Assert.Equal(before + 1, s_activations);
            }
            finally
            {
                Assert.True(IoTSensor.UnregisterSensorActivationCallback(cb));
                IoTSensor.SetSensorActiveValue(IoTSensor.SensorType.SoundSensor, false);
            }
            GC.KeepAlive(cb);
        }
    }
}
