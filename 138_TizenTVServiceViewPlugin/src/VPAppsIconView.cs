using System;
using System.IO;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Extension;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin;
using Tizen.TV.UIFW.UIConfig;
using Tizen.TV.UIFW.UIConfig.BaseTypes;
using Tizen.TV.UIFW.UIConfig.XmlRuleApplier;

using Tizen.TV.Service.ViewPlugin.Common;
namespace Tizen.TV.Service.ViewPlugin
{
    /// <summary>
    /// This ViewPlugin is used to display settingIcon in EdenView.
    /// VPAppsIconView is the Subclass of IconPreview.
    /// @Required Item : focused_icon, unfocused_icon, title, subtitle
    /// @Extension : dim, animation_support, focused_icon_animation_count, focused_icon_animation_start_index, focused_icon_animation_end_index, unfocused_icon_index
    /// @UpdateAttribute : title_bindstyle, subtitle_bindstyle
    /// </summary>
    internal class VPAppsIconView : VPAppsImageTileBottom06
    {
        #region Const values

        public static readonly string CLASS_ID = "VPAppsIconView";
        public static readonly string DOXYGEN = "This ViewPlugin is used to display settingIcon in EdenView. VPAppsIconView is the Subclass of IconPreview.\n" +
                                                "@Required Item : focused_icon, unfocused_icon, title, subtitle\n" +
                                                "@Extension : dim, animation_support, focused_icon_animation_count, focused_icon_animation_start_index, focused_icon_animation_end_index, unfocused_icon_index\n" +
                                                "@UpdateAttribute : title_bindstyle, subtitle_bindstyle";

        #endregion

        #region Const for animation

        /// <summary>
        /// These are scale targets for the press animation. Z stays at 1 so only width and height
        /// change.
        /// </summary>
        private static readonly Vector3 ScaleRate_02 = new Vector3(0.2f, 0.2f, 1.0f);
        private static readonly Vector3 ScaleRate_03 = new Vector3(0.3f, 0.3f, 1.0f);
        private static readonly Vector3 ScaleRate_1 = new Vector3(1.0f, 1.0f, 1.0f);

        #endregion

        #region Member variables

        private Timer blockSelectTimer = null;

        private FluxAnimation selectAnimation = null;

        private string startAniImagePath = null;
        private string unfocusedstartAniImagePath = null;

        private int unfocusedCurrentFrame = 0;
        private int frameCounts = 0;
        private int endPlayIndex = 0;
        private int startPlayIndex = 0;
        private int repeatCount = 0;
        private int remainFrame = 0;
        private bool isUpdated = false;

        private bool supportJsonAnimation = false;
        private bool supportFocusAnimation;
        private FrameImageBox settingIcon = null;

        public Tuple<int, int> IndexInAllElements { get; set; }

        #endregion

        #region Json extension classes

        /// <summary> Classes for Json extension data. </summary>
        public class SettingExtension
        {
            public bool animation_support { get; set; }
            public int focused_icon_animation_count { get; set; }
            public int focused_icon_animation_start_index { get; set; }
            public int focused_icon_animation_end_index { get; set; }
            public int unfocused_icon_index { get; set; }
        }
        #endregion

        /// <summary>
        /// The constructor of VPAppsIconView.
        /// Common class will alloc VPAppsIconView object to adjust default data.
        /// </summary>
        /// <param name="parent">The parent class in this library.</param>
        /// <param name="classId">The class id of each classes.</param>
        /// <param name="instanceId">The instance id of each classes.</param>
        public VPAppsIconView(ViewPluginBase parent, string classId, string instanceId)
            : base(parent, classId, instanceId)
        {
            FSLogger.DebugC("");
        }

        /// <summary>
        /// Event Handling when this class instance created.
        /// </summary>
        /// <param name="myView">Set the main UI View of ViewPlugin</param>
        /// <param name="entity">Set the Entity data of each ViewPlugin</param>
        /// <code>
        /// Please see the following example.
        /// This method add the main UI Widgets after success creation of main UI instance.
        /// In ViewPlugin, the main UI Widgets are configured with View instances.(in this example, main UI widget is CreateButton.)
        ///
        /// Implement the method as follows:
        ///    override public void Create(FluxView myView, Entity entity)
        ///    {
        ///        base.Create(myView, entity);
        ///
        ///        CreateButton myCreateButton = new CreateButton()
        ///        {
        ///            UnitSize = new Position((int)(base.Size.Width * ICON_WIDTH_PERCENT), (int)(base.Size.Height * ICON_HEIGHT_PERCENT))
        ///        };
        ///
        ///        UpdateEntityData(entity);
        ///        this.Add(myCreateButton);
        ///    }
        /// </code>
        public override void Create(FluxView myView, Entity entity)
        {
            base.Create(myView, entity);

            settingIcon = new FrameImageBox
            {
                Name = "Indicator",
                UnitSize = iconSize,
                PositionUsesPivotPoint = true,
                ParentOrigin = ParentOrigin.Center,
                PivotPoint = PivotPoint.Center,
                Focusable = false,
            };

            // One-shot guard: the tick handler returns false, so the timer fires once. While it
            // runs, OnSelected ignores further presses for 325 ms, which is shorter than the 500
            // ms press animation.
            blockSelectTimer = new Timer(325);
            blockSelectTimer.Tick += (sender, args) =>
            {
                return false;
            };

            selectAnimation = new FluxAnimation(500);
            // Leaves the animated properties at their final values when the animation ends, so the
            // icon and title stay at full scale and opacity.
            selectAnimation.EndAction = Animation.EndActions.StopFinal;

            (imageTile.GetElement("AdditionalInfo2") as ImageTileBasic)?.Add(settingIcon);

            Update(entity);
        }
        /// <summary>
        /// The Alloc method to generate VPAppsIconView object.
        /// </summary>
        /// <param name="parent">The parent class in this library.</param>
        /// <param name="instanceId">The instance id of each classes.</param>
        /// See Also <see cref="Tizen.TV.Service.ViewPlugin"/> class.
        /// <returns>Return of ViewPlugin object</returns>
        public static ViewPluginBase Alloc(ViewPluginBase parent, string instanceId)
        {
            FSLogger.DebugC("Alloc : %s1 %s2", instanceId, CLASS_ID);
            return new VPAppsIconView(parent, CLASS_ID, instanceId);
        }

        /// <summary>
        /// Records the current element's position as (index, total) for the page dots. Elements are
        /// compared by reference.
        /// </summary>
        private void SetIndexInAllElements(Element element, IReadOnlyList<Element> entityElements)
        {
            if (entityElements == null || entityElements.Count == 0)
            {
                FSLogger.ErrorC("The entity has no elements, but has current element! element UIJson is %s1", element?.UIJson);
            }
            else
            {
                int totalIndex = entityElements.Count;
                int i = 0;
                for (; i < totalIndex; i++)
                {
                    if (element == entityElements[i])
                    {
                        IndexInAllElements = Tuple.Create<int, int>(i, totalIndex);
                        break;
                    }
                }

                // The loop ran to the end without a match. The previous IndexInAllElements, if
                // any, is kept.
                if (i == totalIndex)
                {
                    FSLogger.ErrorC("CurrentElement of Entity is not in Elements!");
                }
            }

            // Falls back to a single page when the element is missing or no elements exist.
            // Pagination is then turned off.
            if (IndexInAllElements == null)
            {
                IndexInAllElements = Tuple.Create<int, int>(1, 1);
            }
        }

        /// <summary>
        /// Addition actions to this class when it gained the focus
        /// </summary>
        /// <param name="notifyEvent">whether to send event to CoA server</param>
        public override void OnFocused(bool notifyEvent = true)
        {
            FSLogger.DebugC("OnFocused %s1 - %s2", ClassID, InstanceID);
            if (supportJsonAnimation)
            {
                VectorAnimationPlay();
            }
            base.OnFocused(notifyEvent);
        }

        /// <summary>
        /// Addition actions to this class when it lost the focus
        /// </summary>
        /// <param name="selected">boolean variable state for user's select event</param>
        /// <param name="notifyEvent">whether to send event to CoA server</param>
        public override void OnUnfocused(bool selected = false, bool notifyEvent = true)
        {
            FSLogger.DebugC("OnUnfocused %s1 - %s2", ClassID, InstanceID);

            if (supportJsonAnimation)
            {
                UnFocusedVectorAnimationPlay();
            }

            base.OnUnfocused(selected, notifyEvent);
        }

        /// <summary>
        /// Removes the ViewPlugin from parent and destroy, sets null to related members.
        /// </summary>
        public override void Destroy()
        {
            FSLogger.DebugC("Destroy %s1 - %s2", ClassID, InstanceID);

            // Releases the timer, the handler, the frame box and the animation through the event
            // manager rather than inline. The handler is detached before the frame box is
            // disposed.
            FSEventManager.Send((o) =>
            {
                using (new CheckTime("Dispose:VPSettingIconView"))
                {
                    blockSelectTimer.Stop();
                    blockSelectTimer.Dispose();
                    blockSelectTimer = null;

                    if (settingIcon != null)
                    {
                        settingIcon.Finished -= FrameImageBoxFinished;
                    }

                    EraseUtil.DisposeAndErase(ref settingIcon);
                    EraseUtil.DisposeAndEraseAni(ref selectAnimation);
                }
            });

            base.Destroy();
        }

        /// <summary>
        /// Reserve the calling chain of Update method for each ViewPlugin.
        ///
        /// Override this method in the each ViewPlugin classes and use entity to update.
        /// When overriding, first call the base.Update to call higher Update method first,
        /// and give the entity data as an argument to update sequentially.
        /// Up to the top View class, Widget's Update method is called.
        /// When creating the most basic Widget, make the Widget class responsible for applying
        /// the code that implements the actual data update.
        /// </summary>
        /// <param name="entity">Set the Entity data of each ViewPlugin</param>
        /// <code>
        /// Please see the following example.
        /// In ViewPlugin, method that must override in the each ViewPlugin classes.
        /// It is usually used to update before and after the main UI Widget is generated and before it is deleted.
        ///
        /// Implement the method as follows:
        ///    public override void Update(Entity entity)
        ///    {
        ///        base.Update(entity);
        ///
        ///        CreateButton createButton = this.childRemoteView as CreateButton;
        ///        JObject extJson = entity?.Extension;
        ///        string dim = extJson["dim"]?.ToString();
        ///
        ///        createButton.SetDim(dim);
        ///    }
        /// </code>
        public override void Update(Entity entity)
        {
            FSLogger.DebugC("Update %s1 - %s2", ClassID, InstanceID);
            // With no entity there is no element data, so only the base update runs. Pagination
            // and icon data stay as they were.
            if (entity == null)
            {
                base.Update(entity);
                return;
            }
            FSLogger.DebugC("Enter");
            SetIndexInAllElements(entity.CurrentElement, entity.Elements);

            int dotCount = IndexInAllElements.Item2;
            int dotIndex = IndexInAllElements.Item1;
            using (new CheckTime($"Dot count = {dotCount} dot index = {dotIndex}"))
            {
                // A single element needs no page dots, so pagination is disabled.
                if (dotCount == 1)
                {
                    if (imageTile != null)
                    {
                        imageTile.StatePaginatioEnabled = false;
                    }
                }
                else
                {
                    if ((imageTile?.GetElement("AdditionalInfo3") as Pagination) is Pagination pagination)
                    {
                        // Changing the step count also repositions the current step. Otherwise
                        // only the current step is updated, when it differs.
                        if (pagination.TotalStep != dotCount)
                        {
                            pagination.TotalStep = dotCount;
                            pagination.CurrentStep = dotIndex;
                        }
                        else if (pagination.CurrentStep != dotIndex)
                        {
                            pagination.CurrentStep = dotIndex;
                        }

                        pagination.UpdateLayout();

                        // Enables pagination only once, and sets its position only at that moment.
                        if (!imageTile.StatePaginatioEnabled)
                        {
                            imageTile.StatePaginatioEnabled = true;
                            pagination.UnitPositionY = 1;
                        }
                    }
                }

            }

            base.Update(entity);

            BindFocusAnimationData(entity);

            // The element UI JSON is parsed again here, after base.Update. Title and subtitle fall
            // back to empty strings when their keys are absent.
            var tempElementUIJson = JObject.Parse(entity?.CurrentElement?.UIJson);
            UpdateTitle(tempElementUIJson["title"]?.ToString() ?? string.Empty, tempElementUIJson["subtitle"]?.ToString() ?? string.Empty);

            isUpdated = true;
            FSLogger.DebugC("Exit");
        }


        private void PreSelected()
        {
            isUpdated = false;

            if (FSSystemProperty.IsAnimationSupport)
            {
                // Stops and clears the previous press animation so quick repeat presses do not
                // stack keyframes.
                selectAnimation.Stop();
                selectAnimation.Clear();

                // focus content
                if (imageTile.GetElement("AdditionalInfo2") is ImageTileBasic iconInfo)
                {
                    // The press effect has two phases. From 0 to 200 ms the icon shrinks to 0.3
                    // scale and fades to 0.2. From 200 ms it grows back to full scale by 500 ms
                    // and reaches full opacity by 417 ms.
                    selectAnimation.AnimateTo(iconInfo, "Scale", ScaleRate_03, 0, 200, VPGUIDef.ALPHAFUNCTION_FLUX_BASIC);
                    selectAnimation.AnimateTo(iconInfo, "Opacity", 0.2f, 0, 200, VPGUIDef.ALPHAFUNCTION_FLUX_BASIC);

                    selectAnimation.AnimateTo(iconInfo, "Scale", ScaleRate_1, 200, 500, VPGUIDef.ALPHAFUNCTION_FLUX_APPEAR_02);
                    selectAnimation.AnimateTo(iconInfo, "Opacity", 1.0f, 200, 417, VPGUIDef.ALPHAFUNCTION_FLUX_BASIC);

                    // The fade targets whichever image is visible: the frame box when it animates,
                    // otherwise the tile's static main image.
                    if (supportFocusAnimation)
                    {
                        selectAnimation.AnimateTo(settingIcon, "Opacity", 0.2f, 0, 200, VPGUIDef.ALPHAFUNCTION_FLUX_BASIC);
                        selectAnimation.AnimateTo(settingIcon, "Opacity", 1, 200, 417, VPGUIDef.ALPHAFUNCTION_FLUX_BASIC);
                    }
                    else
                    {
                        selectAnimation.AnimateTo(iconInfo.GetElement("MainImage"), "Opacity", 0.2f, 0, 200, VPGUIDef.ALPHAFUNCTION_FLUX_BASIC);
                        selectAnimation.AnimateTo(iconInfo.GetElement("MainImage"), "Opacity", 1, 200, 417, VPGUIDef.ALPHAFUNCTION_FLUX_BASIC);
                    }
                }

                if ((imageTile.GetElement("TextTile") as TextTileBase)?.GetElement("MainText") is TextBox titleInfo)
                {
                    // The title follows the same two-phase timing, but shrinks further, to 0.2
                    // scale.
                    selectAnimation.AnimateTo(titleInfo, "Scale", ScaleRate_02, 0, 200, VPGUIDef.ALPHAFUNCTION_FLUX_BASIC);
                    selectAnimation.AnimateTo(titleInfo, "Scale", ScaleRate_1, 200, 500, VPGUIDef.ALPHAFUNCTION_FLUX_APPEAR_02);
                }

                selectAnimation.Play();
            }
        }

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
            {
                settingIcon.CurrentFrameIndex = startPlayIndex;
            }
        }

        private void FrameImageBoxFinished(object sender, EventArgs args)
        {
            FrameImageBox fib = (FrameImageBox)sender;
            fib.Finished -= FrameImageBoxFinished;

            // Plays the leftover frames after the full loops finish. The handler removes itself
            // first, so the tail plays only once per focus. VectorAnimationPlay re-attaches it the
            // next time.
            if (remainFrame > 0)
            {
                FSLogger.DebugC("Finished callback(remainFrame : %d1)", remainFrame);
                // The tail always starts from the cycle start and covers remainFrame frames. For
                // example, start 10 and remainFrame 5 give frames 10 to 14.
                fib.SetMinandMaxFrame(startPlayIndex, startPlayIndex + remainFrame - 1, false);
                fib.LoopCount = 1;
                fib.Play();
            }
        }

        public override void OnSelected()
        {
            FSLogger.DebugC("OnSelected %s1 - %s2", ClassID, InstanceID);

            if (blockSelectTimer.IsRunning())
            {
                return;
            }

            if (supportFocusAnimation)
            {
                if (settingIcon != null)
                {
                    // Detaches the tail handler before stopping. Stopping the box would otherwise
                    // let the handler start the leftover frames again.
                    settingIcon.Finished -= FrameImageBoxFinished;
                    settingIcon.Stop();
                }
            }

            // The order matters. PreSelected clears isUpdated before base.OnSelected runs.
            // PostSelected then resets the icon frame only if no Update happened in between, so
            // fresh data is never overwritten.
            blockSelectTimer.Start();
            PreSelected();
            base.OnSelected();
            PostSelected();
        }

        private void BindFocusAnimationData(Entity entity)
        {
            var tempElementUIJson = JObject.Parse(entity?.CurrentElement?.UIJson);
            SettingExtension settingExtension = tempElementUIJson["extension"]?.ToObject<SettingExtension>();

            // An element without an "extension" object keeps the previous animation settings and
            // icon paths unchanged.
            if (settingExtension == null)
            {
                FSLogger.DebugC("setting extension is null");
                return;
            }
            FSLogger.DebugC("settingExtension.animation_support: %s1", settingExtension.animation_support ? "TRUE" : "FALSE");
            FSLogger.DebugC("settingExtension.focused_icon_animation_count: %d1", settingExtension.focused_icon_animation_count);

            rmInstance.GetLocalPath(entity, tempElementUIJson["focused_icon"]?.ToString(), tempElementUIJson["unfocused_icon"]?.ToString(), out startAniImagePath, out unfocusedstartAniImagePath);
            FSLogger.DebugC("startAniImagePath : %s1", startAniImagePath);

            // Both of these values are read before the ".json" check, so they update even for
            // plain-image icons.
            supportFocusAnimation = settingExtension.animation_support;
            frameCounts = settingExtension.focused_icon_animation_count;

            // A focused icon path containing ".json" selects the frame-based vector icon. Any
            // other path hides it and shows a plain image on the tile instead.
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
                // Derives the focused playback plan from the extension data. For example, with
                // start 10, end 19 (a 10-frame cycle) and count 25, repeatCount is 2, endPlayIndex
                // stays 19 and remainFrame is 5. The box loops frames 10 to 19 twice, then
                // FrameImageBoxFinished plays frames 10 to 14 once.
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
                // Without focus animation the icon must rest on a single frame, so start and end
                // collapse to one index. That index is the last frame of the partial cycle when
                // there is one. For example, start 10, end 19 and count 25 give frame 14.
                // Otherwise it is the computed end.
                if (supportFocusAnimation == false)
                {
                    if (remainFrame > 0)
                    {
                        endPlayIndex = startPlayIndex + remainFrame - 1;
                    }
                    startPlayIndex = endPlayIndex;
                    remainFrame = 0;
                    repeatCount = 0;
                }

                FSLogger.DebugC("startPlayIndex: %d1, endPlayIndex : %d2, frameCounts : %d3, unfocusedCurrentFrame : %d4, Focused %s1", startPlayIndex, endPlayIndex, frameCounts, unfocusedCurrentFrame, Focused ? "TRUE" : "FALSE");
                // Applies the new frame data right away so the icon matches the current focus
                // state without waiting for the next focus change.
                if (Focused == true)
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
                settingIcon.Hide();
                supportJsonAnimation = false;
                SetMainImageResourceURL();
            }
        }

        private void SetMainImageResourceURL()
        {
            if (imageTile.GetElement("AdditionalInfo2") is ImageTileBasic iconInfo)
            {
                // Uses the focused or unfocused image to match the current focus state. The URL is
                // assigned only when it changes, to avoid reloading the same resource.
                string mainImagePath = Focused ? startAniImagePath : unfocusedstartAniImagePath;

                if (iconInfo.MainImageResourceURL != mainImagePath)
                {
                    iconInfo.MainImageResourceURL = mainImagePath;
                }
            }
        }

        private void VectorAnimationPlay()
        {
            if (settingIcon == null)
            {
                return;
            }
            if (supportFocusAnimation)
            {
                settingIcon.SetMinandMaxFrame(startPlayIndex, endPlayIndex, false);
                if (repeatCount > 0)
                {
                    settingIcon.LoopCount = repeatCount;
                }
                else
                {
                    settingIcon.LoopCount = 1;
                }
                if (remainFrame > 0)
                {
                    // Removes the handler before adding it, so repeated focus events never attach
                    // it twice and the tail never plays twice.
                    settingIcon.Finished -= FrameImageBoxFinished;
                    settingIcon.Finished += FrameImageBoxFinished;
                }
                // Leaves an animation that is already playing alone, so a second focus event does
                // not restart it from the first frame.
                if (FrameImageBox.AnimationStates.Playing != settingIcon.AnimationState)
                {
                    FSLogger.DebugC("startPlayIndex %d1 endPlayIndex %d2 repeatCount %d3", startPlayIndex, endPlayIndex, repeatCount);
                    settingIcon.Play();
                }
            }
            else
            {
                // Without focus animation the icon only jumps to its resting frame. Nothing plays.
                settingIcon.CurrentFrameIndex = startPlayIndex;
            }
        }

        private void UnFocusedVectorAnimationPlay()
        {
            FSLogger.DebugC("%d1 %d2", startPlayIndex, endPlayIndex);

            if (settingIcon == null)
            {
                return;
            }
            if (supportJsonAnimation)
            {
                // Stops playback before setting the frame, so a running focus animation cannot
                // move the icon off the unfocused frame.
                settingIcon.Stop();
                settingIcon.CurrentFrameIndex = unfocusedCurrentFrame;
            }
        }

        /// <summary>
        /// Event Handling when the UI Widget's text changed.
        /// </summary>
        /// <param name="titleText">Main text string.</param>
        /// <param name="subtitleText">Sub text string.</param>
        /// See Also <see cref="Base.ConfigUpdater"/>
        /// See Also <see cref="CommonElementProperty"/>
        protected override void UpdateTitle(string titleText, string subtitleText)
        {
            base.UpdateTitle(titleText, subtitleText);
        }

        /// <summary>
        /// Gets the description of this ViewPlugin for generating Doxygen document
        /// </summary>
        public override string Doxygen()
        {
            return DOXYGEN;
        }
    }
}
