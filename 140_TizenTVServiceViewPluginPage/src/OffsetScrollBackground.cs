/*
 * Keeps one background layout per tile layer inside the background scroll view. It grows or
 * shrinks that list to match the layer count and adds an optional dim layout that fills the part
 * of the window height the layers leave uncovered. UpdateLayerBackground resizes the list and then
 * calls SetDim. UpdateBackgroundScrollType records each layer's height and scroll type, and the
 * "fit" type takes its placement from the previous layer. SetDim works out the uncovered height
 * from the LayerHeight values that UpdateBackgroundScrollType stored, so the dim size depends on
 * those heights having been recorded. GetBackgroundLayer and GetCount map between list indices and
 * layouts, and Destroy disposes all of them.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.FLUX.Component;
using static Tizen.TV.FLUX.Component.ScrollView;
using Tizen.NUI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    /// <summary>
    /// OffsetScrollBackground
    /// </summary>
    internal class OffsetScrollBackground : BaseBackground
    {
        /// <summary>
        /// Entry i is the background for layer i of the list last passed to UpdateLayerBackground.
        /// </summary>
        private List<ContentLayerBackgroundLayout> layerBackgroundList = new List<ContentLayerBackgroundLayout>();
        protected Layout dimLayout = null;

        /// <summary>
        /// OffsetScrollBackground
        /// </summary>
        /// <param name="scrollView">scrollView</param>
        public OffsetScrollBackground(BaseScrollView scrollView): base(scrollView)
        {
        }
        public override void OnHighContrastChanged()
        {

        }

        private void SetBottomLayerBgColor()
        {
        }

        public void SetLayerBGColor(bool focused, int index)
        {
        }

        /// <summary>
        /// 레이어의 백그라운드 반환
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public override Layout GetBackgroundLayer(int index)
        {
            // A negative or too-large index returns null instead of throwing.
            if (layerBackgroundList.Count > index && index >= 0)
            {
                return layerBackgroundList[index];
            }

            return null;
        }

        /// <summary>
        /// Destroy
        /// </summary>
        public override void Destroy()
        {
            EraseUtil.DisposeAndErase(ref dimLayout);

            // Every layer background is disposed and the list is emptied, so later calls see zero
            // layers.
            foreach (var layer in layerBackgroundList)
            {
                layer.Dispose();
            }
            layerBackgroundList.Clear();
        }

        /// <summary>
        /// UpdateLayerBackground
        /// </summary>
        /// <param name="layerList">layerList</param>
        public override void UpdateLayerBackground(IReadOnlyList<TileViewModel> layerList, bool isDim = false)
        {
            // A null or empty list returns at once, leaving the existing backgrounds and dim
            // untouched.
            if ((layerList?.Count ?? 0) == 0)
            {
                return;
            }

            // The old dim is dropped here so that SetDim at the end rebuilds it against the new
            // layer count.
            EraseUtil.DisposeAndErase(ref dimLayout);

            if (layerList.Count > layerBackgroundList.Count)
            {
                // New layouts are appended from the current count. For example, with 2 existing
                // and 5 requested, indices 2, 3 and 4 are created. Each one is lowered below its
                // siblings in the scroll view.
                for (int i = layerBackgroundList.Count; i < layerList.Count; i++)
                {
                    var layout = new ContentLayerBackgroundLayout();
                    layerBackgroundList.Insert(i, layout);
                    bgScrollView.GetScrollView().Add(layout);
                    SetLayerBGColor(true, i);
                    layout.LowerToBottom();
                }
            }
            else if (layerList.Count < layerBackgroundList.Count)
            {
                // Layouts are removed from the end backwards so that RemoveAt indices stay valid.
                // For example, going from 5 to 2 removes indices 4, 3 and 2.
                for (int i = layerBackgroundList.Count - 1; i >= layerList.Count; i--)
                {
                    var layout = layerBackgroundList[i];
                    bgScrollView.GetScrollView().Remove(layout);
                    EraseUtil.DisposeAndErase(ref layout);
                    layerBackgroundList.RemoveAt(i);
                }
            }

            // Newly created layouts still have a LayerHeight of 0 here, so they add nothing to the
            // covered height until UpdateBackgroundScrollType sets it.
            SetDim(isDim);

            FSLogger.InfoC("LayerCount : %d1", layerBackgroundList.Count);
        }

        private int LayersUnitHeight()
        {
            // The running sum is capped at the window height. With a window unit height of 1000,
            // layers of 400 and 300 give 700. Adding a third layer of 400 reaches 1100, so 1000 is
            // returned.
            int cumSumHeight = 0;
            for (int i = 0; i < layerBackgroundList.Count; i++)
            {
                cumSumHeight += layerBackgroundList[i].LayerHeight;
                if (cumSumHeight >= VPGUIConfig.WINDOW_UNIT_HEIGHT)
                {
                    return VPGUIConfig.WINDOW_UNIT_HEIGHT;
                }                
            }

            return cumSumHeight;
        }

        /// <summary>
        /// SetDim
        /// </summary>
        /// <param name="isDim">isDim</param>
        public override void SetDim(bool isDim)
        {
            if (isDim)
            {
                // When the layers already cover the window, no dim is shown and any existing one
                // is disposed.
                if (LayersUnitHeight() >= VPGUIConfig.WINDOW_UNIT_HEIGHT)
                {
                    EraseUtil.DisposeAndErase(ref dimLayout);
                    return;
                }

                // The dim is created and added once, then only resized on later calls.
                if (dimLayout == null)
                {
                    dimLayout = new Layout(LayoutTypes.Basic)
                    {
                        ThemeBackgroundColorChip = "CC_Dim50",
                    };
                    dimLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.KeepUnitSize;
                    dimLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.SameWithMaster;
                    bgScrollView.GetScrollView().Add(dimLayout);
                }
                dimLayout.DispatchTouchEvents = false;
                dimLayout.DispatchGestureEvents = false;
                // The dim covers only the uncovered rest of the window. For example, 1000 minus
                // 700 of layers gives 300.
                dimLayout.UnitSizeHeight = VPGUIConfig.WINDOW_UNIT_HEIGHT - LayersUnitHeight();
                dimLayout.LowerToBottom();
                dimLayout.UpdateLayout();
            }
            else
            {
                EraseUtil.DisposeAndErase(ref dimLayout);
            }
        }

        /// <summary>
        /// UpdateBackgroundScrollType
        /// </summary>
        /// <param name="bgIndex">bgIndex</param>
        /// <param name="layerHeight">layerHeight</param>
        /// <param name="scrollType">scrollType</param>
        /// <param name="scrollOffset">scrollOffset</param>
        public override void UpdateBackgroundScrollType(int bgIndex, int layerHeight, string scrollType, float scrollOffset)
        {
            // An index at or past the count is ignored. A negative index is ignored by the next
            // check.
            if (layerBackgroundList.Count <= bgIndex)
            {
                return;
            }

            if (bgIndex >= 0)
            {
                var currentBgView = layerBackgroundList[bgIndex];

                if (currentBgView != null)
                {
                    // The height is stored before any scroll type is handled, because a later
                    // layer's "fit" and SetDim both read it. This also applies to unknown type
                    // strings, which change nothing else.
                    currentBgView.LayerHeight = layerHeight;
                    FSLogger.DebugC("layerHeight = %d1, layerScrollType = %s1", layerHeight, scrollType);
                    switch (scrollType)
                    {
                        case "offset":
                            SetScrollType(currentBgView, Tizen.TV.FLUX.Component.ScrollView.ScrollItemLayout.ScrollTypes.ScrollWithOffset, scrollOffset);
                            break;
                        case "top":
                            SetScrollType(currentBgView, Tizen.TV.FLUX.Component.ScrollView.ScrollItemLayout.ScrollTypes.Top, 0);
                            break;
                        case "bottom":
                            SetScrollType(currentBgView, Tizen.TV.FLUX.Component.ScrollView.ScrollItemLayout.ScrollTypes.Bottom, 0);
                            break;
                        case "fit":
                            // "Fit" is applied only from index 2 upward. At index 0 or 1 it
                            // updates the height and leaves the scroll type and offset as they
                            // were.
                            if (bgIndex > 1)
                            {
                                ContentLayerBackgroundLayout prevLayerBG;
                                if ((prevLayerBG = layerBackgroundList[bgIndex - 1]) != null)
                                {
                                    switch (prevLayerBG.ScrollType)
                                    {
                                        case Tizen.TV.FLUX.Component.ScrollView.ScrollItemLayout.ScrollTypes.Top:
                                            SetScrollType(currentBgView, Tizen.TV.FLUX.Component.ScrollView.ScrollItemLayout.ScrollTypes.Top, 0);
                                            break;
                                        case Tizen.TV.FLUX.Component.ScrollView.ScrollItemLayout.ScrollTypes.Bottom:
                                            SetScrollType(currentBgView, Tizen.TV.FLUX.Component.ScrollView.ScrollItemLayout.ScrollTypes.Bottom, 0);
                                            break;
                                        case Tizen.TV.FLUX.Component.ScrollView.ScrollItemLayout.ScrollTypes.ScrollWithOffset:
                                            // The previous layer ends at its offset plus its
                                            // height. For example, an offset of 32 and a height of
                                            // 400 give 432. With a current height of 300, the
                                            // total is 732, which is below a window of 1000, so
                                            // the layer scrolls with offset 432. A height of 700
                                            // would reach 1132, and the layer would stick to the
                                            // bottom instead.
                                            var prevBgOffset = (prevLayerBG.UnitOffset?.Height ?? 0) + prevLayerBG.LayerHeight;
                                            if ((prevBgOffset + layerHeight) >= VPGUIConfig.WINDOW_UNIT_HEIGHT)
                                            {
                                                SetScrollType(currentBgView, Tizen.TV.FLUX.Component.ScrollView.ScrollItemLayout.ScrollTypes.Bottom, 0);
                                            }
                                            else
                                            {
                                                SetScrollType(currentBgView, Tizen.TV.FLUX.Component.ScrollView.ScrollItemLayout.ScrollTypes.ScrollWithOffset, prevBgOffset);
                                            }

                                            break;
                                        // If the previous layer has any other scroll type, the
                                        // current layer keeps its own type and offset.
                                        default:
                                            break;
                                    }
                                }
                            }
                            
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Each property is written only when it differs, and UpdateLayout runs at most once, only
        /// if something changed. A null view is ignored.
        /// </summary>
        private void SetScrollType(ContentLayerBackgroundLayout bgView, ScrollItemLayout.ScrollTypes scrollType, float offset)
        {
            if (bgView == null)
            {
                return;
            }

            bool layoutUpdateNeeded = false;

            if (bgView.ScrollType != scrollType)
            {
                bgView.ScrollType = scrollType;
                layoutUpdateNeeded = true;
            }

            FSLogger.DebugC("bgView.ScrollType = %s1 UnitOffset.Height  = %f1", FSLogger.GetEnumName(bgView.ScrollType), bgView.UnitOffset?.Height ?? 0);

            // A missing UnitOffset is treated as 0, so an offset of 0 against a null offset counts
            // as unchanged.
            if ((bgView.UnitOffset?.Height ?? 0) != offset)
            {
                bgView.UnitOffset = new Vector2(0, offset);
                layoutUpdateNeeded = true;
            }

            if (layoutUpdateNeeded)
            {
                bgView.UpdateLayout();
            }
        }

        /// <summary>
        /// Returns the list index of the given background layout. It returns -1 for any other view
        /// or for a layout not in the list.
        /// </summary>
        public override int GetCount(View view)
        {
            if (view is ContentLayerBackgroundLayout)
            {
                if (layerBackgroundList.Contains(view as ContentLayerBackgroundLayout))
                {
                    return layerBackgroundList.IndexOf(view as ContentLayerBackgroundLayout);
                }
            }

            return -1;
        }
    }

    /// <summary>
    /// ContentLayerBackgroundLayout
    /// </summary>
    public class ContentLayerBackgroundLayout : ScrollItemLayout
    {
        /// <summary>
        /// ChildLayout
        /// </summary>
        public Layout ChildLayout { get; set; } = null;

        /// <summary>
        /// LayerHeight
        /// </summary>
        public int LayerHeight { get; set; } = 0;

        /// <summary>
        /// Constructor
        /// </summary>
        public ContentLayerBackgroundLayout() : base(LayoutTypes.Horizontal)
        {
            LayoutParam.WidthResizePolicy = ResizePolicyTypes.KeepUnitSize;
            LayoutParam.HeightResizePolicy = ResizePolicyTypes.SameWithSlave;
            // A new layout starts scrolling with an offset of 32 at the default layer height. Its
            // LayerHeight stays 0 until UpdateBackgroundScrollType sets it.
            ScrollType = ScrollTypes.ScrollWithOffset;
            UnitOffset = new Vector2(0, 32);
            Name = "contentLayerBackgroundFrame";
            UnitSizeHeight = VPGUIConfig.DEFAULT_LAYER_HEIGHT;
            ThemeBackgroundColorChip = "CC_BG200";
        }

        protected override void Dispose(DisposeTypes type)
        {
            // A repeated Dispose returns early instead of running cleanup twice.
            if (Disposed)
            {
                return;
            }
            if (type == DisposeTypes.Explicit)
            {
                // On explicit disposal the ChildLayout reference is cleared, but the child itself
                // is not disposed here.
                ChildLayout = null;
            }
            base.Dispose(type);
        }

    }
}
