/*
 * Shows a TV tile that either plays the live TV window video or falls back to an icon, with title
 * and subtitle text drawn over it. Create builds the hidden title box and the media component,
 * then runs UpdateView. UpdateView reads the entity's UI data and its JSON extension, resolves the
 * icons, decides dummy TV-plus mode, rebuilds the text area and ends in ShowMedia or HideMedia.
 * Focus changes, scroll attributes, channel-key wakeups and media-control requests all go through
 * that same ShowMedia/HideMedia pair, which attaches or detaches the shared video view and mutes
 * or unmutes through TVServiceController. The progress data and progress bar are static, so every
 * instance of the class shares them.
 */
using System;
using System.Text.Json;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.UIFW.UIConfig;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.ViewPlugin.Common;

namespace Tizen.TV.Service.ViewPlugin
{
    internal class VPVideoView : VPFlexibleViewBase, IConfigStrListener
    {
        /// <summary>
        /// Passed to the base constructor by Alloc and written to the allocation log together with
        /// the instance id.
        /// </summary>
        public static readonly string CLASS_ID = "VideoPreview";
        /// <summary>
        /// Returned unchanged by Doxygen().
        /// </summary>
        public static readonly string DOXYGEN = @"This ViewPlugin is used to display current broadcast.";

        /// <summary>
        /// Static counter that each constructor increments and copies into label. The first tile
        /// built is therefore labelled "1", the second "2", and so on. Labels only tag log lines
        /// and CheckTime scopes.
        /// </summary>
        private static int baseLabel = 0;
        /// <summary>
        /// Static and shared by every instance. This class only reads it, and ProgressBarVisibility
        /// skips all work while it is null.
        /// </summary>
        protected static ProgressBarStack progressBar = null;
        /// <summary>
        /// Built by the first Create call and reused by all later instances. UpdateProgress writes
        /// it, and the focus timer reads it.
        /// </summary>
        private static ProgressBarData progressData = null;

        /// <summary>
        /// Entity ID captured in UpdateView. UpdateMedia acts only on messages whose compId equals
        /// it.
        /// </summary>
        private string Id;
        protected string label;
        /// <summary>
        /// Single-line text box added to the view and kept hidden. UpdateView writes the current
        /// title into it, so it must exist before UpdateView first runs.
        /// </summary>
        private TextBox titleForVI = null;
        /// <summary>
        /// Title chosen by GetTitle. WakeupByChannelKey and UpdateResource restore titleTextBox to
        /// this value, and OnChange empties it.
        /// </summary>
        private string titleStr = null;
        /// <summary>
        /// Error text from GetViewDataForSourceState. While it is non-null, it changes the title
        /// box's style and can replace the title text.
        /// </summary>
        private string errorMsg = null;
        /// <summary>
        /// Created on the first focus and reused afterwards. It is started in OnFocused and stopped
        /// in OnUnfocused.
        /// </summary>
        private Timer progressUpdateTimer = null;
        /// <summary>
        /// Created on demand by CreateMedia, and every show or hide path recreates it if it is
        /// null. A non-null MainContentView marks the video as attached.
        /// </summary>
        protected MediaComponent media = null;
        /// <summary>
        /// Local path of the unfocused icon resolved in UpdateView. It is shown as media's
        /// alternative resource when no video is attached.
        /// </summary>
        private string unfocusedIcon = null;
        /// <summary>
        /// Set from GetLockState in UpdateView. While it is true, ShowMedia does nothing and
        /// UpdateView always hides the video.
        /// </summary>
        private bool isLock = false;
        /// <summary>
        /// Set when ShowMedia unmutes audio only. HideMedia re-mutes audio for that case and then
        /// clears the flag.
        /// </summary>
        private bool audioOnly = false;
        /// <summary>
        /// Set by a setMedia request and cleared on unfocus. UpdateView shows video only while it
        /// is true and no text is visible.
        /// </summary>
        protected bool isSetMedia = false;
        private bool isRecent = false;
        private bool isAtsc30 = false;
        private bool isDummyTVPlusMode = false;
        /// <summary>
        /// Makes sure the LAST_SERVICE listener is registered at most once and unregistered only
        /// after it was registered.
        /// </summary>
        private bool registerConfigStrChanged = false;

        /// <summary>
        /// Vertical layout placed inside media that holds the title box and the subtitle layout.
        /// While it is null, TextTileVisibility reports no text shown.
        /// </summary>
        private Layout textLayout;
        private TextBox titleTextBox;
        private TextBox subTitle1TextBox;
        private TextBox subTitle2TextBox;
        private Layout subtitle1Layout;
        /// <summary>
        /// Compared against "AlwaysOn" and "UnfocusedOnly" in TextTileVisibility; any other value,
        /// including null, matches neither rule.
        /// </summary>
        private string titleShowAttribute;
        private string subtitleShowAttribute;

        /// <summary>
        /// Shape of the extension JSON string in UIData, read by GetVideoExtension with
        /// System.Text.Json default options. With those options, key names must match the property
        /// names exactly, and a value of the wrong JSON type fails the whole parse, so the
        /// extension becomes null. Missing keys keep the defaults shown. The subclass hooks receive
        /// this object too.
        /// </summary>
        protected class VideoViewExtension
        {
            public string btn_text { get; set; }
            /// <summary>
            /// Only the exact string "1" enables progress in UpdateProgress.
            /// </summary>
            public string is_progress { get; set; }
            public string display_from { get; set; }
            public string display_until { get; set; }
            /// <summary>
            /// Passed on to progressData without checks; it stays null when the key is absent.
            /// </summary>
            public string display_current { get; set; } = null;
            public string source_icon_url { get; set; }
            public bool icon_fit { get; set; }
            public string icon_type { get; set; } = "round";
            public bool force_play { get; set; } = false;
            public string title_display_mode { get; set; }
            public string subtitle_display_mode { get; set; }
            public string error_msg { get; set; }
            public string default_focused_icon { get; set; }
            public string lock_focused_icon { get; set; }
            /// <summary>
            /// Read by the default GetLockState.
            /// </summary>
            public bool is_lock { get; set; } = false;
            public string no_signal_focused_icon { get; set; }
            public string no_signal_title { get; set; }
            public string audio_only_focused_icon { get; set; }
            public string audio_only_title { get; set; }
            public string not_supported_focused_icon { get; set; }
            public string not_supported_title { get; set; }
            public int source_type { get; set; }
            public bool is_tvplus { get; set; }
            public bool info_display { get; set; } = true;
            public int mbr_index { get; set; }
            public string action_play_url { get; set; }
            public string action_type { get; set; }
            public string source_name { get; set; }
            public string source_icon_path { get; set; }
            /// <summary>
            /// Copied into isRecent by UpdateTextArea. It affects title styling, text visibility on
            /// focus and the mute choice in HideMedia.
            /// </summary>
            public bool is_recent { get; set; } = false;
            public bool is_atsc30 { get; set; }
            /// <summary>
            /// A non-blank value, together with an empty title, is the first condition for dummy
            /// TV-plus mode.
            /// </summary>
            public string tvplus_text { get; set; }
        }

        /// <summary>
        /// Each instance takes the next value of the static counter as its log label.
        /// </summary>
        public VPVideoView(ViewPluginBase parent, string classId, string instanceId) : base(parent, classId, instanceId)
        {
            baseLabel++;
            label = baseLabel.ToString();
        }

        /// <summary>
        /// Hides the base Alloc and returns a VPHomeVideoView built with this class's CLASS_ID.
        /// </summary>
        public static new ViewPluginBase Alloc(ViewPluginBase parent, string instanceId)
        {
            FSLogger.DebugC("Alloc : %s1 %s2", instanceId, CLASS_ID);
            return new VPHomeVideoView(parent, CLASS_ID, instanceId);
        }

        /// <summary>
        /// Calls base.Create first so the base view and entity are set up before anything here uses
        /// them. The shared progress data is created only if no earlier instance made it. The title
        /// box and media must exist before UpdateView runs, because UpdateView writes
        /// titleForVI.Text and CreateTextLayout adds to media without null checks. The channel-key
        /// subscription is added last and removed again in Destroy.
        /// </summary>
        public override void Create(FluxView myView, Entity entity)
        {
            base.Create(myView, entity);

            if (progressData == null)
            {
                progressData = new ProgressBarData();
            }

            NoListEffect = true;

            titleForVI = new TextBox("C_TextBoxSingleLine_01");
            myView.Add(titleForVI);
            titleForVI.Hide();
            using (new CheckTime("[" + label + "] Create VideoView"))
            {
                // An existing media component is reused rather than replaced.
                if (media == null)
                {
                    CreateMedia();
                }

                UpdateView(entity);
            }
            // Must stay balanced by the matching unsubscribe in Destroy so page state does not
            // keep calling a destroyed view.
            Page.CurrentState.WakeupByChannelKey += WakeupByChannelKey;
        }

        /// <summary>
        /// Puts the icon and title text back to their stored values and then detaches the video
        /// with ClearMedia. ClearMedia mutes video only if content was attached.
        /// </summary>
        private void WakeupByChannelKey()
        {
            FSLogger.ErrorC("WakeupByChannelKey -> Hide Media");
            if (media != null && media.AlternativeResourceURL != unfocusedIcon)
            {
                FSLogger.Error("Set Aleter url");
                media.AlternativeResourceURL = unfocusedIcon;
            }
            if (titleTextBox != null && titleTextBox.Text != titleStr)
            {
                titleTextBox.Text = titleStr;
            }

            HideMedia(HideMediaReason.ClearMedia);
        }

        /// <summary>
        /// Builds a media component with no alternative resource and with touch and tap input
        /// turned off. UpdateResource later sets the icon URL. Several paths call this again
        /// whenever media is null.
        /// </summary>
        private void CreateMedia()
        {
            media = new MediaComponent("C_Media_01");
            media.Name = "Media";
            media.AlternativeResourceURL = null;
            media.InputEnabler["Touch"] = false;
            media.InputEnabler["Tap"] = false;
        }

        /// <summary>
        /// Removes the config listener and the channel-key handler first, so no callback reaches a
        /// half-disposed view. Text boxes are disposed before the layouts that hold them, and the
        /// text layout before the media it sits in. The timer is disposed before base.Destroy runs
        /// last.
        /// </summary>
        public override void Destroy()
        {
            UnregisterConfigStrChanged();
            Page.CurrentState.WakeupByChannelKey -= WakeupByChannelKey;
            EraseUtil.DisposeAndErase(ref subTitle1TextBox);
            EraseUtil.DisposeAndErase(ref subTitle2TextBox);
            EraseUtil.DisposeAndErase(ref subtitle1Layout);
            EraseUtil.DisposeAndErase(ref titleTextBox);
            EraseUtil.DisposeAndErase(ref textLayout);
            EraseUtil.DisposeAndErase(ref media);
            EraseUtil.DisposeAndEraseTimer(ref progressUpdateTimer);
            EraseUtil.DisposeAndErase(ref titleForVI);
            base.Destroy();
        }

        /// <summary>
        /// Moves focus onto or off all three text boxes in step with the tile's own focus. Boxes
        /// that do not exist are skipped.
        /// </summary>
        private void TextOverflow(bool isFocused)
        {
            if (isFocused)
            {
                subTitle1TextBox?.SetFocus();
                subTitle2TextBox?.SetFocus();
                titleTextBox?.SetFocus();
            }
            else
            {
                subTitle1TextBox?.KillFocus();
                subTitle2TextBox?.KillFocus();
                titleTextBox?.KillFocus();
            }
        }

        /// <summary>
        /// Runs the base focus handling, then shows text under the focused rules. When the title
        /// mode is AlwaysOn, it mutes audio because the title covers the tile.
        /// </summary>
        public override void OnFocused(bool notifyEvent = true)
        {
            base.OnFocused(notifyEvent);
            TextTileVisibility(true);
            TextOverflow(true);
            if (titleShowAttribute == "AlwaysOn")
            {
                Singleton<TVServiceController>.GetInstance().MuteAudio(1);
            }

            // update progress bar
            if (progressUpdateTimer == null)
            {
                // In Tizen.NUI, a Tick handler that returns false stops the timer. Each Start in
                // OnFocused therefore gives exactly one progress refresh, about 300 ms after
                // focus.
                progressUpdateTimer = new Timer(300);
                progressUpdateTimer.Tick += (source, e) =>
                {
                    // UTC-based progress is recomputed before the bar's value and visibility are
                    // applied.
                    if (progressData.UsingUTC)
                    {
                        progressData.UpdateProgress();
                    }
                    ProgressBarVisibility();
                    return false;
                };
            }
            progressUpdateTimer.Start();

            // MyEntity may be null; the null ID is passed on as is.
            Singleton<AutoTuneTimeManager>.GetInstance().UpdateAutoTuneTime(MyEntity?.ID);
        }

        /// <summary>
        /// Stops the progress refresh, hides the bar and applies the unfocused text rules before
        /// the video is detached. isSetMedia is cleared only after HideMedia, because HideMedia
        /// reads it to choose between muting audio and video or audio alone. base.OnUnfocused runs
        /// last.
        /// </summary>
        public override void OnUnfocused(bool selected = false, bool notifyEvent = true)
        {
            progressUpdateTimer?.Stop();
            progressBar?.Hide();
            TextTileVisibility(false);
            TextOverflow(false);
            HideMedia(HideMediaReason.Unfocused);   //just to ensure audio mute.
            isSetMedia = false;

            if (isRecent)
            {
                TvWindowView.GetInstance().AsynchronousPlayerUpdate(true);
            }

            // The ATSC 3.0 source is deactivated only when all three hold: the tile is ATSC 3.0,
            // the page is shown and the chipset property matches. The static flag on
            // HomeVideoController records that deactivation.
            if (isAtsc30 && Page.CurrentState.Shown && FSSystemProperty.Chipset == "OSCARS")
            {
                FSLogger.DebugC("");
                Singleton<TVServiceController>.GetInstance().DeactivateSource();
                HomeVideoController.deactivateATSC3_0 = true;
            }
            base.OnUnfocused(selected, notifyEvent);
        }

        /// <summary>
        /// A non-blank ScrollStarted value detaches the video as if the tile lost focus. Otherwise,
        /// a non-blank ScrollFinished value asks ShowMedia to reattach it, subject to ShowMedia's
        /// own guards. If both keys are present, ScrollStarted wins.
        /// </summary>
        public override void UpdateAttribute(JObject json)
        {
            base.UpdateAttribute(json);

            if (!string.IsNullOrWhiteSpace(json["ScrollStarted"]?.ToString()))
            {
                HideMedia(HideMediaReason.Unfocused);
            }
            else if (!string.IsNullOrWhiteSpace(json["ScrollFinished"]?.ToString()))
            {
                ShowMedia(ShowMediaReason.UpdateView);
            }
        }

        /// <summary>
        /// Every reason detaches the video the same way, by hiding the main content and clearing
        /// MainContentView so ShowMedia can attach it again later. The reasons differ only in
        /// muting. Unfocused mutes audio for an audio-only session. Otherwise, when focused on a
        /// shown page, it mutes audio and video after a setMedia, or audio alone for a recent tile.
        /// UpdateView mutes audio and video only if content was attached, and also handles
        /// audio-only and AlwaysOn. ClearMedia mutes only video.
        /// </summary>
        private void HideMedia(HideMediaReason reason)
        {
            FSLogger.InfoC("[%s1] HideMedia - reason=%s2, focused=%s3", label, FSLogger.GetEnumName(reason), Focused ? "T" : "F");

            switch (reason)
            {
                case HideMediaReason.Unfocused:
                    if (media == null)
                    {
                        CreateMedia();
                    }

                    // A null MainContentView means nothing is attached, so there is nothing to
                    // hide.
                    if (media.MainContentView != null)
                    {
                        media.HideMainContent();
                        media.MainContentView = null;
                    }

                    // mute cases
                    if (audioOnly)
                    {
                        Singleton<TVServiceController>.GetInstance().MuteAudio(1);
                        // Cleared so a later hide does not mute the same audio-only session again.
                        audioOnly = false;
                    }
                    else if (Focused && Page.CurrentState.Shown)
                    {
                        if (isSetMedia)
                        {
                            Singleton<TVServiceController>.GetInstance().MuteAV(1);
                        }
                        else if (isRecent)
                        {
                            Singleton<TVServiceController>.GetInstance().MuteAudio(1);
                        }
                    }
                    break;
                case HideMediaReason.UpdateView:
                    if (media == null)
                    {
                        CreateMedia();
                    }

                    if (media.MainContentView != null)
                    {
                        media.HideMainContent();
                        media.MainContentView = null;
                        Singleton<TVServiceController>.GetInstance().MuteAV(1);
                    }

                    // mute cases
                    if (audioOnly)
                    {
                        Singleton<TVServiceController>.GetInstance().MuteAudio(1);
                        audioOnly = false;
                    }

                    // With an AlwaysOn title, the text covers the tile, so audio is muted even
                    // when no video was attached.
                    if (titleShowAttribute == "AlwaysOn")
                    {
                        Singleton<TVServiceController>.GetInstance().MuteAudio(1);
                    }
                    break;
                case HideMediaReason.ClearMedia:
                    if (media == null)
                    {
                        CreateMedia();
                    }

                    if (media.MainContentView != null)
                    {
                        media.HideMainContent();
                        media.MainContentView = null;
                        // Only video is muted here; the audio state is left as it was.
                        Singleton<TVServiceController>.GetInstance().MuteVideo(1);
                    }
                    break;
            }
        }

        /// <summary>
        /// Hook that ShowMedia calls after the video is attached and unmuted. It does nothing in
        /// this class.
        /// </summary>
        protected virtual void ShowMainContent()
        {

        }

        /// <summary>
        /// Acts only when the tile is unlocked, focused and on a shown page, and is not a recent
        /// tile while the page is shown alongside a recent app. AudioOnly unmutes audio and returns
        /// before media is touched, so no video view is attached. Otherwise the shared TV window
        /// video view is attached only if nothing is attached yet, so a second call just logs.
        /// </summary>
        private void ShowMedia(ShowMediaReason reason)
        {
            if ((!isLock) && Focused && (Page.CurrentState.Shown) && !((Page.CurrentState.ShownWithRecentApp != Page.RecentAppSupportType.NONE) && isRecent))
            {
                FSLogger.ErrorC("[%s1] ShowMedia - reason=%s2", label, FSLogger.GetEnumName(reason));
                switch (reason)
                {
                    case ShowMediaReason.AudioOnly:
                        FSLogger.DebugC("Unmute only audio");
                        Singleton<TVServiceController>.GetInstance().MuteAudio(0);
                        audioOnly = true;
                        return;
                }

                if (media == null)
                {
                    CreateMedia();
                }

                if (media.MainContentView == null)
                {
                    media.MainContentView = (FluxView)TvWindowView.GetInstance().VideoView();
                    // Passes the page's current flag value before it is set to true at the end.
                    // The first show uses the page's prior value, and later shows pass true.
                    TvWindowView.GetInstance().DisableAutoUpdateVideoGeometry(Page.CurrentState.DisableAutoUpdateVideoGeometry);
                    FSLogger.DebugC("[%s1] ShowMedia 1 - %d1, %d2", label, media.UnitSizeWidth, media.UnitSizeHeight);
                    // When the media is narrower than the focused tile width (the portrait or
                    // landscape constant from GetFocusedWidth), ShowWithMorphing is called instead
                    // of media.ShowMainContent, so an override decides how the content appears.
                    if (media.UnitSizeWidth < GetFocusedWidth())
                    {
                        ShowWithMorphing();
                    }
                    else
                    {
                        media.ShowMainContent();
                    }
                    FSLogger.DebugC("ShowMedia 2 - UnmuteAV");
                    Singleton<TVServiceController>.GetInstance().MuteAV(0);
                    FSLogger.DebugC("ShowMedia End");
                    ShowMainContent();
                    Page.CurrentState.DisableAutoUpdateVideoGeometry = true;
                }
                else
                {
                    FSLogger.DebugC("Now show state");
                }
            }
            else
            {
                FSLogger.DebugC("Ignore ShowMedia - lock=%s1, focused=%s2, shown=%s3, shownWithRecentApp=%s4, isRecent=%s5", isLock ? "T" : "F", Focused ? "T" : "F", Page.CurrentState.Shown ? "T" : "F", FSLogger.GetEnumName(Page.CurrentState.ShownWithRecentApp), isRecent ? "T" : "F");
            }
        }

        /// <summary>
        /// Hook used in place of media.ShowMainContent when the media is narrower than the focused
        /// width. It does nothing in this class.
        /// </summary>
        protected virtual void ShowWithMorphing()
        {

        }

        /// <summary>
        /// Hook for per-source icons and error text. The default returns nulls, so UpdateView falls
        /// back to the UIData icons and shows no error.
        /// </summary>
        protected virtual void GetViewDataForSourceState(VideoViewExtension extension, out string focusedIcon
        , out string unfocusedIcon, out string errorMsg)
        {
            focusedIcon = null;
            unfocusedIcon = null;
            errorMsg = null;
        }

        /// <summary>
        /// Reads is_lock from the extension and treats a missing extension as unlocked.
        /// </summary>
        protected virtual bool GetLockState(VideoViewExtension extension)
        {
            return extension?.is_lock ?? false;
        }

        /// <summary>
        /// Order matters here. Icons are resolved before UpdateResource so it applies the new
        /// unfocused icon, and dummy mode is decided before GetTitle and UpdateTextArea read it.
        /// UpdateTextArea sets isRecent and reports visible text before the final decision. A
        /// locked or unfocused tile hides the video. A focused tile shows it only after setMedia
        /// with no text visible. For example, a focused tile with setMedia done and an AlwaysOn
        /// title has visible text, so it hides the video.
        /// </summary>
        private void UpdateView(Entity entity)
        {
            using (new CheckTime("[" + label + "] UpdateView"))
            {
                Id = entity?.ID;
                UIData uiJson = GetUIData(entity);
                // May be null when the extension is missing or invalid; every later read of it is
                // null-conditional.
                VideoViewExtension extension = GetVideoExtension(uiJson);
                string error_msg;
                string focused_icon;
                string unfocused_icon;
                GetViewDataForSourceState(extension, out focused_icon, out unfocused_icon, out error_msg);

                // Empty or null results from the hook fall back to the icons in UIData.
                if (string.IsNullOrEmpty(focused_icon))
                {
                    focused_icon = uiJson.focused_icon;
                }

                if (string.IsNullOrEmpty(unfocused_icon))
                {
                    unfocused_icon = uiJson.unfocused_icon;
                }

                string focusedIcon;
                // Writes the resolved local paths into the unfocusedIcon field and a local
                // focusedIcon, which is only logged here.
                rmInstance.GetLocalPath(entity, focused_icon, unfocused_icon, out focusedIcon, out unfocusedIcon);
                FSLogger.DebugC("[%s1] focus=%s2, unfocus=%s3", label, focusedIcon, unfocusedIcon);

                UpdateResource();
                CalculateImageSize(unfocusedIcon);

                CheckDummyTVPlusMode(uiJson, extension);

                string title = GetTitle(uiJson, extension);
                // Compared first so unchanged text is not written again.
                if (titleForVI.Text != title)
                {
                    titleForVI.Text = title;
                }

                bool showText = UpdateTextArea(uiJson, extension, error_msg);

                // Updated after the text area, and read by ShowMedia in the decision below.
                isLock = GetLockState(extension);
                isAtsc30 = extension?.is_atsc30 ?? false;
                FSLogger.DebugC("[%s1] isAtsc30 - %s2", label, isAtsc30 ? "T" : "F");
                FSLogger.DebugC("[%s1] isLock - %s2, newLock - %s3 Focused - %s4"
                    , label, isLock ? "T" : "F", extension?.is_lock == true ? "T" : "F", Focused ? "T" : "F");
                FSLogger.DebugC("[%s1] showText - %s2 isSetMedia - %s3 isRecent - %s4", label, showText ? "T" : "F", isSetMedia ? "T" : "F", isRecent ? "T" : "F");

                if (isLock || !Focused)
                {
                    HideMedia(HideMediaReason.UpdateView);
                }
                else
                {
                    if (isSetMedia && !showText)
                    {
                        ShowMedia(ShowMediaReason.UpdateView);
                    }
                    else
                    {
                        HideMedia(HideMediaReason.UpdateView);
                    }
                }
            }
        }

        /// <summary>
        /// Dummy TV-plus mode needs three things: non-blank tvplus_text, an empty or missing title,
        /// and a LAST_SERVICE config string equal to "vc-service". The mode is recomputed from
        /// false on every call. Entering it registers this view once as a LAST_SERVICE listener so
        /// OnChange can react; leaving it unregisters.
        /// </summary>
        private void CheckDummyTVPlusMode(UIData uiJson, VideoViewExtension extension)
        {
            isDummyTVPlusMode = false;
            if (!string.IsNullOrWhiteSpace(extension?.tvplus_text) && string.IsNullOrEmpty(uiJson?.title ?? String.Empty))
            {
                string mode;
                FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.LAST_SERVICE, out mode);
                if (mode == "vc-service")
                {
                    isDummyTVPlusMode = true;
                }
            }

            if (isDummyTVPlusMode)
            {
                if (!registerConfigStrChanged)
                {
                    FSLogger.InfoC("RegisterConfig lastService [%s1]", isDummyTVPlusMode ? "T" : "F");
                    FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.LAST_SERVICE, this);
                    registerConfigStrChanged = true;
                }
            }
            else
            {
                UnregisterConfigStrChanged();
            }
        }

        /// <summary>
        /// Returns the TV-plus text in dummy mode and the UIData title otherwise, using an empty
        /// string in place of null.
        /// </summary>
        private string GetTitle(UIData uiJson, VideoViewExtension extension)
        {
            if (isDummyTVPlusMode)
            {
                return extension?.tvplus_text ?? string.Empty;
            }
            else
                return uiJson?.title ?? string.Empty;
        }

        /// <summary>
        /// Dummy mode forces "UnfocusedOnly", so the TV-plus text follows the unfocused-only rules
        /// in TextTileVisibility whatever the extension says.
        /// </summary>
        private string GetTitleShowAttribute(VideoViewExtension extension)
        {
            if (isDummyTVPlusMode)
            {
                return "UnfocusedOnly";
            }
            else
            {
                return extension?.title_display_mode;
            }
        }

        /// <summary>
        /// String form of SetMediaControl for messages addressed by component id, and it does not
        /// write the Vdb key. An audioOnly value of "1" selects audio-only playback. Control values
        /// other than setMedia and clearMedia are ignored.
        /// </summary>
        private void UpdateMedia(string compId, string control, string audioOnly)
        {
            FSLogger.DebugC("[%s1] compId: %s2, control: %s3, audio_only: %s4", label, compId, control, audioOnly);
            if (compId == Id)
            {
                if (control == "setMedia")
                {
                    isSetMedia = true;
                    TextTileVisibility(Focused);
                    ShowMedia(audioOnly == "1" ? ShowMediaReason.AudioOnly : ShowMediaReason.SetMedia);
                }
                else if (control == "clearMedia")
                {
                    HideMedia(HideMediaReason.ClearMedia);
                }
            }
        }

        /// <summary>
        /// Stores the display modes, error text and recent flag, then rebuilds the text area. With
        /// no title mode, subtitle mode or error, the whole area is disposed and false is returned.
        /// The title box is built when a title mode or an error exists. Its text is the title when
        /// a mode is set, otherwise the error. The return value comes from TextTileVisibility and
        /// tells UpdateView whether text is visible.
        /// </summary>
        private bool UpdateTextArea(UIData uiJson, VideoViewExtension extension, string error_msg)
        {
            titleShowAttribute = GetTitleShowAttribute(extension);
            subtitleShowAttribute = extension?.subtitle_display_mode;
            errorMsg = error_msg;
            isRecent = extension?.is_recent ?? false;

            if (string.IsNullOrEmpty(titleShowAttribute) && string.IsNullOrEmpty(subtitleShowAttribute) && string.IsNullOrEmpty(errorMsg))
            {
                EraseUtil.DisposeAndErase(ref textLayout);
                EraseUtil.DisposeAndErase(ref titleTextBox);
                EraseUtil.DisposeAndErase(ref subTitle1TextBox);
                EraseUtil.DisposeAndErase(ref subTitle2TextBox);
                EraseUtil.DisposeAndErase(ref subtitle1Layout);
                return false;
            }

            if (titleShowAttribute != null || errorMsg != null)
            {
                titleStr = GetTitle(uiJson, extension);
                string title_str = (titleShowAttribute != null) ? titleStr : errorMsg;
                CreateTextLayout();
                CreateTitleTextBox(title_str);
            }
            else
            {
                titleStr = null;
                EraseUtil.DisposeAndErase(ref titleTextBox);
            }
            FSLogger.InfoC("[%s1] title_display_mode : %s2, subtitle_display_mode : %s3, error_msg : %s4, title_str : %s5", label
                , titleShowAttribute, subtitleShowAttribute, errorMsg, titleStr);

            // Subtitle boxes are built only when a subtitle mode is set and at least one subtitle
            // string is non-empty.
            if (subtitleShowAttribute != null)
            {
                string subtitle1 = uiJson.subtitle ?? string.Empty;
                string subtitle2 = uiJson.subtitle2 ?? string.Empty;
                if (!string.IsNullOrEmpty(subtitle1) || !string.IsNullOrEmpty(subtitle2))
                {
                    CreateTextLayout();
                    CreateSubtitleTextBox(subtitle1, subtitle2);
                }
            }
            else
            {
                EraseUtil.DisposeAndErase(ref subTitle1TextBox);
                EraseUtil.DisposeAndErase(ref subTitle2TextBox);
                EraseUtil.DisposeAndErase(ref subtitle1Layout);
            }
            // The layout may not exist when only the subtitle mode is set and both subtitles are
            // empty.
            textLayout?.UpdateLayout();
            return TextTileVisibility(Focused);
        }

        /// <summary>
        /// Creates the layout once and adds it to media so the text overlays the video or icon.
        /// media must already exist, which Create guarantees. Each call resizes the layout to the
        /// current view size and hides it; TextTileVisibility decides whether to show it.
        /// </summary>
        private void CreateTextLayout()
        {
            if (textLayout == null)
            {
                textLayout = new Layout(LayoutTypes.LAYOUT_VERTICAL)
                {
                    LayoutParam =
                    {
                        HeightResizePolicy = ResizePolicyTypes.FILL_TO_PARENT,
                        WidthResizePolicy = ResizePolicyTypes.FILL_TO_PARENT,
                        Align = Aligns.BOTTOM_CENTER,
                        ItemGap = 0
                    }
                };
                media.Add(textLayout);
            }

            textLayout.UnitSize = viewSize;
            textLayout.Hide();
        }

        /// <summary>
        /// Creates the box once inside textLayout, so textLayout must already exist. Style is
        /// reapplied on every call. An error uses the dimmer chip, weight 500 and T20 (T16 in
        /// portrait). Otherwise a recent tile gets weight 700 and T44 (T28 in portrait), and other
        /// tiles get weight 600 and T24 (T20 in portrait).
        /// </summary>
        private void CreateTitleTextBox(string title)
        {
            if (titleTextBox == null)
            {
                titleTextBox = new TextBox("C_TextBoxMultiLine_01")
                {
                    ThemeTextColorChip = "CC_Basic1100",
                    TextWeight = "QuavilorOneUI_700",
                    PointSize = Constant.T44,
                    UnitSizeHeight = viewSize.Height,
                    HorizontalAlign = HorizontalAlignment.Center,
                    VerticalAlign = VerticalAlignment.Center
                };
                titleTextBox.InputEnabler["Touch"] = false;
                titleTextBox.InputEnabler["Tap"] = false;
                textLayout.Add(titleTextBox);
            }

            if (errorMsg != null)
            {
                titleTextBox.ThemeTextColorChip = "CC_Basic180";
                titleTextBox.TextWeight = "QuavilorOneUI_500";
                titleTextBox.PointSize = (PortraitMode) ? Constant.T16 : Constant.T20;
            }
            else
            {
                titleTextBox.ThemeTextColorChip = "CC_Basic1100";
                titleTextBox.TextWeight = isRecent ? "QuavilorOneUI_700" : "QuavilorOneUI_600";
                if (PortraitMode)
                {
                    titleTextBox.PointSize = isRecent ? Constant.T28 : Constant.T20;
                }
                else
                {
                    titleTextBox.PointSize = isRecent ? Constant.T44 : Constant.T24;
                }
            }
            titleTextBox.Text = title;
            // Leaves side padding; for example, a view 40 units wide gives a box 36 units wide in
            // landscape and 38 in portrait.
            titleTextBox.UnitSizeWidth = viewSize.Width - GetTextPadding();
        }

        /// <summary>
        /// Appends to textLayout, in this order, the subtitle2 box (7 units high) and a
        /// bottom-aligned layout 5 units high that wraps the subtitle1 box. Each child is created
        /// only once, while sizes and text are refreshed on every call. Both boxes take the view
        /// width minus the padding, and the wrapper takes the full width.
        /// </summary>
        private void CreateSubtitleTextBox(string subtitle1, string subtitle2)
        {
            if (subTitle2TextBox == null)
            {
                subTitle2TextBox = new TextBox("C_TextBoxSingleLine_01")
                {
                    ThemeTextColorChip = "CC_Basic1100",
                    TextWeight = "QuavilorOneUI_700",
                    UnitSizeHeight = 7,
                    HorizontalAlign = HorizontalAlignment.Center,
                    VerticalAlign = VerticalAlignment.Center,
                    OverflowOption = 4
                };

                subTitle2TextBox.InputEnabler["Touch"] = false;
                subTitle2TextBox.InputEnabler["Tap"] = false;
                textLayout.Add(subTitle2TextBox);
            }

            subTitle2TextBox.PointSize = (PortraitMode) ? Constant.T32 : Constant.T36;
            subTitle2TextBox.Text = subtitle2;
            subTitle2TextBox.UnitSizeWidth = viewSize.Width - GetTextPadding();

            if (subtitle1Layout == null)
            {
                subtitle1Layout = new Layout(LayoutTypes.LAYOUT_VERTICAL)
                {
                    UnitSizeHeight = 5,
                    LayoutParam =
                    {
                        Align = Aligns.BOTTOM
                    }
                };
                textLayout.Add(subtitle1Layout);
            }
            subtitle1Layout.UnitSizeWidth = viewSize.Width;

            if (subTitle1TextBox == null)
            {
                subTitle1TextBox = new TextBox("C_TextBoxSingleLine_01")
                {
                    ThemeTextColorChip = "CC_Basic180",
                    TextWeight = "QuavilorOneUI_500",
                    PointSize = Constant.T28,
                    UnitSizeHeight = 6,
                    HorizontalAlign = HorizontalAlignment.Center,
                    VerticalAlign = VerticalAlignment.Center,
                    OverflowOption = 1
                };

                subTitle1TextBox.InputEnabler["Touch"] = false;
                subTitle1TextBox.InputEnabler["Tap"] = false;
                subtitle1Layout.Add(subTitle1TextBox);
            }
            // The subtitle1 box is 5 units high with T24 in portrait, and 6 units with T28 in
            // landscape.
            subTitle1TextBox.UnitSizeHeight = (PortraitMode) ? 5 : 6;
            subTitle1TextBox.PointSize = (PortraitMode) ? Constant.T24 : Constant.T28;
            subTitle1TextBox.Text = subtitle1;
            subTitle1TextBox.UnitSizeWidth = viewSize.Width - GetTextPadding();

            subtitle1Layout.UpdateLayout();
        }

        /// <summary>
        /// Returns whether the text area is shown. When focused, an error or an AlwaysOn title
        /// rebuilds the title box and shows the text. An UnfocusedOnly title or subtitle shows it
        /// only for a recent tile that has had no setMedia yet. When unfocused, an UnfocusedOnly or
        /// AlwaysOn title rebuilds the title box from titleStr and shows it. Failing that, an
        /// UnfocusedOnly subtitle shows it, and failing that an error hides it. When no rule
        /// matches, the visibility is left unchanged and false is returned.
        /// </summary>
        private bool TextTileVisibility(bool isFocused)
        {
            if (textLayout == null)
            {
                return false;
            }

            bool ret_show = false;
            if (isFocused)
            {
                if (errorMsg != null || titleShowAttribute == "AlwaysOn")
                {
                    CreateTitleTextBox((errorMsg != null) ? errorMsg : titleStr);
                    textLayout.Show();
                    ret_show = true;
                }
                else if (titleShowAttribute == "UnfocusedOnly" || subtitleShowAttribute == "UnfocusedOnly")
                {
                    if (isSetMedia || !isRecent)
                    {
                        textLayout.Hide();
                        ret_show = false;
                    }
                    else
                    {
                        textLayout.Show();
                        ret_show = true;
                    }
                }
            }
            else
            {
                if (titleShowAttribute == "UnfocusedOnly" || titleShowAttribute == "AlwaysOn")
                {
                    CreateTitleTextBox(titleStr);
                    textLayout.Show();
                    ret_show = true;
                }
                else if (subtitleShowAttribute == "UnfocusedOnly")
                {
                    textLayout.Show();
                    ret_show = true;
                }
                else if (errorMsg != null)
                {
                    textLayout.Hide();
                }
            }
            textLayout.UpdateLayout();
            return ret_show;
        }

        /// <summary>
        /// Width in units taken off text boxes: 2 in portrait, 4 in landscape.
        /// </summary>
        private int GetTextPadding()
        {
            return (PortraitMode) ? 2 : 4;
        }

        /// <summary>
        /// After the base update, the whole view is rebuilt from the new entity.
        /// </summary>
        public override void Update(Entity entity)
        {
            base.Update(entity);
            UpdateView(entity);
        }

        /// <summary>
        /// Progress is on only when is_progress is "1" and both display_from and display_until are
        /// non-empty. For example, "1" with an empty display_until turns it off. The values are
        /// passed on either way. Because progressData is static, the last instance to call this
        /// sets the progress for every tile.
        /// </summary>
        protected void UpdateProgress(VideoViewExtension extension)
        {
            bool isProgress = ((extension?.is_progress == "1") && !string.IsNullOrEmpty(extension?.display_from) && !string.IsNullOrEmpty(extension?.display_until));
            FSLogger.DebugC("[%s1] isProgress=%s2", label, isProgress ? "T" : "F");
            progressData.UpdateData(isProgress, extension?.display_from, extension?.display_until, extension?.display_current);
        }

        /// <summary>
        /// The bar's value is refreshed even while unfocused, but the bar is shown only while
        /// focused. When no progress is wanted, it is hidden.
        /// </summary>
        private void ProgressBarVisibility()
        {
            if (progressBar != null)
            {
                if (progressData.ShowProgress)
                {
                    if (Focused)
                    {
                        progressBar.Show();
                    }
                    progressBar.CurrentValue = progressData.GetProgress();
                }
                else
                {
                    progressBar.Hide();
                }
            }
        }

        enum ShowMediaReason { SetMedia, UpdateView, AudioOnly }
        enum HideMediaReason { Unfocused, ClearMedia, UpdateView }

        /// <summary>
        /// For setMedia, it first records the control name and an audio_only value of "1" or ""
        /// under the Vdb key "media_control". This happens even if ShowMedia then ignores the
        /// request. It then marks the media as set, re-evaluates the text and shows either audio
        /// only or full media. clearMedia only detaches the video, and other controls are ignored.
        /// </summary>
        public void SetMediaControl(MediaControlType control, bool audioOnly)
        {
            if (control == MediaControlType.setMedia)
            {
                Dictionary<string, string> mediaControl = new Dictionary<string, string>
                {
                    {"control", control.ToString()},
                    {"audio_only", audioOnly ? "1" : ""}
                };

                Singleton<Vdb>.GetInstance().SetCustomKey("media_control", mediaControl);

                isSetMedia = true;
                TextTileVisibility(Focused);
                ShowMedia(audioOnly ? ShowMediaReason.AudioOnly : ShowMediaReason.SetMedia);
            }
            else if (control == MediaControlType.clearMedia)
            {
                HideMedia(HideMediaReason.ClearMedia);
            }
        }

        /// <summary>
        /// For a dummy tile, it removes the icon and clears the title text. Otherwise it brings the
        /// icon and title back to the stored values, writing only when they differ, and reapplies
        /// the text rules for the current focus.
        /// </summary>
        internal override void UpdateResource()
        {
            base.UpdateResource();
            if (isDummy)
            {
                if (media?.AlternativeResourceURL != null)
                {
                    media.AlternativeResourceURL = null;
                }

                if (titleTextBox != null)
                {
                    titleTextBox.Text = "";
                }
            }
            else
            {
                if (media != null && media.AlternativeResourceURL != unfocusedIcon)
                {
                    media.AlternativeResourceURL = unfocusedIcon;
                }
                if (titleTextBox != null && titleTextBox.Text != titleStr)
                {
                    titleTextBox.Text = titleStr;
                }
                TextTileVisibility(Focused);
            }
        }

        /// <summary>
        /// Returns null when UI data or its extension is missing or blank, or when deserialization
        /// throws. A failed parse is logged with the tile's title.
        /// </summary>
        protected VideoViewExtension GetVideoExtension(UIData uiData)
        {
            VideoViewExtension extension = null;

            try
            {
                if(!string.IsNullOrWhiteSpace(uiData?.extension?.ToString()))
                {
                    extension = JsonSerializer.Deserialize<VideoViewExtension>((string)uiData.extension.ToString());
                }
            }
            catch
            {
                FSLogger.ErrorC("[%s1] Fail to Deserialize", uiData?.title);
                extension = null;
            }

            return extension;
        }

        /// <summary>
        /// Focused tile width for the current orientation. ShowMedia compares it with the media
        /// width to choose the morphing path.
        /// </summary>
        protected int GetFocusedWidth()
        {
            return (PortraitMode) ? VPGUIDef.DEFAULT_ONNOW_TILE_WIDTH_PORTRAIT : VPGUIDef.DEFAULT_ONNOW_TILE_WIDTH;
        }

        public override string Doxygen()
        {
            return DOXYGEN;
        }

        /// <summary>
        /// Does nothing unless a listener is registered, and clears the flag after unregistering,
        /// so it is called from Destroy, CheckDummyTVPlusMode and OnChange without checks.
        /// </summary>
        private void UnregisterConfigStrChanged()
        {
            if (registerConfigStrChanged)
            {
                FSLogger.InfoC("UnregisterConfig lastService [%s1]", isDummyTVPlusMode ? "T" : "F");
                FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.LAST_SERVICE, (IConfigStrListener)this);
                registerConfigStrChanged = false;
            }
        }

        /// <summary>
        /// In dummy mode, the first LAST_SERVICE change empties the title and clears the title
        /// mode, so TextTileVisibility no longer rebuilds the title box. It then unregisters, so
        /// later changes are not handled until CheckDummyTVPlusMode registers again. If the title
        /// box does not exist, it only unregisters.
        /// </summary>
        public void OnChange(FSConfigAdapter.StrKey key, string changedValue)
        {
            if (key == FSConfigAdapter.StrKey.LAST_SERVICE)
            {
                if (isDummyTVPlusMode)
                {
                    if (titleTextBox != null)
                    {
                        FSLogger.InfoC("lastService[%s1]", changedValue);
                        titleStr = string.Empty;
                        titleShowAttribute = null;
                        titleTextBox.Text = string.Empty;
                        titleTextBox.UpdateLayout();
                    }
                    UnregisterConfigStrChanged();
                }
            }
        }
    }
}
