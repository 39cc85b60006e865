using System;
using System.Collections.Generic;
using System.ComponentModel;
using Native = Tizen.TV.NUI.Interop.BannerViewNative;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using static Tizen.NUI.CustomRenderer;
using static Tizen.NUI.Visual;
using global::System.Runtime.CompilerServices;
using global::System.Windows.Input;
using Tizen.TV.UIFW.UIConfig;
using Tizen.TV.System;
using Timer = Tizen.NUI.Timer;
using global::System;

namespace Tizen.TV.NUI
{

    /// <summary>
    /// The Banner is used to show information for AMB mode.\n
    /// Banner 用于在 AMB 模式下显示信息。\n
    /// [Feature] Tizen.TV.NUI.Banner\n
    /// </summary>
    public partial class Banner : Control
    {
        private global::System.Nullable<int> normalItemSpacing;
        private global::System.Nullable<int> focusItemSpacing;
        private global::System.Nullable<float> normalItemScaleFactor;
        private global::System.Nullable<float> focusItemScaleFactor;
        private Tizen.NUI.Color normalMaskStrokeColor;
        private global::System.Nullable<float> normalMaskStrokeWidth;
        private Tizen.NUI.Color focusMaskStrokeColor;
        private global::System.Nullable<float> focusMaskStrokeWidth;
        private string normalMaskImageURL;
        private Tizen.NUI.Rectangle normalMaskImageBorder;
        private string focusMaskImageURL;
        private Tizen.NUI.Rectangle focusMaskImageBorder;
        private ImageAttributes normalMaskImageAttrs;
        private ImageAttributes focusMaskImageAttrs;
        private global::System.Nullable<float> textFontSize;
        private Tizen.NUI.BaseComponents.View itemGroup;
        private float textSpacing;
        private EventHandler<BannerEventArgs> bannerEventHandlers;
        private AnimationPlayer selectedAni;
        private AnimationPlayer returnedAni;
        private Timer remindTimer;
        private Timer loopRemindTimer;
        private AnimationPlayer remindAni;
        private PanGestureDetector panGestureDetector;
        private TapGestureDetector tapGestureDetector;
        private float topPadding = 0f;
        private BannerViewBridge bridge = null;
        private List<BannerItem> itemList = new List<BannerItem>();
        private List<LayoutItem> layoutItemList = new List<LayoutItem>();
        private int focusGroupIndex = -1;
        private int focusItemIndex = -1;
        private Tizen.NUI.BaseComponents.View focusItemView = null;
        private AnimationPlayer focusInOutAni = null;
        private AnimationPlayer appearAni = null;
        private bool flagAppearAni = false;
        private Timer scrollTimer = null;
        private bool flagLoop = true;
        private bool flagAutoScroll = true;
        private bool flagRemind = false;
        private bool flagMask = true;
        private bool flagNormalText = true;
        private bool flagFocusText = true;
        private bool flagPressFeedback = true;

        /// <summary>
        /// The attributes for the Banner
        /// </summary>
        /// <since_tizen>5</since_tizen>
        public class Attributes : Control.Attributes
        {
            /// <summary>
            /// Item spacing (in pixels) in unfocus state
            /// </summary>
            /// <since_tizen> 5 </since_tizen>
            public global::System.Nullable<int> NormalItemSpacing;

            /// <summary>
            /// Item spacing (in pixels) in focus state
            /// </summary>
            /// <since_tizen> 5 </since_tizen>
            public global::System.Nullable<int> FocusItemSpacing;

            /// <summary>
            /// Unfocusing stroke color
            /// </summary>
            /// <since_tizen> 5 </since_tizen>
            public Tizen.NUI.Color NormalMaskStrokeColor;

            /// <summary>
            /// Unfocusing stroke width
            /// </summary>
            /// <since_tizen> 5 </since_tizen>
            public global::System.Nullable<float> NormalMaskStrokeWidth;

            /// <summary>
            /// A background string to describe visual object.
            /// </summary>
            /// <since_tizen> 6 </since_tizen>
            [EditorBrowsable(EditorBrowsableState.Never)]
            [global::System.Obsolete("Please do not use! This will be deprecated! Please use NormalMaskImageAttrs instead!")]
            public string NormalMaskImageURL;

            /// <summary>
            /// A border string to describe visual object nine-patch margin values. Using values of -1 will stretch image to size of view.
            /// </summary>
            /// <since_tizen> 6 </since_tizen>
            [EditorBrowsable(EditorBrowsableState.Never)]
            [global::System.Obsolete("Please do not use! This will be deprecated! Please use NormalMaskImageAttrs instead!")]
            public Tizen.NUI.Rectangle NormalMaskImageBorder;

            /// <summary>
            /// A image attribute to describe unfocusing image visual.
            /// </summary>
            /// <since_tizen> 7 </since_tizen>
            public ImageAttributes NormalMaskImageAttrs;

            /// <summary>
            /// Focusing stroke color
            /// </summary>
            /// <since_tizen> 5 </since_tizen>
            public Tizen.NUI.Color FocusMaskStrokeColor;

            /// <summary>
            /// Focusing stroke width
            /// </summary>
            /// <since_tizen> 5 </since_tizen>
            public global::System.Nullable<float> FocusMaskStrokeWidth;

            /// <summary>
            /// A background string to describe visual object.
            /// </summary>
            /// <since_tizen> 6 </since_tizen>
            [EditorBrowsable(EditorBrowsableState.Never)]
            [global::System.Obsolete("Please do not use! This will be deprecated! Please use FocusMaskImageAttrs instead!")]
            public string FocusMaskImageURL;

            /// <summary>
            /// A border string to describe visual object nine-patch margin values. Using values of -1 will stretch image to size of view.
            /// </summary>
            /// <since_tizen> 6 </since_tizen>
            [EditorBrowsable(EditorBrowsableState.Never)]
            [global::System.Obsolete("Please do not use! This will be deprecated! Please use FocusMaskImageAttrs instead!")]
            public Tizen.NUI.Rectangle FocusMaskImageBorder;

            /// <summary>
            /// A image attribute to describe focusing image visual.
            /// </summary>
            /// <since_tizen> 7 </since_tizen>
            public ImageAttributes FocusMaskImageAttrs;

            /// <summary>
            /// FocusItemScaleFactor
            /// </summary>
            /// <since_tizen> 5 </since_tizen>
            public global::System.Nullable<float> FocusItemScaleFactor;

            /// <summary>
            /// NormalItemScaleFactor
            /// </summary>
            /// <since_tizen> 5 </since_tizen>
            public global::System.Nullable<float> NormalItemScaleFactor;

            /// <summary>
            /// The attributes related to the text.
            /// </summary>
            /// <since_tizen> 5 </since_tizen>
            public TextAttributes TextAttrs;

            /// <summary>
            /// Time interval (in milliseconds) for item reminder animation
            /// </summary>
            /// <since_tizen> 5 </since_tizen>
            public uint RemindTimerInterval;

            /// <summary>
            /// Time interval (in milliseconds) for item reminder animation loop
            /// </summary>
            /// <since_tizen> 5 </since_tizen>
            public uint LoopRemindTimerInterval;

            /// <summary>
            /// Breath out duration (in milliseconds) for item reminder animation
            /// </summary>
            /// <since_tizen> 5 </since_tizen>
            public int RemindBreathOutDuration;

            /// <summary>
            /// Breath in duration (in milliseconds) for item reminder animation
            /// </summary>
            /// <since_tizen> 5 </since_tizen>
            public int RemindBreathInDuration;

            /// <summary>
            /// Interval duration (in milliseconds) in breath out and breath in for item reminder animation
            /// </summary>
            /// <since_tizen> 5 </since_tizen>
            public int RemindIntervalDuration;

            /// <summary>
            /// Create an Attributes object.
            /// </summary>
            /// <since_tizen>5</since_tizen>
            public Attributes() : base()
            {
                // An interval of 0 disables the remind timer completely.
                RemindTimerInterval = 15000;            // 15s,  0 means no time out
                LoopRemindTimerInterval = 5000;         // 5s
                RemindBreathInDuration = 500;           // 500ms
                RemindBreathOutDuration = 668;          // 668ms
                RemindIntervalDuration = 83;            // 83ms
            }

            /// <summary>
            /// Create an Attributes object from input attributes object.
            /// </summary>
            /// <since_tizen>7</since_tizen>
            public Attributes(Attributes attrs) : base(attrs)
            {
                // A null source leaves only the defaults set by the base constructor.
                if (attrs == null)
                {
                    return;
                }

                NormalItemSpacing = attrs.NormalItemSpacing;

                FocusItemSpacing = attrs.FocusItemSpacing;

                if (attrs.NormalMaskStrokeColor != null)
                {
                    // Colors and borders are copied into new objects, so editing the clone never
                    // changes the source.
                    NormalMaskStrokeColor = new Tizen.NUI.Color(attrs.NormalMaskStrokeColor.R, attrs.NormalMaskStrokeColor.G, attrs.NormalMaskStrokeColor.B, attrs.NormalMaskStrokeColor.A);
                }

                NormalMaskStrokeWidth = attrs.NormalMaskStrokeWidth;

                NormalMaskImageURL = attrs.NormalMaskImageURL;

                if (attrs.NormalMaskImageBorder != null)
                {
                    NormalMaskImageBorder = new Tizen.NUI.Rectangle(attrs.NormalMaskImageBorder.X, attrs.NormalMaskImageBorder.Y, attrs.NormalMaskImageBorder.Width, attrs.NormalMaskImageBorder.Height);
                }

                if (attrs.NormalMaskImageAttrs != null)
                {
                    // Image and text attributes are cloned rather than shared.
                    NormalMaskImageAttrs = attrs.NormalMaskImageAttrs.Clone() as ImageAttributes;
                }

                if (attrs.FocusMaskStrokeColor != null)
                {
                    FocusMaskStrokeColor = new Tizen.NUI.Color(attrs.FocusMaskStrokeColor.R, attrs.FocusMaskStrokeColor.G, attrs.FocusMaskStrokeColor.B, attrs.FocusMaskStrokeColor.A);
                }
                FocusMaskStrokeWidth = attrs.FocusMaskStrokeWidth;

                FocusMaskImageURL = attrs.FocusMaskImageURL;

                if (attrs.FocusMaskImageBorder != null)
                {
                    FocusMaskImageBorder = new Tizen.NUI.Rectangle(attrs.FocusMaskImageBorder.X, attrs.FocusMaskImageBorder.Y, attrs.FocusMaskImageBorder.Width, attrs.FocusMaskImageBorder.Height);
                }

                if (attrs.FocusMaskImageAttrs != null)
                {
                    FocusMaskImageAttrs = attrs.FocusMaskImageAttrs.Clone() as ImageAttributes;
                }

                FocusItemScaleFactor = attrs.FocusItemScaleFactor;

                NormalItemScaleFactor = attrs.NormalItemScaleFactor;

                if (attrs.TextAttrs != null)
                {
                    TextAttrs = attrs.TextAttrs.Clone() as TextAttributes;
                }

                RemindTimerInterval = attrs.RemindTimerInterval;

                LoopRemindTimerInterval = attrs.LoopRemindTimerInterval;

                RemindBreathOutDuration = attrs.RemindBreathOutDuration;

                RemindBreathInDuration = attrs.RemindBreathInDuration;

                RemindIntervalDuration = attrs.RemindIntervalDuration;
            }

            /// <inheritdoc/>
            public override Control.Attributes Clone()
            {
                return new Attributes(this);
            }
        }

        /// <summary>
        /// The description for the <see cref="BannerEvent"/> event handler.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public enum BannerEventType
        {
            /// <summary>
            /// Focus change
            /// </summary>
            /// <since_tizen> 5 </since_tizen>
            FocusChange = 0,
            /// <summary>
            /// Item selected
            /// </summary>
            /// <since_tizen> 5 </since_tizen>
            ItemSelected,
        };

        /// <summary>
        /// The description for the <see cref="PlayAnimation"/>.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public enum BannerMotionType
        {
            /// <summary>
            /// Press Feedback
            /// </summary>
            /// <since_tizen> 5 </since_tizen>
            PRESS_FEEDBACK = 0,
            /// <summary>
            /// Select
            /// </summary>
            /// <since_tizen> 5 </since_tizen>
            SELECT = 1,
            /// <summary>
            /// Return
            /// </summary>
            /// <since_tizen> 5 </since_tizen>
            RETURN = 2,
        };

        /// <summary>
        /// Event arguments that passed via <see cref="BannerEvent"/> signal
        /// </summary>
        public class BannerEventArgs : global::System.EventArgs
        {
            /// <summary>
            /// The event type of the event. \n
            /// 事件类型。\n
            /// </summary>
            public BannerEventType EventType { get; set; }

            /// <summary>
            /// parameters
            /// </summary>
            public int[] param = new int[4];

            /// <summary>
            /// The constructor of BannerEventArgs
            /// </summary>
            public BannerEventArgs() : base() { }
        }

        /// <summary>
        /// event EventHandler BannerEvent
        /// </summary>
        public event EventHandler<BannerEventArgs> BannerEvent
        {
            // Handlers are kept in a private delegate that is raised for focus changes and
            // selections.
            add
            {
                bannerEventHandlers += value;
            }
            remove
            {
                bannerEventHandlers -= value;
            }
        }

        /// <summary>
        /// y axis of list. Only for normalScene
        /// </summary>
        public float ListPositionY
        {
            get
            {
                return topPadding;
            }
            set
            {
                TNLog.I($"[{Name}] value: {value}");
                topPadding = value;
                // The group may not exist yet while the control is being built, and the value is
                // still stored for later.
                if (itemGroup != null)
                {
                    itemGroup.PositionY = value;
                }
            }
        }

        /// <summary>
        /// Text spacing to top layout item. Only for normalScene
        /// </summary>
        public float TextSpacing
        {
            get
            {
                return textSpacing;
            }
            set
            {
                TNLog.I($"[{Name}] value: {value}");
                textSpacing = value;
                // This applies to both labels, because a flip swaps them.
                foreach (LayoutItem item in layoutItemList)
                {
                    item.currentText.PositionY = value;
                    item.bufferText.PositionY = value;
                }
            }
        }

        /// <summary>
        /// Item spacing (in pixels) in unfocus state
        /// </summary>
        public int NormalItemSpacing
        {
            get
            {
                // An unset spacing reads as 0.
                return normalItemSpacing.GetValueOrDefault();
            }
            set
            {
                TNLog.I($"[{Name}] value: {value}");
                normalItemSpacing = value;
            }
        }

        /// <summary>
        /// Item spacing (in pixels) in focus state
        /// </summary>
        public int FocusItemSpacing
        {
            get
            {
                return focusItemSpacing.GetValueOrDefault();
            }
            set
            {
                TNLog.I($"[{Name}] value: {value}");
                focusItemSpacing = value;
            }
        }

        /// <summary>
        /// Focus state item scale factor
        /// </summary>
        public float FocusItemScaleFactor
        {
            get
            {
                // An unset scale reads as 1, meaning no scaling.
                return focusItemScaleFactor.GetValueOrDefault(1f);
            }
            set
            {
                TNLog.I($"[{Name}] value: {value}");
                focusItemScaleFactor = value;
            }
        }

        /// <summary>
        /// Normal state item scale factor
        /// </summary>
        public float NormalItemScaleFactor
        {
            get
            {
                return normalItemScaleFactor.GetValueOrDefault(1f);
            }
            set
            {
                TNLog.I($"[{Name}] value: {value}");
                normalItemScaleFactor = value;
            }
        }

        /// <summary>
        /// Enable mask
        /// </summary>
        public new bool EnableMask
        {
            get
            {
                return flagMask;
            }
            set
            {
                TNLog.I($"[{Name}] value: {value}");
                flagMask = value;
                // This toggles visibility only. The mask image itself is applied when the layout
                // is built or focus changes.
                for (int i = 0; i < layoutItemList.Count; i++)
                {
                    LayoutItem layoutItem = layoutItemList[i];
                    if (layoutItem != null)
                    {
                        if (value)
                        {
                            layoutItem.maskBG.Show();
                        }
                        else
                        {
                            layoutItem.maskBG.Hide();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Enable press feedback animation
        /// </summary>
        public bool EnableSelectMotion
        {
            get
            {
                return flagPressFeedback;
            }
            set
            {
                TNLog.I($"[{Name}] value: {value}");
                flagPressFeedback = value;
            }
        }

        /// <summary>
        /// Enable item remind animation
        /// </summary>
        public bool EnableRemind
        {
            get
            {
                return flagRemind;
            }
            set
            {
                TNLog.I($"[{Name}] value: {value}");
                flagRemind = value;
            }
        }

        /// <summary>
        /// Enable auto scroll
        /// </summary>
        public bool EnableAutoScroll
        {
            get
            {
                return flagAutoScroll;
            }
            set
            {
                TNLog.I($"[{Name}] value: {value}");
                flagAutoScroll = value;
                // Only an existing timer is started or stopped. ScrollTimeInterval creates it.
                if (scrollTimer != null)
                {
                    if(value)
                    {
                        scrollTimer.Start();
                    }
                    else
                    {
                        scrollTimer.Stop();
                    }
                }
            }
        }

        /// <summary>
        /// Sets the time interval (in milliseconds). Default is zero. (No time detection)
        /// </summary>
        public uint ScrollTimeInterval
        {
            set
            {
                TNLog.I($"[{Name}] value: {value}");
                // 0 keeps any existing timer as it is.
                if (value == 0)
                {
                    return;
                }

                if (scrollTimer == null)
                {
                    scrollTimer = new Timer(value);
                    scrollTimer.Tick += OnScrollTimerTick;
                }
                else if (scrollTimer.Interval != value)
                {
                    scrollTimer.Interval = value;
                }

                // Setting an interval also starts the timer while auto scroll is enabled.
                if (flagAutoScroll)
                {
                    scrollTimer.Start();
                }
            }
        }

        /// <summary>
        /// Enable loop
        /// </summary>
        public bool EnableLoop
        {
            get
            {
                return flagLoop;
            }
            set
            {
                TNLog.I($"[{Name}] value: {value}");
                flagLoop = value;
            }
        }

        /// <summary>
        /// The description for the Property FoucsItem.
        /// </summary>
        /// <param name = "itemIndex"> The index of the item. </param>
        /// <param name = "groupIndex"> The index of the group to be set. </param>
        /// <since_tizen>5</since_tizen>
        public void SetFoucsItemIndex(int itemIndex, int groupIndex = 0)
        {
            TNLog.I($"Set Focus to item {itemIndex} of group {groupIndex}, IsFocused: {IsFocused}");
            if (!IsItemIndexValid(groupIndex, itemIndex))
            {
                TNLog.W($"Invalid item index {itemIndex} group index {groupIndex}");
                return;
            }
            // Re-selecting the current focus does nothing and raises no event.
            if (groupIndex == focusGroupIndex && itemIndex == focusItemIndex)
            {
                TNLog.W("Already focused");
                return;
            }

            // The flip direction follows list order: an earlier group, or an earlier item in the
            // same group, flips left.
            bool rightDir = true;
            if (groupIndex < focusGroupIndex)
            {
                rightDir = false;
            }
            else if( groupIndex == focusGroupIndex)
            {
                if (itemIndex < focusItemIndex)
                {
                    rightDir = false;
                }
            }
            SetFocus(groupIndex, itemIndex, rightDir, true);
        }

        /// <summary>
        /// Gets the index for the selected Item focus.
        /// </summary>
        /// <param name = "groupIndex"> The index of the group. </param>
        /// <param name = "itemIndex"> The index of the item. </param>
        /// <since_tizen>5</since_tizen>
        public void GetFocusItemIndex(out int groupIndex, out int itemIndex)
        {
            groupIndex = focusGroupIndex;
            itemIndex = focusItemIndex;
        }

        /// <summary>
        /// The description for the Property TextFontSize.
        /// </summary>
        /// <param name = "value">Font size to render text.</param>
        /// <since_tizen>5</since_tizen>
        public float TextFontSize
        {
            set
            {
                TNLog.I($"[{Name}] value: {value}");
                textFontSize = value;
                for (int i = 0; i < layoutItemList.Count; i++)
                {
                    LayoutItem layoutItem = layoutItemList[i];
                    if (layoutItem != null)
                    {
                        if (layoutItem.currentText != null)
                        {
                            layoutItem.currentText.PointSize = value;
                        }

                        if (layoutItem.bufferText != null)
                        {
                            layoutItem.bufferText.PointSize = value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The description for the Property NormalItemText.
        /// </summary>
        public bool EnableNormalItemText
        {
            get
            {
                return flagNormalText;
            }
            set
            {
                TNLog.I($"[{Name}] value: {value}");
                flagNormalText = value;
                // Slot 0 is the centre and is governed by EnableFocusItemText instead.
                for (int i = 1; i < layoutItemList.Count; i++)
                {
                    LayoutItem layoutItem = layoutItemList[i];
                    if (layoutItem != null)
                    {
                        layoutItem.EnableText = value;

                        Control control = layoutItem.currentView as Control;
                        if (control != null)
                        {
                            control.StateVoiceTouchEnable = value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The description for the Property FocusItemText.
        /// </summary>
        public bool EnableFocusItemText
        {
            get
            {
                return flagFocusText;
            }
            set
            {
                TNLog.I($"[{Name}] value: {value}");
                flagFocusText = value;
                if (layoutItemList.Count == 0)
                {
                    return;
                }
                // Only the centre slot shows focus text.
                LayoutItem layoutItem = layoutItemList[0];
                if (layoutItem != null)
                {
                    layoutItem.EnableText = value;
                }
            }
        }

        /// <summary>
        /// Play the select animation.
        /// </summary>
        /// <since_tizen>5</since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [global::System.Obsolete("Please do not use! This will be deprecated! Please use PlayMotion() instead!")]
        public void Select()
        {
        }

        /// <summary>
        /// Play animation
        /// </summary>
        /// <param name="motionType">Motion type</param>
        /// <since_tizen>5</since_tizen>
        public void PlayAnimation(BannerMotionType motionType)
        {
            TNLog.I($"isFocused:{IsFocused} motionType:{motionType} itemIndex: {focusItemIndex} groupIndex: {focusGroupIndex}");
            if (motionType == BannerMotionType.PRESS_FEEDBACK)
            {
                PlayPressFeedbackAni();
            }
            else if (motionType == BannerMotionType.SELECT)
            {
                PlaySelectAni();
            }
            else if (motionType == BannerMotionType.RETURN)
            {
                PlayReturnAni();
            }
        }

        /// <summary>
        /// The description for the method UpdateItem.
        /// </summary>
        /// <param name = "itemIndex"> The index of the Item to be invalidate. </param>
        /// <param name = "groupIndex"> The index of the Item to be added the group. </param>
        /// <since_tizen>5</since_tizen>
        public void UpdateItem(int itemIndex, int groupIndex = 0)
        {
            TNLog.I($"Update item {itemIndex} of group {groupIndex}");

            // Validate itemIndex, groupIndex.
            if (!IsItemIndexValid(groupIndex, itemIndex))
            {
                TNLog.W($"Invalid item index {itemIndex} in group {groupIndex}");
                return;
            }

            // Every slot currently showing the item is refreshed. Buffered copies are not.
            foreach (LayoutItem layoutItem in layoutItemList)
            {
                if (layoutItem.attachedItem != null)
                {
                    if (layoutItem.attachedItem.groupIndex == groupIndex && layoutItem.attachedItem.itemIndex == itemIndex)
                    {
                        bridge.UpdateItem(groupIndex, itemIndex, layoutItem.currentView);
                    }
                }
            }
		}

		/// <summary>
        /// Banner constructor.
        /// </summary>
        /// <param name="attrs">Banner attributes.</param>
        /// <since_tizen>5</since_tizen>
        public Banner(Attributes attrs = null) : base(attrs, "Banner")
        {
            Initialize();
        }

        /// <summary>
        /// Banner constructor.
        /// </summary>
        /// <param name="style">Banner style.</param>
        /// <since_tizen>5</since_tizen>
        public Banner(string style) : base(style, "Banner")
		{
            Initialize();
        }

        /// <summary>
        /// Sets the Banner Bridge. \n
        /// 设置 Banner Bridge\n
        /// </summary>
        /// <param name="bridge">Banner Bridge.</param>
        /// <since_tizen> 5 </since_tizen>
        public void SetBridge(BannerViewBridge bridge)
        {
            if (bridge == null)
            {
                return;
            }

            this.bridge = bridge;

            // Entries are created in group then item order, which is the order GetItemIndexInList
            // relies on.
            itemList.Clear();
            int groupCount = bridge.GetGroupCount();
            for (int i = 0; i < groupCount; i++)
            {
                int itemCount = bridge.GetItemCount(i);
                BannerItem item = null;
                for (int j = 0; j < itemCount; j++)
                {
                    item = new BannerItem()
                    {
                        groupIndex = i,
                        itemIndex = j,
                    };
                    itemList.Add(item);
                }
            }

            // Attributes arriving later trigger the same build through OnUpdate.
            if (attrs != null)
            {
                InitializeLayout();
                Load();
                Appear(flagAppearAni);
            }
            // Data changes are followed only after the initial list is built.
            bridge.DataChangeEvent += OnDataChange;
        }

        /// <summary>
        /// Gets the Banner Bridge. \n
        /// 获取 Banner Bridge\n
        /// </summary>
        /// <returns>BannerBridge object.</returns>
        /// <since_tizen> 5 </since_tizen>
        public BannerViewBridge GetBridge()
        {
            return bridge;
        }

        /// <summary>
        /// The description for the method MoveFocus.
        /// </summary>
        /// <param name = "direction"> The direction. </param>
        /// <since_tizen>5</since_tizen>
        public void MoveFocus(Direction direction)
        {
            TNLog.I($"[{Name}] direction: {direction}");
            // A single item cannot flip to itself, so moves are refused below 2 items.
            if (itemList.Count <= 1)
            {
                TNLog.W($"[{Name}] Don't support move focus, items count: {itemList.Count}");
                return;
            }

            // RTL Direction
            if (SystemProperty.Instance.UIDirection == UIDirection.RTL)
            {
                if (direction == Direction.Left)
                {
                    direction = Direction.Right;
                }
                else if (direction == Direction.Right)
                {
                    direction = Direction.Left;
                }
            }

            int indexInList = GetItemIndexInList(focusGroupIndex, focusItemIndex);
            if (indexInList == -1)
            {
                // With no valid current focus, the first item of the first group is focused
                // instead of moving.
                SetFocus(0, 0, true);
            }
            else if (Direction.Left == direction)
            {
                // Without looping, focus stops at the list ends. With looping, the modulo wraps
                // around, so with 5 items, Left from 0 goes to 4.
                if (indexInList - 1 >= 0 || flagLoop)
                {
                    indexInList = (indexInList - 1 + itemList.Count) % itemList.Count;
                    SetFocus(itemList[indexInList].groupIndex, itemList[indexInList].itemIndex, false);
                }
            }
            else if (Direction.Right == direction)
            {
                if (indexInList + 1 < itemList.Count || flagLoop)
                {
                    indexInList = (indexInList + 1) % itemList.Count;
                    SetFocus(itemList[indexInList].groupIndex, itemList[indexInList].itemIndex, true);
                }
            }
        }

        /// <summary>
        /// Get layout view by index. \n
        /// 通过 index 获取布局。\n
        /// </summary>
        /// <param name="index">
        /// Layout index.\n
        /// 布局的 index ,\n
        /// </param>
        /// <returns>The view object of layout index.</returns>
        /// <since_tizen> 5 </since_tizen>
        public Tizen.NUI.BaseComponents.View GetLayoutView(int index)
        {
            TNLog.I($"[{Name}] index: {index}");
            // Layout slots are stored as the centre first, then left and right pairs, so 0 maps to
            // slot 0, positive k to slot 2k and negative -k to slot 2k-1. For example, -2 maps to
            // slot 3 and 2 maps to slot 4. An index beyond the slots that were built returns null.
            int count = index >= 0 ? 2 * index : 2 * -index - 1;

            if (count < layoutItemList.Count)
            {
                LayoutItem layoutItem = layoutItemList[count];
                if (layoutItem != null)
                {
                    return layoutItem.content;
                }
            }

            return null;
        }

        /// <summary>
        /// Shows the control with an animation.
        /// </summary>
        /// <param name="opacityMotionCurve">The animation curve of opacity.</param>
        /// <param name="opacityStartTime">The start time of the opacity animation.</param>
        /// <param name="opacityDuration">The duration of the opacity animation.</param>
        /// <param name="opacityStart">The start value of the opacity.</param>
        /// <param name="opacityEnd">The end value of the opacity.</param>
        /// <param name="scaleMotionCurve">The animation curve of scale.</param>
        /// <param name="scaleStartTime">The start time of the scale animation.</param>
        /// <param name="scaleDuration">The duration of the scale animation.</param>
        /// <param name="scaleStart">The start value of the scale.</param>
        /// <param name="scaleEnd">The end value of the scale.</param>
        /// <since_tizen> 5 </since_tizen>
        public override void ShowWithAnimation(string opacityMotionCurve = "SinInOut70",
            int opacityStartTime = 0,
            int opacityDuration = 1000,
            float opacityStart = 0f,
            float opacityEnd = 1f,
            string scaleMotionCurve = "SinInOut70",
            int scaleStartTime = 0,
            int scaleDuration = 1000,
            float scaleStart = 0.96f,
            float scaleEnd = 1f)
        {
            TNLog.I($"[{Name}] opacityStart: {opacityStart} opacityEnd: {opacityEnd} scaleStart: {scaleStart} scaleEnd: {scaleEnd}");
            // The base animation keeps opacity and scale at 1, and the visible effect comes from
            // the item-level Appear.
            base.ShowWithAnimation("Basic", 0, 700, 1f, 1f, "Elastic", 0, 700, 1f, 1f);
            Appear(true, opacityStart, opacityEnd, scaleStart, scaleEnd);
        }

        /// <summary>
        /// Hides the control with an animation.
        /// </summary>
        /// <param name="opacityMotionCurve">The animation curve of opacity.</param>
        /// <param name="opacityStartTime">The start time of the opacity animation.</param>
        /// <param name="opacityDuration">The duration of the opacity animation.</param>
        /// <param name="opacityStart">The start value of the opacity.</param>
        /// <param name="opacityEnd">The end value of the opacity.</param>
        /// <param name="scaleMotionCurve">The animation curve of scale.</param>
        /// <param name="scaleStartTime">The start time of the scale animation.</param>
        /// <param name="scaleDuration">The duration of the scale animation.</param>
        /// <param name="scaleStart">The start value of the scale.</param>
        /// <param name="scaleEnd">The end value of the scale.</param>
        /// <param name="autoDestroy">If it is true, it will be destroyed automatically after hiding the animation is over.</param>
        /// <since_tizen> 5 </since_tizen>
        public override void HideWithAnimation(string opacityMotionCurve = "Basic",
            int opacityStartTime = 0,
            int opacityDuration = 1000,
            float opacityStart = 1f,
            float opacityEnd = 0f,
            string scaleMotionCurve = "Out",
            int scaleStartTime = 0,
            int scaleDuration = 1000,
            float scaleStart = 1f,
            float scaleEnd = 0.96f,
            bool autoDestroy = false)
        {
            // A pending appear jumps to its end state so the hide starts from final values.
            if (appearAni != null && appearAni.State == AnimationPlayer.States.Playing)
            {
                appearAni.Stop(AnimationPlayer.EndActions.StopFinal);
            }
            base.HideWithAnimation(
                opacityMotionCurve, opacityStartTime, opacityDuration, opacityStart, opacityEnd,
                scaleMotionCurve, scaleStartTime, scaleDuration, scaleStart, scaleEnd,
                autoDestroy);
        }

        /// <inheritdoc/>
        public override void OnFocusGained()
        {
            TNLog.I($">>>>>>>>> [{Name}] focusedItem: {focusGroupIndex},{focusItemIndex}");
            // A flip in progress is settled before the focus scale and mask change.
            foreach (LayoutItem layoutItem in layoutItemList)
            {
               layoutItem.StopFocusChangeAni();
            }

            PlayFocusInOutAni(true);

            if (IsItemIndexValid(focusGroupIndex, focusItemIndex))
            {
                if (bridge != null && focusItemView != null)
                {
                    bridge.FocusChange(focusGroupIndex, focusItemIndex, focusItemView, true, false);
                }
            }
            // The remind countdown starts only when focus is gained.
            ResetRemindTimer();
        }

        /// <inheritdoc/>
        public override void OnFocusLost()
        {
            TNLog.I($"[{Name}] <<<<<<<<<");
            // Without focus, reminders, select and return animations are stopped. Select and
            // return finish at their end values.
            if (remindTimer != null)
            {
                remindTimer.Stop();
            }
            if (loopRemindTimer != null)
            {
                loopRemindTimer.Stop();
            }

            if (remindAni != null && remindAni.State == AnimationPlayer.States.Playing)
            {
                remindAni.Stop(AnimationPlayer.EndActions.Cancel);
            }
            if (selectedAni != null && selectedAni.State == AnimationPlayer.States.Playing)
            {
                selectedAni.Stop(AnimationPlayer.EndActions.StopFinal);
            }
            if (returnedAni != null && returnedAni.State == AnimationPlayer.States.Playing)
            {
                returnedAni.Stop(AnimationPlayer.EndActions.StopFinal);
            }

            foreach (LayoutItem layoutItem in layoutItemList)
            {
                layoutItem.StopFocusChangeAni();
            }

            PlayFocusInOutAni(false);

            if (IsItemIndexValid(focusGroupIndex, focusItemIndex))
            {
                if (bridge != null && focusItemView != null)
                {
                    bridge.FocusChange(focusGroupIndex, focusItemIndex, focusItemView, false, false);
                }
            }
        }

        /// <inheritdoc/>
        protected override void Dispose(DisposeTypes type)
        {
            if (disposed)
            {
                return;
            }

            if (type == DisposeTypes.Explicit)
            {
                // Handlers are unsubscribed before disposal so that no callback reaches a
                // half-disposed control.
                if (bridge != null)
                {
                    bridge.DataChangeEvent -= OnDataChange;
                }

                UIDirectionChangedEvent -= OnUIDirectionChagned;

                if (panGestureDetector != null)
                {
                    panGestureDetector.Detected -= OnPanGestureDetected;
                    panGestureDetector.Dispose();
                    panGestureDetector = null;
                }

                if (tapGestureDetector != null)
                {
                    tapGestureDetector.Detected -= OnTapGestureDetected;
                    tapGestureDetector.Dispose();
                    tapGestureDetector = null;
                }

                if (loopRemindTimer != null)
                {
                    loopRemindTimer.Tick -= OnLoopReminderTimer;
                    loopRemindTimer.Stop();
                    loopRemindTimer.Dispose();
                    loopRemindTimer = null;
                }
                if (remindTimer != null)
                {
                    remindTimer.Tick -= OnReminderTimer;
                    remindTimer.Stop();
                    remindTimer.Dispose();
                    remindTimer = null;
                }
                if (remindAni != null)
                {
                    remindAni.Finished -= OnRemindAniFinished;
                    remindAni.Stop(AnimationPlayer.EndActions.Cancel);
                    remindAni.Dispose();
                    remindAni = null;
                }
                if (selectedAni != null)
                {
                    selectedAni.Stop(AnimationPlayer.EndActions.Cancel);
                    selectedAni.Dispose();
                    selectedAni = null;
                }
                if (returnedAni != null)
                {
                    returnedAni.Stop(AnimationPlayer.EndActions.Cancel);
                    returnedAni.Dispose();
                    returnedAni = null;
                }

                if (scrollTimer != null)
                {
                    scrollTimer.Tick -= OnScrollTimerTick;
                    scrollTimer.Stop();
                    scrollTimer.Dispose();
                    scrollTimer = null;
                }
                if (focusInOutAni != null)
                {
                    focusInOutAni.Stop(AnimationPlayer.EndActions.Cancel);
                    focusInOutAni.Dispose();
                    focusInOutAni = null;
                }
                if (appearAni != null)
                {
                    appearAni.Stop(AnimationPlayer.EndActions.Cancel);
                    appearAni.Dispose();
                    appearAni = null;
                }

                // Items are handed back to the bridge before their slots are disposed.
                foreach (LayoutItem layoutItem in layoutItemList)
                {
                    UnloadItem(layoutItem);
                    UnloadBufferItem(layoutItem);
                    if (itemGroup != null)
                    {
                        itemGroup.Remove(layoutItem);
                    }
                    layoutItem.Dispose();
                }
                layoutItemList.Clear();

                if (itemGroup != null)
                {
                    // The group is removed last, after all of its slots are gone.
                    this.Remove(itemGroup);
                    itemGroup.Dispose();
                    itemGroup = null;
                }
            }

            base.Dispose(type);
        }
    }
}
