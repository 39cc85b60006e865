/*
 * Receives IPC calls for the view-database app and forwards each one to app-wide singletons:
 * CompEventHandler for component events, EntityCache for focus, selection, menu and move handling,
 * CallbackManager for reply, message-box and common-event callbacks, and BPIStateManager for BPI
 * events. IPCService maps incoming function names to handler delegates in the inherited
 * functionList when it is constructed. Every handler reads string items from the incoming Bundle,
 * parses numbers with invariant culture, catches and logs any exception, and returns null. IPCStub
 * starts the listening stub on a background task, passing it the IPCService type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Tizen;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Common.CustomIPC;
using Tizen.TV.Service.CoBA.Common.CustomIPC.Stub;
using static Tizen.TV.Service.CoBA.Common.CustomIPC.CommonKey;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.CoBA.ViewDB
{
    /// <summary>
    /// The stub is given this type rather than an instance. Each handler keeps no state of its own
    /// and works only through the shared singletons.
    /// </summary>
    public class IPCService : ServiceBase
    {
        // Constructor / Destructor
        public IPCService()
        {
            FSLogger.DebugC();

            // The constructor fills functionList, so the handlers are in place before the first
            // call can be dispatched to this instance.
            RegisterFunction();
        }
        ~IPCService()
        {

        }

        // Override Abstract Functions
        public override void OnConnected()
        {
            FSLogger.DebugC("DGB IPCService OnConnected");
        }
        public override void OnTerminate()
        {
            FSLogger.ErrorC("DGB IPCService OnTerminate");
            // Termination releases the ServiceBase resources after logging. No state of this class
            // needs cleanup.
            base.Dispose();
        }
        /// <summary>
        /// Listener registration and removal are accepted but do nothing, and no listener is
        /// stored.
        /// </summary>
        public override void RegisterListener(IPCListener listener)
        {
        }

        public override void UnregisterListener(IPCListener listener)
        {
        }
        /// <summary>
        /// The string keys are the function names a caller must send. A name not listed here has no
        /// handler in this service.
        /// </summary>
        protected override void RegisterFunction()
        {
            FSLogger.DebugC("DGB IPCService RegisterFunction");
            functionList.Add("OnShow", this.DelegateOnShow);
            functionList.Add("OnHide", this.DelegateOnHide);
            functionList.Add("OnFocused", this.DelegateOnFocused);
            functionList.Add("OnUnfocused", this.DelegateOnUnfocused);
            functionList.Add("OnSelected", this.DelegateOnSelected);
            functionList.Add("OnMenuSelected", this.DelegateOnMenuSelected);
            functionList.Add("OnMove", this.DelegateOnMove);
            functionList.Add("OnBPIEvent", this.DelegateBPIEvent);
            functionList.Add("InvokeReplyCB", this.DelegateInvokeReplyCB);
            functionList.Add("InvokeMsgBoxButtonCB", this.DelegateInvokeMsgBoxButtonCB);
            functionList.Add("StoredCompEvents", this.DelegateStoredCompEvents);
            functionList.Add("CommonEvent", this.DelegateCommonEvent);
        }

        /// <summary>
        /// The first parameter is forwarded unchanged as the component key, with the event name
        /// "OnShow". OnHide and StoredCompEvents follow the same pattern.
        /// </summary>
        Bundle DelegateOnShow(Bundle bundle)
        {
            try
            {
                bundle.TryGetItem(KEY_FIRST_PARAM, out string param1);
                FSLogger.DebugC("Receive Show param1: %s1", param1);
                Singleton<CompEventHandler>.GetInstance().SetCompEvent(param1, "OnShow");
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }

            return null;
        }

        Bundle DelegateOnHide(Bundle bundle)
        {
            try
            {
                bundle.TryGetItem(KEY_FIRST_PARAM, out string param1);
                FSLogger.DebugC("Receive Hide param1: %s1", param1);
                Singleton<CompEventHandler>.GetInstance().SetCompEvent(param1, "OnHide");
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }

            return null;
        }

        Bundle DelegateOnFocused(Bundle bundle)
        {
            try
            {
                bundle.TryGetItem(KEY_FIRST_PARAM, out string param1);
                FSLogger.DebugC("Receive Focused param1: %s1", param1);
                // The id is parsed before any state changes. A missing or non-numeric value throws
                // here, so neither the focused id nor the OnFocused event is recorded.
                // NumberStyles.Any with invariant culture accepts surrounding whitespace, a sign
                // and thousands separators, so "1,000" parses to 1000.
                int idx = Int32.Parse(param1, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);

                Singleton<EntityCache>.GetInstance().SetFocusedID(idx);
                Singleton<CompEventHandler>.GetInstance().SetCompEvent(param1, "OnFocused");
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }

            return null;
        }

        Bundle DelegateOnUnfocused(Bundle bundle)
        {
            try
            {
                bundle.TryGetItem(KEY_FIRST_PARAM, out string param1);
                FSLogger.DebugC("Receive Unfocused param1: %s1", param1);

                // Unfocus always resets the focused id to -1, whatever UID arrives. param1 is only
                // passed on with the OnUnfocused event.
                Singleton<EntityCache>.GetInstance().SetFocusedID(-1);
                Singleton<CompEventHandler>.GetInstance().SetCompEvent(param1, "OnUnfocused");
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
            
            return null;
        }

        Bundle DelegateOnSelected(Bundle bundle)
        {
            try
            {
                    bundle.TryGetItem(KEY_FIRST_PARAM, out string param1);
                    FSLogger.DebugC("Receive Selected param1: %s1", param1);

                    bundle.TryGetItem("RemoteType", out string remoteType);
                    FSLogger.DebugC("RemoteType: %s1", remoteType);

                    // RemoteType is parsed and stored in the static RemoteUtil.remoteType before
                    // the selection is handled. If it is missing or not numeric, Parse throws and
                    // the selection is skipped entirely.
                    RemoteUtil.remoteType = (RemoteType)Int32.Parse(remoteType, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);
                    // A false result from EntityCache.OnSelected triggers the fallback. The UID is
                    // mapped to its component id, NotFoundEntityHandler is invoked if set, and
                    // "OnSelectedDone" is sent back with the UID. If the component id is null or
                    // empty, nothing is invoked and nothing is sent.
                    if (!Singleton<EntityCache>.GetInstance().OnSelected(param1))
                    {
                        string compID = Singleton<EntityCache>.GetInstance().GetEntityComponentID(param1);
                        if (!(String.IsNullOrEmpty(compID)))
                        {
                            FSLogger.InfoC("UID (%s1) / Component ID (%s2)", param1, compID);
                            Singleton<EntityCache>.GetInstance().NotFoundEntityHandler?.Invoke(compID);
                            // The reply bundle is disposed as soon as Send returns.
                            using (Bundle doneBundle = new Bundle())
                            {
                                doneBundle.AddItem("UID", param1.ToString());
                                Singleton<IPCProxy>.GetInstance().Send("OnSelectedDone", doneBundle);
                            }
                        }
                    }
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
            return null;
        }

        Bundle DelegateOnMenuSelected(Bundle bundle)
        {
            try
            {
                bundle.TryGetItem(KEY_FIRST_PARAM, out string param1);
                bundle.TryGetItem("menuIndex", out string param2);

                // param2 is the selected menu index, under the key 127's IPCManager sends it ("menuIndex"; its
                // second param is the component id); a missing or non-numeric value throws before the cache is called.
                int selected = Int32.Parse(param2, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);
                FSLogger.DebugC("Receive MenuSelected param1: %s1, param2: %s2, %d1", selected, param1, param2);

                Singleton<EntityCache>.GetInstance().OnMenuSelected(param1, selected);
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
            return null;
        }

        Bundle DelegateOnMove(Bundle bundle)
        {
            try
            {
                    bundle.TryGetItem(KEY_FIRST_PARAM, out string param1);
                    bundle.TryGetItem(KEY_SECOND_PARAM, out string param2);
                    bundle.TryGetItem("UID", out string param3);

                    // Both the direction and the starting index must be numeric, or the move is
                    // dropped by the catch. The UID in param3 stays a string.
                    int dDirection = Int32.Parse(param1, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);
                    int from = Int32.Parse(param2, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);

                    FSLogger.DebugC("Receive OnMove UID: %s1, from: %d1, to: %d2", dDirection, from, param3);
                    // This uses the same not-handled fallback as OnSelected, but no
                    // "OnMovedDone"-style reply is sent here.
                    if (!Singleton<EntityCache>.GetInstance().OnMove(param3, dDirection, from))
                    {
                        string compID = Singleton<EntityCache>.GetInstance().GetEntityComponentID(param3);
                        if (!(String.IsNullOrEmpty(compID)))
                        {
                            FSLogger.InfoC("UID (%s1) / Component ID (%s2)", param3, compID);
                            Singleton<EntityCache>.GetInstance().NotFoundEntityHandler?.Invoke(compID);
                        }
                    }
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }

            return null;
        }

        Bundle DelegateBPIEvent(Bundle bundle)
        {
            try
            {
                bundle.TryGetItem(KEY_FIRST_PARAM, out string param1);
                FSLogger.DebugC("Receive BPIEvent param: %s1", param1);
                // Strings that match no case leave the value at NONE, and NONE is still sent to
                // BPIStateManager. Matching is exact and case-sensitive, so "SideBarOpen" and
                // "SidebarClose" must arrive with exactly this casing.
                BPIEvent bpiEvent = BPIEvent.NONE;
                switch (param1)
                {
                    case "KeyBack":
                        bpiEvent = BPIEvent.KEY_BACK;
                        break;
                    case "KeyHome":
                        bpiEvent = BPIEvent.KEY_HOME;
                        break;
                    case "KeySource":
                        bpiEvent = BPIEvent.KEY_SOURCE;
                        break;
                    case "KeyExit":
                        bpiEvent = BPIEvent.KEY_EXIT;
                        break;
                    case "Show":
                        bpiEvent = BPIEvent.Show;
                        break;
                    case "ShowFinished":
                        bpiEvent = BPIEvent.ShowFinished;
                        break;
                    case "Hide":
                        bpiEvent = BPIEvent.Hide;
                        break;
                    case "HideTimeOut":
                        bpiEvent = BPIEvent.HideTimeOut;
                        break;
                    case "ShowPopup":
                        bpiEvent = BPIEvent.ShowPopup;
                        break;
                    case "HidePopup":
                        bpiEvent = BPIEvent.HidePopup;
                        break;
                    case "ShowContentBrowser":
                        bpiEvent = BPIEvent.SHOW_CONTENT_BROWSER;
                        break;
                    case "HideContentBrowser":
                        bpiEvent = BPIEvent.HIDE_CONTENT_BROWSER;
                        break;
                    case "KeyMultiView":
                        bpiEvent = BPIEvent.KEY_MULTIVIEW;
                        break;
                    case "PageLoadingCompleted":
                        bpiEvent = BPIEvent.PageLoadingCompleted;
                        break;
                    case "SideBarOpen":
                        bpiEvent = BPIEvent.SideBarOpen;
                        break;
                    case "SidebarClose":
                        bpiEvent = BPIEvent.SidebarClose;
                        break;
                    case "ShowMenuByLongPress":
                        bpiEvent = BPIEvent.SHOW_MENU_BY_LONG_PRESS;
                        break;
                    case "WindowVisibilityOn":
                        bpiEvent = BPIEvent.WindowVisibilityOn;
                        break;
                    case "ShowMenuByArrow":
                        bpiEvent = BPIEvent.ShowMenuByArrow;
                        break;
                }
                Singleton<BPIStateManager>.GetInstance().SendBpiEvent(bpiEvent);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }

            return null;
        }

        Bundle DelegateInvokeReplyCB(Bundle bundle)
        {
            try
            {
                bundle.TryGetItem("callbackId", out string callbackID);
                FSLogger.DebugC("Receive InvokeReplyCB callbackId: %s1", callbackID);

                // The callback id is removed from the incoming bundle before it is copied, so only
                // the remaining items reach the callback as its parameters. Note that this changes
                // the caller's bundle object.
                bundle.RemoveItem("callbackId");

                Dictionary<string, string> parameters = new Dictionary<string, string>();
                // Every remaining key is read as a string, keeping its key name. For example, a
                // bundle with callbackId "7" and result "ok" becomes the id "7" with parameters
                // {result: ok}.
                foreach(string key in bundle.Keys)
                {
                    bundle.TryGetItem(key, out string param);
                    parameters.Add(key, param);
                }
                Singleton<CallbackManager>.GetInstance().InvokeReplyCallback(callbackID, parameters);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }

            return null;
        }

        Bundle DelegateInvokeMsgBoxButtonCB(Bundle bundle)
        {
            try
            {
                bundle.TryGetItem(KEY_FIRST_PARAM, out string param1);
                // The message-box id and the button index must both parse. A failure in either
                // skips InvokeButtonHandler.
                int id = Int32.Parse(param1, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);

                bundle.TryGetItem(KEY_SECOND_PARAM, out string param2);
                int buttonIndex = Int32.Parse(param2, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);

                FSLogger.DebugC("Receive DelegateInvokeMsgBoxButtonCB id: %d1, buttonIndex: %d2", id, buttonIndex);

                Singleton<CallbackManager>.GetInstance().InvokeButtonHandler(id, buttonIndex);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }

            return null;
        }

        Bundle DelegateStoredCompEvents(Bundle bundle)
        {
            try
            {
                bundle.TryGetItem(KEY_FIRST_PARAM, out string param1);
                // The raw first parameter is handed over unparsed. Its format is up to
                // CompEventHandler.
                Singleton<CompEventHandler>.GetInstance().SetSotredData(param1);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }

            return null;
        }

        Bundle DelegateCommonEvent(Bundle bundle)
        {
            try { 
                // Unlike InvokeReplyCB, every key in the bundle is forwarded and each key/value
                // pair is logged. Nothing is stripped first.
                Dictionary<string, string> parameters = new Dictionary<string, string>();
                foreach (string key in bundle.Keys)
                {
                    bundle.TryGetItem(key, out string param);
                    FSLogger.DebugC("%s1, %s2", key, param);
                    parameters.Add(key, param);
                }
                Singleton<CallbackManager>.GetInstance().InvokeCommonEventCallBack(parameters);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }

            return null;
        }
    }

    /// <summary>
    /// A singleton that owns the one listening stub for the process.
    /// </summary>
    public class IPCStub : Singleton<IPCStub>
    {
        /// <summary>
        /// This is the port name given to the Stub constructor. A peer must use the same name to
        /// reach this service.
        /// </summary>
        string port = "DGB_STUB";

        /// <summary>
        /// Static, so the stub is shared across instances and survives between Initialize calls.
        /// </summary>
        internal static Tizen.TV.Service.CoBA.Common.CustomIPC.Stub.Stub stub;

        // Interface
        public void Initialize()
        {
            // If a stub already exists and is listening, the call returns early. Otherwise
            // listening starts on a parallel task, so Initialize returns without waiting and any
            // failure is only logged.
            if (stub != null && stub.IsListening())
                return;

            FSParallelThread.Task((object o) =>
            {
                FSLogger.DebugC();
                try
                {
                    // A stub that exists but is not listening is reused rather than recreated.
                    // Only Listen is retried.
                    if (stub == null)
                    {
                        stub = new Tizen.TV.Service.CoBA.Common.CustomIPC.Stub.Stub(port);
                    }
                    stub.Listen(typeof(IPCService));
                }
                catch (Exception e)
                {
                    FSLogger.ErrorC("Exception: %s1", e.Message);
                }

                return null;
            }, null);
        }

        /// <summary>
        /// The finalizer disposes the shared static stub and clears it, so a later Initialize would
        /// create a new one.
        /// </summary>
        ~IPCStub()
        {
            stub.Dispose();
            stub = null;
        }
    }
}
