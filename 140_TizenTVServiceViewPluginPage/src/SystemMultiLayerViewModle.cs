using System;
using System.Collections.Generic;
using Tizen.TV.FLUX;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    /// <summary>
    /// Multi Layer View Model이 Layer or BOX에 따라 Prewiew or Main List 마다 있기 때문에 관리 해 주는 클래스
    /// </summary>
    internal class SystemMultiLayerViewModel : ListViewModel
    {
        /// <summary>
        /// Handed to the page model by CreateViewModel as its SyncRange.
        /// </summary>
        private static readonly int syncRange = 1;

        private readonly NewPageModel edenModel;

        /// <summary>
        /// TopMenu view Model
        /// </summary>
        private MultiLayerViewModel topMenuViewModel;

        /// <summary>
        /// Preview view Model
        /// </summary>
        private MultiLayerViewModel currentPreivewModel;

        /// <summary>
        /// Preview Tile
        /// </summary>
        private Tile currentPreviewTile = null;

        /// <summary>
        /// TopMenu Tile
        /// </summary>
        private Tile currentTopMenuTile = null;

        /// <summary>
        /// Main List의 Data를 Layer 단위로 저장 해 놓는 곳
        /// </summary>
        private readonly Dictionary<Tile, MultiLayerViewModel> layerDic = new Dictionary<Tile, MultiLayerViewModel>();

        /// <summary>
        /// System MultiLayer View Model constructor
        /// </summary>
        /// <param name="model">Page model</param>
        public SystemMultiLayerViewModel(NewPageModel model) : base(model)
        {
            // Kept as NewPageModel so the observer and SyncRange calls are available; the same
            // object is also passed to the base.
            edenModel = model;
            // The top-menu model is created once here and only re-rooted later, unlike preview
            // models, which are cached per tile.
            topMenuViewModel = new MultiLayerViewModel(edenModel);
            // Registered so the top-menu model follows page model changes; OnDestroy removes it
            // again.
            edenModel.AddObserver(topMenuViewModel);
        }

        /// <summary>
        /// Preload해서 layer에 저장하는 함수
        /// if preload한 model이 없으면 만들어 준다
        /// </summary>
        /// <param name="parentTile">Preload할 Tile</param>
        /// <param name="showInterval">Preview interval</param>
        public MultiLayerViewModel PreloadParentTile(Tile parentTile, bool showInterval)
        {
            // Tile IDs are read with ?. so logging never throws on a null tile.
            FSLogger.DebugC("Preloading " + parentTile?.ID);
            // Cache hit returns the existing model, so showInterval only applies when a tile's
            // model is first built.
            MultiLayerViewModel preLoadViewModel = layerDic.GetOrDefault(parentTile, null);

            if (preLoadViewModel == null)
            {
                FSLogger.DebugC("Preloading " + parentTile?.ID + " reinitializing");
                // If the calls below throw InvalidOperationException, nothing is cached and the
                // method may return null or a model that was never added to the cache.
                try
                {
                    // SetShowInterval and SetRoot run before AddObserver, so model notifications
                    // reach the new model only after it is fully set up.
                    preLoadViewModel = new MultiLayerViewModel(edenModel);
                    preLoadViewModel.SetShowInterval(showInterval);
                    preLoadViewModel.SetRoot(parentTile);
                    edenModel.AddObserver(preLoadViewModel);
                    // Add throws on a duplicate key; the lookup above keeps each tile to one
                    // cached model.
                    layerDic.Add(parentTile, preLoadViewModel);
                }
                catch (InvalidOperationException ioe)
                {
                    FSLogger.Exception(ioe);
                }
            }

            FSLogger.DebugC("Preloading " + parentTile?.ID + " done");
            return preLoadViewModel;
        }

        /// <summary>
        /// PreivewTile에 따라 PreviewViewModel을 바꾸기 위한 함수
        /// </summary>
        /// <param name="tile">Preview 할 Tile</param>
        /// <param name="showInterval">Preview interval</param>
        public void SetPreviewTile(Tile tile, bool showInterval = false)
        {
            // A null tile leaves the current preview tile and model unchanged.
            if (tile == null)
            {
                FSLogger.ErrorC("current tile is null");
                return;
            }

            FSLogger.DebugC("currentTile = " + tile.ID);
            // The tile is compared by reference; reselecting the same tile skips the cache lookup.
            if (currentPreviewTile != tile)
            {
                currentPreviewTile = tile;
                // May be null if creation failed, and GetViewModel(preview) then returns null.
                currentPreivewModel = PreloadParentTile(currentPreviewTile, showInterval);
            }

            FSLogger.DebugC("done");
        }

        /// <summary>
        /// ClassID에 topmenu가 들어 있는 group의 Tile을 TopMenu Tile로 설정하는 함수
        /// </summary>
        public bool SetTopMenuTile()
        {
            // Only the first group whose tile ClassID contains "topmenu" is used, and the match is
            // case-sensitive.
            for (int i = 0; i < groups.Count; i++)
            {
                if (groups[i].Tile?.ClassID?.Contains("topmenu") == true)
                {
                    FSLogger.DebugC("ClassID  = " + groups[i].Tile.ClassID);
                    // Re-rooting happens only when the matching tile changes, so repeated calls
                    // keep the current root.
                    if (currentTopMenuTile != groups[i].Tile)
                    {
                        currentTopMenuTile = groups[i].Tile;
                        topMenuViewModel.SetRoot(currentTopMenuTile);
                    }

                    // Returns true even when the tile was already set; false means no group
                    // matched and the old top-menu tile is kept.
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Type에 따라서 MultiLayerViewModel을 반환하기 위한 함수
        /// </summary>
        /// <param name="type">Layer Type(Preview or TopMenu)</param>
        /// <returns>MultiLayerViewModel</returns>
        public ListViewModel GetViewModel(SystemLayerType type)
        {
            switch (type)
            {
                case SystemLayerType.preview:
                    return currentPreivewModel;
                case SystemLayerType.topmenu:
                    return topMenuViewModel;
            }

            // Returns null for any other enum value.
            return null;
        }

        /// <summary>
        /// 저장 되 있는 MultiLayerViewModel을 제거 하는 함수
        /// withCurrent가 false이면 현재 Tile은 그대로 유지
        /// </summary>
        private void DestroyPreviewModels(bool withCurrent = true)
        {
            if (withCurrent)
            {
                // Each model is unregistered before Destroy so the page model stops notifying it.
                foreach (var item in layerDic)
                {
                    edenModel.RemoveObserver(item.Value);
                    item.Value.Destroy();
                }

                layerDic.Clear();
            }
            else
            {
                // Keys are gathered first because the dictionary cannot be changed while it is
                // being enumerated.
                List<Tile> removeKeys = new List<Tile>();
                foreach (var item in layerDic)
                {
                    // Keeps the model of the current preview tile; with no current tile every
                    // entry is removed.
                    if (item.Key != currentPreviewTile)
                    {
                        removeKeys.Add(item.Key);
                        edenModel.RemoveObserver(item.Value);
                        item.Value.Destroy();
                    }
                }

                foreach (var key in removeKeys)
                {
                    layerDic.Remove(key);
                }
            }
        }

        /// <summary>
        /// SystemMultiLayerViewModel을 제거 하기 위한 함수
        /// </summary>
        public void OnDestroy()
        {
            // Cleared and unregistered before Destroy, the same order used for preview models.
            topMenuViewModel.Clear();
            edenModel.RemoveObserver(topMenuViewModel);
            topMenuViewModel.Destroy();
            // Destroys preview models while currentPreviewTile and currentPreivewModel still refer
            // to them.
            DestroyPreviewModels(true);
        }

        /// <summary>
        /// PreviewModel 데이터를 지우기 위한 함수
        /// </summary>
        public void ClearPreviewModelData(bool withCurrent = true)
        {
            // Resets the current tile first, so a later SetPreviewTile with the same tile builds a
            // new model.
            if (withCurrent)
            {
                currentPreviewTile = null;
                currentPreivewModel = null;
            }

            // With withCurrent false, the current preview tile's model stays cached and current.
            DestroyPreviewModels(withCurrent);
        }

        /// <summary>
        /// SystemLayerType에 따라 Tile을 반환하는 함수
        /// </summary>
        /// <param name="type">SystemLayerType(Preview or TopMenu)</param>
        /// <returns>Tile</returns>
        public Tile GetTile(SystemLayerType type)
        {
            switch (type)
            {
                case SystemLayerType.preview:
                    return currentPreviewTile;

                case SystemLayerType.topmenu:
                    return currentTopMenuTile;
            }

            return null;
        }

        public Tile GetCurrentTile()
        {
            return null;
        }

        public void SyncViewModel()
        {
        }

        public void RemoveViewModel()
        {
        }

        /// <summary>
        /// Returns the index of the first group holding an item whose children include the visible
        /// tile, or -1 if none do.
        /// </summary>
        public int FindTileGroupCount(Tile tile)
        {
            for (int group = 0; group < items.Count; group++)
            {
                for (int item = 0; item < items[group].Count; item++)
                {
                    IReadOnlyList<Tile> children = refModel.GetChildren(items[group][item].Tile);

                    // Null children are treated as empty because a null Count fails the
                    // comparison.
                    for (int index = 0; index < children?.Count; index++)
                    {
                        if (children[index] == tile && children[index].IsVisible())
                        {
                            // Assumes groups and items share indexes for the group name in the
                            // log.
                            FSLogger.DebugC("ref Item : " + groups[group].Tile.ClassID + " == FocusTile: " + tile.ID + ", GroupCount : " + group);
                            return group;
                        }
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Model과 ViewModel을 동기화 하기 위한 해당 Logic을 스킵하기 위한 함수
        /// </summary>
        public void CreateViewModel()
        {
            // Sets the page model's SyncRange to syncRange (1).
            edenModel.SyncRange = syncRange;
        }

        public void Reset()
        {
            OnDataChanged();
        }
    }

    // SystemLayerType (the Type handed to SystemMultiLayerViewModel) is declared once, with `none`, in ViewPluginWorkSpace.cs.

    /// <summary>
    /// SystemMultiLayerViewModel 에 Command를 넘길 때 사용하는 class
    /// </summary>
    internal class CommandArgs
    {
        /// <summary>
        /// Meaning of the parameters depends on the command; param2 is optional and defaults to
        /// null.
        /// </summary>
        internal object param1;
        internal object param2;

        internal CommandArgs(object param1, object param2 = null)
        {
            this.param1 = param1;
            this.param2 = param2;
        }
    }
}
