/*
 * Feeds channel data to a ListH as one group and builds a tile per item: a RecommendChButton in
 * TVPlus mode while the title is shown, and a ChTileButton otherwise. ChannelList drives it
 * through ResetData, ChangeData, AddData and RemoveData. Each of these edits mDatas where needed
 * and then sends the matching notification. The isDisplayTitle flag is shared by view creation and
 * the group title. A title-display event from EventMgr rewrites the flag and asks for the title to
 * be redrawn. Clear drops that subscription and the data.
 */
using System.Collections.Generic;
using Tizen.TV.FLUX.Component;
using Tizen.NUI;

namespace Com.Quavilor.TV.VirtualRemote
{
    internal class ChannelListBridge : Bridge
    {
        /// <summary>
        /// The outer list holds groups and the inner list holds items. The inner list is the
        /// caller's own list object, so AddData and RemoveData change it too.
        /// </summary>
        private List<List<ChannelData>> mDatas;

        private bool isDisplayTitle = true;
        public ChannelListBridge(List<ChannelData> datas)
        {
            mDatas = new List<List<ChannelData>> { datas };
            EventMgr.Instance.NotifyChannelTitleDisplayEvent += OnNotifyChannelTitleDisplay;
            
        }
        private void OnNotifyChannelTitleDisplay(bool display)
        {
            CommLogger.Error("Notify change title Display!!");
            isDisplayTitle = display;
            // Only group 0 exists, so only its title is refreshed.
            NotifyTitleChanged(0);
        }
        /// <summary>
        /// viewType is ignored. The choice rests on the mode and flag at creation time, so views
        /// already made keep their type after the flag changes.
        /// </summary>
        public override Component OnCreateItemView(string viewType)
        {
            if (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.TVPlus && isDisplayTitle)
            {
                var itemView = new RecommendChButton();
                return itemView;
            }
            else
            {
                var itemView = new ChTileButton();
                return itemView;
            }

        }
        public override void OnBindItemView(Component itemView, int groupIndex, int itemIndex)
        {
            // The indices come from the list and are used without a bounds check.
            var data = mDatas[groupIndex][itemIndex];
            CommLogger.Error(string.Format("{0} , {1}", groupIndex, itemIndex));

            // The view's own type picks the cast, so a view created under the other rule of
            // OnCreateItemView is still bound.
            if (itemView is RecommendChButton)
            {
                RecommendChButton recommendChButton = itemView as RecommendChButton;
                if (recommendChButton != null)
                {
                    recommendChButton.ItemData = data;
                    recommendChButton?.OnUpdate((recommendChButton != null ? recommendChButton.ItemData : null), itemIndex);
                }
            }
            else
            {
                ChTileButton chTileButton = itemView as ChTileButton;
                if (chTileButton != null)
                {
                    chTileButton.ItemData = data;
                    chTileButton?.OnUpdate((chTileButton != null ? chTileButton.ItemData : null), itemIndex);
                }
            }

        }
        public void ResetData(List<ChannelData> datas)
        {
            // Clears only the old outer wrapper, without notifying, so the single NotifyDataReset
            // below covers the whole swap. The previous inner list is left as it was.
            ClearData(false);
            mDatas = new List<List<ChannelData>> { datas };
            NotifyDataReset();
        }
        public void ChangeData(int item)
        {
            // The stored data is untouched; only item number item of group 0 is signalled as
            // changed.
            NotifyDataChanged(0, item, 1);
        }
        public void AddData(ChannelData datas)
        {
            mDatas[0].Add(datas);
            NotifyDataAdded(0, 1);
        }
        public void RemoveData(int groupIndex, int index)
        {
            CommLogger.Error(string.Format("Remove {0}, {1}", groupIndex, index));
            // Removes exactly one item. An index outside the group throws before any notification
            // is sent.
            mDatas[groupIndex].RemoveRange(index, 1);
            NotifyDataRemoved(groupIndex, index, 1);
        }
        public override void OnDestroyItemView(Component tile)
        {
            // A tile gets the matching button's OnDestory before Dispose.
            if (tile != null)
            {
                var chBtn = tile as ChTileButton;
                if (chBtn != null)
                {
                    chBtn.OnDestory();
                }
                var recoChBtn = tile as RecommendChButton;
                if (recoChBtn != null)
                {
                    recoChBtn.OnDestory();
                }
                tile.Dispose();
                tile = null;
            }
        }
        public override void OnItemMoved(int groupIndex, int fromIndex, int toIndex)
        {
        }
        public override int GetGroupCount()
        {
            // Returns 0 once Clear has set mDatas to null.
            return mDatas == null ? 0 : mDatas.Count;
        }
        public override int GetItemCount(int groupIndex)
        {
            return mDatas[groupIndex].Count;
        }
        public override void GetTitleTextProperty(int groupIndex, Dictionary<string, object> propertyMap)
        {
            string title;
            // A blank title uses a single space. Outside TVPlus, hiding most-watched or a zero
            // count clears isDisplayTitle, and it stays false until the title-display event sets
            // it again. For example, IsDisplayMost true with MostCount 0 gives a blank title and a
            // false flag.
            if (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.TVPlus)
            {
                if (isDisplayTitle)
                {
                    title = VirtualRemoteTextResources.Resources.ResourceManager.GetString("COM_TV_SID_RECOMMENDED", VirtualRemoteTextResources.Resources.Culture);
                }
                else
                {
                    title = " ";
                }
                propertyMap.Add("Text", title);
            }
            else
            {
                if (!ChannelListMgr.IsDisplayMost || ChannelListMgr.MostCount == 0)
                {
                    isDisplayTitle = false;
                }
                if (isDisplayTitle)
                {
                    title = VirtualRemoteTextResources.Resources.ResourceManager.GetString("TV_SID_FIRSTSCREEN_MOST_WATCHED", VirtualRemoteTextResources.Resources.Culture);
                }
                else
                {
                    title = " ";
                }
                propertyMap.Add("Text", title);
            }
            CommLogger.Error(string.Format("===>>> {0}, {1}, {2}, {3}", isDisplayTitle, title, ChannelListMgr.IsDisplayMost, ChannelListMgr.MostCount));
            // Dictionary.Add throws on a key already present, so each call needs a map without
            // these keys.
            propertyMap.Add("TextWeight", "QuavilorOneUI_400");
            propertyMap.Add("UnitSizeHeight", 5);
            propertyMap.Add("ThemeTextColorChip", "CC_Basic180");
            propertyMap.Add("PointSize", Constant.T24);
        }
        public void Clear()
        {
            EventMgr.Instance.NotifyChannelTitleDisplayEvent -= OnNotifyChannelTitleDisplay;
            ClearData(false);
            mDatas = null;
        }
        /// <summary>
        /// Both callers pass false and leave any list notification to themselves.
        /// </summary>
        public void ClearData(bool notify)
        {
            if (mDatas == null)
                return;
            mDatas.Clear();
            if (notify)
            {
                NotifyDataReset();
            }
        }
    }

}
