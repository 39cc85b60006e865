/*
 * Keeps one background Layout per tile layer inside the scroll view's background layout.
 * UpdateLayerBackground grows or shrinks this list so that its length follows the layer list it is
 * given. Each list position matches a layer index, so GetBackgroundLayer and GetCount map between
 * an index and its Layout. SetLayerBGColor applies colors by index when a layer is created and
 * again for every layer on a high-contrast change. Destroy disposes all layers before calling the
 * base class.
 */
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.UIFW.UIConfig;

using static Tizen.TV.Service.CoBA.Common.LogTagName;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    /// <summary>
    /// AutoScrollBackground
    /// </summary>
    internal class AutoScrollBackground : BaseBackground
    {
        /// <summary>
        /// layerBackgroundList
        /// </summary>
        private List<Layout> layerBackgroundList = new List<Layout>();

        /// <summary>
        /// AutoScrollBackground
        /// </summary>
        /// <param name="scrollView"></param>
        public AutoScrollBackground(BaseScrollView scrollView) : base(scrollView)
        {

        }

        /// <summary>
        /// OnHighContrastChanged
        /// </summary>
        public override void OnHighContrastChanged()
        {
            CoBA.Common.FSLogger.DebugC("ContentLayerBackground.OnHighContrastChanged", D_CHANGECONTEXT, D_PROCESSINFO, D_REASONCODE);

            // Reapplies the focused color to each existing layer first, then forces the last layer
            // transparent, and calls the base class last.
            for (int i = 0; i < layerBackgroundList.Count; i++)
            {
                SetLayerBGColor(true, i);
            }
            SetBottomLayerBgColor();

            base.OnHighContrastChanged();
        }

        /// <summary>
        /// Only the last entry, the layer with the highest index, is touched; an empty list or a
        /// null entry leaves everything unchanged.
        /// </summary>
        private void SetBottomLayerBgColor()
        {
            if (layerBackgroundList.Count > 0)
            {
                Layout bottomLayer = layerBackgroundList[layerBackgroundList.Count - 1];
                if (bottomLayer != null)
                {
                    bottomLayer.BackgroundColor = Color.Transparent;
                }
            }
        }

        /// <summary>
        /// SetLayerBGColor
        /// </summary>
        /// <param name="focused"></param>
        /// <param name="index"></param>
        public void SetLayerBGColor(bool focused, int index)
        {
            // Callers must pass index >= 0; only indexes at or beyond the end of the list are
            // screened out here.
            if (layerBackgroundList.Count > index)
            {
                var bg = layerBackgroundList[index];
                if (bg != null)
                {
                    // The color is picked by index parity, e.g. index 3 takes the odd branch; the
                    // unfocused check below can then override indexes 0 and 1.
                    switch (index % 2)
                    {
                        case 0:
                            bg.BackgroundColor = Color.Transparent;
                            break;
                        case 1:
                            bg.BackgroundColor = Color.Transparent;
                            break;
                    }

                    if (!focused)
                    {
                        if (index == 0 || index == 1)
                        {
                            bg.BackgroundColor = Color.Transparent;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// GetBackgroundLayer
        /// </summary>
        /// <param name="index"></param>
        public override Layout GetBackgroundLayer(int index)
        {
            // Both bounds are checked, so -1, or 3 for a three-item list, returns null instead of
            // throwing.
            if (layerBackgroundList.Count > index && index >= 0)
            {
                return layerBackgroundList[index];
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Destroy
        /// </summary>
        public override void Destroy()
        {
            // Every layer is disposed before the list is cleared, so later lookups return null or
            // -1 and the next UpdateLayerBackground rebuilds from index 0.
            foreach (var temp in layerBackgroundList)
            {
                temp.Dispose();
            }
            layerBackgroundList.Clear();

            base.Destroy();
        }

        /// <summary>
        /// GetCount
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        public override int GetCount(View view)
        {
            // Returns the position of the view in the layer list, or -1 when the view is not a
            // Layout or is not one of these layers.
            Layout item = view as Layout;
            if (item != null)
            {
                if (layerBackgroundList.Contains(item))
                {
                    return layerBackgroundList.IndexOf(item);
                }
            }
            return -1;
        }

        /// <summary>
        /// UpdateLayerBackground
        /// </summary>
        /// <param name="layerList"></param>
        public override void UpdateLayerBackground(IReadOnlyList<TileViewModel> layerList, bool isDim = false)
        {
            // A null or empty layer list returns early, so the existing layers are kept rather
            // than removed.
            if ((layerList?.Count ?? 0) == 0)
            {
                return;
            }

            // Example: with 3 layers and 5 tiles, indexes 3 and 4 are created; with 5 layers and 2
            // tiles, indexes 4, 3 and 2 are removed in that order.
            if (layerList.Count > layerBackgroundList.Count)
            {
                for (int i = layerBackgroundList.Count; i < layerList.Count; i++)
                {
                    Layout layer = new Layout((LayoutTypes.Horizontal));
                    layer.Name = "contentLayerBackgroundFrame";
                    layer.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
                    layer.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FitToChildren;
                    layer.ThemeBackgroundColorChip = "CC_BG200";
                    layer.UnitSizeHeight = VPGUIConfig.DEFAULT_LAYER_HEIGHT;
                    layer.UpdateLayout();
                    // Because i starts at Count, inserting at i appends. The layer must be in the
                    // list before SetLayerBGColor, which looks it up by index.
                    layerBackgroundList.Insert(i, layer);
                    ((Container)bgScrollView.GetBGLayout()).Add(layer);//add Layout
                    SetLayerBGColor(true, i);
                    layer.LowerToBottom();
                }
            }
            else if (layerList.Count < layerBackgroundList.Count)
            {
                // Walks downward from the end so that RemoveAt(i) never shifts an index the loop
                // has yet to visit.
                for (int i = layerBackgroundList.Count - 1; i >= layerList.Count; i--)
                {
                    Layout temp = layerBackgroundList[i];
                    ((Container)bgScrollView.GetBGLayout()).Remove(temp);
                    EraseUtil.DisposeAndErase(ref temp);
                    layerBackgroundList.RemoveAt(i);
                }
            }

            CoBA.Common.FSLogger.InfoC("LayerCount : %d1", layerBackgroundList.Count, D_CHANGECONTEXT, D_PROCESSINFO, D_REASONCODE);
        }
    }
}
