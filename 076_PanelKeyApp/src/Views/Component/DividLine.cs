/*
 * Builds a horizontal rule: a one-unit-tall horizontal box that fills its parent's width and holds
 * a single Divider, itself one unit tall and full width, centered with no item gap.
 */
using Tizen;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;

namespace PanelKeyApp.Views.Component
{
    class DividLine : Layout
    {
        private readonly Divider divider = null;

        public DividLine() : base(LayoutTypes.HorizontalBox)
        {
            LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            UnitSizeHeight = 1;
            LayoutParam.Align = Aligns.MiddleCenter;
            LayoutParam.ItemGap = 0;
            this.divider = new Divider("I_DividerH_Center");
            divider.UnitSizeHeight = 1;
            divider.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            Add(divider);
        }
    }
}
