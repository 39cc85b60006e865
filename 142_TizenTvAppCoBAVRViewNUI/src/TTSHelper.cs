/*
 * Speaks the on-screen remote's labels and hints through a Tizen TTS client in screen-reader mode,
 * building each sentence from localized resource strings, parsed XML elements or downloadable
 * button info. Every Play entry point checks the launch mode, the TTS setting and the one-shot
 * TTSSkip flag, then hands the text to Run. Run drives the lazily created client to Ready before
 * queuing text and playing it. PlayLayoutVoiceGuide can instead start a 2000 ms timer whose tick
 * either speaks at once or, while the voice-guide-playing vconf key is true, sets isPending so the
 * vconf change callback speaks later. Utterance completion restarts the ExitTimer or, after a
 * color-pad read, exits the app.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Tizen.NUI.Components;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.System;
using Tizen.Uix.Tts;
using VirtualRemoteTextResources;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    /// <summary>
    /// Process-wide singleton reached through Instance; the private constructor prevents other
    /// instances.
    /// </summary>
    class TTSHelper
    {
        /// <summary>
        /// Created eagerly at type initialization, so the vconf watch in the constructor is
        /// registered on first use of the class.
        /// </summary>
        static TTSHelper instance = new TTSHelper();
        /// <summary>
        /// Backing field for Client; stays null until the first Client access and is reset to null
        /// by OnTerminate.
        /// </summary>
        TtsClient client = null;
        /// <summary>
        /// Set by the timer tick when the system voice guide is still playing;
        /// VoiceGuidePlayingDoneCB consumes it and speaks exactly one deferred read.
        /// </summary>
        bool isPending = false;
        /// <summary>
        /// Holds the previous state reported by the most recent StateChanged event.
        /// </summary>
        private State previousState;
        internal static TTSHelper Instance { get => instance; }
        /// <summary>
        /// Name of the last button read by PlayFocusVoiceGuide; OnUtteranceCompleted uses it to
        /// keep the exit timer off after reading the Done button in the number view.
        /// </summary>
        private string CurrentFocusReadBtn = "";
        /// <summary>
        /// Compared with ResourceDef.SKIP_TTS; most entry points that find a match reset it to
        /// null, so a single skip suppresses only the next read.
        /// </summary>
        public string TTSSkip { get; set; }

        /// <summary>
        /// True between UtteranceStarted and UtteranceCompleted.
        /// </summary>
        private bool isUttPlaying = false;

        /// <summary>
        /// Set by PlayColorVoiceGuide so that the next completed utterance exits the app instead of
        /// restarting the exit timer; cleared on that exit.
        /// </summary>
        private bool isReadColorPadBtns = false;

        /// <summary>
        /// Lazily builds the client in ScreenReader mode, wires the three event handlers before
        /// Prepare so early state changes are not missed, and returns the shared instance. Run does
        /// not assume the client is Ready right after Prepare and waits for that state itself.
        /// </summary>
        TtsClient Client
        {
            get
            {
                if (client == null)
                {
                    // Only logs; the client is still created when the voice guide setting is off.
                    if (!EnviromentCheck.IsTtsOn())
                        CommLogger.Warn("the VoiceGuide option is not enabled.");
                    // If the constructor throws, client stays null and the next access retries; if
                    // a later step such as Prepare throws, the already assigned client is kept and
                    // returned.
                    try
                    {
                        client = new TtsClient() { CurrentMode = Mode.ScreenReader };
                        client.StateChanged += OnVoiceGuideStateChanged;
                        client.UtteranceStarted += OnUtteranceStarted;
                        client.UtteranceCompleted += OnUtteranceCompleted;
                        client.Prepare();
                        CommLogger.Error("New Client!!");
                    }
                    catch (Exception e)
                    {
                        CommLogger.Error(e.Message);
                    }
                }
                return client;
            }
            set => client = value;
        }
        /// <summary>
        /// Timer used to delay the layout read; at most one exists because OnStartTimer ends any
        /// previous one first.
        /// </summary>
        private Tizen.NUI.Timer VoiceGuideTimer = null;
        /// <summary>
        /// Registers the vconf watch so that the end of the system voice guide can release a read
        /// deferred by the timer tick.
        /// </summary>
        private TTSHelper()
        {
            CommLogger.Error("------ <<TTSHelper>> ------");
            setVoiceGuidePlayingDoneCB();
        }

        /// <summary>
        /// Finalizer: drops the vconf watch, unprepares the client when it is past Created and not
        /// Unavailable, then disposes it; unlike OnTerminate it does not call Stop.
        /// </summary>
        ~TTSHelper()
        {
            CommLogger.Info("------ << ~TTSHelper >> ---------");
            unsetVoiceGuidePlayingDoneCB();
            try
            {
                if (client != null)
                {
                    // Unprepare is only attempted from prepared states; Created and Unavailable
                    // clients are disposed directly.
                    if (client.CurrentState != State.Created
                        && client.CurrentState != State.Unavailable)
                    {
                        CommLogger.Debug("client.CurrentState: " + client.CurrentState.ToString());
                        client.Unprepare();
                    }
                    client.Dispose();
                    client = null;
                }
            }
            catch (Exception e)
            {
                CommLogger.Error(e.Message ?? "");
            }
        }

        /// <summary>
        /// Runs on every change of the voice-guide-playing key but acts only when isPending is set.
        /// It builds the same text as the timer tick (the XML Tts, or GetCurrentTTS for number,
        /// option and channel views), restarts the exit timer and speaks it.
        /// </summary>
        private async void VoiceGuidePlayingDoneCB(IntPtr node, IntPtr userData)
        {
            // Default text is the layout's XML Tts; the three focus-based views replace it below.
            string toSpeak = XmlParse.Instance.Tts;
            if (!Instance.isPending)
                return;

            // Cleared before speaking so later changes of the key do nothing until the timer
            // defers another read.
            Instance.isPending = false;

            if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_NUMBER
                || ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_OPTION
                || ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_CHANNEL)
            {
                // With no highlighted element nothing is spoken, and the pending flag has already
                // been cleared, so the deferred read is dropped.
                if (XmlParse.Instance.HighLight == null)
                {
                    CommLogger.Error("Focus is error, Please check your xml file!");
                    return;
                }
                toSpeak = GetCurrentTTS();
                CommLogger.Error(toSpeak ?? "");
            }
            // The exit timer is restarted before speech starts; OnUtteranceCompleted replaces it
            // once the read ends.
            ExitTimer.Instance.OnStartTimer(ResourceDef.TTSExitSeconds, ExitTimer.TimerExitType.NORMAL_EXIT);
            try
            {
                await Run(toSpeak);
            }
            catch (Exception e)
            {

                CommLogger.Error(e.Message ?? "");
            }
        }
        /// <summary>
        /// Watches the voice-guide-playing key with a zero user-data pointer;
        /// unsetVoiceGuidePlayingDoneCB removes the same callback.
        /// </summary>
        public unsafe void setVoiceGuidePlayingDoneCB()
        {
            Vconf.NotifyKeyChanged("memory/tts/engine/voice-guide-playing", VoiceGuidePlayingDoneCB, (IntPtr)0);
        }
        public void unsetVoiceGuidePlayingDoneCB()
        {
            Vconf.IgnoreKeyChanged("memory/tts/engine/voice-guide-playing", VoiceGuidePlayingDoneCB);
        }
        /// <summary>
        /// Tick handler for VoiceGuideTimer. A vconf read result of 0 means the read worked. If the
        /// key says the voice guide is playing, the read is deferred through isPending; otherwise
        /// it is spoken now. Returning true would normally keep an NUI timer running, but
        /// OnEndTimer has already stopped and disposed it, so each started timer acts once.
        /// </summary>
        private bool OnVoiceGuideTimerEvent(object sender, Tizen.NUI.Timer.TickEventArgs exception)
        {
            bool isPlaying = false;
            CommLogger.Error("voice guide timer expired");
            int nRet = Vconf.GetBool("memory/tts/engine/voice-guide-playing", out isPlaying);
            if (nRet == 0 && isPlaying)
            {
                CommLogger.Error("voice guide is working, pending");
                // PlayLayoutVoiceGuide reaches the timer without clearing a SKIP_TTS value, so it
                // is cleared here to let the deferred read through.
                Instance.TTSSkip = null;
                Instance.isPending = true;
            }
            else
            {
                string toSpeak = XmlParse.Instance.Tts;
                if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_NUMBER
                    || ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_OPTION
                    || ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_CHANNEL)
                {
                    if (XmlParse.Instance.HighLight == null)
                    {
                        CommLogger.Error("Focus is error, Please check your xml file!");
                        // Returning false stops the timer but leaves VoiceGuideTimer set; the next
                        // OnStartTimer or OnEndTimer disposes it.
                        return false;
                    }
                    toSpeak = GetCurrentTTS();
                    CommLogger.Error(toSpeak ?? "");
                }
                // Same exit-timer restart as the deferred path, so both paths leave the exit timer
                // in the same state.
                ExitTimer.Instance.OnStartTimer(ResourceDef.TTSExitSeconds, ExitTimer.TimerExitType.NORMAL_EXIT);
                try
                {
                    Run(toSpeak);
                }
                catch (Exception e)
                {

                    CommLogger.Error(e.Message ?? "");
                }
            }
            // Reached on both branches, so the timer is torn down whether the read was spoken or
            // deferred.
            OnEndTimer();
            return true;
        }
        /// <summary>
        /// Unhooks the tick handler before stopping and disposing, then clears the field; does
        /// nothing when no timer exists.
        /// </summary>
        public void OnEndTimer()
        {
            if (VoiceGuideTimer != null)
            {
                CommLogger.Error("End Voice Guide Timer");
                VoiceGuideTimer.Tick -= OnVoiceGuideTimerEvent;
                VoiceGuideTimer.Stop();
                VoiceGuideTimer.Dispose();
                VoiceGuideTimer = null;
            }
        }

        /// <summary>
        /// Replaces any running timer, so only one delayed read is ever scheduled; ms is the delay
        /// in milliseconds, 2000 when called from PlayLayoutVoiceGuide.
        /// </summary>
        public void OnStartTimer(uint ms)
        {
            if (VoiceGuideTimer != null)
            {
                OnEndTimer();
            }
            CommLogger.Error($"Start Voice Guide Timer: {ms}ms");
            VoiceGuideTimer = new Tizen.NUI.Timer(ms);
            VoiceGuideTimer.Tick += OnVoiceGuideTimerEvent;
            VoiceGuideTimer.Start();
        }

        /// <summary>
        /// Releases the client: unprepare when prepared, then Stop, Dispose and null. A later
        /// Client access builds a fresh client and re-registers its events. Exceptions are logged,
        /// and the field is left unchanged when one occurs before it is nulled.
        /// </summary>
        public void OnTerminate()
        {
            CommLogger.Info("------ << OnTerminate >> ---------");
            try
            {
                if (client != null)
                {
                    if (client.CurrentState != State.Created
                        && client.CurrentState != State.Unavailable)
                    {
                        CommLogger.Debug("client.CurrentState: " + client.CurrentState.ToString());
                        client.Unprepare();
                    }
                    client.Stop();
                    client.Dispose();
                    client = null;
                }
            }
            catch (Exception e)
            {
                CommLogger.Error(e.Message ?? "");
            }
        }
        private void OnUtteranceStarted(object sender, UtteranceEventArgs e)
        {
            isUttPlaying = true;
            CommLogger.Info("Start");
        }
        /// <summary>
        /// Decides what happens after a read ends: nothing if the app is already exiting, an input
        /// exit timer for channel input, no timer after reading the number-pad Done button, an
        /// immediate exit after a color-pad read, and the normal exit timer otherwise.
        /// </summary>
        private void OnUtteranceCompleted(object sender, UtteranceEventArgs e)
        {
            CommLogger.Info("Completed");
            isUttPlaying = false;
            // The read-complete event is raised before the exit check, so listeners hear about
            // every completion even during exit.
            EventMgr.Instance.OnTtsReadCompleteEvent();

            if (CheckApi.IsExit)
            {
                CommLogger.Info("already exit");
                return;
            }

            if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_CHANNEL
                && CheckApi.IsChannelInput)
            {
                // Channel input uses the longer input timeout with MBR_INPUT_EXIT instead of the
                // normal exit.
                ExitTimer.Instance.OnStartTimer(ResourceDef.InputSeconds, ExitTimer.TimerExitType.MBR_INPUT_EXIT);
            }
            else
            {
                if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_NUMBER
                    && CurrentFocusReadBtn == ResourceDef.BtnDone)
                {
                    // No exit timer is started here, so the view stays open after the Done button
                    // is announced.
                    CommLogger.Error("Current reading is Done button!");
                }
                else if (!isReadColorPadBtns)
                {
                    ExitTimer.Instance.OnStartTimer(ResourceDef.ExitSeconds, ExitTimer.TimerExitType.NORMAL_EXIT);
                }
                else
                {   // exit here
                    // Color-pad reads end the app: the exit event is sent,
                    // CheckApi.SetPadShowVconf is given 0 and the flag is reset so a later read
                    // does not exit again.
                    EventMgr.Instance.OnPlayExitEvent(ResourceDef.EXIT_REASON_ETC);
                    CheckApi.SetPadShowVconf(0);
                    isReadColorPadBtns = false;
                }
            }
        }

        /// <summary>
        /// Only logs transitions; a move from Playing back to Ready is reported as a cancel.
        /// </summary>
        private void OnVoiceGuideStateChanged(object sender, StateChangedEventArgs e)
        {
            CommLogger.Info($"Current : {e.Current} Prev : {e.Previous}");
            previousState = e.Previous;
            if (e.Current == State.Playing)
            {
                CommLogger.Info("VoiceGuide was Playing");
            }
            else if (e.Current == State.Ready && e.Previous == State.Playing)
            {
                CommLogger.Info("VoiceGuide was canceled");
            }
        }

        /// <summary>
        /// Generic speech entry point. Guards run in this order: preload launch mode, TTS off, skip
        /// flag, empty text. Because the skip check comes before the empty check, an empty string
        /// still consumes a pending SKIP_TTS. Errors from Run are logged, not rethrown to the
        /// caller.
        /// </summary>
        public async void PlayVoiceGuide(string toSpeak)
        {
            if (EntryParameters.launch_mode == "init")
            {
                CommLogger.Error("app is preloading, do not read string");
                return;
            }
            if (!EnviromentCheck.IsTtsOn())
            {
                CommLogger.Error("tts On is false do nothing");
                return;
            }
            if (Instance.TTSSkip == ResourceDef.SKIP_TTS)
            {
                CommLogger.Error("tts skip no need to reading");
                // Consumed here, so only the one read that sees SKIP_TTS is skipped.
                Instance.TTSSkip = null;
                return;
            }
            if (toSpeak == null || toSpeak == "")
            {
                CommLogger.Error("tts On is false do nothing");
                return;
            }

            try
            {
                await Run(toSpeak);
            }
            catch (Exception e)
            {
                CommLogger.Error(e.Message ?? "");
            }
        }

        /// <summary>
        /// Builds "prefix + focused label". For downloadable pads the prefix is the option-pad
        /// resource string followed by a space and the label comes from ButtonInfo; otherwise the
        /// prefix is the XML Tts and the label comes from the XML element. The remembered focus in
        /// KeyMemory is used only when its stored pad type equals the current realPadType.
        /// </summary>
        private string GetCurrentTTS()
        {
            string toSpeak;

            string type, recentFocus;
            // The KeyMemory key depends on the current view type.
            string filename = CheckApi.GetFileType(ViewTypes.viewType);
            if (KeyPadCheck.IsSupportDownloadAble)
            {
                toSpeak = VirtualRemoteTextResources.Resources.ResourceManager.GetString(
                            "TV_SID_CONTROL_CBSEP_ON_SCREEN_OPTION_PAD", VirtualRemoteTextResources.Resources.Culture);
                toSpeak += " ";
                ButtonInfo ele = null;

                if (KeyMemory.GetMemory(in filename, out type, out recentFocus))
                {
                    // Example: memory returns type "NUM_PIN" with a focus name while realPadType
                    // is different, so the default focus is read instead of the remembered one.
                    if (type != null && recentFocus != null && ViewTypes.realPadType == type)
                    {
                        ele = LayoutInfomation.Instance.ButtonDictionary.GetBtnInfo(recentFocus);
                    }
                    else
                    {
                        ele = LayoutInfomation.Instance.ButtonDictionary.GetBtnInfo(LayoutInfomation.Instance.DefaultFocus);
                    }
                }
                else
                {
                    ele = LayoutInfomation.Instance.ButtonDictionary.GetBtnInfo(LayoutInfomation.Instance.DefaultFocus);
                }

                if (ele == null)
                {
                    CommLogger.Error("Error Button Info " + LayoutInfomation.Instance.DefaultFocus + "!!");
                    // Without button info the result is only the prefix and its trailing space.
                    return toSpeak;
                }
                toSpeak += ele.Tts;

                CommLogger.Error(toSpeak + ", " + ele.Tts);
                return toSpeak;
            }

            XmlParse.CXmlElment elm = null;
            // When the remembered focus applies but is missing from the dictionary, elm stays null
            // and the code does not fall back to HighLight.
            if (KeyMemory.GetMemory(in filename, out type, out recentFocus)
                && type != null && recentFocus != null && ViewTypes.realPadType == type)
            {
                if (recentFocus != null && XmlParse.Instance.ElmentDictionary.ContainsKey(recentFocus))
                {
                    elm = XmlParse.Instance.ElmentDictionary[recentFocus];
                }
            }
            else
            {
                if (XmlParse.Instance.HighLight != null && XmlParse.Instance.ElmentDictionary.ContainsKey(XmlParse.Instance.HighLight))
                {
                    elm = XmlParse.Instance.ElmentDictionary[XmlParse.Instance.HighLight];
                }
            }

            // Falls back to the layout's XML Tts alone when no element can be resolved.
            if (elm == null)
            {
                CommLogger.Error("Focus is error, Please check your xml file!");
                return XmlParse.Instance.Tts;
            }

            // Label priority is the element's Tts, then its Title, then its Text.
            string Title = null;
            if (elm.Tts != null)
            {
                Title = elm.Tts;
            }
            else if (elm.Title != null)
            {
                Title = elm.Title;
            }
            else
            {
                Title = elm.Text;
            }

            CommLogger.Error(XmlParse.Instance.Tts + " " + Title);
            toSpeak = XmlParse.Instance.Tts + " " + Title;
            return toSpeak;
        }

        /// <summary>
        /// Reads the whole layout when it is shown. Setting views are not read, and XML Tts is
        /// required unless the pad is downloadable. A skip request or one of four numeric pad types
        /// delays the read through the 2000 ms timer instead of speaking now. Otherwise the text is
        /// a base string, rebuilt with focus and navigation hints for number, option and channel
        /// views or extended with a hold-to-exit hint for playback, then spoken after the exit
        /// timer is restarted.
        /// </summary>
        public async void PlayLayoutVoiceGuide()
        {
            CommLogger.Error("");
            if (EntryParameters.launch_mode == "init")
            {
                CommLogger.Error("app is preloading, do not read string");
                return;
            }
            if (!EnviromentCheck.IsTtsOn())
            {
                CommLogger.Error("tts On is false do nothing");
                return;
            }
            if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_SETTING)
            {
                CommLogger.Error("not read here!");
                return;
            }
            // Downloadable pads take their text from resources and ButtonInfo, so missing XML Tts
            // only matters for XML pads.
            if (XmlParse.Instance.Tts == null && !KeyPadCheck.IsSupportDownloadAble)
            {
                CommLogger.Error("tts content null!!");
                return;
            }

            // TTSSkip is not cleared on this path; the timer tick clears it when it defers to the
            // voice guide.
            if (Instance.TTSSkip == ResourceDef.SKIP_TTS
                || ViewTypes.realPadType == "NUM_PIN"
                || ViewTypes.realPadType == "NUM_IP"
                || ViewTypes.realPadType == "NUM_SPIN"
                || ViewTypes.realPadType == "NUM_ZIP")
            {
                OnStartTimer(2000);
                return;
            }

            // Views other than the four handled below are read with just this base text.
            string toSpeak = "";
            if (!KeyPadCheck.IsSupportDownloadAble)
            {
                toSpeak = XmlParse.Instance.Tts;
            }
            else
            {
                toSpeak = VirtualRemoteTextResources.Resources.ResourceManager.GetString(
                            "TV_SID_CONTROL_CBSEP_ON_SCREEN_OPTION_PAD", VirtualRemoteTextResources.Resources.Culture);
            }
            if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_NUMBER
                || ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_OPTION
                || ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_CHANNEL)
            {
                // Downloadable pads resolve focus through ButtonInfo, so a missing HighLight only
                // stops XML pads.
                if (XmlParse.Instance.HighLight == null && !KeyPadCheck.IsSupportDownloadAble)
                {
                    CommLogger.Error("Focus is error, Please check your xml file!");
                    return;
                }

                // Replaces the base text completely, since GetCurrentTTS already starts with the
                // same prefix.
                toSpeak = GetCurrentTTS();

                toSpeak += ",";

                // The number view hints both pad switches with separate sentences; the option view
                // hints only the switch up to the numeric pad.
                if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_NUMBER)
                {
                    toSpeak += VirtualRemoteTextResources.Resources.ResourceManager.GetString(
                                "COM_TV_SID_BUTTON", VirtualRemoteTextResources.Resources.Culture);
                    toSpeak += ". ";
                    toSpeak += VirtualRemoteTextResources.Resources.ResourceManager.GetString(
                                "TV_SID_CONTROL_CBNOV_TO_SWITCH_SETTING_PAD_UP", VirtualRemoteTextResources.Resources.Culture) + " ";
                    toSpeak += ". ";

                    toSpeak += VirtualRemoteTextResources.Resources.ResourceManager.GetString(
                                "TV_SID_CONTROL_CBNOV_SWITCH_OPTION_PAD_DOWN", VirtualRemoteTextResources.Resources.Culture) + ". ";
                }
                else if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_OPTION)
                {
                    toSpeak += VirtualRemoteTextResources.Resources.ResourceManager.GetString(
                                "COM_TV_SID_BUTTON", VirtualRemoteTextResources.Resources.Culture);
                    toSpeak += ". ";
                    toSpeak += VirtualRemoteTextResources.Resources.ResourceManager.GetString(
                               "COM_TV_SID_CONTROL_CBNOV_TO_SWITCH_NUMERIC_PAD_UP", VirtualRemoteTextResources.Resources.Culture);
                }

                // The color-mode hint is built by putting the second string, with a period added,
                // in place of "{0}" in the first; it is left out when either resource is missing.
                if (CheckApi.isSupportDefaultColorMode)
                {
                    string tmp = VirtualRemoteTextResources.Resources.ResourceManager.GetString(
                                "COM_SID_CONTROLUI_MIX_CCOCT_CHANGE_TO_CLOR_PAD_PRESS_BUTTON", VirtualRemoteTextResources.Resources.Culture);
                    string tmp1 = VirtualRemoteTextResources.Resources.ResourceManager.GetString(
                                "COM_SID_CONTROLUI_CCOCT_SETTING_NUMBER_COLOR", VirtualRemoteTextResources.Resources.Culture)
                                + ".";
                    if (tmp != null && tmp1 != null)
                    {
                        tmp = tmp.Replace("{0}", tmp1);
                        toSpeak += tmp;
                    }
                }
                CommLogger.Error(toSpeak ?? "");
            }
            else if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_PLAYBACK)
            {
                string withToken = VirtualRemoteTextResources.Resources.ResourceManager.GetString(
                          "TV_SID_TEHSERO_MIX_PRESS_HOLD_EXIT_CURRENT_SCREEN", VirtualRemoteTextResources.Resources.Culture);
                withToken = withToken.Replace("{0}", VirtualRemoteTextResources.Resources.ResourceManager.GetString(
                                        "SID_RETURN", VirtualRemoteTextResources.Resources.Culture));
                toSpeak += withToken;
            }

            // Set before speech; OnUtteranceCompleted replaces it with the timer that fits the
            // view once the read ends.
            ExitTimer.Instance.OnStartTimer(ResourceDef.TTSExitSeconds, ExitTimer.TimerExitType.NORMAL_EXIT);
            try
            {
                await Run(toSpeak);
            }
            catch (Exception e)
            {
                CommLogger.Error(e.Message ?? "");
            }
        }

        /// <summary>
        /// Announces a color-pad button, only in the color view. The color-pad flag and the input
        /// exit timer are set before PlayVoiceGuide runs its own guards, so they stay set even if
        /// that call ends up not speaking.
        /// </summary>
        public void PlayColorVoiceGuide(string name)
        {
            if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_COLOR)
            {
                if (!EnviromentCheck.IsTtsOn())
                {
                    CommLogger.Error("tts On is false do nothing");
                    return;
                }
                if (name == null || name == "")
                {
                    CommLogger.Error("tts content null!!");
                    return;
                }
                if (Instance.TTSSkip == ResourceDef.SKIP_TTS)
                {
                    CommLogger.Error("tts skip no need to reading!!");
                    Instance.TTSSkip = null;
                    return;
                }

                isReadColorPadBtns = true;
                ExitTimer.Instance.OnStartTimer(ResourceDef.InputSeconds, ExitTimer.TimerExitType.MBR_INPUT_EXIT);

                string toSpeak = "";
                switch (name)
                {
                    // C_MORE_INFO_BTN and unknown names leave the color word empty, so only a
                    // space and the button word are read.
                    case "C_MORE_INFO_BTN":
                        break;

                    case "C_COLOR_RED_BTN":
                        toSpeak = VirtualRemoteTextResources.Resources.ResourceManager.GetString(
                                    "SID_VOICE_RED", VirtualRemoteTextResources.Resources.Culture);
                        break;
                    case "C_COLOR_YELLOW_BTN":
                        toSpeak = VirtualRemoteTextResources.Resources.ResourceManager.GetString(
                                    "SID_VOICE_YELLOW", VirtualRemoteTextResources.Resources.Culture);
                        break;
                    case "C_COLOR_GREEN_BTN":
                        toSpeak = VirtualRemoteTextResources.Resources.ResourceManager.GetString(
                                    "SID_VOICE_GREEN", VirtualRemoteTextResources.Resources.Culture);
                        break;
                    case "C_COLOR_BLUE_BTN":
                        toSpeak = VirtualRemoteTextResources.Resources.ResourceManager.GetString(
                                    "SID_VOICE_BLUE", VirtualRemoteTextResources.Resources.Culture);
                        break;
                    default:
                        break;
                }
                // Appending a null resource string leaves toSpeak unchanged, since string
                // concatenation treats null as empty.
                toSpeak += " ";
                toSpeak += VirtualRemoteTextResources.Resources.ResourceManager.GetString(
                                        "COM_TV_SID_BUTTON", VirtualRemoteTextResources.Resources.Culture);
                PlayVoiceGuide(toSpeak);
            }
        }

        /// <summary>
        /// Announces a playback control, only in the playback view; C_RETURN_BTN and unknown names
        /// read just a space and the button word.
        /// </summary>
        public void PlayPlayBackVoiceGuide(string name)
        {
            if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_PLAYBACK)
            {
                if (!EnviromentCheck.IsTtsOn())
                {
                    CommLogger.Error("tts On is false do nothing");
                    return;
                }
                if (name == null || name == "")
                {
                    CommLogger.Error("tts content null!!");
                    return;
                }
                if (Instance.TTSSkip == ResourceDef.SKIP_TTS)
                {
                    CommLogger.Error("tts skip no need to reading!!");
                    Instance.TTSSkip = null;
                    return;
                }

                string toSpeak = "";
                switch (name)
                {
                    case "C_FAST_REWIND_BTN":
                        toSpeak = VirtualRemoteTextResources.Resources.ResourceManager.GetString(
                                    "TV_VOICE_REWIND", VirtualRemoteTextResources.Resources.Culture);
                        break;
                    case "C_FAST_FORWARD_BTN":
                        toSpeak = VirtualRemoteTextResources.Resources.ResourceManager.GetString(
                                    "TV_VOICE_FAST_FORWARD", VirtualRemoteTextResources.Resources.Culture);
                        break;
                    case "C_PREV_BTN":
                        toSpeak = VirtualRemoteTextResources.Resources.ResourceManager.GetString(
                                    "COM_SID_PREVIOUS", VirtualRemoteTextResources.Resources.Culture);
                        break;
                    case "C_NEXT_BTN":
                        toSpeak = VirtualRemoteTextResources.Resources.ResourceManager.GetString(
                                    "COM_SID_NEXT", VirtualRemoteTextResources.Resources.Culture);
                        break;
                    case "C_RETURN_BTN":
                        break;
                    case "PLAY_BTN":
                        toSpeak = VirtualRemoteTextResources.Resources.ResourceManager.GetString(
                                    "SID_PLAY", VirtualRemoteTextResources.Resources.Culture);
                        break;
                    case "PAUSE_BTN":
                        toSpeak = VirtualRemoteTextResources.Resources.ResourceManager.GetString(
                                    "SID_PAUSE", VirtualRemoteTextResources.Resources.Culture);
                        break;
                    default:
                        break;
                }

                toSpeak += " ";
                toSpeak += VirtualRemoteTextResources.Resources.ResourceManager.GetString(
                                "COM_TV_SID_BUTTON", VirtualRemoteTextResources.Resources.Culture);
                PlayVoiceGuide(toSpeak);
            }
        }

        /// <summary>
        /// Reads a digit button as "digit,button" and, unlike the color and playback readers, works
        /// in every view. The skip flag is consumed here, so PlayVoiceGuide's own skip check then
        /// passes.
        /// </summary>
        public void PlaySecretVoiceGuide(string name)
        {
            CommLogger.Error("");
            if (!EnviromentCheck.IsTtsOn())
            {
                CommLogger.Error("tts On is false do nothing");
                return;
            }
            if (name == null || name == "")
            {
                CommLogger.Error("tts content null!!");
                return;
            }
            if (Instance.TTSSkip == ResourceDef.SKIP_TTS)
            {
                CommLogger.Error("tts skip no need to reading!!");
                Instance.TTSSkip = null;
                return;
            }

            string toSpeak = "";
            switch (name)
            {
                case "NUM0_BTN":
                    toSpeak = VirtualRemoteTextResources.Resources.ResourceManager.GetString(
                                    "TV_SID_TTS_ZERO", VirtualRemoteTextResources.Resources.Culture);
                    break;
                case "NUM1_BTN":
                    toSpeak = VirtualRemoteTextResources.Resources.ResourceManager.GetString(
                                    "TV_SID_POPUP_INDEX_ONE", VirtualRemoteTextResources.Resources.Culture);
                    break;
                case "NUM2_BTN":
                    toSpeak = VirtualRemoteTextResources.Resources.ResourceManager.GetString(
                                    "TV_SID_POPUP_INDEX_TWO", VirtualRemoteTextResources.Resources.Culture);
                    break;
                case "NUM3_BTN":
                    toSpeak = VirtualRemoteTextResources.Resources.ResourceManager.GetString(
                                    "TV_SID_POPUP_INDEX_THREE", VirtualRemoteTextResources.Resources.Culture);
                    break;
                case "NUM4_BTN":
                    toSpeak = VirtualRemoteTextResources.Resources.ResourceManager.GetString(
                                    "TV_SID_POPUP_INDEX_FOUR", VirtualRemoteTextResources.Resources.Culture);
                    break;
                case "NUM5_BTN":
                    toSpeak = VirtualRemoteTextResources.Resources.ResourceManager.GetString(
                                    "TV_SID_POPUP_INDEX_FIVE", VirtualRemoteTextResources.Resources.Culture);
                    break;
                case "NUM6_BTN":
                    toSpeak = VirtualRemoteTextResources.Resources.ResourceManager.GetString(
                                    "COM_MAPP_SID_REMOTE_SIX", VirtualRemoteTextResources.Resources.Culture);
                    break;
                case "NUM7_BTN":
                    toSpeak = VirtualRemoteTextResources.Resources.ResourceManager.GetString(
                                    "COM_MAPP_SID_REMOTE_SEVEN", VirtualRemoteTextResources.Resources.Culture);
                    break;
                case "NUM8_BTN":
                    toSpeak = VirtualRemoteTextResources.Resources.ResourceManager.GetString(
                                    "COM_MAPP_SID_REMOTE_EIGHT", VirtualRemoteTextResources.Resources.Culture);
                    break;
                case "NUM9_BTN":
                    toSpeak = VirtualRemoteTextResources.Resources.ResourceManager.GetString(
                                    "COM_MAPP_SID_REMOTE_NINE", VirtualRemoteTextResources.Resources.Culture);
                    break;
                default:
                    break;
            }
            // Unknown names leave the digit empty, so the text starts with the comma.
            toSpeak += ",";
            toSpeak += VirtualRemoteTextResources.Resources.ResourceManager.GetString(
                                    "COM_TV_SID_BUTTON", VirtualRemoteTextResources.Resources.Culture);
            PlayVoiceGuide(toSpeak);
        }
        /// <summary>
        /// Composes the text for a settings item and returns it; it is spoken only when play is
        /// true. Layout: optional "title, ", then the list-edit label or a subtitle, then either ",
        /// item. index of count. " or ", disabled.". An empty string is returned when TTS is off or
        /// currentData is null.
        /// </summary>
        public string PlaySettingElementsGuide(in EntityData ItemData, bool disabled = false, bool play = false, bool playTitle = true)
        {
            if (!EnviromentCheck.IsTtsOn())
            {
                return "";
            }
            if (ItemData.currentData == null)
            {
                CommLogger.Error("Current Data is null!");
                return "";
            }
            string toSpeak = "";
            if (playTitle)
            {
                toSpeak += (ItemData.currentData.title == null ? "" : ItemData.currentData.title);
                toSpeak += ", ";
            }

            // The list-edit entity gets a fixed resource label instead of a subtitle.
            if (ItemData.entity.ID == ResourceDef.ListEditEntityId)
            {
                toSpeak += VirtualRemoteTextResources.Resources.ResourceManager.GetString(
                          "TV_SID_HOME_CBAUG_LIST_EIDT", VirtualRemoteTextResources.Resources.Culture);
            }
            else
            {
                // The extension JSON decides the subtitle source: when support_marker is true,
                // subtitle_tts is read instead of the plain subtitle.
                bool isSupportMarket = ((Newtonsoft.Json.Linq.JToken)ItemData.currentData.@extension).Value<bool>("support_marker");
                CommLogger.Error($"isSupportMarket: {ItemData?.entity?.ID}, {isSupportMarket} ");
                if (!isSupportMarket)
                {
                    toSpeak += ItemData.currentData.subtitle == null ? "" : ItemData.currentData.subtitle;
                }
                else
                {
                    string toSpeak1 = ((Newtonsoft.Json.Linq.JToken)ItemData.currentData.@extension).Value<string>("subtitle_tts");
                    toSpeak += toSpeak1 == null ? "" : toSpeak1;
                }
            }

            if (!disabled)
            {
                toSpeak += ", ";
                toSpeak += VirtualRemoteTextResources.Resources.ResourceManager.GetString(
                            "COM_ITEM", VirtualRemoteTextResources.Resources.Culture) + ". ";
                // Position is one-based. Example: five elements with CurrentElement at array index
                // 2 gives index 3 and count 5, so "{0}" becomes 3 and "{1}" becomes 5. An element
                // not in the array gives IndexOf -1, so index 0.
                int index = System.Array.IndexOf(ItemData.entity.Elements, ItemData.entity.CurrentElement) + 1;
                int count = ItemData.entity.Elements.Length;
                string index_count = VirtualRemoteTextResources.Resources.ResourceManager.GetString(
                            "COM_TV_SID_MIX_OF", VirtualRemoteTextResources.Resources.Culture);
                index_count = index_count.Replace("{0}", string.Format("{0}", index));
                index_count = index_count.Replace("{1}", string.Format("{0}", count));
                toSpeak += index_count + ". ";
            }
            else
            {
                toSpeak += ", ";
                toSpeak += VirtualRemoteTextResources.Resources.ResourceManager.GetString(
                            "TV_SID_DISABLED", VirtualRemoteTextResources.Resources.Culture) + ".";
            }

            if (play)
            {
                PlayVoiceGuide(toSpeak);
            }
            return toSpeak;
        }

        /// <summary>
        /// Reads the newly focused button and records it in CurrentFocusReadBtn. The toggle-color
        /// button reads a switch message chosen by view and European model; other buttons read
        /// ButtonInfo Tts on downloadable pads or the XML label plus the button word. In the
        /// channel view the Done button is replaced by the enter-number prompt. A null result is
        /// logged and not spoken.
        /// </summary>
        public async void PlayFocusVoiceGuide(string name)
        {
            if (EntryParameters.launch_mode == "init")
            {
                CommLogger.Error("app is preloading, do not read string");
                return;
            }
            if (!EnviromentCheck.IsTtsOn())
            {
                CommLogger.Error("tts On is false do nothing");
                return;
            }
            if (name == null || name == "")
            {
                CommLogger.Error("tts content null!!");
                return;
            }
            if (Instance.TTSSkip == ResourceDef.SKIP_TTS)
            {
                CommLogger.Error("tts skip no need to reading!!");
                Instance.TTSSkip = null;
                return;
            }
            // Recorded only after the guards pass, so skipped reads do not change which button
            // OnUtteranceCompleted checks.
            CurrentFocusReadBtn = name;
            string toSpeak = null;
            if (name == ResourceDef.BtnToggleColor)
            {
                if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_NUMBER)
                {
                    if (EnviromentCheck.IsEuropeanModel())
                    {
                        toSpeak = VirtualRemoteTextResources.Resources.ResourceManager.GetString(
                                    "TV_SID_VIRTUALKEY_CHANGE_TO_ONSCREEN_COLORPAD_PRESS_MSG",
                                    VirtualRemoteTextResources.Resources.Culture);
                    }
                    else
                    {
                        toSpeak = VirtualRemoteTextResources.Resources.ResourceManager.GetString(
                                    "TV_SID_VIRTUALKEY_CHANGE_TO_ONSCREEN_KEYPAD_PRESS_MSG",
                                    VirtualRemoteTextResources.Resources.Culture);
                    }
                }
                else
                {
                    toSpeak = VirtualRemoteTextResources.Resources.ResourceManager.GetString(
                                "TV_SID_VIRTUALKEY_CHANGE_TO_ONSCREEN_NUMBERPAD_PRESS_MSG",
                                VirtualRemoteTextResources.Resources.Culture);
                }
            }
            else
            {
                if (KeyPadCheck.IsSupportDownloadAble)
                {
                    ButtonInfo btnInfo = LayoutInfomation.Instance.ButtonDictionary.GetBtnInfo(name);
                    if (btnInfo == null)
                    {
                        CommLogger.Error("Error Button Info " + name + "!!");
                        // Unknown buttons on downloadable pads end the call without speaking.
                        return;
                    }
                    toSpeak = btnInfo.Tts;
                }
                else
                {
                    XmlParse.CXmlElment elm = null;
                    CommLogger.Error(name ?? "");
                    try
                    {
                        // The dictionary indexer throws for an unknown name; the catch below logs
                        // it, toSpeak stays null and the null check later ends the call.
                        elm = XmlParse.Instance.ElmentDictionary[name];
                        if (elm.Tts != null)
                        {
                            toSpeak = elm.Tts;
                        }
                        else if (elm.Title != null)
                        {
                            toSpeak = elm.Title;
                        }
                        else
                        {
                            toSpeak = elm.Text;
                        }
                        toSpeak += ",";
                        toSpeak += VirtualRemoteTextResources.Resources.ResourceManager.GetString(
                                        "COM_TV_SID_BUTTON", VirtualRemoteTextResources.Resources.Culture);
                    }
                    catch (Exception e)
                    {
                        CommLogger.Error(e.Message ?? "");
                    }
                }
            }
            // Applied after the lookup, so it overrides whatever label the Done button produced.
            if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_CHANNEL)
            {
                if (name == ResourceDef.BtnDone)
                {
                    toSpeak = VirtualRemoteTextResources.Resources.ResourceManager.GetString(
                                    "COM_SID_SIGANGE_ENTER_NUMBER", VirtualRemoteTextResources.Resources.Culture);

                }
            }
            CommLogger.Error("TTS: " + toSpeak);
            if (toSpeak == null)
            {
                CommLogger.Error("TTS error null read, Please check xml file Or resource file!");
                return;
            }
            try
            {
                await Run(toSpeak);
            }
            catch (Exception e)
            {
                CommLogger.Error(e.Message ?? "");
            }
        }
        /// <summary>
        /// Brings the client to Ready and plays one text. A Created client is prepared; every other
        /// state, Ready included, goes through Stop so the new text interrupts any current read. If
        /// the client is still not Ready it waits up to ten polls, and if it is Ready afterwards
        /// the text is queued and played. Exceptions are logged and not rethrown, so callers' catch
        /// blocks rarely see them.
        /// </summary>
        async Task Run(string contents)
        {
            try
            {
                CommLogger.Info(contents);
                CommLogger.Info("currentState: " + Client.CurrentState.ToString());
                switch (Client.CurrentState)
                {
                    case State.Created:
                        Client.Prepare();
                        break;
                    case State.Playing:
                    case State.Paused:
                        Client.Stop();
                        break;
                    default:
                        Client.Stop();
                        break;
                }
                // The state is read again after Prepare or Stop, since the switch does not itself
                // leave the client Ready.
                if (Client.CurrentState != State.Ready)
                {
                    await WaitFlag(10);
                }
                // Still not Ready after the wait means the text is dropped, with only a debug log.
                if (Client.CurrentState == State.Ready)
                {
                    Client.AddText(contents, null, 0, 0);
                    Client.Play();
                }
                else
                {
                    CommLogger.Debug("tts is not played in current state: " + Client.CurrentState.ToString());
                }
            }
            catch (Exception e)
            {
                CommLogger.Error(e.Message);
            }
        }

        /// <summary>
        /// Polls the client state once per second, sleeping before each check, and returns as soon
        /// as it is Ready or after times checks. With times 10 it returns after about 10 seconds at
        /// most. It does not signal a timeout; Run checks the state again itself.
        /// </summary>
        private async Task WaitFlag(int times)
        {
            int count = 0;
            while (true)
            {
                CommLogger.Debug("Wait currentState: " + Client.CurrentState.ToString() + " /count: " + count.ToString());
                await Task.Delay(1000);
                ++count;
                if (Client.CurrentState == State.Ready)
                {
                    break;
                }
                if (count == times)
                {
                    CommLogger.Debug("count : " + times.ToString() + "   expired");
                    break;
                }
            }
        }
    }
}
