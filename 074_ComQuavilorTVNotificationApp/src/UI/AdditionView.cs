/*
 * Shows a single row made of a small icon with a text label to its right, laid out horizontally
 * and centred vertically. The constructor builds the whole tree at once; the two properties then
 * read and write the children directly, so they only work until explicit disposal releases the
 * children. UpdateLayout must run after this component is given its unit size, because that size
 * is copied onto the inner layout before it lays out.
 */
using Tizen.NUI;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;


namespace Com.Quavilor.TV.NotificationApp.UI
{
	class AdditionView : Tizen.TV.FLUX.Component.Component
    {
        internal string IconUrl { get => imageBox.ResourceUrl; set => imageBox.ResourceUrl = value; }
        internal string Text { get => textBox.Text;  set => textBox.Text = value; }

        Layout rootLayout;
        ImageBox imageBox;
        TextBox textBox;

        internal AdditionView()
        {
            // The row adds a 2-unit gap between icon and text and 2 units of bottom padding.
            rootLayout = new Layout(Tizen.TV.FLUX.Component.LayoutTypes.Horizontal);
            rootLayout.LayoutParam.ItemGap = 2;
            rootLayout.LayoutParam.Align = Tizen.TV.FLUX.Component.Aligns.CenterVertical;
            rootLayout.LayoutParam.WidthResizePolicy = Tizen.TV.FLUX.Component.ResizePolicyTypes.FitToItemParam;
            rootLayout.LayoutParam.HeightResizePolicy = Tizen.TV.FLUX.Component.ResizePolicyTypes.FitToItemParam;
            rootLayout.LayoutParam.Padding.Bottom = 2;
            Add(rootLayout);

            // The icon occupies a fixed 10x10 unit square, and FitInside keeps the whole image
            // visible within it.
            imageBox = new ImageBox()
            {
                UnitSize = new Tizen.TV.FLUX.UnitSize(10,10),
                ScaleType = ImageBox.ScaleTypes.FitInside,
            };
    
            rootLayout.Add(imageBox);

            textBox = new TextBox("C_TextBoxMultiLine_01")
            {
                UnitSize = new Tizen.TV.FLUX.UnitSize(52, 12),
                PointSize = Constant.T20,
                TextWeight = "QuavilorOneUI_500",
                ThemeTextColorPreset = "CP_Info180",
                HorizontalAlign = HorizontalAlignment.Begin,
                VerticalAlign = VerticalAlignment.Center
            };

            // Both axes use FitToLayout, so the text box takes its size from the parent layout
            // rather than from its text.
            textBox.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FitToLayout;
            textBox.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FitToLayout;

            rootLayout.Add(textBox);
        }

        protected override void Dispose(DisposeTypes type)
        {
            if (disposed)
            {
                return;
            }

            // Children are released only on explicit disposal, text box and icon first and the row
            // that holds them last; the disposed check makes repeated calls do nothing.
            if (type == DisposeTypes.Explicit)
            {
                if(textBox != null)
                {
                    textBox.Dispose();
                    textBox = null;
                }
                if(imageBox != null)
                {
                    imageBox.Dispose();
                    imageBox = null;
                }
                if(rootLayout != null)
                {
                    rootLayout.Dispose();
                    rootLayout = null;
                }
            }

            base.Dispose(type);
        }

        public override void UpdateLayout()
        {
            // The inner layout has no size of its own until this point, so calling this before
            // sizing the component lays out a zero-sized row.
            rootLayout.UnitSizeWidth = base.UnitSizeWidth;
            rootLayout.UnitSizeHeight = base.UnitSizeHeight;
            rootLayout.UpdateLayout();
        }
    }
}
