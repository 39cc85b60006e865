/*
 * Renders one tile of the on-screen settings pad and keeps its icon in step with focus, disabled
 * state and the item's data. OnCreate builds a focus-scaled ImageTileBottom inside a centered
 * layout. OnFocusGained and OnFocusLost set IsFocused and then redraw the "AdditionalInfo2"
 * element through UpdateFocAiTech or OnUpdate. Icons ending in .png, .svg or .webp go into the
 * shared ImgBox, and any other icon goes into the FrameImageBox IconImage, whose frame range comes
 * from the item's extension values. ItemData and its entity must be assigned before any focus
 * callback, because those callbacks dereference them without checks.
 */
using System;

using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.BPI;
using VirtualRemoteTextResources;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    /// <summary>
    /// forexample: TileButton btn = new TileButton("item_Name");
    /// </summary>
    internal class TileButton : Component
    {
        /// <summary>
        /// Group and item position of this tile; they are reported in tap events, copied into
        /// ItemData.itemIndex, and 0/0 selects the introductory voice guide.
        /// </summary>
        public int GroupIndex { get; set; } = 0;
        public int ItemIndex { get; set; } = 0;

        /// <summary>
        /// When true, OnUpdate draws the whole button at 0.4 opacity; voice guidance also receives
        /// the flag.
        /// </summary>
        public bool IsDisable {get;set;} = false;
        /// <summary>
        /// Cleared the first time the 0/0 tile speaks its long introduction, so each instance gives
        /// that introduction at most once.
        /// </summary>
        private bool isFirstTimeFocuse = true;

        public bool IsFocused {get;set;} = false;

        /// <summary>
        /// Item whose currentData supplies icons, titles and animation settings; it is read on
        /// every focus change and cleared in OnDestory.
        /// </summary>
        public EntityData ItemData = null;

        private Layout rootLayout = null;
        /// <summary>
        /// Inner tile; its "AdditionalInfo2" element hosts the icon and "MainInfo" is hidden for
        /// "group1" tiles.
        /// </summary>
        public ImageTileBottom Button = null;
        /// <summary>
        /// Animated icon, created lazily by OnUpdate the first time a non-bitmap icon is shown and
        /// reused after that.
        /// </summary>
        public FrameImageBox IconImage = null;
        /// <summary>
        /// Static icon for .png, .svg and .webp files, created lazily and reused in the same way as
        /// IconImage.
        /// </summary>
        public ImageBox ImgBox = null;
        private Tooltip toolTip = null;

        /// <summary>
        /// The button type only decides whether the main info text is shown, and the view is built
        /// immediately.
        /// </summary>
        public TileButton(string buttonType)
        {
            OnCreate(buttonType);
        }
        /// <summary>
        /// Stop the animation.
        /// </summary>
        /// <param name="imageTileBasic"></param>
        private void StopFrameImage(ImageTileBasic imageTileBasic)
        {
            // Every reference used below must exist; otherwise the call only logs an error and
            // leaves the element as it is.
            if(imageTileBasic!=null&&IconImage!= null&&ItemData!=null&&ItemData.currentData!=null)
            {
                IconImage.JsonFilePath = ItemData.currentData.unfocused_icon;
                // Without extension data the frame index is left unchanged and only the file path
                // switches to the unfocused icon.
                if(ItemData.currentData.extension != null)
                   IconImage.CurrentFrameIndex = ItemData.currentData.extension.Value<int>("unfocused_icon_index");
                CommLogger.Info($"====>>>>>>> {IconImage.CurrentFrameIndex} ");
                IconImage.Stop();
                // Re-attached because OnUpdate detaches both icon views before it redraws.
                imageTileBasic.Attach(IconImage);
            }
            else CommLogger.Error("imageTileBasic or IconImage is Null!");
        }

        /// <summary>
        /// Play the animation.
        /// </summary>
        /// <param name="imageTileBasic"></param>
        private void PlayFrameImage(ImageTileBasic imageTileBasic)
        {
            // Same guard as StopFrameImage: the animation starts only when the element, icon view
            // and current data all exist.
            if(imageTileBasic!=null&&IconImage!= null&&ItemData!=null&&ItemData.currentData!=null)
            {
                // Reset to one pass on each focus so that a count left over from the sleep timer
                // branch does not carry over to this icon.
                IconImage.LoopCount=1;
                IconImage.JsonFilePath = ItemData.currentData.focused_icon;
                if(ItemData.currentData.extension != null)
                {
                    bool isAniSupport = true;
                    
                    isAniSupport = ItemData.currentData.extension.Value<bool>("animation_support");
                    var frame_num = ItemData.currentData.extension.Value<int>("focused_icon_animation_count");
                    var frame_start_index = ItemData.currentData.extension.Value<int>("focused_icon_animation_start_index");
                    var frame_end_index = ItemData.currentData.extension.Value<int>("focused_icon_animation_end_index");
                    CommLogger.Info($"====>>>>>>> {frame_start_index}, {frame_end_index}, {frame_num}");

                    // Extension values are used only when there is at least one frame, a
                    // non-negative start and an end at or after the start; otherwise the range set
                    // earlier on IconImage remains in use.
                    if(frame_num >=1 && frame_start_index >=0 &&frame_end_index>=frame_start_index)
                    {
                        // The sleep timer animation is handled separately because its frame count
                        // can exceed the frames in the file and may need several loops.
                        if(IconImage.JsonFilePath.Contains("54_sleeptimer_On.json"))
                        {
                            // The last frame is start + count − 1, capped at end + 1. For example,
                            // start 0, count 61 and end 120 give 60, while count 200 gives 199,
                            // which exceeds 120, so the result is 121.
                            int playIndex = (frame_start_index + frame_num - 1) > frame_end_index ? frame_end_index + 1 : frame_start_index + frame_num - 1;

                            if(!isAniSupport)
                            {
                                // With animation unsupported, the range collapses to the final
                                // frame and the icon shows a still image.
                                IconImage.SetMinandMaxFrame(playIndex, playIndex, false); 
                            }
                            else
                            {
                                IconImage.SetMinandMaxFrame(frame_start_index, playIndex, false);
                            }

                            // Loops are whole blocks of 60 frames after the first frame, with a
                            // minimum of one. Count 150 gives 149 / 60 = 2 loops, and count 61
                            // gives 60 / 60 = 1.
                            IconImage.LoopCount = (frame_num -1) / 60 <= 1 ? 1 : (frame_num -1) / 60;
                            // A remainder of frames, such as 149 % 60 = 29 for count 150, is
                            // played by SleepTimerJsonPlayFinished after the loops end.
                            if((frame_num -1) / 60 >= 1 && (frame_num -1) % 60 > 0) // 不整除需要播放多一遍
                            {
                                IconImage.Finished += new EventHandler<FrameImageBox.FinishedEventArgs>(SleepTimerJsonPlayFinished);
                            }

                            CommLogger.Info($"====>>>>>>> {IconImage.LoopCount}, {playIndex}, {frame_start_index + (frame_num - 1) % 60} ");
     
                        }
                        else
                        {
                            // For other icons a single pass covers start to end, or holds on the
                            // end frame when animation is unsupported.
                            IconImage.LoopCount = 1;
                            if(!isAniSupport)
                            {
                                IconImage.SetMinandMaxFrame(frame_end_index, frame_end_index, false); 
                            }
                            else
                            {
                                IconImage.SetMinandMaxFrame(frame_start_index, frame_end_index, false);
                            }
                        }
                    }
                   
                }
                else
                {
                    CommLogger.Error("ItemData.currentData.extension is null!");
                    // With no extension data, fixed frame ranges are used for these two known
                    // files, and any other file plays its current range.
                    if(IconImage.JsonFilePath.Contains("54_sleeptimer_On.json"))
                        IconImage.SetMinandMaxFrame(60, 120, false);
                    if(IconImage.JsonFilePath.Contains("57_gamemode_Off.json"))
                        IconImage.SetMinandMaxFrame(0, 60, false);
                }
                // Shown and played before attaching, so the element receives a running animation.
                IconImage.Show();
                IconImage.Play();
                imageTileBasic.Attach(IconImage);    
            }
            else CommLogger.Error("imageTileBasic or IconImage is Null!");
        }

        /// <summary>
        /// Returns true when the aitech item has been handled here, so callers skip OnUpdate. An
        /// aitech item whose element is missing also returns true, which leaves the tile untouched.
        /// </summary>
        private bool UpdateFocAiTech()
        {
            if(ItemData.entity.ID == "s/setting.layer.aitech")
            {

                CommLogger.Error("UpdateFocAiTech");
                // Unlike OnUpdate, this only plays or stops IconImage and never detaches views or
                // changes opacity.
                ImageTileBasic element = this.Button.GetElement("AdditionalInfo2") as ImageTileBasic;
                if(element != null)
                {
                    // Returning false here makes the focus handlers fall back to OnUpdate.
                    if(ItemData?.currentData == null || IconImage == null)
                    {
                        CommLogger.Error("Null itemdata or IconImage");
                        return false;
                    }
                    if(IsFocused)
                    {
                        PlayFrameImage(element);
                    }
                    else
                    {
                        StopFrameImage(element);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Redraws the icon for the current focus state and then applies background and opacity;
        /// nothing happens if the element or current data is missing.
        /// </summary>
        public void OnUpdate()
        {
            ImageTileBasic element = this.Button.GetElement("AdditionalInfo2") as ImageTileBasic;
            if(element != null)
            {
                if(ItemData?.currentData == null)
                {
                    return;
                }
                // Both icon views are detached first, so that exactly one of them is re-attached
                // below for the new state.
                if( ImgBox !=null)
                {
                    element?.Detach(ImgBox);
                }
                if(IconImage!=null)
                {
                    element?.Detach(IconImage);
                }
                if(IsFocused)
                {
                    // A missing focused icon stops the update before background, opacity and
                    // layout are applied.
                    if(ItemData.currentData.focused_icon == null)
                    {
                        CommLogger.Error("Null Focus Icon!");
                        return; 
                    }
                    // The file extension chooses the view: bitmap and vector files use ImgBox, and
                    // anything else is treated as a frame animation for IconImage.
                    if(ItemData.currentData.focused_icon.EndsWith(".png") || ItemData.currentData.focused_icon.EndsWith(".svg")||
                      ItemData.currentData.focused_icon.EndsWith(".webp"))
                    {
                        if(ImgBox == null)
                        {
                            CommLogger.Info("====>>>>>>>  ImgBox is null");
                            ImgBox = new ImageBox()
                            {
                                UnitSize = new UnitSize(12, 12),
                                ParentOrigin = Tizen.NUI.ParentOrigin.Center,
                                PivotPoint = Tizen.NUI.PivotPoint.Center,
                                PositionUsesPivotPoint = true,
                            };
                        }
                        // Overlay coloring is turned off for the sound output icon only; every
                        // other focused bitmap icon is tinted.
                        if(ItemData.entity.ID == "s/setting.layer.soundoutput")
                        {
                            ImgBox.UseOverlayColor = false;
                        }
                        else
                            ImgBox.UseOverlayColor = true;

                        ImgBox.ResourceUrl = ItemData.currentData.focused_icon;
                        element.Attach(ImgBox); 
                    }
                    else
                    {
                        if(IconImage == null)
                        {
                            CommLogger.Info("====>>>>>>>  IconImage is null");
                            IconImage = new FrameImageBox()
                            {
                                UnitSize = new UnitSize(12, 12),
                                ParentOrigin = Tizen.NUI.ParentOrigin.Center,
                                PivotPoint = Tizen.NUI.PivotPoint.Center,
                                PositionUsesPivotPoint = true,
                            };
                            // Set once when IconImage is created, before the first PlayFrameImage
                            // call.
                            IconImage.LiteAnimationOff = false;
                        }
                        PlayFrameImage(element);
                    }
                }
                else
                {
                    // An unfocused icon may be absent only for the edit item, which permanently
                    // copies its focused icon into the data.
                    if(ItemData.currentData.unfocused_icon == null)
                    {
                        if(ItemData.entity.ID == "s/setting.layer.edit")
                        {
                            ItemData.currentData.unfocused_icon = ItemData.currentData.focused_icon;
                        }
                        else
                        {
                            CommLogger.Error("Null UnFocus Icon!");
                            return;
                        }
                    }
                    if(ItemData.currentData.unfocused_icon.EndsWith(".png") || ItemData.currentData.unfocused_icon.EndsWith(".svg")||
                       ItemData.currentData.unfocused_icon.EndsWith(".webp"))
                    {
                        if(ImgBox == null)
                        {
                            CommLogger.Info("====>>>>>>>  ImgBox is null");
                            ImgBox = new ImageBox()
                            {
                                UnitSize = new UnitSize(12, 12),
                                ParentOrigin = Tizen.NUI.ParentOrigin.Center,
                                PivotPoint = Tizen.NUI.PivotPoint.Center,
                                PositionUsesPivotPoint = true,
                            };
                        }
                        if(ItemData.entity.ID == "s/setting.layer.edit")
                        {
                            // The edit item's unfocused bitmap gets a theme overlay preset.
                            ImgBox.ThemeOverlayColorPreset = "CP_Info1100";
                        }                        
                        ImgBox.ResourceUrl = ItemData.currentData.unfocused_icon;
                        element.Attach(ImgBox); 
                    }
                    else
                    {
                        if(IconImage == null)
                        {
                            CommLogger.Info("====>>>>>>>  IconImage is null");
                            IconImage = new FrameImageBox()
                            {
                                UnitSize = new UnitSize(12, 12),
                                ParentOrigin = Tizen.NUI.ParentOrigin.Center,
                                PivotPoint = Tizen.NUI.PivotPoint.Center,
                                PositionUsesPivotPoint = true,
                            };
                            IconImage.LiteAnimationOff = false;
                        }
                        // Non-bitmap unfocused icons are reset to the unfocused file and stopped,
                        // not hidden.
                        StopFrameImage(element);
                    }
                }
                CommLogger.Error($"Disable: {ItemData?.entity?.ID}, {IsDisable}, {ItemData?.currentData?.title}: {ItemData?.currentData?.subtitle} ");
                // Applied on every redraw, after the icon is attached.
                element.ThemeBackgroundColorPreset = "CP_Plane110";
                // The dimmed opacity applies to the whole inner button, not only the icon.
                if(IsDisable)
                {
                    CommLogger.Error("0.4f");
                    Button.Opacity = 0.4f;
                }
                else
                {
                    CommLogger.Info("1.0f");
                    Button.Opacity = 1.0f;
                }
                // Writes this tile's position back into the shared item data each time it redraws.
                ItemData.itemIndex = ItemIndex;

                // Relayout is needed for the newly attached icon view to be positioned.
                element.UpdateLayout();
                CommLogger.Info("OnUpdate: " + ItemData?.currentData?.title + ": " + ItemData?.currentData?.subtitle);
            }       
        }

        /// <summary>
        /// Plays the remaining frames once after the looped sleep timer passes. With start 0 and
        /// count 150, the range is 0 to 29.
        /// </summary>
        private void SleepTimerJsonPlayFinished(object sender, FrameImageBox.FinishedEventArgs e)
        {
            // The handler removes itself first, so the remainder pass runs once for each
            // subscription.
            IconImage.Finished -= new EventHandler<FrameImageBox.FinishedEventArgs>(SleepTimerJsonPlayFinished); 

            // The values are read again from the extension, so they reflect the data current when
            // the loops finish.
            var frame_num = ItemData.currentData.extension.Value<int>("focused_icon_animation_count");
            var frame_start_index = ItemData.currentData.extension.Value<int>("focused_icon_animation_start_index");
            CommLogger.Info($"====>>>>>>> {frame_start_index}, {frame_start_index + (frame_num - 1) % 60}");
            bool isAniSupport = true;

            isAniSupport = ItemData.currentData.extension.Value<bool>("animation_support");
            if(!isAniSupport)
            {
                // The range collapses to the remainder's last frame when animation is unsupported,
                // matching PlayFrameImage.
                IconImage.SetMinandMaxFrame(frame_start_index + (frame_num - 1) % 60, frame_start_index + (frame_num - 1) % 60, false);
            }
            else
            {
                IconImage.SetMinandMaxFrame(frame_start_index, frame_start_index + (frame_num - 1) % 60, false);
            }

            // One pass only, replacing the loop count set for the long animation.
            IconImage.LoopCount = 1;
            IconImage.Play();
        }

        /// <summary>
        /// On a tap, selects this tile through EventMgr and then raises the click, passing its
        /// group and item indices.
        /// </summary>
        private void OnDetected(object sender, TapGestureDetector.DetectedEventArgs e)
        {
            CommLogger.Error($"OnDetected {GroupIndex}, {ItemIndex}");

            // Marks the current remote type before the events fire.
            CobaExten.remoteType = RemoteType.IRTYPE_FLX;

            EventMgr.Instance.OnSettingSetFocusEventHandler(GroupIndex, ItemIndex);
            EventMgr.Instance.OnMouseClickItemEvent(GroupIndex, ItemIndex);
        }
        /// <summary>
        /// Builds the view tree once; the constructor calls it, and UpdateLayout relies on
        /// rootLayout existing.
        /// </summary>
        public void OnCreate(string buttonType)
        {
            UnitSizeWidth = 30;
            rootLayout = new Layout();
            rootLayout.LayoutParam.Align = Aligns.CenterCenter;
            this.Attach(rootLayout, true);
            // The component scales to 1.2 in its Focused state.
            this.UpdateStateProperty(StateUtility.Focused, "Scale", new Vector3(1.2f, 1.2f, 1.0f));
            DefaultFocusMotionEnabled = true;
            Button = new ImageTileBottom("C_ImageTileBottom_06")
            {
                UnitSize = new UnitSize(30, 26),
                VisibleMainInfoOnFocusedStateOnly = false,
                Focusable = false,
            };
            // The inner button ignores touch input and the component itself accepts it, so
            // gestures land on this TileButton.
            Button.InputEnabler["Tap"] = false;
            Button.InputEnabler["Touch"] = false;
            Button.InputEnabler["TouchLongPress"] = false;
            this.InputEnabler["Tap"] = true;
            this.InputEnabler["Touch"] = true;
            this.InputEnabler["TouchLongPress"] = true;
            // The icon slot is sized 12 by 12, the same size as the icon views created in
            // OnUpdate.
            var element = this.Button.GetElement("AdditionalInfo2") as ImageTileBasic;
            if(element != null)
            {
                element.UnitSize = new UnitSize(12, 12);
            }

            ((FluxView)Button.GetElement("AdditionalInfo3")).UnitPositionY = 2;
            // Tiles of type "group1" show only the icon, with no main info text.
            if (buttonType == "group1")
                this.Button.GetElement("MainInfo").Hide();
            rootLayout.Add(Button);
        }

        public override void UpdateLayout()
        {
            base.UpdateLayout();
            // The root layout takes this component's size so that the centered button follows any
            // resize.
            rootLayout.UnitSize = this.UnitSize;
            rootLayout.UpdateLayout();
        }

        /// <summary>
        /// ItemData and its entity must already be set. The order is: record the key, redraw the
        /// icon, show the tooltip, restart the exit timer, give focus to the inner button, speak,
        /// notify listeners, and call the base handler.
        /// </summary>
        public override void OnFocusGained()
        {
            CommLogger.Error("");
            IsFocused = true;
            KeyMemory.Rember(CheckApi.GetFileType(ViewTypes.ViewType.E_VIEW_SETTING), ItemData.entity.ID, ResourceDef.LayoutSetting);
            // The aitech item is redrawn by UpdateFocAiTech; every other item goes through the
            // full OnUpdate.
            if(!UpdateFocAiTech())
            {
                OnUpdate();
            }         
            CreateToolTip();
            // Each focus change restarts the normal exit countdown; PlayVoiceGuide may start it
            // again with the TTS duration afterwards.
            ExitTimer.Instance.OnStartTimer(ResourceDef.ExitSeconds, ExitTimer.TimerExitType.NORMAL_EXIT);

            Button.SetFocus();

            PlayVoiceGuide();

            EventMgr.Instance.OnEntityFocusedEvent(ItemData.entity);
            base.OnFocusGained();
        }

        /// <summary>
        /// Mirrors OnFocusGained: it redraws in the unfocused state, removes the tooltip, takes
        /// focus from the inner button, notifies listeners and plays the focus sound.
        /// </summary>
        public override void OnFocusLost()
        {
            CommLogger.Error("");
            IsFocused = false;
            if(!UpdateFocAiTech())
            {
                OnUpdate();
            }
            DestoryToolTip();
            Button.KillFocus();
            EventMgr.Instance.OnEntityUnFocusedEvent(ItemData.entity);

            FeedBack.PlayFocusSound();
            base.OnFocusLost();
        }

        /// <summary>
        /// Clears the item data and releases the views through DestroyUtility, passing each field
        /// by reference, from the icons down to the root layout.
        /// </summary>
        public void OnDestory()
        {
            if(ItemData != null)
            {
                ItemData = null;
            }
            Button.KillFocus();
            DestroyUtility.DestroyView(ref ImgBox);
            DestroyUtility.DestroyView(ref IconImage);
            DestroyUtility.DestroyView(ref Button);
            DestroyUtility.DestroyView(ref rootLayout);
        }

        /// <summary>
        /// CreateToolTip.
        /// </summary>        
        private void CreateToolTip()
        {
            // Only the edit item shows a tooltip, and only when one is not already present, so
            // repeated focus does not stack tooltips.
            if(ItemData.entity.ID == "s/setting.layer.edit" &&  toolTip == null)
            {
                string tooltipText = Resources.ResourceManager.GetString("TV_SID_HOME_CBAUG_LIST_EIDT", Resources.Culture);
                // Anchored to the top center of the tile with its bottom arrow pointing down at
                // the button.
                toolTip = new Tooltip("C_TooltipSingleLine_01", tooltipText)
                {
                    ParentOrigin = Tizen.NUI.ParentOrigin.TopCenter,
                    UnitPositionY = 2+2,
                    PivotPoint = Tizen.NUI.PivotPoint.BottomCenter,
                    ArrowPosition = Tooltip.ArrowImagePosition.Bottom,
                    PositionUsesPivotPoint = true,
                };

                Add(toolTip);
            }          
        }


        /// <summary>
        /// DestoryToolTip.
        /// </summary>      
        private void DestoryToolTip()
        {
            // Removes the edit item's tooltip from its parent, disposes it and clears the field,
            // so that the next focus creates a new one.
            if(ItemData.entity.ID == "s/setting.layer.edit" &&  toolTip != null)
            {
                toolTip.Unparent();
                toolTip.Dispose();
                toolTip = null;
            }          
        }


        /// <summary>
        /// PlayTTS.
        /// </summary>        
        private void PlayVoiceGuide()
        {
            // No speech is built when text-to-speech is off, and in that case the exit timer is
            // not extended either.
            if (EnviromentCheck.IsTtsOn() == false)
            {
                return;
            }

            var title = ItemData.currentData.title;
            var subTitle = ItemData.currentData.subtitle;
            int currentIndex = ItemData.currentIndex ;
            int totalCount = ItemData.UiDataList.Count;

            CommLogger.Error($"currentIndex[{currentIndex}], totalCount[{totalCount}]");

            string voiceContent = string.Empty;
            // The first tile, on its first focus, speaks a pad introduction, its own guide and
            // navigation hints instead of the item guide alone.
            if (isFirstTimeFocuse && GroupIndex == 0 && ItemIndex == 0 )
            {
               isFirstTimeFocuse = false;
                voiceContent = Resources.ResourceManager.GetString("TV_SID_CUI_CCNOV_ON_SCREEN_SETTING_PAD", Resources.Culture) + " ";
                
                voiceContent += TTSHelper.Instance.PlaySettingElementsGuide(ItemData, false, false, true);
                voiceContent += Resources.ResourceManager.GetString("TV_SID_CONTROL_CBNOV_TO_SWITCH_NUMERIC_PAD_DOWN", Resources.Culture) + ".";
                
                if (CheckApi.isSupportDefaultColorMode)
                {
                    string voiceContentTheColorMode = Resources.ResourceManager.GetString("COM_SID_CONTROLUI_MIX_CCOCT_CHANGE_TO_CLOR_PAD_PRESS_BUTTON", Resources.Culture) + ".";
                    string voiceContentSetting = Resources.ResourceManager.GetString("COM_SID_CONTROLUI_CCOCT_SETTING_NUMBER_COLOR", Resources.Culture) + ".";
                    if (voiceContentTheColorMode != null && voiceContentSetting != null)
                    {
                        // The "{0}" placeholder in the color pad prompt is replaced with the color
                        // setting text.
                        voiceContentTheColorMode = voiceContentTheColorMode.Replace("{0}", voiceContentSetting);
                        voiceContent += voiceContentTheColorMode;
                    }
                }

                // This runs after OnFocusGained has started the normal timer, so the countdown
                // uses the TTS duration for the long introduction.
                ExitTimer.Instance.OnStartTimer(ResourceDef.TTSExitSeconds, ExitTimer.TimerExitType.NORMAL_EXIT);
            }
            else
            {
                CommLogger.Error($"===>Item: {ItemData?.entity?.ID}, Disabled: {IsDisable}");
                // Later focuses speak only the item guide, which includes its disabled state.
                voiceContent += TTSHelper.Instance.PlaySettingElementsGuide(ItemData, IsDisable, false, true);
            }

            CommLogger.Error("voiceContent[" + voiceContent + "]");
            TTSHelper.Instance.PlayVoiceGuide(voiceContent);
        }
    }
}
