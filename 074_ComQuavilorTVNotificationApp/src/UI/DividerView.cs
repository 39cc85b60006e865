/*
 * Wraps a horizontal divider of the given width in a layout that fills its parent's width and
 * centres it, and removes and disposes that divider before the base layout is disposed.
 */
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;

namespace Com.Quavilor.TV.NotificationApp.UI
{
    internal class DividerView : Layout
    {
        private readonly Divider divider;
        /// <summary>
        /// The width is in layout units and the divider is one unit tall, so the default gives a 65
        /// by 1 line.
        /// </summary>
        public DividerView(int width=65):base(LayoutTypes.LayoutNone)
        {
            base.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParentMinIgnored;
            base.LayoutParam.Align = Aligns.Center;

            divider = new Divider("I_DividerH_Center")
            {
                UnitSize = new UnitSize(width, 1)
            };

            divider.ThemeColor["MainColor"].ColorChip = "CC_Basic140";
            this.Add(divider);
        }

        protected override void Dispose(Tizen.NUI.DisposeTypes type)
        {
            this.Remove(divider);
            divider?.Dispose();

            base.Dispose(type);
        }
    }
}
