/*
 * Implements one clickable arrow that sits inside the overlay and reports taps, double taps and
 * long presses as previous or next events. Construction builds a fixed 9-by-9 unit frame with a
 * centered icon, anchors and rotates it for a direction, attaches tap and long-press detectors,
 * and creates separate show and hide animation players. UpdateArrowProperty decides whether the
 * item means previous or next, and each gesture carries that value in its event args. A disabled
 * icon suppresses all events. Hiding fades out first and calls Hide only when that animation
 * finishes, and explicit disposal releases the detectors, then the animations, then the child
 * views.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using Tizen.TV.UIFW.UIConfig;
using System;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Hidden arrow Class for Mouse-LeftRight key event
    /// </summary>
    internal class MouseArrowItem : Layout
    {
        /// <summary>
        /// This is the inset in units from the anchored edge. The sign chosen in
        /// UpdateArrowProperty points it inward: +4 for a left- or top-anchored item, and -4 for a
        /// right- or bottom-anchored one.
        /// </summary>
        private static readonly int MOUSE_ARROW_OFFSET = 4;
        /// <summary>
        /// Passed to AnimateTo for the fade-in only; the fade-out call gets no such value.
        /// </summary>
        private static readonly int MOUSE_ARROW_APPEAR_DELAY = 166;

        /// <summary>
        /// Backing delegate for ArrowItemExecute, which both gesture handlers raise with the same
        /// event-args type.
        /// </summary>
        private EventHandler<MouseArrowExecuteEventArgs> arrowItemExecuteEvent;
        /// <summary>
        /// Set by UpdateArrowProperty: LEFT and UP give PREVIOUS, while RIGHT and DOWN give NEXT.
        /// UpdateArrowPropertyForUIChanged leaves it unchanged.
        /// </summary>
        private MouseArrowItemType mouseArrowItemType;

        private Layout arrowArea = null;
        private ButtonBasicIcon arrowImage = null;
        /// <summary>
        /// Created together with the item. UnRegisterEvent disposes and nulls it, so a later
        /// UnRegisterEvent call skips it.
        /// </summary>
        private TapGestureDetector tapGestureDetector = new TapGestureDetector();
        private LongPressGestureDetector longPressGestureDetector = new LongPressGestureDetector();
        /// <summary>
        /// Both players are created in CreateAnimation during construction, and the show and hide
        /// methods use them without a null check.
        /// </summary>
        private FluxAnimationPlayer showAni = null;
        private FluxAnimationPlayer hideAni = null;

        /// <summary>
        /// Constructor of the MouseArrowItem class
        /// </summary>
        /// <param name="mouseArrowItemDirection">MouseArrowItem direction</param>
        public MouseArrowItem(MouseArrowItemDirection mouseArrowItemDirection) : base(LayoutTypes.Frame)
        {
            Initialize(mouseArrowItemDirection);
        }

        /// <summary>
        /// If mouse arrow is clicked.
        /// </summary>
        internal event EventHandler<MouseArrowExecuteEventArgs> ArrowItemExecute
        {
            add
            {
                arrowItemExecuteEvent += value;
            }
            remove
            {
                arrowItemExecuteEvent -= value;
            }
        }

        /// <summary>
        /// Method to show mouse arrow item with animation.
        /// </summary>
        internal void ShowWithAnimation()
        {
            // A running fade-out is reset and the item is shown again. Otherwise, a running
            // fade-in or an item that is already visible needs nothing more.
            if (hideAni.State == FluxAnimationPlayer.States.Playing)
            {
                hideAni.Reset(FluxAnimationPlayer.EndActions.StopFinal);
            }
            else if (showAni.State == FluxAnimationPlayer.States.Playing || Visibility)
            {
                return;
            }

            // Show comes first so the fade-in has a visible view to animate.
            Show();
            showAni.AnimateTo(this, MotionTypes.FadeIn_03, MOUSE_ARROW_APPEAR_DELAY);
            showAni.Play();
        }

        /// <summary>
        /// Method to hide mouse arrow item with animation.
        /// </summary>
        internal void HideWithAnimation()
        {
            // This mirrors ShowWithAnimation: a running fade-in is stopped and the fade-out
            // starts, while a running fade-out or an already hidden item returns early.
            if (showAni.State == FluxAnimationPlayer.States.Playing)
            {
                showAni.Stop(FluxAnimationPlayer.EndActions.StopFinal);
            }
            else if (hideAni.State == FluxAnimationPlayer.States.Playing || !Visibility)
            {
                return;
            }

            // The view stays visible while it fades, and OnHideAniFinished calls Hide once the
            // animation ends.
            hideAni.AnimateTo(this, MotionTypes.FadeOut_01);
            hideAni.Play();
        }

        /// <summary>
        /// Update arrow item property for UI direction changed.
        /// </summary>
        /// <param name="mouseArrowItemDirection">MouseArrow direction type</param>
        internal void UpdateArrowPropertyForUIChanged(MouseArrowItemDirection mouseArrowItemDirection)
        {
            // Only LEFT and RIGHT are handled, so UP or DOWN changes nothing. Unlike
            // UpdateArrowProperty, this keeps the item's position and its previous/next type.
            switch (mouseArrowItemDirection)
            {
                case MouseArrowItemDirection.LEFT:
                    {
                        // Whichever item sits at the left edge is turned 180 degrees relative to
                        // the item at the right edge. In LTR that is the LEFT item, and in RTL it
                        // is the RIGHT item.
                        if (SystemProperty.Instance.UIDirection == UIDirection.ltr)
                        {
                            SetPivotProperty(Tizen.NUI.ParentOrigin.CenterLeft);
                            arrowImage.Orientation = new Rotation(new Radian(new Degree(180.0f)), Vector3.ZAxis);
                        }
                        else
                        {
                            SetPivotProperty(Tizen.NUI.ParentOrigin.CenterRight);
                            arrowImage.Orientation = new Rotation(new Radian(new Degree(0.0f)), Vector3.ZAxis);
                        }
                        break;
                    }
                case MouseArrowItemDirection.RIGHT:
                    {
                        if (SystemProperty.Instance.UIDirection == UIDirection.ltr)
                        {
                            SetPivotProperty(Tizen.NUI.ParentOrigin.CenterRight);
                            arrowImage.Orientation = new Rotation(new Radian(new Degree(0.0f)), Vector3.ZAxis);
                        }
                        else
                        {
                            SetPivotProperty(Tizen.NUI.ParentOrigin.CenterLeft);
                            arrowImage.Orientation = new Rotation(new Radian(new Degree(180.0f)), Vector3.ZAxis);
                        }

                        break;
                    }
            }
        }

        /// <summary>
        /// Update arrow item property.
        /// </summary>
        /// <param name="mouseArrowItemDirection">MouseArrow direction type</param>
        internal void UpdateArrowProperty(MouseArrowItemDirection mouseArrowItemDirection)
        {
            // Any direction value not listed leaves type, anchor, position and rotation as they
            // were.
            switch (mouseArrowItemDirection)
            {
                case MouseArrowItemDirection.LEFT:
                    {
                        mouseArrowItemType = MouseArrowItemType.PREVIOUS;

                        // In RTL, LEFT and RIGHT swap anchors and inset signs. For example, LEFT
                        // in LTR anchors at CenterLeft with X = +4 units, while in RTL it anchors
                        // at CenterRight with X = -4, so it always sits 4 units in from its edge.
                        if (SystemProperty.Instance.UIDirection == UIDirection.ltr)
                        {
                            SetPivotProperty(Tizen.NUI.ParentOrigin.CenterLeft);
                            UnitPositionX = MOUSE_ARROW_OFFSET;
                            arrowImage.Orientation = new Rotation(new Radian(new Degree(180.0f)), Vector3.ZAxis);
                        }
                        else
                        {
                            SetPivotProperty(Tizen.NUI.ParentOrigin.CenterRight);
                            UnitPositionX = -MOUSE_ARROW_OFFSET;
                            arrowImage.Orientation = new Rotation(new Radian(new Degree(0.0f)), Vector3.ZAxis);
                        }
						
                        break;
                    }
                case MouseArrowItemDirection.RIGHT:
                    {
                        mouseArrowItemType = MouseArrowItemType.NEXT;

                        if (SystemProperty.Instance.UIDirection == UIDirection.ltr)
                        {
                            SetPivotProperty(Tizen.NUI.ParentOrigin.CenterRight);
                            UnitPositionX = -MOUSE_ARROW_OFFSET;
                            arrowImage.Orientation = new Rotation(new Radian(new Degree(0.0f)), Vector3.ZAxis);
                        }
                        else
                        {
                            SetPivotProperty(Tizen.NUI.ParentOrigin.CenterLeft);
                            UnitPositionX = MOUSE_ARROW_OFFSET;
                            arrowImage.Orientation = new Rotation(new Radian(new Degree(180.0f)), Vector3.ZAxis);
                        }

                        break;
                    }
                case MouseArrowItemDirection.UP:
                    {
                        mouseArrowItemType = MouseArrowItemType.PREVIOUS;

                        // Vertical arrows use the top-center and bottom-center anchors regardless
                        // of UI direction. The Y inset is +4 from the top or -4 from the bottom,
                        // and X is left unchanged.
                        SetPivotProperty(Tizen.NUI.ParentOrigin.TopCenter);
                        UnitPositionY = MOUSE_ARROW_OFFSET;
                        // UP is rotated 270 degrees and DOWN 90 degrees, compared with 0 for the
                        // right-edge arrow.
                        arrowImage.Orientation = new Rotation(new Radian(new Degree(270.0f)), Vector3.ZAxis);

                        break;
                    }
                case MouseArrowItemDirection.DOWN:
                    {
                        mouseArrowItemType = MouseArrowItemType.NEXT;

                        SetPivotProperty(Tizen.NUI.ParentOrigin.BottomCenter);
                        UnitPositionY = -MOUSE_ARROW_OFFSET;
                        arrowImage.Orientation = new Rotation(new Radian(new Degree(90.0f)), Vector3.ZAxis);

                        break;
                    }
            }
        }

        internal void SetArrowImageDisabled(bool disabled)
        {
            // The Disabled flag also gates both gesture handlers, so a disabled arrow raises no
            // events.
            arrowImage.Disabled = disabled;
        }

        private void Initialize(MouseArrowItemDirection mouseArrowItemDirection)
        {
            // The order matters here, because UpdateArrowProperty sets arrowImage.Orientation and
            // so needs the icon to exist first.
            CreateElements();
            UpdateArrowProperty(mouseArrowItemDirection);
            RegisterEvent();
            CreateAnimation();
        }

        private void CreateElements()
        {
            // The item and the icon share the same 9-by-9 unit size, and the icon's fixed resize
            // policy keeps it at that size inside the centered flex area.
            UnitSizeWidth = 9;
            UnitSizeHeight = 9;

            arrowArea = new Layout(LayoutTypes.FlexV)
            {
                BackgroundColor = Color.Transparent
            };
            arrowArea.LayoutParam.Align = Aligns.Center;
            Add(arrowArea);

            arrowImage = new ButtonBasicIcon("C_ButtonBasicIcon_01", null)
            {
                Name = "Arrow",
                UnitSizeWidth = 9,
                UnitSizeHeight = 9,
                IconResourceURL = ResourceUtility.GetCommonResourcePath("i_img_mouse_arrow"),
                Focusable = false,
            };
            arrowImage.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fixed;
            arrowImage.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fixed;
            // The icon's own tap and long-press input is switched off so these gestures are
            // handled by the detectors attached to the item.
            arrowImage.InputEnabler["Tap"] = false;
            arrowImage.InputEnabler["TouchLongPress"] = false;
            arrowArea.Add(arrowImage);
        }

        private void SetPivotProperty(Position position)
        {
            // Using the same point as both parent origin and pivot aligns the item's edge with the
            // parent's edge. For example, CenterLeft puts the item's left-middle on the parent's
            // left-middle, and UnitPosition then insets it.
            PositionUsesPivotPoint = true;
            ParentOrigin = position;
            PivotPoint = position;
        }

        private void RegisterEvent()
        {
            // Turned off so gestures on this item are not also dispatched to its parent.
            DispatchParentGestureEvents = false;

            // Allowing up to two taps lets one detector report both single and double clicks, and
            // OnMouseArrowTapDetected tells them apart by tap count.
            tapGestureDetector.SetMaximumTapsRequired(2);
            tapGestureDetector.Detected += OnMouseArrowTapDetected;
            tapGestureDetector.Attach(this);

            longPressGestureDetector.Detected += OnMouseArrowLongPressDetected;
            longPressGestureDetector.Attach(this);
        }

        private void UnRegisterEvent()
        {
            // Each detector is unhooked, detached, disposed and nulled, and the null checks make a
            // repeated call do nothing.
            if (tapGestureDetector != null)
            {
                tapGestureDetector.Detected -= OnMouseArrowTapDetected;
                tapGestureDetector.DetachAll();
                tapGestureDetector.Dispose();
                tapGestureDetector = null;
            }

            if (longPressGestureDetector != null)
            {
                longPressGestureDetector.Detected -= OnMouseArrowLongPressDetected;
                longPressGestureDetector.DetachAll();
                longPressGestureDetector.Dispose();
                longPressGestureDetector = null;
            }
        }

        private void OnMouseArrowTapDetected(object source, TapGestureDetector.DetectedEventArgs e)
        {
            if (arrowImage.Disabled)
            {
                return;
            }

            MouseArrowItemType itemType = mouseArrowItemType;
            // One tap gives Clicked. Any other count, which with a two-tap maximum means two,
            // gives DoubleClicked.
            MouseArrowEventType eventType = (e.TapGesture.NumberOfTaps == 1) ? MouseArrowEventType.Clicked : MouseArrowEventType.DoubleClicked;
            MouseArrowExecuteEventArgs eventArgs = new MouseArrowExecuteEventArgs(itemType, eventType);
            arrowItemExecuteEvent?.Invoke(source, eventArgs);
        }

        private void OnMouseArrowLongPressDetected(object source, LongPressGestureDetector.DetectedEventArgs e)
        {
            // Long presses from anything other than the primary mouse button are ignored, as are
            // presses on a disabled icon.
            if (GestureDetector.Instance.IsPrimaryMouseButton(e.LongPressGesture) == false ||
                arrowImage.Disabled)
            {
                return;
            }

            // The value starts as LongPressStarted, so any state other than Started or Finished is
            // also reported as LongPressStarted.
            MouseArrowEventType eventType = MouseArrowEventType.LongPressStarted;

            if (e.LongPressGesture.State == Gesture.StateType.Started)
            {
                eventType = MouseArrowEventType.LongPressStarted;
            }
            else if (e.LongPressGesture.State == Gesture.StateType.Finished)
            {
                eventType = MouseArrowEventType.LongPressFinished;
            }

            MouseArrowExecuteEventArgs eventArgs = new MouseArrowExecuteEventArgs(mouseArrowItemType, eventType);
            arrowItemExecuteEvent?.Invoke(source, eventArgs);
        }

        private void OnHideAniFinished(object sender, EventArgs e)
        {
            // Hiding waits until the fade-out ends so the arrow stays visible while it fades.
            Hide();
        }

        private void CreateAnimation()
        {
            showAni = new FluxAnimationPlayer(MotionTypes.Undefined);
            hideAni = new FluxAnimationPlayer(MotionTypes.Undefined);
            // Only the hide player needs a Finished handler, because the show player ends with the
            // item already shown.
            hideAni.Finished += OnHideAniFinished;
        }

        private void DeleteAnimation()
        {
            DestroyUtility.DestroyFluxAnimationPlayer(ref showAni);

            // The Finished handler is removed before the player is destroyed.
            if (hideAni != null)
            {
                hideAni.Finished -= OnHideAniFinished;
                DestroyUtility.DestroyFluxAnimationPlayer(ref hideAni);
            }
        }

        /// <summary>
        /// Destroy instance.
        /// </summary>
        /// <param name="type">dispose type</param>
        protected override void Dispose(DisposeTypes type)
        {
            if (disposed)
            {
                return;
            }

            // Detectors and animations are released before the child views they act on. Implicit
            // disposal skips all of this and only calls the base class.
            if (type == DisposeTypes.Explicit)
            {
                UnRegisterEvent();
                DeleteAnimation();

                DestroyUtility.DestroyView(ref arrowArea);
                DestroyUtility.DestroyView(ref arrowImage);
            }

            base.Dispose(type);
        }
    }
}
