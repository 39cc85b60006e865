/*
 * Extends NList with focus placement that falls back to (0,0), control over binding its home
 * bridge, and per-tile show and hide handling fed by NListVisibilityTracker. The tracker listens
 * for list scroll, data-change and focus events and collapses them through a one-shot 300 ms
 * timer. It then rebuilds the set of tiles in the visible item range and raises
 * ItemVisibilityChanged for tiles that entered or left that set. FSNList answers each event by
 * calling InvokeShow or InvokeHide on the tile, then updates the loaded view when it still shows
 * that tile. CreateListVisibilityTracker must run before NotifyVisibilityChange or
 * NotifyDataChanged(true), and the tracker reports nothing until list visibility is set true.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using Tizen.NUI.Constants;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.FLUX.Component.Extension;

        namespace Tizen.TV.Service.ViewPlugin.Page
	{
    /// <summary>
    /// 나열형 List입니다.
    /// </summary>
    public class FSNList : NList
    {
        /// <summary>
        /// FSNList(Home)의 Tag를 지정합니다.
        /// </summary>
        public String Tag { get; set; } = null;

        //비정상 Focus 설정시 가장 마지막 설정 유지
        int lastFocusGroupIndex = 0;
        /// <summary>
        /// Together with lastFocusGroupIndex, holds the position last tried for focus;
        /// CheckFocusableItem overwrites both, so after a fallback they hold (0,0), and
        /// GetCurrentLastFocusIndex reports them.
        /// </summary>
        int lastFocusItemIndex = 0;
        /// <summary>
        /// Read by TileVisibilityChanged: while true, UpdateDummyResource always gets false
        /// whatever the tile's visibility; nothing in this class sets it.
        /// </summary>
        public bool Focused = false;
        /// <summary>
        /// Bridge given to the constructor; ControlBridge binds it only when it is non-null, while
        /// SetInitFocus uses it without a null check.
        /// </summary>
        NListHomeBridge bridge = null;
        /// <summary>
        /// Tracks the bind state so ControlBridge never binds or unbinds twice in a row.
        /// </summary>
        public bool BindingBridge { get; protected set; } = false;
        /// <summary>
        /// Stays null until CreateListVisibilityTracker runs, and becomes null again after
        /// DestroyListVisibilityTracker.
        /// </summary>
        protected NListVisibilityTracker listVisibilityTracker = null;
        public bool NoUpdateDummyResource = false;
        public FSNList(NListHomeBridge bridge = null) : base()
        {
            this.bridge = bridge;
        }

        /// <summary>
        /// Creates the tracker at most once, so repeated calls never attach TileVisibilityChanged
        /// twice.
        /// </summary>
        public void CreateListVisibilityTracker()
        {
            if (listVisibilityTracker == null)
            {
                listVisibilityTracker = new NListVisibilityTracker(this);
                listVisibilityTracker.ItemVisibilityChanged += TileVisibilityChanged;
            }
        }

        public void DestroyListVisibilityTracker()
        {
            if (listVisibilityTracker != null)
            {
                // Setting visibility to false while the handler is still attached runs an
                // immediate check against an empty set, so every tile still marked visible gets a
                // hide event before the handler is detached.
                listVisibilityTracker.SetListVisibilityWithoutTimer(false);
                listVisibilityTracker.ItemVisibilityChanged -= TileVisibilityChanged;
                listVisibilityTracker.Dispose();
                listVisibilityTracker = null;
            }
        }

        public void NotifyVisibilityChange(bool isVisible)
        {
            FSLogger.DebugC("NotifyVisibilityChange = %s1", isVisible ? "T" : "F");
            // Checks right away instead of waiting for the timer, and does nothing when the value
            // is unchanged; the tracker must already exist.
            listVisibilityTracker.SetListVisibilityWithoutTimer(isVisible);
        }

        /// <summary>
        /// Example: ControlBridge(true) twice binds once; ControlBridge(false) on an unbound list
        /// does nothing.
        /// </summary>
        public void ControlBridge(bool binding)
        {
            if (binding)
            {
                if (bridge != null && !BindingBridge)
                {
                    BindingBridge = true;
                    BindBridge(bridge);
                    FSLogger.InfoC("BindBridge [%s1]", binding ? "bind" : "unbind");
                }
            }
            else
            {
                if (BindingBridge)
                {
                    BindingBridge = false;
                    UnbindBridge();
                    FSLogger.InfoC("BindBridge [%s1]", binding ? "bind" : "unbind");
                }
            }
        }


        void OnHideItemView()
        {
        }
        public void NotifyDataChanged(bool isVisible = true)
        {
            if (isVisible)
            {
                // Only schedules a delayed check on the tracker; with isVisible false the call has
                // no effect.
                listVisibilityTracker.NotifyDataChanged();
            }
        }
        public void SetInitFocus(int groupIndex, int itemIndex)
        {
            // Stores the initial focus position in the bridge's ListInfo; the bridge must be
            // non-null here.
            bridge.ListInfo.InitGroupIndex = groupIndex;
            bridge.ListInfo.InitItemIndex = itemIndex;
        }

        /// <summary>
        /// 인자로 전달된 포지션으로 포커스를 변경시도합니다.<br/>
        /// 설정하고자 하는 포지션에 아이템이 없고 다른 포지션에 Focus 가능한 아이템이 있으면 Focus 되지 않습니다.<br/>
        /// Focus 할 수 있는 아이템이 없으면 Focus되지 않습니다.
        /// </summary>
        ///<param name="groupIndex">설정하려는 Group Index.</param>
        ///<param name="itemIndex">설정하려는 Item Index.</param>
        ///<param name="preFocusPositionX">이전에 전달된 Focus X좌표(-1이면 이전 정보 없음).</param>
        ///<param name="closest">해당 포지션에 아이템이 없다면 가장 가까운 포지션으로 설정(현재 이 기능은 미흡함).</param>
        ///<returns>Success or False.</returns>
        public bool TrySetFocus(int groupIndex, int itemIndex, int preFocusPositionX, bool closest)
        {
            // Binds the bridge first, so a list that starts unbound is bound on its first focus
            // attempt.
            ControlBridge(true);

            lastFocusGroupIndex = groupIndex;
            lastFocusItemIndex = itemIndex;

            // FindFocusIndex may replace the requested position: asking for (2,5) when that item
            // is not focusable but (0,0) is moves the fields to (0,0), and focus goes there with
            // true returned.
            if (!FindFocusIndex(lastFocusGroupIndex, lastFocusItemIndex))
            {
                FSLogger.InfoC("%s1.can't SetFocus. lastPosition : (%d1,%d2)", lastFocusGroupIndex, lastFocusItemIndex, this.Tag);
                return false;
            }
            else
            {
                FSLogger.InfoC("%s1.SetFocus. lastPosition : (%d1,%d2)", lastFocusGroupIndex, lastFocusItemIndex,
                    this.Tag);
                // Uses the fields, which may hold the fallback (0,0) rather than the arguments.
                SetFocusTo(lastFocusGroupIndex, lastFocusItemIndex);
                FocusManager.Instance.SetCurrentFocusView(this);
                return true;
            }
        }

        public void PushBackEnabled(bool enable)
        {
            // Silently ignored when there is no bridge or no ListInfo.
            if (bridge?.ListInfo != null)
            {
                bridge.ListInfo.PushBackEnabled = enable;
            }
        }
        public void UseLocalRecycler(bool enable)
        {
            if (bridge?.ListInfo != null)
            {
                bridge.ListInfo.UseLocalRecycler = enable;
            }
        }
        /// <summary>
        /// Handler for the tracker's event: it shows or hides the tile first, then touches the view
        /// only when a TileView is loaded at that position.
        /// </summary>
        private void TileVisibilityChanged(Tile tile, int groupIndex, int itemIndex, bool tileVisible)
        {
            if (tileVisible)
            {
                FSLogger.DebugC("%s1.Tile.Show: d:%s2 id:%s3 (%s4)", this.Tag, tile?.Dummy == true ? "T" : "F", tile?.ID, tile?.CurrentElement?.Title);
                tile?.InvokeShow();
            }
            else
            {
                FSLogger.DebugC("%s1.Tile.Hide: d:%s2 id:%s3 (%s4)", this.Tag, tile?.Dummy == true ? "T" : "F", tile?.ID, tile?.CurrentElement?.Title);
                tile?.InvokeHide();
            }

            if (GetLoadedItemView(groupIndex, itemIndex) is TileView tileView)
            {
                if (tile == null)
                {
                    return;
                }
                // Looks up the data item now bound at this position; the tile must still be that
                // item's tile and must not be a dummy, otherwise a late event would change a view
                // that shows something else.
                var bridgeItem = ((GetBridge() as NListHomeBridge)?.GetDataItem(groupIndex, itemIndex));
				
                if (!tile.Dummy && tile == bridgeItem?.Tile)
                {

                    tileView.EntirelyVisibilityChanged(tileVisible);
                    // Unfocused lists use the dummy resource for hidden tiles: a tile scrolled out
                    // of view gets UpdateDummyResource(true) and a tile back in view gets false.
                    if (tileView is TileViewWrapper tileViewWrapper)
                    {
                        if (Focused)
                        {
                            tileViewWrapper.UpdateDummyResource(false);
                        }
                        else
                        {
                            tileViewWrapper.UpdateDummyResource(!tileVisible);
                        }
                    }
                }

                // Runs for every newly visible non-null tile at a loaded view, including dummy
                // tiles, and bridgeItem may be null here.
                if (tileVisible)
                {
					(tileView as ViewPluginWrapper)?.CheckResource(bridgeItem);
                }                
            }
            
        }

        public void GetCurrentLastFocusIndex(out int groupIndex, out int itemIndex)
        {
            groupIndex = lastFocusGroupIndex;
            itemIndex = lastFocusItemIndex;

        }
        /// <summary>
        /// Tries the requested position, then (0,0); each attempt also writes the fields through
        /// CheckFocusableItem.
        /// </summary>
        bool FindFocusIndex(int lastFocusGroupIndex, int lastFocusItemIndex)
        {
            if (CheckFocusableItem(lastFocusGroupIndex, lastFocusItemIndex))
            {
                return true;
            }
            return CheckFocusableItem(0, 0);
        }

        bool CheckFocusableItem(int groupIndex, int itemIndex)
        {
            // Fields are written before the check, so after a failed fallback they hold (0,0) even
            // though false is returned.
            lastFocusGroupIndex = groupIndex;
            lastFocusItemIndex = itemIndex;
            return GetFocusable(groupIndex, itemIndex);
        }

        /// <summary>
        /// Positions with no loaded view, or whose view is not a ViewPluginWrapper, count as
        /// focusable, so an unloaded requested position is accepted as is.
        /// </summary>
        bool GetFocusable(int groupIndex, int itemIndex)
        {
            if (GetLoadedItemView(groupIndex, itemIndex) is ViewPluginWrapper tile2)
            {
                return tile2.GetFocusable();
            }
            return true;
        }

        public int GetFocusedItemPositionX(int groupIndex, int itemIndex)
        {
            try
            {
                return 0;
            }
            catch (Exception exception)
            {
                FSLogger.Error(exception);
                return 0;
            }
        }

        /// <summary>
        /// Only a focused HomeVideoPreview tile narrower than the focused width is morphed, widened
        /// to that width while its unit height is kept.
        /// </summary>
        public void SetMorphingWidth()
        {
            GetFocusedItemIndex(out int groupIndex, out int itemIndex);
            if (GetLoadedItemView(groupIndex, itemIndex) is TileView view)
            {
                if (view.TileType == "HomeVideoPreview")
                {
                    FSLogger.InfoC("view - [%d1]x[%d2], focusedwidth - [%d3]", view.UnitSizeWidth, view.UnitSizeHeight, GetFocusedWidth());
                    if (view.UnitSizeWidth < GetFocusedWidth())
                    {
                        PlayMorphing(GetFocusedWidth(), view.UnitSizeHeight);
                    }
                }
            }
        }

        private int GetFocusedWidth()
        {
            // Picks the portrait or landscape width from CurrentState.PortraitMode.
            return CurrentState.PortraitMode ? VPGUIConfig.DEFAULT_ONNOW_TILE_WIDTH_PORTRAIT : VPGUIConfig.DEFAULT_ONNOW_TILE_WIDTH;
        }
    }
    /// <summary>
    /// 리스트 포지션 visibility 체크 for ViewPluginWrapper SetCSFSResource 후 RefreshResource 를 위해
    /// </summary>
    public class NListVisibilityTracker : IDisposable
    {
        /// <summary>
        /// 리스트의 Item(Tile) visibility 변경을 위한 Event Handler
        /// </summary>
        public event Action<Tile, int, int, bool> ItemVisibilityChanged;

        /// <summary>
        /// 보여지는 Tile 정보 저장
        /// </summary>
        public class EntirelyVisibleTiles
        {
            /// <summary>
            /// 보여지는 Tile
            /// </summary>
            public Tile VisibleTiles { get; set; } = null;
            /// <summary>
            /// Tile 의 Group Index;
            /// </summary>
            public int Groupindex { get; set; } = -1;
            /// <summary>
            /// Tile 의 Item Index;
            /// </summary>
            public int Itemindex { get; set; } = -1;
        }

        /// <summary>
        /// 보여지는 Tile 이 변경 되었는지 관리해줄 리스트
        /// </summary>
        private List<EntirelyVisibleTiles> visibleTiles = new List<EntirelyVisibleTiles>();

        /// <summary>
        /// One-shot debounce timer: the tick handler returns false, which stops it after a single
        /// tick, so all events inside the 300 ms window lead to one check.
        /// </summary>
        private readonly Timer updateTimer;
        private readonly NList list1;
        /// <summary>
        /// Starts false, and while false each check builds an empty set, so every tile seen before
        /// is reported hidden.
        /// </summary>
        private bool listVisible = false;
        /// <summary>
        /// Re-entry guard, because ItemVisibilityChanged handlers run inside the check and could
        /// trigger another one.
        /// </summary>
        private bool onCheckingVisibility = false;


        /// <summary>
        /// Constructor of the NListVisibilityTracker.
        /// </summary>
        public NListVisibilityTracker(NList list1)
        {
            this.list1 = list1;
            // The same three handlers are removed in Dispose, which keeps the list from holding on
            // to a disposed tracker.
            list1.FocusGained += OnList1FocusChanged;
            list1.FocusLost += OnList1FocusChanged;
            list1.ListEvent += OnList1Event;

            updateTimer = new Timer(300);
            updateTimer.Tick += UpdateTimerOnTick;
        }

        /// <summary>
        /// release resource
        /// </summary>
        public void Dispose()
        {
            // Stops the timer before detaching so no tick runs after disposal; visibleTiles is
            // cleared without raising hide events.
            updateTimer.Stop();
            updateTimer.Tick -= UpdateTimerOnTick;
            updateTimer.Dispose();
            visibleTiles.Clear();

            list1.FocusGained -= OnList1FocusChanged;
            list1.FocusLost -= OnList1FocusChanged;
            list1.ListEvent -= OnList1Event;
        }

        /// <summary>
        /// Get the updating list of the visible tiles.
        /// </summary>
        public List<EntirelyVisibleTiles> GetVisibleTiles()
        {
            // Returns the live list; the next check swaps in a new list and clears this one, so a
            // caller holding it sees it emptied.
            return visibleTiles;
        }

        /// <summary>
        /// Notify ListEvent with ListEventType.DataChanged
        /// </summary>
        public void NotifyDataChanged()
        {
            CheckVisibilityChangeDelayed();
        }

        private bool UpdateTimerOnTick(object source, Timer.TickEventArgs tickEventArgs)
        {
            CheckVisibilityChange();
            // Returning false stops the timer after this tick.
            return false;
        }

        private void OnList1Event(object sender, NList.ListEventArgs listEventArgs)
        {
            // Other event types do not trigger a check.
            switch (listEventArgs.EventType)
            {
                case NList.ListEventType.ItemScrolled:
                case NList.ListEventType.StopScrolling:
                case NList.ListEventType.DataChanged:
                    CheckVisibilityChangeDelayed();
                    break;
            }
        }

        private void OnList1FocusChanged(object sender, EventArgs eventArgs)
        {
            CheckVisibilityChangeDelayed();
        }

        /// <summary>
        /// Change list visibility.
        /// </summary>
        /// <param name="newVisible">new list visible</param>
        public void SetListVisibility(bool newVisible)
        {
            var oldVisible = listVisible;
            listVisible = newVisible;
            // Schedules a check only when the value actually changes.
            if (oldVisible != newVisible)
            {
                CheckVisibilityChangeDelayed();
            }
        }

        /// <summary>
        /// Change list visibility and check the tiles immediately.
        /// </summary>
        /// <param name="newVisible">new list visible</param>
        public void SetListVisibilityWithoutTimer(bool newVisible)
        {
            var oldVisible = listVisible;
            listVisible = newVisible;
            if (oldVisible != newVisible)
            {
                // Cancels a pending tick so the immediate check is not repeated 300 ms later.
                if (updateTimer.IsRunning())
                {
                    updateTimer.Stop();
                }
                CheckVisibilityChange();
            }
        }

        /// <summary>
        /// Delayed processing of CheckVisibilityChange
        /// </summary>
        void CheckVisibilityChangeDelayed()
        {
            // Starting only when idle means later events do not extend the window; the first
            // event's 300 ms deadline stands.
            if (!updateTimer.IsRunning())
            {
                updateTimer.Start();
            }
        }
        /// <summary>
        /// Check the visibility of the tiles in List
        /// </summary>
        void CheckVisibilityChange()
        {
            if (onCheckingVisibility)
            {
                FSLogger.ErrorC("onCheckingVisibility");
                return;
            }
            onCheckingVisibility = true;

            // Keeps the previous set so it can be compared with the new one.
            List<EntirelyVisibleTiles> oldTiles = visibleTiles;
            using (new CheckTime("CheckVisibilityChange " + list1.Name))
            {
                visibleTiles = listVisible ? GetGenerateVisibleTiles() : new List<EntirelyVisibleTiles>();
            }

            // Compares by Tile reference only, ignoring indexes. Example: old {A,B} and new {B,C}
            // raise show for C, then hide for A; a tile that only moved to another index raises
            // nothing.
            var bfind = false;
            foreach (var visibleItem in visibleTiles)
            {
                bfind = false;

                foreach (var item in oldTiles)
                {
                    if (visibleItem.VisibleTiles == item.VisibleTiles)
                    {
                        bfind = true;
                        break;
                    }
                }
                if (!bfind)
                {
                    ItemVisibilityChanged?.Invoke(visibleItem.VisibleTiles, visibleItem.Groupindex, visibleItem.Itemindex, true);
                }
            }

            foreach (var oldItem in oldTiles)
            {
                bfind = false;

                foreach (var newItem in visibleTiles)
                {
                    if (newItem.VisibleTiles == oldItem.VisibleTiles)
                    {
                        bfind = true;
                        break;
                    }
                }
                if (!bfind)
                {
                    ItemVisibilityChanged?.Invoke(oldItem.VisibleTiles, oldItem.Groupindex, oldItem.Itemindex, false);
                }
            }
            // Clears the previous list object, which is the one GetVisibleTiles handed out before
            // this check.
            oldTiles.Clear();
            onCheckingVisibility = false;
        }

        private void AddTiles(List<EntirelyVisibleTiles> visibleList, NList list, int groupIndex, int itemIndex)
        {
            // Items that are not TileViewModel add nothing; a TileViewModel adds one entry per
            // tile, all with the same position.
            var item = ((list.GetBridge() as NListHomeBridge)?.GetDataItem(groupIndex, itemIndex)) as TileViewModel;
            List<Tile> tiles = null;
            if (item is TileViewModel thetile)
            {
                tiles = thetile.GetTiles();
            }

            if (tiles != null)
            {
                foreach (var tile in tiles)
                {
                    EntirelyVisibleTiles instTile = new EntirelyVisibleTiles
                    {
                        VisibleTiles = tile,
                        Groupindex = groupIndex,
                        Itemindex = itemIndex
                    };
                    visibleList.Add(instTile);
                }
            }

        }

        /// <summary>
        /// Generate visible tile list with enrollment visibleTiles parameters
        /// </summary>
        private void GenerateVisibleTileList(List<EntirelyVisibleTiles> visibleList, NList list)
        {
            var bridge = list.GetBridge();
            // Without a bridge the list stays empty, so a check reports every old tile as hidden.
            if (bridge == null)
            {
                return;
            }
            else
            {
                list.GetFirstVisibleItemIndex(out int firstGroup, out int firstItem);
                list.GetLastVisibleItemIndex(out int lastGroup, out int lastItem);
                // Any -1 index means no visible range; nothing is added and the indexes are
                // logged.
                if (firstGroup == -1 || firstItem == -1 || lastGroup == -1 || lastItem == -1)
                {
                    FSLogger.ErrorC("fG:%d1,fI:%d2,lG:%d3,lI:%d4", firstGroup, firstItem, lastGroup, lastItem);
                    return;
                }

                // Example: first (0,3) and last (2,1) walk group 0 from item 3 to its last item,
                // all of group 1, and items 0..1 of group 2.
                for (int group = firstGroup; group <= lastGroup; group++)
                {
                    // First group index changes depending on whether it is a first group.
                    int firstGroupIndex = (group == firstGroup) ? firstItem : 0;

                    // Final group index changes depending on whether it is a final group.
                    int lastGroupIndex = (group == lastGroup) ? lastItem : (bridge.GetItemCount(group) - 1);

                    for (int item = firstGroupIndex; item <= lastGroupIndex; item++)
                    {
                        AddTiles(visibleList, list, group, item);
                    }
                }
            }
        }
        List<EntirelyVisibleTiles> GetGenerateVisibleTiles()
        {
            // A fresh list per call, so the old set stays intact for the comparison in
            // CheckVisibilityChange.
            List<EntirelyVisibleTiles> visibleTiles = new List<EntirelyVisibleTiles>();

            GenerateVisibleTileList(visibleTiles, list1);

            return visibleTiles;
        }
    }

    }
