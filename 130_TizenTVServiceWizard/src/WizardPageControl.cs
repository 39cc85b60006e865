using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.TV.Service.Wizard
{
    /// <summary>
    /// It provides functionalities for controlling pages.
    /// </summary>
    /// <since_tizen> 4.0 </since_tizen>
    public class WizardPageControl
    {

        /// <summary>
        /// Operator to move to next page.
        /// </summary>
        /// <since_tizen> 4.0 </since_tizen>
        internal const string GOTO_NEXT_PAGE = "go_to_next_page";

        /// <summary>
        /// Operator to move to previous page.
        /// </summary>
        /// <since_tizen> 4.0 </since_tizen>
        internal const string GOTO_PREV_PAGE = "go_to_prev_page";

        /// <summary>
        /// Operator to move to target page.
        /// </summary>
        /// <since_tizen> 4.0 </since_tizen>
        internal const string GOTO_START_PAGE = "go_to_start_page";

        /// <summary>
        /// Operator to move to specific page.
        /// </summary>
        /// <since_tizen> 4.0 </since_tizen>
        internal const string GOTO_SPECIFIC_PAGE = "go_to_specific_page";

        /// <summary>
        /// Operator to exit wizard.
        /// </summary>
        /// <since_tizen> 4.0 </since_tizen>
        internal const string EXIT_APP = "exit_app";

        /// <summary>
        /// Operator to restructure tree.
        /// </summary>
        /// <since_tizen> 4.0 </since_tizen>
        internal const string RESTRUCT_ORDERED_PAGE = "restruct_ordered_page";

        /// <summary>
        /// Operator to control object.
        /// </summary>
        /// <since_tizen> 4.0 </since_tizen>
        internal const string CONTROL_OBJECT = "control_object";

        /// <summary>
        /// Operator to control BGM.
        /// </summary>
        /// <since_tizen> 4.0 </since_tizen>
        internal const string CONTROL_BGM = "control_bgm";

        /// <summary>
        /// Operator to send KPI.
        /// </summary>
        /// <since_tizen> 4.0 </since_tizen>
        internal const string SEND_KPI = "send_kpi";

        /// <summary>
        /// Operator to send message.
        /// </summary>
        /// <since_tizen> 4.0 </since_tizen>
        internal const string SEND_MESSAGE = "send_message";

        /// <summary>
        /// Operator to send message to mobile.
        /// </summary>
        /// <since_tizen> 4.0 </since_tizen>
        internal const string SEND_MESSAGE_TO_MOBILE = "send_message_to_mobile";

        /// <summary>
        /// Operator to set pause exit status.
        /// </summary>
        /// <since_tizen> 4.0 </since_tizen>
        internal const string SET_PAUSE_EXIT_STATUS = "set_pause_exit_status";

        /// <summary>
        /// Key of parameter.
        /// </summary>
        /// <since_tizen> 4.0 </since_tizen>
        internal const string PARAM = "param";

        /// <summary>
        /// It proceeds to the next page from the current page.
        /// </summary>
        /// <since_tizen> 4.0 </since_tizen>
        public static void GotoNextPage()
        {
            // Each page command is sent to ServiceManager under an operator name. The receiver is
            // looked up by that exact string, so the constants must not be renamed.
            Singleton<ServiceManager>.GetInstance().InvokeService(GOTO_NEXT_PAGE);
        }

        /// <summary>
        /// It goes back to the previous page from the current page.
        /// </summary>
        /// <since_tizen> 4.0 </since_tizen>
        public static void GotoPrevPage()
        {
            Singleton<ServiceManager>.GetInstance().InvokeService(GOTO_PREV_PAGE);
        }

        /// <summary>
        /// It moves to specific page.
        /// </summary>
        /// <since_tizen> 4.0 </since_tizen>
        public static void GotoSpecificPage(string targetPageName)
        {
            // Arguments travel as one JSON string stored under the PARAM key. For example, "intro"
            // becomes {"targetPageName": "intro"}.
            Dictionary<string, string> keyValue = new Dictionary<string, string>();

            JObject param = new JObject();
            param.Add("targetPageName", targetPageName);

            keyValue.Add(PARAM, param.ToString());

            Singleton<ServiceManager>.GetInstance().InvokeService(GOTO_SPECIFIC_PAGE, keyValue);
        }

        /// <summary>
        /// It moves to start page.
        /// </summary>
        /// <since_tizen> 4.0 </since_tizen>
        public static void GotoStartPage()
        {
            Singleton<ServiceManager>.GetInstance().InvokeService(GOTO_START_PAGE);
        }

        /// <summary>
        /// It exits the wizard.
        /// </summary>
        /// <since_tizen> 4.0 </since_tizen>
        public static void ExitApp()
        {
            Singleton<ServiceManager>.GetInstance().InvokeService(EXIT_APP);
        }

        /// <summary>
        /// It restructures the tree.
        /// </summary>
        /// <since_tizen> 4.0 </since_tizen>
        public static void RestructOrderedPage()
        {
            Singleton<ServiceManager>.GetInstance().InvokeService(RESTRUCT_ORDERED_PAGE);
        }

        /// <summary>
        /// It controls the object.
        /// </summary>
        /// <since_tizen> 4.0 </since_tizen>
        public static void ControlObject(Components obj, ComponentControls control, string custom = "")
        {
            FSLogger.Info($"obj:{obj}, control:{control}, custom:{custom}");

            Dictionary<string, string> keyValue = new Dictionary<string, string>();

            JObject param = new JObject();
            // Enums are sent as their int values, so the receiver depends on the enum numbering.
            // Reordering Components or ComponentControls changes the meaning of stored and sent
            // values.
            param.Add("obj", (int)obj);
            param.Add("control", (int)control);
            // Custom defaults to an empty string, so the key is always present in the JSON.
            param.Add("custom", custom);

            keyValue.Add(PARAM, param.ToString());

            Singleton<ServiceManager>.GetInstance().InvokeService(CONTROL_OBJECT, keyValue);
        }

        /// <summary>
        /// It controls the bgm.
        /// </summary>
        /// <since_tizen> 4.0 </since_tizen>
        public static void ControlBGM(BGMControls control)
        {
            Dictionary<string, string> keyValue = new Dictionary<string, string>();

            JObject param = new JObject();
            // Same int encoding as ControlObject. Changing the numbering of BGMControls breaks the
            // receiver.
            param.Add("control", (int)control);

            keyValue.Add(PARAM, param.ToString());

            Singleton<ServiceManager>.GetInstance().InvokeService(CONTROL_BGM, keyValue);
        }

        /// <summary>
        /// It adds KPI.
        /// </summary>
        /// <since_tizen> 4.0 </since_tizen>
        public static void SendKPILog(string message)
        {
            Dictionary<string, string> keyValue = new Dictionary<string, string>();

            JObject param = new JObject();
            param.Add("message", message);

            keyValue.Add(PARAM, param.ToString());

            Singleton<ServiceManager>.GetInstance().InvokeService(SEND_KPI, keyValue);
        }

        /// <summary>
        /// It sends a message to another page.
        /// </summary>
        /// <since_tizen> 4.0 </since_tizen>
        public static void SendPageMessage(string from, string dest, string message, ServiceManager.ReplyCallback callback = null)
        {
            Dictionary<string, string> keyValue = new Dictionary<string, string>();

            JObject param = new JObject();
            param.Add("from", from);
            param.Add("dest", dest);
            param.Add("message", message);

            keyValue.Add(PARAM, param.ToString());

            // Only this command passes a reply callback. Null means no reply is delivered.
            Singleton<ServiceManager>.GetInstance().InvokeService(SEND_MESSAGE, keyValue, callback);
        }

        /// <summary>
        /// It sends a message to the mobile.
        /// </summary>
        /// <since_tizen> 4.0 </since_tizen>
        public static void SendMessageToMobile(string message)
        {
            Dictionary<string, string> keyValue = new Dictionary<string, string>();

            JObject param = new JObject();
            param.Add("message", message);

            keyValue.Add(PARAM, param.ToString());

            Singleton<ServiceManager>.GetInstance().InvokeService(SEND_MESSAGE_TO_MOBILE, keyValue);
        }


        /// <summary>
        /// It sets pause terminate status.
        /// </summary>
        /// <since_tizen> 4.0 </since_tizen>
        public static void SetPauseExitStatus(PauseTerminationTypes status)
        {
            Dictionary<string, string> keyValue = new Dictionary<string, string>();

            JObject param = new JObject();
            // Status is sent as its int value under the "status" key.
            param.Add("status", (int)status);

            keyValue.Add(PARAM, param.ToString());

            Singleton<ServiceManager>.GetInstance().InvokeService(SET_PAUSE_EXIT_STATUS, keyValue);
        }
    }
}
