/*
 * Registers wizard command names with the ServiceManager singleton and forwards each received
 * command to a page-control listener. The constructor registers every entry of commandList and
 * stores the returned handles at matching indexes in commandObject, and the finalizer unregisters
 * each non-null handle. OnCommand dispatches by name. Navigation, exit and restructure commands
 * call the listener directly. The other commands first turn the "param" entry into a JObject
 * through GetSendMessage, then pass chosen fields as strings or enum values. Initialize has to
 * supply the listener, because until then every null-conditional call is skipped. Exceptions in
 * dispatch are logged, not rethrown, and the reply callback is not used.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.TV.Service.Wizard.Core
{
    class WizardCommandManager : Singleton<WizardCommandManager>, IHandleService
    {
        /// <summary>
        /// The same description text goes with every registered command.
        /// </summary>
        private static readonly string DOXYGEN = "key:param, Value: json from page";

        /// <summary>
        /// Each name here needs a matching case in OnCommand; a registered name without one would
        /// fall to the default branch and be logged as unknown.
        /// </summary>
        private static readonly string[] commandList = {
            "go_to_next_page",
            "go_to_prev_page",
            "go_to_start_page",
            "go_to_specific_page",
            "exit_app",
            "restruct_ordered_page",
            "control_object",
            "control_bgm",
            "send_kpi",
            "send_message_to_mobile",
            "set_pause_exit_status"
        };

        /// <summary>
        /// Slot i holds the handle returned when commandList[i] was registered, kept so the
        /// finalizer can unregister it.
        /// </summary>
        private object[] commandObject = new object[WizardCommandManager.commandList.Length];

        /// <summary>
        /// Null until Initialize runs, so commands that arrive earlier are only logged.
        /// </summary>
        private IWizardPageControlListener listener = null;

        public WizardCommandManager()
        {
            for (int i = 0; i < WizardCommandManager.commandList.Length; i++)
            {
                this.commandObject[i] = Singleton<ServiceManager>.GetInstance().RegisterCommand(commandList[i], WizardCommandManager.DOXYGEN, this);
            }
        }

        /// <summary>
        /// Runs when the garbage collector finalizes the instance, not at a fixed point; null
        /// handles are skipped.
        /// </summary>
        ~WizardCommandManager()
        {
            foreach (object obj in this.commandObject)
            {
                if (obj != null)
                {
                    Singleton<ServiceManager>.GetInstance().UnregisterCommand(obj);
                }
            }
        }

        /// <summary>
        /// Replaces any earlier listener; passing null makes every command a no-op again.
        /// </summary>
        public void Initialize(IWizardPageControlListener controllistener)
        {
            this.listener = controllistener;
        }

        /// <summary>
        /// Payload commands expect values["param"] to hold a JSON object. Example: {"param":
        /// "{\"targetPageName\":\"home\"}"} with go_to_specific_page calls
        /// GotoSpecificPage("home"). If a needed key is absent, the JObject indexer gives null and
        /// the following ToString or ToObject call throws; the outer catch logs that exception.
        /// </summary>
        public void OnCommand(string command, Dictionary<string, string> values, ServiceManager.ReplyCallback callback)
        {
            FSLogger.Info("Command : " + command);

            try
            {
                switch (command)
                {
                    case "go_to_next_page":
                        this.listener?.GotoNextPage();
                        break;
                    case "go_to_prev_page":
                        this.listener?.GotoPrevPage();
                        break;
                    case "go_to_start_page":
                        this.listener?.GotoStartPage();
                        break;
                    // Each payload case makes a fresh JObject that GetSendMessage replaces on
                    // success. When GetSendMessage returns false, the method returns before the
                    // listener is reached.
                    case "go_to_specific_page":
                        {
                            JObject message = new JObject();
                            if (!GetSendMessage(values, ref message))
                            {
                                FSLogger.Error("getting message returns error");
                                return;
                            }

                            if (message != null)
                                this.listener?.GotoSpecificPage(message["targetPageName"].ToString());
                        }
                        break;

                    case "exit_app":
                        this.listener?.ExitApp();
                        break;

                    case "restruct_ordered_page":
                        this.listener?.RestructOrderedPage();
                        break;

                    // ToObject converts obj and control to the Components and ComponentControls
                    // enums, and a value that does not convert throws into the outer catch; custom
                    // is passed on as its text.
                    case "control_object":
                        {
                            JObject message = new JObject();
                            if (!GetSendMessage(values, ref message))
                            {
                                FSLogger.Error("getting message returns error");
                                return;
                            }

                            if (message != null)
                                this.listener?.ControlObject(message["obj"].ToObject<Components>(),
                                    message["control"].ToObject<ComponentControls>(),
                                    message["custom"].ToString());
                        }
                        break;

                    // The control field has to convert to BGMControls, or the conversion throws
                    // and is logged.
                    case "control_bgm":
                        {
                            JObject message = new JObject();
                            if (!GetSendMessage(values, ref message))
                            {
                                FSLogger.Error("getting message returns error");
                                return;
                            }

                            if (message != null)
                                this.listener?.ControlBGM(message["control"].ToObject<BGMControls>());
                        }
                        break;

                    // This case and send_message_to_mobile both pass the "message" field as text;
                    // if that field is a nested object, ToString gives its JSON text.
                    case "send_kpi":
                        {
                            JObject message = new JObject();
                            if (!GetSendMessage(values, ref message))
                            {
                                FSLogger.Error("getting message returns error");
                                return;
                            }

                            if (message != null)
                                this.listener?.SendKPILog(message["message"].ToString());
                        }
                        break;

                    case "send_message_to_mobile":
                        {
                            JObject message = new JObject();
                            if (!GetSendMessage(values, ref message))
                            {
                                FSLogger.Error("getting message returns error");
                                return;
                            }

                            if (message != null)
                                this.listener?.SendMessageToMobile(message["message"].ToString());
                        }
                        break;

                    // The status field is converted to PauseTerminationTypes before it reaches the
                    // listener.
                    case "set_pause_exit_status":
                        {
                            JObject message = new JObject();
                            if (!GetSendMessage(values, ref message))
                            {
                                FSLogger.Error("getting message returns error");
                                return;
                            }

                            if (message != null)
                                this.listener?.SetPauseExitStatus(message["status"].ToObject<PauseTerminationTypes>());
                        }
                        break;

                    // Reached only by names with no case above, which the constructor never
                    // registers; nothing else happens.
                    default:
                        {
                            FSLogger.Error($"Unknown Command:{command}");
                        }
                        break;
                }
            }
            catch (Exception e)
            {
                // Parse, conversion and listener exceptions stop here, so one malformed command
                // does not throw back into ServiceManager.
                FSLogger.Error(e);
            };
        }

        /// <summary>
        /// Returns false for a null or empty dictionary, a missing "param" key, or text that
        /// JObject.Parse rejects, which includes valid JSON arrays or plain values. On any false
        /// result, jObject keeps the object the caller passed in.
        /// </summary>
        private bool GetSendMessage(Dictionary<string, string> values, ref JObject jObject)
        {
            try
            {
                if (values == null || values.Count == 0)
                {
                    FSLogger.Error("Wrong values!!!");
                    return false;
                }

                bool ret;
                string param;

                ret = values.TryGetValue("param", out param);

                if (!ret)
                {
                    FSLogger.Error("Failed TryGetValue");
                    return false;
                }

                // Example: the param text "{\"status\":1}" gives an object whose status token
                // set_pause_exit_status then converts to its enum.
                jObject = JObject.Parse(param);
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
                return false;
            }

            return true;
        }
    };
}
