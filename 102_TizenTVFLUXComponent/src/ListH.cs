/*
 * Horizontal list control built on ListBase. Construction installs a horizontal
 * LinearLayoutManager on the preset's inner list and sets the recycler's audio feedback flag. Most
 * public properties are bindable properties: their default-value creators read from the inner list
 * and their change callbacks write back to it, so the inner list holds the state, and values set
 * while it is null are dropped. PlayMotion drives two lazily created animation players. The appear
 * player staggers the item views outward from the focused one, the disappear player fades the
 * whole control out, and each motion stops the other before it plays.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Horizontal ListBase whose edit-mode, selection and arrow settings are passed through to
    /// listBasePreset.List. The two animation players below are created on first use and released
    /// only on explicit disposal.
    /// </summary>
    public class ListH : ListBase
    {
        /// <summary>
        /// Created on the first "Appear_A" call with its Finished handler attached, then cleared
        /// and refilled with per-item animations on each later run.
        /// </summary>
        private FluxAnimationPlayer appearAni = null;
        /// <summary>
        /// Created on the first "Disappear" call and played on the control itself, so it fades the
        /// whole list rather than single items.
        /// </summary>
        private FluxAnimationPlayer disappearAni = null;

        /// <summary>
        /// Uses the default Initialize argument, so recycler audio feedback is on.
        /// </summary>
        public ListH(string preset = "P_ListH_01") : base(preset)
        {
            Initialize();
        }

        /// <summary>
        /// Same as the other constructor, but the caller chooses whether the recycler plays audio
        /// feedback.
        /// </summary>
        public ListH(bool AudioFeedbackEnabled, string preset = "P_ListH_01") : base(preset)
        {
            Initialize(AudioFeedbackEnabled);
        }

        protected override void Dispose(DisposeTypes type)
        {
            // Guards against a second dispose touching players that have already been destroyed.
            if (disposed)
            {
                return;
            }

            // The players are destroyed only on explicit disposal. They are passed by ref, which
            // lets the utility reset the fields.
            if (type == DisposeTypes.Explicit)
            {
                DestroyUtility.DestroyFluxAnimationPlayer(ref appearAni);
                DestroyUtility.DestroyFluxAnimationPlayer(ref disappearAni);
            }

            // Base disposal runs last, so the players are released while the list they animate
            // still exists.
            base.Dispose(type);
        }

        public override void UpdateLayout()
        {
            // Adds nothing to the base layout pass.
            base.UpdateLayout();
        }

        /// <summary>
        /// All edit-mode calls are forwarded with a null-conditional, so they do nothing while the
        /// preset has no inner list.
        /// </summary>
        public void SetEditableRange(int groupIndex, int itemIndex1, int itemIndex2)
        {
            listBasePreset.List?.SetEditableRange(groupIndex, itemIndex1, itemIndex2);
        }

        public void SetEditArrow(Component editArrowLeft, Component editArrowRight)
        {
            listBasePreset.List?.SetEditArrow(editArrowLeft, editArrowRight);
        }

        public void EditModeExit(bool submit)
        {
            listBasePreset.List?.EditModeExit(submit);
        }

        /// <summary>
        /// Accepts "Appear_A", "Appear_B" and "Disappear"; any other string falls through every
        /// branch and nothing plays. The checks on list and child count run before the branch, so
        /// even "Disappear" does nothing on an empty list.
        /// </summary>
        public void PlayMotion(string motionType)
        {
            ChildHelper childHelper = null;
            // Every running layout-manager motion is stopped first, even when the method later
            // returns because there are no children.
            if (listBasePreset.List != null)
            {
                childHelper = listBasePreset.List.GetChildHelper();
                listBasePreset.List.GetLayoutManager()?.StopMotion("All");
            }

            if (childHelper == null)
            {
                return;
            }

            int childCount = childHelper.GetChildCount();

            // Logs the control ID, child count, name and requested motion type.
            FluxLogger.FatalP("[%d1][%s1] motionType:%s2 childCount:%d2", (long)ID, childCount, 9999999L, 9999999L, 9999999L, Name, motionType);

            if (childCount == 0)
            {
                return;
            }

            if (motionType == "Appear_A")
            {
                // A running fade-out is ended at its final state so it cannot keep fading while
                // the items appear.
                if (disappearAni != null && disappearAni.State == FluxAnimationPlayer.States.Playing)
                {
                    disappearAni.Stop(FluxAnimationPlayer.EndActions.StopFinal);
                }

                // Opacity is restored because the disappear player fades this whole control, not
                // the items.
                Opacity = 1f;

                if (appearAni == null)
                {
                    appearAni = new FluxAnimationPlayer(MotionTypes.Appear_03);
                    // The handler is attached only once, when the player is created, so reuse does
                    // not add it again.
                    appearAni.Finished += OnAppearAniFinished;
                }
                else
                {
                    // A second "Appear_A" during playback is ignored rather than restarting the
                    // stagger.
                    if (appearAni.State == FluxAnimationPlayer.States.Playing)
                    {
                        return;
                    }
                }

                // The player is cleared before this run's animations are added, so each run is
                // built from the children present now.
                appearAni.Clear();

                int focusedchildIndex = -1;
                ScrollableItem childItem = null;

                // Finds the first child whose view has focus. Item type is not checked here, but a
                // null view is skipped.
                for (int i = 0; i < childCount; i++)
                {
                    Component component = childHelper.GetChildAt(i).ItemView;
                    if (component != null)
                    {
                        if (component.HasFocus())
                        {
                            focusedchildIndex = i;
                            break;
                        }
                    }
                }

                FluxLogger.FatalP("[%d1][%s1] focusedchildIndex:%d2", (long)ID, focusedchildIndex, 9999999L, 9999999L, 9999999L, Name);

                // Every item starts at 85% of its scale and at zero opacity, then grows back and
                // fades in.
                float itemSelectedScaleFactor = 0.85f;

                // With no focused child the index stays -1. The left loop then starts at -2 and
                // runs zero times, and the right loop starts at 0 and staggers every item from the
                // first.
                if (focusedchildIndex != -1)
                {
                    childItem = childHelper.GetChildAt(focusedchildIndex);

                    float x = 1f;
                    float y = 1f;

                    // The focused item keeps its current scale as the target; if Scale is null the
                    // target falls back to 1 × 1.
                    if (childItem.ItemView != null)
                    {
                        if (childItem.ItemView.Scale != null)
                        {
                            x = childItem.ItemView.Scale.X;
                            y = childItem.ItemView.Scale.Y;
                        }

                        Vector3 scale = new Vector3(x, y, 1f);

                        // Example: a current scale of 1.2 × 1.2 starts at 1.02 × 1.02 and animates
                        // back to 1.2 on the elastic curve.
                        childItem.ItemView.Scale = new Vector3(scale.X * itemSelectedScaleFactor, scale.Y * itemSelectedScaleFactor, 0f);
                        childItem.ItemView.Opacity = 0f;

                        // Uses start 0 and length 500, while the other items use the preset motion
                        // with a stagger.
                        appearAni.AnimateTo(childItem.ItemView, "Scale", scale, 0, 500, CurveValues.ElasticCurve);
                        appearAni.AnimateTo(childItem.ItemView, MotionTypes.FadeIn_03);
                    }
                }

                // The stagger counter restarts at zero on each side of the focused item.
                int iCnt = 0;

                // Walks leftward from the item next to the focused one, so nearer items get
                // shorter delays.
                for (int i = focusedchildIndex - 1; i >= 0; i--)
                {
                    childItem = childHelper.GetChildAt(i);

                    // Only item-view children are animated; any other item type is left as it is.
                    if (childItem.ItemType != ScrollableItem.Type.TYPE_ITEM_VIEW)
                    {
                        continue;
                    }

                    childItem.ItemView.Scale = new Vector3(itemSelectedScaleFactor, itemSelectedScaleFactor, 0f);
                    childItem.ItemView.Opacity = 0f;

                    // The right-edge pivot makes items left of focus grow from the side that faces
                    // the focused item.
                    childItem.ItemView.PivotPoint = Tizen.NUI.PivotPoint.CenterRight;

                    // The post-increment makes the value iCnt-1 before the test. The 1st to 6th
                    // items get 0, 66, 132, 198, 264 and 264, and later items stay at 264.
                    int iInterval = 66 * (iCnt++ < 5 ? iCnt - 1 : 4);

                    appearAni.AnimateTo(childItem.ItemView, MotionTypes.Appear_03, iInterval);
                    appearAni.AnimateTo(childItem.ItemView, MotionTypes.FadeIn_03, iInterval);
                }

                // Reset so the items on the right start their stagger at zero as well.
                iCnt = 0;

                // Walks rightward. This loop also handles the no-focus case, starting from index
                // 0.
                for (int i = focusedchildIndex + 1; i < childCount; i++)
                {
                    childItem = childHelper.GetChildAt(i);

                    if (childItem.ItemType != ScrollableItem.Type.TYPE_ITEM_VIEW)
                    {
                        continue;
                    }

                    childItem.ItemView.Scale = new Vector3(itemSelectedScaleFactor, itemSelectedScaleFactor, 0f);
                    childItem.ItemView.Opacity = 0f;

                    // The mirror of the left side: the left-edge pivot makes these items grow from
                    // the edge nearest the focused item.
                    childItem.ItemView.PivotPoint = Tizen.NUI.PivotPoint.CenterLeft;

                    // Same capped stagger as the left side: 0, 66, 132, 198, 264, then 264 for the
                    // rest.
                    int iInterval = 66 * (iCnt++ < 5 ? iCnt - 1 : 4);

                    appearAni.AnimateTo(childItem.ItemView, MotionTypes.Appear_03, iInterval);
                    appearAni.AnimateTo(childItem.ItemView, MotionTypes.FadeIn_03, iInterval);
                }

                // Pivot points changed above stay in place until OnAppearAniFinished sets them
                // back to center.
                appearAni.Play();
            }
            else if (motionType == "Appear_B")
            {
                // Accepted but does nothing, after the layout motions have already been stopped.
                return;
            }
            else if (motionType == "Disappear")
            {
                // A running appear is ended at its final state so the items are not left partly
                // scaled while the list fades.
                if (appearAni != null && appearAni.State == FluxAnimationPlayer.States.Playing)
                {
                    appearAni.Stop(FluxAnimationPlayer.EndActions.StopFinal);
                }

                if (disappearAni == null)
                {
                    disappearAni = new FluxAnimationPlayer(MotionTypes.FadeOut_03);
                }
                else
                {
                    // A repeat "Disappear" during playback is ignored.
                    if (disappearAni.State == FluxAnimationPlayer.States.Playing)
                    {
                        return;
                    }
                }

                // The target is passed to Play here, not added through AnimateTo, so nothing needs
                // clearing between runs.
                disappearAni.Play(this);
            }
        }

        /// <summary>
        /// Stops only the player named by the string. "Appear_B" does nothing, and "Remind" is
        /// passed to the inner list. A player that has not been created or is not playing is left
        /// alone.
        /// </summary>
        public void StopMotion(string motionType)
        {
            if (motionType == "Appear_A")
            {
                if (appearAni != null && appearAni.State == FluxAnimationPlayer.States.Playing)
                {
                    appearAni.Stop(FluxAnimationPlayer.EndActions.StopFinal);
                }
            }
            else if (motionType == "Appear_B")
            {
            }
            else if (motionType == "Disappear")
            {
                if (disappearAni != null && disappearAni.State == FluxAnimationPlayer.States.Playing)
                {
                    disappearAni.Stop(FluxAnimationPlayer.EndActions.StopFinal);
                }
            }
            else if (motionType == "Remind")
            {
                if (listBasePreset.List != null)
                {
                    listBasePreset.List.StopRemindAni();
                }
            }
        }

        /// <summary>
        /// Forwarded to the inner list, which changes the focused item's width. Nothing happens
        /// while the list is null.
        /// </summary>
        public void MorphFocusedItemUnitWidth(int unitWidth)
        {
            if (listBasePreset.List != null)
            {
                listBasePreset.List.ChangeFocusedItemWidth(unitWidth);
            }
        }

        /// <summary>
        /// Reads and writes go through the bindable property, whose callbacks pass the value on to
        /// the inner list.
        /// </summary>
        public bool EditModeEnabled
        {
            get => (bool)GetValue(EditModeEnabledProperty);
            set => SetValue(EditModeEnabledProperty, value);
        }

        public int EditModeFocusedItemGap
        {
            get => (int)GetValue(EditModeFocusedItemGapProperty);
            set => SetValue(EditModeFocusedItemGapProperty, value);
        }

        public int EditModeIndicatorGap
        {
            get => (int)GetValue(EditModeIndicatorGapProperty);
            set => SetValue(EditModeIndicatorGapProperty, value);
        }

        public bool StateSelectEnabled
        {
            get => (bool)GetValue(StateSelectEnabledProperty);
            set => SetValue(StateSelectEnabledProperty, value);
        }

        public string SubtitleMotionType
        {
            get => (string)GetValue(SubtitleMotionTypeProperty);
            set => SetValue(SubtitleMotionTypeProperty, value);
        }

        public bool AutoEditModeEnabled
        {
            get => (bool)GetValue(AutoEditModeEnabledProperty);
            set => SetValue(AutoEditModeEnabledProperty, value);
        }

        public bool AutoEditModeExitEnabled
        {
            get => (bool)GetValue(AutoEditModeExitEnabledProperty);
            set => SetValue(AutoEditModeExitEnabledProperty, value);
        }

        /// <summary>
        /// The getter reads the preset directly, not a bindable property.
        /// </summary>
        public bool MouseArrowEnabled
        {
            get => listBasePreset.MouseArrowEnabled;
            set
            {
                // A true value returns here, so only false passes on to the preset.
                if (value == true)
                {
                    return;
                }

                // A false value updates the preset flag, turns off hover input and clears
                // LeaveRequired together.
                listBasePreset.MouseArrowEnabled = value;
                InputEnabler["Hover"] = value;

                LeaveRequired = value;
            }
        }

        /// <summary>
        /// Write-only. The value goes to the inner list's first edit-arrow map and cannot be read
        /// back through ListH.
        /// </summary>
        public Dictionary<string, object> LeftEditArrowPropertyMap
        {
            set => SetValue(LeftEditArrowPropertyMapProperty, value);
        }

        /// <summary>
        /// Write-only counterpart for the inner list's second edit-arrow map.
        /// </summary>
        public Dictionary<string, object> RightEditArrowPropertyMap
        {
            set => SetValue(RightEditArrowPropertyMapProperty, value);
        }

        /// <summary>
        /// The default-value creator reads the inner list, so GetValue before any SetValue reports
        /// the list's current state, not false.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty EditModeEnabledProperty = BindableProperty.Create(nameof(EditModeEnabled), typeof(bool), typeof(ListH), default(bool), defaultValueCreator: (bindable) =>
        {
            ListH control = (ListH)bindable;
            return control.privateEditModeEnabled;
        },
        propertyChanged: (bindable, oldValue, newValue) =>
        {
            ListH control = (ListH)bindable;
            control.privateEditModeEnabled = (bool)newValue;
        });

        /// <summary>
        /// The inner list holds this value. It reads as false and writes are dropped while that
        /// list is null.
        /// </summary>
        private bool privateEditModeEnabled
        {
            get => listBasePreset.List != null ? listBasePreset.List.EditModeEnabled : false;
            set
            {
                if (listBasePreset.List != null)
                {
                    listBasePreset.List.EditModeEnabled = value;
                }
            }
        }

        /// <summary>
        /// Same pass-through pattern as EditModeEnabledProperty, reading and writing the inner
        /// list's EditItemGap.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty EditModeFocusedItemGapProperty = BindableProperty.Create(nameof(EditModeFocusedItemGap), typeof(int), typeof(ListH), default(int), defaultValueCreator: (bindable) =>
        {
            ListH control = (ListH)bindable;
            return control.privateEditModeFocusedItemGap;
        },
        propertyChanged: (bindable, oldValue, newValue) =>
        {
            ListH control = (ListH)bindable;
            control.privateEditModeFocusedItemGap = (int)newValue;
        });

        private int privateEditModeFocusedItemGap
        {
            // Reads as 0 while the inner list is null.
            get => listBasePreset.List != null ? listBasePreset.List.EditItemGap : 0;
            set
            {
                if (listBasePreset.List != null)
                {
                    listBasePreset.List.EditItemGap = value;
                }
            }
        }

        /// <summary>
        /// Pass-through to the inner list's EditIndicatorGap, with the same default-value lookup.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty EditModeIndicatorGapProperty = BindableProperty.Create(nameof(EditModeIndicatorGap), typeof(int), typeof(ListH), default(int), defaultValueCreator: (bindable) =>
        {
            ListH control = (ListH)bindable;
            return control.privateEditModeIndicatorGap;
        },
        propertyChanged: (bindable, oldValue, newValue) =>
        {
            ListH control = (ListH)bindable;
            control.privateEditModeIndicatorGap = (int)newValue;
        });

        private int privateEditModeIndicatorGap
        {
            get => listBasePreset.List != null ? listBasePreset.List.EditIndicatorGap : 0;
            set
            {
                if (listBasePreset.List != null)
                {
                    listBasePreset.List.EditIndicatorGap = value;
                }
            }
        }

        /// <summary>
        /// Pass-through to the inner list's StateSelectEnabled flag.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty StateSelectEnabledProperty = BindableProperty.Create(nameof(StateSelectEnabled), typeof(bool), typeof(ListH), default(bool), defaultValueCreator: (bindable) =>
        {
            ListH control = (ListH)bindable;
            return control.privateStateSelectEnabled;
        },
        propertyChanged: (bindable, oldValue, newValue) =>
        {
            ListH control = (ListH)bindable;
            control.privateStateSelectEnabled = (bool)newValue;
        });

        private bool privateStateSelectEnabled
        {
            get => listBasePreset.List != null ? listBasePreset.List.StateSelectEnabled : false;
            set
            {
                if (listBasePreset.List != null)
                {
                    listBasePreset.List.StateSelectEnabled = value;
                }
            }
        }

        /// <summary>
        /// Pass-through for the subtitle motion type. With no inner list the default creator yields
        /// null.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty SubtitleMotionTypeProperty = BindableProperty.Create(nameof(SubtitleMotionType), typeof(string), typeof(ListH), default(string), defaultValueCreator: (bindable) =>
        {
            ListH control = (ListH)bindable;
            return control.privateSubtitleMotionType;
        },
        propertyChanged: (bindable, oldValue, newValue) =>
        {
            ListH control = (ListH)bindable;
            control.privateSubtitleMotionType = (string)newValue;
        });

        private string privateSubtitleMotionType
        {
            get => listBasePreset.List?.SubtitleMotionType;
            set
            {
                if (listBasePreset.List != null)
                {
                    listBasePreset.List.SubtitleMotionType = value;
                }
            }
        }

        /// <summary>
        /// The setter below writes two list flags, so this property also turns edit mode on or off.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty AutoEditModeEnabledProperty = BindableProperty.Create(nameof(AutoEditModeEnabled), typeof(bool), typeof(ListH), default(bool), defaultValueCreator: (bindable) =>
        {
            ListH control = (ListH)bindable;
            return control.privateAutoEditModeEnabled;
        },
        propertyChanged: (bindable, oldValue, newValue) =>
        {
            ListH control = (ListH)bindable;
            control.privateAutoEditModeEnabled = (bool)newValue;
        });

        private bool privateAutoEditModeEnabled
        {
            // Both flags must be set for a true result. With EditModeEnabled true and
            // AutoEditModeEnabled false, this reads false.
            get => listBasePreset.List != null ? listBasePreset.List.AutoEditModeEnabled & listBasePreset.List.EditModeEnabled : false;
            set
            {
                if (listBasePreset.List != null)
                {
                    // Setting false here also turns off edit mode, even if EditModeEnabled was set
                    // on its own before.
                    listBasePreset.List.EditModeEnabled = value;
                    listBasePreset.List.AutoEditModeEnabled = value;
                }
            }
        }
        /// <summary>
        /// Pass-through to the inner list's AutoTouchEditModeExit flag.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty AutoEditModeExitEnabledProperty = BindableProperty.Create(nameof(AutoEditModeExitEnabled), typeof(bool), typeof(ListH), default(bool), defaultValueCreator: (bindable) =>
        {
            ListH control = (ListH)bindable;
            return control.privateAutoEditModeExitEnabled;
        },
        propertyChanged: (bindable, oldValue, newValue) =>
        {
            ListH control = (ListH)bindable;
            control.privateAutoEditModeExitEnabled = (bool)newValue;
        });

        private bool privateAutoEditModeExitEnabled
        {
            get => listBasePreset.List != null ? listBasePreset.List.AutoTouchEditModeExit : false;
            set
            {
                if (listBasePreset.List != null)
                {
                    listBasePreset.List.AutoTouchEditModeExit = value;
                }
            }
        }


        /// <summary>
        /// Has no default-value creator, so GetValue returns the stored value; the inner list only
        /// receives it through the change callback.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty LeftEditArrowPropertyMapProperty = BindableProperty.Create(nameof(LeftEditArrowPropertyMap), typeof(Dictionary<string, object>), typeof(ListH), default(Dictionary<string, object>),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ListH control = (ListH)bindable;
                control.privateLeftEditArrowPropertyMap = (Dictionary<string, object>)newValue;
            });

        /// <summary>
        /// Write-only bridge to EditArrow1PropertyMap; ignored while the inner list is null.
        /// </summary>
        private Dictionary<string, object> privateLeftEditArrowPropertyMap
        {
            set
            {
                if (listBasePreset.List != null)
                {
                    listBasePreset.List.EditArrow1PropertyMap = value;
                }
            }
        }

        /// <summary>
        /// Mirror of the left map, bound to the inner list's second edit-arrow map.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty RightEditArrowPropertyMapProperty = BindableProperty.Create(nameof(RightEditArrowPropertyMap), typeof(Dictionary<string, object>), typeof(ListH), default(Dictionary<string, object>),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ListH control = (ListH)bindable;
                control.privateRightEditArrowPropertyMap = (Dictionary<string, object>)newValue;
            });

        /// <summary>
        /// Write-only bridge to EditArrow2PropertyMap; ignored while the inner list is null.
        /// </summary>
        private Dictionary<string, object> privateRightEditArrowPropertyMap
        {
            set
            {
                if (listBasePreset.List != null)
                {
                    listBasePreset.List.EditArrow2PropertyMap = value;
                }
            }
        }

        internal bool KeepUnfoldedAtSelectState
        {
            // Reads from any layout manager and reports true when none is set. The setter below
            // applies only to a LinearLayoutManager.
            get => listBasePreset.List?.GetLayoutManager() != null ? listBasePreset.List.GetLayoutManager().KeepUnfoldedAtSelectState : true;
            set
            {
                if (listBasePreset.List?.GetLayoutManager() is LinearLayoutManager linearLayoutManager)
                {
                    linearLayoutManager.KeepUnfoldedAtSelectState = value;
                }
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [Obsolete("ExpandClippingWidthToUIArea is deprecated, please use ClippingArea ExpandingClippingArea for that.")]
        public bool ExpandClippingWidthToUIArea
        {
            // Only stores the ListH field; nothing in ListH reads it after that.
            get => expandClippingWidthToUIArea;
            set => expandClippingWidthToUIArea = value;
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [Obsolete("ClippingOffset is deprecated, please use ClippingArea ExpandingClippingArea for that.")]
        public Extents ClippingOffset
        {
            // Stores the offset in clippingPixelOffset and returns that field unchanged.
            get => clippingPixelOffset;
            set => clippingPixelOffset = value;
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [Obsolete("ClippingEnabled is deprecated, please use ExpandingClippingArea for that.")]
        public bool ClippingEnabled
        {
            // Reports true only when the clip root clips to its bounding box. Any other mode, or
            // no clip root, reads false.
            get => listBasePreset.ClipRoot != null ? listBasePreset.ClipRoot.ClippingMode == ClippingModeType.ClipToBoundingBox : false;
            set
            {
                if (listBasePreset.ClipRoot != null)
                {
                    // Turning it off sets Disabled on the clip root. Without a clip root the value
                    // is dropped.
                    listBasePreset.ClipRoot.ClippingMode = value ? ClippingModeType.ClipToBoundingBox : ClippingModeType.Disabled;
                }
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [Obsolete("PushBackScaleFactor is deprecated, From now, you don't need to set, We will calculate automatically")]
        public float PushBackScaleFactor
        {
            // Falls back to 1.2 when there is no layout manager. Writes reach only a
            // LinearLayoutManager.
            get => listBasePreset.List?.GetLayoutManager() != null ? listBasePreset.List.GetLayoutManager().PushBackScaleFactor : 1.2f;
            set
            {
                if (listBasePreset.List?.GetLayoutManager() is LinearLayoutManager linearLayoutManager)
                {
                    linearLayoutManager.PushBackScaleFactor = value;
                }
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [Obsolete("ItemSelectedScaleFactor is deprecated, From now, you don't need to set, We will calculate automatically")]
        public float ItemSelectedScaleFactor
        {
            // Falls back to Constant.SCALE_SELECT when there is no layout manager. Writes reach
            // only a LinearLayoutManager.
            get => listBasePreset.List?.GetLayoutManager() != null ? listBasePreset.List.GetLayoutManager().SelectedScaleFactor : Constant.SCALE_SELECT;
            set
            {
                if (listBasePreset.List?.GetLayoutManager() is LinearLayoutManager linearLayoutManager)
                {
                    linearLayoutManager.SelectedScaleFactor = value;
                }
            }
        }

        /// <summary>
        /// Called from both constructors after the base has built the preset. Without an inner
        /// list, no layout manager or recycler setting is applied.
        /// </summary>
        private void Initialize(bool AudioFeedbackEnabled = true)
        {
            // Clipping is turned off on the control itself. ClippingEnabled works on the preset's
            // clip root instead.
            ClippingMode = ClippingModeType.Disabled;

            if (listBasePreset.List != null)
            {
                // Installing the horizontal layout manager here is what makes this list lay out
                // left to right. The layout-manager properties above rely on it for their setters.
                LinearLayoutManager linearLayoutManager = new LinearLayoutManager(LinearLayoutManagerinternal.HORIZONTAL);
                listBasePreset.List.SetLayoutManager(linearLayoutManager);

                // The recycler is fetched after SetLayoutManager, and its audio flag is set only
                // when one exists.
                Recycler recycler = listBasePreset.List.GetRecycler();
                if (recycler != null)
                {
                    recycler.AudioFeedbackEnabled = AudioFeedbackEnabled;
                }
            }
        }

        /// <summary>
        /// Runs when the appear player finishes. It sets every item view's pivot back to center,
        /// undoing the edge pivots set for the stagger.
        /// </summary>
        private void OnAppearAniFinished(object sender, EventArgs e)
        {
            if (listBasePreset.List != null)
            {
                ChildHelper childHelper = listBasePreset.List.GetChildHelper();
                if (childHelper != null)
                {
                    int childCount = childHelper.GetChildCount();

                    for (int i = 0; i < childCount; i++)
                    {
                        ScrollableItem childItem = childHelper.GetChildAt(i);

                        // The focused item's pivot was not changed, but resetting it to center
                        // along with the rest is harmless.
                        if (childItem.ItemType != ScrollableItem.Type.TYPE_ITEM_VIEW)
                        {
                            continue;
                        }

                        childItem.ItemView.PivotPoint = Tizen.NUI.PivotPoint.Center;
                    }
                }
            }
        }
    }
}
