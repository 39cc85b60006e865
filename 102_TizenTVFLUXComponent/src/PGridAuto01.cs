/*
 * Builds the element tree for the auto grid preset: a root layout for unit-size information, a
 * main root, and a clipping root that holds the scrollable list and two scroll shadows, plus a
 * scroll bar. It also sets the list's spacing values and supplies the group divider the list asks
 * for through OnCreateGroupDivider.
 */
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// PGridAuto
    /// </summary>
    internal class PGridAuto01 : ListPresetBase
    {
        ///<summary>
        /// Constructor.
        ///</summary>
        public PGridAuto01()
        {
            Initialize();
        }

        /// <summary>
        /// Initialize Differ Property.
        /// </summary>
        void Initialize()
        {
            //[0] RootLayout : Used as UnitSize information
            RootLayout = new Layout();
            RootLayout.LayoutParam.Rearrange = RearrangeRules.Off;
            RootLayout.LayoutParam.Align = Aligns.TopLeft;
            AddToElementTree("1", RootLayout, "RootLayout");

            //[1] MainRoot
            MainRoot = new ComponentBase();
            AddToElementTree("1-1", MainRoot, "MainRoot");

            //[2] ClipRoot
            ClipRoot = new ComponentBase();
            // Clips the list and shadows keyed under this node to its bounding box; the scroll
            // bar's key '1-2' lies outside this '1-1-1' branch.
            ClipRoot.ClippingMode = Tizen.NUI.ClippingModeType.ClipToBoundingBox;
            AddToElementTree("1-1-1", ClipRoot, "ClipRoot");

            //[3] List
            List = new ScrollableBase();
            List.Preset = this;
            List.TitleGap = 1;
            List.GroupLayoutGap = 1;
            List.GroupDividerSpace = 11;
            List.ColumnGap = 1;
            // Rows are 5 apart here, wider than the row gap of 1 in the auto list preset.
            List.RowGap = 5;
            // Copies the root layout's padding into the list margin once, at build time, with each
            // side cast to ushort.
            List.Margin = new Extents((ushort)RootLayout.LayoutParam.Padding.Left, (ushort)RootLayout.LayoutParam.Padding.Right, (ushort)RootLayout.LayoutParam.Padding.Top, (ushort)RootLayout.LayoutParam.Padding.Bottom);
            AddToElementTree("1-1-1-1", List, "List");

            //[4] Shadow
            ScrollShadow1 = new ScrollShadow();
            AddToElementTree("1-1-1-2", ScrollShadow1, "ScrollShadow1");
            ScrollShadow2 = new ScrollShadow();
            AddToElementTree("1-1-1-3", ScrollShadow2, "ScrollShadow2");

            //[5] ScrollBar
            ScrollBar = new ScrollBar();
            ScrollBar.Opacity = 0;
            AddToElementTree("1-2", ScrollBar, "ScrollBar");
        }

        internal override Divider OnCreateGroupDivider(int groupIndex)
        {
            // Each call returns a new 11 by 1 unit divider, the same 11 as GroupDividerSpace,
            // whatever the group index is.
            Divider divider = new Divider("DividerAuto");

            divider.Name = "Divider";
            divider.UnitSizeWidth = 11;
            divider.UnitSizeHeight = 1;
            divider.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            divider.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;

            return divider;
        }
    }
}
