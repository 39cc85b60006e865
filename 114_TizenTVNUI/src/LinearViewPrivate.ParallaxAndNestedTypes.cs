/*
 * Drives the list's vertical parallax motion and defines the list's nested helper types.
 * PlayParallaxMotion first moves the titles, dividers and item views of the loaded visible range
 * straight to a start Y. It then has PlayParallaxMotionInternal queue staggered PositionY
 * animations on the shared parallaxAnimation player and play them. When the list has focus, the
 * stagger spreads out from the focused item, found through curFocusGroupIndex and
 * curFocusItemIndex; otherwise it runs top to bottom. NotifyScrollState raises ListScrolled when
 * horizontal scrolling reaches or leaves the start position. Item and Group hold each entry's
 * views, layout Rect and horizontal repositioning animations, with right-to-left mirroring.
 */
using System;
using System.Collections.Generic;

using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.NUI.GraphicsProcessing.Svg;
using Tizen.NUI.Accessibility;

using System.Linq;

namespace Tizen.TV.NUI
{
    public partial class LinearView : Control
    {
        /// <summary>
        /// Its SizeWidth and SizeHeight are the viewport size used to find which groups and items
        /// are loaded and visible when a parallax motion starts.
        /// </summary>
        protected View scrollArea; // scroll area for float grabbing, parent must be focusable view
        /// <summary>
        /// Negating its X and Y gives the viewport origin in content coordinates; NotifyScrollState
        /// reads its X as the current horizontal position.
        /// </summary>
        protected Rect itemGroupRect; //item group Rect
        /// <summary>
        /// With curFocusItemIndex, this is the pivot the focused parallax stagger spreads out from
        /// in both directions.
        /// </summary>
        protected int curFocusGroupIndex;
        protected int curFocusItemIndex;
        /// <summary>
        /// The one player shared by every parallax run: PlayParallaxMotion ignores new requests
        /// while it is Playing and clears it before new animations are queued. It is dereferenced
        /// without a null check, so it must exist before any motion is requested.
        /// </summary>
        private AnimationPlayer parallaxAnimation;

        /// <summary>
        /// Records the motion type of the last request that PlayParallaxMotion accepted; a request
        /// dropped because the player was busy leaves it unchanged.
        /// </summary>
        private ParallaxMotionType animationType;

        /// <summary>
        /// Queues one PositionY animation per view. Each starts at cuurentStep * increment and ends
        /// duration later. The step grows only when an animation is actually queued, so missing
        /// views leave no gaps in the stagger. Example: the third queued view has step 2, so it
        /// runs from 20 to 20 + duration. The player must already be cleared and the views already
        /// at their start positions, which PlayParallaxMotion does before calling this.
        /// </summary>
        private void PlayParallaxMotionInternal(float offset, Range curRange)
        {
            int duration = Constants.DURATION_PARALLAX_MOTION;
            // Spacing between the start times of consecutive animations, in the same time units as
            // duration.
            int increment = 10;

            int cuurentStep = 0;

            // update title part
            for (int groupIndex = curRange.startGroupIndex; groupIndex <= curRange.endGroupIndex; groupIndex++)
            {
                // In this title pass the step advances once per group even when the group has no
                // title, so title timing follows the group index rather than the number of titles.
                Group group = GetGroup(groupIndex);
                if (group?.Title != null)
                {
                    // Titles go to offset itself, not to a Rect-based Y, because
                    // PlayParallaxMotion places each title at the bare start offset and their
                    // resting Y is 0.
                    parallaxAnimation.AnimateTo(group.Title, "PositionY", offset, cuurentStep * increment, cuurentStep * increment + duration, curveType: AnimationCurve.EaseInOUt);
                }
                cuurentStep++;
            }

            // With focus, the motion ripples outward from the focused item: an upward walk starts
            // at step 0 and a downward walk restarts at step 1, so views next to the focus move
            // first and the timing spreads in both directions.
            if (HasFocus() == true)
            {
                // 1) update prev items and bar from cur focus item to above item
                cuurentStep = 0;
                // The upward walk goes down to group 0, not just to curRange.startGroupIndex, so
                // groups above the loaded range are visited too; null groups, items and views are
                // skipped by the null checks.
                for (int groupIndex = curFocusGroupIndex; groupIndex >= 0; groupIndex--)
                {
                    // In the focus group the walk starts at the focused item itself; in earlier
                    // groups it starts at the value GetItemCount returns and counts down to index
                    // 0.
                    int itemIndex = (groupIndex == curFocusGroupIndex) ? (curFocusItemIndex) : (GetItemCount(groupIndex));
                    for (int index = itemIndex; index >= 0; index--)
                    {
                        Item item = GetItem(groupIndex, index);
                        float adjust = offset;
                        if (groupIndex == curFocusGroupIndex && index == curFocusItemIndex)
                        {
                            // The focused item travels 20% further than the rest. For example, an
                            // offset of -40 becomes -48, which makes it stand out from its
                            // neighbours.
                            adjust = offset * 1.2f;
                        }
                        if (item?.itemView != null)
                        {
                            parallaxAnimation.AnimateTo(item.itemView, "PositionY", item.rect.Y + adjust, cuurentStep * increment, cuurentStep * increment + duration, curveType: AnimationCurve.EaseInOUt);
                            cuurentStep++;
                        }
                    }
                    // While walking up, the previous group's divider is queued after this group's
                    // items, so dividers animate in the order the walk reaches them.
                    if (groupIndex > 0)
                    {
                        Group prevGroup = GetGroup(groupIndex - 1);
                        if (prevGroup?.divider != null)
                        {
                            parallaxAnimation.AnimateTo(prevGroup.divider, "PositionY", prevGroup.rect.Y + offset, cuurentStep * increment, cuurentStep * increment + duration, curveType: AnimationCurve.EaseInOUt);
                            cuurentStep++;
                        }
                    }
                }

                // 2) update focusd and next items and bar from cur focus item to below item
                cuurentStep = 1; //item appear earlier than control
                // The downward walk stops at curRange.endGroupIndex; items below the loaded range
                // get no animation.
                for (int groupIndex = curFocusGroupIndex; groupIndex <= curRange.endGroupIndex; groupIndex++)
                {
                    // The focused item is skipped here because the upward walk already animated it
                    // with the larger offset.
                    int startItemIndex = (groupIndex == curFocusGroupIndex) ? (curFocusItemIndex + 1) : (0);
                    // Unlike the other loops, the bound here is exclusive: indices run from 0 to
                    // GetItemCount - 1.
                    for (int index = startItemIndex; index < GetItemCount(groupIndex); index++)
                    {
                        Item item = GetItem(groupIndex, index);
                        if (item?.itemView != null)
                        {
                            parallaxAnimation.AnimateTo(item.itemView, "PositionY", item.rect.Y + offset, cuurentStep * increment, cuurentStep * increment + duration, curveType: AnimationCurve.EaseInOUt);
                            cuurentStep++;
                        }
                    }
                    // Each group's own divider is queued after its items, so it follows the items
                    // above it in the stagger.
                    Group group = GetGroup(groupIndex);
                    if (group?.divider != null)
                    {
                        parallaxAnimation.AnimateTo(group.divider, "PositionY", group.rect.Y + offset, cuurentStep * increment, cuurentStep * increment + duration, curveType: AnimationCurve.EaseInOUt);
                        cuurentStep++;
                    }
                }
            }
            else
            {
                // Without focus there is one continuous stagger over the loaded range only,
                // starting with its first group.
                for (int groupIndex = curRange.startGroupIndex; groupIndex <= curRange.endGroupIndex; groupIndex++)
                {
                    Group group = GetGroup(groupIndex);
                    // The range's start and end item indices limit the first and last groups;
                    // middle groups run from 0 up to and including the value GetItemCount returns.
                    int startItemIndex = (groupIndex == curRange.startGroupIndex) ? (curRange.startItemIndex) : (0);
                    int endItemIndex = (groupIndex == curRange.endGroupIndex) ? (curRange.endItemIndex) : (GetItemCount(groupIndex));
                    for (int index = startItemIndex; index <= endItemIndex; index++)
                    {
                        Item item = GetItem(groupIndex, index);
                        if (item?.itemView != null)
                        {
                            parallaxAnimation.AnimateTo(item.itemView, "PositionY", item.rect.Y + offset, cuurentStep * increment, cuurentStep * increment + duration, curveType: AnimationCurve.EaseInOUt);
                            cuurentStep++;
                        }
                    }
                    if (group?.divider != null)
                    {
                        parallaxAnimation.AnimateTo(group.divider, "PositionY", group.rect.Y + offset, cuurentStep * increment, cuurentStep * increment + duration, curveType: AnimationCurve.EaseInOUt);
                        cuurentStep++;
                    }
                }
            }

            // Playback starts only after every animation for this run has been queued on the
            // player.
            parallaxAnimation.Play();
        }

        /// <summary>
        /// Accepts a new motion only when the player is not Playing; a request that arrives
        /// mid-motion is logged and dropped, not queued. Appear sets views off their rest Y by
        /// offset and animates them back. Any other type starts at rest and moves them away.
        /// Example with offset 40: Appear goes from rect.Y + 40 to rect.Y; the other types go from
        /// rect.Y to rect.Y - 40.
        /// </summary>
        private void PlayParallaxMotion(ParallaxMotionType motionType, float offset)
        {
            if (parallaxAnimation.State == AnimationPlayer.States.Playing)
            {
                TNLog.I("parallax animation is playing");
                return;
            }

            // Removes animations left from the previous run so the new one doesn't replay them.
            parallaxAnimation.Clear();

            animationType = motionType;
            // Builds the viewport in content coordinates. For example, itemGroupRect.Y = -300
            // gives a viewport whose top is content Y 300, as tall as scrollArea.
            Range curRange = GetNextLoadedRange(new Rect(-itemGroupRect.X, -itemGroupRect.Y, scrollArea.SizeWidth, scrollArea.SizeHeight), true);

            // 1. set parallax start transform

            float curOffset = 0.0f;
            // Appear starts displaced by the full offset; every other motion type starts from the
            // resting layout.
            if (motionType == ParallaxMotionType.Appear)
            {
                curOffset = offset;
            }
            else
            {
                curOffset = 0.0f;
            }
            // Moves the views in the loaded range straight to their start Y without animation, so
            // each queued animation has a known starting value.
            for (int groupIndex = curRange.startGroupIndex; groupIndex <= curRange.endGroupIndex; groupIndex++)
            {
                Group group = GetGroup(groupIndex);
                if (group?.Title != null)
                {
                    // Titles are set to the bare offset, matching the absolute target
                    // PlayParallaxMotionInternal animates them to.
                    group.Title.PositionY = curOffset;
                }
                if (group?.divider != null)
                {
                    group.divider.PositionY = group.rect.Y + curOffset;
                }
                // Same range bounds as the unfocused branch of PlayParallaxMotionInternal, so the
                // views placed here are the ones it animates there.
                int startItemIndex = (groupIndex == curRange.startGroupIndex) ? (curRange.startItemIndex) : (0);
                int endItemIndex = (groupIndex == curRange.endGroupIndex) ? (curRange.endItemIndex) : (GetItemCount(groupIndex));
                for (int index = startItemIndex; index <= endItemIndex; index++)
                {
                    Item item = GetItem(groupIndex, index);
                    if (item?.itemView != null)
                    {
                        item.itemView.PositionY = item.rect.Y + curOffset;
                    }
                }
            }

            // 2. generate parallax motion into parallaxAnimation
            offset = curOffset - offset;
            // offset now holds the target displacement, curOffset - offset: 0 for Appear, meaning
            // back to rest, and -offset otherwise.
            PlayParallaxMotionInternal(offset, curRange);

        }


        /// <summary>
        /// Uses itemGroupRect.X as the position before the move and itemGroupDestX as the target.
        /// If the target is at the start (about 0), it sends ListScrolled with first parameter 0.
        /// Otherwise, if the move leaves the start, it sends 1. Moves between two non-zero
        /// positions send nothing. If both values are about 0, the first case wins and 0 is sent.
        /// </summary>
        private void NotifyScrollState(float itemGroupDestX)
        {
            TNLog.I(string.Format("itemGroupDestX {0}, itemGroupRectX {1} ", itemGroupDestX, itemGroupRect.X));
            float destAbsX = Math.Abs(itemGroupDestX);
            float curAbsX = Math.Abs(itemGroupRect.X);
            // Positions within 0.000001 of zero count as the start, which absorbs float rounding
            // after animated scrolls.
            if (destAbsX < 0.000001f)
            {
                SendListEvent(ListEventType.ListScrolled, 0, 0, 0, 0);
            }
            else if (curAbsX < 0.000001f)
            {
                SendListEvent(ListEventType.ListScrolled, 1, 0, 0, 0);
            }
        }

        /// <summary>
        /// Sentinel for a count that has not been computed or is not valid.
        /// </summary>
        protected static readonly int INVALID_COUNT = -1;
        /// <summary>
        /// Tolerance that Item.ResetItemPosition uses to decide whether an offset really changed.
        /// </summary>
        protected static readonly float EPSINON = 0.00001f;
        /// <summary>
        /// Evaluates to 15000, stored as uint.
        /// </summary>
        private static readonly uint RemindLeadTime = 15 * 1000;

        private static readonly int BASIC_DURATION = 333;
        //Appear
        private static readonly int APPEAR_SCALE_DURATION = 1500;
        private static readonly int APPEAR_OPACITY_DURATION = 500;
        private static readonly int APPEAR_POSITION_DURATION = 1500;
        private static readonly int APPEAR_DELAY = 33;
        private static readonly int APPEAR_LEAD = 100;
        //Delete
        private static readonly int DELETE_DURATION = 500;
        private static readonly int DELETE_INTERVAL = 80;
        private static readonly int DELETE_DELAY = 33;
        private static readonly int DELETE_LEAD = 80;
        //ToHome
        private static readonly int TOHOME_DURATION = 1400;
        private static readonly int TOHOME_DELAY = 17;
        private static readonly int TOHOME_LEAD = 167; // tohome - leave

        /// <summary>
        /// Payload for list events: an event type, an optional data object and a param array that
        /// always starts with four slots set to 0.
        /// </summary>
        public class ListEventArgs : EventArgs
        {
            private ListEventType eventType;
            private object eventData;

            public object EventData
            {
                get
                {
                    return eventData;
                }
                set
                {
                    eventData = value;
                }
            }

            public ListEventType EventType
            {
                get
                {
                    return eventType;
                }
                set
                {
                    eventType = value;
                }
            }
            public int[] param = new int[4];
        }

        /// <summary>
        /// Tuning values for the list, with defaults from the parameterless constructor. Divider
        /// and arrow image paths and divider sizes get no value there, so they keep their field
        /// initializers or type defaults until a caller sets them.
        /// </summary>
        public class Attributes : Control.Attributes
        {
            public int ListLeftPadding;
            public int ListRightPadding;
            public int GroupSpacing;
            public int ItemSpacing;
            public int ItemTopPad;
            public string GroupDividerURL = null;
            public string HighContrastGroupDividerURL = null;
            public Size GroupDividerSize;
            public float GroupDividerPosY;
            public string ItemDividerURL = null;
            public string HighContrastItemDividerURL = null;
            public Size ItemDividerSize;
            public float ItemDividerPosY;
            public int PreloadFrontItemSize;
            public int PreloadBackItemSize;
            public int ScrollAniDuration;
            public bool StateLastItemDividerEnable = false;
            public uint RemindTimerInterval;
            public int RemindBreathOutDuration;
            public int RemindBreathInDuration;
            public int RemindIntervalDuration;
            public int ItemPosXAniDuration;
            public int BounceBackAniDelay;
            public int BounceBackAniDuration;
            public int FloatingAniDuration;
            public float BounceBackOffset;
            public float MoveOffset;
            public float FloatingOffset;
            public float FocusOffset;
            public int ScrollBarOpacityAniDuration;
            public uint ScrollBarTimerInterval;
            public int JumpFocusAniDuration;
            public int CancelMovingAniDuration;
            public string LeftArrowURL = @"";
            public string RightArrowURL = @"";
            public string HighContrastLeftArrowURL = @"";
            public string HighContrastRightArrowURL = @"";
            public bool HasFixArea;
            public int FixAreaItemSpace;
            public bool FlagShoveItemEnable;
            public int ClipOffset;
            public bool FlagFocusInScrollBarEnable;
            public bool BreathAniEnable;
            public bool BounceAniEnable;
            public bool AnimationEnable;
            public bool FakeFocusEnable;

            public TitleAnimationType TitleAnimationType;

            public float AppearOffset;

            public FocusAnimationType FocusAnimationType;

            public Attributes()
            {
                ListLeftPadding = 40;
                ListRightPadding = 40;
                GroupSpacing = 40;
                ItemSpacing = 2;
                ItemTopPad = 70;

                PreloadFrontItemSize = 3;
                PreloadBackItemSize = 3;
                ScrollAniDuration = 500;
                RemindTimerInterval = 5000;
                RemindBreathOutDuration = 500;
                RemindBreathInDuration = 668;
                RemindIntervalDuration = 83;
                ItemPosXAniDuration = 200;
                BounceBackAniDelay = 50;
                BounceBackAniDuration = 1000;
                FloatingAniDuration = 2500;
                BounceBackOffset = 1.0f;
                MoveOffset = 50.0f;
                FloatingOffset = 30.0f;
                FocusOffset = 0.0f;
                ScrollBarOpacityAniDuration = 200;
                ScrollBarTimerInterval = 1000;
                JumpFocusAniDuration = 300;
                CancelMovingAniDuration = 200;
                HasFixArea = false;
                FixAreaItemSpace = 10;
                FlagShoveItemEnable = true;
                // ItemTopPad is assigned above, so ClipOffset gets its value of 70 here; moving
                // this line above that assignment would give 0.
                ClipOffset = ItemTopPad;
                FlagFocusInScrollBarEnable = true;
                BreathAniEnable = true;
                BounceAniEnable = true;
                AnimationEnable = true;
                FakeFocusEnable = false;
                TitleAnimationType = TitleAnimationType.None;

                AppearOffset = 40.0f;

                FocusAnimationType = FocusAnimationType.Elastic;
            }

            /// <summary>
            /// When attrs is null, the base constructor still runs with null and the method
            /// returns. The result keeps only field initializers and type defaults, such as 0 for
            /// numbers, false for most flags and null or empty paths. It does not get the values
            /// the parameterless constructor sets.
            /// </summary>
            public Attributes(Attributes attrs)
                : base(attrs)
            {
                if (attrs == null)
                {
                    return;
                }
                ListLeftPadding = attrs.ListLeftPadding;
                ListRightPadding = attrs.ListRightPadding;
                GroupSpacing = attrs.GroupSpacing;
                ItemSpacing = attrs.ItemSpacing;
                ItemTopPad = attrs.ItemTopPad;
                GroupDividerURL = attrs.GroupDividerURL;
                HighContrastGroupDividerURL = attrs.HighContrastGroupDividerURL;
                GroupDividerSize = attrs.GroupDividerSize;
                GroupDividerPosY = attrs.GroupDividerPosY;
                ItemDividerURL = attrs.ItemDividerURL;
                HighContrastItemDividerURL = attrs.HighContrastItemDividerURL;
                ItemDividerSize = attrs.ItemDividerSize;
                ItemDividerPosY = attrs.ItemDividerPosY;
                PreloadFrontItemSize = attrs.PreloadFrontItemSize;
                PreloadBackItemSize = attrs.PreloadBackItemSize;
                ScrollAniDuration = attrs.ScrollAniDuration;
                StateLastItemDividerEnable = attrs.StateLastItemDividerEnable;
                RemindTimerInterval = attrs.RemindTimerInterval;
                RemindBreathOutDuration = attrs.RemindBreathOutDuration;
                RemindBreathInDuration = attrs.RemindBreathInDuration;
                RemindIntervalDuration = attrs.RemindIntervalDuration;
                ItemPosXAniDuration = attrs.ItemPosXAniDuration;
                BounceBackAniDelay = attrs.BounceBackAniDelay;
                BounceBackAniDuration = attrs.BounceBackAniDuration;
                FloatingAniDuration = attrs.FloatingAniDuration;
                BounceBackOffset = attrs.BounceBackOffset;
                MoveOffset = attrs.MoveOffset;
                FloatingOffset = attrs.FloatingOffset;
                FocusOffset = attrs.FocusOffset;
                ScrollBarOpacityAniDuration = attrs.ScrollBarOpacityAniDuration;
                ScrollBarTimerInterval = attrs.ScrollBarTimerInterval;
                JumpFocusAniDuration = attrs.JumpFocusAniDuration;
                CancelMovingAniDuration = attrs.CancelMovingAniDuration;
                LeftArrowURL = attrs.LeftArrowURL;
                RightArrowURL = attrs.RightArrowURL;
                HighContrastLeftArrowURL = attrs.HighContrastLeftArrowURL;
                HighContrastRightArrowURL = attrs.HighContrastRightArrowURL;
                HasFixArea = attrs.HasFixArea;
                FixAreaItemSpace = attrs.FixAreaItemSpace;
                FlagShoveItemEnable = attrs.FlagShoveItemEnable;
                ClipOffset = attrs.ClipOffset;
                FlagFocusInScrollBarEnable = attrs.FlagFocusInScrollBarEnable;
                BreathAniEnable = attrs.BreathAniEnable;
                BounceAniEnable = attrs.BounceAniEnable;
                AnimationEnable = attrs.AnimationEnable;
                FakeFocusEnable = attrs.FakeFocusEnable;
                TitleAnimationType = attrs.TitleAnimationType;

                AppearOffset = attrs.AppearOffset;

                FocusAnimationType = attrs.FocusAnimationType;
            }

            /// <summary>
            /// Goes through the copy constructor, so the clone is a LinearView.Attributes holding
            /// every field copied above.
            /// </summary>
            public override Control.Attributes Clone()
            {
                return new Attributes(this);
            }
        }

        /// <summary>
        /// Float rectangle used for item and group layout; X and Y are positions inside the item
        /// group and W and H are sizes.
        /// </summary>
        protected class Rect
        {
            public Rect()
            {
                X = 0;
                Y = 0;
                W = 0;
                H = 0;
            }

            public Rect(float x, float y, float w, float h)
            {
                X = x;
                Y = y;
                W = w;
                H = h;
            }

            public float X { get; set; }

            public float Y { get; set; }

            public float W { get; set; }

            public float H { get; set; }

            /// <summary>
            /// Returns a new Rect, so changing the clone leaves this one unchanged.
            /// </summary>
            public Rect Clone()
            {
                Rect clone = new Rect()
                {
                    X = X,
                    Y = Y,
                    W = W,
                    H = H
                };
                return clone;
            }
            /// <summary>
            /// Two Rects are equal only when all four floats match exactly; null or any non-Rect
            /// object gives false.
            /// </summary>
            public override bool Equals(Object obj)
            {
                Rect lhs = this;
                Rect rhs = obj as Rect;

                if (rhs == null)
                {
                    return false;
                }

                return (lhs.X == rhs.X && lhs.Y == rhs.Y && lhs.W == rhs.W && lhs.H == rhs.H);
            }
            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }

        // inner type
        protected class Item
        {
            /// <summary>
            /// Position of the item: its group and its index inside that group.
            /// </summary>
            public int groupIndex;
            public int index;
            /// <summary>
            /// Layout rectangle. The horizontal offset passed to the reset methods is added to
            /// rect.X rather than stored in it.
            /// </summary>
            public Rect rect;
            public View divider;
            public ImageView dividerContent;
            public View itemView;
            public Animation scaleUpAni;
            public Animation scaleDnAni;
            public Animation itemPosXAni;
            public Animation dividerPosXAni;

            internal EventHandler scaleUpHandler;
            internal EventHandler scaleDnHandler;
            internal EventHandler itemPosXHandler;

            /// <summary>
            /// Can only be set by code in this assembly; the class itself only sets it to false in
            /// the constructor.
            /// </summary>
            public bool IsScaled { get; internal set; }

            /// <summary>
            /// The last horizontal offset applied. ResetItemPosition compares against it to skip
            /// redundant moves; ResetFocusItemPosition stores either the full or the halved offset
            /// here.
            /// </summary>
            private float posOffset;

            public Item()
            {
                rect = new Rect(0, 0, 0, 0);
                IsScaled = false;
                posOffset = 0;
            }

            /// <summary>
            /// Stops every running item animation, then places and sizes the view at once. In RTL,
            /// the origin is the parent's top right and X is mirrored. Example: rect.X 100, W 200,
            /// offset 10 gives X 110 left to right, and -200 - 110 = -310 right to left.
            /// </summary>
            public void RelayoutItemView(float offset, bool bRTL = false)
            {
                StopAllAni();

                if (itemView != null)
                {
                    itemView.ParentOrigin = bRTL ? Tizen.NUI.ParentOrigin.TopRight : Tizen.NUI.ParentOrigin.TopLeft;
                    itemView.PositionX = bRTL ? -rect.W - (rect.X + offset) : rect.X + offset;
                    itemView.PositionY = rect.Y;
                    itemView.Size = new Size(rect.W, rect.H, 0);
                    posOffset = offset;
                }
            }

            /// <summary>
            /// Moves the item and its divider to rect.X + offset, either animated or at once. With
            /// bCheckOffset, nothing happens when the offset differs from posOffset by no more than
            /// EPSINON. Example: with posOffset 20 and offset 20.000001 the call does nothing,
            /// while offset 25 moves the item.
            /// </summary>
            public void ResetItemPosition(float offset, bool bAni = true, bool bRTL = false, bool bCheckOffset = false)
            {
                if (itemView != null)
                {
                    itemView.ParentOrigin = bRTL ? Tizen.NUI.ParentOrigin.TopRight : Tizen.NUI.ParentOrigin.TopLeft;
                    float posX = bRTL ? -rect.W - (rect.X + offset) : rect.X + offset;
                    TNLog.I("group : " + groupIndex.ToString() + " itemIndex : " + index.ToString() + " cur : " + itemView.PositionX.ToString() +
                        " position : " + posX.ToString());

                    if (!bCheckOffset || Math.Abs(posOffset - offset) > LinearView.EPSINON)
                    {
                        // The running X animation is stopped first so the new target doesn't
                        // compete with an old one.
                        LinearView.StopAnimation(itemPosXAni);
                        if (bAni)
                        {
                            // With bAni set, the view moves only through itemPosXAni; if that is
                            // null, PositionX is left as it is, though posOffset is still updated
                            // below.
                            if (itemPosXAni != null)
                            {
                                itemPosXAni.Clear();
                                itemPosXAni.AnimateTo(itemView, "PositionX", posX);
                                itemPosXAni.Play();
                            }
                        }
                        else
                        {
                            itemView.PositionX = posX;
                        }

                        // The divider is moved only when the item's offset changed, so it stays
                        // next to the item.
                        posOffset = offset;
                        ResetDividerPosition(offset, bAni, bRTL);
                    }
                }

            }

            /// <summary>
            /// Places the divider at the item's right edge plus offset. Example: rect.X 100, W 200,
            /// offset 10 gives 310; in RTL, with a divider 2 wide, it is -2 - 310 = -312.
            /// </summary>
            public void ResetDividerPosition(float offset, bool bAni, bool bRTL = false)
            {
                if (divider != null)
                {
                    divider.ParentOrigin = bRTL ? Tizen.NUI.ParentOrigin.TopRight : Tizen.NUI.ParentOrigin.TopLeft;
                    float posX = bRTL ? -divider.SizeWidth - (rect.X + rect.W + offset) : rect.X + rect.W + offset;
                    LinearView.StopAnimation(dividerPosXAni);
                    if (bAni)
                    {
                        if (dividerPosXAni != null)
                        {
                            dividerPosXAni.Clear();
                            dividerPosXAni.AnimateTo(divider, "PositionX", posX);
                            dividerPosXAni.Play();
                        }
                    }
                    else
                    {
                        divider.PositionX = posX;
                    }
                }
            }

            /// <summary>
            /// Moves the focused item by only half the offset (for example, 40 gives 20). The one
            /// exception is right-to-left with bFixed in group 0, where it takes the full offset.
            /// The divider always gets the full offset, and it is repositioned even when itemView
            /// is null.
            /// </summary>
            public void ResetFocusItemPosition(float offset, bool bAni = true, bool bRTL = false, bool bFixed = false)
            {
                float posX = 0;
                if (itemView != null)
                {
                    itemView.ParentOrigin = bRTL ? Tizen.NUI.ParentOrigin.TopRight : Tizen.NUI.ParentOrigin.TopLeft;
                    // The full-offset case needs all three: bRTL, bFixed and groupIndex 0. Left to
                    // right, the focused item is always halved.
                    if (bRTL && bFixed != false && groupIndex == 0)
                    {//fixed focus
                        posOffset = offset;
                    }
                    else
                    {//float focus
                        posOffset = offset / 2;
                    }

                    posX = bRTL ? -rect.W - (rect.X + posOffset) : rect.X + posOffset;
                    TNLog.I("group : " + groupIndex.ToString() + " itemIndex : " + index.ToString() + " cur : " + itemView.PositionX.ToString() +
                        " position : " + posX.ToString() + " posOffset : " + posOffset.ToString() + " offset : " + offset.ToString());

                    LinearView.StopAnimation(itemPosXAni);
                    if (bAni)
                    {
                        if (itemPosXAni != null)
                        {
                            itemPosXAni.Clear();
                            itemPosXAni.AnimateTo(itemView, "PositionX", posX);
                            itemPosXAni.Play();
                        }
                    }
                    else
                    {
                        itemView.PositionX = posX;
                    }
                }
                ResetDividerPosition(offset, bAni, bRTL);
            }

            /// <summary>
            /// True only for index 0 in group 0.
            /// </summary>
            public bool IsFirst
            {
                get
                {
                    return (groupIndex == 0 && index == 0) ? true : false;
                }
            }

            public void ShowDivider()
            {
                if (divider != null)
                {
                    divider.Show();
                }
            }

            public void HideDivider()
            {
                if (divider != null)
                {
                    divider.Hide();
                }
            }

            /// <summary>
            /// Picks the up or down animation. If that animation is null, the method returns
            /// without stopping anything. Otherwise both scale animations are stopped before the
            /// new Scale target is queued, so an up and a down never run together.
            /// </summary>
            public void PlayScaleAni(bool bScaleUp, Vector3 scale)
            {
                Animation ani = bScaleUp ? scaleUpAni : scaleDnAni;
                if (ani == null)
                {
                    return;
                }
                StopScaleAni();

                ani.Clear();
                ani.AnimateTo(itemView, "Scale", scale);
                ani.Play();
            }

            public void StopScaleAni()
            {
                LinearView.StopAnimation(scaleUpAni);
                LinearView.StopAnimation(scaleDnAni);
            }

            /// <summary>
            /// The same end action, Cancel unless given, is applied to all four animations; null
            /// ones are skipped.
            /// </summary>
            public void StopAllAni(Animation.EndActions action = Animation.EndActions.Cancel)
            {
                if (scaleUpAni != null)
                {
                    scaleUpAni.Stop(action);
                }
                if (scaleDnAni != null)
                {
                    scaleDnAni.Stop(action);
                }
                if (itemPosXAni != null)
                {
                    itemPosXAni.Stop(action);
                }
                if (dividerPosXAni != null)
                {
                    dividerPosXAni.Stop(action);
                }
            }

            /// <summary>
            /// Stops, clears and disposes the four animations and drops their references. It
            /// detaches and disposes dividerContent and divider. itemView is only detached from its
            /// parent: it is not disposed and its reference is kept.
            /// </summary>
            public void Dispose()
            {
                StopAllAni();
                if (scaleDnAni != null)
                {
                    scaleDnAni.Clear();
                    scaleDnAni.Dispose();
                    scaleDnAni = null;
                }
                if (scaleUpAni != null)
                {
                    scaleUpAni.Clear();
                    scaleUpAni.Dispose();
                    scaleUpAni = null;
                }
                if (itemPosXAni != null)
                {
                    itemPosXAni.Clear();
                    itemPosXAni.Dispose();
                    itemPosXAni = null;
                }
                if (dividerPosXAni != null)
                {
                    dividerPosXAni.Clear();
                    dividerPosXAni.Dispose();
                    dividerPosXAni = null;
                }
                if (dividerContent != null)
                {
                    if (dividerContent.GetParent() != null)
                    {
                        dividerContent.GetParent().Remove(dividerContent);
                    }
                    dividerContent.Dispose();
                    dividerContent = null;
                }
                if (itemView != null)
                {
                    if (itemView.GetParent() != null)
                    {
                        itemView.GetParent().Remove(itemView);
                    }
                }
                if (divider != null)
                {
                    if (divider.GetParent() != null)
                    {
                        divider.GetParent().Remove(divider);
                    }
                    divider.Dispose();
                    divider = null;
                }
            }
        }

        // inner type
        protected partial class Group
        {
            /// <summary>
            /// Starts with an empty item list and a zero Rect, so FirstItem and LastItem return
            /// null until items are added.
            /// </summary>
            public Group()
            {
                rect = new Rect(0, 0, 0, 0);
                itemList = new List<Item>();
                posOffset = 0;
            }

            public int index;
            public Rect rect;
            public View divider;
            public ImageView dividerContent;
            public List<Item> itemList;
            /// <summary>
            /// The group's title view, laid out apart from the items.
            /// </summary>
            public View title;
            public HorizontalAlignment horizontalAlignment;

            public Animation dividerPosXAni;
            public Animation titlePosXAni;
            public Animation titleFocusAni;

            /// <summary>
            /// Last horizontal offset applied to the group.
            /// </summary>
            private float posOffset;

            /// <summary>
            /// Returns the list itself, not a copy, so changes through it change the group.
            /// </summary>
            public List<Item> ItemList
            {
                get { return itemList; }
            }

            public Item FirstItem
            {
                get
                {
                    // Returns null for an empty or null list instead of throwing.
                    if (itemList == null || itemList.Count == 0)
                    {
                        return null;
                    }
                    return itemList.ElementAt(0);
                }
            }

            public Item LastItem
            {
                get
                {
                    if (itemList == null || itemList.Count == 0)
                    {
                        return null;
                    }
                    return itemList.Last();
                }
            }

            /// <summary>
            /// Adds an item only if that same object is not already in the list; Item does not
            /// override Equals, so this compares references.
            /// </summary>
            public void AddItem(Item item)
            {
                if (!itemList.Contains(item))
                {
                    itemList.Add(item);
                }
            }


            /// <summary>
            /// Has no duplicate check, unlike AddItem; an index outside 0..Count makes List.Insert
            /// throw ArgumentOutOfRangeException.
            /// </summary>
            public void InsertItem(int index, Item item)
            {
                itemList.Insert(index, item);
            }

            /// <summary>
            /// Removes the first occurrence; an item not in the list leaves it unchanged.
            /// </summary>
            public void RemoveItem(Item item)
            {
                itemList.Remove(item);
            }

            /// <summary>
            /// Looks the item up by index through GetItem, then removes that object by reference.
            /// </summary>
            public void RemoveItem(int itemIndex)
            {
                itemList.Remove(GetItem(itemIndex));
            }
        }
    }
}
