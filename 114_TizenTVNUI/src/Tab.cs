using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Xml.Linq;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;


namespace Tizen.TV.NUI
{
    /// <summary>
    /// Tab is a UI component which forms a navigation tree composed of header section and content section.
    /// </summary>
    public partial class Tab : Control
    {
        private float headerContentRatioSize;
        private Dock headerContentPlacement;
        private Position2D contentPagePos;
        private Size2D contentPageSize;
        private Size2D headerSize;
        private List<object> headerContentDataList;
        private List<View> contentPageList;
        private LinearView headerContentLinearView;
        private ListView headerContentListView;
        private LinearBridge headerContentLinearBridge;
        private ListBridge headerContentListBridge;
        private Color headerColor = new Color(0, 0, 0, 0);
        private Color headerSelectedColor = new Color(0, 0, 0, 0);
        private int selectedTabItemIndex;
        private int selectedTabItemPreviousIndex;
        private EventHandler<StateChangedEventArgs> stateChangedHandler;
        private EventHandler<TabItemSelectionChangeEventArgs> tabItemSelectionChangeHandler;
        private int focusItemIndex = -1;
        private bool autoChangeFocusedStateToSelectedState = false;

        /// <summary>
        /// Constructor of Tab with attributes
        /// </summary>
        /// <param name="attr">Tab attributes</param>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
        public Tab(Attributes attr = null) : base(attr, "Tab")
        {
            if (attr != null)
            {
                HeaderContentPlacement = attr.HeaderContentPlacement;
                Initialize();
            }
        }

        /// <summary>
        /// Constructor of Tab with header placement and style
        /// </summary>
        /// <param name="headerContentPlacement">The placement of the header section.</param>
        /// <param name="style">Style name.</param>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
        public Tab(Dock headerContentPlacement, string style) : base(style, null)
        {
            HeaderContentPlacement = headerContentPlacement;
            Initialize();
        }

        /// <summary>
        /// Event which occurs when Tab state is changed
        /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
        public event EventHandler<StateChangedEventArgs> StateChangedEvent
        {
            add
            {
                stateChangedHandler += value;
            }
            remove
            {
                stateChangedHandler -= value;
            }
        }

        /// <summary>
        /// Event which occurs when the tab item selection is changed
        /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
        public event EventHandler<TabItemSelectionChangeEventArgs> TabItemSelectionChangedEvent
        {
            add
            {
                tabItemSelectionChangeHandler += value;
            }
            remove
            {
                tabItemSelectionChangeHandler -= value;
            }
        }

        /// <summary>
        /// Tab Item Count
        /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
        public int TabItemCount
        {
            get
            {
                if (headerContentPlacement == Dock.Top || headerContentPlacement == Dock.Bottom)
                {
                    return headerContentLinearBridge.GetItemCount(0);
                }
                else
                {
                    return headerContentListBridge.GetCount();
                }
            }
        }

        /// <summary>
        /// The placement where you can place a tab which is the header section of Tab.
        /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
        public Dock HeaderContentPlacement
        {
            get => headerContentPlacement;
            set
            {
                if (value == Dock.Right || value == Dock.Bottom)
                {
                    new NotImplementedException("VD UX spec doesn't consider Dock.Right, Dock.Bottom property");
                }
                headerContentPlacement = value;
            }
        }

        /// <summary>
        /// The value sets the Ratio size of Tab header section.
        /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
        public float HeaderContentRatioSize
        {
            get => headerContentRatioSize;
            set => headerContentRatioSize = value;
        }

        /// <summary>
        /// Sets the size of Tab header section
        /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
        public Size2D HeaderSize
        {
            get => headerSize;
            set => headerSize = value;
        }

        /// <summary>
        /// The index of focused item in Tab header section
        /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
        public int FocusItemIndex
        {
            get
            {
                if (headerContentPlacement == Dock.Top || headerContentPlacement == Dock.Bottom)
                {
                    if (headerContentLinearView == null)
                    {
                        return -1;
                    }
                    else
                    {
                        int curGroupIDPos;
                        int curItemIDPos;
                        headerContentLinearView.GetFocusItemIndex(out curGroupIDPos, out curItemIDPos);
                        return curItemIDPos;
                    }
                }
                else
                {
                    if (headerContentListView == null)
                    {
                        return -1;
                    }
                    else
                        return headerContentListView.FocusItemIndex;
                }
            }
            set
            {
                focusItemIndex = value;
                if (headerContentPlacement == Dock.Top || headerContentPlacement == Dock.Bottom)
                {
                    if(headerContentLinearView == null)
                    {
                        return;
                    }
                    headerContentLinearView.SetCurFocusIndex(0, focusItemIndex);
                }
                else
                {
                    if (headerContentListView == null)
                    {
                        return;
                    }
                    headerContentListView.FocusItemIndex = focusItemIndex;
                }
            }
        }

        /// <summary>
        /// Get Tab Item Content Page at the index
        /// </summary>
        /// <param name="index">The index of tab item content page.</param>
        /// <since_tizen> 4 </since_tizen>
        public View GetTabItemContentPageAt(int index)
        {
            if (index < 0 || index >= contentPageList.Count)
            {
                return null;
            }
            return contentPageList[index];
        }

        /// <summary>
        /// Decide whether a item change its state to "StateSelected" when item is focus in.
        /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
        public bool AutoChangeFocusedStateToSelectedState
        {
            get => autoChangeFocusedStateToSelectedState;
            set => autoChangeFocusedStateToSelectedState = value;
        }

        /// <summary>
        /// Tab item data
        /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
        public class TabItemData
        {
            /// <summary>
            /// Constructor of Tab copy Item from parameter
            /// </summary>
            /// <param name="tabItem">Tab item</param>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public TabItemData(TabItemData tabItem)
            {
                Text = tabItem.Text;
                IconURL = tabItem.IconURL;
                Index = -1;
                VoiceText = tabItem.VoiceText;
            }

            /// <summary>
            /// Constructor of TabItemData
            /// </summary>
            /// <param name="text">Tab item data text.</param>
            /// <param name="iconURL">Tab item data icon url.</param>
            /// <param name="voiceText">Tab item data voice text.</param>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public TabItemData(string text = null, string iconURL = "", string voiceText = "")
            {
                Text = text;
                IconURL = iconURL;
                Index = -1;
                VoiceText = voiceText;
            }

            /// <summary>
            /// Text of Tab item data.
            /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public string Text { get; set; }

            /// <summary>
            /// VoiceText of Tab item data.
            /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public string VoiceText { get; set; }

            /// <summary>
            /// Icon of Tab item data.
            /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public string IconURL { get; set; }

            /// <summary>
            /// Tab item index
            /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public int Index { get; set; }
        }


        /// <summary>
        /// Header content data
        /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
        private class HeaderContentData : TabItemData
        {
            /// <summary>
            /// Constructor of HeaderContentData
            /// </summary>
            /// <param name="tabItemData">Tab item data</param>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public HeaderContentData(TabItemData tabItemData) : base (null, "", "")
            {
                Text = tabItemData.Text;
                IconURL = tabItemData.IconURL;
                Index = tabItemData.Index;
                Selected = false;
                TabItemAttrs = null;
                BackgroundColor = null;
            }

            /// <summary>
            /// Tab item attributes.
            /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public Attributes TabItemAttrs { get; set; }

            /// <summary>
            /// Background color of Tab item.
            /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public Tizen.NUI.Color BackgroundColor { get; set; }

            /// <summary>
            /// Select state of Tab item.
            /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public bool Selected { get; set; }

        }

        /// <summary>
        /// Tab item state
        /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
        public enum States
        {
            /// <summary>
            /// item's normal state.
            /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            Normal,

            /// <summary>
            /// item's focused state.
            /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            Focused,

            /// <summary>
            /// item's selected state.
            /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            Selected,

            /// <summary>
            /// all states of item.
            /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            StateAll,
        }

        /// <summary>
        /// Event arguments that passed via the StateChangedEvent.
        /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
        public class StateChangedEventArgs : EventArgs
        {
            private readonly States previousState;
            private readonly States currentState;
            /// <summary>
            /// Constructor of StateChangedEventArgs
            /// </summary>
            /// <param name="previousState">previous state</param>
            /// <param name="currentState">current state</param>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public StateChangedEventArgs(States previousState, States currentState)
            {
                this.previousState = previousState;
                this.currentState = currentState;
            }

            /// <summary>
            /// current state
            /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public States CurrentState => currentState;

            /// <summary>
            /// previous state
            /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public States PreviousState => previousState;
        }

        /// <summary>
        /// Event arguments that passed via the TabItemSelectionChangedEvent.
        /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
        public class TabItemSelectionChangeEventArgs : EventArgs
        {
            private readonly TabItemData selectedTabItem;
            private readonly TabItemData unselectedTabItem;
            /// <summary>
            /// Constructor of TabItemSelectionChangeEventArgs
            /// </summary>
            /// <param name="selectedTabItem">newly selected tab item</param>
            /// <param name="unselectedTabItem">unselected tab item</param>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public TabItemSelectionChangeEventArgs(TabItemData selectedTabItem, TabItemData unselectedTabItem)
            {
                this.selectedTabItem = selectedTabItem;
                this.unselectedTabItem = unselectedTabItem;
            }

            /// <summary>
            /// newly selected tab item
            /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public TabItemData SelectedTabItem => selectedTabItem;

            /// <summary>
            /// unselected tab item
            /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public TabItemData UnselectedTabItem => unselectedTabItem;
        }


        /// <summary>
        /// Attributes
        /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
        public class Attributes : Control.Attributes
        {
            /// <summary>
            /// Tab header placement.
            /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public Dock HeaderContentPlacement;

            /// <summary>
            /// Tab header Ratio size.
            /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public float HeaderContentRatioSize;

            /// <summary>
            /// Tab header background attribute.
            /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            internal ImageAttributes[] HeaderBackgroundAttrs = new ImageAttributes[(int)States.StateAll];

            /// <summary>
            /// Tab header text attribute.
            /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            internal TextAttributes[] HeaderTextAttrs = new TextAttributes[(int)States.StateAll];

            /// <summary>
            /// Tab header icon attribute.
            /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            internal ImageAttributes[] HeaderIconAttrs = new ImageAttributes[(int)States.StateAll];

            /// <summary>
            /// Tab header size.
            /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public Size2D HeaderSize = null;

            /// <summary>
            /// Background attributes of Tab header item.
            /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public Color HeaderColor = null;

            /// <summary>
            /// Background attributes of Tab header item that State equals StateSelected.
            /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public Color HeaderSelectedColor = null;

            /// <summary>
            /// Default constructor of Tab attributes.
            /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public Attributes() { }

            /// <summary>
            /// Copy constructor of Tab attributes.
            /// </summary>
            /// <param name="attrs">Tab attributes</param>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public Attributes(Attributes attrs) : base(attrs)
            {
                if (attrs == null)
                {
                    return;
                }

                if (attrs.HeaderBackgroundAttrs != null)
                {
                    HeaderBackgroundAttrs = attrs.HeaderBackgroundAttrs.Clone() as ImageAttributes[];
                    if (HeaderBackgroundAttrs != null)
                    {
                        for (int i = 0; i < (int)States.StateAll; i++)
                        {
                            HeaderBackgroundAttrs[i] = attrs.HeaderBackgroundAttrs[i]?.Clone() as ImageAttributes;
                        }
                    }
                }

                if (attrs.HeaderTextAttrs != null)
                {
                    HeaderTextAttrs = attrs.HeaderTextAttrs.Clone() as TextAttributes[];
                    if (HeaderTextAttrs != null)
                    {
                        for (int i = 0; i < (int)States.StateAll; i++)
                        {
                            HeaderTextAttrs[i] = attrs.HeaderTextAttrs[i]?.Clone() as TextAttributes;
                        }
                    }
                }

                if (attrs.HeaderIconAttrs != null)
                {
                    HeaderIconAttrs = attrs.HeaderIconAttrs.Clone() as ImageAttributes[];
                    if (HeaderIconAttrs != null)
                    {
                        for (int i = 0; i < (int)States.StateAll; i++)
                        {
                            HeaderIconAttrs[i] = attrs.HeaderIconAttrs[i]?.Clone() as ImageAttributes;
                        }
                    }
                }

                if (attrs.HeaderSize != null)
                {
                    HeaderSize = new Size2D(attrs.HeaderSize.Width, attrs.HeaderSize.Height);
                }

                if (attrs.HeaderColor != null)
                {
                    HeaderColor = new Color(attrs.HeaderColor.R, attrs.HeaderColor.G, attrs.HeaderColor.B, attrs.HeaderColor.A);
                }

                if (attrs.HeaderSelectedColor != null)
                {
                    HeaderSelectedColor = new Color(attrs.HeaderSelectedColor.R, attrs.HeaderSelectedColor.G, attrs.HeaderSelectedColor.B, attrs.HeaderSelectedColor.A);
                }

                HeaderContentPlacement = attrs.HeaderContentPlacement;
                HeaderContentRatioSize = attrs.HeaderContentRatioSize;
            }

            /// <summary>
            /// Clone function of Tab attributes.
            /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public override Control.Attributes Clone()
            {
                return new Attributes(this);
            }
        }

        /// <summary>
        /// Bridge to LinearView to represent the item as header content LinearView.
        /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
        private class HeaderContentLinearBridge : LinearBridge
        {
            /// <summary>
            /// Constructor of HeaderContentLinearBridge
            /// </summary>
            /// <param name="objects">list of list of object</param>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public HeaderContentLinearBridge(List<List<object>> objects) : base(objects) {}

            /// <summary>
            /// Constructor of HeaderContentLinearBridge
            /// </summary>
            /// <param name="objects">list of tab item data</param>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public HeaderContentLinearBridge(List<object> objects) : base(objects) {}

            /// <summary>
            /// GetItemView
            /// </summary>
            /// <param name="groupIndex">GroupIndex</param>
            /// <param name="itemIndex">ItemIndex</param>
            /// <returns>Item View</returns>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public override View GetItemView(int groupIndex, int itemIndex)
            {
                object data = GetData(itemIndex, groupIndex);
                Control view = null;

                view = new HeaderContentItemView(data);
  
                if (data is HeaderContentData headerContentData && view != null)
                {
                    view.VoiceTexts = new string[] { headerContentData.VoiceText == "" ? headerContentData.Text : headerContentData.VoiceText };
                    TNLog.I("GetItemView VoiceText = " + view.VoiceTexts?.ToString());
                }

                return view;
            }

            /// <summary>
            /// UpdateItem
            /// </summary>
            /// <param name="groupIndex">GroupIndex</param>
            /// <param name="itemIndex">ItemIndex</param>
            /// <param name="view">View</param>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public override void UpdateItem(int groupIndex, int itemIndex, View view)
            {
                int itemType = GetItemType(groupIndex, itemIndex);
                if ( itemType == 0)
                {
                    (view as HeaderContentItemView)?.UpdateItem(this, groupIndex, itemIndex);
                }

                if (GetData(itemIndex, groupIndex) is HeaderContentData headerContentData && view as Control != null)
                {
                    (view as Control).VoiceTexts = new string[] { headerContentData.VoiceText == "" ? headerContentData.Text : headerContentData.VoiceText };
                    TNLog.I("UpdateItem VoiceText = " + (view as Control).VoiceTexts?.ToString());
                }
            }

            /// <summary>
            /// FocusChange
            /// </summary>
            /// <param name="groupIndex">GroupIndex</param>
            /// <param name="itemIndex">ItemIndex</param>
            /// <param name="view">View</param>
            /// <param name="flagFocused">FlagFocused</param>
            /// <param name="bSelected">BSelected</param>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public override void FocusChange(int groupIndex, int itemIndex, View view, bool flagFocused, bool bSelected = false)
            {
                (view as HeaderContentItemView)?.FocusChange(this, groupIndex, itemIndex, flagFocused);
            }

            /// <summary>
            /// UnloadItem
            /// </summary>
            /// <param name="groupIndex">GroupIndex</param>
            /// <param name="itemIndex">ItemIndex</param>
            /// <param name="view">View</param>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public override void UnloadItem(int groupIndex, int itemIndex, View view)
            {
                int itemType = GetItemType(groupIndex, itemIndex);
                UnloadItemByViewType(itemType, view);
            }

            /// <summary>
            /// UnloadItemByType
            /// </summary>
            /// <param name="viewType">itemType</param>
            /// <param name="view">View</param>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public override void UnloadItemByViewType(int viewType, View view)
            {
                if (viewType == 0)
                {
                    (view as HeaderContentItemView)?.UnloadItem();
                }
            }

            /// <summary>
            /// GetNormalSize
            /// </summary>
            /// <param name="groupIndex">GroupIndex</param>
            /// <param name="itemIndex">ItemIndex</param>
            /// <returns>NormalSize</returns>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public override Size GetNormalSize(int groupIndex, int itemIndex)
            {
                if (GetData(itemIndex, groupIndex) is HeaderContentData headerContentData)
                {
                    return new Size(headerContentData.TabItemAttrs.HeaderSize.Width,
                        headerContentData.TabItemAttrs.HeaderSize.Height, 0f);
                }
                else
                    return new Size(0f, 0f, 0f);
            }

            /// <summary>
            /// GetFocusedSize
            /// </summary>
            /// <param name="groupIndex">GroupIndex</param>
            /// <param name="itemIndex">ItemIndex</param>
            /// <returns></returns>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public override Size GetFocusedSize(int groupIndex, int itemIndex)
            {
                if (GetData(itemIndex, groupIndex) is HeaderContentData headerContentData)
                {
                    return new Size(headerContentData.TabItemAttrs.HeaderSize.Width * acceleratorItemFocusRatio,
                        headerContentData.TabItemAttrs.HeaderSize.Height * acceleratorItemFocusRatio, 0f);
                }
                else
                    return new Size(0f, 0f, 0f);
            }

            /// <summary>
            /// GetSelectedSize
            /// </summary>
            /// <param name="groupIndex">GroupIndex</param>
            /// <param name="itemIndex">ItemIndex</param>
            /// <returns>SelecteSize</returns>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public override Size GetSelectedSize(int groupIndex, int itemIndex)
            {
                if (GetData(itemIndex, groupIndex) is HeaderContentData headerContentData)
                {
                    return new Size(headerContentData.TabItemAttrs.HeaderSize.Width * acceleratorItemSelectRatio,
                        headerContentData.TabItemAttrs.HeaderSize.Height * acceleratorItemSelectRatio, 0f);
                }
                else
                    return new Size(0f, 0f, 0f);
            }

            /// <summary>
            /// ItemTypeCount
            /// </summary>
            /// <returns>ItemTypeCount</returns>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public override int GetItemTypeCount()
            {
                return 2;
            }
        }

        /// <summary>
        /// Bridge to ListView to represent the item as header content ListView.
        /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
        private class HeaderContentListBridge : ListBridge
        {
            /// <summary>
            /// Constructor of HeaderContentListBridge
            /// </summary>
            /// <param name="objects">list of tab item data</param>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public HeaderContentListBridge(List<object> objects) : base(objects) { }

            /// <summary>
            /// GetItemView
            /// </summary>
            /// <param name="index">index</param>
            /// <returns>TabItemView</returns>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public override View GetItemView(int index)
            {
                object data = GetData(index);
                var view = new HeaderContentItemView(data);


                if (GetData(index) is HeaderContentData headerContentData && view as Control != null)
                {
                    view.VoiceTexts = new string[] { headerContentData.VoiceText == "" ? headerContentData.Text : headerContentData.VoiceText };
                    TNLog.I("GetItemView VoiceText = " + view.VoiceTexts?.ToString());
                }

                return view;
            }

            /// <summary>
            /// GetItemHeight
            /// </summary>
            /// <param name="index">Index</param>
            /// <returns>Item Height</returns>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public override int GetItemHeight(int index)
            {
                var itemHeight = 80;
                if (GetData(index) is HeaderContentData headerContentData)
                {
                    itemHeight = headerContentData.TabItemAttrs.HeaderSize.Height;
                }
                return itemHeight;
            }

            /// <summary>
            /// UpdateItem
            /// </summary>
            /// <param name="index">Index</param>
            /// <param name="view">View</param>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public override void UpdateItem(int index, View view)
            {
                (view as HeaderContentItemView)?.UpdateItem(this, 0, index);


                if (GetData(index) is HeaderContentData headerContentData && view as Control != null)
                {
                    (view as Control).VoiceTexts = new string[] { headerContentData.VoiceText == "" ? headerContentData.Text : headerContentData.VoiceText };
                    TNLog.I("UpdateItem VoiceText = " + (view as Control).VoiceTexts?.ToString());
                }
            }

            /// <summary>
            /// FocusChange
            /// </summary>
            /// <param name="index">Index</param>
            /// <param name="view">View</param>
            /// <param name="flagFocused">FlagFocused</param>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public override void FocusChange(int index, View view, bool flagFocused)
            {
                (view as HeaderContentItemView)?.FocusChange(this, 0, index, flagFocused);
            }

            /// <summary>
            /// UnloadItem
            /// </summary>
            /// <param name="index">Index</param>
            /// <param name="view">View</param>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public override void UnloadItem(int index, View view)
            {
                if (view != null)
                {
                    view.Dispose();
                }
            }

            /// <summary>
            /// UnloadItemByType
            /// </summary>
            /// <param name="viewType">itemType</param>
            /// <param name="view">View</param>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public override void UnloadItemByViewType(int viewType, View view)
            {
                if (view != null)
                {
                    view.Dispose();
                }
            }
        }

        /// <summary>
        /// HeaderContentView class
        /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
        private class HeaderContentItemView : Control
        {
            private ImageView imageView;
            private TextLabel textView;
            private ImageView headerIconImage;
            private States currentState = States.Normal;

            /// <summary>
            /// Constructor of HeaderContentItemView
            /// </summary>
            /// <param name="data">HeaderContentData</param>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public HeaderContentItemView(object data)
            {
                if(data is HeaderContentData)
                {
                    LoadItem(data);
                }
            }
            private void LoadItem(object data)
            {
                imageView = new ImageView();
                imageView?.Hide();
                this.Add(imageView);

                textView = new TextLabel()
                {
                    MatchSystemLanguageDirection = true
                };
                this.Add(textView);

                headerIconImage = new ImageView();
                this.Add(headerIconImage);

                Update(data as HeaderContentData);
            }

            /// <summary>
            /// UnloadItem 
            /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public void UnloadItem()
            {
                if(imageView!= null)
                {
                    this.Remove(imageView);
                    imageView.Dispose();
                    imageView = null;
                }

                if (textView != null)
                {
                    this.Remove(textView);
                    textView.Dispose();
                    textView = null;
                }

                if (headerIconImage != null)
                {
                    this.Remove(headerIconImage);
                    headerIconImage.Dispose();
                    headerIconImage = null;
                }
                base.Dispose();
            }

            /// <summary>
            /// Update Item
            /// </summary>
            /// <param name="bridge">LinearView Data Bridge</param>
            /// <param name="groupIndex">Group Index</param>
            /// <param name="itemIndex">Item Index</param>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public void UpdateItem(LinearBridge bridge, int groupIndex, int itemIndex)
            {
                HeaderContentData data = bridge.GetData(itemIndex, groupIndex) as HeaderContentData;
                Update(data);
            }

            /// <summary>
            /// Update Item
            /// </summary>
            /// <param name="bridge">ListView Data Bridge</param>
            /// <param name="groupIndex">Group Index</param>
            /// <param name="itemIndex">Item Index</param>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public void UpdateItem(ListBridge bridge, int groupIndex, int itemIndex)
            {
                HeaderContentData data = bridge.GetData(itemIndex) as HeaderContentData;
                Update(data);
            }

            private void Update(HeaderContentData itemData)
            {
                if (itemData == null)
                {
                    return;
                }

                textView.Text = itemData.Text;
                headerIconImage.ResourceUrl = itemData.IconURL;
                if (currentState == States.Focused)
                {
                    this.BackgroundColor = new Color(0.0f, 0.0f, 0.0f, 0.0f);
                }
                else
                {
                    currentState = itemData.Selected ? States.Selected : States.Normal;
                    this.BackgroundColor = itemData.BackgroundColor;
                }

                var attrs = itemData.TabItemAttrs;
                if (attrs == null)
                {
                    return;
                }
                if (attrs.HeaderBackgroundAttrs[(int)currentState] != null)
                {
                    ApplyAttributes(imageView, attrs.HeaderBackgroundAttrs[(int)currentState]);
                }

                if (attrs.HeaderTextAttrs[(int)currentState] != null)
                {
                    ApplyAttributes(textView, attrs.HeaderTextAttrs[(int)currentState]);
                }

                if (attrs.HeaderIconAttrs[(int)currentState] != null)
                {
                    ApplyAttributes(headerIconImage, attrs.HeaderIconAttrs[(int)currentState]);
                }
            }

            /// <summary>
            /// FocusChange
            /// </summary>
            /// <param name="bridge">LinearView Data Bridge</param>
            /// <param name="groupIndex">Group Index</param>
            /// <param name="itemIndex">Item Index</param>
            /// <param name="flagFocused">Focus BackgroundColor</param>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public void FocusChange(LinearBridge bridge, int groupIndex, int itemIndex, bool flagFocused)
            {
                if (bridge == null)
                {
                    return;
                }
                HeaderContentData data = bridge.GetData(itemIndex, groupIndex) as HeaderContentData;
                FocusChange(data, flagFocused);
            }

            /// <summary>
            /// FocusChange
            /// </summary>
            /// <param name="bridge">ListView Data Bridge</param>
            /// <param name="groupIndex">Group Index</param>
            /// <param name="itemIndex">Item Index</param>
            /// <param name="flagFocused">Focus BackgroundColor</param>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public void FocusChange(ListBridge bridge, int groupIndex, int itemIndex, bool flagFocused)
            {
                if (bridge == null)
                {
                    return;
                }
                HeaderContentData data = bridge.GetData(itemIndex) as HeaderContentData;
                FocusChange(data, flagFocused);
            }

            private void FocusChange(HeaderContentData itemData, bool flagFocused)
            {
                if (itemData == null)
                {
                    return;
                }

                if (flagFocused)
                {
                    currentState = States.Focused;
                    imageView.Show();
                }
                else
                {
                    currentState = itemData.Selected ? States.Selected : States.Normal;
                    imageView.Hide();
                }
                Update(itemData);
            }

            /// <summary>
            /// Image View
            /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public ImageView ImageView { set => imageView = value; get => imageView;}

            /// <summary>
            /// HeaderItemIconImage View
            /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
            public ImageView HeaderIconImage { set => headerIconImage = value; get => headerIconImage; }
        }
    }
}
