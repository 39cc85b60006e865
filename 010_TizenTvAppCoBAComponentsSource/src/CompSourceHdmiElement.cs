/*
 * Builds the UI JSON for one HDMI source component from its parent's source info, choosing a
 * preview, movable launcher or source list launcher layout. Update first resolves icon paths
 * through UpdateIconPath. It then fills a SourceCommonData with state, title, power and icons, and
 * derives the title fields from the resulting JSON. For HDMI3, HDMI4, TMDS_3 and TMDS_4 sources,
 * when four-HDMI multi-view is supported, it listens for show and hide events of the MLED
 * multi-view component. It copies that component's visibility into a bottom badge flag and
 * rebuilds when the flag changes. RegisterEvent subscribes and OnExit unsubscribes, both gated by
 * the same cached support check.
 */
using BPI = Tizen.TV.Service.CoBA.BPI;
using Core = Tizen.TV.Service.CoBA.Core;
using System;
using System.Linq;
using System.Collections.Generic;
using Newtonsoft.Json;

using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Manager;
using static Tizen.Tv.App.CoBA.Components.Source.ResourceSource;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    class CompSourceHdmiElement : CompSourceElementBase, Core.IComponentListener
    {
        /// <summary>
        /// Only Show and Hide component events are subscribed, and the same mask is passed when
        /// unsubscribing.
        /// </summary>
        private readonly uint mask = Core.Mask.EventType.Show | Core.Mask.EventType.Hide;
        /// <summary>
        /// Last known visibility of the MLED multi-view component; the support check seeds it, and
        /// after that only show or hide events change it.
        /// </summary>
        private bool previousBottomBadgeIcon = false;
        /// <summary>
        /// Null until first read, then cached for the life of this element.
        /// </summary>
        private bool? isSupportBottomBadgeIcon = null;
        private bool IsSupportBottomBadgeIcon
        {
            get
            {
                // Computed once, from the source type seen at first access, and never reset. This
                // keeps the subscribe and unsubscribe decisions matched.
                if (isSupportBottomBadgeIcon == null)
                {
                    // MU65_01.004[SQC-R5] MU65-02. [HDMI] MU65) Multi-view display function cannot set. So can not support MLED multi view
                    if (CompSourceMultiviewCommon.IsSupport4HdmiMultiView == true)
                    {
                        switch (parent.SourceInfo.SourceType)
                        {
                            case Core.Manager.SourceType.HDMI3:
                            case Core.Manager.SourceType.HDMI4:
                            case Core.Manager.SourceType.TMDS_3:
                            case Core.Manager.SourceType.TMDS_4:
                                isSupportBottomBadgeIcon = true;
                                // Seeds the badge from the sibling multi-view component's current
                                // visibility; the result is false when the parent, its children or
                                // that sibling is missing.
                                previousBottomBadgeIcon = parent.Parent?.ChildAll()?.Where((comp) => comp.ID == Globals.CLASS_ID_EXTERNAL_MLED_MULTIVIEW).FirstOrDefault()?.Visible ?? false;
                                break;
                            default:
                                isSupportBottomBadgeIcon = false;
                                break;
                        }
                    }
                    else
                    {
                        isSupportBottomBadgeIcon = false;
                    }
                }
                return isSupportBottomBadgeIcon.Value;
            }
        }

        /// <summary>
        /// Passes hasMenu true to the base constructor.
        /// </summary>
        public CompSourceHdmiElement(BPI.Entity entity) : base(entity, hasMenu: true)
        {
        }
        public override void OnExit()
        {
            base.OnExit();
            // Uses the cached support flag, so it unsubscribes only when RegisterEvent subscribed.
            UnregisterComponentListener();
        }
        public override void RegisterEvent()
        {
            base.RegisterEvent();
            CreateCurrentSourceMonitor();

            RegisterComponentListener();
        }

        /// <summary>
        /// Rebuilds UIJson, rawTitle and title for the current state and always returns true. Icon
        /// paths are resolved first because every layout reads them.
        /// </summary>
        public override bool Update(Core.Manager.CurrentSourceState currentSourceState)
        {
            var sourceInfo = parent.SourceInfo;

            // update icon path 
            UpdateIconPath();

            var isMovable = CompSourceCommon.IsMovableState(parent.IsOriginalComponent(), parent);

            ResourceSource.SourceCommonData previewData = new ResourceSource.SourceCommonData();
            previewData.current_source = IsCurrentSource(currentSourceState);
            previewData.source = sourceInfo.SourceType.ToString();
            previewData.connection_state = sourceInfo.ConnectionState;
            // The localized external-device format is used only when all of these hold: the
            // component is original and not movable, UseEditInfo is off, the parent is a
            // CompSourceHdmi showing the receiver title, and a detected name exists. For a
            // detected name X, the title is that format with X inserted.
            if (parent.IsOriginalComponent() && isMovable == false &&
                (parent.SourceInfo.Conditions.HasFlag(Core.Manager.SourceCondition.UseEditInfo) == false) &&
                ((parent as CompSourceHdmi)?.IsShowReceiverTitle ?? false) &&
                (sourceInfo.DetectedName != null))
            {
                previewData.title = string.Format(ResourceSource.ResourceHelper.Text("TV_SID_SOURCE_MIX_CASEP_EXTERNAL_DEVICE_WITH"), sourceInfo.DetectedName);
                prefixTitle = previewData.title;
            }
            else
            {
                // Otherwise the edited name wins over the detected name, and prefixTitle is
                // cleared below.
                previewData.title = sourceInfo.EditName ?? sourceInfo.DetectedName;
                if (sourceInfo.SourceCategory == Core.Manager.SourceCategory.External &&
                    (sourceInfo.Conditions & Core.Manager.SourceCondition.UseMediaModule) == Core.Manager.SourceCondition.UseMediaModule)
                {
                    // External media-module sources never use the detected name: the title is the
                    // edit name when UseEditInfo is set, else null.
                    previewData.title = ((sourceInfo.Conditions & Core.Manager.SourceCondition.UseEditInfo) == Core.Manager.SourceCondition.UseEditInfo) ? sourceInfo.EditName : null;
                    FSLogger.InfoC($"Update title. {previewData.title}");
                }

                prefixTitle = null;
            }

            if (sourceInfo.Conditions.HasFlag(Core.Manager.SourceCondition.UserWantChange) == true)
            {
                // With UserWantChange set, the condition's own name replaces the source type name
                // in the data.
                previewData.source = Core.Manager.SourceCondition.UserWantChange.ToString();
            }

            // The cached badge flag is copied only when badges are supported; otherwise
            // bottom_badge_icon keeps its default.
            UpdateBottomBadgeIcon(ref previewData);

            // Original (bottom fixed) and movable components use the preview or movable layout;
            // every other component uses the source launcher layout.
            if (parent.IsOriginalComponent() || isMovable)
            {
                // Bottom Fixed or Movable
                var sourceCategory = Core.Manager.SourceManager.GetInstance().SourceCategory(sourceInfo);
            // Any category other than Internal or None counts as a streaming source; only
            // Streaming counts as a streaming device.
            var isStreamingSource = sourceCategory != Core.Manager.SourceCategory.Internal && sourceCategory != Core.Manager.SourceCategory.None;
            var isStreamingDevice = sourceCategory == Core.Manager.SourceCategory.Streaming;

            var fromHotplug = (parent as CompSourceHdmi)?.FromHotplug ?? false;

            previewData.focused_icon = sourceIconPath;
            // In this branch the unfocused icon is derived from the focused source icon, not from
            // the launcher icon paths.
            previewData.unfocused_icon = GetPrincipleDeviceIcon(previewData.focused_icon);

            if (CompSourceCommon.IsNoHdmiIdent == true)
            {
                // When IsNoHdmiIdent is true, the power state is used exactly as reported.
                previewData.power_state = Convert.ToInt32(sourceInfo.PowerState);
                }
                else
                {
                    // Otherwise the reported state shows only for a category that is not Internal,
                    // None or Streaming. For example, an Internal source and a Streaming source
                    // both show Off.
                    previewData.power_state = isStreamingSource == false ? Convert.ToInt32(Core.Manager.SourcePowerState.Off) : isStreamingDevice ?
                        Convert.ToInt32(Core.Manager.SourcePowerState.Off) : Convert.ToInt32(sourceInfo.PowerState);
                }

                // Hotplug origin is reported only for movable components.
                previewData.from_hotplug = isMovable && fromHotplug;
                FSLogger.ErrorC($"  isMovable:{(isMovable ? "T" : "F")}   FromHotplug:{(fromHotplug ? "T" : "F")}   result:{(previewData.from_hotplug ? "T" : "F")}");
                previewData.icon_fit = NeedToFit(previewData.focused_icon);
                // Movable components get the movable launcher JSON; original, non-movable ones get
                // the preview JSON.
                UIJson = isMovable ? ResourceSource.SourceLauncherMovable(previewData) : ResourceSource.SourcePreview(previewData);
            }
            else
            {
                var isNoTitle = CheckNoTitle();
                // The launcher layout uses the launcher icon paths from UpdateIconPath instead of
                // the source icon path.
                previewData.focused_icon = launcherFocusedIconPath;
                previewData.unfocused_icon = launcherUnfocusedIconPath;

                // CheckNoTitle decides between the no-title source list type and the plain source
                // launcher type.
                UIJson = ResourceSource.SourceLauncher(previewData, isNoTitle ? ResourceSource.ComponentType.SourceSourceListHdmiNoTitle : ResourceSource.ComponentType.SourceSourceLauncher);
            }

            UpdateDefaultFocus();
            UpdateMSLayer();

            FSLogger.InfoC($"{UIJson}");

            // rawTitle is always built as for the source launcher type, whichever layout was
            // chosen above.
            rawTitle = ResourceSource.SourceRawTitle(previewData, ResourceSource.ComponentType.SourceSourceLauncher);
            FSLogger.InfoC($"ID: [{parent.ID}]   rawTitle: [{rawTitle}]");

            // title is read back out of the final UIJson, so it follows whichever layout was
            // built.
            title = CompSourceCommon.ExtractTitle(parent.ID, UIJson, parent.SourceInfo.SourceType.ToString());

            return true;
        }
        /// <summary>
        /// Sets sourceIconPath and launcherFocusedIconPath, and also launcherUnfocusedIconPath for
        /// launcher-only components. Any exception clears all three to null.
        /// </summary>
        public override void UpdateIconPath()
        {
            var sourceInfo = parent.SourceInfo;
            var isMovable = CompSourceCommon.IsMovableState(parent.IsOriginalComponent(), parent);
            try
            {
                // This method treats iconInfo's items, in order, as the default source icon, the
                // launcher focused icon and the launcher unfocused icon.
                CompSourceCommon.CoordinateIconPath(sourceInfo, out Tuple<string, string, string> iconInfo);

                // An icon path set on the source info wins over the coordinated default.
                sourceIconPath = sourceInfo.IconPath ?? iconInfo?.Item1;

                // MU65_02.001[SQC-R5] MU65-02. [HDMI] Default HDMI Name icon is 'Streaming stick icon'
                // In UK model, default HDMI Name is 'Google cast'., So the icon
                // but CoordinateIconPath function changes default icon as the Streaming stick icon.
                // To fix this, i use below code.
                if ((IsSupportMSLayer == false) && (sourceIconPath?.Contains("i_icon_device_m_hdmi") == true))
                {
                    // Without the MS layer, any path containing i_icon_device_m_hdmi is cut back
                    // to the plain HDMI icon. For example, /a/i_icon_device_m_hdmi_stick.svg
                    // becomes /a/i_icon_device_m_hdmi.svg.
                    sourceIconPath = (sourceIconPath.Substring(0, sourceIconPath.IndexOf("i_icon_device_m_hdmi"))) + "i_icon_device_m_hdmi.svg";
                }

                // Falls back to the source icon when no launcher focused icon is coordinated.
                launcherFocusedIconPath = iconInfo?.Item2 ?? sourceIconPath;

                if ((parent.IsOriginalComponent() == false) && (isMovable == false))
                {
                    // Only launcher-only components set the unfocused launcher icon; for the
                    // others it keeps its earlier value.
                    launcherUnfocusedIconPath = GetPrincipleDeviceIcon(iconInfo?.Item3) ?? launcherFocusedIconPath;
                }
                FSLogger.InfoC($"[{parent.ID}] {sourceIconPath} | {launcherFocusedIconPath} | {launcherUnfocusedIconPath}");
            }
            catch (Exception ex)
            {
                FSLogger.ErrorC($"[{parent.ID}] Exception: {ex.Message}");
                // With all icon paths cleared, Update still builds JSON, just with null icons.
                sourceIconPath = null;
                launcherFocusedIconPath = null;
                launcherUnfocusedIconPath = null;
            }
        }
        /// <summary>
        /// Returns true, hiding the title, when the source has no title info or has a custom icon
        /// (HasIcon plus both launcher icon paths non-empty). When edit info is in use and there is
        /// a user edit or a custom icon, it returns false so the title shows.
        /// </summary>
        private bool CheckNoTitle()
        {
            var hasNoTitleInfo = parent.SourceInfo.Conditions.HasFlag(Core.Manager.SourceCondition.HasNoTitleInfo);
            var hasCustomIcon = (parent.SourceInfo.Conditions.HasFlag(Core.Manager.SourceCondition.HasIcon) &&
                ((string.IsNullOrEmpty(parent.SourceInfo.LauncherFocusedIconPath) == false) &&
                (string.IsNullOrEmpty(parent.SourceInfo.LauncherUnfocusedIconPath) == false)));

            var isEditInfoUsed = parent.SourceInfo.Conditions.HasFlag(Core.Manager.SourceCondition.UseEditInfo);
            var sourceDeviceType = CompSourceCommon.ConvertSourceDeviceTypeToMenuItem(parent.SourceInfo.SourceCategory.ToString());
            var isUserEdited = CompSourceCommon.IsUserEditedSource(parent.SourceInfo, sourceDeviceType);

            // For example, UseEditInfo set with a custom icon gives false, while the same icon
            // without UseEditInfo gives true.
            if (isEditInfoUsed == true && ((isUserEdited == true) || (hasCustomIcon == true)))
            {
                return false;
            }

            return hasNoTitleInfo || hasCustomIcon;
        }
        public override List<string> GetInterestAPPIDs()
        {
            // A new list is built on each call.
            return new List<string> { "org.tizen.tv-viewer", "org.tizen.epg", "org.tizen.schedule-manager", "com.quavilor.tv.hdmi-troubleshooting", };
        }

        /// <summary>
        /// Subscribes with the Show/Hide mask only for sources that support the badge.
        /// </summary>
        private void RegisterComponentListener()
        {
            // MU65_01.004[SQC-R5] MU65-02. [HDMI] MU65) Multi-view display function cannot set. So can not support MLED multi view
            if (IsSupportBottomBadgeIcon == true)
            {
                Singleton<Core.ComponentObserver>.GetInstance().SubscribeListener(this, mask);
            }
        }

        private void UnregisterComponentListener()
        {
            // MU65_01.004[SQC-R5] MU65-02. [HDMI] MU65) Multi-view display function cannot set. So can not support MLED multi view
            if (IsSupportBottomBadgeIcon == true)
            {
                Singleton<Core.ComponentObserver>.GetInstance().UnsubscribeListener(this, mask);
            }
        }

        /// <summary>
        /// Writes the cached visibility into the data only when badges are supported.
        /// </summary>
        private void UpdateBottomBadgeIcon(ref ResourceSource.SourceCommonData previewData)
        {
            // MU65_01.004[SQC-R5] MU65-02. [HDMI] MU65) Multi-view display function cannot set. So can not support MLED multi view
            if (IsSupportBottomBadgeIcon == true)
            {
                FSLogger.DebugC($"MledMultiview: {(previousBottomBadgeIcon ? "T" : "F")}");
                previewData.bottom_badge_icon = previousBottomBadgeIcon;
            }
        }

        /// <summary>
        /// Reacts only to SHOW or HIDE of the MLED multi-view component, found as the Component
        /// parent of the event's element. Any other object or event type leaves the flag unchanged.
        /// </summary>
        public bool OnCompPreCondition(Core.CompEventType eventType, object obj)
        {
            bool? bottomBadgeIcon = null;
            Core.Component compChild = (obj as BPI.Element)?.Parent as Core.Component;
            if (compChild != null && compChild.ID == Globals.CLASS_ID_EXTERNAL_MLED_MULTIVIEW)
            {
                FSLogger.DebugC($"{FSLogger.GetEnumName(eventType)}|{compChild.ID}");
                switch (eventType)
                {
                    case Core.CompEventType.SHOW:
                        bottomBadgeIcon = true;
                        break;
                    case Core.CompEventType.HIDE:
                        bottomBadgeIcon = false;
                        break;
                }
            }

            // Rebuilds only on a real change: Update regenerates the JSON with the new badge, then
            // the parent item is refreshed. For example, previous false plus a SHOW event sets
            // true and rebuilds, while a second SHOW does nothing.
            if (bottomBadgeIcon != null && bottomBadgeIcon != previousBottomBadgeIcon)
            {
                FSLogger.DebugC($"Update MledMultiview: {(bottomBadgeIcon.Value ? "T" : "F")}");
                previousBottomBadgeIcon = bottomBadgeIcon.Value;
                Update();
                parent.UpdateItem();
            }
            // Always returns false, whether or not the event changed the badge.
            return false;
        }

        /// <summary>
        /// Post-condition and notify events are not used.
        /// </summary>
        public void OnCompPostCondition(Core.CompEventType eventType, object obj)
        {
        }

        public void OnCompNotify(Core.CompNotifyType notifyType, object obj)
        {
        }
    }
}
