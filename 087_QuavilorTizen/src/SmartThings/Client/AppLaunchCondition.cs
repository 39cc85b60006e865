using System;
using Tizen;

namespace Quavilor.Tizen.SmartThings.Client
{
    /// <summary>
    /// This class provides setting App launch condition easy to use App launch service by the SmartThings Client.\n
    /// First of all, it needs to create a handle to App launch condition for setting or getting any kind of App launch condition.\n
    /// Release the resources created by the App launch condition Creator after using App launch condition.\n
    /// </summary>
    public class AppLaunchCondition
    {
        /// <summary>
        /// Every string starts empty rather than null, so the emptiness checks in SetCondition
        /// treat an unset property as missing.
        /// </summary>
        private string _appId;
        private string _deviceId;
        private string _resourceUri;
        private string _propertyName;
        private string _propertyType;
        private string _propertyValue;
        private string _bundle;
        internal IntPtr _handle = IntPtr.Zero;

        /// <summary>
        /// This reguired creating handle of the App launch condition.
        /// </summary>
        /// <exception cref="OutOfMemoryException"><paramref name="ErrOutOfMemory"/></exception>
        public AppLaunchCondition()
        {
            Log.Debug(SmartThingsClientError.LogTag, "AppLaunchCondition Constructor ");
            _appId = String.Empty;
            _deviceId = String.Empty;
            _resourceUri= String.Empty;
            _propertyName = String.Empty;
            _propertyType = String.Empty;
            _propertyValue = String.Empty;
            _bundle = String.Empty;

            // The native handle is created up front, so every instance owns one handle from
            // construction until finalization. A non-success code aborts construction with the
            // mapped exception.
            int error = Interop.SmartThingsClient.AppLaunchConditionCreate(out _handle);
            if (error != (int)SmartThingsClientErrorCode.ErrorNone)
            {
                Log.Error(SmartThingsClientError.LogTag, "Failed to AppLaunchConditionCreate");
                throw SmartThingsClientError.GetException(error);
            }
        }

        /// <summary>
        /// Destructor of AppLaunchCondition.\n
        /// Release the resources created by the App launch condition.\n
        /// </summary>
        ~AppLaunchCondition()
        {
            Log.Debug(SmartThingsClientError.LogTag, "AppLaunchCondition Destructor ");
            // The finalizer releases the handle created in the constructor. The class has no
            // Dispose, so the handle lives until garbage collection. A failure is only logged: an
            // exception thrown here would end the process.
            int error = Interop.SmartThingsClient.AppLaunchConditionDestroy(_handle);
            if (error != (int)SmartThingsClientErrorCode.ErrorNone)
            {
                Log.Error(SmartThingsClientError.LogTag, "Failed to AppLaunchConditionCreate");
            }

        }

        /// <summary>
        /// get Handler of AppLaunchCondition.\n
        /// </summary>
        internal IntPtr Handle
        {
            // This exposes the same handle that SetCondition fills, so callers must call
            // SetCondition before passing it on.
            get { return _handle; }
        }

        /// <summary>
        /// App Id for launching.
        /// </summary>
        public string AppId
        {
            get { return _appId; }
            // Setters only store the value locally. Nothing reaches the native handle until
            // SetCondition runs.
            set { _appId = value; }
        }

        /// <summary>
        /// Device Id for launching.
        /// </summary>
        public string DeviceId
        {
            get { return _deviceId; }
            set { _deviceId = value; }
        }

        /// <summary>
        /// ResourceUri for launching.
        /// </summary>
        public string ResourceUri
        {
            get { return _resourceUri; }
            set { _resourceUri = value; }
        }

        /// <summary>
        /// PropertyName for launching.
        /// </summary>
        public string PropertyName
        {
            get { return _propertyName; }
            set { _propertyName = value; }
        }

        /// <summary>
        /// PropertyType for launching.
        /// </summary>
        public string PropertyType
        {
            get { return _propertyType; }
            set { _propertyType = value; }
        }

        /// <summary>
        /// PropertyValue for launching.
        /// </summary>
        public string PropertyValue
        {
            get { return _propertyValue; }
            set { _propertyValue = value; }
        }
        /// <summary>
        /// Bundle for launching.
        /// </summary>
        public string Bundle
        {
            get { return _bundle; }
            set { _bundle = value; }
        }

        /// <summary>
        /// Set input parameters in appLaunchCondition_h.\n
        /// All values are mandatory except Bundle.
        /// Silent launch condition conditions  must be satisfied(not null).\n
        /// </summary>
        /// <returns>error code or ErrNone on success</returns>
        /// <seealso cref="SmartThingsClient.SetAppLaunchCondition"/>
        /// <remarks>
        /// Follwing condition: Please set all values for silent launch App.\n
        /// AppId, DeviceId, ResourceUri, PropertyName, PropertyType, PropertyValue\n
        /// </remarks>
        internal int SetCondition()
        {
            Log.Info(SmartThingsClientError.LogTag, "AppLaunchCondition SetCondition ");
            int error = (int)SmartThingsClientErrorCode.ErrorNone;

            // All six launch values must be non-empty before any native call, so a rejected
            // condition leaves the handle untouched. The comparison is against String.Empty, so a
            // property set to null passes this check.
            if (_appId == String.Empty ||
                _deviceId == String.Empty ||
                _resourceUri == String.Empty ||
                _propertyName == String.Empty ||
                _propertyType == String.Empty ||
                _propertyValue == String.Empty )
            {
                Log.Error(SmartThingsClientError.LogTag, "Invalid Param");
                return (int)SmartThingsClientErrorCode.ErrorInvalidParameter;
            }

            // The integer selects the native slot for each value: 0 AppId, 1 DeviceId, 2
            // ResourceUri, 3 PropertyName, 4 PropertyType, 5 PropertyValue, 6 Bundle. Keep each
            // index paired with its field.
            error = Interop.SmartThingsClient.AppLaunchConditionSetString(_handle, 0, _appId);
            if (error != (int)SmartThingsClientErrorCode.ErrorNone)
            {
                Log.Error(SmartThingsClientError.LogTag, "Failed to AppLaunchConditionSetString[AppID]");
                // Each step returns on the first failure, so slots after a failing one keep
                // whatever they held before.
                return error;
            }

            error = Interop.SmartThingsClient.AppLaunchConditionSetString(_handle, 1, _deviceId);
            if (error != (int)SmartThingsClientErrorCode.ErrorNone)
            {
                Log.Error(SmartThingsClientError.LogTag, "Failed to AppLaunchConditionSetString[DeviceId]");
                return error;
            }

            error = Interop.SmartThingsClient.AppLaunchConditionSetString(_handle, 2, _resourceUri);
            if (error != (int)SmartThingsClientErrorCode.ErrorNone)
            {
                Log.Error(SmartThingsClientError.LogTag, "Failed to AppLaunchConditionSetString[ResourceUri]");
                return error;
            }

            error = Interop.SmartThingsClient.AppLaunchConditionSetString(_handle, 3, _propertyName);
            if (error != (int)SmartThingsClientErrorCode.ErrorNone)
            {
                Log.Error(SmartThingsClientError.LogTag, "Failed to AppLaunchConditionSetString[PropertyName]");
                return error;
            }

            error = Interop.SmartThingsClient.AppLaunchConditionSetString(_handle, 4, _propertyType);
            if (error != (int)SmartThingsClientErrorCode.ErrorNone)
            {
                Log.Error(SmartThingsClientError.LogTag, "Failed to AppLaunchConditionSetString[PropertyType]");
                return error;
            }
            error = Interop.SmartThingsClient.AppLaunchConditionSetString(_handle, 5, _propertyValue);
            if (error != (int)SmartThingsClientErrorCode.ErrorNone)
            {
                Log.Error(SmartThingsClientError.LogTag, "Failed to AppLaunchConditionSetString[PropertyValue]");
                return error;
            }

            // Bundle is optional. When it is empty, slot 6 is not written at all.
            if (_bundle != String.Empty)
            {
                error = Interop.SmartThingsClient.AppLaunchConditionSetString(_handle, 6, _bundle);
                if (error != (int)SmartThingsClientErrorCode.ErrorNone)
                {
                    Log.Error(SmartThingsClientError.LogTag, "Failed to AppLaunchConditionSetString[Bundle]");
                    return error;
                }
            }
            // The result is ErrNone here unless the optional Bundle write failed, and that case
            // has already returned.
            return error;
        }

    }
}
