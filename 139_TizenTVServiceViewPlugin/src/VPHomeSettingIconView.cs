/*
 * Shows a setting tile whose icon is either a frame-based vector animation or a plain image,
 * chosen by the focused-icon path, and adds a shrink-and-restore bounce when the tile is selected.
 * Create builds the icon, two timers and two bounce animations, then Create and Update both pass
 * entity data through UpdateView into BindFocusAnimationData. BindFocusAnimationData parses the
 * extension JSON and sets the frame range, loop count and leftover frame count that the focus
 * handlers play. Selecting starts the hide bounce, and the restore runs either from
 * BindFocusAnimationData when new data arrives or from a fallback timer. Entity data that arrives
 * while the hide bounce plays is parked and applied when it ends, and SetPagination and PlayTTS
 * share IndexInAllElements for the dot indicator and the spoken position.
 */
using System;
using System.IO;
using System.Collections.Generic;

using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.NUI;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.ViewPlugin.Common;
using ResourceGUI = Tizen.Tv.App.CoBA.Edenview.ResourceGUI;

namespace Tizen.TV.Service.ViewPlugin
{
    internal class VPHomeSettingIconView : VPHomeImageTileBottom06
    {

        public static readonly string CLASS_ID = "SettingPreview";
        public static readonly string DOXYGEN = "This ViewPlugin is used to display settingIcon in EdenView. SettingPreview is the Subclass of IconPreview.\n@Required Item : focused_icon, unfocused_icon, title, subtitle\n@Extension : dim, animation_support, focused_icon_animation_count, focused_icon_animation_start_index, focused_icon_animation_end_index, unfocused_icon_index\n@UpdateAttribute : title_bindstyle, subtitle_bindstyle";
        /// <summary>
        /// Started by OnSelected and stops after one tick, because its handler returns false; while
        /// it runs, further selections are ignored.
        /// </summary>
        private Timer blockSelectTimer;
        /// <summary>
        /// Set from the extension's animation_support flag; when false, the vector icon holds a
        /// single still frame and the hide and show bounces fade the main image instead of the
        /// icon.
        /// </summary>
        private bool supportFocusAnimation;

        private FluxAnimation hideBounceAni = null;
        private FluxAnimation showBounceAni = null;
        private string startAniImagePath = null;
        private string unfocusedstartAniImagePath = null;
        private int unfocusedCurrentFrame = 0;
        /// <summary>
        /// Total number of frames to play on focus, as given by the extension.
        /// </summary>
        private int frameCounts = 0;
        /// <summary>
        /// startPlayIndex and endPlayIndex form the inclusive frame range that is looped
        /// repeatCount times, and remainFrame is the count of frames left over after the whole
        /// loops, which FrameImageBoxFinished plays afterwards.
        /// </summary>
        private int endPlayIndex = 0;
        private int startPlayIndex = 0;
        private int repeatCount = 0;
        private int remainFrame = 0;
        /// <summary>
        /// Set after each bind and cleared by PreSelected, so PostSelected can tell whether new
        /// data was bound since the last selection.
        /// </summary>
        private bool isUpdated = false;
        private bool supportJsonAnimation = false;
        private FrameImageBox settingIcon = null;
        /// <summary>
        /// True from the start of the hide bounce until a restore bounce is built; UpdateView
        /// defers data and the fallback timer restores only while it is set.
        /// </summary>
        private bool preSelectedAnimation = false;
        private bool postSelectedAnimation = false;
        private Timer bounceAnimationTimer = null;
        /// <summary>
        /// Entity parked by UpdateView while the hide bounce plays, applied later by
        /// UpdateViewAfterHideAni.
        /// </summary>
        private bool needToUpdate = false;
        private Entity updateEntity = null;
        /// <summary>
        /// Target scales: 0.3 for the tile and 0.2 for the main text while hiding, and 1 to
        /// restore; z stays 1.
        /// </summary>
        private static readonly Vector3 ScaleRate_02 = new Vector3(0.2f, 0.2f, 1);
        private static readonly Vector3 ScaleRate_03 = new Vector3(0.3f, 0.3f, 1);
        private static readonly Vector3 ScaleRate_1 = new Vector3(1, 1, 1);

        /// <summary>
        /// Holds the zero-based position of the current element and the element count; PlayTTS adds
        /// 1 to the position for speech.
        /// </summary>
        public Tuple<int, int> IndexInAllElements { get; set; }
        public VPHomeSettingIconView(ViewPluginBase parent, string classId, string instanceId)
            : base(parent, classId, instanceId)
        {
            FSLogger.DebugC("");
        }

        public override void Create(FluxView myView, Entity entity)
        {
            base.Create(myView, entity);

            // Fallback delay for the restore bounce: 2000 ms on lite devices and 1000 ms
            // otherwise.
            uint interval = FSSystemProperty.IsTizenLite ? 2000u : 1000u;
            bounceAnimationTimer = new Timer(interval);
            // Applies any parked entity first, which may already restore the tile; the show bounce
            // runs here only if nothing has restored it yet.
            bounceAnimationTimer.Tick += (object source, Timer.TickEventArgs e) =>
            {
                FSLogger.InfoC("");
                UpdateViewAfterHideAni();
                if (preSelectedAnimation)
                {
                    ShowBounceAnimation();
                }
                // Returning false stops the timer, so the fallback fires once per start.
                return false;
            };
            // The vector icon is centered in its parent and takes no focus, touch or tap input, so
            // input goes to the tile.
            settingIcon = new FrameImageBox() { Name = "Indicator", UnitSize = iconSize, PositionUsesPivotPoint = true, ParentOrigin = ParentOrigin.Center, PivotPoint = PivotPoint.Center, Focusable = false };
            settingIcon.InputEnabler["Touch"] = false;
            settingIcon.InputEnabler["Tap"] = false;

            blockSelectTimer = new Timer(325);
            blockSelectTimer.Tick += (sender, args) =>
            {
                return false;
            };


            // Its 200 ms length matches every hide track; when it finishes, any entity parked
            // during it is bound.
            hideBounceAni = new FluxAnimation(200);
            hideBounceAni.EndAction = Animation.EndActions.StopFinal;
            hideBounceAni.Finished += HideBounceAniFinished;

            // 300 ms covers the longest restore track, the scale tracks; the opacity tracks end at
            // 217 ms.
            showBounceAni = new FluxAnimation(300);
            showBounceAni.EndAction = Animation.EndActions.StopFinal;


            (imageTile.GetElement("AdditionalInfo2") as ImageTileBasic)?.Add(settingIcon);
            // Runs last because binding uses settingIcon, the timers and both animations created
            // above.
            UpdateView(entity);
        }

        private void HideBounceAniFinished(object sender, EventArgs e)
        {
            UpdateViewAfterHideAni();
        }

        private void UpdateViewAfterHideAni()
        {
            // If a restore has already cleared preSelectedAnimation, the parked entity is left as
            // is until the next UpdateView replaces or clears it.
            if (preSelectedAnimation && needToUpdate && updateEntity is not null)
            {
                // preSelectedAnimation is still true here, so the bind also starts the restore
                // bounce; the timer tick then finds the flag cleared and does not run it again.
                BindFocusAnimationData(updateEntity);
                updateEntity = null;
                needToUpdate = false;
                isUpdated = true;
            }
        }

        public static ViewPluginBase Alloc(ViewPluginBase parent, string instanceId)
        {
            FSLogger.DebugC("Alloc : %s1 %s2", instanceId, CLASS_ID);
            return new VPHomeSettingIconView(parent, CLASS_ID, instanceId);
        }

        private void SetIndexInAllElements(Element element, IReadOnlyList<Element> entityElements)
        {
            // Records the current element's position among all elements for pagination and speech;
            // an empty list only logs an error.
            if (entityElements is null || entityElements.Count is 0)
            {
                FSLogger.ErrorC("The entity has no elements, but has current element! element UIJson is %s1", element?.UIJson);
            }
            else
            {
                var totalCount = entityElements.Count;
                int i;
                // Linear search with ==; for example, the third of five elements gives (2, 5).
                for (i = 0; i < totalCount; ++i)
                {
                    if (element == entityElements[i])
                    {
                        IndexInAllElements = Tuple.Create(i, totalCount);
                        break;
                    }
                }
                // When no match is found, IndexInAllElements keeps whatever value it held before.
                if (i == totalCount)
                {
                    FSLogger.ErrorC("CurrentElement of Entity is not in Elements!");
                }
            }

            // The fallback (1, 1) reads as a single element, so SetPagination turns pagination
            // off.
            if (IndexInAllElements == null)
            {
                IndexInAllElements = Tuple.Create(1, 1);
            }
        }

        public override void OnFocused(bool notifyEvent = true)
        {
            FSLogger.DebugC("OnFocused %s1 - %s2", ClassID, InstanceID);
            // Only the vector icon is driven here, and its frames start before the base focus
            // handling runs.
            if (supportJsonAnimation)
            {
                VectorAnimationPlay();
            }
            base.OnFocused(notifyEvent);
        }
        public override void OnUnfocused(bool selected = false, bool notifyEvent = true)
        {
            FSLogger.DebugC("OnUnfocused %s1 - %s2", ClassID, InstanceID);
            if (supportJsonAnimation)
            {
                UnFocusedVectorAnimationPlay();
            }
            base.OnUnfocused(selected, notifyEvent);
        }

        public override void Destroy()
        {
            FSLogger.DebugC("Destroy %s1 - %s2", ClassID, InstanceID);
            // The view's own timers, icon and animations are released inside the callback given to
            // FSEventManager.Send; the Finished handlers are detached before the objects they
            // belong to are disposed.
            FSEventManager.Send((FSEventManager.Object o) =>
            {
                using (new CheckTime("Dispose:VPSettingIconView"))
                {
                    blockSelectTimer.Stop();
                    blockSelectTimer.Dispose();
                    blockSelectTimer = null;

                    if (settingIcon is not null)
                    {
                        settingIcon.Finished -= FrameImageBoxFinished;
                    }
                    EraseUtil.DisposeAndErase(ref settingIcon);
                    if (hideBounceAni is not null)
                    {
                        hideBounceAni.Finished -= HideBounceAniFinished;
                    }
                    EraseUtil.DisposeAndEraseAni(ref hideBounceAni);
                    EraseUtil.DisposeAndEraseAni(ref showBounceAni);
                    EraseUtil.DisposeAndEraseTimer(ref bounceAnimationTimer);
                }
            });
            base.Destroy();
        }

        private void UpdateView(Entity entity)
        {
            // While the hide bounce runs, the entity is parked instead of bound, so new icon data
            // is not shown on a shrunken tile.
            if (preSelectedAnimation && hideBounceAni.State is Animation.States.Playing)
            {
                updateEntity = entity;
                needToUpdate = true;
            }
            else
            {
                updateEntity = null;
                needToUpdate = false;
                BindFocusAnimationData(entity);
                isUpdated = true;
            }

            FSLogger.DebugC("Exit");
        }

        public override void SetPagination(Entity entity)
        {
            base.SetPagination(entity);
            if (entity == null)
            {
                return;
            }
            // The current element and the element list feed IndexInAllElements, which holds the
            // step count and index used below.
            SetIndexInAllElements(entity.CurrentElement, entity.Elements);
            int stepCount = IndexInAllElements.Item2;
            int stepIndex = IndexInAllElements.Item1;
            using (new CheckTime(string.Format("Dot count = {0} dot index = {1}", stepCount, stepIndex)))
            {
                // With only one element there are no dots to show, so pagination is turned off and
                // left untouched.
                if (stepCount == 1)
                {
                    if (imageTile is not null)
                    {
                        imageTile.StatePaginatioEnabled = false;
                    }
                    return;
                }
                if ((imageTile?.GetElement("AdditionalInfo3") as Pagination) is Pagination pagination)
                {
                    // A new total resets both values; otherwise only a changed index is written.
                    if (pagination.TotalStep != stepCount)
                    {
                        pagination.TotalStep = stepCount;
                        pagination.CurrentStep = stepIndex;
                    }
                    else if (pagination.CurrentStep != stepIndex)
                    {
                        pagination.CurrentStep = stepIndex;
                    }
                    pagination.UpdateLayout();
                    // Pagination is turned on once, and UnitPositionY is set to 1 only at that
                    // time.
                    if (!imageTile.StatePaginatioEnabled)
                    {
                        imageTile.StatePaginatioEnabled = true;
                        pagination.UnitPositionY = 1;
                    }
                }
            }
        }

        public override void Update(Entity entity)
        {
            FSLogger.DebugC("Update %s1 - %s2", ClassID, InstanceID);
            base.Update(entity);
            UpdateView(entity);
        }

        private void PreSelected()
        {
            // Clearing isUpdated marks that no data has been bound since this selection.
            isUpdated = false;
            HideBounceAnimation();
        }

        private void HideBounceAnimation()
        {
            FSLogger.InfoC("Start - preSelectedAnimation[%s1]", preSelectedAnimation ? "T" : "F");
            // Without animation support nothing is animated and preSelectedAnimation stays false,
            // so UpdateView never defers data.
            if (FSSystemProperty.IsAnimationSupport)
            {
                // Stops the timer and both bounces so a new selection overrides a restore that is
                // still running.
                bounceAnimationTimer.Stop();
                showBounceAni.Stop();
                hideBounceAni.Stop();
                hideBounceAni.Clear();
                if ((imageTile.GetElement("AdditionalInfo2") as ImageTileBasic) is ImageTileBasic additionalTile)
                {
                    hideBounceAni.AnimateTo(additionalTile, "Scale", ScaleRate_03, 0, 200, VPGUIDef.ALPHAFUNCTION_FLUX_BASIC);
                    hideBounceAni.AnimateTo(additionalTile, "Opacity", 0.2f, 0, 200, VPGUIDef.ALPHAFUNCTION_FLUX_BASIC);
                    if (supportFocusAnimation)
                    {
                        hideBounceAni.AnimateTo(settingIcon, "Opacity", 0.2f, 0, 200, VPGUIDef.ALPHAFUNCTION_FLUX_BASIC);
                    }
                    else
                    {
                        hideBounceAni.AnimateTo(additionalTile.GetElement("MainImage"), "Opacity", 0.2f, 0, 200, VPGUIDef.ALPHAFUNCTION_FLUX_BASIC);
                    }
                    if ((imageTile.GetElement("TextTile") as TextTileBase)?.GetElement("MainText") is TextBox mainTextBox)
                    {
                        hideBounceAni.AnimateTo(mainTextBox, "Scale", ScaleRate_02, 0, 200, VPGUIDef.ALPHAFUNCTION_FLUX_BASIC);
                    }
                    // The flag is set only when the tile exists; otherwise an empty animation
                    // plays and the timer still starts.
                    preSelectedAnimation = true;
                    FSLogger.InfoC("End", preSelectedAnimation ? "T" : "F");
                }
                hideBounceAni.Play();
                // If no new data arrives to restore the tile, the timer's tick runs the restore
                // after the fallback delay.
                bounceAnimationTimer.Start();
            }
            postSelectedAnimation = false;
        }

        private void ShowBounceAnimation(bool forced = false)
        {
            FSLogger.InfoC("Start - preSelectedAnimation[%s1]", preSelectedAnimation ? "T" : "F");
            // Reads as (animation support and preSelectedAnimation) or forced, so a forced call
            // runs even on devices without animation support.
            if (FSSystemProperty.IsAnimationSupport && preSelectedAnimation || forced)
            {
                hideBounceAni.Stop();
                showBounceAni.Stop();
                showBounceAni.Clear();

                if ((


                    imageTile.GetElement("AdditionalInfo2") as ImageTileBasic) is ImageTileBasic additionalTile)
                {
                    // The scale returns over 300 ms with the appear curve, while the opacity
                    // tracks finish at 217 ms with the basic curve.
                    showBounceAni.AnimateTo(additionalTile, "Scale", ScaleRate_1, 0, 300, VPGUIDef.ALPHAFUNCTION_FLUX_APPEAR_02);
                    showBounceAni.AnimateTo(additionalTile, "Opacity", 1f, 0, 217, VPGUIDef.ALPHAFUNCTION_FLUX_BASIC);
                    if (supportFocusAnimation)
                    {
                        showBounceAni.AnimateTo(settingIcon, "Opacity", 1, 0, 217, VPGUIDef.ALPHAFUNCTION_FLUX_BASIC);
                    }
                    else
                    {
                        showBounceAni.AnimateTo(additionalTile.GetElement("MainImage"), "Opacity", 1, 0, 217, VPGUIDef.ALPHAFUNCTION_FLUX_BASIC);
                    }
                    if ((imageTile.GetElement("TextTile") as TextTileBase)?.GetElement("MainText") is TextBox mainTextBox)
                    {
                        showBounceAni.AnimateTo(mainTextBox, "Scale", ScaleRate_1, 0, 300, VPGUIDef.ALPHAFUNCTION_FLUX_APPEAR_02);
                    }
                    preSelectedAnimation = false;
                    FSLogger.InfoC("End", preSelectedAnimation ? "T" : "F");
                }
                showBounceAni.Play();
            }
            // Set even when no restore is built; BindFocusAnimationData uses it to decide on
            // speech.
            postSelectedAnimation = true;
        }

        /// <summary>
        /// When nothing was bound since the selection, this moves the icon back to its start frame;
        /// without animation support it does nothing.
        /// </summary>
        private void PostSelected()
        {
            if (!FSSystemProperty.IsAnimationSupport)
            {
                return;
            }
            if (!isUpdated)
            {
                SyncUIData();
            }
        }

        private void SyncUIData()
        {
            if (supportFocusAnimation)
                settingIcon.CurrentFrameIndex = startPlayIndex;
        }

        /// <summary>
        /// After the looped range ends, plays the leftover frames once from the range start; for
        /// example, start 0 with 5 leftover frames plays frames 0 to 4.
        /// </summary>
        private void FrameImageBoxFinished(object sender, EventArgs args)
        {
            FrameImageBox vectorAnimation = (FrameImageBox)sender;
            // Detached first so the end of the leftover run does not start it again.
            vectorAnimation.Finished -= FrameImageBoxFinished;
            if (remainFrame > 0)
            {
                FSLogger.DebugC("Finished callback(remainFrame : %d1)", remainFrame);
                vectorAnimation.SetMinandMaxFrame(startPlayIndex, startPlayIndex + remainFrame - 1, false);
                vectorAnimation.LoopCount = 1;
                vectorAnimation.Play();
            }

        }

        public override void OnSelected()
        {
            FSLogger.DebugC("OnSelected %s1 - %s2", ClassID, InstanceID);
            // Selections within 325 ms of the previous one are dropped before any animation
            // starts.
            if (blockSelectTimer.IsRunning())
            {
                return;
            }

            if (supportFocusAnimation)
            {
                // Stops the icon on its current frame and detaches the leftover-frame handler so
                // an earlier run does not resume during the bounce.
                if (settingIcon != null)
                {
                    settingIcon.Finished -= FrameImageBoxFinished;
                    settingIcon.Stop(FrameImageBox.EndActions.StopCurrent);
                }
            }

            // The block timer starts before the hide bounce and the base selection handling.
            blockSelectTimer.Start();
            PreSelected();
            base.OnSelected();
        }

        private void BindFocusAnimationData(Entity entity)
        {
            using (new CheckTime("BindFocusAnimationData"))
            {
                FSLogger.InfoC("preSelected: %s1, postSelected: %s2 , isTitleUpdated: %s3", preSelectedAnimation ? "T" : "F", postSelectedAnimation ? "T" : "F", isTitleUpdated ? "T" : "F");
                // Stops the fallback timer; if a restore is due, this method starts it below.
                bounceAnimationTimer.Stop();

                var uiData = GetUIData(entity);
                SettingExtension settingExtension = null;
                try
                {
                    // System.Text.Json matches property names case-sensitively by default, so the
                    // keys must match SettingExtension exactly; any parse failure leaves the
                    // extension null.
                    if (!string.IsNullOrWhiteSpace(uiData?.extension?.ToString()))
                    {
                        settingExtension = global::System.Text.Json.JsonSerializer.Deserialize<SettingExtension>(uiData.extension.ToString());
                    }
                }
                catch
                {
                    FSLogger.ErrorC("[%s1] Fail to Deserialize", entity?.ID);
                    settingExtension = null;
                }

                // Without an extension nothing below runs, so the icon and its frame settings keep
                // their previous values.
                if (settingExtension == null)
                {
                    FSLogger.ErrorC("setting extension is null");
                    return;
                }
                FSLogger.DebugC("settingExtension.animation_support: %s1", settingExtension.animation_support ? "T" : "F");
                FSLogger.DebugC("settingExtension.focused_icon_animation_count: %d1", settingExtension.focused_icon_animation_count);
                // Resolves local paths for the focused and unfocused icons; the focused path
                // decides between the vector icon and the plain image.
                rmInstance.GetLocalPath(entity, uiData.focused_icon, uiData.unfocused_icon, out startAniImagePath, out unfocusedstartAniImagePath);
                FSLogger.DebugC("startAniImagePath : %s1", startAniImagePath);
                supportFocusAnimation = settingExtension.animation_support;
                frameCounts = settingExtension.focused_icon_animation_count;
                if (startAniImagePath.Contains(".json"))
                {
                    settingIcon.Show();
                    supportJsonAnimation = true;
                    startPlayIndex = settingExtension.focused_icon_animation_start_index;
                    unfocusedCurrentFrame = settingExtension.unfocused_icon_index;
                    if (settingIcon.JsonFilePath != startAniImagePath)
                    {
                        settingIcon.JsonFilePath = startAniImagePath;
                    }

                    int end = settingExtension.focused_icon_animation_end_index;
                    // Example: count 25, start 0, end 9 gives a 10-frame range, 2 loops and 5
                    // leftover frames; count 5 gives 0 loops, so the range shrinks to frames 0 to
                    // 4 with nothing left over.
                    repeatCount = frameCounts / (end - startPlayIndex + 1);
                    if (repeatCount > 0)
                    {
                        endPlayIndex = end;
                        remainFrame = frameCounts % (endPlayIndex - startPlayIndex + 1);
                    }
                    else
                    {
                        endPlayIndex = startPlayIndex + frameCounts - 1;
                        remainFrame = 0;
                    }
                    // Without focus animation the range collapses to one frame: with 5 leftover
                    // frames from start 0, both indices become 4; with none, both become the
                    // computed end.
                    if (!supportFocusAnimation)
                    {
                        if (remainFrame > 0)
                        {
                            endPlayIndex = startPlayIndex + remainFrame - 1;
                        }
                        startPlayIndex = endPlayIndex;
                        remainFrame = 0;
                        repeatCount = 0;
                    }
                    FSLogger.DebugC("startPlayIndex:%d1, endPlayIndex:%d2, frameCounts:%d3,  unfocusedCurrentFrame:%d4 Focused %s1", startPlayIndex, endPlayIndex, frameCounts, unfocusedCurrentFrame, Focused ? "T" : "F");
                    // Applies the frames that match the tile's current focus state.
                    if (Focused)
                    {
                        FSLogger.DebugC("Play FocusedVectorAnimation in BindData");
                        VectorAnimationPlay();
                    }
                    else
                    {
                        FSLogger.DebugC("Play UnfocusedVectorAnimation in BindData ");
                        UnFocusedVectorAnimationPlay();
                    }
                }
                else
                {
                    // Image icons hide the vector icon and set the main image to the focused or
                    // unfocused path according to focus.
                    settingIcon.Hide();
                    supportJsonAnimation = false;
                    SetMainImageResourceURL(Focused ? startAniImagePath : unfocusedstartAniImagePath);
                }

                // A bind that arrives after a selection ends the hide phase by restoring the tile.
                if (preSelectedAnimation)
                {
                    ShowBounceAnimation();
                }

                // If no restore is playing but the tile's x scale is not 1, the tile is stuck
                // small, so a restore is forced even without animation support.
                if (showBounceAni.State != Animation.States.Playing && imageTile.GetElement("AdditionalInfo2") as ImageTileBasic is ImageTileBasic tile && tile.Scale?.X != 1D)
                {
                    FSLogger.ErrorC("Scale Error");
                    ShowBounceAnimation(true);
                }

                // Speech runs only after a restore has begun, the title has changed, the tile is
                // focused and the device is not signage.
                if (postSelectedAnimation && isTitleUpdated && Focused && !FSSystemProperty.IsSignage)
                    PlayTTS();
            }
        }

        /// <summary>
        /// Without focus animation the icon is simply moved to the start frame; otherwise the range
        /// and loop count are set and the icon plays.
        /// </summary>
        private void VectorAnimationPlay()
        {
			if(settingIcon is null)return;
            if (supportFocusAnimation)
            {
                settingIcon.SetMinandMaxFrame(startPlayIndex, endPlayIndex, false);
                if (repeatCount > 0)
                {
                    settingIcon.LoopCount = repeatCount;
                }
                else
                {
                    // With zero whole loops the shortened range plays once.
                    settingIcon.LoopCount = 1;
                }

                if (remainFrame > 0)
                {
                    // Detaching before attaching keeps a single subscription across repeated focus
                    // events.
                    settingIcon.Finished -= FrameImageBoxFinished;
                    settingIcon.Finished += FrameImageBoxFinished;
                }

                // A running animation is not restarted, so focusing again keeps its progress.
                if (settingIcon.AnimationState != FrameImageBox.AnimationStates.Playing)
                {
                    FSLogger.DebugC("startPlayIndex %d1 endPlayIndex %d2 repeatCount %d3", startPlayIndex, endPlayIndex, repeatCount);
                    settingIcon.Play();
                }
            }
            else
            {
                settingIcon.CurrentFrameIndex = startPlayIndex;
            }
        }
        /// <summary>
        /// Stops any focus playback on its current frame, then shows the extension's unfocused
        /// frame.
        /// </summary>
        private void UnFocusedVectorAnimationPlay()
        {
    FSLogger.DebugC("%d1 %d2",startPlayIndex, endPlayIndex);
			if(settingIcon is null)return;
            if (supportJsonAnimation)
            {
                settingIcon.Stop(FrameImageBox.EndActions.StopCurrent);
                settingIcon.CurrentFrameIndex = unfocusedCurrentFrame;
            }
        }
        /// <summary>
        /// Markup is turned on for the main text and the first subtext before the base sets them;
        /// nothing here turns it off.
        /// </summary>
        protected override void UpdateTitle(string titleText, string subtitleText, bool supportMarker)
        {
            if (supportMarker)
            {
                if ((imageTile?.GetElement("TextTile") as TextTileBase) is TextTileBase textTileBase)
                {
                    TextBox mainText = textTileBase.GetElement("MainText") as TextBox;
                    if (mainText is not null)
                    {
                        mainText.EnableMarkup = true;
                    }
                    TextBox subText = textTileBase.GetElement("SubText1") as TextBox;
                    if (subText is not null)
                    {
                        subText.EnableMarkup = true;
                    }
                }
            }
            // Arguments are passed to the base in the same order as this method's parameters.
            base.UpdateTitle(titleText, subtitleText, supportMarker);
        }

        public override string Doxygen()
        {
            return DOXYGEN;
        }

        /// <summary>
        /// Speaks the title, the settings position text and an N of M position; it skips dim tiles,
        /// tiles with no subtext and tiles without a recorded position.
        /// </summary>
        private void PlayTTS()
        {
            if ((isDim || string.IsNullOrEmpty(imageTile.SubText1)) || IndexInAllElements is null)
            {
                return;
            }
            string resultString = "";
            int stepCount = IndexInAllElements.Item2;
            // Converts the zero-based position to the 1-based number used in speech, so index 2 of
            // 5 is read as 3 of 5.
            int stepIndex = IndexInAllElements.Item1 + 1;
            // With one element the text stays empty and an empty string is passed to the player.
            if (stepCount > 1)
            {
                resultString += imageTile.MainText;
                resultString += ", " + ResourceGUI.ResourceTts.Text(ResourceGUI.ResourceTts.TextType.TTS_POS_TXT_SETTINGS);
                resultString += " " + string.Format(ResourceGUI.ResourceTts.Text(ResourceGUI.ResourceTts.TextType.TTS_POS_N_OF_M), stepIndex.ToString(), stepCount.ToString());
            }

            Page.TtsPlayer.Play(resultString, Page.TtsPlayer.ContentPosition.POSITION_MENU_ITEM);
        }

        /// <summary>
        /// Its property names are the JSON keys of the extension; keys that are absent keep the
        /// defaults false and 0.
        /// </summary>
        public class SettingExtension
        {
            public bool animation_support { get; set; }
            public int focused_icon_animation_count { get; set; }
            public int focused_icon_animation_start_index { get; set; }
            public int focused_icon_animation_end_index { get; set; }
            public int unfocused_icon_index { get; set; }
        }



    }
}
