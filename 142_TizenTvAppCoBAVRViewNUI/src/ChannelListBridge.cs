/*
 * Supplies the channel strip's data and tile views as a Bridge subclass over one group of
 * ChannelData. The list asks it for counts, creates tiles through OnCreateItemView and fills them
 * in OnBindItemView. The Add, Remove, Change and Reset methods edit the data and then send the
 * matching notice. The isDisplayTitle flag picks both the tile type and the group title text.
 * Clear detaches the title event and drops the data.
 */
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.TV.FLUX.Component;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    internal class ChannelListBridge : Bridge
    {
        /// <summary>
        /// Outer list of groups, holding one group while set. The inner list is the caller's list
        /// kept by reference, so AddData and RemoveData change the caller's list too. Null after
        /// Clear.
        /// </summary>
        private List<List<ChannelData>> mDatas = null;
        /// <summary>
        /// GetTitleTextProperty can force this to false outside TV Plus, and it stays false until
        /// NotifyChannelTitleDisplayEvent sets it again.
        /// </summary>
        private bool isDisplayTitle = true;

        public ChannelListBridge(List<ChannelData> datas)
        {
            mDatas = new List<List<ChannelData>>{
                datas
            };
            EventMgr.Instance.NotifyChannelTitleDisplayEvent += OnNotifyChannelTitleDisplay;
        }

        private void OnNotifyChannelTitleDisplay(bool display)
        {
            CommLogger.Error($"Notify change title Display!!");
            isDisplayTitle = display;
            // Only group 0's title is refreshed, since no other group exists.
            base.NotifyTitleChanged(0);
        }
        public override Component OnCreateItemView(string viewType)
        {
            // The viewType string is ignored. TV Plus with the title shown gets recommended tiles;
            // every other case gets plain tiles.
            if (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.TVPlus && isDisplayTitle)
            {
                RecommendChButton chItem = new RecommendChButton();
                return chItem;
            }
            else
            {
                ChTileButton chItem = new ChTileButton();
                return chItem;
            }
        }

        /// <summary>
        /// The tile type is taken from the view itself, so a tile created under the other rule of
        /// OnCreateItemView is still bound.
        /// </summary>
        public override void OnBindItemView(Component itemView, int groupIndex, int itemIndex)
        {
            // Throws if either index falls outside the data.
            var channelData = mDatas[groupIndex][itemIndex];
            CommLogger.Error($"{groupIndex} , {itemIndex}");
            if (itemView is RecommendChButton)
            {
                RecommendChButton channelGroup = itemView as RecommendChButton;
                if (channelGroup != null)
                {
                    channelGroup.ItemData = channelData;
                    channelGroup?.OnUpdate(channelGroup?.ItemData, itemIndex);
                }
            }
            else
            {
                ChTileButton channelTile = itemView as ChTileButton;
                if (channelTile != null)
                {
                    channelTile.ItemData = channelData;
                    channelTile?.OnUpdate(channelTile?.ItemData, itemIndex);
                }
            }
        }

        public void ResetData(List<ChannelData> datas)
        {
            // Only the outer list is cleared, without a notice, leaving the old inner list intact.
            // A single reset notice follows once the new list is in place.
            ClearData(false);
            mDatas = new List<List<ChannelData>>{
                datas
            };
            base.NotifyDataReset();
        }

        public void ChangeData(int item)
        {
            // No data is replaced; this only reports one item at index item of group 0 as changed.
            base.NotifyDataChanged(0, item, 1);
        }

        public void AddData(ChannelData datas)
        {
            // Appends to the end of group 0 only.
            mDatas[0].Add(datas);
            base.NotifyDataAdded(0, 1);
        }

        public void RemoveData(int groupIndex, int index)
        {
            CommLogger.Error($"Remove {groupIndex}, {index}");
            // RemoveRange throws for an index out of range, in which case no removal notice is
            // sent.
            mDatas[groupIndex].RemoveRange(index, 1);
            base.NotifyDataRemoved(groupIndex, index, 1);
        }

        public override void OnDestroyItemView(Component tile)
        {
            if (tile != null)
            {
                ChTileButton channelTile = tile as ChTileButton;
                if (channelTile != null)
                {
                    channelTile.OnDestory();
                }
                RecommendChButton recChTile = tile as RecommendChButton;
                if (recChTile != null)
                {
                    recChTile.OnDestory();
                }
                // Each tile type's OnDestory runs before Dispose; a component of neither type is
                // only disposed.
                tile.Dispose();
                tile = null;
            }

        }

        public override void OnItemMoved(int groupIndex, int fromIndex, int toIndex)
        {
        }

        public override int GetGroupCount()
        {
            // Returns 0 after Clear. GetItemCount has no such guard and needs mDatas to be set.
            return (mDatas != null) ? mDatas.Count : 0;
        }

        public override int GetItemCount(int groupIndex)
        {
            return mDatas[groupIndex].Count;
        }

        public override void GetTitleTextProperty(int groupIndex, Dictionary<string, object> propertyMap)
        {
            string title;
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
                // Dictionary.Add throws on an existing key, so callers must pass a map that holds
                // none of these keys.
                propertyMap.Add("Text", title);
            }
            else
            {
                // Outside TV Plus, the most-watched title shows only when most-watched display is
                // on and at least one entry exists. Otherwise the shared flag is cleared and the
                // title becomes a single space.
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
            CommLogger.Error($"===>>> {isDisplayTitle}, {title}, {ChannelListMgr.IsDisplayMost}, {ChannelListMgr.MostCount}");

            propertyMap.Add("TextWeight", "QuavilorOneUI_400");
            propertyMap.Add("UnitSizeHeight", 5);
            propertyMap.Add("ThemeTextColorChip", "CC_Basic180");
            propertyMap.Add("PointSize", Constant.T24);
        }

        public void Clear()
        {
            EventMgr.Instance.NotifyChannelTitleDisplayEvent -= OnNotifyChannelTitleDisplay;
            ClearData(false);
            // With mDatas null, GetGroupCount reports 0.
            mDatas = null;
        }

        public void ClearData(bool notify)
        {
            if (mDatas != null)
            {
                // Clears only the outer group list; the inner ChannelData lists are not emptied.
                mDatas.Clear();
                if (notify)
                {
                    NotifyDataReset();
                }
            }
        }
    }
}
