using System;

namespace Tizen.TV.System.Hdmicec
{
    /// <summary>
    /// CEC Signal Delegate.
    /// </summary>
    public delegate void cec_signal_handler_cb(IntPtr signal_message, IntPtr userData);

    /// <summary>
    /// CEC Signal.
    /// </summary>
    public enum CEC_SIGNAL
    {
        /// <summary>
        /// Values are passed to native code as raw ints through cec_subscribe_signal, so the
        /// numbering must stay aligned with the native signal ids. Do not reorder or renumber
        /// existing members.
        /// </summary>
        SIGNAL_REMOCON_KEY = 0,
        SIGNAL_DISPLAY_MESSAGE = 1,
        SIGNAL_UPDATE_DEVICE_DISCOVERY = 2,
        SIGNAL_CLEAR_SCREEN = 3,
        SIGNAL_UPDATE_CEC_DEVICE_LIST = 4,
        SIGNAL_LEGACY_EMP_COMCAST_DATA = 5,
        SIGNAL_RECEIVER_ONOFF = 6,
        SIGNAL_REMOTE_CONTROL_PROCESS = 7,
        SIGNAL_NOT_AVAILABLE = 8,
        SIGNAL_FACTORY_TEST_RESULT = 9,
        SIGNAL_LAUNCH_APP = 10,
        SIGNAL_RECEIVER_OPTION_DATA = 11,
        SIGNAL_DEVICE_SEARCH_COMPLETE = 12,
        SIGNAL_DEVICE_LOGICAL_ADDRESS_CONFLICT = 13,
        SIGNAL_RECEIVER_INFO_CHANGED = 14,
        SIGNAL_2ND_DEPTH_CONNECTION_STATUS_CHANGED = 15,
        /// <summary>
        /// Takes the implicit value 16, one past the last signal, and serves as a bound rather than
        /// a signal to subscribe to.
        /// </summary>
        SIGNAL_MAX,
    }

    /// <summary>
    /// CEC signals the apps subscribe to by name: the receiver's info and its second-depth connection.
    /// </summary>
    public enum cec_signal_e : uint
    {
        CEC_APP_SIGNAL_B = CEC_SIGNAL.SIGNAL_RECEIVER_INFO_CHANGED,
        CEC_APP_SIGNAL_C = CEC_SIGNAL.SIGNAL_2ND_DEPTH_CONNECTION_STATUS_CHANGED,
    }
}
