/*
 * Adapts sidebar tile data to the list. It creates a SystemTileView for types starting with
 * "Global" and a CategoryTileView for any other non-blank type. On focus gain it builds TTS text,
 * notifies the view, then notifies the tile model. Focus loss follows the same path without TTS.
 * Both delegates must be assigned by the owner before any focus event, because they are called
 * without a null check. Item dividers appear only after Global items and are given opacity 0.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Tizen.NUI.BaseComponents;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Page;
using Tizen.Tv.App.CoBA.Edenview.ResourceGUI;
using FluxComponent = Tizen.TV.FLUX.Component;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    class SideBarListBridge : FluxTileViewBridge
    {
        /// <summary>
        /// Cleared after the first focus is gained, so only that focus announces the menu prefix
        /// and item count.
        /// </summary>
        internal bool FirstFocus { get; set; } = true;

        internal Func<FluxComponent.Component, TileViewModel> GetTileViewModelByComponent;

        internal Func<int> GetTotalItemCount;

        public SideBarListBridge(IReadOnlyList<IReadOnlyList<TileViewModel>> viewData, IReadOnlyList<TileViewModel> groupList) : base (viewData, groupList)
        {
        }


        public void Dispose()
        {
        }

        internal void DiffFinished()
        {
        }

        protected override TileView CreateViewForType(string type)
        {
            FSLogger.Debug("CreateViewForType = " + type);
            // A blank type yields null, and no view is created for it.
            if (string.IsNullOrWhiteSpace(type))
            {
                return null;
            }

            SideBarItemTileView tileView = null;
            //in case of system tile
            if (type.StartsWith("Global"))
            {
                tileView=new SystemTileView("SideBarItemTileViewPreset");
            }
            else
            {
                tileView=new CategoryTileView("SideBarItemTileViewPreset");
            }

            if(tileView != null)
            {
                // Both tile kinds share one preset, fill the list's width, and take their height
                // from their resources.
                tileView.LayoutParam.WidthResizePolicy = FluxComponent.ResizePolicyTypes.FILL_TO_PARENT;
                tileView.LayoutParam.HeightResizePolicy = FluxComponent.ResizePolicyTypes.USE_RESOURCE_SIZE;
            }

            return tileView;
        }

        protected override void Tile_FocusLost(object sender, EventArgs e)
        {
            TileView tile = sender as TileView;
            if (tile == null)
            {
                return;
            }

            FSLogger.CheckTime("focus lost START");
            TileViewModel viewData = GetTileViewModelByComponent(tile) as TileViewModel;
            if (viewData != null)
            {
                FSLogger.Info("tile=" + viewData.Tile?.ID);

                tile.OnUnfocused(viewData, false);
                viewData.Tile?.InvokeUnfocused();
            }
        }

        protected override void Tile_FocusGained(object sender, EventArgs e)
        {
            TileView tile = sender as TileView;
            if (tile == null)
            {
                return;
            }

            // The focused tile is raised so its enlarged focus scale draws above its neighbours.
            tile.RaiseToTop();

            TileViewModel viewData = GetTileViewModelByComponent(tile);
            if (viewData != null)
            {
                FSLogger.Info($"tile={viewData.Tile?.ID}, FirstFocus = {FirstFocus}");

                if (FirstFocus)
                {
                    // GetTotalItemCount is called only here. A count of zero or less leaves out
                    // the item-count phrase.
                    string str = MakeTTS.MakeTtsString(viewData, TtsPlayer.Mode.LIST_FIRST, GetTotalItemCount());
                    tile.OnFocused(viewData, str);
                    FirstFocus = false;
                }
                else
                {
                    string str = MakeTTS.MakeTtsString(viewData, TtsPlayer.Mode.MOVE);
                    tile.OnFocused(viewData, str);
                }

                viewData.Tile?.InvokeFocused();
            }
            FSLogger.CheckTime("focus gained END");
        }

        public override bool IsNeedGroupDivider(int groupIndex)
        {
            // The assertion rejects the last group index. Every group returns false, so no group
            // divider is requested.
            FSLogger.Assert(groupIndex != GetGroupCount() - 1, "Error group index, it's the last group!");
            return false;
        }

        public override void GetItemDividerProperty(int groupIndex, int itemIndex, Dictionary<string, object> propertyMap)
        {
            base.GetItemDividerProperty(groupIndex, itemIndex, propertyMap);
            // Opacity 0 is added after the base has filled the map. Dictionary.Add throws if an
            // Opacity key is already present.
            propertyMap.Add("Opacity", 0.0f);
        }

        public override bool IsNeedItemDivider(int groupIndex, int itemIndex)
        {
            // True only when the item's element type starts with "Global". A missing item, element
            // or type gives false.
            return GetDataItem(groupIndex, itemIndex)?.CurrentElement?.Type?.StartsWith("Global") == true;
        }

        public override void DisposeItem(TileView view)
        {
            view.UnbindData();
            view.DisposeItem();
            view = null;
        }

        public bool IsGroupDividerVisible(int groupIndex)
        {
            FSLogger.Assert(groupIndex != GetGroupCount() - 1, "Error group index, it's the last group!");
            // The divider is visible when the next group's item has a tile. A missing item or tile
            // gives false.
            return ((GetGroupItem(groupIndex + 1)?.Tile == null) ? false : true);
        }

        protected override void BindData(TileView view, TileViewModel data)
        {
            base.BindData(view, data);
            // Every view is made fully opaque after the base binding.
            view.Opacity = 1.0f;
        }
    }
}
