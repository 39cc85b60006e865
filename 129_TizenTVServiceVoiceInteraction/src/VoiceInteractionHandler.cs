/*
 * Base class a TV app derives from to answer voice-interaction commands. The constructor checks
 * the privilege, builds a table that maps each action to a virtual hook, opens the message channel
 * through MessageHandler, and subscribes to an init event. If that subscription fails, it is
 * retried on a background thread. Incoming commands arrive in MessageReceivedCallback: a few are
 * answered directly, and the rest go through the ActionHandler table to the protected On... hooks,
 * whose bool result becomes a success or not_support reply. The finalizer tears down the
 * subscription, the retry thread and the channel.
 */
using System;
using System.Threading;
using System.Reflection;
using Tizen.Applications.EventManager;
using Tizen.Applications;
using Log = Tizen.Log;
using Tizen.TV.Security;
using static Tizen.TV.Service.VoiceInteraction.ActionHandler;

namespace Tizen.TV.Service.VoiceInteraction
{
    /// <summary>
    /// Callback type LayoutManager is given for layout changes; this class always binds it to
    /// SendLayoutUpdatedMessage.
    /// </summary>
    internal delegate void UpdateLayoutEvent();

    /// <summary>
    /// Abstract but with no abstract members: a subclass overrides only the hooks it supports, and
    /// every other action keeps its default, which mostly answers not_support.
    /// </summary>
    [Tizen.TV.Core.Since5]
    public abstract class VoiceInteractionHandler
    {
        /// <summary>
        /// Static, so it is shared by every instance. Once any instance receives
        /// ACTION_SET_LAYOUT_UPDATED_LISTENER, every later ListenInitEvent, including retries,
        /// attaches the layout listener again.
        /// </summary>
        private static bool layoutUpdatedListening = false;
        /// <summary>
        /// Null means there is no live subscription. The retry thread stops once it sees a non-null
        /// value, and StopListeningInitEvent skips disposal when it is null.
        /// </summary>
        private EventReceiver receiver = null;
        private ActionHandler actionHandler = null;
        /// <summary>
        /// Retry thread started by RunEventReceiverTask; null when none is running or after
        /// JoinEventReceiverTask has cleared it.
        /// </summary>
        private Thread eventReceiverEstablisher = null;
        /// <summary>
        /// Read once at construction and sent as the payload of register, unregister and
        /// layoutUpdated messages.
        /// </summary>
        private string applicationId = Tizen.Applications.Application.Current.ApplicationInfo.ApplicationId;
        private string initEventName = "event.com.quavilor.tv.vif.InitEvent";
        /// <summary>
        /// Stays "0" only until BuildVersion runs first thing in the constructor; it is then passed
        /// to MessageHandler.Init and prefixed to log lines.
        /// </summary>
        private string version = "0";
        private string logTag = "VIHandler";
        /// <summary>
        /// With the 5000 ms sleep before each try, the retry thread gives up after about 50
        /// seconds.
        /// </summary>
        private readonly int MAX_TRY_CNT = 10;
        /// <summary>
        /// These keys and values go out as literal strings through MessageHandler.Send, so editing
        /// one changes what the other side receives.
        /// </summary>
        private readonly string RESULT = "result";
        private readonly string SUCCESS = "success";
        private readonly string NOT_SUPPORT = "not_support";
        private readonly string REGISTER = "register";
        private readonly string UNREGISTER = "unregister";
        private readonly string APP_CONTEXT = "appContext";
        private readonly string CONTEXT_EDITABLE = "editableContext";
        private readonly string LAYOUT_UPDATED = "layoutUpdated";

        /// <summary>
        /// The order is required: version must be built before MessageHandler.Init sends it, and
        /// the action table must exist before a message can reach MessageReceivedCallback. A
        /// failure in the first block aborts construction. Channel and subscription failures are
        /// only logged, so the object is still usable.
        /// </summary>
        [Tizen.TV.Core.Since5]
        public VoiceInteractionHandler()
        {
            try
            {
                BuildVersion();
                PrivilegeChecker.CheckVoiceInteractionPrivilege();
                BuildActionHandler();
            }
            catch(Exception e)
            {
                Log.Error(logTag, e.Message);
                throw e;
            }

            try
            {
                // Failure here is tolerated because OnInitEventReceived clears and re-inits the
                // channel whenever the init event arrives.
                MessageHandler.Init(MessageReceivedCallback, applicationId, version);
            }
            catch(Exception e)
            {
                Log.Error(logTag, e.Message);
            }

            try
            {
                ListenInitEvent();
            }
            catch(Exception e)
            {
                Log.Error(logTag, e.Message);
                // ListenInitEvent assigns receiver before its later steps, so a throw can leave a
                // half-built receiver. It is disposed and nulled so that the retry loop does not
                // mistake it for success.
                if (receiver != null)
                {
                    receiver.Dispose();
                    receiver = null;
                }
                // Retries on a background thread so the constructor returns without waiting.
                RunEventReceiverTask();
            }
        }

        /// <summary>
        /// Tries ListenInitEvent up to MAX_TRY_CNT times, sleeping 5 s before each try. Success is
        /// detected at the top of the next iteration, so a success on the tenth try simply ends the
        /// loop. The receiver field is shared with the constructor and StopListeningInitEvent,
        /// which stops this thread through JoinEventReceiverTask.
        /// </summary>
        private void RunEventReceiverTask()
        {
            eventReceiverEstablisher = new Thread(() =>
            {
                for (int cnt = 0; cnt < MAX_TRY_CNT; cnt++)
                {
                    Log.Info(logTag, "["+(cnt+1)+"/"+MAX_TRY_CNT+"]th Trials");
                    // The check comes before the sleep, so a receiver set by an earlier try ends
                    // the task without another 5 s wait.
                    if (receiver != null)
                    {
                        Log.Info(logTag, "Event Receiver Established!");
                        return;
                    }
                    try
                    {
                        Thread.Sleep(5000);
                        ListenInitEvent();
                    }
                    catch(ThreadInterruptedException ie)
                    {
                        Log.Info(logTag, "Forcely Interrupted, Quit establisher task! " + ie.Message);
                        return;
                    }
                    catch(Exception e)
                    {
                        Log.Info(logTag, e.Message);
                        // Same cleanup as in the constructor: a partly built receiver would
                        // otherwise end the loop on the next check as if it had succeeded.
                        if (receiver != null)
                        {
                            receiver.Dispose();
                            receiver = null;
                        }
                    }
                }
            });
            // A background thread does not keep the process alive if the app exits while retries
            // are pending.
            eventReceiverEstablisher.IsBackground = true;
            eventReceiverEstablisher.Start();
        }

        /// <summary>
        /// Stops the retry thread and waits for it to finish. Does nothing when none was started.
        /// </summary>
        private void JoinEventReceiverTask()
        {
            if(eventReceiverEstablisher == null)
            {
                return;
            }
            Log.Info(logTag, "Clear Establisher! ["+eventReceiverEstablisher.ThreadState+"]");
            try
            {
                // Interrupt takes effect at the thread's next blocking call, the Sleep, so Join
                // can wait for the current ListenInitEvent attempt to finish first. An exception
                // from either call is logged and the field is still cleared.
                eventReceiverEstablisher.Interrupt();
                eventReceiverEstablisher.Join();
            }
            catch(Exception e)
            {
                Log.Error(logTag, e.Message);
            }
            eventReceiverEstablisher = null;
        }


        /// <summary>
        /// Asks the other side to start delivering actions for this application id; the privilege
        /// check throws before anything is sent.
        /// </summary>
        [Tizen.TV.Core.Since5]
        public void StartListeningVoiceInteractionAction()
        {
            PrivilegeChecker.CheckVoiceInteractionPrivilege();
            MessageHandler.Send(REGISTER, applicationId);
        }

        [Tizen.TV.Core.Since5]
        public void StopListeningVoiceInteractionAction()
        {
            PrivilegeChecker.CheckVoiceInteractionPrivilege();
            MessageHandler.Send(UNREGISTER, applicationId);
        }

        private void BuildVersion()
        {
            Assembly thisAssembly = Assembly.GetExecutingAssembly();
            AssemblyName thisAssemblyName = thisAssembly.GetName();
            Version thisVersion = thisAssemblyName.Version;
            version = thisVersion.Major.ToString() + "." + thisVersion.Minor.ToString() + "." + thisVersion.Build.ToString();
            Log.Error(logTag, "[" + version+"]Initialized ["+thisAssemblyName.Name+"] from [" + Assembly.GetCallingAssembly().FullName + "]");
        }

        /// <summary>
        /// Runs on the finalizer thread. Every exception is caught and logged, because one escaping
        /// a finalizer would end the process.
        /// </summary>
        ~VoiceInteractionHandler()
        {
            Log.Error(logTag, "["+version+"]Finalized");
            try
            {
                StopListeningInitEvent();
                MessageHandler.Clear();
            }
            catch(Exception e)
            {
                Log.Error(logTag, ("["+version+"] " + e.Message));
            }
        }

        /// <summary>
        /// Subscribes to the init event and then sets up layout hooks. Both the constructor and the
        /// retry thread call it, and on failure each disposes the receiver it may leave behind.
        /// </summary>
        private void ListenInitEvent()
        {
            receiver = new EventReceiver(initEventName);
            receiver.Received += OnInitEventReceived;

            // Restores the layout listener for apps that had already requested it before this
            // (re)subscription.
            if (layoutUpdatedListening)
            {
                LayoutManager.StartListeningLayoutChanged(new UpdateLayoutEvent(SendLayoutUpdatedMessage));
            }

            LayoutManager.InitVirtualKey();
        }

        /// <summary>
        /// Called from LayoutManager on layout change; errors are logged here so that they do not
        /// propagate into LayoutManager.
        /// </summary>
        private void SendLayoutUpdatedMessage()
        {
            try
            {
                MessageHandler.Send(LAYOUT_UPDATED, applicationId);
            }
            catch(Exception e)
            {
                Log.Error(logTag, "[" + version + "]" + e.Message);
            }
        }

        /// <summary>
        /// Reverses ListenInitEvent and also stops the retry thread.
        /// </summary>
        private void StopListeningInitEvent()
        {
            LayoutManager.DestroyVirtualKey();
            LayoutManager.StopListeningLayoutChanged();
            // The retry thread is joined before receiver is read, so it cannot create a new
            // receiver after this method has disposed the old one.
            JoinEventReceiverTask();
            if (receiver == null)
            {
                Log.Info(logTag, "["+version+"]EventReceiver is not initialized");
                return;
            }
            receiver.Received -= OnInitEventReceived;
            receiver.Dispose();
            receiver = null;
        }

        /// <summary>
        /// Each init event drops the current message channel and opens a new one with the same
        /// callback, application id and version.
        /// </summary>
        private void OnInitEventReceived(object sender, EventManagerEventArgs e)
        {
            Log.Info(logTag, "["+version+"]OnInitEventReceived");
            MessageHandler.Clear();
            MessageHandler.Init(MessageReceivedCallback, applicationId, version);
        }

        /// <summary>
        /// Always reports success, whatever SelectItemByViewId does.
        /// </summary>
        private bool OnItemSelection((uint id, uint layerId, uint textId) viewId)
        {
            LayoutManager.SelectItemByViewId(viewId);
            return true;
        }

        private bool OnSetItemFocus((uint id, uint layerId, uint textId) viewId)
        {
            LayoutManager.SetItemFocusByViewId(viewId);
            return true;
        }

        /// <summary>
        /// Dispatches one incoming command by its enum name. Five actions are answered here, each
        /// with its own reply. Every other action, including ACTION_UNKNOWN for an unrecognised
        /// command, goes through actionHandler and is answered with RESULT success or not_support.
        /// </summary>
        private void MessageReceivedCallback(string receivedCommand, string receivedData)
        {
            VoiceInteractionAppAction action = VoiceInteractionTypes.GetVoiceInteractionAppAction(receivedCommand);
            if (action == VoiceInteractionAppAction.ACTION_REQUEST_APP_CONTEXT)
            {
                // Replies under the appContext key, not RESULT, with the string form of the
                // subclass's AppState.
                MessageHandler.Send(APP_CONTEXT, StateDictionary.GetStateString(AppState()));
            }
            else if (action == VoiceInteractionAppAction.ACTION_SET_LAYOUT_UPDATED_LISTENER)
            {
                // Set before the listener is attached so that later ListenInitEvent calls by any
                // instance reattach it.
                layoutUpdatedListening = true;
                LayoutManager.StartListeningLayoutChanged(new UpdateLayoutEvent(SendLayoutUpdatedMessage));
                MessageHandler.Send(RESULT, SUCCESS);
            }
            else if (action == VoiceInteractionAppAction.ACTION_SEARCH_COLLECTION)
            {
                // The Bundle is disposed once the reply string has been built, so
                // OnSearchCollection must not keep it.
                using (Bundle param = VoiceInteractionTypes.GetBundleData(receivedData))
                {
                    MessageHandler.Send(RESULT, OnSearchCollection(param));
                }
            }
            else if (action == VoiceInteractionAppAction.ACTION_REQUEST_CONTENT_CONTEXT)
            {
                string contentContext = OnRequestContentContext();
                // An empty string from the hook means "not provided": the layout data from
                // LayoutManager is sent instead. Its flag is true only when the trimmed payload
                // equals "editableContext" exactly.
                if (contentContext == string.Empty)
                {
                    contentContext = LayoutManager.GetCurrentLayoutData((CONTEXT_EDITABLE == VoiceInteractionTypes.GetStringData(receivedData)));
                }
                MessageHandler.Send(RESULT, contentContext);
            }
            else if (action == VoiceInteractionAppAction.ACTION_REQUEST_DEFAULT_VIEW_SIZE)
            {
                string viewRect = LayoutManager.GetDefaultViewSize();
                MessageHandler.Send(RESULT, viewRect);
            }
            else
            {
                // Starts true so that the reply in finally is success unless the handler returns
                // false or throws.
                var handled = true;
                try
                {
                    handled = actionHandler.InvokeHandler(action, receivedData);
                }
                catch (Exception e)
                {
                    Log.Info(logTag, "[" + version + "] Callback Exception" + e.Message);
                    handled = false;
                    throw e;
                }
                finally
                {
                    // The reply is sent even when the handler throws: in that case not_support
                    // goes out and the exception is then rethrown to the caller of this callback.
                    MessageHandler.Send(RESULT, (handled? SUCCESS : NOT_SUPPORT));
                }
            }
        }

        #region voice_app_action

        /// <summary>
        /// Reported for ACTION_REQUEST_APP_CONTEXT; the default STATE_NONE tells the other side the
        /// state is not defined.
        /// </summary>
        [Tizen.TV.Core.Since5]
        protected virtual VoiceApplicationState AppState()
        {
            return VoiceApplicationState.STATE_NONE;
        }

        /// <summary>
        /// Each bool hook's result becomes the reply: true sends success and false sends
        /// not_support, so a default of false declares the action unsupported.
        /// </summary>
        [Tizen.TV.Core.Since5]
        protected virtual bool OnPlay()
        {
            return false;
        }

        [Tizen.TV.Core.Since5]
        protected virtual bool OnStop()
        {
            return false;
        }

        [Tizen.TV.Core.Since5]
        protected virtual bool OnPause()
        {
            return false;
        }

        [Tizen.TV.Core.Since5]
        protected virtual bool OnExit()
        {
            return false;
        }
        #endregion

        #region control_operation
        [Tizen.TV.Core.Since5]
        protected virtual bool OnNavigation(VoiceNavigation vn)
        {
            return false;
        }
        /// <summary>
        /// The default forwards the ordinal as an int: ORD_THIRD passes 3, ORD_LAST passes -1, and
        /// ORD_THIS passes 0.
        /// </summary>
        [Tizen.TV.Core.Since5]
        protected virtual bool OnSelection(VoiceSelection vo)
        {
            return LayoutManager.SelectOrdinalIndexItem((int)vo);
        }
        [Tizen.TV.Core.Since5]
        protected virtual bool OnSearch(Bundle vt)
        {
            return false;
        }
        [Tizen.TV.Core.Since5]
        protected virtual bool OnTitleSelection(string title)
        {
            return false;
        }
        [Tizen.TV.Core.Since5]
        protected virtual bool OnFastForward()
        {
            return false;
        }
        [Tizen.TV.Core.Since5]
        protected virtual bool OnRewind()
        {
            return false;
        }
        [Tizen.TV.Core.Since5]
        protected virtual bool OnDefaultSearch(Bundle vt)
        {
            return false;
        }
        [Tizen.TV.Core.Since5]
        protected virtual bool OnDefaultSearchAddResult(string result)
        {
            return false;
        }
        /// <summary>
        /// The returned string is sent verbatim as the RESULT reply; the default is an empty JSON
        /// array.
        /// </summary>
        [Tizen.TV.Core.Since5]
        protected virtual string OnSearchCollection(Bundle vt)
        {
            return "[]";
        }
        [Tizen.TV.Core.Since5]
        protected virtual bool OnChangeAppState(VoiceApplicationState state)
        {
            return false;
        }
        /// <summary>
        /// The dispatcher calls only this overload, with the raw payload as stateName. Overriding
        /// either overload works, because this one forwards to the single-argument form.
        /// </summary>
        [Tizen.TV.Core.Since5]
        protected virtual bool OnChangeAppState(VoiceApplicationState state, string stateName)
        {
            return OnChangeAppState(state);
        }
        [Tizen.TV.Core.Since5]
        protected virtual bool OnChangePreviousTrack()
        {
            return false;
        }
        [Tizen.TV.Core.Since5]
        protected virtual bool OnChangeNextTrack()
        {
            return false;
        }
        [Tizen.TV.Core.Since5]
        protected virtual bool OnRestart()
        {
            return false;
        }
        [Tizen.TV.Core.Since5]
        protected virtual bool OnSkipBackward(int offsetSeconds)
        {
            return false;
        }
        [Tizen.TV.Core.Since5]
        protected virtual bool OnSkipForward(int offsetSeconds)
        {
            return false;
        }
        [Tizen.TV.Core.Since5]
        protected virtual bool OnSetPlayPosition(int position)
        {
            return false;
        }
        [Tizen.TV.Core.Since5]
        protected virtual bool OnChangeSubtitleMode(MediaFunctionMode value)
        {
            return false;
        }
        [Tizen.TV.Core.Since5]
        protected virtual bool OnChangeSuffleMode(MediaFunctionMode value)
        {
            return false;
        }
        [Tizen.TV.Core.Since5]
        protected virtual bool OnChangeScreenFitMode(MediaFunctionMode value)
        {
            return false;
        }
        [Tizen.TV.Core.Since5]
        protected virtual bool OnZoom(MediaZoomMode zoom)
        {
            return false;
        }
        [Tizen.TV.Core.Since5]
        protected virtual bool OnRotate(MediaRotateMode direction)
        {
            return false;
        }
        [Tizen.TV.Core.Since5]
        protected virtual bool OnChange360Mode(MediaFunctionMode value)
        {
            return false;
        }
        [Tizen.TV.Core.Since5]
        protected virtual bool OnChangeRepeatMode(MediaRepeatMode mode)
        {
            return false;
        }
        [Tizen.TV.Core.Since5]
        protected virtual bool OnContinueWatching()
        {
            return false;
        }
        [Tizen.TV.Core.Since5]
        protected virtual bool OnCustomAction(Bundle param)
        {
            return false;
        }
        /// <summary>
        /// Returning string.Empty lets MessageReceivedCallback fall back to LayoutManager's layout
        /// data.
        /// </summary>
        [Tizen.TV.Core.Since5]
        protected virtual string OnRequestContentContext()
        {
            return string.Empty;
        }
        [Tizen.TV.Core.Since7]
        protected virtual bool OnAdditionToList(ListItem list)
        {
            return false;
        }
        [Tizen.TV.Core.Since7]
        protected virtual bool OnRemovalFromList(ListItem list)
        {
            return false;
        }
        #endregion

        /// <summary>
        /// Registers one lambda for each action that MessageReceivedCallback does not answer
        /// itself. Parameterless lambdas ignore the payload; the others convert the raw string with
        /// VoiceInteractionTypes before calling the hook.
        /// </summary>
        private void BuildActionHandler()
        {
            actionHandler = new ActionHandler();
            actionHandler.AddActionHandler(VoiceInteractionAppAction.ACTION_PLAY, () => OnPlay());
            actionHandler.AddActionHandler(VoiceInteractionAppAction.ACTION_STOP, () => OnStop());
            actionHandler.AddActionHandler(VoiceInteractionAppAction.ACTION_PAUSE, () => OnPause());
            actionHandler.AddActionHandler(VoiceInteractionAppAction.ACTION_EXIT, () => OnExit());
            actionHandler.AddActionHandler(VoiceInteractionAppAction.ACTION_FAST_FORWARD, () => OnFastForward());
            actionHandler.AddActionHandler(VoiceInteractionAppAction.ACTION_REWIND, () => OnRewind());
            // If the override declines, NAV_PREVIOUS and NAV_NEXT fall back to LayoutManager
            // paging; every other direction keeps the false result.
            actionHandler.AddActionHandler(VoiceInteractionAppAction.ACTION_NAVIGATION, (string data) =>
            {
                VoiceNavigation navigation = VoiceInteractionTypes.GetVoiceNavigation(data);
                bool ret = OnNavigation(navigation);
                if (ret == false)
                {
                    switch (navigation)
                    {
                        case VoiceNavigation.NAV_PREVIOUS:
                            ret = LayoutManager.MovePreviousPage();
                            break;
                        case VoiceNavigation.NAV_NEXT:
                            ret = LayoutManager.MoveNextPage();
                            break;
                    }
                }
                return ret;
            }
            );
            // GetVoiceSelection uses int.Parse, so a non-numeric payload throws, and the reply
            // becomes not_support.
            actionHandler.AddActionHandler(VoiceInteractionAppAction.ACTION_SELECTION, (string data) => OnSelection(VoiceInteractionTypes.GetVoiceSelection(data)));
            actionHandler.AddActionHandler(VoiceInteractionAppAction.ACTION_TITLE_SELECTION, (string data) => OnTitleSelection(VoiceInteractionTypes.GetStringData(data)));
            actionHandler.AddActionHandler(VoiceInteractionAppAction.ACTION_DEFAULT_SEARCH, (string data) =>
            {
                bool ret = false;
                // The Bundle is disposed as soon as the hook returns; overrides must copy any
                // value they need later.
                using (Bundle param = VoiceInteractionTypes.GetBundleData(data))
                {
                    ret = OnDefaultSearch(param);
                }
                return ret;
            }
            );
            actionHandler.AddActionHandler(VoiceInteractionAppAction.ACTION_SEARCH, (string data) =>
            {
                bool ret = false;
                using (Bundle param = VoiceInteractionTypes.GetBundleData(data))
                {
                    ret = OnSearch(param);
                }
                return ret;
            }
            );
            // Passes the raw payload, untrimmed.
            actionHandler.AddActionHandler(VoiceInteractionAppAction.ACTION_DEFAULT_SEARCH_ADD_RESULT, (string data) => OnDefaultSearchAddResult(data));
            // The state is decoded from the payload, and the same untouched payload is also passed
            // as the state name.
            actionHandler.AddActionHandler(VoiceInteractionAppAction.ACTION_CHANGE_APP_STATE, (string data) => OnChangeAppState(VoiceInteractionTypes.GetApplicationState(data), data));
            actionHandler.AddActionHandler(VoiceInteractionAppAction.ACTION_MEDIA_TRACK_PREVIOUS, () => OnChangePreviousTrack());
            actionHandler.AddActionHandler(VoiceInteractionAppAction.ACTION_MEDIA_TRACK_NEXT, () => OnChangeNextTrack());
            actionHandler.AddActionHandler(VoiceInteractionAppAction.ACTION_MEDIA_RESTART, () => OnRestart());
            // GetSeconds yields 0 for an unparsable payload, so a bad offset reaches the hook as
            // 0.
            actionHandler.AddActionHandler(VoiceInteractionAppAction.ACTION_MEDIA_SKIP_BACKWARD, (string data) => OnSkipBackward(VoiceInteractionTypes.GetSeconds(data)));
            actionHandler.AddActionHandler(VoiceInteractionAppAction.ACTION_MEDIA_SKIP_FORWARD, (string data) => OnSkipForward(VoiceInteractionTypes.GetSeconds(data)));
            actionHandler.AddActionHandler(VoiceInteractionAppAction.ACTION_MEDIA_SET_PLAY_POSITION, (string data) => OnSetPlayPosition(VoiceInteractionTypes.GetSeconds(data)));
            actionHandler.AddActionHandler(VoiceInteractionAppAction.ACTION_MEDIA_SET_SUBTITLE, (string data) => OnChangeSubtitleMode(VoiceInteractionTypes.GetMediaFunctionMode(data)));
            actionHandler.AddActionHandler(VoiceInteractionAppAction.ACTION_MEDIA_SET_SHUFFLE, (string data) => OnChangeSuffleMode(VoiceInteractionTypes.GetMediaFunctionMode(data)));
            actionHandler.AddActionHandler(VoiceInteractionAppAction.ACTION_MEDIA_SET_SCREEN_FIT, (string data) => OnChangeScreenFitMode(VoiceInteractionTypes.GetMediaFunctionMode(data)));
            actionHandler.AddActionHandler(VoiceInteractionAppAction.ACTION_MEDIA_SET_ZOOM, (string data) => OnZoom(VoiceInteractionTypes.GetMediaZoomMode(data)));
            actionHandler.AddActionHandler(VoiceInteractionAppAction.ACTION_MEDIA_SET_ROTATE, (string data) => OnRotate(VoiceInteractionTypes.GetMediaRotateMode(data)));
            actionHandler.AddActionHandler(VoiceInteractionAppAction.ACTION_MEDIA_SET_360_MODE, (string data) => OnChange360Mode(VoiceInteractionTypes.GetMediaFunctionMode(data)));
            actionHandler.AddActionHandler(VoiceInteractionAppAction.ACTION_MEDIA_SET_REPEAT, (string data) => OnChangeRepeatMode(VoiceInteractionTypes.GetMediaRepeatMode(data)));
            actionHandler.AddActionHandler(VoiceInteractionAppAction.ACTION_MEDIA_CONTINUE_WATCHING, () => OnContinueWatching());
            // Both view-id actions always report success, because their handlers return true
            // unconditionally.
            actionHandler.AddActionHandler(VoiceInteractionAppAction.ACTION_ITEM_SELECTION, (string data) => OnItemSelection(VoiceInteractionTypes.GetViewId(data)));
            actionHandler.AddActionHandler(VoiceInteractionAppAction.ACTION_SET_ITEM_FOCUS, (string data) => OnSetItemFocus(VoiceInteractionTypes.GetViewId(data)));
            actionHandler.AddActionHandler(VoiceInteractionAppAction.ACTION_CUSTOM, (string data) =>
            {
                bool ret = false;
                using (Bundle param = VoiceInteractionTypes.GetBundleData(data))
                {
                    ret = OnCustomAction(param);
                }
                return ret;
            }
            );
            actionHandler.AddActionHandler(VoiceInteractionAppAction.ACTION_ADDITION_TO_LIST, (string data) => OnAdditionToList(VoiceInteractionTypes.GetVoiceListItem(data)));
            actionHandler.AddActionHandler(VoiceInteractionAppAction.ACTION_REMOVAL_FROM_LIST, (string data) => OnRemovalFromList(VoiceInteractionTypes.GetVoiceListItem(data)));
        }
    }
}
