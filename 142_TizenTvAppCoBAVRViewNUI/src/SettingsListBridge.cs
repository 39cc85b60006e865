/*
 * Adapts groups of EntityData to a FLUX grouped list: it reports counts, view types, sizes and
 * divider properties, creates TileButton views and binds each one to its entity. The constructor
 * subscribes to three EventMgr events, and the handlers keep mDatas and the visible tiles in step.
 * Entity updates refresh the matching bound tile, visibility changes insert or remove items in the
 * editable group, and move events reorder that group. A drag reported through OnItemMoved is only
 * forwarded to EventMgr and does not change mDatas here. Clear must be called to detach the
 * handlers.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    internal class SettingsListBridge : Bridge
    {
        /// <summary>
        /// Controls both whether every group asks for a divider and whether divider properties are
        /// filled in.
        /// </summary>
        internal bool GroupDividerEnabled { get; set; } = true;

        /// <summary>
        /// The outer list is indexed by group and each inner list by item position. The constructor
        /// stores the caller's list reference, so every insert, remove, move and clear here also
        /// changes the caller's list.
        /// </summary>
        private List<List<EntityData>> mDatas = null;
        /// <summary>
        /// Holds the tiles that are bound and not yet destroyed. OnEntityUpdate searches this list
        /// to find the tile that shows a given entity.
        /// </summary>
        private List<TileButton> tileButtonList = null;

        public SettingsListBridge(List<List<EntityData>> datas)
        {
            mDatas = datas;

            tileButtonList = new List<TileButton>();

            // These subscriptions live until Clear removes them. Until then, the EventMgr
            // singleton keeps this bridge reachable and keeps calling its handlers.
            EventMgr.Instance.EntityUpdateHandlerEvent += OnEntityUpdate;
            EventMgr.Instance.EntityUpdateVisibleHandlerEvent += OnEntityVisibleUpdate;
            EventMgr.Instance.MoveEntityEvent += OnMoveEntityEvent;
        }
        /// <summary>
        /// Both indices must lie inside the group's current count, or the method only logs and
        /// returns. toIndex is the final position after the move: for [A,B,C,D], moving 1 to 3
        /// removes B to give [A,C,D], then inserts it at 3 to give [A,C,D,B].
        /// </summary>
        private void MoveItem(int groupIndex, int fromIndex, int toIndex)
        {
            CommLogger.Error($"[MOVEITEM]: Move from: {fromIndex} ~ {toIndex}, Group: {groupIndex}, Count: {mDatas[groupIndex].Count}");
            if(!(fromIndex >= 0 && fromIndex < mDatas[groupIndex].Count && toIndex >= 0 && toIndex < mDatas[groupIndex].Count))
            {
                CommLogger.Error($"NUI side gives wrong index!");
                return;
            }
            var temp = mDatas[groupIndex][fromIndex];
            mDatas[groupIndex].Remove(temp);
            mDatas[groupIndex].Insert(toIndex, temp);
            ExitTimer.Instance.OnStartTimer(ResourceDef.ExitSeconds, ExitTimer.TimerExitType.NORMAL_EXIT);
            // Every position between the two indices shifts, so the whole span is reported. Moving
            // 1 to 3 gives start 1 and range 3, which covers items 1, 2 and 3.
            int range = toIndex > fromIndex ? toIndex - fromIndex + 1 : fromIndex - toIndex + 1;
            int start = toIndex > fromIndex ? fromIndex : toIndex;
            CommLogger.Error($"[MOVEITEM]: NotifyDataChange: {groupIndex}, {start}, {range}");
            NotifyDataChanged(groupIndex, start, range);
            PrintList();
        }
        /// <summary>
        /// cur is the entity to move and pre is the entity it should follow. A null pre means cur
        /// goes to the head of the editable group.
        /// </summary>
        private void OnMoveEntityEvent(Entity cur, Entity pre)
        {
            if(cur == null || cur?.ID == null)
            {
                CommLogger.Error("Coba Transfer Error Entity");
                return;
            }
            CommLogger.Error($"[MOVEITEM]: Move Items {cur?.ID}");
            int curIndex = GetIndexFromList(cur.ID);
            int preIndex = -1;
            if(pre != null && pre?.ID != null)
            {
                CommLogger.Error($"[MOVEITEM]: Move: {cur.ID} ~ {pre?.ID}");
                preIndex = GetIndexFromList(pre.ID);
                // Removing cur shifts later items down by one. If pre is before cur, cur lands at
                // pre+1. If pre is after cur, cur lands at pre's original index. For [A,B,C,D],
                // cur D(3) with pre A(0) gives 1, which yields [A,D,B,C]. Cur A(0) with pre C(2)
                // gives 2, which yields [B,C,A,D].
                preIndex = preIndex < curIndex ? preIndex + 1 : preIndex;
            }
            else
            {
                CommLogger.Error($"[MOVEITEM]: Move: {cur.ID} ~ head!");
                preIndex = 0; //no previous index means CoBA side set it at first
            }

            CommLogger.Error($"[MOVEITEM]: From: {curIndex} , To: {preIndex}, Count: {mDatas[ResourceDef.EditableGroup].Count}");
            // A move to the same position is dropped, so no notification or exit-timer call
            // happens.
            if(curIndex == preIndex)
            {
                CommLogger.Error("Same postion!!");
                return;
            }

            // A cur that is not found gives -1 and is dropped here without a log.
            if(curIndex >= 0 && curIndex < mDatas[ResourceDef.EditableGroup].Count && preIndex >= 0 && preIndex < mDatas[ResourceDef.EditableGroup].Count)
            {
                MoveItem(ResourceDef.EditableGroup, curIndex, preIndex);
            }
        }

        /// <summary>
        /// Only the view type "group0" gets the group0 tile; any other value gets group1. This
        /// pairs with GetItemViewType.
        /// </summary>
        public override Component OnCreateItemView(string viewType)
        {
            CommLogger.Error("ViewType: " + viewType);
            TileButton entityTile = null;
            if(viewType == "group0")
            {
                entityTile = new TileButton("group0");
            }
            else
            {
                entityTile = new TileButton("group1");
            }

            CommLogger.Error("Create Item View ");
            return entityTile;
        }

        /// <summary>
        /// Logs the IDs of the editable group in order. Every item there must be non-null.
        /// </summary>
        private void PrintList()
        {
            CommLogger.Error($"[MOVEITEM]: --------------------{mDatas[ResourceDef.EditableGroup].Count}-----------------------------------");
            for(int i = 0; i < mDatas[ResourceDef.EditableGroup].Count; i++)
            {
                CommLogger.Error($"[MOVEITEM]:{i}: {mDatas[ResourceDef.EditableGroup][i].entity.ID}");
            }
            CommLogger.Error("[MOVEITEM]: -------------------------------------------------------");
        }

        /// <summary>
        /// Searches only the editable group, skips null items and returns the first position whose
        /// entity ID matches. It returns -1 when there is no match, and callers test for that
        /// value.
        /// </summary>
        public int GetIndexFromList(string entityId)
        {
            for(int i = 0; i < mDatas[ResourceDef.EditableGroup].Count; i++)
            {
                if(mDatas[ResourceDef.EditableGroup][i] != null && mDatas[ResourceDef.EditableGroup][i].entity.ID == entityId)
                {
                    return i;
                }
            }
            CommLogger.Error("Can not found this entity!");
            return -1;
        }

        /// <summary>
        /// A removal finds the item's current position by ID. A re-shown entity is instead inserted
        /// at the position EntityMgr reports from its original list, not where it was before.
        /// </summary>
        private void OnEntityVisibleUpdate(EntityData entityData, bool isRemoved)
        {
            if(isRemoved)
            {
                int index = GetIndexFromList(entityData.entity.ID);
                CommLogger.Error($"[VISIBLE]: {isRemoved}, {index}, {entityData.entity.ID}");
                if(index != -1)
                {
                    RemoveData(ResourceDef.EditableGroup, index);
                }
            }
            else
            {
                var transIndex = EntityMgr.Instance.GetIndexFromOriginalList(entityData.entity);
                CommLogger.Error($"[VISIBLE]: {isRemoved} {transIndex}, {entityData.entity.ID}");
                if(transIndex != -1)
                {
                    AddData(ResourceDef.EditableGroup, transIndex, entityData);
                }
            }
        }

        /// <summary>
        /// Nothing happens unless a tile in tileButtonList shows this entity. A "Layer" entity with
        /// item_separator set never updates a tile. Only the first matching tile is refreshed, and
        /// then the method returns.
        /// </summary>
        private void OnEntityUpdate(EntityData entityData)
        {
            CommLogger.Error("");
            for(int i = 0; i < tileButtonList.Count; i++)
            {
                if(entityData != null && entityData.entity != null)
                {
                    CommLogger.Error($"Update: {entityData.entity.ID}, {entityData.currentData.type}, {entityData.currentData.item_separator}");
                    if(entityData.currentData.type == "Layer" && entityData.currentData.item_separator)
                    {
                        CommLogger.Error(entityData.entity.ID + " is a separator!");
                    }
                    else if(tileButtonList[i] != null && tileButtonList[i].ItemData != null && tileButtonList[i].ItemData.entity != null && entityData.entity.ID == tileButtonList[i].ItemData.entity.ID)
                    {
                        tileButtonList[i].ItemData.currentData = null;
                        tileButtonList[i].ItemData.currentData = entityData.currentData;
                        tileButtonList[i].ItemData.currentIndex = entityData.currentIndex;
                        tileButtonList[i].ItemData.UiDataList = entityData.UiDataList;
                        // UpdateTileBottom then replaces button.ItemData with entityData itself,
                        // so the field copies above end up on the previous data object.
                        UpdateTileBottom(tileButtonList[i], entityData);

                        // The group and item positions come from what OnBindItemView recorded in
                        // GroupDictionary, not from a search of mDatas.
                        int group = GroupDictionary.Instance.OnGetGroupIndex(entityData.entity.ID);
                        int itemIndex = GroupDictionary.Instance.OnGetItemIndex(entityData.entity.ID);
                        CommLogger.Error($"{group}, {itemIndex}, {entityData.entity.ID}");
                        ChangeData(group, itemIndex);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Every item gets the same 30 by 27 size, whatever its group, index or state.
        /// </summary>
        public override UnitSize GetItemSize(int groupIndex, int itemIndex, string state)
        {
            return new UnitSize(30, 27);
        }

        /// <summary>
        /// The Contains check keeps a rebound tile from being listed twice.
        /// </summary>
        private void UpdateTileButtonList(TileButton button)
        {
            if(!tileButtonList.Contains(button))
            {
                CommLogger.Error("Add button!! " + button.ItemData.entity.ID);
                tileButtonList.Add(button);
            }
        }

        /// <summary>
        /// Missing data, entity or currentData leaves the tile unchanged.
        /// </summary>
        private void UpdateTileBottom(TileButton button, EntityData itemData)
        {
            if(itemData == null || itemData.entity == null || itemData.currentData == null)
            {
                CommLogger.Error("Itemdata is null, please check!");
                return;
            }
            CommLogger.Error($"UpdateTileBottom : {itemData?.entity?.ID}:{itemData?.currentData?.title}:{itemData?.currentData?.subtitle}");
            button.ItemData = itemData;
            // The subtitle is always the main text. Without a title, the second line gets a single
            // space, and markup and overflow settings are not touched.
            if(itemData.currentData.title == null)
            {
                button.Button.MainText = itemData.currentData.subtitle;
                button.Button.SubText1 = " ";
            }
            else
            {
                button.Button.MainText = itemData.currentData.subtitle;
                button.Button.SubText1 = itemData.currentData.title;
                TextTileBase mainTextTile = (button.Button.GetElement("MainInfo") as TextTileBase);
                if (mainTextTile != null) {
                    TextBox mainText = (mainTextTile.GetElement("MainText") as TextBox);
                    if (mainText != null) {
                        mainText.EnableMarkup = true;
                    }
                    TextBox subText1 = (mainTextTile.GetElement("SubText1") as TextBox);
                    if (subText1 != null) {
                        subText1.OverflowOption = 4;
                    }
                }
            }
            CommLogger.Error("Update: " + button.Button.MainText + ", " + button.Button.SubText1);

            if (itemData.currentData.extension != null) {
                // When extension is null, IsDisable keeps whatever value the tile already had.
                button.IsDisable = itemData.currentData.extension.Value<bool>("dim");
                CommLogger.Error($"====>>>>>>> {itemData?.entity?.ID}, {button.IsDisable} ");
            }

            // Copies the tile's position into the data. This relies on OnBindItemView setting
            // ItemIndex and GroupIndex before this call.
            itemData.itemIndex = button.ItemIndex;
            itemData.groupIndex = button.GroupIndex;
            button.OnUpdate();
            Pagination pagination = (button.Button.GetElement("AdditionalInfo3") as Pagination);
            if (pagination != null) {
                // Steps are shown only for more than one element; for example, 3 elements with
                // currentIndex 1 give TotalStep 3 and CurrentStep 1. Null Elements makes the
                // comparison false, so TotalStep becomes 0.
                if (itemData.entity.Elements?.Length > 1) {
                    pagination.TotalStep = itemData.entity.Elements.Length;
                    pagination.CurrentStep = itemData.currentIndex;
                } else {
                    pagination.TotalStep = 0;
                }
                pagination.UpdateLayout();
            }
        }

        public override void OnBindItemView(Component itemView, int groupIndex, int itemIndex)
        {
            // The indices must be in range, because this indexer does no checking. A null item is
            // logged and then left unbound.
            EntityData itemData = mDatas[groupIndex][itemIndex];
            CommLogger.Error($"[VISIBLE]: Bind : {groupIndex}:{itemIndex}:{itemData?.entity?.ID}:{itemData?.currentData?.title}: {itemData?.currentData?.subtitle}");
            if(itemData == null)
            {
                return;
            }

            if(itemView is TileButton button)
            {
                button.Focusable = true;
                button.ItemIndex = itemIndex;
                button.GroupIndex = groupIndex;
                button.LayoutParam.WidthResizePolicy  = ResizePolicyTypes.Fixed;
                button.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fit;

                // The entry is created only once per entity ID. Its index, tile and group are
                // rewritten on every bind because tiles are reused for other positions.
                if(!GroupDictionary.Instance.Contains(itemData?.entity?.ID))
                {
                    CommLogger.Error($"[VISIBLE]: Add ITEM {itemData?.entity?.ID}, {groupIndex},{itemIndex}");
                    GroupDictionary.Instance.OnCreate(itemData?.entity?.ID, groupIndex);
                }
                GroupDictionary.Instance.OnSetItemIndex(itemData?.entity?.ID, itemIndex);
                GroupDictionary.Instance.OnSetTileButton(itemData?.entity?.ID, button);
                GroupDictionary.Instance.OnSetGroupIndex(itemData?.entity?.ID, groupIndex);

                CommLogger.Error($"[VISIBLE]: BIND ITEM {itemData?.entity?.ID}, {groupIndex},{itemIndex}");

                // The list-edit entity cannot take focus while the SubMenuUtil menu is shown.
                if(itemData?.entity?.ID == ResourceDef.ListEditEntityId && SubMenuUtil.Instance.IsShow)
                {
                    CommLogger.Error("[Focus]: UnFocusable!");
                    button.Focusable = false;
                }

                UpdateTileBottom(button, itemData);

                if(itemData.entity != null)
                {
                    UpdateTileButtonList(button);
                }
            }
        }

        /// <summary>
        /// Destroyed tiles are removed from tileButtonList before they are disposed.
        /// </summary>
        public override void OnDestroyItemView(Component tile)
        {
            if(tile)
            {
                if(tile is TileButton button)
                {
                    tileButtonList?.Remove(button);
                    button.OnDestory();
                }

                tile.Dispose();
                tile = null;
            }
        }

        /// <summary>
        /// Only fromIndex is checked; toIndex is passed on as given. mDatas is left unchanged, and
        /// EventMgr receives the entity and both indices.
        /// </summary>
        public override void OnItemMoved(int groupIndex, int fromIndex, int toIndex)
        {
            if(!(fromIndex >= 0 && fromIndex < mDatas[groupIndex].Count))
            {
                CommLogger.Error($"Wrong fromIndex {fromIndex}");
                return;
            }

            var sourceData = mDatas[groupIndex][fromIndex];
            CommLogger.Error($"[MOVEITEM]: Group: {groupIndex}, Entity: {sourceData.entity}  Move: {fromIndex} ~ {toIndex}");
            EventMgr.Instance.OnEntityMoveEvent(sourceData.entity, fromIndex, toIndex);
        }

        public override bool IsNeedGroupDivider(int groupIndex)
        {
            return GroupDividerEnabled;
        }

        /// <summary>
        /// propertyMap must not already hold these keys, because Dictionary.Add throws on a
        /// duplicate key.
        /// </summary>
        public override void GetGroupDividerProperty(int groupIndex, Dictionary<string, object> propertyMap)
        {
            if(GroupDividerEnabled)
            {
                propertyMap.Add("UnitSizeHeight", 20);
                propertyMap.Add("MainColorChip", "CC_Basic200");
                propertyMap.Add("SubColorChip", "CC_Basic105");
            }
        }

        /// <summary>
        /// A group below ResourceDef.EditableGroup is rejected, so earlier groups cannot be changed
        /// through these methods. The item is appended, and one addition is reported.
        /// </summary>
        public void AddData(int groupIndex, EntityData data)
        {
            if(!(groupIndex >= ResourceDef.EditableGroup && groupIndex < mDatas.Count))
            {
                CommLogger.Error($"Group index is invalid: {groupIndex}, {mDatas.Count}");
                return;
            }
            mDatas[groupIndex].Add(data);
            NotifyDataAdded(groupIndex, 1);
        }
        /// <summary>
        /// index is not checked. List.Insert throws when index is negative or greater than the
        /// group's count.
        /// </summary>
        public void AddData(int groupIndex, int index, EntityData data)
        {
            if(!(groupIndex >= ResourceDef.EditableGroup && groupIndex < mDatas.Count))
            {
                CommLogger.Error($"Group index is invalid: {groupIndex}, {mDatas.Count}");
                return;
            }
            CommLogger.Error($"[BINDCHECK]: add data  {groupIndex}, {index}, {data.entity.ID}!!!");
            mDatas[groupIndex].Insert(index, data);
            NotifyDataInserted(groupIndex, index, false);
        }

        /// <summary>
        /// List.RemoveAt throws when index is not an existing position in the group.
        /// </summary>
        public void RemoveData(int groupIndex, int index)
        {
            if( !(groupIndex >= ResourceDef.EditableGroup && groupIndex < mDatas.Count) )
            {
                CommLogger.Error($"Group index is invalid: {groupIndex}, {mDatas.Count}");
                return;
            }
            CommLogger.Error($"[BINDCHECK]: Remove data {groupIndex}, {index}");
            mDatas[groupIndex].RemoveAt(index);
            NotifyDataRemoved(groupIndex, index, 1, false);
        }

        /// <summary>
        /// Removes the item at position 0 and appends data at the end, without any notification.
        /// The group must not be empty, or RemoveAt(0) throws. The one-argument overload reports
        /// item 0 as changed.
        /// </summary>
        public void ChangeAllSettingData(int groupIndex, int itemIndex, EntityData data)
        {
            if( !(groupIndex >= ResourceDef.EditableGroup && groupIndex < mDatas.Count) )
            {
                CommLogger.Error($"Group index is invalid: {groupIndex}, {mDatas.Count}");
                return;
            }
            mDatas[groupIndex].RemoveAt(0);
            mDatas[groupIndex].Add(data);
        }

        public void ChangeAllSettingData(int group)
        {
            if(!(group >= ResourceDef.EditableGroup && group < mDatas.Count))
            {
                CommLogger.Error($"Group index is invalid: {group}, {mDatas.Count}");
                return;
            }
            NotifyDataChanged(group, 0, 1);
        }

        /// <summary>
        /// This is the only count method that allows a null mDatas, as after Clear. GetItemCount
        /// would throw in that case.
        /// </summary>
        public override int GetGroupCount()
        {
            return mDatas != null ? mDatas.Count : 0;
        }

        /// <summary>
        /// Performs no range check. OnEntityUpdate passes positions taken from GroupDictionary.
        /// </summary>
        public void ChangeData(int group, int itemIndex)
        {
            NotifyDataChanged(group, itemIndex, 1);
        }

        public override int GetItemCount(int groupIndex)
        {
            return mDatas[groupIndex].Count;
        }

        public override void GetTitleTextProperty(int groupIndex, Dictionary<string, object> propertyMap)
        {
        }

        /// <summary>
        /// Group 0 gets the group0 style, and every other group gets group1.
        /// </summary>
        public override string GetItemViewType(int groupIndex, int itemIndex)
        {
            if (groupIndex == 0)
                return "group0";
            else
                return "group1";
        }

        /// <summary>
        /// Forgets the tiles without disposing them and detaches all three handlers. It then
        /// empties the shared list without a list notification and drops the reference.
        /// </summary>
        public void Clear()
        {
            if(tileButtonList != null)
            {
                tileButtonList.Clear();
                tileButtonList = null;
            }

            EventMgr.Instance.EntityUpdateVisibleHandlerEvent -= OnEntityVisibleUpdate;
            EventMgr.Instance.EntityUpdateHandlerEvent -= OnEntityUpdate;
            EventMgr.Instance.MoveEntityEvent -= OnMoveEntityEvent;
            ClearData(false);
            mDatas = null;
        }
        /// <summary>
        /// Only a true notify sends a reset to the list. Clear always passes false.
        /// </summary>
        private void ClearData(bool notify)
        {
            if (mDatas == null)
            {
                return;
            }
            mDatas.Clear();
            if (notify)
            {
                NotifyDataReset();
            }
        }
    }
}
