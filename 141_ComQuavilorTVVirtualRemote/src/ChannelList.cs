/*
 * Builds a horizontal channel row inside a parent layout, backs it with a one-group
 * ChannelListBridge, and connects it to the app-wide EventMgr. Events from EventMgr move focus
 * into the row or remove an entry. The row's own key and click events tune channels or send focus
 * and view changes back out through EventMgr. The constructor subscribes to three EventMgr events,
 * so OnDestory must be called to drop them and dispose the view. After that the data methods do
 * nothing, because the bridge is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX.Component;
using Tizen.TV.NUI.Component;

namespace Com.Quavilor.TV.VirtualRemote
{
    internal class ChannelList
    {
        /// <summary>
        /// Supplies items to channelList. It is set in OnCreate and nulled by OnDestory, and the
        /// data methods check it before acting.
        /// </summary>
        private ChannelListBridge bridgeGroup = null;
        private ListH channelList = null;

        /// <summary>
        /// Holds the name passed by the last channel focus-in event and is null until one arrives.
        /// It is handed back in the focus-lost event when Down moves focus out of the row.
        /// </summary>
        private string focusedNumKey = null;

        private Layout parents = null;
        /// <summary>
        /// Builds the view before subscribing, so the handlers, which all use channelList, never
        /// see it null.
        /// </summary>
        public ChannelList(Layout parent, List<ChannelData> list)
        {
            parents = parent;
            OnCreate(parent, list);
            EventMgr.Instance.ChFocusInEvent += OnChFocusInEvent;
            EventMgr.Instance.FocusMenuEvent += OnFocusMenuEvent;
            EventMgr.Instance.RemoveMostChannelEvent += OnRemoveMostChannelEvent;
        }
        private void OnRemoveMostChannelEvent(int itemIndex)
        {
            CommLogger.Error(string.Format("Receive OnRemoveMostChannelEvent {0}!!", itemIndex));
            // The bridge holds only group 0, so the index is taken within that group.
            RemoveData(0, itemIndex);
        }
        private void OnFocusMenuEvent(EventMgr.FocusState state, int itemIndex)
        {
            CommLogger.Error(string.Format("Receive Focus Event from Menu {0}, {1}!!", state, itemIndex));
            if (state == EventMgr.FocusState.On)
            {
                CommLogger.Error(string.Format("Focus On Menu!!"));
            }
            else
            {
                CommLogger.Error(string.Format("Focus Leave Menu!!"));
                // When focus leaves the menu, it returns to the same item index in group 0.
                channelList.SetFocusTo(0, itemIndex);
                channelList.UpdateLayout();
            }
        }
        private void OnChFocusInEvent(string name)
        {
            CommLogger.Error("Channel List Focus In...." + name + "........");
            focusedNumKey = name;
            // Every focus-in lands on the first item, whichever item was focused before.
            channelList.SetFocusTo(0, 0);
            channelList.UpdateLayout();
        }
        public void OnCreate(Layout parent, List<ChannelData> list)
        {
            CommLogger.Error("");
            channelList = new ListH("P_ListH_01")
            {
                Name = "ListH[SingleGroup]",
                UnitSizeHeight = XmlParse.Instance.SetLayout.ItemHeight,
                UnitSizeWidth = XmlParse.Instance.SetLayout.ItemWidth,
                Padding = new Tizen.NUI.Extents(6, 0, 0, 0),
                BounceBackEnabled = false,
                PushedBackEnabled = false,
                ScrollBarEnable = false,
                RemindEnabled = true,
                AutoEditModeEnabled = false,
                ColumnGap = 14,
                GroupGap = 1
            };

            // TVPlus mode lets items push back and packs them closer, with a column gap of 2
            // instead of 14.
            if (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.TVPlus)
            {
                channelList.PushedBackEnabled = true;
                channelList.ColumnGap = 2;
            }
            channelList.ExpandingClippingArea =
            new ListBase.ClippingArea()
            {
                ExpandingType = ListBase.ClippingArea.ExpandingTypes.Fixed,
                ClippingUnitArea = new Extents(0, 0, 5, 0)
            };
            channelList.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            channelList.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParent;
            parent.Add(channelList);
            CommLogger.Error(string.Format("Add Bridge List Count: {0}", list.Count));
            bridgeGroup = new ChannelListBridge(list);
            channelList.SetBridge(bridgeGroup);

            Dictionary<string, object> map = new Dictionary<string, object>();
            // Asking for group 0's title properties runs the bridge's title logic once at
            // creation. Outside TVPlus mode this can clear the bridge's title-display flag.
            bridgeGroup.GetTitleTextProperty(0, map);
            parent.UpdateLayout();

            // These handlers are attached last and detached in OnDestory before the view is
            // destroyed.
            channelList.KeyEvent += OnListHKeyEvent;
            channelList.ItemClickEvent += ChannelList_ItemClickEvent;
        }

        /// <summary>
        /// Detaches every handler the constructor and OnCreate attached before destroying the view,
        /// so no event reaches a disposed list. Clearing the bridge also drops the bridge's own
        /// EventMgr subscription.
        /// </summary>
        public void OnDestory()
        {
            EventMgr.Instance.FocusMenuEvent -= OnFocusMenuEvent;
            EventMgr.Instance.RemoveMostChannelEvent -= OnRemoveMostChannelEvent;
            EventMgr.Instance.ChFocusInEvent -= OnChFocusInEvent;
            channelList.KeyEvent -= OnListHKeyEvent;
            channelList.ItemClickEvent -= ChannelList_ItemClickEvent;
            DestroyUtility.DestroyView<ListH>(ref channelList);
            if (bridgeGroup != null)
            {
                bridgeGroup.Clear();
                bridgeGroup = null;
            }
        }
        /// <summary>
        /// Tile buttons tune only outside Others mode: STB mode tunes by major and minor number,
        /// and any other mode tunes by source and service ID. A recommended button tunes by source
        /// and service ID whatever the mode. Each tune is followed by the play-exit event.
        /// </summary>
        private void ChannelList_ItemClickEvent(object sender, ListBase.ItemClickEventArgs e)
        {
            CommLogger.Error(string.Format("ChannelList_ItemClickEvent: {0}", TvSourceMgr.CurrentTVMode));
            var listItem = e.ItemView as ChTileButton;
            if (listItem != null)
            {
                CommLogger.Error(string.Format("ChannelList_ItemClickEvent: {0}", TvSourceMgr.CurrentTVMode));
                if (TvSourceMgr.CurrentTVMode != TvSourceMgr.TvMode.Others)
                {
                    if (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.STB)
                    {
                        TurnChannelMgr.TurnSTBTV(listItem.ItemData.ChMajor, listItem.ItemData.ChMinor);
                    }
                    else
                    {
                        TurnChannelMgr.TuneLiveTV(listItem.ItemData.Source, listItem.ItemData.ServiceID);
                    }
                    EventMgr.Instance.OnPlayExitEvent();
                }
            }

            var mostItem = e.ItemView as RecommendChButton;
            if (mostItem != null)
            {
                CommLogger.Error(string.Format("ChannelList_ItemClickEvent: {0}", TvSourceMgr.CurrentTVMode));
                TurnChannelMgr.TuneLiveTV(mostItem.ItemData.Source, mostItem.ItemData.ServiceID);
                EventMgr.Instance.OnPlayExitEvent();
            }
        }
        public void ResetData(List<ChannelData> datas)
        {
            if (bridgeGroup == null)
                return;
            bridgeGroup.ResetData(datas);
            channelList.UpdateLayout();
        }
        /// <summary>
        /// Unlike the other data methods, this one does not refresh the layout after notifying.
        /// </summary>
        public void ChangeData(int Item)
        {
            if (bridgeGroup == null)
                return;
            bridgeGroup.ChangeData(Item);
        }
        public void AddData(ChannelData datas)
        {
            if (bridgeGroup == null)
                return;
            bridgeGroup.AddData(datas);
            channelList.UpdateLayout();
        }
        /// <summary>
        /// An index outside the group makes the bridge throw before the layout is refreshed.
        /// </summary>
        public void RemoveData(int groupIndex, int itemIndex)
        {
            if (bridgeGroup == null)
                return;
            CommLogger.Error(string.Format("Remove Data {0}, {1}", groupIndex, itemIndex));
            bridgeGroup.RemoveData(groupIndex, itemIndex);
            channelList.UpdateLayout();
        }
        private bool OnListHKeyEvent(object source, View.KeyEventArgs e)
        {
            var listH = source as ListH;
            if (listH != null)
            {
                var listBridge = listH.GetBridge() as ChannelListBridge;
                if (listBridge != null)
                {
                    return KeyEventProcesser(listH, listBridge, e);
                }
            }
            return false;
        }

        /// <summary>
        /// Returns false only when nothing is focused, so the key can go elsewhere. Otherwise it
        /// returns true for every key and state, including key-up and keys with no branch below,
        /// reporting them all as handled.
        /// </summary>
        private bool KeyEventProcesser(ListH listH, ChannelListBridge listBridge, View.KeyEventArgs e)
        {
            listH.GetFocusedItemIndex(out int focusedGroupIndex, out int focusedItemIndex);
            if (focusedGroupIndex == -1 || focusedItemIndex == -1)
            {
                return false;
            }
            CommLogger.Error(string.Format("{0}, {1}, {2}", e.Key.KeyPressedName, focusedGroupIndex, focusedItemIndex));
            if (e.Key.State == Key.StateType.Down)
            {
                if (e.Key.KeyPressedName == "Return")
                {
                }
                else if (e.Key.KeyPressedName == "Left" || e.Key.KeyPressedName == "Right")
                {
                    // Left on the very first item, with channel input on, hands focus to the Done
                    // button instead of keeping it in the row. Any other Left or Right takes no
                    // action here.
                    if ((focusedGroupIndex == 0) && (focusedItemIndex == 0) && e.Key.KeyPressedName == "Left" && CheckApi.IsChannelInput)
                    {
                        CommLogger.Error(string.Format("no left channel item ."));
                        FocusManager.Instance.ClearFocus();
                        EventMgr.Instance.OnChDoneFocusInEvent(ResourceDef.BtnDone);
                    }
                }
                else if (e.Key.KeyPressedName == "XF86Exit" 
                    || e.Key.KeyPressedName == "XF86Back" 
                    || e.Key.KeyPressedName == "XF86Netflix"
                    || e.Key.KeyPressedName == "XF86Amazon"
                    || e.Key.KeyPressedName == "XF86WWW"
                    || e.Key.KeyPressedName == "XF86ChannelGuide"
                    || e.Key.KeyPressedName == "XF86Home"
                    || e.Key.KeyPressedName == "XF86RaiseChannel"
                    || e.Key.KeyPressedName == "XF86LowerChannel")
                {
                    // Keys that leave the screen raise the play-exit event and store the top-menu
                    // pad state through CheckApi.
                    EventMgr.Instance.OnPlayExitEvent();
                    CheckApi.SetPadShowVconf((int)PadStatesManager.PadState.TopMenu);
                }
                else if (e.Key.KeyPressedName == "XF86More" || e.Key.KeyPressedName == "XF86Color")
                {
                    if (CheckApi.isSupportDefaultColorMode)
                    {
                        EventMgr.Instance.OnViewChangeEvent(EventMgr.ViewChangeType.Channel2Color);
                    }
                }
                else if (e.Key.KeyPressedName == "Down")                       //BUTTON DOWN
                {
                    CommLogger.Error("Down Key Pressed!!");
                    // Focus is cleared before the focus-lost event fires, and focusedNumKey names
                    // the element that led into the row.
                    FocusManager.Instance.ClearFocus();
                    EventMgr.Instance.OnChFocusLostEvent(focusedNumKey);

                }
                else if (e.Key.KeyPressedName == "Up")
                {
                    CommLogger.Error(string.Format("Press Up Key {0}, {1}", focusedGroupIndex, focusedItemIndex));
                    // The focused indices are forwarded so the receiver knows which item Up was
                    // pressed on.
                    EventMgr.Instance.OnChannelUpKeyPressedEventHandler(focusedGroupIndex, focusedItemIndex);
                }
               
            }
            return true;
        }
    }
}
