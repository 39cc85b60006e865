/*
 * Provides one shared overlay that places a pair of arrow items, previous and next, inside
 * whichever component currently owns it, and forwards their clicks and a cursor-hidden signal to
 * that owner. Initialize must run first to build both items and subscribe to pointer-state
 * changes. ResetInfo then attaches the overlay to a parent, stores that parent's two handlers,
 * orients the items horizontally or vertically and applies the offset. Show, hide, disable and
 * direction updates act on both items together and do nothing while no parent is set. DeInitialize
 * drops the parent and handlers, and explicit disposal also unhooks events and destroys the items.
 */
using System;
using Tizen.TV.Application.Window;
using Tizen.NUI.BaseComponents;
using Tizen.NUI;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// MouseArrow class that shows when Mouse Direction key is pressed.
    /// </summary>
    internal class MouseArrow : ComponentBase
    {
        /// <summary>
        /// Created lazily by Instance, and the constructor is private, so every caller shares this
        /// one overlay along with its current parent and handlers.
        /// </summary>
        private static MouseArrow instance;
        /// <summary>
        /// Both items stay null until Initialize runs. UpdateLayout and ResetInfo use them without
        /// a null check, so they rely on Initialize having been called first.
        /// </summary>
        private MouseArrowItem mouseArrowItemPrev = null;
        private MouseArrowItem mouseArrowItemNext = null;
        /// <summary>
        /// Only the handler passed to the latest ResetInfo is kept, so an earlier owner stops
        /// receiving arrow events once another component calls ResetInfo.
        /// </summary>
        private EventHandler<MouseArrowExecuteEventArgs> mouseArrowExecuteEventHandlerRef = null;
        private EventHandler mouseCursorHiddenEventHandlerRef = null;

        /// <summary>
        /// Set by ResetInfo and cleared by DeInitialize. While it is null, the offset, show, hide,
        /// disable and direction methods return without doing anything.
        /// </summary>
        internal ComponentBase PreParent = null;

        /// <summary>
        /// A flag value of the visibility of mouse arrow item.
        /// </summary>
        internal bool IsVisible { get; set; } = false;


        private MouseArrow()
        {
        }

        public override void UpdateLayout()
        {
            mouseArrowItemPrev.UpdateLayout();
            mouseArrowItemNext.UpdateLayout();
        }

        /// <summary>
        /// Method that returns singleton instance of MouseArrow.
        /// </summary>
        internal static MouseArrow Instance
        {
            get
            {
                // Created on first access and reused for every later call.
                if (instance == null)
                {
                    instance = new MouseArrow();
                }

                return instance;
            }
        }

        /// <summary>
        /// Initialize the UI and register event.
        /// </summary>
        internal void Initialize()
        {
            // Filling the parent lets the items' parent-origin anchors resolve against the
            // parent's own edges.
            WidthResizePolicy = ResizePolicyType.FillToParent;
            HeightResizePolicy = ResizePolicyType.FillToParent;

            // The null checks stop a repeated Initialize from adding a second pair of items.
            if (mouseArrowItemPrev == null)
            {
                mouseArrowItemPrev = new MouseArrowItem(MouseArrowItemDirection.LEFT)
                {
                    Name = "MouseArrowItemPrev"
                };
                Add(mouseArrowItemPrev);
                // Each item starts hidden, and ShowWithAnimation makes it visible later.
                mouseArrowItemPrev.Hide();
                mouseArrowItemPrev.ArrowItemExecute += OnArrowItemExecute;
            }
            if (mouseArrowItemNext == null)
            {
                mouseArrowItemNext = new MouseArrowItem(MouseArrowItemDirection.RIGHT)
                {
                    Name = "MouseArrowItemNext"
                };
                Add(mouseArrowItemNext);
                mouseArrowItemNext.Hide();
                mouseArrowItemNext.ArrowItemExecute += OnArrowItemExecute;
            }

            // Turning on mouse info and listening to pointer state is what lets
            // OnPointerStateChange report when the cursor disappears.
            CursorMgrUtilExtension.Instance.EnableMouseInfo = true;
            CursorMgrUtilExtension.Instance.PointerStateChange += OnPointerStateChange;
        }

        /// <summary>
        /// Update the arrow offset from parent.
        /// </summary>
        /// <param name="offsetX">It is Unit value.</param>
        /// <param name="offsetY">It is Unit value.</param>
        internal void UpdateOffset(float offsetX, float offsetY)
        {
            // Offsets are added to the items' current X, so each call moves them further.
            // ResetInfo resets the base position through UpdateArrowProperty before calling this.
            if (PreParent == null)
            {
                return;
            }

            FluxLogger.InfoP("[MouseArrow] UpdateOffset (Parent:{%d1}+{%s1}, offsetX={%f1}, offsetY={%f2})", PreParent.ID, 9999999L, 9999999L, 9999999L, 9999999L, PreParent.Name, null, null, null, null, offsetX, offsetY, 9.999999e+06, 9.999999e+06, 9.999999e+06, "TV.FLUX.Component");

            // Moves both items outward by offsetX. For example, in LTR with offsetX 10, the
            // left-anchored previous item goes from x to x-10 and the right-anchored next item
            // from x to x+10. In RTL the anchors swap sides, so the signs swap too.
            if (SystemProperty.Instance.UIDirection == UIDirection.ltr)
            {
                mouseArrowItemPrev.PositionX -= offsetX;
                mouseArrowItemNext.PositionX += offsetX;
            }
            else
            {
                mouseArrowItemPrev.PositionX += offsetX;
                mouseArrowItemNext.PositionX -= offsetX;
            }

            // Y is assigned on the whole overlay rather than added. It moves both items together
            // and replaces any earlier Y offset.
            PositionY = offsetY;
        }

        /// <summary>
        /// Update the element info of mouse arrow.
        /// </summary>
        /// <param name="parent">The parent class of mouse arrow item.It decides where to position mouse arrow at.</param>
		/// <param name="mouseArrowExecuteEventHandler">EventHandler that is executed when mouse arrow item is clicked.</param>
		/// <param name="mouseCursorHiddenEventHandler">EventHandler that is executed when mouse cursor is hidden.</param>
		/// <param name="offsetX">The arrow offset X from its parent.</param>
		/// <param name="offsetY">The arrow offset Y from its parent.(default: 0)</param>
		/// <param name="mouseArrowType">The mouse arrow type.(default: 0)</param>
		internal void ResetInfo(ComponentBase parent, EventHandler<MouseArrowExecuteEventArgs> mouseArrowExecuteEventHandler, EventHandler mouseCursorHiddenEventHandler, float offsetX, float offsetY, MouseArrowType mouseArrowType = MouseArrowType.Horizontal)
        {
            if (parent == null)
            {
                return;
            }

            FluxLogger.InfoP("[MouseArrow] ResetInfo (Parent:{%d1}+{%s1}, offsetX={%f1}, offsetY={%f2})", parent.ID, 9999999L, 9999999L, 9999999L, 9999999L, parent.Name, null, null, null, null, offsetX, offsetY, 9.999999e+06, 9.999999e+06, 9.999999e+06, "TV.FLUX.Component");

            // Adding the shared overlay to the new parent places it under that parent, and the
            // handlers stored below replace the previous owner's.
            PreParent = parent;
            parent.Add(this);
            mouseArrowExecuteEventHandlerRef = mouseArrowExecuteEventHandler;
            mouseCursorHiddenEventHandlerRef = mouseCursorHiddenEventHandler;

            // Horizontal maps previous and next to LEFT and RIGHT. Any other type maps them to UP
            // and DOWN.
            if (mouseArrowType == MouseArrowType.Horizontal)
            {
                mouseArrowItemPrev.UpdateArrowProperty(MouseArrowItemDirection.LEFT);
                mouseArrowItemNext.UpdateArrowProperty(MouseArrowItemDirection.RIGHT);
            }
            else
            {
                mouseArrowItemPrev.UpdateArrowProperty(MouseArrowItemDirection.UP);
                mouseArrowItemNext.UpdateArrowProperty(MouseArrowItemDirection.DOWN);
            }

            // This must follow UpdateArrowProperty, which resets each item's anchored base
            // position; the offset is then added to that base.
            UpdateOffset(offsetX, offsetY);
        }

        /// <summary>
        /// Deinitialize information.
        /// </summary>
        internal void DeInitialize()
        {
            // Clearing these turns later show, hide and offset calls into no-ops and stops event
            // forwarding. It does not remove the overlay from its last parent.
            PreParent = null;
            mouseArrowExecuteEventHandlerRef = null;
            mouseCursorHiddenEventHandlerRef = null;
        }

        /// <summary>
        /// Method that is called when UI direction is changed.
        /// </summary>
        internal override void UIDirectionChanged(object sender, FluxView.DirectionChangedEventArgs e)
        {
            if (PreParent == null)
            {
                return;
            }

            FluxLogger.InfoP("[MouseArrow] UIDirectionChanged (Parent:{%d1}+{%s1})", PreParent.ID, 9999999L, 9999999L, 9999999L, 9999999L, PreParent.Name, null, null, null, null, 9.999999e+06, 9.999999e+06, 9.999999e+06, 9.999999e+06, 9.999999e+06, "TV.FLUX.Component");

            // Only pivot and rotation are recomputed here, and the items' X positions are left as
            // they are.
            mouseArrowItemPrev.UpdateArrowPropertyForUIChanged(MouseArrowItemDirection.LEFT);
            mouseArrowItemNext.UpdateArrowPropertyForUIChanged(MouseArrowItemDirection.RIGHT);
            base.UIDirectionChanged(sender, e);
        }

        /// <summary>
        /// Method that shows mouse arrow with animation(fade in).
        /// </summary>
        internal void ShowWithAnimation()
        {
            if (PreParent == null)
            {
                return;
            }

            FluxLogger.InfoP("[MouseArrow] ShowWithAnimation (Parent:{%d1}+{%s1})", PreParent.ID, 9999999L, 9999999L, 9999999L, 9999999L, PreParent.Name, null, null, null, null, 9.999999e+06, 9.999999e+06, 9.999999e+06, 9.999999e+06, 9.999999e+06, "TV.FLUX.Component");

            mouseArrowItemPrev.ShowWithAnimation();
            mouseArrowItemNext.ShowWithAnimation();
            // This records the requested state, and it is set even when an item skipped its
            // animation because it was already shown.
            IsVisible = true;
        }

        /// <summary>
        /// Method that hides mouse arrow with animation(fade out).
        /// </summary>
        internal void HideWithAnimation()
        {
            if (PreParent == null)
            {
                return;
            }

            FluxLogger.InfoP("[MouseArrow] HideWithAnimation (Parent:{%d1}+{%s1})", PreParent.ID, 9999999L, 9999999L, 9999999L, 9999999L, PreParent.Name, null, null, null, null, 9.999999e+06, 9.999999e+06, 9.999999e+06, 9.999999e+06, 9.999999e+06, "TV.FLUX.Component");

            mouseArrowItemPrev.HideWithAnimation();
            mouseArrowItemNext.HideWithAnimation();
            IsVisible = false;
        }

        internal void SetDisabledProperty(bool shouldDisablePrevious, bool shouldDisableNext)
        {
            if (PreParent == null)
            {
                return;
            }

            FluxLogger.InfoP("[MouseArrow] SetDisabledProperty (Parent:{%d1}+{%s1}, shouldDisablePrevious={%d2}, shouldDisableNext={%d3})", (long)PreParent.ID, shouldDisablePrevious ? 1 : 0, shouldDisableNext ? 1 : 0, 9999999L, 9999999L, PreParent.Name, null, null, null, null, 9.999999e+06, 9.999999e+06, 9.999999e+06, 9.999999e+06, 9.999999e+06, "TV.FLUX.Component");

            SetMouseArrowPrevious(shouldDisablePrevious);
            SetMouseArrowNext(shouldDisableNext);

            // Raises the overlay above the parent's other children so the arrows stay on top.
            RaiseToTop();
        }

        private void OnPointerStateChange(int state)
        {
            // Only state 0 is treated as the cursor being hidden, and other states are ignored.
            // The handler receives a null sender and null args.
            if (state == 0)
            {
                mouseCursorHiddenEventHandlerRef?.Invoke(null, null);
            }
        }

        private void OnArrowItemExecute(object sender, MouseArrowExecuteEventArgs e)
        {
            // Relays the item's event unchanged, keeping the tapped item as sender, to the handler
            // that ResetInfo stored last.
            mouseArrowExecuteEventHandlerRef?.Invoke(sender, e);
        }

        private void SetMouseArrowPrevious(bool shouldDisablePrevious)
        {
            // The item is null before Initialize and after explicit disposal, and this check stops
            // the call from throwing in those cases.
            if (mouseArrowItemPrev == null)
            {
                return;
            }

            if (shouldDisablePrevious)
            {
                mouseArrowItemPrev.SetArrowImageDisabled(true);
            }
            else
            {
                mouseArrowItemPrev.SetArrowImageDisabled(false);
            }
        }

        private void SetMouseArrowNext(bool shouldDisableNext)
        {
            if (mouseArrowItemNext == null)
            {
                return;
            }

            if (shouldDisableNext)
            {
                mouseArrowItemNext.SetArrowImageDisabled(true);
            }
            else
            {
                mouseArrowItemNext.SetArrowImageDisabled(false);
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

            // Only explicit disposal releases the handlers, the cursor-manager subscription and
            // the items. Implicit disposal goes straight to the base class.
            if (type == DisposeTypes.Explicit)
            {
                DeInitialize();

                CursorMgrUtilExtension.Instance.EnableMouseInfo = false;
                CursorMgrUtilExtension.Instance.PointerStateChange -= OnPointerStateChange;
                // The item events are unsubscribed before the items are destroyed.
                mouseArrowItemPrev.ArrowItemExecute -= OnArrowItemExecute;
                mouseArrowItemNext.ArrowItemExecute -= OnArrowItemExecute;

                DestroyUtility.DestroyView(ref mouseArrowItemPrev);
                DestroyUtility.DestroyView(ref mouseArrowItemNext);
            }

            base.Dispose(type);
        }
    }
}
