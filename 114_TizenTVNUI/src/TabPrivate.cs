using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.NUI {
    /// @addtogroup TizenTVNUIComponent
    /// @{

    /// <summary>
    /// Tab is a UI component which forms a navigation tree composed of header section and content section.
    /// </summary>
#if TV_NUI_INFO
    /// <since_tizen> 4 </since_tizen>
#endif
    public partial class Tab : Control {
        private void Initialize() {
            headerContentDataList = new List<object>();
            if (headerContentPlacement == Dock.Top || headerContentPlacement == Dock.Bottom) {
                headerContentLinearBridge = new HeaderContentLinearBridge(headerContentDataList);
            }
            else {
                headerContentListBridge = new HeaderContentListBridge(headerContentDataList);
            }

            contentPageSize = new Size2D();
            contentPagePos = new Position2D();
            contentPageList = new List<View>();

            this.ParentOrigin = ParentOrigin.TopLeft;
            this.PivotPoint = PivotPoint.TopLeft;
            this.Focusable = true;
            selectedTabItemIndex = -1;
            selectedTabItemPreviousIndex = -1;
            ClippingMode = ClippingModeType.ClipToBoundingBox;
            UIDirectionChangedEvent += OnUIDirectionChangedEvent;
            uiDirection = SystemProperty.Instance.UIDirection;
        }

        private UIDirection uiDirection = UIDirection.Lrtd;
        private void OnUIDirectionChangedEvent(object sender, DirectionChangedEventArgs e)
        {
            if (uiDirection == e.ParentUIDirection)
            {
                return;
            }
            uiDirection = e.ParentUIDirection;
            TNLog.I("UIDirection callback, uiDirection = " + uiDirection.ToString());

            if ((headerContentPlacement == Dock.Left) && headerContentListView != null)
            {
                var x = uiDirection == UIDirection.Lrtd ? 0 : SizeWidth - headerContentListView.SizeWidth;
                headerContentListView.Position = new Position(x, 0, 0);
                UpdateTapPage();
            }
            else if ((headerContentPlacement == Dock.Top) && headerContentLinearView != null)
            {
                CenterAlign();
            }
        }

        private void OnTabItemSelectionChange(object sender, TabItemSelectionChangeEventArgs e)
        {
            tabItemSelectionChangeHandler?.Invoke(sender, e);
        }

        private void SelectTabItem()
        {
            int curItemIndex;
            int curGroupIndex;
            if (headerContentPlacement == Dock.Top || headerContentPlacement == Dock.Bottom)
            {
                headerContentLinearView.GetFocusItemIndex(out curGroupIndex, out curItemIndex);
            }
            else
            {
                curGroupIndex = 0;
                curItemIndex = headerContentListView.FocusItemIndex;
            }

            if (curGroupIndex < 0 || curItemIndex < 0)
            {
                return;
            }

            SelectTabItem(selectedTabItemIndex, curItemIndex);
        }

        private void UpdateTapPage()
        {
            switch (headerContentPlacement)
            {
                case Dock.Top:
                case Dock.Bottom:
                    contentPageSize.Height = (int)(SizeHeight * (1 - headerContentRatioSize));
                    contentPageSize.Width = (int)SizeWidth;
                    contentPagePos.Y = (int)(SizeHeight * headerContentRatioSize);
                    break;

                case Dock.Left:
                    contentPageSize.Width = (int)(SizeWidth * (1 - headerContentRatioSize));
                    contentPageSize.Height = (int)SizeHeight;
                    contentPagePos.X = uiDirection == UIDirection.Lrtd ? (int)(SizeWidth * headerContentRatioSize) : 0;
                    break;
            }

            for (int i = 0; i < contentPageList.Count; i++)
            {
                contentPageList[i].Size2D = contentPageSize;
                contentPageList[i].Position2D = contentPagePos;
            }
        }
        
        private void CenterAlign()
        {
            if (headerContentPlacement == Dock.Top || headerContentPlacement == Dock.Bottom)
            {
                if (headerContentLinearView != null)
                {
                    int contentWidth = (headerContentLinearView.GetItemCount(0) * headerSize.Width) + (int)(HeaderSize.Width * (acceleratorItemFocusRatio - 1) * 2);
                    int deltaX = Size2D.Width > contentWidth ? (Size2D.Width - contentWidth) / 2 : 0;

                    int positionX = (uiDirection == UIDirection.Lrtd) ? deltaX : -(headerContentLinearView.Size2D.Width - Size2D.Width + deltaX);
                    headerContentLinearView.Position2D = new Position2D(positionX, 0);
                }
            }
        }

        private bool ProcessKeys(Key key)
        {
            string keyPressedName = key.KeyPressedName;
            if (!IsFocused)
            {
                return false;
            }
            if (headerContentPlacement == Dock.Top || headerContentPlacement == Dock.Bottom)
            {
                switch (keyPressedName)
                {
                    case "Return":
                        SelectTabItem();
                        return true;
                    case "Left":
                        headerContentLinearView.GetFocusItemIndex(out int curGroupID, out int curItemID);
                        if ((SystemProperty.Instance.UIDirection == UIDirection.Rtld && curItemID == TabItemCount - 1) || (SystemProperty.Instance.UIDirection != UIDirection.Rtld && curItemID == 0))
                        {
                            return false;
                        }
                        headerContentLinearView.MoveFocus(keyPressedName);
                        return true;
                    case "Right":
                        headerContentLinearView.GetFocusItemIndex(out curGroupID, out curItemID);
                        if ((SystemProperty.Instance.UIDirection == UIDirection.Rtld && curItemID == 0) || (SystemProperty.Instance.UIDirection != UIDirection.Rtld && curItemID == TabItemCount - 1))
                        {
                            return false;
                        }
                        headerContentLinearView.MoveFocus(keyPressedName);
                        return true;
                }
            }
            else
            {
                keyPressedName = TVKeyExtension.KeyPressedNameInVerticalDirection(key);

                switch (keyPressedName)
                {
                    case "Return":
                        SelectTabItem();
                        return true;
                    case "Up":
                        if (headerContentListView.FocusItemIndex == 0)
                        {
                            return false;
                        }
                        headerContentListView.MoveFocus(Direction.Up);
                        return true;
                    case "Down":
                        if (headerContentListView.FocusItemIndex == TabItemCount - 1)
                        {
                            return false;
                        }
                        headerContentListView.MoveFocus(Direction.Down);
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// On Focus Gained
        /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
        public override void OnFocusGained()
        {
            if (headerContentPlacement == Dock.Top || headerContentPlacement == Dock.Bottom)
            {
                if (headerContentLinearView == null)
                {
                    return;
                }
                headerContentLinearView.StateFakeFocusEnable = true;
            }
            else
            {
                if (headerContentListView == null)
                {
                    return;
                }
                FocusedControl = headerContentListView;
                headerContentListView.FocusItemIndex = 0;
            }
        }

        /// <summary>
        /// On Focus Lost
        /// </summary>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
        public override void OnFocusLost()
        {
            selectedTabItemPreviousIndex = selectedTabItemIndex;
            if (headerContentPlacement == Dock.Top || headerContentPlacement == Dock.Bottom)
            {
                if (headerContentLinearView != null)
                {
                    headerContentLinearView.StateFakeFocusEnable = false;
                }
            }
            else
            {
                FocusedControl = null;
            }
        }

#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif

        /// <summary>
        /// OnkeyDown event, here define what you need to do when this key event occurs.
        /// </summary>
        /// <param name="key">Key event</param>
        /// <since_tizen> 4 </since_tizen>
        public override bool OnKey(Key key)
        {
            if (key.State != Key.StateType.Down)
            {
                return false;
            }

            if (headerContentPlacement == Dock.Top || headerContentPlacement == Dock.Bottom)
            {
                if (headerContentLinearView == null)
                {
                    return false;
                }
                headerContentLinearView.OnKey(key);
            }
            return ProcessKeys(key);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="type">Dispose types</param>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
        protected override void Dispose(DisposeTypes type)
        {
            if (disposed)
            {
                return;
            }

            if (type == DisposeTypes.Explicit)
            {
                UIDirectionChangedEvent -= OnUIDirectionChangedEvent;

                for (int i = 0; i < contentPageList.Count; i++)
                {
                    this.Remove(contentPageList[i]);
                    if (contentPageList[i] != null)
                    {
                        contentPageList[i].Dispose();
                        contentPageList[i] = null;
                    }
                }
                contentPageList.Clear();

                if (headerContentPlacement == Dock.Top || headerContentPlacement == Dock.Bottom)
                {
                    if (headerContentLinearView != null)
                    {
                        headerContentLinearView.LinearViewEvent -= OnLinearViewEvent;
                        this.Remove(headerContentLinearView);
                        headerContentLinearView.Dispose();
                        headerContentLinearView = null;
                    }
                }
                else
                {
                    if (headerContentListView != null)
                    {
                        headerContentListView.ListEvent -= OnListEvent;
                        this.Remove(headerContentListView);
                        headerContentListView.Dispose();
                        headerContentListView = null;
                    }
                }
            }
            base.Dispose(type);
        }

        /// <summary>
        /// Insert a item at index
        /// </summary>
        /// <param name="index">The index to be inserted.</param>
        /// <param name="tabItem">The item to be inserted.</param>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
        public void AddTabItem(int index, TabItemData tabItem)
        {
            if (index < 0 || index > TabItemCount)
            {
                return;
            }

            HeaderContentData headerContentData = new HeaderContentData(tabItem)
            {
                BackgroundColor = headerColor,
            };

            // Temporary, all item size need to be set equal to a TabItem size of Tab
            if (attrs is Attributes Attrs)
            {
                headerContentData.TabItemAttrs = Attrs.Clone() as Attributes;
                headerContentData.TabItemAttrs.HeaderSize = new Size2D(headerSize.Width, headerSize.Height);
            }


            // Insert a item
            if (headerContentPlacement == Dock.Top || headerContentPlacement == Dock.Bottom)
            {
                if (headerContentLinearBridge.GetItemCount(0) == index)
                {
                    headerContentLinearBridge.Add(headerContentData, 0, true);
                }
                else
                {
                    headerContentLinearBridge.Insert(index, headerContentData, 0, true);
                }

                headerContentLinearBridge.Update(0, index, headerContentData, true);
                CenterAlign();
            }
            else
            {
                if (headerContentListBridge.GetCount() == index)
                {
                    headerContentListBridge.Add(headerContentData);
                }
                else
                {
                    headerContentListBridge.Insert(index, headerContentData);
                }

                if (headerContentListView != null)
                {
                    headerContentListView.UpdateItem(index);
                }
            }

            // Add content page
            View page = new View
            {
                Size2D = contentPageSize,
                Position2D = contentPagePos
            };
            page.Hide();
            this.Add(page);
            contentPageList.Insert(index, page);
        }

        /// <summary>
        /// Remove Tab Item at index
        /// </summary>
        /// <param name="index">Index to remove content page</param>
        /// <since_tizen> 4 </since_tizen>
        public void RemoveTabItemAt(int index)
        {
            // index check
            if (index < 0 || index >= TabItemCount)
            {
                return;
            }

            // Remove header content
            if (headerContentPlacement == Dock.Top || headerContentPlacement == Dock.Bottom)
            {
                headerContentLinearBridge.Remove(index, 0, false, true);
                CenterAlign();
            }
            else
            {
                headerContentListBridge.Remove(index, 1);
            }

            // Remove content page
            this.Remove(contentPageList[index]);
            contentPageList[index].Dispose();
            contentPageList[index] = null;
            contentPageList.RemoveAt(index);

            selectedTabItemIndex = ShiftIndexAfterRemoval(selectedTabItemIndex, index);
            selectedTabItemPreviousIndex = ShiftIndexAfterRemoval(selectedTabItemPreviousIndex, index);
        }

        private static int ShiftIndexAfterRemoval(int storedIndex, int removedIndex)
        {
            if (storedIndex == removedIndex)
            {
                return -1;
            }
            return storedIndex > removedIndex ? storedIndex - 1 : storedIndex;
        }

        /// <summary>
        /// Update Attributes of Tab
        /// </summary>
        /// <param name="attrs">Attributes to be updated.</param>
#if TV_NUI_INFO
        /// <since_tizen> 4 </since_tizen>
#endif
        protected override void OnUpdate(Control.Attributes attrs)
        {
            if (!(attrs is Attributes tabAttrs))
            {
                return;
            }

            if (tabAttrs.HeaderSize != null)
            {
                HeaderSize = tabAttrs.HeaderSize;
            }

            if (tabAttrs.HeaderColor != null)
            {
                headerColor = tabAttrs.HeaderColor;
            }

            if (tabAttrs.HeaderSelectedColor != null)
            {
                headerSelectedColor = tabAttrs.HeaderSelectedColor;
            }

            for (int idx = 0; idx < TabItemCount; idx++)
            {
                HeaderContentData data = headerContentDataList[idx] as HeaderContentData;
                if (data != null)
                {
                    data.BackgroundColor = headerColor;
                    data.Index = idx;
                    if (data.Selected)
                    {
                        data.BackgroundColor = headerSelectedColor;
                    }
                    data.TabItemAttrs = tabAttrs;
                    data.TabItemAttrs.HeaderSize = headerSize;
                }
            }

            if (this.attrs == null)
            {
                if (headerContentPlacement == Dock.Top || headerContentPlacement == Dock.Bottom)
                {
                    LinearView.Attributes headerContentViewAttributes = new LinearView.Attributes()
                    {
                        ListLeftPadding = (int)(HeaderSize.Width * (acceleratorItemFocusRatio - 1)),
                        ListRightPadding = (int)(HeaderSize.Width * (acceleratorItemFocusRatio - 1)),
                        PreloadFrontItemSize = 3,
                        PreloadBackItemSize = 3,
                        ClipOffset = 100,
                        ItemTopPad = 0,
                        ItemSpacing = 2,
                        BreathAniEnable = false,
                        FlagShoveItemEnable = false,
                        FakeFocusEnable = true
                    };

                    headerContentLinearView = new LinearView(headerContentViewAttributes)
                    {
                        Focusable = false
                    };

                    this.Add(headerContentLinearView);
                    headerContentLinearView.LinearViewEvent += OnLinearViewEvent;

                    (headerContentLinearView as View).Position = new Position(0, 0, 0);
                    (headerContentLinearView as View).Size2D = new Size2D((int)SizeWidth, (int)(SizeHeight * HeaderContentRatioSize));

                    for (var i = 0; i < headerContentLinearBridge.GetItemCount(0); i++)
                    {
                        HeaderContentData headerContentData = headerContentLinearBridge.GetData(i, 0) as HeaderContentData;
                        if (headerContentData != null && headerContentData.TabItemAttrs != null)
                        {
                            // Temporary, all item size need to be set equal to a TabIItem size of Tab
                            headerContentData.TabItemAttrs.HeaderSize = headerSize;
                        }
                    }
                    headerContentLinearView.SetBridge(headerContentLinearBridge);

                    CenterAlign();

                    if (focusItemIndex != -1)
                    {
                        headerContentLinearView.SetCurFocusIndex(0, focusItemIndex);
                    }

                    if (IsFocused)
                    {
                        headerContentLinearView.StateFakeFocusEnable = true;
                    }
                }
                else
                {
                    ListView.Attributes headerContentViewAttributes = new ListView.Attributes()
                    {
                        ScrollAnimationAttrs = new AnimationAttributes
                        {
                            CurveType = AnimationCurve.Basic,
                            Duration = 100,
                        },
                        FocusInScaleFactor = acceleratorItemFocusRatio,
                        PreloadFrontItemSize = 3,
                        PreloadBackItemSize = 3,
                        FocusInScaleAnimationAttrs = new AnimationAttributes
                        {
                            CurveType = AnimationCurve.Elastic,
                            Duration = Constants.DURATION_FOCUS_IN,
                        },
                        FocusOutScaleAnimationAttrs = new AnimationAttributes
                        {
                            CurveType = AnimationCurve.Out,
                            Duration = Constants.DURATION_FOCUS_OUT,
                        },
                    };
                    headerContentListView = new ListView(headerContentViewAttributes) { Focusable = false, FakeFocusEnable = false };
                    this.Add(headerContentListView);
                    (headerContentListView as View).Size2D = new Size2D((int)(SizeWidth * HeaderContentRatioSize), (int)SizeHeight);

                    var x = (uiDirection == UIDirection.Lrtd) ? 0.0f : SizeWidth - (headerContentListView as View).SizeWidth;
                    (headerContentListView as View).Position = new Position(x, 0, 0);
                    headerContentListView.SetBridge(headerContentListBridge);
                    headerContentListView.ListEvent += OnListEvent;

                    if (IsFocused)
                    {
                        FocusedControl = headerContentListView;
                        headerContentListView.FocusItemIndex = 0;
                    }

                    if (focusItemIndex != -1)
                    {
                        headerContentListView.FocusItemIndex = focusItemIndex;
                    }
                }

                UpdateTapPage();
                SelectTabItem();
            }
            else
            {
                if (headerContentPlacement == Dock.Top || headerContentPlacement == Dock.Bottom)
                {
                    headerContentLinearView.UpdateAllItems();
                }
                else
                {
                    for (int i = 0; i < headerContentListView.NumOfItem; i++)
                    {
                        headerContentListView.UpdateItem(i);
                    }
                }

                UpdateTapPage();
            }

            this.attrs = attrs;
        }

        private void OnListEvent(object sender, ListView.ListEventArgs e)
        {
            switch (e.EventType)
            {
                case ListView.ListEventType.ItemFocusChanged:
                    if (AutoChangeFocusedStateToSelectedState)
                    {
                        SelectTabItem(e.param[0], e.param[1]);
                    }
                    break;
            }
        }

        private void OnLinearViewEvent(object sender, LinearView.ListEventArgs e)
        {
            switch (e.EventType)
            {
                case ListEventType.ItemFocusOutStart:
                    if (AutoChangeFocusedStateToSelectedState)
                    {
                        SelectTabItem(e.param[1], -1);
                    }
                    break;

                case ListEventType.ItemFocusInStart:
                    if (AutoChangeFocusedStateToSelectedState)
                    {
                        SelectTabItem(-1, e.param[1]);
                    }
                    break;
            }
        }

        private static readonly float acceleratorItemFocusRatio = 1.08f;
        private static readonly float acceleratorItemSelectRatio = 1f;

        /// <summary>
        /// Select tab item
        /// </summary>
        /// <param name="previousSelectedIndex">previou selected item index</param>
        /// <param name="selectedIndex">selected item index</param>
        private void SelectTabItem(int previousSelectedIndex, int selectedIndex)
        {
            if (selectedIndex == previousSelectedIndex && previousSelectedIndex != -1 && AutoChangeFocusedStateToSelectedState)
            {
                return;
            }

            if (previousSelectedIndex != -1)
            {
                selectedTabItemPreviousIndex = previousSelectedIndex;
            }

            if (selectedIndex != -1)
            {
                selectedTabItemIndex = selectedIndex;
            }

            HeaderContentData headerContentData = null;
            HeaderContentData headerContentDataPrevious = null;
            if (headerContentPlacement == Dock.Top || headerContentPlacement == Dock.Bottom)
            {
                if (selectedTabItemIndex >= 0 && selectedTabItemIndex < TabItemCount)
                {
                    contentPageList[selectedTabItemIndex].Show();
                    headerContentData = headerContentLinearBridge.GetData(selectedTabItemIndex, 0) as HeaderContentData;
                    if (headerContentData != null)
                    {
                        headerContentData.Selected = true;
                        headerContentData.BackgroundColor = headerSelectedColor;
                        headerContentData.Index = selectedTabItemIndex;
                        headerContentLinearView.RaiseToTop();
                        headerContentLinearView.GetBridge()?.Update(0, selectedTabItemIndex, headerContentData, true);
                    }
                }

                if (selectedTabItemPreviousIndex >= 0 && selectedTabItemPreviousIndex < TabItemCount && selectedTabItemPreviousIndex != selectedTabItemIndex)
                {
                    contentPageList[selectedTabItemPreviousIndex].Hide();
                    headerContentDataPrevious = headerContentLinearView.GetBridge()?.GetData(selectedTabItemPreviousIndex, 0) as HeaderContentData;
                    if (headerContentDataPrevious != null)
                    {
                        headerContentDataPrevious.Selected = false;
                        headerContentDataPrevious.BackgroundColor = headerColor;
                        headerContentDataPrevious.Index = selectedTabItemPreviousIndex;
                        headerContentLinearView.GetBridge()?.Update(0, selectedTabItemPreviousIndex, headerContentDataPrevious, true);
                    }
                }
            }
            else
            {
                if (selectedTabItemIndex >= 0 && selectedTabItemIndex < TabItemCount)
                {
                    contentPageList[selectedTabItemIndex].Show();
                    headerContentData = headerContentListView.GetBridge().GetData(selectedTabItemIndex) as HeaderContentData;
                    if (headerContentData != null)
                    {
                        headerContentData.Selected = true;
                        headerContentData.BackgroundColor = headerSelectedColor;
                        headerContentData.Index = selectedTabItemIndex;
                    }
                    headerContentListView.RaiseToTop();
                    headerContentListView.UpdateItem(selectedTabItemIndex);
                }

                if (selectedTabItemPreviousIndex >= 0 && selectedTabItemPreviousIndex < TabItemCount && selectedTabItemPreviousIndex != selectedTabItemIndex)
                {
                    contentPageList[selectedTabItemPreviousIndex].Hide();
                    headerContentDataPrevious = headerContentListView.GetBridge().GetData(selectedTabItemPreviousIndex) as HeaderContentData;
                    if (headerContentDataPrevious != null)
                    {
                        headerContentDataPrevious.Selected = false;
                        headerContentDataPrevious.BackgroundColor = headerColor;
                        headerContentDataPrevious.Index = selectedTabItemPreviousIndex;
                    }
                    headerContentListView.UpdateItem(selectedTabItemPreviousIndex);
                }
            }

            if (selectedTabItemPreviousIndex != selectedTabItemIndex)
            {
                TabItemSelectionChangeEventArgs tabEventArgs = new TabItemSelectionChangeEventArgs(headerContentData, headerContentDataPrevious);
                OnTabItemSelectionChange(this, tabEventArgs);
                selectedTabItemPreviousIndex = selectedTabItemIndex;
            }
        }
        /// <summary>
        /// @}
        /// </summary>
    }
}
