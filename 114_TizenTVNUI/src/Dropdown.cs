using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using static Tizen.TV.NUI.Constants;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// Dropdown is an interactive component that opens a list of items to be selected.
    /// </summary>
    public class Dropdown : Control
    {
        private EventHandler<ItemSelectedEventArgs> itemSelectedHandler;

        private DropdownButton dropdownButton = null;
        private OptionList optionList = null;
        private Attributes dropdownAttrs = null;

        private AnimationPlayer listOpenAniPlayer = null;
        private AnimationPlayer listCloseAniPlayer = null;

        /// <summary>
        /// Initializes a new instance of Dropdown.
        /// </summary>
        public Dropdown()
        {
            Initialize();
        }

        /// <summary>
        /// Dropdown constructor.
        /// </summary>
        /// <param name="attrs">The DropdownAttributes.</param>
        public Dropdown(Attributes attrs = null) : base(attrs)
        {
            Initialize();
        }

        /// <summary>
        /// Dropdown constructor.
        /// </summary>
        /// <param name="style">The Style name.</param>
        public Dropdown(string style) : base(style)
        {
            Initialize();
        }

        /// <summary>
        /// The item selected event.
        /// </summary>
        public event EventHandler<ItemSelectedEventArgs> ItemSelectedEvent
        {
            add
            {
                itemSelectedHandler += value;
            }
            remove
            {
                itemSelectedHandler -= value;
            }
        }

        /// <summary>
        /// Gets or sets text of dropdown button.
        /// </summary>
        /// <since_tizen> 8 </since_tizen>
        public string ButtonText
        {
            get
            {
                return dropdownButton.Text;
            }

            set
            {
                if (dropdownButton != null)
                {
                    dropdownButton.Text = value;
                    if (VoiceTexts != null || TranslatableVoiceTexts != null)
                    {
                        dropdownButton.VoiceTexts = null;
                    }
                }
            }
        }

        /// <summary>
        /// Get or set whether dropdown button markup is enabled.
        /// </summary>
        /// <since_tizen> 8 </since_tizen>
        public bool EnableButtonTextMarkup
        {
            get
            {
                return dropdownButton.EnableTextMarkup;
            }

            set
            {
                if (dropdownButton != null)
                {
                    dropdownButton.EnableTextMarkup = value;
                }
                // The markup setting applies to the list items as well as the button.
                if (optionList != null)
                {
                    TNLog.I($"EnableButtonTextMarkup {value}");
                    optionList.EnableItemTextMarkup = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets icon url of dropdown button.
        /// </summary>
        /// <since_tizen> 8 </since_tizen>
        public string ButtonIconURL
        {
            get
            {
                return dropdownButton.IconURL;
            }

            set
            {
                if (dropdownButton != null)
                {
                    dropdownButton.IconURL = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets icon size of dropdown button.
        /// </summary>
        /// <since_tizen> 8 </since_tizen>
        public Size ButtonIconSize
        {
            get
            {
                return dropdownButton.IconSize;
            }

            set
            {
                // A null size is rejected before the log line reads its Width.
                if (value == null)
                {
                    throw new InvalidOperationException("Wrong size value of icon. It should be a not-null value!");
                }
                TNLog.I($"[{Name}] Width: {value.Width} Height: {value.Height}");

                if (dropdownButton != null)
                {
                    // Only width and height are copied; depth is always 0.
                    dropdownButton.IconSize = new Size(value.Width, value.Height, 0f);
                }
            }
        }

        /// <summary>
        /// Gets or sets enable dropdown button state.
        /// </summary>
        /// <since_tizen> 8 </since_tizen>
        public bool StateEnable
        {
            get
            {
                return dropdownButton.StateEnable;
            }

            set
            {
                TNLog.I($"[{Name}] value: {value}");
                if (dropdownButton != null)
                {
                    dropdownButton.StateEnable = value;
                }
            }
        }

        /// <summary>
        /// Gets current state of dropdown button.
        /// </summary>
        /// <since_tizen> 8 </since_tizen>
        public Button.States CurrentState
        {
            get
            {
                return dropdownButton.CurrentState;
            }
        }

        /// <summary>
        /// Gets or sets height of a item.
        /// </summary>
        /// <since_tizen> 8 </since_tizen>
        public int ListItemHeight
        {
            get
            {
                return optionList.ItemHeight;
            }

            set
            {
                TNLog.I($"[{Name}] value: {value}");
                if (optionList != null)
                {
                    optionList.ItemHeight = value;
                }
            }
        }

        /// <summary>
        /// Updates the specified item of the list.
        /// </summary>
        /// <param name="index">The item index of the list</param>
        /// <param name="newText">The new text will be updated</param>
        public void UpdateListData(int index, string newText)
        {
            TNLog.I($"[{Name}] index: {index} newText: {newText} optionList: {optionList}");
            if (optionList != null)
            {
                optionList.UpdateData(index, newText);
            }
        }

        /// <summary>
        /// Resets the data of the list with a given text list.
        /// </summary>
        /// <param name="textList">The list of the text</param>
        public void ResetListData(List<string> textList)
        {
            TNLog.I($"[{Name}] textList: {textList.Count} optionList: {optionList}");
            if (optionList != null)
            {
                // All existing items are removed before the new ones are appended. A zero count
                // removes nothing.
                optionList.RemoveData(0, optionList.NumOfItem);
                foreach (var element in textList)
                {
                    optionList.AddData(element);
                }
            }
        }

        /// <summary>
        /// To provide selectable options consisting of texts, images.
        /// </summary>
        public class ListData
        {
            /// <summary>
            /// Text string.
            /// </summary>
            public string Text;

            /// <summary>
            /// IconURL value.
            /// </summary>
            public string IconURL;

            /// <summary>
            /// Icon size.
            /// </summary>
            public Size2D IconSize;
        }

        /// <summary>
        /// Resets the data of the list with a given list data.
        /// </summary>
        /// <param name="dataList">The list of the list data</param>
        public void ResetListData(List<ListData> dataList)
        {
            TNLog.I($"[{Name}] textList: {dataList?.Count} optionList: {optionList}");
            if (optionList != null)
            {
                optionList.RemoveData(0, optionList.NumOfItem);
                // A null dataList just leaves the list empty.
                if (dataList != null)
                {
                    foreach (var element in dataList)
                    {
                        optionList.AddData(element.Text, element.IconURL, element.IconSize);
                    }
                }
            }
        }

        /// <summary>
        /// Attaches scrollbar to optionList.
        /// </summary>
        /// <param name="scrollBar">The scrollbar will be attached</param>
        public void AttachListScrollBar(ScrollBar scrollBar)
        {
            TNLog.I($"[{Name}] scrollBar: {scrollBar}");
            if (optionList != null)
            {
                optionList.AttachScrollBar(scrollBar);
            }
        }

        /// <summary>
        /// Removes designated scrollbar, not to react to options changes.
        /// </summary>
        /// <param name="scrollBar">The scrollbar will be removed.</param>
        public void RemoveListScrollBar(ScrollBar scrollBar)
        {
            TNLog.I($"[{Name}] scrollBar: {scrollBar}");
            if (optionList != null)
            {
                optionList.RemoveScrollBar(scrollBar);
            }
        }

        /// <summary>
        /// Gets or sets selected item index of the list.
        /// </summary>
        /// <since_tizen> 8 </since_tizen>
        public int SelectedListItemIndex
        {
            get
            {
                return optionList.SelectItemIndex;
            }

            set
            {
                TNLog.I($"[{Name}] value: {value}");
                if (optionList != null)
                {
                    optionList.SelectItemIndex = value;
                    // Unlike FocusListItemIndex, changing the selection also updates the button
                    // text through ButtonText, which applies the voice-text rule.
                    ButtonText = optionList.TextString(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets focused item index of the list.
        /// </summary>
        /// <since_tizen> 8 </since_tizen>
        public int FocusListItemIndex
        {
            get
            {
                return optionList.FocusItemIndex;
            }

            set
            {
                TNLog.I($"[{Name}] value: {value}");
                if (optionList != null)
                {
                    optionList.FocusItemIndex = value;
                }
            }
        }

        /// <summary>
        /// Gets item numbers of list.
        /// </summary>
        /// <since_tizen> 8 </since_tizen>
        public int ListItemNumbers
        {
            get
            {
                return optionList.NumOfItem;
            }
        }

        /// <summary>
        /// Appends the data of the list with a given data.
        /// </summary>
        /// <param name="textString">The text string of the data</param>
        /// <param name="iconUrl">The IconURL value of the data</param>
        /// <param name="iconSize">The icon size of the data</param>
        public void AddListData(string textString, string iconUrl = null, Size2D iconSize = null)
        {
            TNLog.I($"[{Name}] textString: {textString}");
            if (optionList != null)
            {
                optionList.AddData(textString, iconUrl, iconSize);
            }
        }

        /// <summary>
        /// Removes some data into the list.
        /// </summary>
        /// <param name="fromIndex">The start index of items will be removed</param>
        /// <param name="removeNum">The number of the items</param>
        public void RemoveListData(int fromIndex, int removeNum = 1)
        {
            TNLog.I($"[{Name}] fromIndex: {fromIndex}, removeNum: {removeNum}");
            optionList.RemoveData(fromIndex, removeNum);

            // If removal empties the focused list, it is closed and focus returns to the button,
            // since ShowList refuses to open an empty list.
            if (optionList.IsFocused && optionList.NumOfItem == 0)
            {
                HideList();
                FocusedControl = dropdownButton;
            }
        }

        /// <summary>
        /// Gets the text string according to index.
        /// </summary>
        /// <param name="index">The item index of list</param>
        /// <returns>Returns the text string</returns>
        public string ListTextString(int index)
        {
            return optionList.TextString(index);
        }

        /// <summary>
        /// Sets or gets the size of the list.
        /// </summary>
        /// <since_tizen> 8 </since_tizen>
        public Size SetListSize
        {
            get
            {
                return optionList.Size;
            }
            set
            {
                if (value == null)
                {
                    throw new InvalidOperationException("Wrong size value of the list. It should be a not-null value!");
                }
                TNLog.I($"[{Name}] List width: {value.Width}, height: {value.Height}");
                if (optionList != null)
                {
                    // Only width and height are copied; depth is always 0.
                    optionList.Size = new Size(value.Width, value.Height, 0f);
                }
            }
        }

        /// <summary>
        /// Show the list.
        /// </summary>
        public void ShowList()
        {
            TNLog.I($"[{Name}] ------ enter into Dropdown ShowList ------");

            // An empty list never opens. Because no open animation runs, OnListOpenAniFinished
            // never fires, and focus stays on the button.
            if (optionList == null || optionList.NumOfItem == 0)
            {
                return;
            }

            TNLog.D($"[{Name}] Item count: {optionList.NumOfItem} focusItemIndex: {optionList.FocusItemIndex} " +
                $"selectItemIndex: {optionList.SelectItemIndex}");

            // The list is known to be non-empty here, so falling back to index 0 always names a
            // real item. Any out-of-range selection, including -1, opens with the first item
            // focused.
            if (optionList.SelectItemIndex >= 0 && optionList.SelectItemIndex < ListItemNumbers)
            {
                optionList.FocusItemIndex = optionList.SelectItemIndex;
            }
            else
            {
                optionList.FocusItemIndex = 0;
            }

            // A close animation still running is cancelled first, so it does not animate the same
            // list at the same time as the open animation.
            if (listCloseAniPlayer != null && listCloseAniPlayer.State == AnimationPlayer.States.Playing)
            {
                listCloseAniPlayer.Stop(AnimationPlayer.EndActions.Cancel);
            }

            // The player is created once and reused, so the Finished handler is attached only
            // once. Clear drops the previous run's parameters before new ones are added.
            if (listOpenAniPlayer == null)
            {
                listOpenAniPlayer = new AnimationPlayer(optionList, TVMotionType.Show, AnimatorType.NUIAnimator);
                listOpenAniPlayer.Finished += OnListOpenAniFinished;
            }

            listOpenAniPlayer.Clear();
            listOpenAniPlayer.AnimateTo(listOpenAniPlayer.DefaultParam);

            //Animate listPosition
            AnimationParameter paraListPosition = listOpenAniPlayer.DefaultParam.Clone();
            paraListPosition.Property = "PositionY";
            // This reads dropdownAttrs, so it relies on OnUpdate having set it. A null
            // ListPosition falls to the Down branch. For example, with the 84-pixel button height
            // from SetAttribute, the list opens to Y = 84 - SHADOW_MARGIN.
            if (dropdownAttrs.ListPosition.HasValue &&
                dropdownAttrs.ListPosition == ListPosition.Up)
            {
                paraListPosition.DestinationValue = ORIGIN_POSITIONY + SHADOW_MARGIN;
            }
            else
            {
                paraListPosition.DestinationValue = dropdownButton.SizeHeight - SHADOW_MARGIN;
            }
            listOpenAniPlayer.AnimateTo(paraListPosition);

            listOpenAniPlayer.Play();
        }

        /// <summary>
        /// Hide the list.
        /// </summary>
        public void HideList()
        {
            TNLog.I($"[{Name}] ------ enter into Dropdown HideList ------");

            // A running open animation is cancelled so the close animation starts from wherever
            // the list currently is.
            if (listOpenAniPlayer != null && listOpenAniPlayer.State == AnimationPlayer.States.Playing)
            {
                listOpenAniPlayer.Stop(AnimationPlayer.EndActions.Cancel);
            }

            // The close player has no Finished handler, so callers must move focus before calling
            // HideList.
            if (listCloseAniPlayer == null)
            {
                listCloseAniPlayer = new AnimationPlayer(optionList, TVMotionType.Hide, AnimatorType.NUIAnimator);
            }

            listCloseAniPlayer.Clear();
            listCloseAniPlayer.AnimateTo(listCloseAniPlayer.DefaultParam);

            //Animate listPosition
            AnimationParameter paraListPosition = listCloseAniPlayer.DefaultParam.Clone();
            paraListPosition.Property = "PositionY";
            // The Up destination matches the PositionY set in OnUpdate. Closing therefore returns
            // the list to where it started.
            if (dropdownAttrs != null && dropdownAttrs.ListPosition.HasValue &&
                dropdownAttrs.ListPosition == ListPosition.Up)
            {
                paraListPosition.DestinationValue = dropdownButton.SizeHeight;
            }
            else
            {
                paraListPosition.DestinationValue = ORIGIN_POSITIONY;
            }
            listCloseAniPlayer.AnimateTo(paraListPosition);

            listCloseAniPlayer.Play();
        }

        /// <summary>
        /// Dispose this instance of Dropdown.
        /// </summary>
        /// <param name="type">DisposeTypes.Explicit called by User, DisposeTypes.Implicit called by GC</param>
        protected override void Dispose(DisposeTypes type)
        {
            // A second Dispose call does nothing.
            if (disposed)
            {
                return;
            }

            // Children, handlers and players are released only on explicit disposal. The implicit
            // path only reaches the base.
            if (type == DisposeTypes.Explicit)
            {
                if (dropdownButton != null)
                {
                    this.Remove(dropdownButton);
                    // The click handler is detached so a disposed button cannot call back into
                    // this Dropdown.
                    dropdownButton.ClickedEvent -= ClickEventHandler;
                    dropdownButton.Dispose();
                    dropdownButton = null;
                }
                if (optionList != null)
                {
                    Window.Instance.Remove(optionList);
                    optionList.OptionListEvent -= OnOptionListEvent;
                    optionList.Dispose();
                    optionList = null;
                }

                if (listOpenAniPlayer != null)
                {
                    // Finished is detached before Stop, so OnListOpenAniFinished cannot run during
                    // teardown.
                    listOpenAniPlayer.Finished -= OnListOpenAniFinished;
                    listOpenAniPlayer.Stop(AnimationPlayer.EndActions.Cancel);
                    listOpenAniPlayer.Dispose();
                    listOpenAniPlayer = null;
                }
                if (listCloseAniPlayer != null)
                {
                    listCloseAniPlayer.Stop(AnimationPlayer.EndActions.Cancel);
                    listCloseAniPlayer.Clear();
                    listCloseAniPlayer.Dispose();
                    listCloseAniPlayer = null;
                }
            }
            base.Dispose(type);
        }

        /// <summary>
        /// This API is used for developers who want to construct their own component.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        /// <param name="attrs">The attributes to apply.</param>
        [Obsolete("Please do not use! this API is deprecated")]
        protected override void OnUpdate(Control.Attributes attrs)
        {
            TNLog.D($"[{Name}] Width: {SizeWidth} Height: {SizeHeight}");
            // On the first update the attributes are stored and applied. For Up, the list pivots
            // on its bottom edge and starts at Y = button height.
            if (this.attrs == null)
            {
                this.attrs = attrs;
                dropdownAttrs = attrs as Attributes;

                SetAttribute(dropdownAttrs);

                if (dropdownAttrs?.ListPosition != null &&
                    dropdownAttrs.ListPosition == ListPosition.Up)
                {
                    optionList.PivotPoint = Tizen.NUI.PivotPoint.BottomCenter;
                    optionList.PositionY = dropdownButton.SizeHeight;
                }
            }
            else
            {
                // this.attrs keeps the first instance, so later updates are compared against that
                // one. The attributes are reapplied only for a different object, and the Up pivot
                // and position are not set again.
                dropdownAttrs = attrs as Attributes;
                Attributes original = this.attrs as Attributes;
                Attributes current = attrs as Attributes;
                if (current != null && !ReferenceEquals(original, current))
                {
                    SetAttribute(current);
                }
            }
        }

        /// <summary>
        /// Called when this component gains its focus.<br />
        /// This is derived from UIComponent's OnFocusGained().<br />
        /// Please refer to the UIComponent::OnFocusGained().
        /// </summary>
        public override void OnFocusGained()
        {
            TNLog.I($">>>>>>>>> [{Name}]");

            // A button still in the Selected state means the list was open, so regaining focus
            // reopens it.
            if (dropdownButton.CurrentState == Tizen.TV.NUI.Button.States.Selected)
            {
                ShowList();
            }
            else
            {
                FocusedControl = dropdownButton;
            }
        }

        /// <summary>
        /// Called when this component loses its focus.<br />
        /// This is derived from UIComponent's OnFocusLost().<br />
        /// Please refer to the UIComponent::OnFocusLost().
        /// </summary>
        public override void OnFocusLost()
        {
            TNLog.I($"[{Name}] <<<<<<<<<");

            // If the list was open, focus goes back to the button and the list closes. In every
            // case the child focus is then cleared.
            if (dropdownButton.CurrentState == Tizen.TV.NUI.Button.States.Selected)
            {
                FocusedControl = dropdownButton;
                HideList();
            }

            FocusedControl = null;
        }

        /// <summary>
        /// The button and list are created once for each instance. Their handlers are detached in
        /// Dispose.
        /// </summary>
        private void Initialize()
        {
            dropdownButton = new DropdownButton
            {
                Name = "DropdownButton",
                PositionUsesPivotPoint = false,
                ParentOrigin = Tizen.NUI.ParentOrigin.TopLeft,
                PivotPoint = Tizen.NUI.PivotPoint.Center,
                Position = new Position(0.0f, 0.0f, 0.0f),
            };
            this.Add(dropdownButton);

            optionList = new OptionList
            {
                Name = "OptionList",
                PositionUsesPivotPoint = true,
                PivotPoint = Tizen.NUI.PivotPoint.TopCenter,
                ParentOrigin = Tizen.NUI.ParentOrigin.TopCenter,
                Position = new Position(0.0f, 0.0f, 0.0f),
            };
            this.Add(optionList);
            // The list starts invisible and is only shown by the open animation.
            optionList.Opacity = 0f;

            // Because the optionList will take over most of events.
            dropdownButton.RaiseToTop();

            this.dropdownButton.ClickedEvent += ClickEventHandler;
            this.optionList.OptionListEvent += OnOptionListEvent;
        }

        /// <summary>
        /// This API is used for developers who want to construct their own component.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        /// <param name="key">The event arguments</param>
        /// <returns>Whether or not the key event has been handled. True if handled, otherwise false.</returns>
        [Obsolete("Please do not use! this API is deprecated")]
        public override bool OnKey(Key key)
        {
            // With no focused child, the key is left unhandled so it can go elsewhere.
            if (FocusedControl == null)
            {
                TNLog.W($"[{Name}] FocusedControl is null !!");
                return false;
            }

            TNLog.I($"[{Name}] Key State: {key.State} name: {key.KeyPressedName} focusedControl: {FocusedControl?.Name}");

            // Keys are swallowed while the list is opening. Focus only reaches the list in
            // OnListOpenAniFinished, so input is never sent to a half-open list.
            if (listOpenAniPlayer != null && listOpenAniPlayer.State == AnimationPlayer.States.Playing)
            {
                TNLog.W($"[{Name}] AnimationPlayer is Playing!");
                return true;
            }

            if (FocusedControl == optionList)
            {
                if (key.State == Key.StateType.Down)
                {
                    String name = key.KeyPressedNameInVerticalDirection();
                    if (name == "Up")
                    {
                        optionList.Move("Up");
                    }
                    else if (name == "Down")
                    {
                        optionList.Move("Down");
                    }
                    else if (name == "BackSpace" || name == "XF86Back")
                    {
                        // Focus goes back to the button before hiding, because the close animation
                        // never restores it.
                        FocusedControl = dropdownButton;
                        HideList();
                    }
                    else if (name == "Return")
                    {
                        // Return is passed to the list itself, which handles the selection.
                        optionList.OnKey(key);
                    }
                }
                // Every key is consumed while the list has focus, both press and release,
                // including keys that are not mapped here.
                return true;
            }
            else if (FocusedControl == dropdownButton)
            {
                return FocusedControl.OnKey(key);
            }
            return false;
        }

        private void ClickEventHandler(object source, Button.ClickEventArgs e)
        {
            TNLog.D($"[{Name}] ------ enter into Dropdown ClickEventHandler ------");

            // A click toggles the list, based on which child currently has focus.
            if (FocusedControl == dropdownButton)
            {
                ShowList();
            }
            else if (FocusedControl == optionList)
            {
                FocusedControl = dropdownButton;
                HideList();
            }
        }

        private void OnListOpenAniFinished(object sender, EventArgs e)
        {
            // Focus reaches the list only after the open animation ends.
            FocusedControl = optionList;
        }

        private void OnOptionListEvent(object o, ListView.ListEventArgs e)
        {
            ListView.ListEventType type = e.EventType;
            switch (type)
            {
                case ListView.ListEventType.FocusChange:
                    break;
                case ListView.ListEventType.FocusMoveOut:
                    TNLog.D($"[{Name}] Focus move out, direction: {(Direction)e.param[0]}");

                    // The list closes only when focus leaves it in the direction given by
                    // ListPosition. When ListPosition is null, neither test matches and the list
                    // stays open.
                    if ((dropdownAttrs.ListPosition == ListPosition.Up && e.param[0] == (int)Direction.Up) ||
                        (dropdownAttrs.ListPosition == ListPosition.Down && e.param[0] == (int)Direction.Down))
                    {
                        FocusedControl = dropdownButton;
                        HideList();
                    }
                    break;
                case ListView.ListEventType.ItemSelected:

                    // The order matters. The selection and button text are updated and the list is
                    // hidden before listeners are notified, so handlers see the new
                    // SelectItemIndex and button text.
                    FocusedControl = dropdownButton;
                    optionList.SelectItemIndex = optionList.FocusItemIndex;
                    dropdownButton.Text = optionList.TextString(optionList.SelectItemIndex);
                    // This mirrors the ButtonText setter: whenever the Dropdown has its own voice
                    // texts, the button's are cleared.
                    if (VoiceTexts != null || TranslatableVoiceTexts != null)
                    {
                        dropdownButton.VoiceTexts = null;
                    }
                    HideList();

                    ItemSelectedEventArgs itemSelectedEvent = new ItemSelectedEventArgs() {
                        SelectedItemIndex = optionList.SelectItemIndex,
                    };
                    ItemSelectedHandler(this, itemSelectedEvent);
                    break;
                default:
                    break;
            }
        }

        private void SetAttribute(Attributes attrs)
        {
            TNLog.D($"[{Name}] ------ enter into Dropdown SetAttributes ------");

            if (attrs != null)
            {
                if (attrs.DropdownButtonAttrs != null)
                {
                    // The button's width follows the Dropdown's current width, and its height is
                    // fixed at 84.
                    dropdownButton.Size = new Size(base.SizeWidth, 84f, 0f);
                    dropdownButton.Update(attrs.DropdownButtonAttrs);
                }

                if (attrs.OptionlistAttrs != null)
                {
                    optionList.Update(attrs.OptionlistAttrs);
                }
            }
        }

        private void ItemSelectedHandler(object sender, ItemSelectedEventArgs e)
        {
            // With no subscribers, nothing is invoked.
            itemSelectedHandler?.Invoke(sender, e);
        }

        /// <summary>
        /// The dropdown attributes.
        /// </summary>
        public class Attributes : Control.Attributes
        {
            /// <summary>
            /// Constructor
            /// </summary>
            public Attributes() : base() { }

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="attrs">The dropdown attributes</param>
            public Attributes(Attributes attrs) : base(attrs)
            {
                // A null source leaves the default sub-attributes in place.
                if (attrs == null)
                {
                    return;
                }

                if (attrs.DropdownButtonAttrs != null)
                {
                    // The sub-attributes are cloned, so the copy does not share them with the
                    // source. If Clone returns another type, `as` leaves the field null.
                    DropdownButtonAttrs = attrs.DropdownButtonAttrs.Clone() as DropdownButton.Attributes;
                }
                if (attrs.OptionlistAttrs != null)
                {
                    OptionlistAttrs = attrs.OptionlistAttrs.Clone() as OptionList.Attributes;
                }
                // ListPosition is a nullable value and is copied as is, including null.
                ListPosition = attrs.ListPosition;
            }

            /// <summary>
            /// Creates the Clone of this instance
            /// </summary>
            /// <returns>Cloned the instance</returns>
            public override Control.Attributes Clone()
            {
                return new Attributes(this);
            }

            /// <summary>
            /// Optional, the attribute of dropdown button
            /// </summary>
            public DropdownButton.Attributes DropdownButtonAttrs = new DropdownButton.Attributes();
            /// <summary>
            /// Optional, the attribute of option list
            /// </summary>
            public OptionList.Attributes OptionlistAttrs = new OptionList.Attributes();
            /// <summary>
            /// Optional, the option list position
            /// </summary>
            public ListPosition? ListPosition = null;
        }

        /// <summary>
        /// The ItemSelected event argument class.
        /// </summary>
        public class ItemSelectedEventArgs : EventArgs
        {
            /// <summary>
            /// The selected item index
            /// </summary>
            public int SelectedItemIndex;
        }

        /// <summary>
        /// Dropdown List position enumretors.
        /// </summary>
        public enum ListPosition
        {
            /// <summary>
            /// The item list position moves up
            /// </summary>
            Up,
            /// <summary>
            /// The item list position stays down
            /// </summary>
            Down,
        }
    }
}
