/*
 * Adds a centred single-line title along the bottom of the image tile drawn by VPHomeImageView,
 * and shows or hides it from focus and a display mode read from the entity's home extension.
 * Create lets the base build the image first, then stacks a full-size linear layout holding a
 * hidden text box on top and calls UpdateView. Update repeats that refresh after the base one.
 * UpdateView stores the mode in titleShowAttribute, and TextTileVisibility reads it again on every
 * focus change.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.FLUX;

namespace Tizen.TV.Service.ViewPlugin
{
    internal class VPHomeImageTitleView : VPHomeImageView
    {
        /// <summary>
        /// Class identifier that Alloc passes to the base constructor for every instance made here.
        /// </summary>
        public static readonly string CLASS_ID = "ImageTitlePreview";

        public static readonly string DOXYGEN = "This ViewPlugin is used to display Image and Title.\n" +
                                               "@Required Item : focused_icon, Unfosuced_icon, title\n" +
                                               "@Extension : isLock, dim";

        private Layout titleLayout = null;
        private TextBox imageTextBox = null;

        /// <summary>
        /// Display mode, either the extension's title_display_mode or "AlwaysOn" when that is
        /// missing or blank; TextTileVisibility matches it against three known values.
        /// </summary>
        private string titleShowAttribute;

        public VPHomeImageTitleView(ViewPluginBase parent, string classId, string instanceId)
            : base(parent, classId, instanceId)
        {
            FSLogger.DebugC("");
        }

        /// <summary>
        /// Declared with new so that calling Alloc on this type builds a title view rather than the
        /// base image view.
        /// </summary>
        public static new ViewPluginBase Alloc(ViewPluginBase parent, string instanceId)
        {
            FSLogger.DebugC("Alloc : {0} {1}", instanceId, CLASS_ID);
            return new VPHomeImageTitleView(parent, CLASS_ID, instanceId);
        }

        public override void Create(FluxView myView, Tizen.TV.Service.CoBA.BPI.Entity entity)
        {
            FSLogger.DebugC("Create: {0} - {1}", ClassID, InstanceID);
            base.Create(myView, entity);


            // Sized to the whole tile and aligned to the bottom centre, so the text box inside
            // sits along the tile's lower edge.
            titleLayout = new Layout(LayoutTypes.Linear) { UnitSize = viewSize };
            titleLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParent;
            titleLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            titleLayout.LayoutParam.Align = Aligns.BottomCenter;
            myView.Add(titleLayout);

            imageTextBox = new TextBox("C_TextBoxSingleLine_01")
            {
                ThemeTextColorChip = "CC_Basic1100",
                TextWeight = "QuavilorOneUI_600",
                PointSize = Constant.T24,
                UnitSizeHeight = 5,
                HorizontalAlign = HorizontalAlignment.Center,
                VerticalAlign = VerticalAlignment.Center
            };
            imageTextBox.InputEnabler["Touch"] = false;
            imageTextBox.InputEnabler["Tap"] = false;
            // Starts hidden; the UpdateView call below applies the display mode, so the text only
            // appears if the mode and focus state allow it.
            imageTextBox.Hide();
            titleLayout.Add(imageTextBox);
            UpdateView(entity);
        }

        public override void Destroy()
        {
            FSLogger.DebugC("Destroy {0} - {1}", ClassID, InstanceID);
            // The text box is disposed before the layout that holds it, and both go before the
            // base tears down the image.
            EraseUtil.DisposeAndErase(ref imageTextBox);
            EraseUtil.DisposeAndErase(ref titleLayout);
            base.Destroy();
        }

        public override void OnFocused(bool notifyEvent = true)
        {
            FSLogger.DebugC("OnFocused {0} - {1}", ClassID, InstanceID);
            base.OnFocused(notifyEvent);
            // Runs after the base handler, so the image swap happens first and the title
            // visibility is then set for the same focus state.
            TextTileVisibility();
        }

        public override void OnUnfocused(bool selected = false, bool notifyEvent = true)
        {
            FSLogger.DebugC("OnUnfocused {0} - {1}", ClassID, InstanceID);
            base.OnUnfocused(selected, notifyEvent);
            TextTileVisibility();
        }

        private void UpdateView(Tizen.TV.Service.CoBA.BPI.Entity entity)
        {
            UIData ui_data = GetUIData(entity);
            HomeExtension extension = GetHomeExtension(ui_data);

            // A null title becomes an empty string, so the box shows no text instead of keeping
            // the previous entity's title.
            imageTextBox.Text = ui_data.title ?? string.Empty;
            titleShowAttribute = string.IsNullOrWhiteSpace(extension?.title_display_mode)
                                            ? "AlwaysOn" : extension.title_display_mode;

            // Two units narrower than the tile; for a tile 20 units wide the text box is 18 units
            // wide.
            imageTextBox.UnitSizeWidth = viewSize.Width - 2;
            titleLayout.UnitSize = viewSize;
            TextTileVisibility();
        }

        private void TextTileVisibility()
        {
            // Guards calls made before Create has built the layout and text box, since both fields
            // start as null.
            if (titleLayout == null || imageTextBox == null)
            {
                return;
            }
            // For example, "HighlightedOnly" shows the title only while focused and
            // "UnfocusedOnly" only while not. Any other mode string matches no case and leaves the
            // current visibility unchanged.
            if (Focused)
            {
                switch (titleShowAttribute)
                {
                    case "AlwaysOn":
                    case "HighlightedOnly":
                        imageTextBox.Show();
                        break;
                    case "UnfocusedOnly":
                        imageTextBox.Hide();
                        break;
                }
            }
            else
            {
                switch (titleShowAttribute)
                {
                    case "AlwaysOn":
                    case "UnfocusedOnly":
                        imageTextBox.Show();
                        break;
                    case "HighlightedOnly":
                        imageTextBox.Hide();
                        break;
                }
            }
            // Relayouts after every call, even when neither branch changed visibility.
            titleLayout.UpdateLayout();
        }

        public override void Update(Tizen.TV.Service.CoBA.BPI.Entity entity)
        {
            base.Update(entity);
            // Runs after the base refresh, so the title width is taken from viewSize as it stands
            // once the image side has been updated.
            UpdateView(entity);
        }

        public override string Doxygen()
        {
            return DOXYGEN;
        }
    }
}
