/*
 * Key names shared by IPC message bundles: the function ID, up to two input parameters or a
 * no-parameter marker, the return value and two output parameters, and the listener name, listener
 * ID and event data fields.
 */
namespace Tizen.TV.Service.CoBA.Common.CustomIPC
{
    public class CommonKey
    {
        public static readonly string KEY_FUNCTION_ID = "function_id";
        public static readonly string KEY_FIRST_PARAM = "1st_param";
        public static readonly string KEY_SECOND_PARAM = "2nd_param";
        public static readonly string KEY_NO_PARAM = "no_param";
        public static readonly string KEY_RETURN_VALUE = "return_value";
        public static readonly string KEY_FIRST_OUT_PARAM = "1st_out_param";
        public static readonly string KEY_SECOND_OUT_PARAM = "2nd_out_param";
        public static readonly string KEY_Listener_NAME = "name";
        public static readonly string KEY_EVENT_DATA = "event_data";
        public static readonly string KEY_LISTENER_ID = "listener_id";
    }
}
