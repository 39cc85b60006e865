/*
 * Holds the state and public surface of a horizontal list whose items are split into groups:
 * layout metrics, divider and arrow images, animation players, timers, view-recycling pools and
 * the focus position. Data comes from a bridge. SetBridge subscribes to the bridge's
 * DataChangeEvent, sizes the recycling pools from its item type count and starts the initial load.
 * Later item refreshes go back through the bridge's UpdateItem, and only for items that currently
 * hold a view. Focus is a pair of group index and item index, and most public methods check the
 * pair with IsGroupIndexValid or IsItemIndexValid before touching a group. Key navigation is
 * ignored while a jump, appear, parallax, delete or to-home animation is running, and
 * CancelMoveMode walks a moved item back to its original slot while keeping the bridge's data
 * order in step.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;

namespace Tizen.TV.NUI
{
    public partial class LinearView : Control
    {
        /// <summary>
        /// Groups in display order, addressed by group index. GetGroupCount returns its Count, and
        /// IsGroupIndexValid treats a null list as having no valid index.
        /// </summary>
        protected List<Group> groupList;
        /// <summary>
        /// Current data source. SetBridge detaches the previous one from OnDataChange before
        /// replacing it, so only one bridge feeds this view at a time.
        /// </summary>
        protected LinearBridge itemBridge;
        /// <summary>
        /// Container of item views and group titles. Scrolling is done by animating its PositionX,
        /// so titles added here move together with the items.
        /// </summary>
        protected View itemGroup;
        protected int groupSpace;
        protected int itemSpace;
        protected int fixAreaItemSpace;
        protected int itemTopPad;
        protected int listLeftPadding;
        protected int listRightPadding;
        protected string groupDividerURL;
        protected string highContrastGroupDividerURL;
        protected Size groupDividerSize;
        protected float groupDividerPosY;
        protected string itemDividerURL;
        protected string highContrastItemDividerURL;
        protected Size itemDividerSize;
        protected float itemDividerPosY;
        protected int scrollAniDuration;
        protected int itemAniDuration;
        protected int bounceAniDelay;
        protected int bounceAniDuration;
        protected int floatingAniDuration;
        protected uint remindTimerInterval;
        protected int remindBreathOutDuration;
        protected int remindBreathInDuration;
        protected int remindIntervalDuration;
        protected string leftArrowURL;
        protected string rightArrowURL;
        protected string highContrastLeftArrowURL;
        protected string highContrastRightArrowURL;
        protected ImageView leftArrow;
        protected ImageView rightArrow;
        protected View movingIndicator;
        /// <summary>
        /// Target focus pair used by key navigation. MoveFocus forwards these indices, not the
        /// current ones, to the directional overload, and CancelMoveMode resets the item part to
        /// the original slot.
        /// </summary>
        protected int tagFocusGroupIndex;
        protected int tagFocusItemIndex;
        /// <summary>
        /// Cached Item for the current focus pair. SetCurFocusIndex refreshes it whenever the pair
        /// changes.
        /// </summary>
        protected Item curFocusItem;
        /// <summary>
        /// Margin kept on each side of the scroll area. The FocusRangeWidth setter derives
        /// scrollRange from it.
        /// </summary>
        protected float focusRangeWidth;
        protected Rect scrollRange;
        protected float focusOffset;
        protected int clipOffset;
        /// <summary>
        /// Items that currently hold a view. UpdateItem and UpdateAllItems refresh only members of
        /// this set, and move-mode cancelling removes slots whose view became null.
        /// </summary>
        protected HashSet<Item> loadedItemSet;
        protected Range loadedItemsRange;
        /// <summary>
        /// Pool of views kept for reuse, stored as an array of view lists. SetBridge calls
        /// SetViewTypeCount with the bridge's item type count before the first load.
        /// </summary>
        protected List<View>[] recycledViews;
        protected int viewTypeCount;
        protected List<View> recycledDividers;
        /// <summary>
        /// Item group X position, group index and item index captured for move mode. CancelMoveMode
        /// uses originalItemIndex as the slot to return the moved item to.
        /// </summary>
        protected float originalItemGroupPosX;
        protected int originalGroupIndex;
        protected int originalItemIndex;
        /// <summary>
        /// Focus pair that was current before the last SetCurFocusIndex call.
        /// </summary>
        private int oldFocusGroupIndex;
        private int oldFocusItemIndex;
        private bool isLastItemdividerEnable;
        private bool isMoveEnabled;
        private bool hasFixArea;
        private bool isDisposed;
        /// <summary>
        /// Counts key presses that passed every guard in MoveFocus, including presses made while
        /// the list is not focused.
        /// </summary>
        private int pressCount;
        private bool isFlagShoveItemEnable;
        private bool isFlagFocusInScrollBarEnable;
        private bool isBreathAniEnable;
        private bool isBounceAniEnable;
        private bool isAnimationEnable;
        private bool isBouncePlaying;
        /// <summary>
        /// Backing flag of StateFakeFocusEnable. It is only stored after the focus gain or loss
        /// handler has run.
        /// </summary>
        private bool hasFakeFocus;
        private bool isFakeFocusEnable;
        private bool isAppearAnimationPlayed;
        private TitleAnimationType titleAnimationType;
        private float appearOffset;
        private bool isClippingEnable;
        private View leftIndicator;
        private View rightIndicator;
        private AnimationPlayer scrollAni;
        private Animation itemAni;
        private AnimationPlayer bounceAni;
        private AnimationPlayer remindAni;
        private AnimationPlayer leadFloatingAni;
        private AnimationPlayer floatingAni;
        private AnimationPlayer scrollBarOpacityAni;
        private AnimationPlayer jumpFocusAni;
        private AnimationPlayer cancelMovingAni;
        private AnimationPlayer appearAnimation;
        private AnimationPlayer ambientAppearAnimation;
        private AnimationPlayer pressFeedbackAni;
        private AnimationPlayer indicatorAni;
        private AnimationPlayer deleteAnimation;
        private AnimationPlayer toHomeAnimation;
        private AnimationPlayer addItemAnimation;
        private int focusInDuration;
        private int focusOutDuration;
        private AlphaFunction focusInAlphaFunction;
        private AlphaFunction focusOutAlphaFunction;
        private Queue<Animation> animationQueue;
        private uint scrollBarTimerInterval;
        private int scrollBarOpacityAniDuration;
        private ScrollBar scrollBar;
        private Timer scrollBarTimer;
        private int jumpFocusAniDuration;
        private int cancelMovingAniDuration;
        private int deleteNextGroupIndex;
        private int deleteNextItemIndex;
        private View deleteAniView;
        private int deleteViewType;
        /// <summary>
        /// Delegate behind the LinearViewEvent accessors. SendListEvent reports state changes such
        /// as ListStateChanged through it.
        /// </summary>
        private EventHandler<ListEventArgs> LinearEventHandlers;
        private Timer remindTimer;
        private Timer loopRemindTimer;
        private States currentState;
        /// <summary>
        /// Non-null while a jump-focus animation is in progress. During that time MoveFocus drops
        /// keys and StateMoveEnable skips OnMoveStateChange.
        /// </summary>
        private Item jumpToItem;
        private int itemCount;
        private float remindViewPosY;
        private PanGestureDetector panGestureDetector;
        private TapGestureDetector itemTapDetector;
        private Dictionary<View, Item> viewItemMap;
        private bool animationState;

        /// <summary>
        /// The number of invisible items in front if to left.
        /// </summary>
        public int PreloadFrontItemSize { get; set; }

        /// <summary>
        /// The number of invisible items in back if to right.
        /// </summary>
        public int PreloadBackItemSize { get; set; }

        /// <summary>
        /// The circular left state attribute.
        /// </summary>
        public bool StateLeftCircularEnable { get; set; }

        /// <summary>
        /// The circular right state attribute.
        /// </summary>
        public bool StateRightCircularEnable { get; set; }

        /// <summary>
        /// The bounce state attribute.
        /// </summary>
        public bool StateBounceBackEnable { get; set; }

        /// <summary>
        /// The state attribute of Last Item Divider.
        /// </summary>
        public bool StateLastItemDividerEnable
        {
            get => isLastItemdividerEnable;
            set
            {
                // The value is applied at once through ToggleLastItemDivider, so the divider
                // reflects the flag without a relayout.
                isLastItemdividerEnable = value;
                ToggleLastItemDivider(isLastItemdividerEnable);
            }
        }

        /// <summary>
        /// The focus range attribute.
        /// </summary>
        public float FocusRangeWidth
        {
            get => focusRangeWidth;
            set
            {
                focusRangeWidth = value;
                // Recomputed on every set and uses the scroll area's current size, so scrollArea
                // must already exist. Example: with a scroll area width of 1920 and a value of
                // 100, the range is Rect(100, 0, 1720, height).
                scrollRange = new Rect(focusRangeWidth, 0.0f, scrollArea.SizeWidth - focusRangeWidth * 2.0f, scrollArea.SizeHeight);
            }
        }

        /// <summary>
        /// The current state of LinearView.
        /// </summary>
        public States CurrentState
        {
            get => currentState;
            internal set
            {
                // Assigning the same state returns early, so ListStateChanged fires only on a real
                // transition.
                if (currentState == value)
                {
                    return;
                }
                currentState = value;
                // The event carries the committed focus pair, not the target pair.
                SendListEvent(ListEventType.ListStateChanged, curFocusGroupIndex, curFocusItemIndex, 0, 0);
            }
        }

        /// <summary>
        /// The state attribute of Select.
        /// </summary>
        public bool StateSelectEnable { get; set; }

        /// <summary>
        /// The state attribute of Move.
        /// </summary>
        public bool StateMoveEnable
        {
            get => isMoveEnabled;
            set
            {
                TNLog.I($"[Name : {Name}] CurrentState = {CurrentState}, value = {value}");
                // Repeating the current value does nothing, so OnMoveStateChange never runs twice
                // for one change.
                if (isMoveEnabled == value)
                {
                    return;
                }
                isMoveEnabled = value;
                // While a jump-focus animation runs, the flag is stored but OnMoveStateChange is
                // not called.
                if (jumpToItem == null)
                {
                    OnMoveStateChange();
                }
            }
        }

        /// <summary>
        /// The bounce back offset of item.
        /// </summary>
        public float BounceBackOffset { get; set; }

        /// <summary>
        /// The move offset of item.
        /// </summary>
        public float MoveOffset { get; set; }

        /// <summary>
        /// The floating offset of item.
        /// </summary>
        public float FloatingOffset { get; set; }

        /// <summary>
        /// The state attribute of Fake Focus.
        /// </summary>
        public bool StateFakeFocusEnable
        {
            get => hasFakeFocus;
            set
            {
                if (hasFakeFocus == value)
                {
                    return;
                }
                // The gain or loss handler runs before hasFakeFocus is updated, so inside the
                // handler the getter still returns the old value.
                if (value)
                {
                    OnFocusGained(this, null);
                }
                else
                {
                    OnFocusLost(this, null);
                }
                hasFakeFocus = value;
            }
        }

        /// <summary>
        /// The state attribute of Animation.
        /// </summary>
        public bool StateAnimationEnable
        {
            get => isAnimationEnable;
            set
            {
                if (isAnimationEnable != value)
                {
                    isAnimationEnable = value;
                }
            }
        }

        /// <summary>
        /// The state attribute of pressFeedback.
        /// </summary>
        public bool StatePressFeedbackEnable { get; set; }

        /// <summary>
        /// The AppearAnimation type of LinearView.
        /// </summary>
        public AppearAnimationType AppearAnimation { get; set; }

        /// <summary>
        /// The state attribute of Clip.
        /// </summary>
        public bool StateClipEnable
        {
            get => isClippingEnable;
            set
            {
                if (value == isClippingEnable)
                {
                    return;
                }
                isClippingEnable = value;
                // Before scrollArea exists only the flag is stored, and the clipping mode is not
                // applied to the area here.
                if (scrollArea != null)
                {
                    scrollArea.ClippingMode = isClippingEnable ? ClippingModeType.ClipToBoundingBox : ClippingModeType.Disabled;
                }
            }
        }

        /// <summary>
        /// The state attribute of Header.
        /// </summary>
        public bool HeaderEnableState
        {
            get => isHeaderEnable;
            set
            {
                if (isHeaderEnable == value)
                {
                    return;
                }
                isHeaderEnable = value;
                // Enabling the header while focus is on the first item moves focus to the next
                // group when there is one. Only the group index changes: (0,0) becomes (1,0). With
                // a single group the focus stays where it is.
                if (value && curFocusGroupIndex == 0 && curFocusItemIndex == 0 && GetGroupCount() > 1)
                {
                    curFocusGroupIndex = 1;
                }
            }
        }

        private bool isHeaderEnable = false;

        /// <summary>
        /// The LinearView's Constructor, the base is Control.
        /// </summary>
        public LinearView() : base()
        {
            TNLog.I("[Name : " + Name + "] ====================================");
            // Default attributes are applied before Initialize so that Initialize can read them.
            ApplyAttributes(new Attributes());
            Initialize();
        }

        /// <summary>
        /// The LinearView's Constructor, the base is Control.
        /// </summary>
        public LinearView(Attributes attrs, string name = null) : base(attrs, name)
        {
            ApplyAttributes(attrs);
            Initialize();
        }

        /// <summary>
        /// The LinearView's Constructor with parameters.
        /// </summary>
        /// <param name="attrs">The definition of all attributes.</param>
        /// <param name="bridge">The LinearView's bridge.</param>
        /// <param name="name">The LinearView's name.</param>
        public LinearView(Attributes attrs, LinearBridge bridge, string name = null) : base(attrs, name)
        {
            ApplyAttributes(attrs);
            Initialize();
            // The bridge is attached last because SetBridge needs the attributes and the recycling
            // pools to be set up.
            SetBridge(bridge);
        }

        /// <summary>
        /// The LinearView's Constructor with style.
        /// <param name="style">The style name.</param>
        /// <param name="name">The LinearView's name.</param>
        /// </summary>
        public LinearView(string style, string name = null) : base(style, name)
        {
            // When the style does not resolve to Attributes, the constructor returns before
            // ApplyAttributes and Initialize, so no attributes are applied.
            if (!(StyleSet.GetAttribute(style) is Attributes layout))
            {
                return;
            }

            ApplyAttributes(layout);
            Initialize();
        }

        /// <summary>
        /// Sets the bridge.
        /// </summary>
        /// <param name="bridge">The bridge should not be null.</param>
        public void SetBridge(LinearBridge bridge)
        {
            TNLog.I($"[Name : {Name}] bridge = {bridge}");
            // A previous bridge is unsubscribed and the view is reset before the new one is
            // checked. A null argument therefore still leaves the view detached from the old
            // bridge before the exception is thrown.
            if (itemBridge != null)
            {
                itemBridge.DataChangeEvent -= OnDataChange;
                ResetLinearView();
            }

            itemBridge = bridge ?? throw new global::System.ArgumentNullException("[Invalid argument]Bridge is null.");
            itemBridge.DataChangeEvent += OnDataChange;

            // Without attributes, the bridge is stored and subscribed but nothing is laid out or
            // loaded.
            if (this.attrs == null)
            {
                TNLog.I("[Name : " + Name + "] List not initialized");
                return;
            }
            // A bridge with no groups is kept subscribed but triggers no load, so later data
            // changes arrive through OnDataChange.
            if (bridge.GetGroupCount() == 0)
            {
                return;
            }

            RequestLayout();

            // Pools are sized from the item type count before InitLoad so that loading can take
            // views by type.
            SetViewTypeCount(itemBridge.GetItemTypeCount());
            InitLoad();

            // A list that had focus is dropped to Normal, which fires ListStateChanged, and then
            // re-enters focus so that focus is set up again on the new data.
            if(CurrentState == States.Focused || CurrentState == States.Moving)
            {
                CurrentState = States.Normal;
                OnFocusGained(this, null);
            }
        }

        /// <summary>
        /// Gets the bridge.
        /// </summary>
        public LinearBridge GetBridge()
        {
            return itemBridge;
        }

        /// <summary>
        /// Move focus with LinearView.
        /// </summary>
        /// <param name="keyName">Key</param>
        public void MoveFocus(string keyName)
        {
            TNLog.I($"[Name : {Name}]  Key : {keyName} IsFocused : {HasFocused()}");
            // Each guard below drops the key while a transition is animating, because starting a
            // focus move mid-animation would compete with it over item positions.
            if (jumpToItem != null)
            {
                TNLog.I("[Name : " + Name + "] Ignore move focus when jump focus animation.");
                return;
            }
            if (isAppearAnimationPlayed)
            {
                TNLog.I("[Name : " + Name + "]" + "Ignore move focus when appearAnimation.");
                return;
            }
            if (parallaxAnimation.State == AnimationPlayer.States.Playing)
            {
                TNLog.I("[Name : " + Name + "]" + "Ignore move focus when parallaxAnimation.");
                return;
            }
            if (deleteAnimation.State == AnimationPlayer.States.Playing)
            {
                TNLog.I("[Name : " + Name + "] Ignore move focus when deleteAnimation.");
                return;
            }
            if (toHomeAnimation.State == AnimationPlayer.States.Playing)
            {
                TNLog.I("[Name : " + Name + "] Ignore move focus when toHomeAnimation.");
                return;
            }
            // With a fixed area, a key arriving while the list scrolls toward the first item of
            // group 1 is dropped.
            if (hasFixArea
                && (scrollAni.State == AnimationPlayer.States.Playing)
                && tagFocusGroupIndex == 1 && tagFocusItemIndex == 0)
            {
                TNLog.I($"[Name : {Name}] hasFixArea : {hasFixArea} scrollAni is playing : {scrollAni.State}");
                return;
            }
            // The count only rises once every guard has passed.
            pressCount++;
            // In right-to-left layouts Left and Right are swapped, so the directional logic can
            // treat every layout as left-to-right. Other key names pass through unchanged.
            if (IsRTL)
            {
                if (keyName == "Left")
                {
                    keyName = "Right";
                }
                else if (keyName == "Right")
                {
                    keyName = "Left";
                }
            }
            // Keys are dispatched only in the Focused or Moving state. In those states the target
            // pair is used, so a key pressed during a scroll moves on from where the scroll is
            // heading.
            if (CurrentState == States.Focused || CurrentState == States.Moving)
            {
                MoveFocus(keyName, tagFocusGroupIndex, tagFocusItemIndex);
            }
            else
            {
                TNLog.I($"[Name : {Name}] CurrentState : {CurrentState} IsFocused : {HasFocused()}");
            }
        }

        /// <summary>
        /// Attach view with special group.
        /// </summary>
        /// <param name="groupIndex">Group index.</param>
        /// <param name="title">View that will be attach.</param>
        public void AttachGroupTitle(int groupIndex, View title)
        {
            // An invalid index throws, while a null title is only logged and leaves the existing
            // title in place.
            if (!IsGroupIndexValid(groupIndex))
            {
                throw new ArgumentException("Invalid group index.");
            }

            if (title == null)
            {
                TNLog.I("[Name : " + Name + "] group title view is null");
                return;
            }

            Group group = GetGroup(groupIndex);
            if (group != null)
            {
                // The previous title is detached from its parent so that it does not stay in the
                // item group next to the new one.
                if (group.Title != null && group.Title.GetParent() != null)
                {
                    group.Title.GetParent()?.Remove(group.Title);
                }

                group.Title = title;

                //Use pivot as anchor point, set position unused pivot as center
                group.Title.PositionUsesPivotPoint = true;

                itemGroup.Add(title);

                // Labels follow the system language direction, which matches the right-to-left
                // mirroring used when titles are positioned.
                if (title != null && title is TextLabel)
                {
                    (title as TextLabel).MatchSystemLanguageDirection = true;
                }

                // The title is placed at offset 0 with no animation, and the layout direction
                // decides which side it aligns to.
                group.ResetTitlePosition(0.0f, false, IsRTL);

                // A fresh horizontal-position animation and a fresh focus animation are created on
                // every attach, replacing those of the previous title.
                group.titlePosXAni = new Animation(BASIC_DURATION);
                group.titlePosXAni.DefaultAlphaFunction = new AlphaFunction(Constants.CURVE_BASIC_V1, Constants.CURVE_BASIC_V2);

                group.titleFocusAni = new Animation();
            }
        }

        /// <summary>
        /// Get view with special group.
        /// </summary>
        /// <param name="groupIndex">Group index.</param>
        /// <returns></returns>
        public View GetGroupTitle(int groupIndex)
        {
            View title = null;
            // Unlike AttachGroupTitle there is no index check here. The result is null when
            // GetGroup yields no group or the group has no title.
            Group group = GetGroup(groupIndex);
            if (group != null)
            {
                title = group.Title;
            }
            return title;
        }

        /// <summary>
        /// Assign horizontal scroll bar to List.
        /// </summary>
        /// <param name="scrollBar">Horizontal scroll bar instance.</param>
        public void AttachScrollBar(ScrollBar scrollBar)
        {
            this.scrollBar = scrollBar;
            // The range and current value are zeroed until layout sets real values. InitScrollBar
            // is still called when the argument is null.
            if (scrollBar != null)
            {
                scrollBar.MinValue = 0;
                scrollBar.MaxValue = 0;
                scrollBar.CurrentValue = 0;
            }
            InitScrollBar();
        }

        /// <summary>
        /// Gets the number of item groups.
        /// </summary>
        /// <returns></returns>
        public int GetGroupCount()
        {
            return groupList.Count;
        }

        /// <summary>
        /// Gets the item count by the group index.
        /// </summary>
        /// <param name="groupIndex">groupIndex. Default is 0.</param>
        public int GetItemCount(int groupIndex = 0)
        {
            // An out-of-range index returns INVALID_COUNT instead of throwing, unlike most other
            // index-taking methods.
            if (!IsGroupIndexValid(groupIndex))
            {
                return INVALID_COUNT;
            }
            Group group = GetGroup(groupIndex);
            return group.ItemCount;
        }

        /// <summary>
        /// Check the current item is the first.
        /// <param name="groupIndex">The current group index.</param>
        /// <param name="itemIndex">The current item index.</param>
        /// </summary>
        public bool IsFirst(int groupIndex, int itemIndex)
        {
            return groupIndex == 0 && itemIndex == 0;
        }

        /// <summary>
        ///  Check the current item is the last.
        ///  <param name="groupIndex">The current group index.</param>
        ///  <param name="itemIndex">The current item index.</param>
        /// </summary>
        public bool IsLast(int groupIndex, int itemIndex)
        {
            // The end is judged by the last group's LastItemIndex. Example: three groups with the
            // last holding five items gives true only for (2,4).
            int lastGroupIndex = groupList.Count - 1;
            int lastItemIndex = GetGroup(lastGroupIndex).LastItemIndex;
            return groupIndex == lastGroupIndex && itemIndex == lastItemIndex;
        }

        /// <summary>
        /// Set current focus postion's group index and item index.
        /// </summary>
        /// <param name="groupIndex">Current item's group index.</param>
        /// <param name="itemIndex">Current item's item index.</param>
        public void SetCurFocusIndex(int groupIndex, int itemIndex)
        {
            TNLog.I($"[Name : {Name}] groupIndex = {groupIndex}, ItemIndex = {itemIndex}," +
                $"curFocusGroup = {curFocusGroupIndex}, curFocusItem = {curFocusItemIndex}");
            // Only the indices and the cached item change here. Views are not moved and no event
            // is sent.
            if (!IsItemIndexValid(groupIndex, itemIndex))
            {
                throw new ArgumentException("Group index or item index is invalid");
            }

            // The previous pair is saved before it is overwritten.
            oldFocusGroupIndex = curFocusGroupIndex;
            oldFocusItemIndex = curFocusItemIndex;

            curFocusGroupIndex = groupIndex;
            curFocusItemIndex = itemIndex;

            curFocusItem = GetGroup(groupIndex).GetItem(itemIndex);
        }

        /// <summary>
        /// Returns the index of current item.
        /// </summary>
        /// <param name="groupIndex">The index of the group where the current item is to be acquired, "out".</param>
        /// <param name="itemIndex">The index of the current item, "out".</param>
        public void GetFocusItemIndex(out int groupIndex, out int itemIndex)
        {
            groupIndex = curFocusGroupIndex;
            itemIndex = curFocusItemIndex;
        }

        /// <summary>
        /// Judge group index whether it is legal.
        /// </summary>
        /// <param name="groupIndex">Group index.</param>
        public bool IsGroupIndexValid(int groupIndex)
        {
            // The index bounds are checked before the list is read, so a null list gives false.
            // Example: with three groups only 0, 1 and 2 pass.
            return groupIndex >= 0 && groupList != null && groupIndex < groupList.Count;
        }

        /// <summary>
        /// Judge group index and item index whether it is legal.
        /// </summary>
        /// <param name="groupIndex">The group index to be checked.</param>
        /// <param name="itemIndex">The item index to be checked.</param>
        public bool IsItemIndexValid(int groupIndex, int itemIndex)
        {
            if (!IsGroupIndexValid(groupIndex))
            {
                return false;
            }
            Group group = GetGroup(groupIndex);
            // Example: with ItemCount 4, only item indices 0 to 3 are accepted.
            return itemIndex >= 0 && group.ItemList != null && itemIndex < group.ItemCount;
        }

        /// <summary>
        /// Check the current Listview status.
        /// </summary>
        public bool IsEnlargeState()
        {
            // Any state other than Normal, including Moving, counts as enlarged.
            return CurrentState != States.Normal;
        }

        /// <summary>
        /// Check the current Listview status.
        /// </summary>
        public bool IsFocusInFirstItem()
        {
            bool isInFirstItem = false;
            if (curFocusGroupIndex == 0 && curFocusItemIndex == 0)
            {
                isInFirstItem = true;
            }
            return isInFirstItem;
        }

        /// <summary>
        /// Returns the position of the item based on the ListView's screen.
        /// </summary>
        /// <param name="groupIndex">Group Index.</param>
        /// <param name="itemIndex">Item Index.</param>
        public Position2D GetItemScreenPosition(int groupIndex, int itemIndex)
        {
            if (!IsItemIndexValid(groupIndex, itemIndex))
            {
                throw new ArgumentException("Group index or item index is invalid");
            }
            Item itemInfo = GetItem(groupIndex, itemIndex);
            if (itemInfo == null)
            {
                throw new ArgumentException("Current item doesn't exist!");
            }

            // Items to the right of the focused one are displaced by this amount while focus is
            // shown, so the returned position has to include it.
            float posMoveOffset = GetPositionMoveOffset(curFocusGroupIndex, curFocusItemIndex);
            var scrollAreaPos = (Position2D)scrollArea.ScreenPosition;
            TNLog.I($"[Name : {Name}] groupIndex = {groupIndex}, ItemIndex = {itemIndex}," +
                $"ScreenPosition.X = {ScreenPosition.X}, ScreenPosition.Y = {ScreenPosition.Y}");

            //ListView's coordinates relative to screen
            var returnPos = new Position2D();

            float focusGroupX = itemGroupRect.X;
            // Tells whether the requested item lies left of the current focus, which decides both
            // the scroll direction and whether the displacement applies.
            bool toLeft = IsFocusToLeft(curFocusGroupIndex, curFocusItemIndex, groupIndex, itemIndex);
            if (HasFocused())
            {
                bool checkLeft = toLeft;
                // When the requested item is the focused one and its left edge sits at or past the
                // area's start, the left-scroll case is forced so that the item is brought into
                // view.
                if (curFocusGroupIndex == groupIndex && curFocusItemIndex == itemIndex)
                {
                    if (itemInfo.rect.X + itemGroupRect.X < EPSINON)
                    {
                        checkLeft = true;
                    }
                }
                // The final argument is false, so this call only computes where the item group
                // would settle after scrolling to the item. That settled X is used instead of the
                // current one.
                IsNeedScroll(checkLeft, groupIndex, itemIndex, out Position centerPos, false);
                focusGroupX = centerPos.X;
            }
            else
            {
                focusGroupX = itemGroupRect.X;
            }

            // Converts the layout X into the item group's actual view position.
            focusGroupX = GetViewPositionX(itemGroup, focusGroupX);

            //Position struct define x as int
            float moveOffset = 0.0f;
            // Items to the right get the full displacement, and the focused item itself gets half
            // of it. Example: a displacement of 40 shifts the focused item by 20 and later items
            // by 40.
            if (!toLeft)
            {
                if (curFocusGroupIndex == groupIndex && curFocusItemIndex == itemIndex)
                {
                    moveOffset = posMoveOffset / 2.0f;
                }
                else
                {
                    moveOffset = posMoveOffset;
                }
            }
            // Right-to-left layouts mirror the X inside the group: group width − item width −
            // (item X + offset). Example: 1000 − 200 − (100 + 0) = 700, and the group X is then
            // added. The cast to int truncates.
            returnPos.X = (int)(((IsRTL) ? (itemGroupRect.W - itemInfo.rect.W - (itemInfo.rect.X + moveOffset)) : (itemInfo.rect.X + moveOffset)) + focusGroupX);
            returnPos.Y = (int)(itemInfo.rect.Y + this.itemGroupRect.Y);
            // The result is relative to the screen because the scroll area's screen position is
            // added.
            return scrollAreaPos + returnPos;
        }

        public event EventHandler<ListEventArgs> LinearViewEvent
        {
            add
            {
                LinearEventHandlers += value;
            }
            remove
            {
                LinearEventHandlers -= value;
            }
        }

        /// <summary>
        /// 设置聚焦位置
        /// </summary>
        /// <param name="groupIndex">Group索引</param>
        /// <param name="itemIndex">Item索引</param>
        /// <param name="bAni">是否需要动画</param>
        public void SetFocusTo(int groupIndex, int itemIndex, bool bAni = true)
        {
            // Delegates to MoveFocusTo with a fixed final argument of 1f.
            MoveFocusTo(groupIndex, itemIndex, bAni, 1f);
        }

        /// <summary>
        /// 移动到指定位置
        /// </summary>
        /// <param name="groupIndex">Group index</param>
        /// <param name="itemIndex">Item index</param>
        /// <param name="bAni">Is need animation or not</param>
        public void ScrollTo(int groupIndex, int itemIndex, bool bAni = true)
        {
            // Delegates to the five-argument overload with false and 1f as the last two arguments.
            ScrollTo(groupIndex, itemIndex, bAni, false, 1f);
        }

        /// <summary>
        /// The method of scrolling the item to right by page.
        /// </summary>
        public void MoveRightPage()
        {
            PageMove(true);
        }

        /// <summary>
        /// The method of scrolling the item to left by page.
        /// </summary>
        public void MoveLeftPage()
        {
            PageMove(false);
        }

        /// <summary>
        /// The method of jumping to the first item.
        /// </summary>
        public void MoveToFirst()
        {
            // With a fixed area, group 0 is the fixed part. Focus inside it does not jump at all,
            // and focus elsewhere goes to the first item of group 1.
            if (hasFixArea && curFocusGroupIndex == 0)
            {
                TNLog.I("[Name : " + Name + "] Fixed area don't support jump focus.");
            }
            else if (hasFixArea)
            {
                SetFocusTo(1, 0);
            }
            else
            {
                SetFocusTo(0, 0);
            }
        }

        /// <summary>
        /// The method of jumping to the last item.
        /// </summary>
        public void MoveToLast()
        {
            // Targets the last group's last item, using the same LastItemIndex that IsLast
            // compares with.
            Group group = GetGroup(GetGroupCount() - 1);
            if (group != null)
            {
                SetFocusTo(group.index, group.LastItemIndex);
            }
        }

        /// <summary>
        /// Refresh the item information.
        /// </summary>
        /// <param name="groupIndex">Current group index waiting for refresh.</param>
        /// <param name="itemIndex">Current item index waiting for refresh.</param>
        public void UpdateItem(int groupIndex, int itemIndex)
        {
            if (!IsItemIndexValid(groupIndex, itemIndex))
            {
                throw new ArgumentException("Group index or item index is invalid");
            }
            Item item = GetItem(groupIndex, itemIndex);
            // The requested item is refreshed only if it is in the loaded set, and an item without
            // a view is skipped. The whole set is scanned even after a match.
            foreach (Item items in loadedItemSet)
            {
                if (item != null && items == item)
                {
                    itemBridge.UpdateItem(groupIndex, itemIndex, item.itemView);
                }
            }
        }

        /// <summary>
        /// Refresh all items.
        /// </summary>
        public void UpdateAllItems()
        {
            // Without a bridge nothing happens. Each loaded item is refreshed with its own stored
            // group and item indices.
            if (itemBridge != null)
            {
                foreach (Item items in loadedItemSet)
                {
                    if (items != null)
                    {
                        itemBridge.UpdateItem(items.groupIndex, items.index, items.itemView);
                    }
                }
            }
        }

        /// <summary>
        /// Used when the original slot lies left of the current focus. The moved view is taken out
        /// of its slot, each slot from the focus down to original + 1 takes its left neighbour's
        /// view and width, and the original slot receives the moved view. Example: original 2 and
        /// focus 5 shifts slot 4 into 5, 3 into 4 and 2 into 3, then puts the moved view in 2.
        /// </summary>
        private void CancelMoveModeForLeft(ref Group curGroup)
        {

            Item originalData = GetItem(curFocusGroupIndex, curFocusItemIndex);
            View view = null;
            float width = 0.0f;
            if (originalData != null)
            {
                view = originalData.itemView;
                width = originalData.rect.W;
                originalData.itemView = null;
                originalData.IsScaled = false;
            }

            for (int i = curFocusItemIndex; i > originalItemIndex; i--)
            {
                Item itemData = curGroup.GetItem(i);
                Item preData = curGroup.GetItem(i - 1);

                itemData.itemView = preData.itemView;
                // The slot's X moves by the difference between the neighbour's width and the moved
                // item's width. Example: X 500, neighbour width 200 and moved width 300 give 500 −
                // (200 − 300) = 600.
                itemData.rect.X = itemData.rect.X - (preData.rect.W - width);
                itemData.rect.W = preData.rect.W;

                if (itemData.itemView is Control controlView)
                {
                    // The voice index follows the slot, so assistive navigation reports the new
                    // position.
                    controlView.VoiceIndex.IndexOfYAxis = itemData.index;
                }

                // A slot that inherited no view is dropped from the loaded set, so refresh calls
                // skip it.
                if (preData.itemView == null)
                {
                    loadedItemSet.Remove(itemData);
                }
                // Bridge data is swapped pair by pair in the same order as the views, so data
                // index and view slot stay matched.
                itemBridge.SwapGroupData(curFocusGroupIndex, i, i - 1);
            }

            Item target = curGroup.GetItem(originalItemIndex);
            target.itemView = view;
            target.IsScaled = true;
            target.rect.W = width;
            if (target.itemView is Control tarctrlView)
            {
                tarctrlView.VoiceIndex.IndexOfYAxis = target.index;
            }

            // When the item really moved, it is placed one item space left of its right neighbour.
            if (originalItemIndex != curFocusItemIndex)
            {
                Item nextItem = curGroup.GetItem(originalItemIndex + 1);
                target.rect.X = nextItem.rect.X - width - itemSpace;
            }

            // Committed and target focus both return to the original slot.
            SetCurFocusIndex(curFocusGroupIndex, originalItemIndex);
            tagFocusItemIndex = originalItemIndex;
        }

        /// <summary>
        /// Mirror of the left case for an original slot at or right of the current focus. Each slot
        /// from the focus up to original − 1 takes its right neighbour's view and width, and the
        /// moved view lands in the original slot.
        /// </summary>
        private void CancelMoveModeForNotLeft(ref Group curGroup)
        {
            Item originalData = GetItem(curFocusGroupIndex, curFocusItemIndex);
            View view = null;
            float width = 0.0f;
            if (originalData != null)
            {
                view = originalData.itemView;
                width = originalData.rect.W;
                originalData.itemView = null;
                originalData.IsScaled = false;
            }

            for (int i = curFocusItemIndex; i < originalItemIndex; i++)
            {
                Item itemData = curGroup.GetItem(i);
                Item nextData = curGroup.GetItem(i + 1);

                itemData.itemView = nextData.itemView;
                itemData.rect.W = nextData.rect.W;
                // X is derived from the right neighbour's X minus the moved item's width and the
                // item space.
                itemData.rect.X = nextData.rect.X - width - itemSpace;

                if (itemData.itemView is Control controlView)
                {
                    controlView.VoiceIndex.IndexOfYAxis = itemData.index;
                }

                if (nextData.itemView == null)
                {
                    loadedItemSet.Remove(itemData);
                }
                itemBridge.SwapGroupData(curFocusGroupIndex, i, i + 1);
            }

            Item target = curGroup.GetItem(originalItemIndex);
            target.itemView = view;
            target.IsScaled = true;
            target.rect.W = width;
            if (target.itemView is Control tarctrlView)
            {
                tarctrlView.VoiceIndex.IndexOfYAxis = target.index;
            }

            // When the item moved and is not first in the group, it is placed one item space right
            // of its left neighbour.
            if (originalItemIndex > 0 && originalItemIndex != curFocusItemIndex)
            {
                Item preItem = curGroup.GetItem(originalItemIndex - 1);
                target.rect.X = preItem.rect.X + preItem.rect.W + itemSpace;
            }

            SetCurFocusIndex(curFocusGroupIndex, originalItemIndex);
            tagFocusItemIndex = originalItemIndex;

            // Runs after the focus index has been reset, so it repositions every item before the
            // restored slot with offset 0, animating when animations are enabled.
            for (int i = 0; i < curFocusItemIndex; ++i)
            {
                curGroup.ItemList[i].ResetItemPosition(0, isAnimationEnable, IsRTL);
            }
        }

        /// <summary>
        /// 取消移动模式
        /// </summary>
        public void CancelMoveMode()
        {
            // When move mode is off nothing is undone and nothing is animated.
            if (!isMoveEnabled)
            {
                TNLog.I("[Name : " + Name + " Don't need cancel move mode When item is not moving.");
                return;
            }
            // The flag is cleared directly rather than through StateMoveEnable, so
            // OnMoveStateChange is not triggered here.
            isMoveEnabled = false;

            RemoveMovingIndicator();
            StopFloatingAni();
            // Leaving Moving returns the list to Focused, which fires ListStateChanged.
            if (CurrentState == States.Moving)
            {
                CurrentState = States.Focused;
            }
            // The direction runs from the current focus to the original slot and picks which
            // rearrangement helper is used.
            bool toLeft = IsFocusToLeft(curFocusGroupIndex, curFocusItemIndex, curFocusGroupIndex, originalItemIndex);
            Group curGroup = GetGroup(curFocusGroupIndex);

            ResetRightItemDuration(0, 0);

            // Original item move back to original Position
            if (toLeft)
            {
                // The group is passed by reference into whichever helper is chosen by direction.
                CancelMoveModeForLeft(ref curGroup);
            }
            else
            {
                CancelMoveModeForNotLeft(ref curGroup);
            }

            // The final argument is true here, unlike in GetItemScreenPosition. When the restored
            // slot needs a scroll, the loaded items are first updated around the new centre and
            // the group is animated there; otherwise it is animated back to its current layout X.
            if (IsNeedScroll(toLeft, curFocusGroupIndex, originalItemIndex, out Position center, true))
            {
                UpdateLoadedItems(center, false, false);
                if (cancelMovingAni != null)
                {
                    cancelMovingAni.AnimateTo(itemGroup, "PositionX", GetViewPositionX(itemGroup, center.X));
                }
            }
            else
            {
                if (cancelMovingAni != null)
                {
                    cancelMovingAni.AnimateTo(itemGroup, "PositionX", GetViewPositionX(itemGroup, itemGroupRect.X));
                }
            }

            // Items right of the restored slot are displaced by the offset of the restored focus,
            // so spacing around the focused item is shown again.
            MoveRightItems(curFocusGroupIndex, originalItemIndex, GetPositionMoveOffset(curFocusGroupIndex, originalItemIndex), isAnimationEnable);
            if (cancelMovingAni != null)
            {
                // The scroll animation is only played after the item positions have been queued.
                cancelMovingAni.Play();
            }
        }

        /// <summary>
        /// Get loaded item view.
        /// </summary>
        /// <param name="groupIndex">Group index.</param>
        /// <param name="itemIndex">Item index.</param>
        /// <returns></returns>
        public object GetLoadedItemView(int groupIndex, int itemIndex)
        {
            if (!IsItemIndexValid(groupIndex, itemIndex))
            {
                throw new ArgumentException("Group index or item index is invalid");
            }
            // Returns null for an item that is valid but has no view loaded yet.
            Item item = GetItem(groupIndex, itemIndex);
            return item != null ? item.itemView : null;
        }

        /// <summary>
        /// Get group divider view by group index.
        /// </summary>
        /// <param name="groupIndex">Group index.</param>
        public View GetGroupDivider(int groupIndex)
        {
            // An invalid index throws, matching GetLoadedItemView. The divider may itself be null.
            if (!IsGroupIndexValid(groupIndex))
            {
                throw new ArgumentException("Group index is invalid");
            }
            Group group = GetGroup(groupIndex);
            return group.divider;
        }
    }//LinearView
}//Tizen.TV.NUI
