/*
 * Shows a home-screen video preview tile that grows to a focused width and overlays title,
 * subtitle and progress text on the playing media. Creation builds a HomeVideoController and
 * registers a source-state callback. Each state change is stored and then re-runs Update on the
 * main thread. Update pushes the entity's extension data to the controller, then refreshes the
 * text and logo fields. Focus starts a one-shot 300 timer whose tick widens the media and shows
 * the info overlay. The overlay layouts are static, so one set of widgets is shared by every
 * instance and re-parented into whichever tile's media shows it.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;

using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Page;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.System;
using Tizen.TV.Service.ViewPlugin;
using Tizen.TV.UIFW.UIConfig;
using CoBASourceType = Tizen.TV.Service.CoBA.Core.Manager.SourceMbrActivityIndex;

namespace Tizen.TV.Service.ViewPlugin
{
    internal class VPHomeVideoView : VPVideoView
    {
        public static readonly string CLASS_ID = "HomeVideoPreview";
        public static readonly string DOXYGEN = "This ViewPlugin is used to display current broadcast with detail information.";
        /// <summary>
        /// Static, so built once by CreateInfoLayout and then only moved between instances' media;
        /// HideInfoLayout removes this tree but never disposes it.
        /// </summary>
        private static Layout infoBaseLayout = null;
        private static Layout infoLayout = null;
        private static Layout textLayout = null;
        private static Layout subLayout = null;
        private static Layout progressLayout = null;
        private static TextBox title = null;
        private static TextBox subtitle1 = null;
        private static TextBox subtitle2 = null;
        /// <summary>
        /// Per-instance logo widgets, built by ShowLogoLayout and disposed together by
        /// HideLogoLayout.
        /// </summary>
        private Layout logoBaseLayout = null;
        private Layout logoLayout = null;
        private ImageBox sourceIcon = null;
        private UIPlate sourceBg = null;
        private string sourceIconUrl = null;
        private enum SourceType
        {
            None,
            STB,
            TV,
            TVPlus,
            ExternalSource
        };
        /// <summary>
        /// Set by UpdateLogo from the extension's icon fields; None makes ShowLogoLayout do
        /// nothing.
        /// </summary>
        private SourceType sourceType = SourceType.None;
        /// <summary>
        /// Last stored controller state; GetViewDataForSourceState picks icons and messages from
        /// it.
        /// </summary>
        private HomeVideoSourceState sourceState = HomeVideoSourceState.None;
        private Timer showMorphingTimer = null;
        /// <summary>
        /// Set once the morph tick has widened the media, and cleared on unfocus; while true,
        /// UpdateView leaves the widened size alone.
        /// </summary>
        private bool applyMorphing = false;
        private VideoViewExtension extension = null;
        /// <summary>
        /// Normalised to empty strings by UpdateView, so ShowInfoLayout never assigns null text.
        /// </summary>
        string titleText = null;
        string subtitle1Text = null;
        string subtitle2Text = null;
        HomeVideoController videoController = null;
        VideoControlCallback videoControlCallback = null;
        HomeVideoSourceStateChanged videoSourceStateChangedCallback = null;
        public VPHomeVideoView(ViewPluginBase parent, string classId, string instanceId) : base(parent, classId, instanceId)
        {
            // The prefix marks this subclass's log lines apart from the base video view's.
            label = "Home" + label;
            FSLogger.DebugC("[%s1]", label);
        }
        public static ViewPluginBase Alloc(ViewPluginBase parent, string instanceId)
        {
            FSLogger.DebugC("Alloc : %s1 %s2", instanceId, CLASS_ID);
            return new VPHomeVideoView(parent, CLASS_ID, instanceId);
        }
        public override void Create(FluxView myView, Entity entity)
        {
            FSLogger.DebugC("[%s1] Create: %s2 - %s3", label, ClassID, InstanceID);
            using (var cc = new CheckTime($"[{label}] Create"))
            {
                base.Create(myView, entity);
                cc.Check("textTile creation start");

                // The media component must be in the view before UpdateView sizes it and before
                // overlays are added to it.
                myView.Add(this.media);
                cc.Check("textTile creation end");
                FocusLine = FocusLineEffect.FocusBackground;
                // The controller must exist before UpdateView, because UpdateView hands it the
                // source data.
                CreateHomeVideoController();
                UpdateView(entity);
            }
        }
        public override void Destroy()
        {
            FSLogger.DebugC("[%s1]", label);
            // Both callback fields are nulled as well, and the queued handler in
            // OnHomeVideoSourceStateChanged checks that field, so updates posted before Destroy
            // are skipped.
            videoController?.UnregisterVideoControlCallback();
            videoControlCallback = null;
            videoController?.UnregisterHomeVideoSourceStateChanged();
            videoSourceStateChangedCallback = null;
            videoController?.Dispose();

            // Timer cleanup is posted through the event manager, not run inline; the Tick handler
            // is detached first so a pending tick cannot fire into a destroyed view.
            FSEventManager.Send(o =>
            {
                using (new CheckTime("Dispose"))
                {
                    if (showMorphingTimer != null)
                        showMorphingTimer.Tick -= ShowMorphingTimerTick;
                    EraseUtil.DisposeAndEraseTimer(ref showMorphingTimer);
                }
            });

            base.Destroy();
        }

        public override void OnFocused(bool notifyEvent = true)
        {
            FSLogger.DebugC("[%s1] %s2 - %s3", label, ClassID, InstanceID);
            // Media control callbacks are only wanted while focused; OnUnfocused unregisters them
            // again.
            videoController?.RegisterVideoControlCallback(videoControlCallback);
            base.OnFocused(notifyEvent);

            // If the tile is already at least the focused width, the overlay is shown at once
            // instead of waiting for the morph timer tick.
            if (viewSize.Width >= GetFocusedWidth())
                ShowInfoLayout(viewSize.Width);

            title?.SetFocus();
            if (videoController != null)
                videoController?.OnFocused();
            else
                FSLogger.ErrorC("videoController is null. [%s1] %s2 - %s3", label, ClassID, InstanceID);
        }

        public override void OnUnfocused(bool selected = false, bool notifyEvent = true)
        {
            FSLogger.DebugC("[%s1] %s2 - %s3 ", label, ClassID, InstanceID);
            CurrentState.SetWindowHintLimitFPS(false);
            // Stopping the timer keeps a pending tick from widening a tile that has just lost
            // focus.
            showMorphingTimer?.Stop();
            HideInfoLayout();

            // This undoes the widening done in ShowMorphingTimerTick, so the media shrinks back to
            // the normal tile width.
            media.UnitSizeWidth = viewSize.Width;
            media.UpdateLayout();
            title?.KillFocus();
            // Cleared so the next UpdateView may again set the view back to viewSize.
            applyMorphing = false;
            videoController?.UnregisterVideoControlCallback();
            base.OnUnfocused(selected, notifyEvent);
            videoController?.OnUnfocused();
        }
        public override void OnSelected()
        {
            FSLogger.DebugC("[%s1] OnSelected %s2 - %s3 ", label, ClassID, InstanceID);
            base.OnSelected();
            videoController?.OnSelected();
        }

        /// <summary>
        /// ShowMainContent With Morphing ViewplugInBase.ShowMainContent should be used for showing main content.
        /// </summary>
        protected override void ShowWithMorphing()
        {
            FSLogger.InfoC("[%s1]-w[%d1]", label, GetFocusedWidth());
            media.ShowMainContentWithMorphing(GetFocusedWidth());
            FocusLineVisible = false;
            // The timer is created once and kept; Destroy disposes it.
            if (showMorphingTimer == null)
            {
                showMorphingTimer = new Timer(300);
                showMorphingTimer.Tick += ShowMorphingTimerTick;
            }
            // Stop then Start restarts the 300 count, so repeated morphs give one tick after the
            // last call.
            showMorphingTimer.Stop();
            showMorphingTimer.Start();
        }

        /// <summary>
        /// Tick handler: commits the focused size and shows the overlay only if the tile is still
        /// focused when the delay ends.
        /// </summary>
        private bool ShowMorphingTimerTick(object source, Timer.TickEventArgs e)
        {
            FSLogger.DebugC("[%s1]", label);
            if (Focused)
            {
                FSLogger.InfoC("[%s1]-w[%d1]", label, GetFocusedWidth());
                media.UnitSize = new UnitSize(GetFocusedWidth(), viewSize.Height);

                media.UpdateLayout();

                ShowInfoLayout(GetFocusedWidth());
                applyMorphing = true;
                FocusLineVisible = true;
            }
            else
            {
                HideInfoLayout();
            }

            // Returning false tells the NUI Timer not to repeat, so each Start yields a single
            // tick.
            return false;
        }

        protected override void ShowMainContent()
        {
            FSLogger.DebugC("[%s1]", label);
            base.ShowMainContent();
            // Once main content is shown, the source logo overlay is disposed.
            HideLogoLayout();
        }

        private void CreateHomeVideoController()
        {
            videoController = new HomeVideoController();
            // The delegate is kept in a field so Destroy can null it, and the posted update lambda
            // checks it.
            videoSourceStateChangedCallback = new HomeVideoSourceStateChanged(this.OnHomeVideoSourceStateChanged);
            videoController.RegisterHomeVideoSourceStateChanged(videoSourceStateChangedCallback);
            // Only stored here; OnFocused registers it and OnUnfocused unregisters it.
            videoControlCallback = SetMediaControl;
        }

        private void OnHomeVideoSourceStateChanged(HomeVideoSourceState updatedSourceState)
        {
            FSLogger.ErrorC("%s1 -> %s2", FSLogger.GetEnumName(sourceState), FSLogger.GetEnumName(updatedSourceState));
            // A repeated state is ignored, so it triggers no redundant refresh.
            if (sourceState == updatedSourceState)
                return;
            // Update is not stored as a state: it keeps the current state but still forces a
            // refresh. For example, current NoSignal plus Update leaves NoSignal and calls
            // Update(MyEntity).
            sourceState = updatedSourceState == HomeVideoSourceState.Update ? sourceState : updatedSourceState;

            // While the state is Setting, no refresh is made; this includes an Update received
            // during Setting.
            if (sourceState == HomeVideoSourceState.Setting)
                return;

            // UI work must run on the main thread. Off it, the refresh is queued at high priority
            // and dropped if Destroy has already nulled the callback.
            if (HomeVideoUtil.IsMainThread())
                Update(MyEntity);
            else
                FSEventManager.Send(
                    (obj) =>
                    {
                        if (videoSourceStateChangedCallback != null)
                            Update(MyEntity);
                    },
                    new FSEventManager.Object(),
                    FSEventManager.Priority.High);
        }

        private void UpdateView(Entity entity, bool sourceDataIsUpdated = false)
        {
            using var cc = new CheckTime($"[{label}] UpdateView ({sourceDataIsUpdated})");
            UIData data = GetUIData(entity);
            extension = GetVideoExtension(data);
            // Null text fields become empty strings so the overlay text boxes always get a string.
            titleText = data.title == null ? string.Empty : data.title;
            subtitle1Text = data.subtitle == null ? string.Empty : data.subtitle;
            subtitle2Text = data.subtitle2 == null ? string.Empty : data.subtitle2;
            UpdateLogo(extension);

            // Skipped after morphing so the widened focused size survives refreshes. The
            // size-change notice is sent only when a known non-zero width really changes: for
            // example, 0 to viewSize gives no notice.
            if (applyMorphing == false && MyFluxView.UnitSize != viewSize)
            {
                //View Size로 패치 (Editor USize load때문에) , Focus size 유지
                bool needNotifySizeChanged = MyFluxView.UnitSize.Width != 0 && MyFluxView.UnitSize.Width != viewSize.Width;
                MyFluxView.UnitSize = viewSize;
                media.UnitSize = viewSize;
                media.UpdateLayout();
                if (needNotifySizeChanged)
                    NotifySizeChanged();
            }
            // Update has already sent the source data before calling here with true, so the
            // controller is not updated twice.
            if (sourceDataIsUpdated == false)
                UpdateVideoController(entity != null ? entity.ID : null, entity);

            FSLogger.DebugC("[%s1] Done - [%d1x%d2]", label, viewSize.Width, viewSize.Height);
        }

        private void UpdateVideoController(string id, Entity entity)
        {
            using var cc = new CheckTime($"[{label}] UpdateVideoController");
            UIData data = GetUIData(entity);
            extension = GetVideoExtension(data);
            if (extension == null)
                return;
            HomeVideoSourceData sourceData = new HomeVideoSourceData();
            // Extension fields are cast directly to the broadcast and CoBA enums, so their numeric
            // values must match those enums.
            sourceData.source = (Tizen.TV.Broadcast.TVService.Types.Source)extension.source_type;
            sourceData.isTVPlus = extension.is_tvplus;
            sourceData.mbrIndex = (CoBASourceType)extension.mbr_index;
            sourceData.action_play_url = extension.action_play_url;

            // A case-insensitive parse; an unknown or null action_type leaves action_type at its
            // default.
            if (Enum.TryParse(extension.action_type, ignoreCase: true, out ActionType actionType))
                sourceData.action_type = actionType;

            sourceData.sourceName = extension.source_name;
            sourceData.sourceIcon = extension.source_icon_path;
            sourceData.isRecent = extension.is_recent;
            sourceData.isLock = extension.is_lock;
            videoController?.SetSourceData(id, data.bp_id, sourceData);
        }

        protected override void GetViewDataForSourceState(VideoViewExtension extension, out string focusedIcon, out string unfocusedIcon, out string errorMsg)
        {
            // Lock wins over every source state: the lock icon is used, no error text is shown,
            // and media setup is switched off.
            if (GetLockState(extension))
            {
                focusedIcon = extension?.lock_focused_icon;
                unfocusedIcon = extension?.lock_focused_icon;
                errorMsg = null;
                isSetMedia = false;

                return;
            }

            // In each error state the unfocused icon comes from the same focused-icon field. Only
            // the normal and loading states leave the unfocused icon null.
            switch (sourceState)
            {
                case HomeVideoSourceState.NoSignal:
                    focusedIcon = extension?.no_signal_focused_icon;
                    unfocusedIcon = extension?.no_signal_focused_icon;
                    errorMsg = extension?.no_signal_title;
                    break;
                case HomeVideoSourceState.NotSupport:
                    focusedIcon = extension?.not_supported_focused_icon;
                    unfocusedIcon = extension?.not_supported_focused_icon;
                    errorMsg = extension?.not_supported_title;
                    break;
                case HomeVideoSourceState.AudioChannel:
                    focusedIcon = extension?.audio_only_focused_icon;
                    unfocusedIcon = extension?.audio_only_focused_icon;
                    errorMsg = extension?.audio_only_title;
                    break;
                // Like the lock case, the loading state also stops media from being set.
                case HomeVideoSourceState.NoSignalWithLoading:
                    focusedIcon = extension?.default_focused_icon;
                    unfocusedIcon = null;
                    errorMsg = null;
                    isSetMedia = false;
                    break;
                case HomeVideoSourceState.None:
                case HomeVideoSourceState.SignalOk:
                default:
                    focusedIcon = extension?.default_focused_icon;
                    unfocusedIcon = null;
                    errorMsg = null;
                    break;
            }
        }

        protected override bool GetLockState(VideoViewExtension extension)
        {
            // Uses the controller's lock state when a controller exists, and falls back to the
            // base check on the extension otherwise.
            return videoController? .GetLockState() ?? base.GetLockState(extension);
        }

        private void CreateInfoLayout(int infoLayoutWidth)
        {
            // The tree is built once for all instances: base, info, then text (title and a
            // subtitle row) and a two-unit progress row. Input is disabled on these widgets so
            // focus stays with the tile.
            if (infoBaseLayout == null)
            {
                infoBaseLayout = new Layout(LayoutTypes.LayoutLinear) { UnitSize = new UnitSize(infoLayoutWidth, viewSize.Height), Name = "VideoInfoBaseLayout" };
                infoBaseLayout.LayoutParam.Align = Aligns.AlignBottom;

                infoLayout = new Layout(LayoutTypes.LayoutLinear) { ThemeBackgroundColorChip = "CC_BG230", Name = "VideoInfoLayout" };
                infoLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fixed;
                infoLayout.LayoutParam.ItemGap = 0;
                infoBaseLayout.Add(infoLayout);

                textLayout = new Layout(LayoutTypes.LayoutLinear);
                textLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fixed;
                textLayout.LayoutParam.Align = Aligns.AlignVCenter;
                textLayout.LayoutParam.ItemGap = 0;
                infoLayout.Add(textLayout);

                progressLayout = new Layout(LayoutTypes.LayoutLinearHorizontal) { Name = "VideoProgressLayout" };
                progressLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fixed;
                progressLayout.LayoutParam.Align = Aligns.AlignCenter;
                progressLayout.UnitSizeHeight = 2;
                infoLayout.Add(progressLayout);

                progressBar = new ProgressBarStack("C_ProgressBarStack_01");
                progressBar.UnitSizeHeight = 1;
                progressBar.MinValue = 0;
                progressBar.MaxValue = 100;
                progressBar.InputEnabler[Constant.CInputEnabler.Touch] = false;
                progressBar.InputEnabler[Constant.CInputEnabler.Tap] = false;
                progressBar.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fixed;
                progressLayout.Add(progressBar);

                title = new TextBox("C_TextBoxSingleLine_01") { ThemeTextColorChip = "CC_Basic1100", TextWeight = "QuavilorOneUI_700", HorizontalAlign = HorizontalAlignment.Begin, OverflowOption = TextBox.Option.Marquee, AutoScrollLoopDelay = 1.0f };
                title.InputEnabler[Constant.CInputEnabler.Touch] = false;
                title.InputEnabler[Constant.CInputEnabler.Tap] = false;
                textLayout.Add(title);

                subLayout = new Layout(LayoutTypes.LayoutLinearHorizontal) { Name = "VideoSubTitleLayout" };
                subLayout.LayoutParam.ItemGap = 1;
                textLayout.Add(subLayout);

                subtitle1 = new TextBox("C_TextBoxSingleLine_01") { ThemeTextColorChip = "CC_Basic180", TextWeight = "QuavilorOneUI_500", HorizontalAlign = HorizontalAlignment.Begin, OverflowOption = TextBox.Option.Ellipsis };
                subtitle1.InputEnabler[Constant.CInputEnabler.Touch] = false;
                subtitle1.InputEnabler[Constant.CInputEnabler.Tap] = false;
                subLayout.Add(subtitle1);

                subtitle2 = new TextBox("C_TextBoxSingleLine_01") { ThemeTextColorChip = "CC_Basic1100", TextWeight = "QuavilorOneUI_700", HorizontalAlign = HorizontalAlignment.Begin };
                subtitle2.InputEnabler[Constant.CInputEnabler.Touch] = false;
                subtitle2.InputEnabler[Constant.CInputEnabler.Tap] = false;
                subLayout.Add(subtitle2);
            }
            FSLogger.InfoC("ShowInfoLayout");
            // Adding on every call moves the shared tree into this instance's media, even when it
            // was built earlier.
            media.Add(infoBaseLayout);
        }

        private void ShowInfoLayout(int infoLayoutWidth)
        {
            // Only an explicit info_display of false hides the overlay; a null extension still
            // shows it.
            if (this.extension?.info_display == false)
                HideInfoLayout();
            else
            {
                CreateInfoLayout(infoLayoutWidth);
                infoBaseLayout.UnitSize = new UnitSize(infoLayoutWidth, viewSize.Height);
                progressBar.UnitSizeWidth = infoLayoutWidth;

                // Portrait mode uses smaller heights, widths, font sizes and padding; landscape
                // uses 32-unit text widths and theme font constants.
                infoLayout.UnitSizeHeight = PortraitMode == true ? 9 : 10;
                textLayout.UnitSizeHeight = PortraitMode == true ? 7 : 8;

                title.UnitSize = PortraitMode == true ? new UnitSize(33, 4) : new UnitSize(32, 4);
                title.PointSize = PortraitMode == true ? 16 : Constant.T20;
                title.Text = titleText;

                subLayout.UnitSize = PortraitMode == true ? new UnitSize(33, 3) : new UnitSize(32, 4);
                subtitle1.UnitSizeHeight = PortraitMode == true ? 3 : 4;
                subtitle1.PointSize = PortraitMode == true ? 12 : Constant.T16;
                subtitle1.Text = subtitle1Text;
                // subtitle2 fills what subtitle1 and the gap leave. For example, landscape width
                // 32 minus subtitle1 width 10 minus gap 1 gives 21.
                var subtitle2Width = subLayout.UnitSizeWidth - subtitle1.UnitSizeWidth - subLayout.LayoutParam.ItemGap;
                subtitle2.UnitSize = PortraitMode == true ? new UnitSize(subtitle2Width, 3) : new UnitSize(subtitle2Width, 4);
                subtitle2.PointSize = PortraitMode == true ? 12 : Constant.T16;
                subtitle2.Text = subtitle2Text;

                textLayout.LayoutParam.Padding.Left = PortraitMode == true ? 2 : 3;
                FSLogger.DebugC("[%s1] title=%s2, subtitle1=%s3, subtitle2=%s4", label, title.Text, subtitle1.Text, subtitle2.Text);

                // The subtitle row is hidden only when both subtitles are blank or whitespace.
                if (string.IsNullOrWhiteSpace(subtitle1.Text) == false || string.IsNullOrWhiteSpace(subtitle2.Text) == false)
                {
                    subLayout.Show();
                    subLayout.UpdateLayout();
                }
                else
                {
                    subLayout.Hide();
                }
                UpdateProgress(extension);
                infoBaseLayout.UpdateLayout();
                textLayout.UpdateLayout();
                progressBar.UpdateLayout();
            }
        }

        private void HideInfoLayout()
        {
            // Removed from media only, not disposed, because the static tree is reused by other
            // instances.
            if (infoBaseLayout != null)
            {
                FSLogger.InfoC("HideInfoLayout");
                media.Remove(infoBaseLayout);
            }
        }

        private void ShowLogoLayout()
        {
            if (sourceType == SourceType.None)
                return;

            // A full-tile base layout is rebuilt on every call; HideLogoLayout disposes it.
            logoBaseLayout = new Layout(LayoutTypes.LayoutLinear) { UnitSize = viewSize };
            logoBaseLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fixed;
            logoBaseLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fixed;
            logoBaseLayout.LayoutParam.Align = Aligns.AlignLeft;
            media.Add(logoBaseLayout);

            logoLayout = new Layout(LayoutTypes.LayoutFrame);
            logoLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.ParentMax;
            logoLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.ParentMax;
            logoLayout.LayoutParam.Align = Aligns.AlignLeft | Aligns.AlignVCenter;
            logoBaseLayout.Add(logoLayout);

            // Only the TV type gets a round background plate, and its icon is nested inside the
            // plate.
            if (sourceType == SourceType.TV)
            {
                sourceBg = new UIPlate() { UnitSize = new UnitSize(5, 5), PlateType = UIPlate.Type.Round, Shadow1Enable = false, Shadow2Enable = false, ThemeBackgroundColorChip = "CC_BG1100" };
                logoLayout.Add(sourceBg);
            }

            // STB and TV use a square 5x5 icon with 1-unit padding, and TVPlus uses a wide 12x3
            // icon with 2-unit padding. ExternalSource adds no icon.
            switch (sourceType)
            {
                case SourceType.STB:
                case SourceType.TV:
                    logoBaseLayout.LayoutParam.Padding.Left = 1;
                    logoBaseLayout.LayoutParam.Padding.Top = 1;
                    sourceIcon = new ImageBox() { UnitSize = new UnitSize(5, 5), ResourceUrl = sourceIconUrl };
                    sourceIcon.InputEnabler[Constant.CInputEnabler.Touch] = false;
                    sourceIcon.InputEnabler[Constant.CInputEnabler.Tap] = false;
                    if (sourceBg != null)
                        sourceBg.Add(sourceIcon);
                    else
                        logoLayout.Add(sourceIcon);
                    break;
                case SourceType.TVPlus:
                    logoBaseLayout.LayoutParam.Padding.Left = 2;
                    logoBaseLayout.LayoutParam.Padding.Top = 2;
                    sourceIcon = new ImageBox() { UnitSize = new UnitSize(12, 3), ResourceUrl = sourceIconUrl };

                    logoLayout.Add(sourceIcon);
                    break;
            }

            logoBaseLayout.UpdateLayout();
        }

        private void HideLogoLayout()
        {
            if (logoBaseLayout != null)
            {
                // Children are disposed before their parent layouts; the ref calls also clear the
                // fields.
                EraseUtil.DisposeAndEraseComponent(ref sourceIcon);
                EraseUtil.DisposeAndEraseComponent(ref sourceBg);
                EraseUtil.DisposeAndEraseLayout(ref logoLayout);
                EraseUtil.DisposeAndEraseLayout(ref logoBaseLayout);
            }
        }

        private void UpdateLogo(VideoViewExtension extension)
        {
            if (extension == null || string.IsNullOrWhiteSpace(extension.source_icon_url))
            {
                sourceType = SourceType.None;
                sourceIconUrl = null;
                return;
            }
            // A locally cached copy of the icon is preferred; a blank local path falls back to the
            // remote URL.
            ResourceManager.GetInstance().GetLocalPath(null, extension.source_icon_url, out var localPath);
            sourceIconUrl = string.IsNullOrWhiteSpace(localPath) ? extension.source_icon_url : localPath;

            // "rect" selects the wide TVPlus logo; otherwise icon_fit true selects STB and false
            // selects TV.
            sourceType = extension.icon_type == "rect" ? SourceType.TVPlus : extension.icon_fit ? SourceType.STB : SourceType.TV;
        }

        public override void Update(Entity entity)
        {
            FSLogger.DebugC("[%s1] %s2 - %s3", label, ClassID, InstanceID);
            // The controller gets the new source data first, then the base view updates, then the
            // text and logo fields are refreshed without a second controller update.
            UpdateVideoController(entity != null ? entity.ID : null, entity);
            base.Update(entity);
            UpdateView(entity, true);
        }

        public override string Doxygen()
        {
            return DOXYGEN;
        }
    }
}
