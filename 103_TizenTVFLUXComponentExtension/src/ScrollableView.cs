/*
 * Keeps a render-side model of a horizontally scrolling, grouped list and turns it into per-frame
 * positions, sizes, scales and opacities for item, group-title and divider components. Changes
 * arrive as RenderEvent objects through PutRenderEvent and wait in a concurrent queue.
 * ProcessRenderEvent drains that queue and edits the model, with RearrangeItemList recomputing the
 * layout. RenderCallback then sets scroll targets and UpdateItemPos animates everything from the
 * shared scroll position. Requests back to the other side, such as binding or unbinding a
 * component or reporting the page size, go out as MainEvent objects through SendEvent. Looping is
 * done by rotating firstIndex and lastIndex instead of reordering the item list, and LTR and RTL
 * layouts are mirrored throughout.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Diagnostics;
using Tizen.NUI;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component.Extension.Internal;

namespace Tizen.TV.FLUX.Component.Extension
{
    /// <summary>
    /// Registers RenderCallback, LandingFinished and ProcessRenderEvent on a FrameRenderCallbackRT
    /// once ConnectRenderer runs with a window set. Item geometry lives in RENDER.Items, indexed by
    /// linear index, and RENDER.GroupItems, keyed by group index; every method here reads and
    /// writes those two collections. Each ItemRect holds a layout X and width plus sour, curr and
    /// dest copies used for animation.
    /// </summary>
    internal class ScrollableView : ComponentBase
    {
        /// <summary>
        /// Static, so the counter is shared by every instance. SendEvent increments it and stamps
        /// each outgoing MainEvent, giving events from all views one common sequence.
        /// </summary>
        private static int inc = 0;
        /// <summary>
        /// Scratch vector reused by CalculateGroupNamePosition and CalculateDividerPosition for
        /// each component update, so no new vector is allocated per frame.
        /// </summary>
        private readonly Vector3 vCalculatePos = new Vector3();
        /// <summary>
        /// Margin in pixels added beyond both container edges. Items inside this widened range get
        /// bound components, items outside it are unbound, and the looping rotation uses the same
        /// margin.
        /// </summary>
        private const int BufferSize = 700;
        /// <summary>
        /// Duration handed to every SetDuration call for focus scale motions, group title motions
        /// and the shared shift motion.
        /// </summary>
        private const int FocusDuration = 300;
        /// <summary>
        /// Holds the last destValue computed by UpdateItemDestination, which is the shift applied
        /// to items after the focused one. GetFinalDestination adds it to the page width in LTR and
        /// subtracts it in RTL.
        /// </summary>
        private float PushbackDelta = 0;
        /// <summary>
        /// One progress value shared by the X and width interpolation of all items.
        /// UpdateItemDestination and RearrangeItemList restart it, and UpdateItemPos reads its
        /// progress once per pass.
        /// </summary>
        private SRatio shiftMotionRatio;
        /// <summary>
        /// Stays null until set from outside. ConnectRenderer and DisconnectRenderer do nothing
        /// while it is null.
        /// </summary>
        internal Window window;
        internal int windowID = 0;
        /// <summary>
        /// Linear index into RENDER.Items of the focused item. RenderCallback skips its layout work
        /// while the index is negative or past the end of the list.
        /// </summary>
        internal int CurrentFocusIndex { get; set; } = 0;
        internal int TotalItemCount { get; set; } = 0;
        /// <summary>
        /// Pixel padding around the list. Left and Right are swapped when ListUIDirection changes,
        /// and new items start at the start-side padding.
        /// </summary>
        internal Padding ListPadding { get; set; } = new Padding();
        /// <summary>
        /// When true, UpdateItemDestination moves the items after the focused one by the focused
        /// item's scaled growth, and group titles and dividers follow that shift.
        /// </summary>
        internal bool PushbackEnabled { get; set; } = false;
        internal bool MouseArrowEnabled { get; set; } = true;
        /// <summary>
        /// Copied into ItemFocusScale of each item when DoInsert creates it, so changing this later
        /// only affects items inserted afterwards. GetGroupNameScalePosition also uses it to raise
        /// group titles.
        /// </summary>
        internal float FocusedScale { get; set; } = 1.4f;
        /// <summary>
        /// Target scale used by UnbindFocusMotion when called with bSelect set, which
        /// UpdateItemDestination does while preEditMode is true.
        /// </summary>
        internal float EditModeSelectedScale { get; set; } = 1;
        private const float normalOpacity = 1f;
        /// <summary>
        /// Tri-state focus request read by RenderCallback. In the path without pushback or edit
        /// mode, true starts the focus-in motion, false starts focus-out on MotionUpIndex, and null
        /// does neither.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? focusFlag = null;
        internal bool IsAppPaused { get; set; } = false;
        /// <summary>
        /// Set by PutRenderEvent when the queue overflows while the app is paused. While it is set,
        /// every incoming render event is dropped.
        /// </summary>
        internal bool IsResetRequired { get; set; } = false;
        /// <summary>
        /// Duration used for animated scroll moves issued by RenderCallback.
        /// </summary>
        internal int ScrollDuration { get; set; } = 1000;
        /// <summary>
        /// Component moved to followingFocusPos by UpdateItemPos whenever the focus destination
        /// changes.
        /// </summary>
        internal uint FollowComponentID { get; set; } = 0;
        /// <summary>
        /// Linear index of the item shown first, at the start edge. With lastIndex it defines
        /// display order, firstIndex, firstIndex+1, … wrapping to lastIndex. Both are -1 while the
        /// list is empty, and MoveFirstToLast and MoveLastToFirst rotate them.
        /// </summary>
        internal int firstIndex;
        internal int lastIndex;
        private int preFocusIndex = 0;
        /// <summary>
        /// Gate for UpdateItemPos. Every unfinished animation step sets it again, so passes keep
        /// running until all motions settle.
        /// </summary>
        private bool needUpdate = false;
        private FrameRenderCallbackRT renderCore = null;
        private int backgroundViewPos = 0;
        /// <summary>
        /// Owns the item list, the group dictionary and renderUID, which tags every MainEvent sent
        /// from here.
        /// </summary>
        private readonly RenderThreadItems RENDER = new RenderThreadItems();
        /// <summary>
        /// Left edge is fixed at 0. Only the right edge moves, through ContainerPixelWidth.
        /// </summary>
        private readonly int containerLeft = 0;
        private int containerRight = 1920;
        /// <summary>
        /// Gap between neighbouring items. Where two groups meet, divideGapPixel is added on top of
        /// it.
        /// </summary>
        public int listGapPixel = 70;
        public int divideGapPixel = 50;
        public int dividerWidth = 20;
        public int titleGapPixel = 8;
        /// <summary>
        /// The caller's AutoLoop setting. The looping field below is the effective state, which
        /// RearrangeItemList recomputes from page width while this is true.
        /// </summary>
        public bool flagLooping = true;
        /// <summary>
        /// When true, items leaving the buffered window give their components back through
        /// UNBIND_COMPONENT events.
        /// </summary>
        public bool useLocalRecycler = true;
        /// <summary>
        /// Forces RenderCallback into its full recompute branch on the next frame. Only that branch
        /// clears it.
        /// </summary>
        public bool isDirty = false;
        /// <summary>
        /// Requests a new focus layout in RenderCallback. UpdateItemDestination clears it once
        /// destinations are rebuilt.
        /// </summary>
        private bool focusChanged = false;
        /// !!!! CAution: This should not be set in side function.
        private bool fixedFocus = false;
        internal bool looping = false;
        /// <summary>
        /// Posted to EventManager after each SendEvent so the receiving side processes what
        /// PutEventAction queued.
        /// </summary>
        internal Action ProcessEventAction = null;
        /// <summary>
        /// Receives every MainEvent built here, such as bind or unbind requests, landing finished
        /// and page size changes.
        /// </summary>
        internal Action<MainEvent> PutEventAction = null;
        /// <summary>
        /// Queue of RenderEvents from PutRenderEvent to ProcessRenderEvent. PutRenderEvent may
        /// replace it with a fresh queue on overflow.
        /// </summary>
        private ConcurrentQueue<RenderEvent> queueM2R = new ConcurrentQueue<RenderEvent>();
        private readonly Vector3 posVector = new Vector3();
        private readonly Vector3 sizeVector = new Vector3();
        /// <summary>
        /// While true, RenderCallback issues no automatic scroll and group title opacity follows
        /// the live scroll position.
        /// </summary>
        internal bool isScrollingByTouch = false;
        /// <summary>
        /// Invoked by ResetFocus with the linear index of the first item found in view after a page
        /// scroll.
        /// </summary>
        internal Action<int> FocusChangeAction = null;
        /// <summary>
        /// Extra offset added to the focused item and dividers while edit mode is on. It is set
        /// from EDIT_MODE_START and zeroed at EDIT_MODE_END.
        /// </summary>
        private int editModeGap = 0;
        /// <summary>
        /// The edit-mode flags follow a fixed order. DoEditModePrepare sets preEditMode,
        /// DoEditMode(true) sets inEditMode only after that, and DoEditMode(false) clears both and
        /// sets outEditMode. UpdateItemDestination then clears outEditMode after one pass.
        /// </summary>
        private bool outEditMode = false;
        private bool inEditMode = false;
        private bool preEditMode = false;
        private UIDirection uiDirection = UIDirection.LTR;
        /// <summary>
        /// Linear index of the item last given a focus-in motion, or -1 when there is none.
        /// UpdateItemDestination sets it to the focus index, and RearrangeItemList moves it to
        /// follow the item whose motion is "up".
        /// </summary>
        private int MotionUpIndex = -1;
        /// <summary>
        /// Guards against adding or removing the frame update callback twice.
        /// </summary>
        private bool frameUpdateCallbackAdded = false;
        /// <summary>
        /// Span from the first to the last displayed item. GetFinalDestination reads its width to
        /// clamp scrolling, and RearrangeItemList reads it to decide looping and to report
        /// PAGE_SIZE_CHANGED.
        /// </summary>
        private readonly NListItemRect pageRect = new NListItemRect();
        /// <summary>
        /// Edit-mode range. Dividers of groups at or after editModeGroupIndex shift by editModeGap.
        /// Unfocused items outside editModeStartIndex..editModeEndIndex get editModeOpacity, and -1
        /// disables the dimming.
        /// </summary>
        private int editModeGroupIndex = -1;
        private int editModeStartIndex = -1;
        private int editModeEndIndex = -1;
        private float editModeOpacity = 1;
        /// <summary>
        /// Set by DoMorphing and cleared when the morphing item stops being focused. While true,
        /// UpdateItemDestination uses its shifting path.
        /// </summary>
        private bool onGoingMorphing = false;
        /// <summary>
        /// Centre of the focused item's destination, waiting to be pushed to FollowComponentID.
        /// focusPosChanged stays true until UpdatePosition reports success.
        /// </summary>
        private Vector3 followingFocusPos = new Vector3();
        private bool focusPosChanged = false;
        private bool isNeedRest = false;
        /// <summary>
        /// Picks the rotation direction in UpdateItemPos and lets RenderCallback restore the
        /// original order when focus moves backwards while looping.
        /// </summary>
        internal bool isFocusToPrevious = false;

        public ScrollableView(UIDirection direction)
        {
            // The direction has to be stored before Initialize, because ApplyDirection inside it
            // reads uiDirection to choose the baseline.
            uiDirection = direction;
            Initialize();

        }

        /// <summary>
        /// Only explicit disposal tears down the renderer. The frame callback is removed from the
        /// window before renderCore is disposed, and repeated calls return early.
        /// </summary>
        protected override void Dispose(DisposeTypes type)
        {
            if (Disposed)
            {
                return;
            }
            if (type == DisposeTypes.Explicit)
            {
                DisconnectRenderer();
                renderCore.Dispose();
                renderCore = null;
                window = null;
            }
            base.Dispose(type);
        }

        /// <summary>
        /// Only reapplies the direction baseline to the existing render core. It does nothing if
        /// the core is already gone.
        /// </summary>
        internal void ResetRenderCore()
        {
            if (renderCore == null)
            {
                return;
            }
            ApplyDirection();

        }

        /// <summary>
        /// Adds renderCore as a window frame update callback and wires its scroll, landing-finished
        /// and event-processing callbacks to this view. Without a window it does nothing, and a
        /// second call has no effect.
        /// </summary>
        internal void ConnectRenderer()
        {
            if (frameUpdateCallbackAdded == false && window != null)
            {
                FluxExLogger.DebugP("ConnectRenderer");
                window.AddFrameUpdateCallback(renderCore);
                renderCore.ProcessScroll = RenderCallback;
                renderCore.FinishDelegator = LandingFinished;
                renderCore.ProcessRenderer = ProcessRenderEvent;
                frameUpdateCallbackAdded = true;
            }

        }

        /// <summary>
        /// Clears the scroll and landing callbacks and removes renderCore from the window. It only
        /// acts if ConnectRenderer actually added it.
        /// </summary>
        internal void DisconnectRenderer()
        {
            if (frameUpdateCallbackAdded && window != null)
            {
                FluxExLogger.DebugP("DisconnectRenderer");
                renderCore.ProcessScroll = null;
                renderCore.FinishDelegator = null;
                window.RemoveFrameUpdateCallback(renderCore);
                frameUpdateCallbackAdded = false;
            }

        }

        internal int PreviousFocusIndex
        {
            get
            {
                return preFocusIndex;
            }
            set
            {
                preFocusIndex = value;
            }
        }
        internal bool NeedUpdate
        {
            get
            {
                return needUpdate;
            }
            set
            {
                needUpdate = value;
            }
        }
        internal bool FocusChanged
        {
            get
            {
                return focusChanged;
            }
            set
            {
                focusChanged = value;
            }
        }
        /// <summary>
        /// Backs fixedFocus. When true, RenderCallback scrolls so the focused item sits at the
        /// start padding, instead of only scrolling enough to keep it inside the container.
        /// </summary>
        internal bool FixedFocus
        {
            get
            {
                return fixedFocus;
            }

            set
            {
                fixedFocus = value;
            }
        }
        internal bool? FlagFocus
        {
            get
            {
                return focusFlag;
            }
            set
            {
                focusFlag = value;
            }
        }
        /// <summary>
        /// Forwards to renderCore.PauseRender. It reads false and ignores writes once renderCore is
        /// null.
        /// </summary>
        internal bool Pause
        {
            get
            {
                if (renderCore == null)
                {
                    return false;
                }
                return renderCore.PauseRender;
            }
            set
            {
                if (renderCore != null)
                {
                    renderCore.PauseRender = value;
                }
            }

        }

        /// <summary>
        /// Stored in pixels and exposed in DisplayMetrics units. Setting it marks the view for an
        /// update, because group title Y positions subtract titleGapPixel.
        /// </summary>
        internal int TitleGap
        {
            get => DisplayMetrics.Instance.PixelToUnit(titleGapPixel);
            set
            {
                titleGapPixel = DisplayMetrics.Instance.UnitToPixel(value);
                needUpdate = true;
            }
        }

        /// <summary>
        /// Only the right edge moves, since containerLeft is fixed. For example, a value of 1280
        /// gives containerRight 1280. The baseline and dirty flag are refreshed only when the edge
        /// actually changes.
        /// </summary>
        internal int ContainerPixelWidth
        {
            get => containerRight - containerLeft;
            set
            {
                FluxExLogger.DebugP("[%s1] containerLeft [%d1] containerRight [%d2] new width [%d3]", containerLeft, containerRight, value, s1: Name);
                var prevWidth = containerRight;
                containerRight = containerLeft + value;
                if (prevWidth != containerRight)
                {
                    ApplyDirection();
                    isDirty = true;
                }
            }
        }

        /// <summary>
        /// Writes both the stored setting and the effective looping flag. A later RearrangeItemList
        /// can switch looping off again when the page is narrow.
        /// </summary>
        internal bool AutoLoop
        {
            get => flagLooping;
            set
            {
                flagLooping = value;
                looping = value;
            }
        }

        /// <summary>
        /// Scrolls horizontally by diffX and returns true only if the target position changed. The
        /// new target is based on the render core's destination, not the current position, so quick
        /// repeated calls add up. It is clamped at the list ends, then applied either by jumping or
        /// by a 1000-long animation, and when looping the items are rotated and the page rect
        /// refreshed.
        /// </summary>
        internal bool Scroll(int diffX = 0, int diffY = 0, bool jump = true)
        {
            var lastItem = RENDER.Items.LastOrDefault();
            var firstItem = RENDER.Items.FirstOrDefault();
            if (!(diffX != 0 && renderCore != null && lastItem != null && firstItem != null))
            {
                return false;
            }

            float destPos = renderCore.scrollPosition.dest + diffX;


            // When looping there is no hard end. Only movement toward the start is limited, so the
            // first item of group 0 stops at the start padding and the first item of any other
            // group stops at listGapPixel from the edge.
            if (looping)
            {
                if (UIDirection == UIDirection.RTL)
                {
                    if (diffX < 0)
                    {
                        if (firstIndex == 0) // first group
                        {
                            // RTL mirror of the LTR case. The first item's right edge may not go
                            // past containerRight minus right padding when moving left.
                            if (firstItem.ItemRect.Right() + renderCore.scrollPosition.dest + diffX < containerRight - ListPadding.Right)
                            {
                                destPos = renderCore.scrollPosition.dest + containerRight - ListPadding.Right - renderCore.scrollPosition.dest - firstItem.ItemRect.Right();
                            }
                        }
                        else
                        {
                            // This snaps only when the move crosses the gap line, meaning the edge
                            // was on one side before the move and on the other after. Moves that
                            // don't cross go through unchanged.
                            if (firstItem.ItemRect.Right() + renderCore.scrollPosition.dest >= containerRight - listGapPixel
                                && firstItem.ItemRect.Right() + renderCore.scrollPosition.dest + diffX < containerRight - listGapPixel)
                            {
                                destPos = renderCore.scrollPosition.dest + containerRight - listGapPixel - renderCore.scrollPosition.dest - firstItem.ItemRect.Right();
                            }
                            else
                            {
                                destPos = renderCore.scrollPosition.dest + diffX;
                            }
                        }
                    }
                }
                else
                {
                    if (diffX > 0)
                    {
                        if (firstIndex == 0) //first group
                        {
                            // The expression reduces to containerLeft + ListPadding.Left -
                            // firstItem.X. Example: first item X 0, destination -100, diffX 300,
                            // left padding 60. Then 0 - 100 + 300 = 200 > 60, so destPos becomes
                            // 60.
                            if (firstItem.ItemRect.X + renderCore.scrollPosition.dest + diffX > containerLeft + ListPadding.Left)
                            {
                                destPos = renderCore.scrollPosition.dest + containerLeft + ListPadding.Left - renderCore.scrollPosition.dest - firstItem.ItemRect.X;
                            }
                        }
                        else
                        {
                            if (firstItem.ItemRect.X + renderCore.scrollPosition.dest <= containerLeft + listGapPixel
                                && firstItem.ItemRect.X + renderCore.scrollPosition.dest + diffX > containerLeft + listGapPixel)
                            {
                                destPos = renderCore.scrollPosition.dest + containerLeft + listGapPixel - renderCore.scrollPosition.dest - firstItem.ItemRect.X;
                            }
                            else
                            {
                                destPos = renderCore.scrollPosition.dest + diffX;
                            }
                        }

                    }
                }
            }
            else
            {
                // Without looping, RTL positions never go below containerRight. If the end check
                // fails, the target falls back to PositionX, which makes the call a no-op.
                if (UIDirection == UIDirection.RTL)
                {
                    if (destPos < containerRight)
                    {
                        destPos = containerRight;
                    }

                    if (lastItem != null)
                    {
                        if (FixedFocus)
                        {
                            if (lastItem.ItemRect.X + lastItem.ItemRect.Width + destPos > containerRight - ListPadding.Right)
                            {
                                destPos = PositionX;
                            }
                        }
                        else
                        {
                            if (containerLeft + ListPadding.Left <= lastItem.ItemRect.X + destPos)
                            {
                                destPos = PositionX;
                            }
                        }
                    }
                }
                else
                {
                    // In LTR without looping the scroll offset never goes positive, so the first
                    // item cannot move away from the start edge.
                    if (destPos > 0)
                    {
                        destPos = 0;
                    }

                    if (lastItem != null)
                    {
                        // With fixed focus, the last item may scroll up to the start padding but
                        // not past it.
                        if (FixedFocus)
                        {
                            if (lastItem.ItemRect.X + destPos < ListPadding.Left)
                            {
                                destPos = ListPadding.Left - lastItem.ItemRect.dest.X;
                            }
                        }
                        else
                        {
                            if (diffX < 0)
                            {
                                // Keeps the last item's right edge at the end padding. Example:
                                // container 1920, right padding 60, last item X 3000 and width
                                // 400, destination -1600. Then 3000 + 400 - 1600 = 1800 <= 1860,
                                // so destPos becomes 1860 - 3400 = -1540.
                                if (lastItem.ItemRect.X + lastItem.ItemRect.Width + destPos <= containerRight - ListPadding.Right)
                                {
                                    destPos = containerRight - ListPadding.Right - (lastItem.ItemRect.dest.X + lastItem.ItemRect.Width);
                                }
                            }
                        }

                    }
                }
            }

            // Returns without touching the render core when clamping leaves the position
            // unchanged, so callers can tell that nothing moved.
            if (PositionX == destPos)
            {
                return false;
            }

            PositionX = destPos;

            // A jump moves the current scroll position at once. Otherwise the render core animates
            // from its current position to the new one.
            if (jump)
            {
                renderCore.SetCurrent((int)PositionX);
            }
            else
            {
                renderCore.UpdateDestination(renderCore.scrollPosition.curr, (int)PositionX, 1000, CurveType.Normal);
            }

            // Rotates off-screen items to the other end so that content keeps coming in the scroll
            // direction. In LTR, while the first item is wholly left of the container and the last
            // item starts within the right buffer, the first item moves behind the last. Each move
            // repositions the moved item, which changes the loop condition.
            if (looping)
            {
                var first = RENDER.Items.ElementAtOrDefault(firstIndex);
                var last = RENDER.Items.ElementAtOrDefault(lastIndex);
                if (last == null || first == null)
                {
                    return false;
                }
                if (UIDirection == UIDirection.RTL)
                {
                    while (last.ItemRect.X + renderCore.scrollPosition.curr > containerLeft - BufferSize
                        && first.ItemRect.X + renderCore.scrollPosition.curr > containerRight && diffX > 0)
                    {
                        MoveFirstToLast();
                    }

                    while (firstIndex > 0 && first.ItemRect.Right() + renderCore.scrollPosition.curr < containerRight + BufferSize
                        && last.ItemRect.Right() + renderCore.scrollPosition.curr < containerLeft && diffX < 0)
                    {
                        MoveLastToFirst();
                    }
                }
                else
                {
                    while (last.ItemRect.X + renderCore.scrollPosition.curr < containerRight + BufferSize
                        && first.ItemRect.Right() + renderCore.scrollPosition.curr < containerLeft && diffX < 0)
                    {
                        MoveFirstToLast();
                    }

                    while (firstIndex > 0 && first.ItemRect.Right() + renderCore.scrollPosition.curr > containerLeft - BufferSize
                        && last.ItemRect.X + renderCore.scrollPosition.curr > containerRight && diffX > 0)
                    {
                        MoveLastToFirst();
                    }
                }
                // The indices changed during rotation, so both ends are fetched again before the
                // page rect is rebuilt.
                first = RENDER.Items.ElementAtOrDefault(firstIndex);
                last = RENDER.Items.ElementAtOrDefault(lastIndex);
                if (last == null || first == null)
                {
                    return false;
                }
                UpdatePageRect(first, last);
            }
            return true;
        }

        internal void StopScrollMotion()
        {
        }

        /// <summary>
        /// Scrolls one container width with animation and then moves focus onto an item now in
        /// view. In LTR, isRight gives a negative delta because the content moves left to show what
        /// lies to the right.
        /// </summary>
        internal void MovePageScroll(bool isRight)
        {
            if (isRight)
            {
                if (UIDirection == UIDirection.RTL)
                {
                    Scroll(containerRight - containerLeft, 0, false);
                }
                else
                {
                    Scroll(containerLeft - containerRight, 0, false);
                }
                ResetFocus();
            }
            else
            {
                if (UIDirection == UIDirection.RTL)
                {
                    Scroll(containerLeft - containerRight, 0, false);
                }
                else
                {
                    Scroll(containerRight - containerLeft, 0, false);
                }
                ResetFocus();
            }
        }

        /// <summary>
        /// Walks items in display order starting at firstIndex and reports the first one whose left
        /// edge lies right of 0 (LTR), or left of containerRight (RTL). It uses PositionX, the
        /// scroll target, so the choice is made against the final position even during an
        /// animation.
        /// </summary>
        internal void ResetFocus()
        {
            for (int i = 0; i < RENDER.Items.Count; ++i)
            {
                ScrollableItem item = (RENDER.Items.ElementAtOrDefault((firstIndex + i) % RENDER.Items.Count));
                if (item == null)
                {
                    continue;
                }
                if (UIDirection == UIDirection.RTL)
                {
                    if (item.ItemRect.X + PositionX < containerRight)
                    {
                        FocusChangeAction?.Invoke((firstIndex + i) % RENDER.Items.Count);
                        break;
                    }
                }
                else
                {
                    if (item.ItemRect.X + PositionX > 0)
                    {
                        FocusChangeAction?.Invoke((firstIndex + i) % RENDER.Items.Count);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Puts both the render core's current position and PositionX on the start edge for the
        /// direction, the right edge in RTL and the left edge in LTR.
        /// </summary>
        internal void InitScrollPosition()
        {
            if (renderCore == null)
            {
                return;
            }
            if (uiDirection == UIDirection.RTL)
            {
                FluxExLogger.DebugP("[%s1] SetCurrent to containerRight [%d1]", containerRight, s1: Name);
                renderCore.SetCurrent(containerRight);
                PositionX = containerRight;
            }
            else
            {
                FluxExLogger.DebugP("[%s1] SetCurrent to containerLeft [%d1]", containerLeft, s1: Name);
                renderCore.SetCurrent(containerLeft);
                PositionX = containerLeft;
            }
        }

        /// <summary>
        /// Swapping left and right padding on a direction change keeps the start-side and end-side
        /// padding values on the mirrored sides. The baseline is then reapplied for the new
        /// direction.
        /// </summary>
        internal UIDirection ListUIDirection
        {
            get => uiDirection;
            private set
            {
                var changed = (uiDirection != value);
                uiDirection = value;
                if (changed)
                {
                    int tmp = ListPadding.Right;
                    ListPadding.Right = ListPadding.Left;
                    ListPadding.Left = tmp;
                    ApplyDirection();
                }
            }
        }

        /// <summary>
        /// Creates the render core tagged with this component's ID and gives the view the same name
        /// so log lines match. The indices start at -1 to mark an empty list.
        /// </summary>
        private void Initialize()
        {


            renderCore = new FrameRenderCallbackRT
            {
                ContainerID = ID,
                Name = "NList-sView-" + ID
            };

            Name = renderCore.Name;

            firstIndex = lastIndex = -1;
            ApplyDirection();
        }

        /// <summary>
        /// The baseline is the scroll position GetFinalDestination uses when all content fits: the
        /// right edge in RTL and the left edge in LTR.
        /// </summary>
        private void ApplyDirection()
        {
            FluxExLogger.DebugP("[%s1] ApplyDirection is called UIDirection [%s2]", s1: Name, s2: FluxExLogger.EnumToString(uiDirection));
            if (uiDirection == UIDirection.RTL)
            {
                FluxExLogger.DebugP("[%s1] SetBaseline to containerRight [%d1]", containerRight, s1: Name);
                renderCore.PositionBaseline = containerRight;
            }
            else
            {
                FluxExLogger.DebugP("[%s1] SetBaseline to containerLeft [%d1]", containerLeft, s1: Name);
                renderCore.PositionBaseline = containerLeft;
            }
        }

        /// <summary>
        /// Posts the change of the window's rendering behaviour to EventManager at low priority,
        /// rather than changing the window directly from this call.
        /// </summary>
        private void StopRendering()
        {
            EventManager.Send<EventManager.Object>(o =>
            {
                window.RenderingBehavior = RenderingBehaviorType.IfRequired;
                FluxExLogger.DebugP("RenderingBehaviorType.IfRequired");
            }, null, EventManager.Priority.Low);
        }

        /// <summary>
        /// Handed the current scroll position by the render core. When isDirty or focusChanged is
        /// set, it rebuilds focus destinations and picks a new scroll target. Otherwise it only
        /// advances the running animations through UpdateItemPos.
        /// </summary>
        private void RenderCallback(int currentPos)
        {
            int focusIndex = CurrentFocusIndex;


            if (isDirty || focusChanged)
            {
                // A negative index clears isDirty but leaves focusChanged set, so the work is
                // retried once a valid focus exists.
                if (focusIndex < 0 || PreviousFocusIndex < 0)
                {
                    isDirty = false;
                    return;
                }

                // An index past the end returns with both flags still set, so the next frame tries
                // again after the insert arrives.
                if (focusIndex >= RENDER.Items.Count)
                {
                    return;
                }

                // This is the last element of the list, not the focused one. When focus moves
                // backwards while looping and that element has scrolled past the start edge, every
                // rotation is undone until firstIndex is 0, restoring linear order before the
                // focus layout.
                var lastFocusedItem = RENDER.Items.ElementAtOrDefault(RENDER.Items.Count - 1);
                if (lastFocusedItem != null)
                    if (isFocusToPrevious && looping)
                    {
                        if ((UIDirection == UIDirection.LTR && lastFocusedItem.ItemRect.Right() + renderCore.scrollPosition.curr <= containerLeft)
                        || (UIDirection == UIDirection.RTL && lastFocusedItem.ItemRect.X + renderCore.scrollPosition.curr > containerRight))
                        {
                            while (firstIndex > 0)
                            {
                                MoveFirstToLast();
                            }

                            var first = RENDER.Items.ElementAtOrDefault(firstIndex);
                            var last = RENDER.Items.ElementAtOrDefault(lastIndex);
                            if (last == null || first == null)
                            {
                                return;
                            }
                            UpdatePageRect(first, last);
                            isNeedRest = true;
                        }
                    }
                if (isNeedRest)
                {
                    isNeedRest = false;
                }

                // Destinations must be rebuilt before positions are advanced, so UpdateItemPos
                // interpolates toward the new targets in this same frame.
                UpdateItemDestination(focusIndex, FlagFocus);
                UpdateItemPos(focusIndex);

                var focusedItem = RENDER.Items.ElementAtOrDefault(focusIndex);
                if (focusedItem == null)
                {
                    FluxExLogger.ErrorP("[%s1] focusIndex[%d1] is not in RENER.Items count[%d2]", focusIndex, RENDER.Items.Count, s1: Name);
                    return;
                }

                int offset = 0;

                // During touch scrolling the finger owns the scroll position, so no scroll target
                // is issued here.
                if (isScrollingByTouch)
                {
                    UpdateItemPos(focusIndex);
                }
                else
                {
                    // Fixed focus aligns the focused item with the start padding. With pushback
                    // and focus on, the scaled left edge is used. Example LTR: focused dest.X 900
                    // and left padding 60 give an offset of -840.
                    if (fixedFocus)
                    {
                        if (FlagFocus == true && PushbackEnabled)
                        {
                            if (uiDirection == UIDirection.RTL)
                            {
                                offset = containerRight - focusedItem.ItemRect.ScaledRight() - ListPadding.Right;
                            }
                            else
                            {
                                offset = -(focusedItem.ItemRect.ScaledX - ListPadding.Left);
                            }
                        }
                        else
                        {
                            if (uiDirection == UIDirection.RTL)
                            {
                                offset = containerRight - focusedItem.ItemRect.Right() - ListPadding.Right;
                            }
                            else
                            {
                                offset = (int)-(focusedItem.ItemRect.dest.X - ListPadding.Left);
                            }
                        }
                        FluxExLogger.DebugP("[%s1] XPos [%d1]=>[%d2] Fixed Focus", currentPos, offset, s1: Name);
                        renderCore.UpdateDestination(currentPos, offset, ScrollDuration, CurveType.Normal);
                        backgroundViewPos = offset;
                    }
                    else
                    {
                        bool flagDiffApplied = false;

                        // This is the focused item's right edge on screen. Example: dest.X 1700,
                        // width 300 and currentPos 0 give 2000, which exceeds 1920 - 60, so the
                        // target becomes 1860 - 1700 - 300 = -140.
                        offset = (int)(containerLeft + focusedItem.ItemRect.dest.X + focusedItem.ItemRect.Width + currentPos);
                        FluxExLogger.DebugP("[%s1] dst[%d1] P.Left[%d2] DestX[%f1],Width[%f2] curPos[%d5]", offset, ListPadding.Left, d5: currentPos, s1: Name, f1: focusedItem.ItemRect.dest.X, f2: focusedItem.ItemRect.Width);
                        if (offset > containerRight - ListPadding.Right)
                        {
                            offset = (int)(containerRight - ListPadding.Right - focusedItem.ItemRect.dest.X - focusedItem.ItemRect.Width);
                            FluxExLogger.DebugP("[%s1] XPos [%d1]=>[%d2] Moved Focus to LEFT", currentPos, offset, s1: Name);
                            renderCore.UpdateDestination(currentPos, offset, ScrollDuration, CurveType.Normal);
                            backgroundViewPos = offset;
                            flagDiffApplied = true;
                        }
                        else
                        {
                            // Left-edge case. Example: dest.X 100 and currentPos -200 give -100,
                            // which is at or below the left padding 60, so the target becomes 60 -
                            // 100 = -40.
                            offset = (int)(focusedItem.ItemRect.dest.X + currentPos);
                            if (offset <= containerLeft + ListPadding.Left)
                            {
                                offset = (int)(containerLeft + ListPadding.Left - focusedItem.ItemRect.dest.X);
                                FluxExLogger.DebugP("[%s1] XPos [%d1]=>[%d2] Moved Focus to RIGHT", currentPos, offset, s1: Name);

                                // A jump much longer than the container, such as after a wrap, is
                                // applied at once instead of animated.
                                if (System.Math.Abs(offset - currentPos) > containerRight + 500)
                                {
                                    renderCore.SetCurrent(offset);
                                }
                                else
                                {
                                    renderCore.UpdateDestination(currentPos, offset, ScrollDuration, CurveType.Normal);
                                }
                                backgroundViewPos = offset;
                                flagDiffApplied = true;
                            }
                        }

                        // The end clamp is checked against the new target if one was set,
                        // otherwise against the current position. A clamped result jumps there
                        // immediately.
                        int checkOffset = currentPos;
                        if (flagDiffApplied == true)
                            checkOffset = offset;

                        int finalOffset = GetFinalDestination(checkOffset);
                        if (finalOffset != checkOffset)
                        {
                            renderCore.SetCurrent(finalOffset);
                        }


                    }
                }
                // Only this branch clears isDirty. focusChanged was already cleared inside
                // UpdateItemDestination.
                isDirty = false;
            }
            else
            {
                UpdateItemPos(focusIndex);
            }
        }

        /// <summary>
        /// Clamps a scroll position so content neither leaves a gap at the start nor scrolls past
        /// its end. The content width is the page width adjusted by PushbackDelta plus both
        /// paddings. When that fits the container, the baseline is returned and there is no
        /// scrolling at all.
        /// </summary>
        private int GetFinalDestination(int candidateDest)
        {
            int finalDest = candidateDest;

            int displayWidth = containerRight - containerLeft;

            int pushBackWidth = (int)(pageRect.Width + (uiDirection == UIDirection.LTR ? PushbackDelta : -PushbackDelta) + ListPadding.Left + ListPadding.Right);
            if (pushBackWidth < displayWidth)
            {
                finalDest = renderCore.PositionBaseline;
            }
            else
            {
                var firstItem = RENDER.Items.ElementAtOrDefault(firstIndex);
                if (firstItem != null)
                {
                    if (uiDirection == UIDirection.RTL)
                    {
                        if (candidateDest + firstItem.ItemRect.Right() + ListPadding.Right < containerRight)
                        {
                            finalDest = containerRight - firstItem.ItemRect.Right() - ListPadding.Right;
                        }
                        else if (candidateDest + firstItem.ItemRect.Right() + ListPadding.Right > containerLeft + pushBackWidth)
                        {
                            finalDest = containerLeft + pushBackWidth - firstItem.ItemRect.Right() - ListPadding.Right;
                        }
                    }
                    else
                    {
                        // Example LTR: display 1920, content width 3000, first item X 60, left
                        // padding 60. A candidate of 100 gives 100 > 0, so the result is 0. A
                        // candidate of -1500 is below 1920 - 3000 = -1080, so the result is -1080.
                        if (candidateDest + firstItem.ItemRect.X - ListPadding.Left > containerLeft)
                        {
                            finalDest = containerLeft - (int)firstItem.ItemRect.X + ListPadding.Left;
                        }
                        else if (candidateDest + firstItem.ItemRect.X - ListPadding.Left < containerRight - pushBackWidth)
                        {
                            finalDest = containerRight - pushBackWidth - (int)firstItem.ItemRect.X + ListPadding.Left;
                        }
                    }
                }
            }

            int paddinglr = ListPadding.Left + ListPadding.Right;

            FluxExLogger.DebugP("[%s1] FINAL[%d5] dest[%d1] page.w[%f1] list.w[%d3] paddings[%d4] pushback[%f2]",
                    candidateDest, d3: containerRight - containerLeft, d4: paddinglr, d5: finalDest, s1: Name, f1: pageRect.Width, f2: PushbackDelta);

            return finalDest;
        }

        /// <summary>
        /// Out of Window.
        /// </summary>
        private bool OutWindow(float x, float width)
        {
            // Takes x in list coordinates and adds the current scroll. Returns true only when the
            // span lies wholly beyond BufferSize past either container edge.
            return (x + renderCore.scrollPosition.curr > containerRight + BufferSize)
                            || ((containerLeft - BufferSize) > (x + width + renderCore.scrollPosition.curr));
        }
        private bool CompletelyVisible(float x, float width)
        {
            // True when the span, shifted by the current scroll, fits between both container edges
            // with no buffer added.
            return (containerLeft <= x + renderCore.scrollPosition.curr)
                && (x + width + renderCore.scrollPosition.curr <= containerRight);
        }

        /// <summary>
        /// Moves curr.X from sour.X toward dest.X by the shared shift progress. At progress 1 the
        /// source snaps to the destination. Any unfinished step sets needUpdate so the next frame
        /// continues, and an item already at its destination is skipped.
        /// </summary>
        private void CalculateX(ScrollableItem item, float progress)
        {
            if (item.ItemRect.curr.X == item.ItemRect.dest.X)
                return;
            float X = item.ItemRect.sour.X;

            if (progress <= 0f)
            {
                X = item.ItemRect.sour.X;
                needUpdate = true;
            }
            else if (progress >= 1f)
            {
                X = item.ItemRect.dest.X;
                item.ItemRect.sour.X = X;
            }
            else
            {
                X = CurveFunction.CalculateCurrentFloatFixed(item.ItemRect.sour.X, item.ItemRect.dest.X, progress, shiftMotionRatio.curveType);
                needUpdate = true;
            }
            item.ItemRect.curr.X = X;
        }

        /// <summary>
        /// Same interpolation as CalculateX, applied to width. This is how morphing and size
        /// changes animate.
        /// </summary>
        private void CalculateWidth(ScrollableItem item, float progress)
        {
            if (item.ItemRect.curr.Width == item.ItemRect.dest.Width)
                return;
            float width = item.ItemRect.sour.Width;

            if (progress <= 0f)
            {
                width = item.ItemRect.sour.Width;
                needUpdate = true;
            }
            else if (progress >= 1f)
            {
                width = item.ItemRect.sour.Width = item.ItemRect.dest.Width;
            }
            else
            {
                width = CurveFunction.CalculateCurrentFloatFixed(item.ItemRect.sour.Width, item.ItemRect.dest.Width, progress, shiftMotionRatio.curveType);
                needUpdate = true;
            }
            item.ItemRect.curr.Width = width;
        }

        /// <summary>
        /// Scale animates on each item's own FocusMotion and its curve, not on the shared shift
        /// motion, so focus in and focus out run independently per item.
        /// </summary>
        private void CalculateScale(ScrollableItem item)
        {
            if (item.ItemRect.curr.Scale == (item.ItemRect.dest.Scale - 0.000001f))
            {
                item.ItemRect.curr.Scale = item.ItemRect.dest.Scale;
                item.FocusMotion.SetDuration(0, CurveType.Normal);
                return;
            }
            float progress = CurveFunction.CurrentProgress(ref item.FocusMotion);
            float scale = item.ItemRect.sour.Scale;

            if (progress <= 0f)
            {
                scale = item.ItemRect.sour.Scale;
                needUpdate = true;
            }
            else if (progress >= 1f)
            {
                scale = item.ItemRect.dest.Scale;
            }
            else
            {
                scale = CurveFunction.CalculateCurrentFloatFixed(item.ItemRect.sour.Scale, item.ItemRect.dest.Scale, progress, item.FocusMotion.curveType);
                needUpdate = true;
            }
            item.ItemRect.curr.Scale = scale;
        }

        /// <summary>
        /// Runs only for the first item of a group (ItemIndex 0), so each group title is placed
        /// once per pass. It computes the title's vertical lift and horizontal offset from its
        /// group's GroupNameMotion, the X position and the opacity, then pushes them to the title
        /// component.
        /// </summary>
        private void CalculateGroupNamePosition(ScrollableItem item)
        {
            if (item.ItemIndex != 0)
                return;
            ScrollableItem groupName;
            if (!RENDER.GroupItems.TryGetValue(item.GroupIndex, out groupName)) return;
            float progress = CurveFunction.CurrentProgress(ref groupName.GroupNameMotion);

            float destY;
            float destValueY = 0;
            var focusedGN = RENDER.Items.ElementAtOrDefault(CurrentFocusIndex);
            // When an item has focus its size drives the offsets. Otherwise the group's first item
            // is used.
            GetGroupNameScalePosition(focusedGN == null ? item : focusedGN, groupName.groupTitleHeight, out float sourY, out float destY1, out float sourValueY, out float destValueY1);
            var prevFocused = RENDER.Items.ElementAtOrDefault(PreviousFocusIndex);



            // For an "up" motion, Y goes from the rest position to the raised one. For "down" or
            // no motion the pair is swapped so the title falls back, and the horizontal offset
            // runs from its scaled value to 0.
            if (groupName.GroupNameMotion.motionName == null || groupName.GroupNameMotion.motionName == "down")
            {
                float swap = sourY;
                sourY = destY1;
                destY1 = swap;

                sourValueY = destValueY1;
                destValueY1 = 0;
            }

            // Despite the names, destY receives the horizontal scale offset, later subtracted from
            // X, and destValueY receives the vertical position sent as Y.
            if (progress <= 0f)
            {
                destY = sourValueY;
                destValueY = sourY;
                needUpdate = true;
            }
            else if (progress >= 1f)
            {
                destY = destValueY1;
                destValueY = destY1;
            }
            else
            {
                destY = CurveFunction.CalculateCurrentFloatFixed(sourValueY, destValueY1, progress, CurveType.Normal);
                destValueY = CurveFunction.CalculateCurrentFloatFixed(sourY, destY1, progress, CurveType.Normal);
                needUpdate = true;
            }

            // The title is pinned near the start padding either when fixed focus is on and the
            // focus is in this group, or when there is only one group.
            bool isFixedPositionX;

            if (FixedFocus && focusedGN?.GroupIndex == item.GroupIndex)
            {
                isFixedPositionX = true;
            }
            else
            {
                if (RENDER.GroupItems.Count == 1)
                {
                    isFixedPositionX = true;
                }
                else
                {
                    isFixedPositionX = false;
                }

            }

            var destValueX = GetGroupNamePositionX(groupName, isFixedPositionX);
            float destX = destValueX;
            float GOAlpha = 1;
            if (FixedFocus)
            {
                GOAlpha = GetGroupTitleOpacitiyForPosition(groupName, focusedGN);

            }

            // Under pushback the title follows the shift of its group's first item, itmXDiff,
            // whenever focus is in another group. It is clamped so it never falls behind its
            // unshifted position. The shift is stored in the group's curr.X, where
            // CalculateDividerPosition reads it for the previous group's divider.
            if (PushbackEnabled && !isFixedPositionX)
            {
                float itmXDiff = item.ItemRect.curr.X - item.ItemRect.X;
                if (focusedGN != null && focusedGN.GroupIndex != item.GroupIndex)
                {
                    destX += itmXDiff;
                    if (focusedGN.ItemIndex == 0)
                    {
                        destX -= destY;
                    }
                }

                if (UIDirection == UIDirection.LTR ? destX < destValueX : destX > destValueX)
                    destX = destValueX;

                groupName.ItemRect.curr.X = itmXDiff;
            }
            vCalculatePos.X = destX;
            vCalculatePos.Y = destValueY;
            vCalculatePos.Z = 0;
            renderCore?.UpdateComponentProperty(groupName.GroupNameComponentID, vCalculatePos, null, 1, GOAlpha);
        }

        /// <summary>
        /// Returns 1 except with fixed focus and more than one group. In that case, titles of
        /// groups before the focused one fade out, and titles of the focused group or the following
        /// group fade in depending on motion direction. During touch scrolling, opacity follows how
        /// far the next group has moved under the title.
        /// </summary>
        private float GetGroupTitleOpacitiyForPosition(ScrollableItem groupName, ScrollableItem focusedItem)
        {
            if (!FixedFocus || RENDER.GroupItems.Count == 1)
            {
                return 1f;
            }
            float opacity = 1;

            if (isScrollingByTouch)
            {
                if (UIDirection == UIDirection.LTR)
                {
                    float lastPosition = groupName.ItemRect.X + groupName.ItemRect.Width + renderCore.scrollPosition.curr;
                    if (lastPosition < containerLeft)
                    {
                        opacity = 0;
                    }
                    else
                    {
                        // The ratio measures the next group's left edge against the span from the
                        // left padding to the title's right end. Example: padding 60 and title
                        // width 200. A next group at 260 gives opacity 1, and one at 60 gives (60
                        // - 260) / -200 = 1, so opacity 0.
                        var nextGN = RENDER.GroupItems.TryGetValue(groupName.GroupIndex + 1, out ScrollableItem nxtGN);
                        if (nextGN)
                        {
                            float rightItemPos = nxtGN.ItemRect.X + renderCore.scrollPosition.curr;
                            float destPos = ListPadding.Left + groupName.groupTitleWidth;
                            float srcPos = ListPadding.Left;
                            float srcDestDiff = srcPos - destPos;
                            float nextItemPosition = rightItemPos - destPos;
                            float ratio = nextItemPosition / srcDestDiff;
                            opacity = 1 - ratio;
                        }

                    }

                }
                else
                {
                    float firstPosition = groupName.ItemRect.X + renderCore.scrollPosition.curr;
                    if (firstPosition > containerRight)
                    {
                        opacity = 0;
                    }
                    else
                    {
                        // RTL mirror of the case above. The next group's right edge is measured
                        // against the span from containerRight back by the title width.
                        var prevGN = RENDER.GroupItems.TryGetValue(groupName.GroupIndex + 1, out ScrollableItem nxtGN);
                        if (prevGN)
                        {
                            float rightItemPos = nxtGN.ItemRect.X + nxtGN.ItemRect.Width + renderCore.scrollPosition.curr;
                            float destPos = containerRight - groupName.groupTitleWidth;
                            float srcPos = containerRight;
                            float srcDestDiff = srcPos - destPos;
                            float nextItemPosition = rightItemPos - destPos;
                            float ratio = nextItemPosition / srcDestDiff;
                            opacity = 1 - ratio;
                        }
                    }
                }
            }
            else
            {
                if (focusedItem != null)
                {
                    if (groupName.GroupIndex < focusedItem.GroupIndex)
                    {
                        // A title leaving with a "down" motion fades three times faster than the
                        // motion itself. Example: progress 0.2 gives opacity 0.4, and from
                        // progress 1/3 onward it stays at 0.
                        if (!groupName.GroupNameMotion.FlagDone() && groupName.GroupNameMotion.motionName == "down")
                        {
                            var progress = CurveFunction.CurrentProgress(ref groupName.GroupNameMotion);

                            opacity = 1 - (progress * 3);
                            if (opacity < 0)
                                opacity = 0;
                        }
                        else
                        {
                            opacity = 0;
                        }
                    }
                    else if (groupName.GroupIndex == focusedItem.GroupIndex)
                    {
                        // Focus moving backwards into this group fades the title in with its "up"
                        // motion.
                        if (CurrentFocusIndex < PreviousFocusIndex)
                        {
                            if (groupName.GroupNameMotion.motionName != "down")
                            {
                                opacity = CurveFunction.CurrentProgress(ref groupName.GroupNameMotion);
                            }
                        }
                    }
                    else if (groupName.GroupIndex == focusedItem.GroupIndex + 1)
                    {
                        if (groupName.GroupNameMotion.motionName == "down")
                        {
                            opacity = 1;
                        }

                    }
                }
            }
            return opacity;

        }

        /// <summary>
        /// Returns the title's screen X. In LTR it is the group's left edge plus the current
        /// scroll. When pinned, or with fixed focus, it never goes before the left padding. When
        /// looping with fixed focus and focus in this group it sits at the padding. RTL mirrors
        /// this against the right edge minus the title width.
        /// </summary>
        private float GetGroupNamePositionX(ScrollableItem groupName, bool isFixedPositionX)
        {
            float destX;

            if (UIDirection == UIDirection.RTL)
            {
                float rightPosition = groupName.ItemRect.X + groupName.ItemRect.Width - groupName.groupTitleWidth + renderCore.scrollPosition.curr;
                int maxRighttPosition = containerRight - ListPadding.Left - groupName.groupTitleWidth;
                if (looping && FixedFocus && RENDER.Items.ElementAtOrDefault(CurrentFocusIndex)?.GroupIndex == groupName.GroupIndex)
                {
                    destX = maxRighttPosition;
                }
                else
                {
                    if (isFixedPositionX)
                    {
                        destX = rightPosition > maxRighttPosition ? maxRighttPosition : rightPosition;
                    }
                    else
                    {
                        destX = FixedFocus && maxRighttPosition < rightPosition ? maxRighttPosition : rightPosition;
                    }
                }
            }
            else
            {
                if (looping && FixedFocus && RENDER.Items.ElementAtOrDefault(CurrentFocusIndex)?.GroupIndex == groupName.GroupIndex)
                {
                    destX = ListPadding.Left;
                }
                else
                {
                    float leftPosition = groupName.ItemRect.X + renderCore.scrollPosition.curr;
                    if (isFixedPositionX)
                    {
                        destX = leftPosition < ListPadding.Left ? ListPadding.Left : leftPosition;
                    }
                    else
                    {
                        destX = FixedFocus && leftPosition < ListPadding.Left ? ListPadding.Left : leftPosition;
                    }
                }
            }

            return destX;
        }

        /// <summary>
        /// Gives the rest Y and the raised Y of a title above the items, and the horizontal offset
        /// that matches the scaled item. Example: top 200, title height 40, gap 8 give a rest Y of
        /// 152. An item height of 300 at scale 1.4 lifts it by 60 to 92. An item width 400 at dest
        /// scale 1.4 gives an X offset of -80.
        /// </summary>
        private void GetGroupNameScalePosition(ScrollableItem item, int groupTitleHeight, out float sourY, out float destY, out float sourX, out float destX)
        {
            ScrollableItem tmpItem = null;
            if (inEditMode)
            {
                tmpItem = RENDER.Items.ElementAtOrDefault(CurrentFocusIndex);
            }
            if (tmpItem == null)
                tmpItem = item;

            sourY = ListPadding.Top - groupTitleHeight - titleGapPixel;
            destY = ListPadding.Top - groupTitleHeight - titleGapPixel - (tmpItem.ItemRect.Height * (FocusedScale - 1f) / 2);

            sourX = 0;
            destX = -tmpItem.ItemRect.Width * (tmpItem.ItemRect.dest.Scale - 1) / 2;
        }


        /// <summary>
        /// Places a group's divider in the middle of the gap after the group. Example LTR: group
        /// right edge 1000, gap 70, divider 20, divide gap 50. Then 1000 + 35 - 10 + 25 = 1050,
        /// which centres the divider in the 120-pixel gap. A group that holds both the first and
        /// the last displayed item, when it wraps around, instead places the divider relative to
        /// the next group found in display order.
        /// </summary>
        private void CalculateDividerPosition(int groupIndex, ScrollableItem groupItem)
        {
            float posX = 0;
            ScrollableItem tmpRENDERItemsLastIndex = RENDER.Items.ElementAtOrDefault(lastIndex);
            ScrollableItem tmpRENDERItemsFirstIndex = RENDER.Items.ElementAtOrDefault(firstIndex);

            if (tmpRENDERItemsFirstIndex == null || tmpRENDERItemsLastIndex == null)
                return;
            if (uiDirection == UIDirection.RTL)
            {
                if ((tmpRENDERItemsLastIndex.GroupIndex == tmpRENDERItemsFirstIndex.GroupIndex)
                    && (tmpRENDERItemsLastIndex.GroupIndex == groupIndex)
                    && RENDER.GroupItems.Count > 1)
                {
                    for (int i = 1; i < RENDER.Items.Count; i++)
                    {
                        ScrollableItem item = RENDER.Items.ElementAtOrDefault((firstIndex + i) % RENDER.Items.Count);
                        if (item != null)
                            if (item.GroupIndex != tmpRENDERItemsFirstIndex.GroupIndex)
                            {
                                posX = tmpRENDERItemsFirstIndex.ItemRect.X - listGapPixel / 2 - dividerWidth / 2 - divideGapPixel / 2;
                                break;
                            }
                    }
                }
                else
                    posX = (groupItem.ItemRect.X) - (listGapPixel / 2 + dividerWidth / 2 + divideGapPixel / 2);

                // While in edit mode, dividers of the edited group and all later groups move by
                // editModeGap, matching the gap opened around the focused item.
                if (inEditMode && groupIndex >= editModeGroupIndex)
                {
                    posX = posX - editModeGap;
                }
            }
            else
            {
                if ((tmpRENDERItemsLastIndex.GroupIndex == tmpRENDERItemsFirstIndex.GroupIndex)
                    && (tmpRENDERItemsLastIndex.GroupIndex == groupIndex)
                    && RENDER.GroupItems.Count > 1)
                {
                    for (int i = 1; i < RENDER.Items.Count; i++)
                    {
                        ScrollableItem item = RENDER.Items.ElementAtOrDefault((firstIndex + i) % RENDER.Items.Count);
                        if (item != null)
                            if (item.GroupIndex != tmpRENDERItemsFirstIndex.GroupIndex)
                            {
                                posX = item.ItemRect.X - listGapPixel / 2 - dividerWidth / 2 - divideGapPixel / 2;
                                break;
                            }
                    }
                }
                else
                    posX = (groupItem.ItemRect.X + groupItem.ItemRect.Width) + listGapPixel / 2 - dividerWidth / 2 + divideGapPixel / 2;

                if (inEditMode && groupIndex >= editModeGroupIndex)
                {
                    posX = posX + editModeGap;
                }
            }
            // Under pushback the divider also moves by the next group's title shift, which
            // CalculateGroupNamePosition stores in curr.X, but only while focus is in this group
            // or an earlier one.
            if (PushbackEnabled)
            {
                ScrollableItem focusItem = RENDER.Items.ElementAtOrDefault(CurrentFocusIndex);
                bool hasRightGroup = RENDER.GroupItems.TryGetValue(groupIndex + 1, out ScrollableItem rightGroupItem);
                if (hasRightGroup && rightGroupItem != null && focusItem?.GroupIndex <= groupIndex)
                {
                    float offset = rightGroupItem.ItemRect.curr.X;
                    posX += offset;
                }
            }

            vCalculatePos.X = posX;
            vCalculatePos.Y = groupItem.ItemRect.Y;
            vCalculatePos.Z = 0;
            renderCore?.UpdateComponentProperty(groupItem.groupDividerID, vCalculatePos, null, 1, 1);
        }


        /// <summary>
        /// Rebuilds destinations when focus moved or focusChanged is set. With pushback, edit mode
        /// or morphing, items are walked in display order. Items before the focused one keep their
        /// layout X. The focused item moves by half the growth so it grows around its centre, and
        /// later items move by the full growth. Otherwise only the focus scale motions change.
        /// </summary>
        private void UpdateItemDestination(int focusIndex, bool? flagFocus)
        {
            if (!(MotionUpIndex != focusIndex || focusChanged) || focusIndex >= RENDER.Items.Count)
            {
                FluxExLogger.DebugP("RETURN FocusIndex : [%d1] FocusChanged [%s1] ItemCount [%d2]", focusIndex, RENDER.Items.Count, s1: focusChanged == true ? "TRUE" : "FALSE");
                return;
            }

            if (PushbackEnabled == true || inEditMode || outEditMode || onGoingMorphing == true)
            {
                float destOfset = 0f;
                float destValue = 0f;
                for (int i = 0; i < RENDER.Items.Count; i++)
                {
                    ScrollableItem item = RENDER.Items.ElementAtOrDefault((firstIndex + i) % RENDER.Items.Count);
                    if (item == null)
                        continue;
                    var itemRect = item.ItemRect;
                    // The shift restarts from where each item is now, so a focus change in the
                    // middle of an animation does not jump.
                    item.ItemRect.sour.X = item.ItemRect.curr.X;
                    item.ItemRect.sour.Width = item.ItemRect.curr.Width;
                    if ((flagFocus == true || preEditMode == true) && ((firstIndex + i) % RENDER.Items.Count) == focusIndex)
                    {
                        FluxExLogger.DebugP("RETURN FocusIndex [%d1] UID [%d2] inEditMode[%s1] editModeExit[%s2]", focusIndex, item.UID, s1: inEditMode == true ? "TRUE" : "FALSE", s2: outEditMode == true ? "TRUE" : "FALSE");
                        float editModeDiff = 0f;
                        if (inEditMode || outEditMode)
                        {
                            destOfset = destOfset + editModeGap;
                        }
                        float oMWidthDiff = 0f;
                        if (item.ongoingMorphing)
                            oMWidthDiff = (itemRect.dest.Width - itemRect.Width);

                        if (PushbackEnabled)
                        {
                            float scaledDiff = 0f;
                            if (item.ongoingMorphing)
                            {
                                // Example pushback LTR: width 400 at scale 1.4 gives a scaledDiff
                                // of 160. The focused item moves by 80, and every item after it
                                // moves by 160.
                                scaledDiff = itemRect.ScaledDestWidth - itemRect.dest.Width;
                            }
                            else
                            {
                                scaledDiff = itemRect.ScaledWidth - itemRect.Width;
                            }
                            destOfset += scaledDiff;
                            if (uiDirection == UIDirection.RTL)
                            {
                                destValue = -(destOfset + oMWidthDiff);
                                editModeDiff = -((destOfset / 2) + oMWidthDiff);
                            }
                            else
                            {
                                editModeDiff = destOfset / 2;
                                destValue = destOfset + oMWidthDiff;
                            }
                        }
                        else
                        {
                            if (item.ongoingMorphing)
                            {
                                destOfset += oMWidthDiff;
                                if (uiDirection == UIDirection.RTL)
                                {
                                    destValue = -destOfset;
                                    editModeDiff = destValue;
                                }
                                else
                                    destValue = destOfset;
                            }
                            else
                            {
                                destValue = destOfset;
                                editModeDiff = destOfset / 2;
                            }
                        }
                        item.ItemRect.dest.X = item.ItemRect.X + editModeDiff;
                        item.ItemRect.DestCenter(ref followingFocusPos);
                        focusPosChanged = true;
                        FluxExLogger.DebugP("[%s1]-item[%d1] CHANGE followingView PosX [%d2] ", item.LinearIndex, (int)followingFocusPos.X, s1: Name);
                        BindFocusMotion(item, focusIndex);
                    }
                    else
                    {
                        // Non-focused items take the running shift. Morphing only lasts while its
                        // item has focus: once the walk reaches it unfocused, its width target
                        // returns to the layout width and the morphing flags clear.
                        item.ItemRect.dest.X = item.ItemRect.X + destValue;
                        if (item.ongoingMorphing)
                        {
                            item.ItemRect.dest.Width = itemRect.Width;
                            item.ongoingMorphing = false;
                            onGoingMorphing = false;
                        }
                    }
                }
                PushbackDelta = destValue;

                // In the shifting path, a focus-off request unbinds the item that last got
                // focus-in, with the edit-mode selection scale while preEditMode is on.
                if (flagFocus == false && MotionUpIndex >= 0)
                {
                    ScrollableItem item = RENDER.Items.ElementAtOrDefault(MotionUpIndex);
                    if (item != null)
                        UnbindFocusMotion(item, preEditMode);
                    else
                    {
                        FluxExLogger.ErrorP("[%s1] MotionUpIndex[%d1] is not in RENER.Items count[%d2]", MotionUpIndex, RENDER.Items.Count, s1: Name);
                    }
                }
                outEditMode = false;

                // Restarting the shared shift motion makes every item animate toward the
                // destinations just set.
                shiftMotionRatio.SetDuration(FocusDuration, CurveType.Basic);
            }
            else
            {
                if (flagFocus == true)
                {
                    ScrollableItem item = RENDER.Items.ElementAtOrDefault(focusIndex);
                    if (item != null)
                    {
                        item.ItemRect.DestCenter(ref followingFocusPos);
                        focusPosChanged = true;
                        FluxExLogger.DebugP("[%s1]-item[%d1] CHANGE followingView PosX [%d2] ", item.LinearIndex, (int)followingFocusPos.X, s1: Name);
                        BindFocusMotion(item, focusIndex);
                    }
                    else
                    {
                        FluxExLogger.ErrorP("[%s1] focusIndex[%d1] is not in RENER.Items count[%d2]", focusIndex, RENDER.Items.Count, s1: Name);
                    }

                }
                else if (flagFocus == false)
                {
                    if (MotionUpIndex >= 0)
                    {
                        ScrollableItem item = RENDER.Items.ElementAtOrDefault(MotionUpIndex);
                        if (item != null)
                        {
                            item.ItemRect.DestCenter(ref followingFocusPos);
                            focusPosChanged = true;
                            FluxExLogger.DebugP("[%s1]-item[%d1] CHANGE followingView PosX [%d2] ", item.LinearIndex, (int)followingFocusPos.X, s1: Name);
                            UnbindFocusMotion(item);
                        }
                        else
                        {
                            FluxExLogger.ErrorP("[%s1] MotionUpIndex[%d1] is not in RENER.Items count[%d2]", MotionUpIndex, RENDER.Items.Count, s1: Name);
                        }
                    }
                }
            }

            // Recording the index makes a repeated call with the same focus return early until
            // something sets focusChanged again.
            MotionUpIndex = focusIndex;

            needUpdate = true;
            focusChanged = false;
        }

        /// <summary>
        /// Starts the focus-in scale motion for the item unless it is already at focus scale or
        /// already moving up. It raises its group title, and starts focus-out for the item at
        /// MotionUpIndex. Without fixed focus, the title is raised only when it would overlap the
        /// focused item: in LTR when the title's right end passes the item's left edge, in RTL when
        /// the item's right edge passes the title's X.
        /// </summary>
        private void BindFocusMotion(ScrollableItem item, int focusIndex)
        {
            if (item.ItemRect.curr.Scale != item.ItemRect.ItemFocusScale)
            {
                if (item.FocusMotion.motionName != "up")
                {
                    item.ItemRect.sour.Scale = item.ItemRect.curr.Scale;
                    item.ItemRect.dest.Scale = item.ItemRect.ItemFocusScale;
                    item.FocusMotion.SetDuration(FocusDuration, CurveType.FocusIn);
                    item.FocusMotion.motionName = "up";
                    FluxExLogger.DebugP("MOTION UP sour[%f1] , dest[%f2]", f1: item.ItemRect.sour.Scale, f2: item.ItemRect.dest.Scale);
                }
            }
            var group = RENDER.GroupItems[item.GroupIndex];
            var flagGroupBinding = true;
            if (!fixedFocus)
            {
                var ftm = RENDER.Items.ElementAtOrDefault(focusIndex);
                if (ftm != null)
                {
                    var destVal = GetGroupNamePositionX(group, RENDER.GroupItems.Count == 1);
                    var leftXG = destVal + group.groupTitleWidth;
                    var leftXI = ftm.ItemRect.curr.X + renderCore.scrollPosition.curr;
                    var rightXI = leftXI + ftm.ItemRect.Width;
                    if (UIDirection == UIDirection.LTR)
                    {
                        flagGroupBinding = leftXG > leftXI;
                    }
                    else
                    {
                        flagGroupBinding = rightXI > destVal;
                    }
                }
            }
            if (group.GroupNameMotion.motionName != "up")
            {
                if (flagGroupBinding == true)
                {
                    group.GroupNameMotion.SetDuration(FocusDuration, CurveType.Normal);
                    group.GroupNameMotion.motionName = "up";
                }
            }

            if (MotionUpIndex >= 0 && MotionUpIndex != focusIndex)
            {
                ScrollableItem prevItem = RENDER.Items.ElementAtOrDefault(MotionUpIndex);
                if (prevItem == null)
                {
                    return;
                }
                if (prevItem.ItemRect.dest.Scale != 1)
                {
                    if (prevItem.FocusMotion.motionName != "down")
                    {
                        prevItem.ItemRect.sour.Scale = prevItem.ItemRect.curr.Scale;
                        prevItem.ItemRect.dest.Scale = 1;
                        prevItem.FocusMotion.SetDuration(FocusDuration, CurveType.FocusOut);
                        prevItem.FocusMotion.motionName = "down";
                        FluxExLogger.DebugP("MOTION DOWN sour[%f1] , dest[%f2]", f1: item.ItemRect.sour.Scale, f2: item.ItemRect.dest.Scale);
                    }
                }
                if (RENDER.GroupItems.TryGetValue(prevItem.GroupIndex, out var group1))
                {
                    // The previous item's title drops either when focus left its group or when the
                    // new focus no longer overlaps it.
                    if (prevItem.GroupIndex != item.GroupIndex || !flagGroupBinding)
                    {
                        if (group1.GroupNameMotion.motionName != "down")
                        {
                            group1.GroupNameMotion.SetDuration(FocusDuration, CurveType.Normal);
                            group1.GroupNameMotion.motionName = "down";
                            FluxExLogger.DebugP("GroupNameMotion down");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts focus-out toward scale 1, or toward EditModeSelectedScale with the motion named
        /// "selected_down" when bSelect is set. Callers pass the item at MotionUpIndex, so its own
        /// group's title is the one sent down.
        /// </summary>
        private void UnbindFocusMotion(ScrollableItem item, bool bSelect = false)
        {
            if (item.ItemRect.dest.Scale != 1)
            {
                if (item.FocusMotion.motionName != "down")
                {
                    item.ItemRect.sour.Scale = item.ItemRect.curr.Scale;
                    item.ItemRect.dest.Scale = bSelect ? EditModeSelectedScale : 1;
                    item.FocusMotion.SetDuration(FocusDuration, CurveType.FocusOut);
                    item.FocusMotion.motionName = bSelect ? "selected_down" : "down";
                    FluxExLogger.DebugP("MOTION DOWN sour[%f1] , dest[%f2]", f1: item.ItemRect.sour.Scale, f2: item.ItemRect.dest.Scale);
                }
            }
            if (item.GroupNameMotion.motionName != "down")
            {
                if (RENDER.Items[MotionUpIndex].GroupIndex != item.GroupIndex)
                {
                    item.GroupNameMotion.SetDuration(FocusDuration, CurveType.FocusOut);
                    item.GroupNameMotion.motionName = "down";
                    FluxExLogger.DebugP("GroupNameMotion down");
                }
            }
            if (RENDER.GroupItems[item.GroupIndex].GroupNameMotion.motionName != "down")
            {
                if (RENDER.Items[MotionUpIndex].GroupIndex == item.GroupIndex)
                {
                    RENDER.GroupItems[item.GroupIndex].
                        GroupNameMotion.SetDuration(FocusDuration, CurveType.FocusOut);
                    RENDER.GroupItems[item.GroupIndex].
                        GroupNameMotion.motionName = "down";
                }
            }
        }

        /// <summary>
        /// Rotates forward: the item at firstIndex becomes the last one, placed after the previous
        /// last item plus the gap, with the divider gap added when the groups differ. Example LTR:
        /// previous right edge 3000, gap 70 and a new group give 3120. If the moved item starts a
        /// group, the group rect follows it.
        /// </summary>
        private void MoveFirstToLast()
        {
            var prev = RENDER.Items.ElementAtOrDefault(lastIndex);
            lastIndex = firstIndex;
            firstIndex = (firstIndex + 1) % RENDER.Items.Count;
            var item = RENDER.Items.ElementAtOrDefault(lastIndex);

            if (prev == null || item == null)
            {
                return;
            }

            int diffGap = listGapPixel;
            if (UIDirection == UIDirection.RTL)
            {
                if ((prev.GroupIndex != item.GroupIndex))
                {
                    diffGap += divideGapPixel;
                }
                item.ItemRect.SetChanges(prev.ItemRect.X - diffGap - item.ItemRect.Width);
            }
            else
            {
                if ((prev.GroupIndex != item.GroupIndex))
                {
                    diffGap += divideGapPixel;
                }
                item.ItemRect.SetChanges(prev.ItemRect.Right() + diffGap);
            }
            if (item.ItemIndex == 0)
            {
                ResetGroupItemPosX(item);
            }
        }

        /// <summary>
        /// Mirror of MoveFirstToLast: the item at lastIndex moves in front of the current first
        /// item. lastIndex steps back with wrap-around, so 0 becomes Count - 1.
        /// </summary>
        private void MoveLastToFirst()
        {
            var prev = RENDER.Items.ElementAtOrDefault(firstIndex);
            firstIndex = lastIndex;
            lastIndex = (lastIndex - 1 + RENDER.Items.Count) % RENDER.Items.Count;
            var item = RENDER.Items.ElementAtOrDefault(firstIndex);

            if (prev == null || item == null)
            {
                return;
            }

            int diffGap = listGapPixel;
            if (UIDirection == UIDirection.RTL)
            {
                if ((item.GroupIndex != prev.GroupIndex))
                {
                    diffGap += divideGapPixel;
                }
                item.ItemRect.SetChanges(prev.ItemRect.Right() + diffGap);
            }
            else
            {
                if ((item.GroupIndex != prev.GroupIndex))
                {
                    diffGap += divideGapPixel;
                }
                item.ItemRect.SetChanges(prev.ItemRect.X - diffGap - item.ItemRect.Width);
            }
            if (item.ItemIndex == 0)
            {
                ResetGroupItemPosX(item);
            }
        }

        /// <summary>
        /// Aligns a group rect with its first item, starting at the item's X in LTR and ending at
        /// its right edge in RTL.
        /// </summary>
        private void ResetGroupItemPosX(ScrollableItem scrollableItem)
        {
            var item = RENDER.GroupItems[scrollableItem.GroupIndex];
            if (UIDirection == UIDirection.RTL)
            {
                item.ItemRect.SetChanges(scrollableItem.ItemRect.Right() - item.ItemRect.Width);
            }
            else
            {
                item.ItemRect.SetChanges(scrollableItem.ItemRect.X);
            }
        }
        /// <summary>
        /// True for 0 through Count - 1. Negative values and values at or past the list size give
        /// false.
        /// </summary>
        private bool IsValidIndex(int index)
        {
            if (index < 0)
            {
                return false;
            }
            if (index >= RENDER.Items.Count)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Per-frame pass, run only while needUpdate is set. It moves the follow component, rotates
        /// items when looping, interpolates each item's X, width and scale, pushes visible items to
        /// their components, and requests binding or unbinding by distance from the container. It
        /// then places group titles, dividers and title bindings.
        /// </summary>
        private void UpdateItemPos(int focusIndex)
        {
            if (renderCore == null)
            {
                return;
            }
            {
                // A running scroll keeps the pass alive even if no item animation is pending,
                // because screen positions still change.
                if (renderCore.scrollPosition.ratio.FlagDone() == false)
                {
                    FluxExLogger.DebugP("scrollPosition.ratio is FALSE make needUpdate true");
                    needUpdate = true;
                }
            }

            if (needUpdate == false)
            {
                return;
            }
            // Cleared before the work so that any step that is not finished, or whose component
            // update fails, can set it again for the next frame.
            needUpdate = false;

            if (RENDER.Items.Count <= 0)
            {
                FluxExLogger.DebugP("[%s1] RENDER.Items.Count is zero return false", s1: Name);
                return;
            }

            {
                if (focusPosChanged == true)
                {
                    // Retried every pass until UpdatePosition succeeds, because focusPosChanged
                    // stays set until then.
                    var succeed = renderCore.UpdatePosition(FollowComponentID, followingFocusPos);
                    if (succeed == true)
                    {
                        focusPosChanged = false;
                        FluxExLogger.DebugP("[%s1] UPDATE followingView PosX [%d1] ", (int)followingFocusPos.X, s1: Name);
                    }
                }
            }

            int itemIndex = 0;
            float shiftProgress = CurveFunction.CurrentProgress(ref shiftMotionRatio);
            FluxExLogger.DebugP("[%s1] shiftProgress [%f1]", s1: Name, f1: shiftProgress);
            var start = FluxExLogger.GetTimeMS();

            // Same rotation as in Scroll, but the direction comes from isFocusToPrevious instead
            // of the sign of a delta.
            if (looping)
            {
                var first = RENDER.Items.ElementAtOrDefault(firstIndex);
                var last = RENDER.Items.ElementAtOrDefault(lastIndex);
                if (last == null || first == null)
                {
                    return;
                }
                if (UIDirection == UIDirection.RTL)
                {
                    while (last.ItemRect.Right() + renderCore.scrollPosition.curr > containerLeft - BufferSize
                        && first.ItemRect.X + renderCore.scrollPosition.curr > containerRight && !isFocusToPrevious)
                    {
                        MoveFirstToLast();
                    }

                    while (firstIndex > 0 && first.ItemRect.X + renderCore.scrollPosition.curr < containerRight + BufferSize
                        && last.ItemRect.Right() + renderCore.scrollPosition.curr < containerLeft && isFocusToPrevious)
                    {
                        MoveLastToFirst();
                    }
                }
                else
                {
                    while (last.ItemRect.X + renderCore.scrollPosition.curr < containerRight + BufferSize
                        && first.ItemRect.Right() + renderCore.scrollPosition.curr < containerLeft && !isFocusToPrevious)
                    {
                        MoveFirstToLast();
                    }

                    while (firstIndex > 0 && first.ItemRect.Right() + renderCore.scrollPosition.curr > containerLeft - BufferSize
                        && last.ItemRect.X + renderCore.scrollPosition.curr > containerRight && isFocusToPrevious)
                    {
                        MoveLastToFirst();
                    }
                }
                first = RENDER.Items.ElementAtOrDefault(firstIndex);
                last = RENDER.Items.ElementAtOrDefault(lastIndex);
                if (last == null || first == null)
                {
                    return;
                }
                UpdatePageRect(first, last);
            }

            for (int i = 0; i < RENDER.Items.Count; i++)
            {

                itemIndex = (firstIndex + i) % RENDER.Items.Count;
                ScrollableItem item = RENDER.Items.ElementAtOrDefault(itemIndex);
                if (item == null)
                {
                    continue;
                }

                var posX = item.ItemRect.curr.X;
                var width = item.ItemRect.curr.Width;

                // Items without a component snap straight to their destination, since there is
                // nothing on screen to animate.
                if (item.ComponentID == 0)
                {
                    item.ItemRect.sour.X = item.ItemRect.curr.X = item.ItemRect.dest.X;
                    item.ItemRect.sour.Width = item.ItemRect.curr.Width = item.ItemRect.dest.Width;
                }
                else
                {
                    CalculateX(item, shiftProgress);
                    CalculateWidth(item, shiftProgress);
                }

                CalculateScale(item);
                CalculateGroupNamePosition(item);

                // Wraps around the list. A next item in another group marks this item as the last
                // of its group, and that is sent with the bind request as needOffset.
                var nextItem = RENDER.Items.ElementAtOrDefault((item.LinearIndex + 1) % RENDER.Items.Count);

                if (item.ComponentID != 0)
                {
                    // The focused item keeps its component even off-screen. Other items far
                    // outside the window give theirs back, and both their item and divider
                    // component IDs reset to 0.
                    if (OutWindow(item.ItemRect.curr.X, item.ItemRect.Width)
                        && itemIndex != focusIndex && useLocalRecycler == true)
                    {
                        item.ComponentID = 0;
                        item.groupDividerID = 0;
                        FluxExLogger.InfoP("%s1 Request UnbindComponent UID:%d1", item.UID, s1: Name);
                        var e = new MainEvent(RENDER.renderUID, MainEvent.EType.UNBIND_COMPONENT, item.UID);
                        SendEvent(e);
                    }
                    else
                    {
                        posVector.X = item.ItemRect.curr.X;
                        posVector.Y = item.ItemRect.Y;
                        posVector.Z = 0;
                        sizeVector.Width = item.ItemRect.curr.Width;
                        sizeVector.Height = item.ItemRect.Height;
                        float localOpacity = normalOpacity;
                        // In edit mode, unfocused items outside
                        // editModeStartIndex..editModeEndIndex are drawn with editModeOpacity.
                        // Both bounds must be set, since -1 turns this off.
                        if (inEditMode || preEditMode)
                            if (focusIndex != itemIndex && editModeStartIndex != -1 && editModeEndIndex != -1 && (editModeStartIndex > itemIndex || itemIndex > editModeEndIndex))
                        {
                            localOpacity = editModeOpacity;
                        }
                        if (!renderCore.UpdateComponentProperty(
                                   item.ComponentID,
                                   posVector,
                                   sizeVector,
                                   item.ItemRect.curr.Scale,
                                   localOpacity))
                        {
                            // A failed property update keeps the pass going, so it is retried next
                            // frame.
                            needUpdate = true;
                        }
                    }
                }

                if (item.ComponentID == 0)
                {
                    item.ItemRect.curr.X = item.ItemRect.dest.X;
                    if (item.ItemRect.curr.X + renderCore.scrollPosition.curr >= containerRight + BufferSize)
                    {
                        FluxExLogger.InfoP("[%s1] ANIMATION UID: [%d1] IGNORE!00", item.UID, s1: Name);
                        itemIndex++;
                        continue;
                    }

                    FluxExLogger.DebugP("[%s1] ANIMATION UID:[%d1] , ItemRect current[%f1,%f2,%f3,%f4]", item.UID, s1: Name, f1: item.ItemRect.curr.X, f2: item.ItemRect.Y, f3: item.ItemRect.Width, f4: item.ItemRect.Height);

                    // An unbound item within the buffered window asks for a component once.
                    // requestBindComponent blocks repeat requests until COMPLETE_BIND_COMPONENT
                    // clears it.
                    if (((containerLeft - BufferSize) < (item.ItemRect.curr.X + item.ItemRect.Width + renderCore.scrollPosition.curr))
                        && (item.ItemRect.curr.X + renderCore.scrollPosition.curr < containerRight + BufferSize))
                    {
                        if (item.requestBindComponent == false)
                        {
                            var uid = item.UID;
                            FluxExLogger.InfoP("[%s1] Request BindComponent uid [%d1]", item.UID, s1: Name);
                            item.requestBindComponent = true;
                            bool needOffset = false;
                            if (nextItem != null)
                                if (nextItem.GroupIndex != item.GroupIndex)
                                {
                                    needOffset = true;
                                }
                            var e = new MainEvent(RENDER.renderUID, MainEvent.EType.BIND_COMPONENT, uid, (int)item.ItemRect.curr.X, (int)item.ItemRect.Y, item.ItemRect.curr.Scale, needOffset);
                            SendEvent(e);
                        }
                        else
                        {
                            FluxExLogger.InfoP("[%s1] ANIMATION UID: [%d1] IGNORE! 11", item.UID, s1: Name);
                        }
                    }
                    else
                    {
                        FluxExLogger.InfoP("[%s1] ANIMATION UID: [%d1] IGNORE! 22", item.UID, s1: Name);
                        // A bind request still pending for an item that has since left the window
                        // is cancelled with an unbind.
                        if (item.requestBindComponent == true && useLocalRecycler == true)
                        {
                            item.requestBindComponent = false;
                            item.ComponentID = 0;
                            FluxExLogger.InfoP("[%s1] Need UnbindComponent. Request UnbindComponent [%d1] ", item.UID, s1: Name);
                            var e = new MainEvent(RENDER.renderUID, MainEvent.EType.UNBIND_COMPONENT, item.UID);
                            SendEvent(e);
                        }
                    }
                }

            }

            foreach (var items in RENDER.GroupItems)
            {
                int groupIndex = items.Key;
                ScrollableItem groupItem = items.Value;
                if (groupItem == null)
                {
                    continue;
                }

                CalculateDividerPosition(groupIndex, groupItem);
                CheckGroupNameInOut(groupIndex, groupItem);
            }
        }

        /// <summary>
        /// Called by ProcessRenderEvent.
        /// </summary>
        internal void ResetItemPosX()
        {
            // Undoes every rotation so that firstIndex is 0, jumps to scroll 0 and lays the items
            // out again without motion.
            while (firstIndex != 0)
            {
                MoveFirstToLast();
            }
            renderCore.SetCurrent(0);
            RearrangeItemList(0, 0, 0, enableMotion: false);

            needUpdate = true;
        }

        private void CheckGroupNameInOut(int groupIndex, ScrollableItem groupItem)
        {
            // Titles are only bound when there is more than one group. A title is requested when
            // its group rect is within the buffered window and not yet bound or requested, and
            // released once the group has left the window.
            if (groupItem == null || !(RENDER.GroupItems.Count > 1))
            {
                return;
            }

            bool bOutWindow = OutWindow(groupItem.ItemRect.X, groupItem.ItemRect.Width);
            if (!bOutWindow && groupItem.GroupNameComponentID == 0 && groupItem.requestBindComponent == false)
            {
                FluxLogger.DebugP("SendEvent BIND_GROUPNAME comp:%d1 groupIndex:%d2",
                    (long)groupItem.GroupNameComponentID, (long)groupIndex);
                groupItem.requestBindComponent = true;
                SendEvent(new MainEvent(RENDER.renderUID, MainEvent.EType.BIND_GROUPNAME, 0) { groupIndex = groupItem.GroupIndex });
            }
            else if (bOutWindow && groupItem.GroupNameComponentID != 0)
            {
                FluxLogger.DebugP("SendEvent UNBIND_GROUPNAME comp:%d1 groupIndex:%d2",
                    (long)groupItem.GroupNameComponentID, (long)groupIndex);
                groupItem.GroupNameComponentID = 0;
                groupItem.requestBindComponent = false;
                SendEvent(new MainEvent(RENDER.renderUID, MainEvent.EType.UNBIND_GROUPNAME, (int)groupItem.GroupNameComponentID) { groupIndex = groupIndex });
            }
        }

        private void LandingFinished()
        {
            // Called by the render core when a scroll lands. It reports the focused item's group
            // and item index if the focus index is valid.
            var foucsedItem = RENDER.Items.ElementAtOrDefault(CurrentFocusIndex);
            if (foucsedItem != null)
            {
                SendEvent(new MainEvent(RENDER.renderUID, MainEvent.EType.LANDING_FINISH, foucsedItem.GroupIndex, foucsedItem.ItemIndex));
            }
        }

        private void SendEvent(MainEvent e)
        {
            // Each event is handed to PutEventAction and then a low-priority ProcessEventAction is
            // posted, one post per event.
            inc++;
            e.inc = inc;
            PutEventAction?.Invoke(e);
            FluxExLogger.DebugP("Send Event >> ");
            EventManager.Send<EventManager.Object>(obj =>
            {
                ProcessEventAction?.Invoke();
            }, null, EventManager.Priority.Low);
        }

        /// <summary>
        /// Recomputes item X positions from checkLinearIndex through lastIndex in display order,
        /// renumbers ItemIndex and LinearIndex, and rebuilds group rects and pageRect. It restarts
        /// the shift motion, reports the page extent, and turns looping on or off when AutoLoop is
        /// set. With diffWidth set, items are shifted by the width change instead of being placed.
        /// </summary>
        private void RearrangeItemList(int checkLinearIndex, int requestGroupIndex, int requestItemIndex, float diffWidth = 0, bool enableMotion = true)
        {
            if (checkLinearIndex < 0 || checkLinearIndex >= RENDER.Items.Count)
            {
                return;
            }
            FluxExLogger.DebugP("[%s1] Rearrange START linear[%d1] GROUP[%d2] ITEM[%d3] enableMotion[%s2]", checkLinearIndex, requestGroupIndex, requestItemIndex
                , s1: Name, s2: enableMotion ? "TRUE" : "FALSE");
            ScrollableItem prev = RENDER.Items.ElementAtOrDefault(checkLinearIndex);
            int t = checkLinearIndex;
            int groupIndex = requestGroupIndex;
            int itemIndex = requestItemIndex;
            float maxHeight = (prev == null ? 0 : prev.ItemRect.Height);
            float posLeft = ListPadding.Left;
            int posRight = (prev == null ? containerRight : prev.ItemRect.Right());
            if (uiDirection == UIDirection.RTL)
            {
                if (checkLinearIndex == 0)
                {
                    posLeft = -ListPadding.Right - prev.ItemRect.Width;
                }
            }
            var first = RENDER.Items.ElementAtOrDefault(firstIndex);
            // Lets the walk wrap past the end of the list. Example: lastIndex 2, checkLinearIndex
            // 5, 8 items give maxLinear 10, so indices 5, 6, 7, 0, 1, 2 are visited.
            var maxLinear = lastIndex < checkLinearIndex ? lastIndex + RENDER.Items.Count : lastIndex;

            while (t <= maxLinear)
            {
                int idx = t % RENDER.Items.Count;
                var isGroupChanged = false;

                var curr = RENDER.Items.ElementAtOrDefault(idx);
                if (curr == null)
                {
                    FluxExLogger.DebugP("[%d1] curr is null", ID);
                    t++;
                    continue;
                }

                // Every item except the one at firstIndex is placed after its predecessor. That
                // item is only reached when the walk starts there, and it keeps the start padding
                // as its position.
                if (idx != firstIndex)
                {
                    prev = RENDER.Items.ElementAtOrDefault((idx - 1 + RENDER.Items.Count) % RENDER.Items.Count);
                    var prevGroupIndex = prev.GroupIndex;
                    var currGroupIndex = curr.GroupIndex;
                    var group3Size = 0;
                    // At a group boundary the divider gap is added and the item counter restarts
                    // at 0 for the new group.
                    if (prevGroupIndex != currGroupIndex)
                    {
                        group3Size = divideGapPixel;
                        isGroupChanged = true;
                        if (groupIndex != currGroupIndex)
                        {
                            groupIndex = currGroupIndex;
                            itemIndex = 0;
                        }
                    }
                    if (uiDirection == UIDirection.RTL)
                    {
                        posLeft = prev.ItemRect.Left() - (listGapPixel + group3Size + curr.ItemRect.Width);
                    }
                    else
                    {
                        posLeft = prev.ItemRect.Right() + listGapPixel + group3Size;
                    }

                    // LTR group rects are closed and opened here as the walk crosses a boundary.
                    // RTL group rects are rebuilt afterwards by UpdateGroupRect.
                    if (isGroupChanged)
                    {
                        var orgGroup = GetGroupItem(prevGroupIndex);
                        var newGroup = GetGroupItem(currGroupIndex);
                        if (first != null)
                        {
                            if (orgGroup.GroupIndex == first.GroupIndex && first.ItemIndex == 0)
                            {
                                orgGroup.ItemRect.X = first.ItemRect.Left();
                            }
                        }
                        if (uiDirection == UIDirection.RTL)
                        {
                        }
                        else
                        {
                            orgGroup.ItemRect.SetChanges(
                                        null,
                                        null,
                                        prev.ItemRect.Right() - orgGroup.ItemRect.X,
                                        maxHeight);
                            newGroup.ItemRect.SetChanges(
                                        posLeft,
                                        null,
                                        null,
                                        null);
                        }
                    }

                }
                // A width change moves the neighbours instead of placing items. In LTR the resized
                // item keeps its X and later items move by the difference. In RTL every visited
                // item moves left by it, so the resized item's right edge stays put. Example: 300
                // to 350 gives a diff of 50.
                if (diffWidth != 0)
                {
                    if (uiDirection == UIDirection.RTL)
                    {
                        FluxExLogger.DebugP("UPDATE DIFF RTL >>>>>>>> item-[%d1] diffWidth [%f1]", curr.LinearIndex, f1: diffWidth);
                        curr.ItemRect.ApplyDiff(-diffWidth);
                    }
                    else
                    {
                        if (idx != checkLinearIndex)
                        {
                            FluxExLogger.DebugP("UPDATE DIFF LTR >>>>>>>> item-[%d1] diffWidth [%f1]", curr.LinearIndex, f1: diffWidth);
                            curr.ItemRect.ApplyDiff(diffWidth);
                        }
                    }
                }
                else
                {
                    // With motion, the layout and target X change while the source becomes the
                    // current X, so CalculateX animates the move. Without motion the position goes
                    // through SetChanges instead.
                    if (enableMotion)
                    {
                        curr.ItemRect.X = posLeft;
                        curr.ItemRect.dest.X = posLeft;
                        curr.ItemRect.sour.X = curr.ItemRect.curr.X;
                    }
                    else
                    {
                        curr.ItemRect.SetChanges(posLeft);
                    }
                }


                // Item positions may have changed, so MotionUpIndex is moved to whichever item is
                // currently in its focus-in motion.
                if (curr.FocusMotion.motionName == "up")
                    MotionUpIndex = idx;



                if (curr.GroupIndex == groupIndex)
                {
                    curr.ItemIndex = itemIndex++ % RENDER.Items.Count;
                }

                if (curr.ItemRect.Height > maxHeight)
                {
                    maxHeight = curr.ItemRect.Height;
                }

                curr.LinearIndex = idx;
                prev = curr;
                t++;
            }

            if (prev != null)
            {
                var grp = GetGroupItem(prev.GroupIndex);
                if (grp != null)
                {
                    if (uiDirection == UIDirection.RTL)
                    {
                    }
                    else
                    {
                        grp.ItemRect.SetChanges(
                                null,
                                null,
                                prev.ItemRect.Right() - grp.ItemRect.X,
                                maxHeight);
                    }
                }
            }

            if (uiDirection == UIDirection.RTL)
            {
                UpdateGroupRect();
            }

            var last = RENDER.Items.ElementAtOrDefault(lastIndex);
            if (last == null || first == null)
            {
                return;
            }
            UpdatePageRect(first, last);

            pageRect.SetChanges(
                    null,
                    null,
                    null,
                    maxHeight);

            shiftMotionRatio.SetDuration(FocusDuration, CurveType.Basic);
            if (MouseArrowEnabled)
            {
                MainEvent e = new MainEvent(RENDER.renderUID, MainEvent.EType.PAGE_SIZE_CHANGED);
                e.rect.right = pageRect.Right();
                e.rect.left = pageRect.Left();

                SendEvent(e);
            }

            // Looping is enabled only when the page is wider than 1.5 times the padded container.
            // Example: 1920 with padding 60/60 gives a limit of 2700, so a 2600-wide page does not
            // loop.
            if (this.AutoLoop)
            {
                if (pageRect.Width <= (containerRight - containerLeft - ListPadding.Left - ListPadding.Right) * 1.5f)
                {
                    looping = false;
                }
                else
                {
                    looping = true;
                }
            }
        }

        /// <summary>
        /// Spans from the first displayed item's left edge to the last one's right edge in LTR, and
        /// mirrored in RTL. Height is set to 0 here, and RearrangeItemList sets it afterwards.
        /// </summary>
        private void UpdatePageRect(ScrollableItem first, ScrollableItem last)
        {
            if (uiDirection == UIDirection.RTL)
            {
                pageRect.InitRect(first.ItemRect.Right(), first.ItemRect.Y, first.ItemRect.Right() - last.ItemRect.X, 0);
            }
            else
            {
                pageRect.InitRect(first.ItemRect.X, first.ItemRect.Y, last.ItemRect.Right() - first.ItemRect.X, 0);
            }
        }

        /// <summary>
        /// Rebuilds RTL group rects by walking display order. When the group changes, the previous
        /// group is closed from its last item's left edge to posRight, the right edge of that
        /// group's first item. A group that holds both ends of the display has its width summed
        /// from both sides instead.
        /// </summary>
        private void UpdateGroupRect()
        {
            ScrollableItem currItem = null;
            ScrollableItem prevItem = null;

            prevItem = RENDER.Items.ElementAtOrDefault(firstIndex);
            ScrollableItem firstItem = prevItem;
            float maxHeight = (prevItem == null ? (float)0 : prevItem.ItemRect.Height);
            int posRight = (prevItem == null ? -ListPadding.Left : prevItem.ItemRect.Right());

            for (int i = 0; i < RENDER.Items.Count; ++i)
            {
                currItem = RENDER.Items.ElementAtOrDefault((firstIndex + i) % RENDER.Items.Count);
                if (prevItem != null && currItem != null)
                {
                    if (prevItem.GroupIndex != currItem.GroupIndex)
                    {
                        {
                            var group = GetGroupItem(prevItem.GroupIndex);
                            group.ItemRect.SetChanges(
                                    prevItem.ItemRect.Left(),
                                    null,
                                    posRight - prevItem.ItemRect.Left(),
                                    maxHeight);
                        }
                        posRight = currItem.ItemRect.Right();
                    }


                    if (currItem.ItemRect.Height > maxHeight)
                    {
                        maxHeight = currItem.ItemRect.Height;
                    }
                }
                prevItem = currItem;
            }

            if (prevItem != null && firstItem != null)
            {
                ScrollableItem group = GetGroupItem(prevItem.GroupIndex);
                if (prevItem.GroupIndex == firstItem.GroupIndex &&
                    RENDER.GroupItems.Count > 1)
                {
                    int count = 1;
                    int viewWid = (int)firstItem.ItemRect.Width + listGapPixel;
                    ScrollableItem itm = RENDER.Items.ElementAtOrDefault((firstIndex + count) % RENDER.Items.Count);
                    while (itm != null && itm.GroupIndex == firstItem.GroupIndex)
                    {
                        viewWid += (int)itm.ItemRect.Width + listGapPixel;
                        count++;
                        itm = RENDER.Items.ElementAtOrDefault((firstIndex + count) % RENDER.Items.Count);

                    }
                    viewWid += (int)prevItem.ItemRect.Width;

                    count = 1;
                    itm = RENDER.Items.ElementAtOrDefault((lastIndex - count + RENDER.Items.Count) % RENDER.Items.Count);
                    while (itm != null && itm.GroupIndex == prevItem.GroupIndex)
                    {
                        viewWid += (int)itm.ItemRect.Width + listGapPixel;
                        count++;
                        itm = RENDER.Items.ElementAtOrDefault((lastIndex - count + RENDER.Items.Count) % RENDER.Items.Count);
                    }

                    group.ItemRect.SetChanges(
                            itm.ItemRect.X - listGapPixel - divideGapPixel - viewWid,
                            null,
                            viewWid,
                            maxHeight);
                }
                else
                {
                    group.ItemRect.SetChanges(
                        prevItem.ItemRect.Left(),
                        null,
                        posRight - prevItem.ItemRect.Left(),
                        maxHeight);
                }
            }
        }

        /// <summary>
        /// Creates one ScrollableItem per inserted UID at the start padding and puts them at
        /// req.linearIndex. RearrangeItemList places them properly afterwards. firstIndex and
        /// lastIndex are adjusted so the rotation still covers the whole list. A count of 0 or less
        /// is treated as 1.
        /// </summary>
        private void DoInsert(RenderEvent req)
        {
            int insertCount = req.insert.count;
            FluxExLogger.DebugP("INSERT ITEM %s1 - %d1 insertCount[%d2]", req.linearIndex, req.insert.count, s1: Name);

            if (req.linearIndex > RENDER.Items.Count)
            {
                FluxExLogger.ErrorP("Exception !! - req.linearIndex [%d1] is greater than Items.Count [%d2]", req.linearIndex, RENDER.Items.Count);
                return;
            }

            if (RENDER.Items.Count == 0)
            {
                firstIndex = -1;
                lastIndex = -1;
            }

            if (firstIndex == -1)
            {
                firstIndex = 0;
            }

            if (insertCount <= 0)
            {
                insertCount = 1;
                FluxExLogger.ErrorP("Exception !! - Insert Count is zero");
            }

            // Appending when the display ends at the list's last element extends lastIndex.
            // Example: 5 items, lastIndex 4, inserting 2 gives lastIndex 6.
            if (lastIndex == RENDER.Items.Count - 1)
            {
                lastIndex += insertCount;
            }
            else
            {
                var target = RENDER.Items.ElementAtOrDefault(req.linearIndex);
                if (target != null)
                {
                    var first = RENDER.Items.FirstOrDefault();
                    if (first != null)
                    {
                        // Otherwise, if the slot's item lies after the list's element 0 in display
                        // direction, the rotation indices move up by the insert count.
                        if (((int)target.ItemRect.X >= (int)first.ItemRect.X && UIDirection == UIDirection.LTR) ||
                            ((int)target.ItemRect.X <= (int)first.ItemRect.X && UIDirection == UIDirection.RTL))
                        {
                            lastIndex += insertCount;
                            firstIndex += insertCount;
                        }
                    }
                }


            }

            for (int i = 0; i < insertCount; ++i)
            {
                ScrollableItem scrollableItem = new ScrollableItem
                {
                    UID = req.insert.uid[i],
                    GroupIndex = req.indexGroup,
                    ItemIndex = req.indexItem + i,
                    LinearIndex = req.linearIndex + i
                };
                scrollableItem.ItemRect.ItemFocusScale = FocusedScale;

                if (uiDirection == UIDirection.RTL)
                {
                    scrollableItem.ItemRect.InitRect(-ListPadding.Right - req.insert.width[i], ListPadding.Top, req.insert.width[i], req.insert.height[i]);
                }
                else
                {
                    scrollableItem.ItemRect.InitRect(ListPadding.Left, ListPadding.Top, req.insert.width[i], req.insert.height[i]);
                }
                int count = RENDER.Items.Count;
                if (scrollableItem.LinearIndex == count)
                {
                    RENDER.Items.Add(scrollableItem);
                }
                else if (scrollableItem.LinearIndex < count)
                {
                    RENDER.Items.Insert(scrollableItem.LinearIndex, scrollableItem);
                }
            }
            // Forces a new focus layout on the next frame, since indices after the insert point
            // have moved.
            focusChanged = true;
        }

        /// <summary>
        /// Removes one item and moves firstIndex and lastIndex so the rotation still matches the
        /// shorter list. The next item inherits the removed item's ItemIndex when it is in the same
        /// group. The group entry is dropped when the event flags it for removal.
        /// </summary>
        private void DoRemove(RenderEvent req)
        {
            int removeIndex = req.linearIndex;
            FluxExLogger.DebugP("ProcessUpdateEvent : %s1, index:%d1, dicItemCount:%d2, removeGroup:%d3",
                removeIndex,
                RENDER.Items.Count,
                Convert.ToInt32(req.remove.removeGroup),
                s1: FluxExLogger.EnumToString(req.requestType));

            var removeItem = RENDER.Items.ElementAtOrDefault(removeIndex);
            var first = RENDER.Items.FirstOrDefault();
            if (removeItem == null || first==null)
            {
                FluxExLogger.DebugP("RENDER.Items[%d1] is null", removeIndex);
                return;
            }
            if (firstIndex == 0) 
            {
                lastIndex--;
            }
            else if (((int)removeItem.ItemRect.X >= (int)first.ItemRect.X && UIDirection == UIDirection.LTR) ||
                ((int)removeItem.ItemRect.X <= (int)first.ItemRect.X && UIDirection == UIDirection.RTL))
            {
                firstIndex--;
                lastIndex--;
            }
            else if (firstIndex == RENDER.Items.Count - 1)
            {
                firstIndex = 0;
            }

            RENDER.Items.RemoveAt(removeIndex);
            isDirty = true;

            var postRemoveItem = RENDER.Items.ElementAtOrDefault(removeIndex);
            if (postRemoveItem != null)
            {
                if (postRemoveItem.GroupIndex == removeItem.GroupIndex)
                {
                    postRemoveItem.ItemIndex = removeItem.ItemIndex;
                }
            }
            if (req.remove.removeGroup &&
                RENDER.GroupItems.TryGetValue(req.indexGroup, out ScrollableItem rItem))
            {
                rItem.GroupNameComponentID = 0;
                rItem.requestBindComponent = false;
                RENDER.GroupItems.Remove(req.indexGroup);
            }
            if (PushbackEnabled)
            {
                focusChanged = true;
            }
        }

        /// <summary>
        /// Moves the element at req.move.from to req.move.to. Elements in between step one slot
        /// toward from, and the moved element takes the group, item and linear index fields of the
        /// element that sat at to. The out values give the lower of the two positions, where
        /// RearrangeItemList then starts renumbering. Returns false with -1 outputs if either
        /// position is out of range.
        /// </summary>
        private bool DoMove(RenderEvent req, out int sLinearIndex, out int sGroupIndex, out int sItemIndex)
        {
            int src = req.move.from;
            int target = req.move.to;

            ScrollableItem srcItem = RENDER.Items.ElementAtOrDefault(target);
            ScrollableItem tItem = RENDER.Items.ElementAtOrDefault(src);
            if (srcItem == null || tItem == null)
            {
                FluxExLogger.ErrorP("DoMove failed. , MOVE:[%d1]->[%d2] Items.COUNT[%d3]", req.move.from, req.move.to, RENDER.Items.Count, s1: Name);
                sItemIndex = sGroupIndex = sLinearIndex = -1;
                return false;
            }

            int grpIdx = srcItem.GroupIndex;
            int itmIdx = srcItem.ItemIndex;
            int linearIdx = srcItem.LinearIndex;


            if (src < target)
            {
                sLinearIndex = tItem.LinearIndex;
                sGroupIndex = tItem.GroupIndex;
                sItemIndex = tItem.ItemIndex;
                for (int i = src; i < target; ++i)
                {
                    ScrollableItem mItem = RENDER.Items.ElementAtOrDefault(i + 1);
                    if (mItem != null)
                    {
                        mItem.GroupIndex = RENDER.Items[i].GroupIndex;
                        mItem.ItemIndex = RENDER.Items[i].ItemIndex;
                        mItem.LinearIndex = RENDER.Items[i].LinearIndex;
                        RENDER.Items[i] = mItem;
                    }
                }
            }
            else
            {
                sLinearIndex = srcItem.LinearIndex;
                sGroupIndex = srcItem.GroupIndex;
                sItemIndex = srcItem.ItemIndex;
                for (int i = src; i > target; --i)
                {
                    ScrollableItem mItem = RENDER.Items.ElementAtOrDefault(i - 1);
                    if (mItem != null)
                    {
                        mItem.GroupIndex = RENDER.Items[i].GroupIndex;
                        mItem.ItemIndex = RENDER.Items[i].ItemIndex;
                        mItem.LinearIndex = RENDER.Items[i].LinearIndex;
                    }
                    RENDER.Items[i] = mItem;
                }
            }
            tItem.GroupIndex = grpIdx;
            tItem.ItemIndex = itmIdx;
            tItem.LinearIndex = linearIdx;
            RENDER.Items[target] = tItem;

            focusChanged = true;
            return true;
        }
        /// <summary>
        /// Only the focused item can morph. It sets a new width target, and UpdateItemDestination
        /// then shifts the neighbours by the width difference while CalculateWidth animates.
        /// Returns false for any other index.
        /// </summary>
        private bool DoMorphing(RenderEvent req)
        {
            int groupIndex = req.indexGroup;
            int itemIndex = req.indexItem;
            int linearIndex = req.linearIndex;
            if (linearIndex != CurrentFocusIndex)
            {
                /// Morphing will be only for focused item.
                return false;
            }
            int newWidth = req.update.width;
            int newHeight = req.update.height;
            FluxExLogger.DebugP("Enter MORPHING index[%d1] WH[%d2,%d3]", linearIndex, req.update.width, req.update.height);

            var item = RENDER.Items.ElementAtOrDefault(linearIndex);
            item.ItemRect.sour.Width = item.ItemRect.Width;
            item.ItemRect.dest.Width = newWidth;
            onGoingMorphing = true;
            item.ongoingMorphing = true;
            focusChanged = true;

            return true;
        }

        /// <summary>
        /// Finds the item whose bound ComponentID matches, so only bound items can be resized. It
        /// applies the new size and adds the width change to its group rect. It returns the item's
        /// indices and width difference for RearrangeItemList. Example: width 300 to 360 gives a
        /// diff of 60. Returns false when no bound item changed size.
        /// </summary>
        private bool DoUpdate(RenderEvent req, out int updateLinearIndex, out int groupIndex, out int itemIndex, out float outDiffW)
        {
            FluxExLogger.DebugP("Enter UPDATE ComponentID[%d1] WH[%d2,%d3]", req.update.compId, req.update.width, req.update.height);
            float diffW = 0;
            float diffH = 0;
            foreach (ScrollableItem sitem in RENDER.Items)
            {
                if (sitem == null)
                {
                    continue;
                }
                if (sitem.ComponentID == req.update.compId)
                {
                    if (sitem.ItemRect.Width != req.update.width || sitem.ItemRect.Height != req.update.height)
                    {
                        diffW = req.update.width - sitem.ItemRect.Width;
                        diffH = req.update.height - sitem.ItemRect.Height;
                        sitem.ItemRect.SetChanges(
                            null,
                            null,
                            req.update.width,
                            req.update.height);
                        outDiffW = diffW;
                        updateLinearIndex = sitem.LinearIndex;
                        groupIndex = sitem.GroupIndex;
                        itemIndex = sitem.ItemIndex;

                        var group = RENDER.GroupItems[groupIndex];
                        if (group != null)
                        {
                            group.ItemRect.Width += diffW;
                        }

                        FluxExLogger.DebugP("UPDATE index[%d1] diffW[%f1]", sitem.LinearIndex, f1: diffW);
                        needUpdate = true;
                        if (PushbackEnabled)
                        {
                            focusChanged = true;
                        }
                        return true;
                    }
                }
            }

            outDiffW = 0;
            updateLinearIndex = -1;
            groupIndex = -1;
            itemIndex = -1;
            return false;
        }

        /// <summary>
        /// Creates group entries on first use with zero size at the start padding, so callers
        /// always get an entry back.
        /// </summary>
        private ScrollableItem GetGroupItem(int groupIndex)
        {
            if (!RENDER.GroupItems.TryGetValue(groupIndex, out ScrollableItem item))
            {
                RENDER.GroupItems[groupIndex] = new ScrollableItem
                {
                    GroupIndex = groupIndex
                };
                int left = uiDirection == UIDirection.RTL ? -ListPadding.Right : ListPadding.Left;
                RENDER.GroupItems[groupIndex].ItemRect.InitRect(left, ListPadding.Top, 0, 0);                
            }
            return RENDER.GroupItems[groupIndex];
        }

        /// <summary>
        /// Stores the component ID that answers a BIND_COMPONENT request and clears the pending
        /// flag so the item can be unbound or bound again later.
        /// </summary>
        private void ProcessEventCompleteBindComponent(RenderEvent req)
        {
            if (!useLocalRecycler)
            {
                FluxExLogger.InfoP("[%s1] ProcessEventCompleteBindComponent uid[%d1], compID[%d2]", req.uid, req.connectComponent.componentId, s1: Name);
            }
            else
            {
                FluxExLogger.DebugP("[%s1] ProcessEventCompleteBindComponent uid[%d1], compID[%d2]", req.uid, req.connectComponent.componentId, s1: Name);
            }
            var itemView = RENDER.Items.FirstOrDefault(o => o.UID == req.uid);
            if (itemView == null)
            {
                FluxExLogger.ErrorP("[%s1] UID[%d1]'s item in REDNER.Items not found", req.uid, s1: Name);
            }
            else
            {
                itemView.ComponentID = req.connectComponent.componentId;
                itemView.requestBindComponent = false;
            }
            needUpdate = true;
        }

        /// <summary>
        /// Records the bound title component and its measured size, which GetGroupNameScalePosition
        /// and GetGroupNamePositionX use.
        /// </summary>
        private void ProcessEventCompleteBindGroupName(RenderEvent req)
        {
            FluxExLogger.DebugP("[%s1] ProcessEventCompleteBindGroupName uid[%d1], compID[%d2]", req.uid, req.connectComponent.componentId, s1: Name);
            ScrollableItem group = GetGroupItem(req.indexGroup);
            group.GroupNameComponentID = req.connectComponent.componentId;
            group.groupTitleHeight = req.connectComponent.height;
            group.groupTitleWidth = req.connectComponent.width;
            group.requestBindComponent = false;
            needUpdate = true;
        }

        /// <summary>
        /// Takes the new renderUID and clears every binding. The next UpdateItemPos pass then
        /// requests components again for whatever is in view.
        /// </summary>
        private void ProcessEventBindBridge(RenderEvent req)
        {
            FluxExLogger.DebugP("[%s1] ProcessEventBindBridge requestUID[%d1], renderUID[%d2]", req.bridge.renderUID, RENDER.renderUID, s1: Name);
            RENDER.renderUID = req.bridge.renderUID;

            foreach (ScrollableItem itmit in RENDER.Items)
            {
                itmit.ComponentID = 0;
                itmit.requestBindComponent = false;
            }

            foreach (ScrollableItem grpit in RENDER.GroupItems.Values)
            {
                grpit.GroupNameComponentID = 0;
                grpit.requestBindComponent = false;
            }
            needUpdate = true;
        }

        /// <summary>
        /// Clears every binding and sets renderUID to 0. ProcessRenderEvent reports false after
        /// handling this.
        /// </summary>
        private void ProcessEventUnbindBridge(RenderEvent req)
        {
            FluxExLogger.DebugP("[%s1] ProcessEventUnbindBridge ", s1: Name);
            
            foreach (ScrollableItem itmit in RENDER.Items)
            {
                itmit.ComponentID = 0;
                itmit.requestBindComponent = false;
            }

            foreach (ScrollableItem grpit in RENDER.GroupItems.Values)
            {
                grpit.GroupNameComponentID = 0;
                grpit.requestBindComponent = false;
            }
            RENDER.renderUID = 0;
        }

        /// <summary>
        /// Empties the model and returns the indices to their empty values, -1.
        /// </summary>
        private void ProcessResetItems()
        {
            FluxExLogger.DebugP("[%s1] ProcessResetItems ", s1: Name);

            RENDER.Items.Clear();
            RENDER.GroupItems.Clear();

            RENDER.renderUID = 0;
            lastIndex = firstIndex = -1;
            MotionUpIndex = -1;
        }

        /// <summary>
        /// Handles queued events until the queue is empty or 10000 has passed by GetTimeMS. Returns
        /// false if an UNBIND_BRIDGE was handled during this call, and true otherwise.
        /// </summary>
        private bool ProcessRenderEvent()
        {
            bool flagContinueProcess = true;

            long start = FluxExLogger.GetTimeMS();

            do
            {
                if (queueM2R.Count == 0) break;

                if (queueM2R.TryDequeue(out RenderEvent req) == false)
                {
                    break;
                }

                if (req == null)
                {
                    FluxExLogger.InfoP("queueM2R.Get(ref req) returns true but req is null");
                    break;
                }
                switch (req.requestType)
                {
                    case RenderEvent.EType.INSERT:
                        {
                            DoInsert(req);
                            RearrangeItemList(checkLinearIndex: req.linearIndex, requestGroupIndex: req.indexGroup, requestItemIndex: req.indexItem, enableMotion: req.enableMotion);
                            break;
                        }
                    case RenderEvent.EType.REMOVE:
                        {
                            DoRemove(req);
                            // While looping, layout resumes at the removed position, or at the new
                            // last element when the removed one was last. Without looping, the
                            // whole list is laid out again from 0, unless the removed item was the
                            // last one.
                            if (looping)
                            {
                                int checkLinearIndex = req.linearIndex < RENDER.Items.Count ? req.linearIndex : RENDER.Items.Count - 1;
                                ScrollableItem last = RENDER.Items.ElementAtOrDefault(checkLinearIndex);
                                if (last == null) break;
                                RearrangeItemList(
                                        checkLinearIndex: checkLinearIndex,
                                        requestGroupIndex: last.GroupIndex,
                                        requestItemIndex: last.ItemIndex,
                                        enableMotion: req.enableMotion);
                                if (req.enableMotion)
                                {
                                    needUpdate = true;
                                }
                            }
                            else if (req.linearIndex < RENDER.Items.Count)
                            {
                                RearrangeItemList(
                                        checkLinearIndex: 0,
                                        requestGroupIndex: 0,
                                        requestItemIndex: 0,
                                        enableMotion: req.enableMotion);
                                if (req.enableMotion)
                                {
                                    needUpdate = true;
                                }
                            }
                            break;
                        }
                    case RenderEvent.EType.MOVE:
                        int sLinearIndex, sGroupIndex, sItemIndex;
                        if (DoMove(req, out sLinearIndex, out sGroupIndex, out sItemIndex))
                        {
                            RearrangeItemList(checkLinearIndex: sLinearIndex, requestGroupIndex: sGroupIndex, requestItemIndex: sItemIndex);
                        }
                        break;
                    case RenderEvent.EType.UPDATE:
                        {
                            if (req.update.morphingOn)
                            {
                                DoMorphing(req);
                            }
                            else
                            {
                                int udLinearIndex, groupIndex, itemIndex;
                                float diffW;
                                if (DoUpdate(req, out udLinearIndex, out groupIndex, out itemIndex, out diffW))
                                {
                                    // A pure height change needs no relayout of neighbours.
                                    // DoUpdate has already marked the view for an update.
                                    if (diffW == 0)
                                        break;
                                    FluxExLogger.DebugP(">>>>> UPDATE is called Item[%d1] diffW[%f1]", udLinearIndex, f1: diffW);
                                    RearrangeItemList(udLinearIndex, groupIndex, itemIndex, diffW);
                                }
                            }
                            break;
                        }
                    case RenderEvent.EType.UI_DIRECTION_CHANGED:
                        {
                            FluxExLogger.DebugP("UI_DIRECTION_CHANGED is called [%s1]", s1: FluxExLogger.EnumToString(req.uiDirection));
                            // Swaps the paddings and moves the baseline, then lays everything out
                            // from 0 without motion so items jump to their mirrored places.
                            ListUIDirection = req.uiDirection;
                            RearrangeItemList(0, 0, 0, enableMotion: false);
                            if (PushbackEnabled)
                            {
                                focusChanged = true;
                            }
                            needUpdate = true;
                            break;
                        }
                    case RenderEvent.EType.RESET_FOCUS:
                        // Only acts when the list is rotated and PreviousFocusIndex is not 1.
                        if (firstIndex > 0 && PreviousFocusIndex != 1)
                        {
                            ResetItemPosX();
                        }
                        break;
                    case RenderEvent.EType.COMPLETE_BIND_COMPONENT:
                        {
                            ProcessEventCompleteBindComponent(req);
                            break;
                        }
                    case RenderEvent.EType.COMPLETE_BIND_GROUP_NAME:
                        {
                            ProcessEventCompleteBindGroupName(req);
                            break;
                        }
                    case RenderEvent.EType.BIND_BRIDGE:
                        {
                            ProcessEventBindBridge(req);
                            break;
                        }
                    case RenderEvent.EType.UNBIND_BRIDGE:
                        {
                            ProcessEventUnbindBridge(req);
                            flagContinueProcess = false;
                            break;
                        }
                    case RenderEvent.EType.UPDATE_GROUPNAME:
                        {
                            ProcessEventUpdateGroupName(req);
                            break;
                        }
                    case RenderEvent.EType.COMPLETE_BIND_GROUPDIVIDER:
                        {
                            ProcessEventUpdateGroupDivider(req);
                            break;
                        }
                    case RenderEvent.EType.RESET_ITEMS:
                        {
                            ProcessResetItems();
                            break;
                        }
                    case RenderEvent.EType.EDIT_MODE_PREPARE:
                        {
                            DoEditModePrepare(req);
                            break;
                        }
                    case RenderEvent.EType.EDIT_MODE_START:
                        {
                            DoEditMode(req, true);
                            break;
                        }
                    case RenderEvent.EType.EDIT_MODE_END:
                        {
                            DoEditMode(req, false);
                            break;
                        }
                }
                if (start == 0)
                {
                    start = FluxExLogger.GetTimeMS();
                }
            } while (FluxExLogger.GetTimeMS() - start < 10000);

            return flagContinueProcess;
        }

        private void DoEditModePrepare(RenderEvent req)
        {
            preEditMode = true; // it must be placed first before typing assigning others
            editModeStartIndex = req.editModeStartIndex;
            editModeEndIndex = req.editModeEndIndex;
            editModeOpacity = req.editModeOpacity;
            FluxExLogger.DebugP("is called start[%d1] end[%d2] opacity[%f1]", editModeStartIndex, editModeEndIndex, f1: editModeOpacity);
        }

        /// <summary>
        /// Starting edit mode only takes effect after EDIT_MODE_PREPARE. Either way focus layout is
        /// rebuilt. Ending clears the whole edit state and sets outEditMode, so one more
        /// UpdateItemDestination pass moves the items back.
        /// </summary>
        private void DoEditMode(RenderEvent req, bool enableEditMode)
        {
            if (enableEditMode)
            {
                if (preEditMode)
                {
                    editModeGap = req.editModeGap;// add gap
                    inEditMode = true;
                    outEditMode = false;
                    editModeGroupIndex = req.indexGroup;
                    FluxExLogger.DebugP("is called start[%d1] end[%d2] opacity[%f1]", editModeStartIndex, editModeEndIndex, f1: editModeOpacity);
                }
                focusChanged = true;
            }
            else
            {
                editModeGap = 0;
                inEditMode = false;
                outEditMode = true;
                preEditMode = false;
                editModeGroupIndex = -1;
                editModeStartIndex = -1;
                editModeEndIndex = -1;
                editModeOpacity = 1;
                focusChanged = true;
            }

        }


        /// <summary>
        /// Stores the bound divider component and its size on the group, creating the group entry
        /// if needed.
        /// </summary>
        private void ProcessEventUpdateGroupDivider(RenderEvent req)
        {
            ScrollableItem groupItem = GetGroupItem(req.indexGroup);
            groupItem.groupDividerID = req.divider.componentId;
            groupItem.groupDividerWidth = req.divider.width;
            groupItem.groupDividerHeight = req.divider.height;
        }

        /// <summary>
        /// Updates the title size. Only a width change triggers an update, because the position
        /// code reads the width.
        /// </summary>
        private void ProcessEventUpdateGroupName(RenderEvent req)
        {
            ScrollableItem groupItem = GetGroupItem(req.indexGroup);
            bool widthChanged = groupItem.groupTitleWidth != req.update.width;
            groupItem.groupTitleWidth = req.update.width;
            groupItem.groupTitleHeight = req.update.height;
            if (widthChanged)
            {
                needUpdate = true;
            }
        }

        /// <summary>
        /// Drops events while a reset is pending. Past 2048 queued events the queue is discarded
        /// and a reset flagged, but only while the app is paused. Otherwise the queue keeps
        /// growing.
        /// </summary>
        internal void PutRenderEvent(RenderEvent e)
        {
            if (IsResetRequired)
                return;
            queueM2R.Enqueue(e);

            if (queueM2R.Count > 2048)
            {
                if (IsAppPaused)
                {
                    FluxExLogger.ErrorP("[%s1] The number of events in QueueM2R has exceed the capacity!! (%d1)", queueM2R.Count, s1: Name);
                    queueM2R = new ConcurrentQueue<RenderEvent>();
                    IsResetRequired = true;
                }
            }

        }

        /// <summary>
        /// Logs every item's group and rect, then group rects looked up by keys 0 through Count -
        /// 1, so groups with other keys are logged as not found, followed by the page rect.
        /// </summary>
        private void PrintItemInfo()
        {
            int i = 0;

            if (RENDER.Items.Count != 0)
            {
                foreach (var item in RENDER.Items)
                {
                    if (item != null && item.ItemRect != null)
                    {
                        FluxExLogger.DebugP("[%s1] ITEM-[%d1]  GROUP[%d2] Item.X[%f1]/Width[%f2]", i++, item.GroupIndex, s1: Name, f1: item.ItemRect.X, f2: item.ItemRect.Width);
                    }
                    else
                    {
                        FluxExLogger.DebugP("[%s1] ITEM-[%d1] is NULL", i++, s1: Name);
                    }
                }
            }

            if (RENDER.GroupItems.Count != 0)
            {
                for (int i1 = 0; i1 < RENDER.GroupItems.Count; i1++)
                {
                    if (RENDER.GroupItems.TryGetValue(i1, out ScrollableItem item))
                    {
                        FluxExLogger.DebugP("[%s1] GroupItem[%d1] Rect[%f1,%f2,%f3,%f4]", i1, s1: Name, f1: item.ItemRect.X, f2: item.ItemRect.Y, f3: item.ItemRect.Width, f4: item.ItemRect.Height);
                    }
                    else
                    {
                        FluxExLogger.DebugP("[%s1] GroupItem[%d1] is not found", i1, s1: Name);
                    }
                }
            }
            FluxExLogger.DebugP("[%s1] >>>>>>>>>>>>> ITEMS Rect[%f1,%f2,%f3,%f4]", s1: Name, f1: pageRect.X, f2: pageRect.Y, f3: pageRect.Width, f4: pageRect.Height);
        }
    }
}
