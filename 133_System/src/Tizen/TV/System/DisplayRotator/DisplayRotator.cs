/*
 * Wraps a native display rotator behind a class whose state lives in static fields shared by every
 * instance. The constructor checks a platform privilege through Cynara, records native support and
 * reads the initial status, orientation and angle. While no DataUpdated handler is attached, the
 * Status and Orientation getters poll native code. Once a handler is attached, a registered native
 * callback keeps the cached fields current and forwards each update to subscribers. Setting
 * Orientation asks native code to rotate and, on a failure code, re-reads the status to choose a
 * specific exception.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

using Tizen;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.System.DisplayRotator
{
    /// <summary>
    /// DisplayRotator Class
    /// </summary>
    public class DisplayRotator
    {
        internal const string LogTag = "DisplayRotator";
#region private methods & variables
        /// <summary>
        /// Shared by all instances and set only by the constructor from native IsSupported. While
        /// it is false, Start, Stop, GetStatus and SetOrientation return at once.
        /// </summary>
        static private bool _is_supported = false;
        static private DisplayRotatorStatus _status = DisplayRotatorStatus.Stopped;
        static private DisplayRotatorOrientation _orientation = DisplayRotatorOrientation.Landscape;
        /// <summary>
        /// Starts at -1 and keeps it until GetStatus or a native event overwrites it.
        /// </summary>
        static private float _angle = -1f;
        static private event EventHandler<DisplayRotatorDataUpdatedEventArgs> _event_handler = null;
        /// <summary>
        /// Holding the delegate in a static field keeps it reachable for as long as native code may
        /// call it. Stop passes this same instance to unregister.
        /// </summary>
        static private Interop.DisplayRotator.DisplayRotatorEventCallback _callback = null;
        /// <summary>
        /// True between a successful Start and a successful Stop. While it is true, the Status and
        /// Orientation getters return cached values instead of polling.
        /// </summary>
        static private bool _is_running = false;
        /// <summary>
        /// Never assigned, so its default value is what GetStatus copies into the native buffer
        /// before the call.
        /// </summary>
        Interop.DisplayRotatorStatusStruct _status_struct;

        /// <summary>
        /// Throws MethodAccessException carrying the privilege name when Cynara cannot start or
        /// does not report access allowed. A failed initialize throws before the try, so
        /// CynaraFinish runs only after initialization succeeded.
        /// </summary>
        private void CheckPrivilege()
        {
            string client = "";
            string privilege = "http://tizen.org/privilege/internal/default/platform";

            if(Cynara.CynaraInitialize(false) != 0)
            {
                throw new global::System.MethodAccessException(privilege);
            }
            string smackLabel;
            try { smackLabel = File.ReadAllText("/proc/self/attr/current"); }
            catch (global::System.IO.IOException) { smackLabel = ""; } // a host without a security module has no label: the check runs unlabelled
            string uid = Cynara.GetUid();
            try
            {
                // Any result other than allowed, including an error code, counts as denied.
                if(Cynara.CynaraCheck(smackLabel, client, uid, privilege) != (int)Cynara.CynaraResult.CYNARA_API_ACCESS_ALLOWED)
                {
                    throw new global::System.MethodAccessException(privilege);
                }
            }
            catch(ObjectDisposedException e)
            {
                Log.Error(LogTag, e.Message);
                throw new global::System.MethodAccessException(privilege, e);
            }
            finally
            {
                Cynara.CynaraFinish();
            }
        }

        /// <summary>
        /// Copies the reported struct into the shared fields before raising DataUpdated with a null
        /// sender. A handler that reads Status or Orientation therefore already sees the new
        /// values.
        /// </summary>
        private static bool event_callback(IntPtr statusPtr, IntPtr data)
        {
            Interop.DisplayRotatorStatusStruct status_struct = Interop.IntPtrToEventStruct(statusPtr);
            _status = status_struct.status;
            _orientation = status_struct.orientation;
            _angle = status_struct.angle;
            Log.Info(LogTag, "Status:" + _status + " Orientation:" + _orientation + " Angle:" + _angle);
            _event_handler?.Invoke(null, new DisplayRotatorDataUpdatedEventArgs(status_struct.status, status_struct.orientation, status_struct.angle));
            return true;
        }

        /// <summary>
        /// Registers the native callback once, and repeated calls while running do nothing. A
        /// nonzero native result throws and leaves _is_running false.
        /// </summary>
        private void Start()
        {
            if (!_is_supported) return;
            if (_is_running) return;
            _callback = new Interop.DisplayRotator.DisplayRotatorEventCallback(event_callback);
            int ret = Interop.DisplayRotator.RegisterCallback(_callback, IntPtr.Zero);
            if (ret != 0)
            {
                throw new InvalidOperationException("Error setting event callback for DisplayRotator");
            }
            _is_running = true;
        }

        /// <summary>
        /// Undoes Start with the same delegate. On a nonzero result it throws and keeps the
        /// delegate and running flag, so a later Stop can retry.
        /// </summary>
        private void Stop()
        {
            if (!_is_supported) return;
            if (!_is_running) return;
            int ret = Interop.DisplayRotator.UnRegisterCallback(_callback);
            if (ret != 0)
            {
                throw new InvalidOperationException("Error unsetting event callback for DisplayRotator");
            }
            _callback = null;
            _is_running = false;
            Log.Info(LogTag, "Success to stop");
        }

        private void GetStatus()
        {
            IntPtr statusPtr = IntPtr.Zero;
            if (!_is_supported) return;
            try
            {
                // The buffer is sized from the managed struct layout and pre-filled with its
                // default before native GetStatus writes into it. The finally block frees it even
                // when the call fails.
                statusPtr = Marshal.AllocHGlobal(Marshal.SizeOf(_status_struct));
                Marshal.StructureToPtr(_status_struct, statusPtr, false);
                int ret = Interop.DisplayRotator.GetStatus(statusPtr);
                if (ret != 0)
                {
                    throw new InvalidOperationException("Error getting status for DisplayRotator");
                }
                Interop.DisplayRotatorStatusStruct status_struct = Interop.IntPtrToEventStruct(statusPtr);
                _status = status_struct.status;
                _orientation = status_struct.orientation;
                _angle = status_struct.angle;
                Log.Info(LogTag, "Status:" + _status + " Orientation:" + _orientation + " Angle:" + _angle);
            }
            finally
            {
                if (statusPtr != IntPtr.Zero)
                    Marshal.FreeHGlobal(statusPtr);
            }
        }

        /// <summary>
        /// Only NotSupported becomes ArgumentException. For Fail, a fresh GetStatus picks the
        /// exception: status NotReady gives NotReadyException, and RunningClockwise gives
        /// OnRunningException.
        /// </summary>
        private void SetOrientation(DisplayRotatorOrientation Orientation)
        {
            int ret = 0;
            if (!_is_supported) return;
            ret = Interop.DisplayRotator.SetOrientation((int)Orientation);
            DisplayRotatorError err = (DisplayRotatorError)ret;
            if(err == DisplayRotatorError.NotSupported)
            {
                throw new ArgumentException("Error Invalid argumenut :" + Orientation);
            }
            else if (err == DisplayRotatorError.Fail)
            {
                Log.Info(LogTag, "Failed to set orientation. Check current status");
                GetStatus();
                Log.Error(LogTag, "Status on failure : " + _status);
                if (_status == DisplayRotatorStatus.NotReady)
                {
                    throw new NotReadyException("Display rotator is not yet ready");
                }
                else if (_status == DisplayRotatorStatus.Abnormal)
                {
                    throw new AbnormalException("Abnormal operation status.");
                }
                else if (_status == DisplayRotatorStatus.BreakDown)
                {
                    throw new DevBreakDownException("Display Rotator has broken");
                }
                else if (_status == DisplayRotatorStatus.RunningClockwise || _status == DisplayRotatorStatus.RunningCounterclockwise)
                {
                    throw new OnRunningException("It's already running");
                }
                else
                {
                    throw new InvalidOperationException("Failed to rotate display");
                }
            }
            Log.Info(LogTag, "Success to set orientation to " + Orientation);
        }
#endregion

#region public methods & getter/setter
/// <summary>
/// Constructor for DisplayRotator Class
    /// <phrase>Creates Display Rotator Class as a Client</phrase>
/// </summary>
public DisplayRotator()
{
    // A privilege failure is rethrown, but any other exception is only logged. The object is then
    // still created, with whatever shared state was already set.
    try
    {
        CheckPrivilege();
        _is_supported = Interop.DisplayRotator.IsSupported();
        Log.Info(LogTag, "DisplayRotator Supported: " + _is_supported);

        /* Initialize */
        GetStatus();
        Log.Info(LogTag, "Create DisplayRotator");
    }
    catch(global::System.MethodAccessException e)
    {
        Log.Error(LogTag, e.Message);
        throw;
    }
    catch(Exception e)
    {
        Log.Error(LogTag, e.Message);
    }
}

/// <summary>
/// To check Display Rotator is Supported
    /// <return>True on supported, False on not Supported</return>
    /// <privilege>None</privilege>
/// </summary>
public static bool IsSupported
{
    get
    {
        try
        {
            // Queries native code on every read. If that throws, it returns the last value a
            // constructor stored.
            return Interop.DisplayRotator.IsSupported();
        }
        catch(Exception e)
        {
            Log.Error(LogTag, e.Message);
        }
        return _is_supported;
    }
    private set { }
}

/// <summary>
/// To get current status of rotator
/// <return>DisplayRotatorStatus</return>
/// <privilege>None</privilege>
/// </summary>
public DisplayRotatorStatus Status
{
    get
    {
        try
        {
            // Polls only when no callback is registered. With DataUpdated subscribed, it returns
            // the cached value from the latest event.
            if (!_is_running) GetStatus();
        }
        catch(Exception e)
        {
            Log.Error(LogTag, e.Message);
        }
        return _status;
    }
    private set { }
}

/// <summary>
/// To get current orientation of rotator
/// <return>DisplayRotatorOrientation</return>
/// <privilege>None</privilege>
/// </summary>
public DisplayRotatorOrientation Orientation
{
    get
    {
        try
        {
            if (!_is_running) GetStatus();
        }
        catch (Exception e)
        {
            Log.Error(LogTag, e.Message);
        }
        return _orientation;
    }
    set
    {
        // Exceptions from SetOrientation reach the caller, unlike the getters, which log and
        // swallow them.
        SetOrientation(value);
    }
}

/// <summary>
/// DataUpdated event handler for DisplayRotator
/// </summary>
public event EventHandler<DisplayRotatorDataUpdatedEventArgs> DataUpdated
{
    add
    {
        try
        {
            _event_handler += value;
            // Start ignores repeat calls while running, so each handler added after the first
            // leaves registration unchanged. Errors from Start are logged, not thrown.
            if(_event_handler != null) Start();
        }
        catch(Exception e)
        {
            Log.Error(LogTag, e.Message);
        }
    }
    remove
    {
        try
        {
            _event_handler -= value;
            // The native callback is removed only when the last handler leaves and the delegate
            // list becomes null.
            if (_event_handler == null) Stop();
        }
        catch(Exception e)
        {
            Log.Error(LogTag, e.Message);
        }
    }
}
    #endregion
};

}
