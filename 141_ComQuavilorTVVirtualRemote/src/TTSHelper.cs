/*
 * Speaks screen-reader text for the virtual remote through one lazily created Tizen TTS client.
 * Each public Play method checks that voice guide is on, drops empty text, and lets a one-shot
 * TTSSkip value suppress exactly one request before building its localized or XML-defined text.
 * Every request then goes through Run, which stops or prepares the client, waits for Ready, and
 * queues and plays the text. When speech finishes, the completion handler restarts the keypad exit
 * timer or closes the pad, depending on the current view, the last focused button and whether a
 * color-pad button was being read.
 */
using System;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Accessibility;
using System.Threading.Tasks;

using Datetime = System.DateTime;
using tizen = Tizen;
namespace Com.Quavilor.TV.VirtualRemote
{
    using VirtualRemoteTextResources = global::VirtualRemoteTextResources.Resources;
    /// <summary>
    /// Singleton: the private constructor and the static instance mean all callers share one client
    /// and one set of flags.
    /// </summary>
    internal class TTSHelper
    {
        /// <summary>
        /// Created when the type is first used, so the TTS client itself is not created until
        /// Client is first read.
        /// </summary>
        private static TTSHelper instance = new TTSHelper();
        /// <summary>
        /// Backing field for Client; null means the next Client read builds and prepares a new
        /// client.
        /// </summary>
        private Tizen.Uix.Tts.TtsClient client = null;
        private Tizen.Uix.Tts.State previousState;
        /// <summary>
        /// Set only by PlayColorVoiceGuide and cleared in OnUtteranceCompleted, so the next
        /// completed utterance closes the pad instead of restarting the exit timer.
        /// </summary>
        private bool isReadColorPadBtns = false;
        private bool isUttPlaying = false;
        /// <summary>
        /// Name of the last button passed to PlayFocusVoiceGuide; the completion handler compares
        /// it with the Done button.
        /// </summary>
        private string CurrentFocusReadBtn = "";
        /// <summary>
        /// One-shot suppression flag: when it equals SKIP_TTS, the next Play request is dropped and
        /// the flag is reset to null.
        /// </summary>
        public string TTSSkip { get; set; }
        private TTSHelper()
        {
            CommLogger.Error("------ <<TTSHelper>> ------");
        }

        /// <summary>
        /// A client that is still Created or Unavailable is disposed without Unprepare; any other
        /// state is unprepared first.
        /// </summary>
        ~TTSHelper()
        {
            CommLogger.Info("------ << ~TTSHelper >> ---------");
            try{
                if(null != client){
                if(client.CurrentState != Tizen.Uix.Tts.State.Created &&
                   client.CurrentState != Tizen.Uix.Tts.State.Unavailable){
                    CommLogger.Debug("client.CurrentState: "+ client.CurrentState);
                    client.Unprepare();
                }
                client.Dispose();
                }
                client = null;
            }
            catch(System.Exception e){
                CommLogger.Error(e.Message ?? "");
            }
        }
        /// <summary>
        /// Called on app termination. It unprepares when needed, stops and disposes the client,
        /// then nulls the field so that a later Client read would build a fresh one.
        /// </summary>
        public void OnTerminate(){
            CommLogger.Info("------ << OnTerminate >> ---------");
            try{
                if(null != client){
                if(client.CurrentState != Tizen.Uix.Tts.State.Created &&
                   client.CurrentState != Tizen.Uix.Tts.State.Unavailable){
                    CommLogger.Debug("client.CurrentState: "+ client.CurrentState);
                    client.Unprepare();
                }
                // stop tts while appterminate
                client.Stop();
                client.Dispose();
                }
                client = null;
            }
            catch(System.Exception e){
                CommLogger.Error(e.Message ?? "");
            }
        }
        internal static TTSHelper Instance { get => instance; }
        /// <summary>
        /// The lazy getter builds the client in ScreenReader mode and attaches the three handlers
        /// before Prepare, so the first state change and utterance events are not missed.
        /// </summary>
        Tizen.Uix.Tts.TtsClient Client
        {
            set => client = value;
            get
            {
                if (client == null)
                {
                    // Turned-off voice guide only logs a warning here; the client is still
                    // created.
                    if ( ! CheckApi.IsTtsOn())
                    {
                        CommLogger.Warn("the VoiceGuide option is not enabled.");
                    }

                    try
                    {
                        client = new Tizen.Uix.Tts.TtsClient();
                        client.CurrentMode = Tizen.Uix.Tts.Mode.ScreenReader;
                        client.StateChanged += OnVoiceGuideStateChanged;
                        client.UtteranceStarted += OnUtteranceStarted;
                        client.UtteranceCompleted += OnUtteranceCompleted;
                        // Prepare moves the client toward Ready; Run waits for that state before
                        // adding text.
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
        }
        void OnUtteranceStarted(object sender, Tizen.Uix.Tts.UtteranceEventArgs e)
        {
            isUttPlaying = true;
            CommLogger.Info("Start");
        }
        /// <summary>
        /// Completion is handled in priority order. Channel view with channel input restarts the
        /// input timer. Number view after reading the Done button starts no timer. Other non-color
        /// reads restart the normal exit timer. A color-pad read fires the exit event, sets the
        /// pad-show vconf value to 0 and clears the color flag.
        /// </summary>
        void OnUtteranceCompleted(object sender, Tizen.Uix.Tts.UtteranceEventArgs e)
        {
            CommLogger.Info("Completed");
            isUttPlaying = false;
            EventMgr.Instance.OnTtsReadCompleteEvent();
            if(KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_CHANNEL &&
               CheckApi.IsChannelInput)
            {
                KeyPadMgr.Instance.OnStartTimer(ResourceDef.InputSeconds,KeyPadMgr.TimerExitType.NORMAL_EXIT);
            }
            else if(KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_NUMBER &&
                    CurrentFocusReadBtn == ResourceDef.BtnDone)
            {
                CommLogger.Error("Current reading is Done button!");
            }
            else if(!isReadColorPadBtns){
                KeyPadMgr.Instance.OnStartTimer(ResourceDef.ExitSeconds,KeyPadMgr.TimerExitType.NORMAL_EXIT);
            }
            else
            {
                EventMgr.Instance.OnPlayExitEvent();
                CheckApi.SetPadShowVconf(0);
                isReadColorPadBtns = false;
            }
        }
        /// <summary>
        /// previousState is recorded from each change; the branches below only log playing and
        /// cancelled transitions.
        /// </summary>
        void OnVoiceGuideStateChanged(object sender, Tizen.Uix.Tts.StateChangedEventArgs e)
        {
            CommLogger.Info($"Current : {e.Current} Prev : {e.Previous}");
            previousState = e.Previous;
            if (e.Current == Tizen.Uix.Tts.State.Playing)
            {
                CommLogger.Info("VoiceGuide was Playing");
            }
            else if (e.Current == Tizen.Uix.Tts.State.Ready && e.Previous == Tizen.Uix.Tts.State.Playing)
            {
                CommLogger.Info("VoiceGuide was canceled");
            }
        }
        public async void PlayVoiceGuide(string toSpeak){
            if(!CheckApi.IsTtsOn()){
                CommLogger.Error("tts On is false do nothing");
                return;
            }
            if(TTSSkip == ResourceDef.SKIP_TTS){
                CommLogger.Error("tts skip no need to reading");
                TTSSkip = null;
                return;
            }
            if(null == toSpeak || toSpeak == ""){
                CommLogger.Error("tts On is false do nothing");
                return;
            }
            try{
            await Run(toSpeak);
            }
            catch(Exception e){
                CommLogger.Error(e.Message ?? "");
            }
        }
        /// <summary>
        /// Picks the element to read: the remembered key if KeyMemory has one for the current real
        /// pad type, otherwise the layout's highlighted element. It reads the element's Tts, then
        /// Title, then Text, and prefixes the layout's Tts text. For example, layout text "Keypad"
        /// and an element Title "5" give "Keypad 5".
        /// </summary>
        string GetCurrentTTS(){
            XmlParse.CXmlElment elm = null;
            string checkPad;
            string currentKey;
            if(KeyMemory.GetMemory(out checkPad,out currentKey) &&
                checkPad != null &&
                currentKey != null && KeyPadCheck.realPadType == checkPad)
            {
                elm = XmlParse.Instance.ElmentDictionary[currentKey];
            }
            else
            {
                elm = XmlParse.Instance.ElmentDictionary[XmlParse.Instance.HighLight];
            }
            // A missing element still returns the layout text alone, so something is spoken.
            if(null == elm)
            {
                CommLogger.Error("Focus is error, Please check your xml file!");
                return XmlParse.Instance.Tts;
            }
            string str = null;
            if(null != elm.Tts)
            {
                str = elm.Tts;
            }
            else if(null != elm.Title)
            {
                str = elm.Title;
            }
            else
            {
                str = elm.Text;
            }
            CommLogger.Error(XmlParse.Instance.Tts + " " + str);
            return XmlParse.Instance.Tts + " " + str;
        }
        /// <summary>
        /// Reads the layout description when a pad appears. Number, option and channel views add
        /// the focused element's text, and the TTS exit timer is started before speaking.
        /// </summary>
        public async void PlayLayoutVoiceGuide(){
            CommLogger.Error("");
            if(!CheckApi.IsTtsOn()){
                CommLogger.Error("tts On is false do nothing");
                return;
            }

            if(TTSSkip == ResourceDef.SKIP_TTS){
                CommLogger.Error("tts skip no need to reading");
                TTSSkip = null;
                return;
            }

            if(null == XmlParse.Instance.Tts)
            {
                CommLogger.Error("tts content null!!");
                return;
            }

            string toSpeak = XmlParse.Instance.Tts;
            if(KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_NUMBER ||
               KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_OPTION ||
               KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_CHANNEL)
            {
                // No highlighted element means no focus to describe, so nothing is spoken and no
                // timer is started.
                if (XmlParse.Instance.HighLight == null)
                {
                    CommLogger.Error("Focus is error, Please check your xml file!");
                    return;
                }
                // If the element lookup throws, toSpeak keeps the plain layout text set above.
                try{
                toSpeak = GetCurrentTTS();
                }catch(Exception e){
                    CommLogger.Error(e.Message ?? "");
                }
                CommLogger.Error(toSpeak ?? "");

            }
            KeyPadMgr.Instance.OnStartTimer(ResourceDef.TTSExitSeconds,KeyPadMgr.TimerExitType.NORMAL_EXIT);
            try{
            await Run(toSpeak);
            }catch(Exception e){
                CommLogger.Error(e.Message ?? "");
            }

        }

        /// <summary>
        /// Runs only while the color view is shown. The skip flag is checked after the empty-name
        /// test, so an empty name does not use up a pending skip.
        /// </summary>
        public void PlayColorVoiceGuide(string name)
        {
            if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_COLOR)
            {
                if(!CheckApi.IsTtsOn()){
                    CommLogger.Error("tts On is false do nothing");
                    return;
                }
                if (name == null || name == "")
                {
                    CommLogger.Error("tts content null!!");
                    return;
                }
                if(TTSSkip == ResourceDef.SKIP_TTS){
                    CommLogger.Error("tts skip no need to reading!!");
                    TTSSkip = null;
                    return;
                }
                // Both the color flag and the input timer are set before the name is mapped, so
                // they are already set even when the name maps to no text.
                isReadColorPadBtns = true;
                KeyPadMgr.Instance.OnStartTimer(ResourceDef.InputSeconds,KeyPadMgr.TimerExitType.NORMAL_EXIT);
                string r = "";
                switch(name)
                {
                    // MoreInfo and any unlisted name leave r empty, and PlayVoiceGuide then
                    // returns without speaking.
                    case ResourceDef.BtnCMoreInfo:
                    break;
                    case ResourceDef.BtnRed:
                    r = VirtualRemoteTextResources.ResourceManager.GetString("SID_VOICE_RED", VirtualRemoteTextResources.Culture);
                    break;
                    case ResourceDef.BtnYellow:
                    r = VirtualRemoteTextResources.ResourceManager.GetString("SID_VOICE_YELLOW", VirtualRemoteTextResources.Culture);
                    break;
                    case ResourceDef.BtnGreen:
                    r = VirtualRemoteTextResources.ResourceManager.GetString("SID_VOICE_GREEN", VirtualRemoteTextResources.Culture);
                    break;
                    case ResourceDef.BtnBlue:
                    r = VirtualRemoteTextResources.ResourceManager.GetString("SID_VOICE_BLUE", VirtualRemoteTextResources.Culture);
                    break;
                }
                PlayVoiceGuide(r);
            }
        }

        /// <summary>
        /// Works like the color variant but only in the playback view, and it does not set the
        /// color flag or start a timer. Return and unlisted names produce empty text and so no
        /// speech.
        /// </summary>
        public void PlayPlayBackVoiceGuide(string name){
            if(KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_PLAYBACK){
                if(!CheckApi.IsTtsOn()){
                    CommLogger.Error("tts On is false do nothing");
                    return;
                }                
                if (name == null || name == "")
                {
                    CommLogger.Error("tts content null!!");
                    return;
                }
                if(TTSSkip == ResourceDef.SKIP_TTS){
                    CommLogger.Error("tts skip no need to reading!!");
                    TTSSkip = null;
                    return;
                }
                string r = "";
                switch(name)
                {
                    case ResourceDef.BtnCFastRewind:
                    r = VirtualRemoteTextResources.ResourceManager.GetString("TV_VOICE_REWIND", VirtualRemoteTextResources.Culture);
                    break;
                    case ResourceDef.BtnCFastForward:
                    r = VirtualRemoteTextResources.ResourceManager.GetString("TV_VOICE_FAST_FORWARD", VirtualRemoteTextResources.Culture);
                    break;
                    case ResourceDef.BtnCPrev:
                    r = VirtualRemoteTextResources.ResourceManager.GetString("COM_SID_VG_PREVOUS", VirtualRemoteTextResources.Culture);
                    break;
                    case ResourceDef.BtnCNext:
                    r = VirtualRemoteTextResources.ResourceManager.GetString("COM_SID_NEXT", VirtualRemoteTextResources.Culture);
                    break;
                    case ResourceDef.BtnCReturn:
                    break;
                    case ResourceDef.BtnPlay:
                    r = VirtualRemoteTextResources.ResourceManager.GetString("SID_PLAY", VirtualRemoteTextResources.Culture);
                    break;
                    case ResourceDef.BtnPause:
                    r = VirtualRemoteTextResources.ResourceManager.GetString("SID_PAUSE", VirtualRemoteTextResources.Culture);
                    break;
                }
                PlayVoiceGuide(r);
            }
        }
        /// <summary>
        /// Maps digit buttons 0 to 9 to localized number words and is not limited to a view.
        /// PlayVoiceGuide checks TTS and the skip flag again, but the flag has already been cleared
        /// here, so that second check passes.
        /// </summary>
        public void PlaySecretVoiceGuide(string name)
        {
            CommLogger.Error("");
            if(!CheckApi.IsTtsOn()){
                CommLogger.Error("tts On is false do nothing");
                return;
            }

            if(name == null || name == ""){
                CommLogger.Error("tts content null!!");
                return;
            }
            if(TTSSkip == ResourceDef.SKIP_TTS){
                CommLogger.Error("tts skip no need to reading!!");
                TTSSkip = null;
                return;
            }
            string str = "";
            switch(name)
            {
                case ResourceDef.BtnNum0:
                str = VirtualRemoteTextResources.ResourceManager.GetString("TV_SID_TTS_ZERO",VirtualRemoteTextResources.Culture);
                break;
                case ResourceDef.BtnNum1:
                str = VirtualRemoteTextResources.ResourceManager.GetString("TV_SID_POPUP_INDEX_ONE",VirtualRemoteTextResources.Culture);
                break;
                case ResourceDef.BtnNum2:
                str = VirtualRemoteTextResources.ResourceManager.GetString("TV_SID_POPUP_INDEX_TWO",VirtualRemoteTextResources.Culture);
                break;
                case ResourceDef.BtnNum3:
                str = VirtualRemoteTextResources.ResourceManager.GetString("TV_SID_POPUP_INDEX_THREE",VirtualRemoteTextResources.Culture);
                break;
                case ResourceDef.BtnNum4:
                str = VirtualRemoteTextResources.ResourceManager.GetString("TV_SID_POPUP_INDEX_FOUR",VirtualRemoteTextResources.Culture);
                break;
                case ResourceDef.BtnNum5:
                str = VirtualRemoteTextResources.ResourceManager.GetString("TV_SID_POPUP_INDEX_FIVE",VirtualRemoteTextResources.Culture);
                break;
                case ResourceDef.BtnNum6:
                str = VirtualRemoteTextResources.ResourceManager.GetString("TV_SID_POPUP_INDEX_SIX",VirtualRemoteTextResources.Culture);
                break;
                case ResourceDef.BtnNum7:
                str = VirtualRemoteTextResources.ResourceManager.GetString("COM_MAPP_SID_REMOTE_SEVEN",VirtualRemoteTextResources.Culture);
                break;
                case ResourceDef.BtnNum8:
                str = VirtualRemoteTextResources.ResourceManager.GetString("COM_MAPP_SID_REMOTE_EIGHT",VirtualRemoteTextResources.Culture);
                break;
                case ResourceDef.BtnNum9:
                str = VirtualRemoteTextResources.ResourceManager.GetString("COM_MAPP_SID_REMOTE_NINE",VirtualRemoteTextResources.Culture);
                break;
            }
            PlayVoiceGuide(str);            
        }
        /// <summary>
        /// CurrentFocusReadBtn is updated before the text is resolved, so the completion handler
        /// sees this button even if nothing is spoken.
        /// </summary>
        public async void PlayFocusVoiceGuide(string name)
        {
            if(!CheckApi.IsTtsOn()){
                CommLogger.Error("tts On is false do nothing");
                return;
            }
            if(name == null || name == ""){
                CommLogger.Error("tts content null!!");
                return;
            }
            if(TTSSkip == ResourceDef.SKIP_TTS){
                CommLogger.Error("tts skip no need to reading!!");
                TTSSkip = null;
                return;
            }
            CurrentFocusReadBtn = name;
            string toSpeak = null;
            // The toggle button announces which pad it switches to. In the number view that is the
            // color pad on European models and the key pad elsewhere; in other views it is the
            // number pad.
            if(name == ResourceDef.BtnToggleColor){
                if(KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_NUMBER){
                    if(CheckApi.IsEuropeanModel())
                        toSpeak =VirtualRemoteTextResources.ResourceManager.GetString("TV_SID_VIRTUALKEY_CHANGE_TO_ONSCREEN_COLORPAD_PRESS_MSG", VirtualRemoteTextResources.Culture);
                    else
                        toSpeak =VirtualRemoteTextResources.ResourceManager.GetString("TV_SID_VIRTUALKEY_CHANGE_TO_ONSCREEN_KEYPAD_PRESS_MSG", VirtualRemoteTextResources.Culture);
                }
                else
                    toSpeak =VirtualRemoteTextResources.ResourceManager.GetString(
                    "TV_SID_VIRTUALKEY_CHANGE_TO_ONSCREEN_NUMBERPAD_PRESS_MSG", VirtualRemoteTextResources.Culture);

            }
            else
            {
                XmlParse.CXmlElment elm = null;
                CommLogger.Error(name ?? "");
                // Looks up the element by button name with the same Tts, Title, Text fallback as
                // GetCurrentTTS. A failed lookup leaves toSpeak null, and the method returns
                // below.
                try
                {
                    elm = XmlParse.Instance.ElmentDictionary[name];
                    if(null != elm.Tts){
                        toSpeak = elm.Tts;
                    }
                    else if(null != elm.Title){
                        toSpeak = elm.Title;
                    }
                    else {
                        toSpeak = elm.Text;
                    }
                }
                catch (Exception e)
                {
                    CommLogger.Error(e.Message ?? "");
                }
            }
            // In the channel view the Done button always reads the enter-number prompt, replacing
            // any XML text.
            if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_CHANNEL &&
                name == ResourceDef.BtnDone)
            {
                toSpeak =  VirtualRemoteTextResources.ResourceManager.GetString("COM_SID_SIGANGE_ENTER_NUMBER", VirtualRemoteTextResources.Culture);
            }
            CommLogger.Error("TTS: " + toSpeak);
            if(toSpeak == null)
            {
                CommLogger.Error("TTS error null read, Please check xml file Or resource file!");
                return;
            }
            try{
            await Run(toSpeak);
            }catch(Exception e){
                CommLogger.Error(e.Message ?? "");
            }
        }
        /// <summary>
        /// Brings the client to Ready: Created is prepared, and Playing or Paused is stopped so the
        /// new text interrupts the current speech. Text is added and played only if the client
        /// reaches Ready. All exceptions are logged here, so callers' catch blocks receive none
        /// from this method.
        /// </summary>
        private async Task Run(string contents)
        {
            try
            {
                CommLogger.Info(contents);
                CommLogger.Info("currentState: "+ Client.CurrentState);
                switch (Client.CurrentState)
                {
                    case Tizen.Uix.Tts.State.Created:
                        Client.Prepare();
                        break;
                    case Tizen.Uix.Tts.State.Playing:
                    case Tizen.Uix.Tts.State.Paused:
                        Client.Stop();
                        break;
                }
                if (Client.CurrentState != Tizen.Uix.Tts.State.Ready)
                {
                    // Waits up to 10 one-second polls for Ready. If the client is still not Ready
                    // after that, the else branch only logs.
                    await WaitFlag(10);
                }
                if (Client.CurrentState == Tizen.Uix.Tts.State.Ready)
                {
                    Client.AddText(contents, null, 0, 0);
                    Client.Play();
                }
                else
                {
                    CommLogger.Debug("tts is not played in current state: " + Client.CurrentState);
                }
            }
            catch (Exception e)
            {
                CommLogger.Error(e.Message);
            }
        }
        /// <summary>
        /// Polls once per second and counts each poll, leaving on Ready or when the count reaches
        /// times. With times 10 and Ready on the third poll, it returns after about 3 seconds; with
        /// Ready never reached, it returns after about 10. A times value of 0 or less never equals
        /// the count, so the loop would only end on Ready.
        /// </summary>
        private async Task WaitFlag(int times)
        {
            int count = 0;
            while (true)
            {
                CommLogger.Debug("Wait currentState: " + Client.CurrentState +" /count: "+ count);
                await Task.Delay(1000);
                count++;
                if (Client.CurrentState == Tizen.Uix.Tts.State.Ready)
                {
                    break;
                }
                if (count == times)
                {
                    CommLogger.Debug("count : "+times+"   expired");
                    break;
                }
            }
        }
    }
}
