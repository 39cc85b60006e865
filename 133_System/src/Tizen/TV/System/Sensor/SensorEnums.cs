namespace Tizen.TV.System.Sensor
{
    /// <summary>
    /// Sensor attributes.
    /// </summary>
    internal enum SensorAttribute
    {
        /// <summary>
        /// Changes direction of XYZ axis.
        /// </summary>
        AxisOrientation = 1,
        /// <summary>
        /// Determines HAL work-flow under impactive condition.
        /// </summary>
        PausePolicy = 2,
        /// <summary>
        /// Sets device sensitivity for specific sensor type.
        /// </summary>
        Sensitivity = 80,
        /// <summary>
        /// Sets event delivery rate for sensor device.
        /// </summary>
        Timer = 81,
        /// <summary>
        /// Specifies the state that apply(sensitivity, timer) to sensor.
        /// </summary>
        PowerState = 82
    };

    /// <summary>
    /// Enumeration for sensor type.
    /// </summary>
    internal enum SensorType
    {
        /// <summary>
        /// Unknown.
        /// </summary>
        Unknown = -2,
        /// <summary>
        /// All.
        /// </summary>
        All = -1,
        /// <summary>
        /// Motion sensor.
        /// </summary>
        MotionSensor = 1281,
        /// <summary>
        /// Motion detector.
        /// </summary>
        MotionDetector = 1282,
        /// <summary>
        /// Tap sensor.
        /// </summary>
        TapSensor = 1283,
        /// <summary>
        /// Color sensor.
        /// </summary>
        ColorSensor = 1284
    }

    /// <summary>
    /// Enumeration for sensor accuracy.
    /// </summary>
    public enum SensorDataAccuracy
    {
        /// <summary>
        /// Undefined.
        /// </summary>
        Undefined = -1,
        /// <summary>
        /// Bad.
        /// </summary>
        Bad = 0,
        /// <summary>
        /// Normal.
        /// </summary>
        Normal = 1,
        /// <summary>
        /// Good.
        /// </summary>
        Good = 2,
        /// <summary>
        /// Very good.
        /// </summary>
        VeryGood = 3,
    }

    /// <summary>
    /// Error codes.
    /// </summary>
    internal enum SensorError
    {
        /// <summary>
        /// No error.
        /// </summary>
        None = 0,
        ErrorNone = None,
        /// <summary>
        /// IO error.
        /// </summary>
        IOError = -5,
        /// <summary>
        /// Invalid parameter.
        /// </summary>
        InvalidParameter = -22,
        /// <summary>
        /// Not supported.
        /// </summary>
        NotSupported = -1073741822,
        /// <summary>
        /// Permission denied.
        /// </summary>
        PermissionDenied = -13,
        /// <summary>
        /// Out of memory.
        /// </summary>
        OutOfMemory = -12,
        /// <summary>
        /// Not need calibration.
        /// </summary>
        NotNeedCalibration = -38010877,
        /// <summary>
        /// Operation failed.
        /// </summary>
        OperationFailed = -38010874
    }

    /// <summary>
    /// Pause policy.
    /// </summary>
    public enum SensorPausePolicy
    {
        /// <summary>
        /// Sensor will be managed by application.
        /// </summary>
        None = 0,
        /// <summary>
        /// Need to stop sensor device when LCD is off.
        /// </summary>
        DisplayOff = 1,
        /// <summary>
        /// Need to stop sensor device when device is in power-save-mode.
        /// </summary>
        PowerSaveMode = 2,
        /// <summary>
        /// All.
        /// </summary>
        All = DisplayOff | PowerSaveMode,
    }
}
