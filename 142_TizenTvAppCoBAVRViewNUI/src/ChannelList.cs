/*
 * Builds a one-row horizontal channel strip inside a given layout and keeps it in step with
 * app-wide EventMgr events. The constructor builds the ListH and its ChannelListBridge data
 * source, then subscribes to events that move focus into the strip, return focus from the menu, or
 * remove a most-watched entry. Key presses on a focused tile become EventMgr events that hand
 * focus or the view elsewhere. A click tunes the channel behind the tile. OnDestory detaches these
 * handlers and releases the list and the bridge, and should be called before the object is
 * dropped.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX.Component;
using System.Collections.Generic;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    internal class ChannelList
    {
        /// <summary>
        /// Created in OnCreate and released in OnDestory. The EventMgr handlers use it without a
        /// null check, so they are subscribed only after it exists and unsubscribed before it is
        /// destroyed.
        /// </summary>
        private ListH channelList = null;
        private Layout parents = null;
        /// <summary>
        /// Data source for channelList, holding a single group. The public data methods do nothing
        /// once OnDestory has set it to null.
        /// </summary>
        private ChannelListBridge bridgeGroup = null;
        /// <summary>
        /// Name handed in by ChFocusInEvent and passed back on the Down key through
        /// ChFocusLostEvent. It stays null until focus first enters the strip.
        /// </summary>
        private string focusedNumKey = null;

        public ChannelList(Layout parent, List<ChannelData> list)
        {
            parents = parent;
            // OnCreate runs before the subscriptions, so any handler that fires finds channelList
            // already built.
            OnCreate(parent, list);
            EventMgr.Instance.ChFocusInEvent += new EventMgr.ChannelFocusInEventHandler(this.OnChFocusInEvent);
            EventMgr.Instance.FocusMenuEvent += new EventMgr.FocusMenuEventHandler(this.OnFocusMenuEvent);
            EventMgr.Instance.RemoveMostChannelEvent += OnRemoveMostChannelEvent;
        }

        /// <summary>
        /// Removal always targets group 0 because the bridge holds only one group; itemIndex is the
        /// tile position within the strip.
        /// </summary>
        private void OnRemoveMostChannelEvent(int itemIndex)
        {
            CommLogger.Error($"Receive OnRemoveMostChannelEvent {itemIndex}!!");
            RemoveData(0, itemIndex);
        }

        private void OnFocusMenuEvent(EventMgr.FocusState state, int itemIndex)
        {
            CommLogger.Error($"Receive Focus Event from Menu {state}, {itemIndex}!!");
            // Entering the menu only logs. When focus leaves the menu, it returns to the tile at
            // itemIndex in group 0 and the list is laid out again.
            if (state == EventMgr.FocusState.On)
            {
                CommLogger.Error("Focus On Menu!!");
            }
            else
            {
                CommLogger.Error("Focus Leave Menu!!");
                channelList.SetFocusTo(0, itemIndex);
                channelList.UpdateLayout();
            }
        }

        private void OnChFocusInEvent(string name)
        {
            CommLogger.Error("Channel List Focus In...." + name + "........");
            focusedNumKey = name;
            // Focus always lands on the first tile, whichever tile held it before.
            channelList.SetFocusTo(0, 0);
            channelList.UpdateLayout();
        }

        public void OnCreate(Layout parent, List<ChannelData> list)
        {
            CommLogger.Error("");
            // These base settings apply in every mode. In TV Plus mode the block below turns
            // pushed-back on and narrows the column gap from 14 to 2.
            channelList = new ListH(false, "P_ListH_01")
            {
                Name = "ListH[SingleGroup]",
                UnitSizeHeight = XmlParse.Instance.SetLayout.ItemHeight,
                UnitSizeWidth = XmlParse.Instance.SetLayout.ItemWidth,
                Padding = new Extents(6, 0, 0, 0),
                BounceBackEnabled = false,
                PushedBackEnabled = false,
                ScrollBarEnable = false,
                RemindEnabled = true,
                AutoEditModeEnabled = false,
                ColumnGap = 14,
                GroupGap = 1
            };
            if (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.TVPlus)
            {
                channelList.PushedBackEnabled = true;
                channelList.ColumnGap = 2;
            }
            channelList.ExpandingClippingArea = new ListBase.ClippingArea()
            {
                ExpandingType = "Fixed",
                ClippingUnitArea = new Extents(0, 0, 5, 0)
            };
            channelList.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParentWithMargin;
            channelList.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParentWithMargin;

            parent.Add(channelList);

            CommLogger.Error($"Add Bridge List Count: {list.Count}");
            bridgeGroup = new ChannelListBridge(list);
            // From here the list pulls group counts, item counts and tile views from the bridge.
            // parent.UpdateLayout then lays out the newly added list.
            channelList.SetBridge(bridgeGroup);
            Dictionary<string, object> attrMap = new Dictionary<string, object>();
            bridgeGroup.GetTitleTextProperty(0, attrMap);

            parent.UpdateLayout();
            // Key and click handlers are attached only after the bridge is set, because the key
            // handler reads the bridge back from the list.
            channelList.KeyEvent += OnListHKeyEvent;
            channelList.ItemClickEvent += ChannelList_ItemClickEvent;
        }

        public void OnDestory()
        {
            // Handlers are detached before the view is destroyed, so no event reaches channelList
            // after it is released.
            EventMgr.Instance.FocusMenuEvent -= new EventMgr.FocusMenuEventHandler(this.OnFocusMenuEvent);
            EventMgr.Instance.RemoveMostChannelEvent -= OnRemoveMostChannelEvent;
            EventMgr.Instance.ChFocusInEvent -= new EventMgr.ChannelFocusInEventHandler(this.OnChFocusInEvent);
            this.channelList.KeyEvent -= OnListHKeyEvent;
            this.channelList.ItemClickEvent -= ChannelList_ItemClickEvent;
            DestroyUtility.DestroyView(ref channelList);
            // Clear also detaches the bridge's own title event and drops its data.
            if (bridgeGroup != null)
            {
                bridgeGroup.Clear();
                bridgeGroup = null;
            }
        }

        private void ChannelList_ItemClickEvent(object sender, ListBase.ItemClickEventArgs e)
        {
            CommLogger.Error($"ChannelList_ItemClickEvent: {TvSourceMgr.CurrentTVMode}");
            // A tile is either a ChTileButton or a RecommendChButton, depending on which one the
            // bridge created. Both casts are tried in turn, and the non-matching one yields null.
            ChTileButton channelItem = e.ItemView as ChTileButton;
            if (channelItem != null)
            {
                CommLogger.Error($"ChannelList_ItemClickEvent: {TvSourceMgr.CurrentTVMode}");
                // A click on a plain tile does nothing in Others mode. STB tunes by major and
                // minor channel number, and every other mode tunes by source and service ID. The
                // exit event is raised only after a tune.
                if (TvSourceMgr.CurrentTVMode != TvSourceMgr.TvMode.Others)
                {
                    if (TvSourceMgr.CurrentTVMode != TvSourceMgr.TvMode.STB)
                    {
                        TurnChannelMgr.TuneLiveTV(channelItem.ItemData.Source, channelItem.ItemData.ServiceID);
                    }
                    else
                    {
                        TurnChannelMgr.TurnSTBTV(channelItem.ItemData.ChMajor, channelItem.ItemData.ChMinor);
                    }

                    EventMgr.Instance.OnPlayExitEvent("channel");
                }
            }

            // Recommended tiles tune by source and service ID regardless of mode, and then raise
            // the exit event.
            RecommendChButton channelItemRCH = e.ItemView as RecommendChButton;
            if (channelItemRCH != null)
            {
                CommLogger.Error($"ChannelList_ItemClickEvent: {TvSourceMgr.CurrentTVMode}");
                TurnChannelMgr.TuneLiveTV(channelItemRCH.ItemData.Source, channelItemRCH.ItemData.ServiceID);
                EventMgr.Instance.OnPlayExitEvent("channel");
            }
        }

        public void ResetData(List<ChannelData> datas)
        {
            if (bridgeGroup != null)
            {
                bridgeGroup.ResetData(datas);
                channelList.UpdateLayout();
            }
        }

        /// <summary>
        /// The data itself is not replaced. The bridge only sends a change notice for that index in
        /// group 0, and no relayout is requested.
        /// </summary>
        public void ChangeData(int Item)
        {
            if (bridgeGroup != null)
                bridgeGroup.ChangeData(Item);
        }

        public void AddData(ChannelData datas)
        {
            if (bridgeGroup != null)
            {
                bridgeGroup.AddData(datas);
                channelList.UpdateLayout();
            }
        }

        /// <summary>
        /// groupIndex and itemIndex must exist in the bridge data; otherwise the removal throws
        /// before the list is notified.
        /// </summary>
        public void RemoveData(int groupIndex, int itemIndex)
        {
            if (bridgeGroup != null)
            {
                CommLogger.Error($"Remove Data {groupIndex}, {itemIndex}");
                bridgeGroup.RemoveData(groupIndex, itemIndex);
                channelList.UpdateLayout();
            }
        }

        /// <summary>
        /// Returns false, leaving the key unhandled, when the sender is not a ListH or its bridge
        /// is not a ChannelListBridge.
        /// </summary>
        private bool OnListHKeyEvent(object source, View.KeyEventArgs e)
        {
            ListH listH = source as ListH;
            if (listH != null)
            {
                ChannelListBridge listBridge = listH.GetBridge() as ChannelListBridge;
                if (listBridge != null)
                {
                    return KeyEventProcesser(listH, listBridge, e);
                }
            }
            return false;
        }

        private bool KeyEventProcesser(ListH listH, ChannelListBridge listBridge, View.KeyEventArgs e)
        {
            int groupIndex, itemIndex;
            listH.GetFocusedItemIndex(out groupIndex, out itemIndex);
            // -1 in either index means no tile has focus, and the key is then left for other
            // handlers.
            if (groupIndex == -1 || itemIndex == -1)
            {
                return false;
            }

            CommLogger.Error($"{e.Key.KeyPressedName}, {groupIndex}, {itemIndex}");
            // Only key-down acts. Key-up and unmatched keys still reach the final return true, so
            // the strip consumes every key while a tile has focus.
            if (e.Key.State == Key.StateType.Down)
            {
                if (e.Key.KeyPressedName == "Return")
                {
                }
                else if (e.Key.KeyPressedName == "Left" || e.Key.KeyPressedName == "Right")
                {
                    // Left on the first tile moves focus to the Done button, but only while
                    // channel input is active; otherwise the key is simply consumed.
                    if (groupIndex == 0 && itemIndex == 0 && e.Key.KeyPressedName == "Left")
                    {
                        if (CheckApi.IsChannelInput)
                        {
                            CommLogger.Error($"no left channel item .");
                            FocusManager.Instance.ClearFocus();
                            EventMgr.Instance.OnChDoneFocusInEvent(ResourceDef.BtnDone);
                        }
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
                    || e.Key.KeyPressedName == "XF86LowerChannel"
                    || e.Key.KeyPressedName == "XF86KeyTVPlus"
                    || e.Key.KeyPressedName == "XF86AndroidMenu"
                    || e.Key.KeyPressedName == "XF86BTVoice")
                {
                    // On AOT models the Android menu key is also sent on through KeyMap before the
                    // exit event.
                    if (TVProductCheck.IsAOTModel() && e.Key.KeyPressedName == ResourceDef.AndroidMenu)
                    {
                        KeyMap.Instance.SendKey(ResourceDef.AndroidMenu, false);
                    }

                    EventMgr.Instance.OnPlayExitEvent(e.Key.KeyPressedName);
                    CheckApi.SetPadShowVconf(2);
                }
                else if (e.Key.KeyPressedName == "XF86More")
                {
                    // More switches to the color view only when the default color mode is
                    // supported.
                    if (CheckApi.isSupportDefaultColorMode)
                    {
                        EventMgr.Instance.OnViewChangeEvent(EventMgr.ViewChangeType.Channel2Color, "XF86More");
                    }
                }
                else if (e.Key.KeyPressedName == "Down")
                {
                    CommLogger.Error("Down Key Pressed!!");
                    // Down clears focus and reports the name stored when focus came in through
                    // ChFocusInEvent.
                    FocusManager.Instance.ClearFocus();
                    EventMgr.Instance.OnChFocusLostEvent(focusedNumKey);
                }
                else if (e.Key.KeyPressedName == "Up")
                {
                    // Up hands the view over to the settings view.
                    EventMgr.Instance.OnViewChangeEvent(EventMgr.ViewChangeType.Channel2Setting, "Up");
                }
            }
            return true;
        }

    }
}
