/*
 * Builds the UI JSON for a PIG channel tile from PIGData. Update first refreshes tileData from the
 * parent CompPIGBase. It then fills one UIDataPIGCh through a fixed chain of setters and
 * serialises it into UIJson with ResourcePIGCh.GeneratePIGCh. Subclasses supply the title, the
 * default focused icon and the no-signal image. They may also override SetUIData, SetDefaultImage,
 * SetLockStatus, UpdateTileData and the unfocused icon. Protected helpers set the title from
 * channel or source info and set the source device icon.
 */
using System;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    public abstract class PIGElementBase : Element
    {
        /// <summary>
        /// Set by the constructor and replaced on each Update by the parent's tileData. Every
        /// setter reads from it.
        /// </summary>
        protected PIGData tileData;
        protected abstract void SetTitle(ref UIDataPIGCh uiData);
        protected abstract string GetDefaultFocusedIconPath();
        protected abstract string GetNoSignalImagePath();

        public PIGElementBase(Entity component, PIGData data) : base(component)
        {
            this.tileData = data;
        }

        public override void Update()
        {
            // If the parent is not a CompPIGBase, Update stops here and UIJson keeps its previous
            // value.
            bool ret = UpdateTileData();
            if (false == ret)
            {
                return;
            }

            UIDataPIGCh uiData = new UIDataPIGCh();

            SetSourceData(ref uiData);
            // SetTitle must run before SetLockStatus, which logs the title. It must also run
            // before SetDefaultImage, which reads title and focused_icon to choose display modes.
            SetTitle(ref uiData);
            SetErrorMsg(ref uiData);
            SetLockStatus(ref uiData, this.tileData);
            SetATSCFlag(ref uiData, this.tileData);
            SetDefaultImage(ref uiData);

            // Runs after all base setters, so a subclass override can replace any value they
            // wrote.
            SetUIData(ref uiData);

            UIJson = ResourcePIGCh.GeneratePIGCh(uiData);

            FSLogger.Debug(UIJson);
        }

        private void SetSourceData(ref UIDataPIGCh uiData)
        {
            uiData.extension.source_type = (int)tileData.SourceType;
            uiData.extension.is_tvplus = tileData.IsTVPlus;
            uiData.extension.mbr_index = (int)tileData.MbrIndex;
            uiData.extension.action_play_url = tileData.ActionData;
            uiData.extension.action_type = tileData.ActionType.ToString();

            var sourceData = LiveTVUtil.GetSourceTextAndIcon(tileData.SourceType, (int)tileData.MbrIndex, tileData.IsTVPlus);
            // Source name and icon are written only when both are non-empty. Otherwise they keep
            // the values of the new UIDataPIGCh.
            if (!string.IsNullOrEmpty(sourceData.Item1)
                && !string.IsNullOrEmpty(sourceData.Item2))
            {
                uiData.extension.source_name = sourceData.Item1;
                uiData.extension.source_icon_path = sourceData.Item2;
            }
        }

        protected virtual void SetUIData(ref UIDataPIGCh uiData)
        {
        }

        protected virtual void SetDefaultImage(ref UIDataPIGCh uiData)
        {
            // The default icon is used only when SetTitle left focused_icon empty. An empty or
            // "---" title shows the subtitle only while unfocused and clears the title mode. Any
            // other title is shown only while unfocused.
            if (string.IsNullOrEmpty(uiData.focused_icon))
            {
                uiData.focused_icon = GetDefaultFocusedIconPath();
                if (string.IsNullOrEmpty(uiData.title) ||
                    string.Equals(uiData.title, "---"))
                {
                    uiData.extension.title_display_mode = null;
                    uiData.extension.subtitle_display_mode = "UnfocusedOnly";
                }
                else
                {
                    uiData.extension.title_display_mode = "UnfocusedOnly";
                    uiData.extension.subtitle_display_mode = null;
                }
            }

            // Always overwritten, even when the result is null, which is what the base returns.
            uiData.unfocused_icon = GetDefaultUnfocusedIconPath();
        }

        protected virtual string GetDefaultUnfocusedIconPath()
        {
            return null;
        }

        protected void SetTitleByChannelInfo(ref UIDataPIGCh uiData)
        {
            uiData.channel_name = tileData.ChannelName;
            uiData.channel_number = tileData.ChannelNumber;

            // The program name wins. With none, "---" is used if both channel name and number
            // exist, otherwise "". Example: no program, a channel name and number "7" give "---",
            // which SetDefaultImage treats like an empty title.
            uiData.title = !string.IsNullOrEmpty(tileData.ProgramName) ? tileData.ProgramName :
                (!string.IsNullOrEmpty(tileData.ChannelName) && !string.IsNullOrEmpty(tileData.ChannelNumber)) ? "---" : "";

            uiData.focused_icon = tileData.ThumbnailPath;
            // A zero in either DisplayFrom or DisplayUntil gives "0". Only when both are non-zero
            // is the result "1".
            uiData.extension.is_progress = (tileData.DisplayFrom == 0 || tileData.DisplayUntil == 0) ? "0" : "1";
            uiData.extension.display_from = tileData.DisplayFrom.ToString();
            uiData.extension.display_until = tileData.DisplayUntil.ToString();
        }

        protected void SetTitleBySourceName(ref UIDataPIGCh uiData)
        {
            var sourceData = LiveTVUtil.GetSourceTextAndIcon(tileData.SourceType, (int)tileData.MbrIndex, tileData.IsTVPlus, false);
            uiData.title = sourceData.Item1;
            // Titles taken from the source name never show progress.
            uiData.extension.is_progress = "0";
        }

        protected virtual bool UpdateTileData()
        {
            CompPIGBase component = this.Parent as CompPIGBase;
            if (component == null)
            {
                return false;
            }

            this.tileData = component.tileData;

            return true;
        }

        protected void SetErrorMsg(ref UIDataPIGCh uiData)
        {
            // Error Msg
            uiData.extension.error_msg = null;
            uiData.extension.not_supported_title = null;
            // The not-supported, no-signal and audio-only states all use the same subclass
            // no-signal image.
            uiData.extension.not_supported_focused_icon = GetNoSignalImagePath();
            uiData.extension.no_signal_title = ResourceLiveTV.Text(ResourceLiveTV.TextType.TEXT_PIG_NO_SIGNAL);//No Signal
            uiData.extension.no_signal_focused_icon = GetNoSignalImagePath();
            uiData.extension.audio_only_title = ResourceLiveTV.Text(ResourceLiveTV.TextType.TEXT_PIG_AUDIO_ONLY);//"Audio Only";
            uiData.extension.audio_only_focused_icon = GetNoSignalImagePath();
        }

        protected void SetSourceDeviceIcon(ref UIDataPIGCh uiData, PIGData tileData)
        {
            // Resets all three icon fields first, so anything other than a TV Plus DTV source ends
            // with no icon.
            uiData.extension.icon_type = null;
            uiData.extension.icon_fit = false;
            uiData.extension.source_icon_url = null;
            if (tileData.SourceType == Tizen.TV.Service.CoBA.Core.Manager.SourceType.DTV)
            {
                if (tileData.IsTVPlus)
                {
                    uiData.extension.icon_type = "rect";
                    uiData.extension.icon_fit = true;
                    uiData.extension.source_icon_url = GetTVPlusDeviceIcon();
                }
            }
        }

        protected virtual void SetLockStatus(ref UIDataPIGCh uiData, PIGData tileData)
        {
            //Lock
            uiData.extension.rating_lock = tileData.IsRatingLocked();
            uiData.extension.manual_lock = tileData.IsManualLocked();
            FSLogger.Debug("[%s1] manual_lock: %s2, rating_lock: %s3", uiData.title,
                uiData.extension.manual_lock ? "T" : "F" , uiData.extension.rating_lock ? "T" : "F");
        }

        private void SetATSCFlag(ref UIDataPIGCh uiData, PIGData tileData)
        {
            uiData.extension.is_atsc30 = tileData.ATSC30;
        }

        private string GetTVPlusDeviceIcon()
        {
            // Tizen Lite devices get the _s variant of the TV Plus icon.
            if (FSSystemProperty.IsTizenLite)
            {
                return ResourceHelper.GetResourcePath("home_i_icon_tvplus_s", "HOME/");
            }
            else
            {
                return ResourceHelper.GetResourcePath("home_i_icon_tvplus", "HOME/");
            }
        }

        private void SetExternalDeviceIconPath(ref UIDataPIGCh uiData)
        {
            // Interface: External Device
            string sourceID = LiveTVUtil.GetSourceIDForSourceManager(tileData.SourceType, (int)tileData.MbrIndex);
            Tizen.TV.Service.CoBA.Core.Manager.SourceInfo info;
            // info may be null after this call. The log and the branches below handle that with
            // null checks.
            Tizen.TV.Service.CoBA.Core.Manager.SourceManager.GetInstance().GetSourceInfo(sourceID, out info);

            FSLogger.Error("[%s1 Check SourceInfo] Conditions:%s2, IconPath:%s3, OrgIconPath:%s4",
                sourceID,
                FSLogger.GetEnumName(info?.Conditions),
                info?.IconPath,
                info?.OrgIconPath);

            if (info != null)
            {
                bool hasBrandLogo = !string.IsNullOrEmpty(info.LauncherFocusedIconPath);
                FSLogger.Debug("[%s1 Check Brand Logo] => %s2, hasBrandLogo: %s3",
                    sourceID,
                    uiData.title,
                    hasBrandLogo ? "T" : "F");

                // A brand logo counts only when a launcher focused icon exists and IconPath still
                // equals OrgIconPath; a null IconPath fails the test. Both branches use IconPath
                // in a round frame and differ only in icon_fit.
                if (hasBrandLogo && info.IconPath?.Equals(info.OrgIconPath) == true)
                {
                    FSLogger.Debug("[%s1 Set Brand Logo Image Path] - [%s2]", sourceID, info.IconPath);
                    uiData.extension.icon_type = "round";
                    uiData.extension.icon_fit = true;
                    uiData.extension.source_icon_url = info.IconPath;
                }
                else
                {
                    FSLogger.Debug("[%s1 Set Icon Path] - [%s2]", sourceID, info.IconPath);
                    uiData.extension.icon_type = "round";
                    uiData.extension.icon_fit = false;
                    uiData.extension.source_icon_url = info.IconPath;
                }
            }
            else
            {
                // With no SourceInfo, the icon fields are left untouched.
                FSLogger.Error("Cannot find - [%s1 %s2]", sourceID, uiData?.ToString());
            }
        }

        private void SetDefaultSourceDeivceIcon(ref UIDataPIGCh uiData)
        {
            FSLogger.Debug("[%s1] %s2",
                FSLogger.GetEnumName(tileData.SourceType),
                uiData.extension.source_category);

            // icon_type and icon_fit are set before the switch. An unlisted category keeps these
            // two values but leaves source_icon_url as it was.
            uiData.extension.icon_type = "round";
            uiData.extension.icon_fit = false;

            switch (uiData.extension.source_category)
            {
                case "GAME_CONSOLE":
                    uiData.extension.source_icon_url = ResourceHelper.GetResourcePath("i_icon_device_m_gamepad", "PRINCIPLE");
                    break;
                case "PC":
                    uiData.extension.source_icon_url = ResourceHelper.GetResourcePath("i_icon_device_m_pc", "PRINCIPLE");
                    break;
                case "DISC_PLAYER":
                    uiData.extension.source_icon_url = ResourceHelper.GetResourcePath("i_icon_device_m_blueray", "PRINCIPLE");
                    break;
                case "HOME_THEATER":
                    uiData.extension.source_icon_url = ResourceHelper.GetResourcePath("i_icon_device_m_tvhometheater", "PRINCIPLE");
                    break;
                case "CABLE_BOX":
                    uiData.extension.source_icon_url = ResourceHelper.GetResourcePath("i_icon_device_m_cablebox", "PRINCIPLE");
                    break;
            }
        }
    }
}
