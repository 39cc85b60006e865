/*
 * Shows a setup preview card from the entity's UI JSON. The card has a background image, a
 * single-line title, a multi-line subtitle and an optional button in a bottom-aligned row. Create
 * builds a wrapper layout sized to the view and centres bgLayout inside it. CreateParts stacks the
 * title, the subtitle and the button row inside bgLayout. UpdateView first calls UpdateSize, which
 * swaps between landscape and portrait size sets when PortraitMode changes, then fills the text
 * and the button. currentPortraitMode is shared by UpdateSize and UnfocusedUnitSize, so the
 * reported size follows the last set of sizes applied. Focus callbacks pass focus to the button,
 * and its visibility decides Focusable.
 */
using System.IO;
using Newtonsoft.Json.Linq;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;

namespace Tizen.TV.Service.ViewPlugin
{
    /// @cond internal
    class VPSetupPreview : ViewPluginBase
    {
        /// <summary>
        /// Class id that Alloc passes to the constructor for every instance.
        /// </summary>
        public static readonly string    CLASS_ID = "SetupPreview";

        /// <summary>
        /// Text returned by Doxygen().
        /// </summary>
        public static readonly string    DOXYGEN = "This ViewPlugin is used to display preview for setup(ex: SmartThings setup).\n" +
                                                   "@Required Item : unfocused_bg_icon, title, subtitle\n" +
                                                   "@Extension : btn_text";

        /* UI definitions */
        private Layout             dummyBgLayout = null;    // dummy layout of setupTips
        /// <summary>
        /// Holds the title, the subtitle and the button row. It is centred inside dummyBgLayout.
        /// </summary>
        private Layout             bgLayout = null;    // wrapper layout of setupTips
        /// <summary>
        /// Row holding the button. It is sized like the title and aligns the button to its bottom.
        /// </summary>
        private Layout             buttonLayout = null;    
        private TextBox            title = null;
        private TextBox            subtitle = null;
        private ButtonBasicText    button = null;

        /// FV UI sizes.
        private UnitSize           myViewSize = new UnitSize(222, 26);
        /// <summary>
        /// bgLayout is 240x43, larger than the 222x26 view, and is centred in it.
        /// </summary>
        private UnitSize           totalSize = new UnitSize(240, 43);
        private UnitSize           titleSize = new UnitSize(212, 7);
        private UnitSize           subtitleSize = new UnitSize(212, 10);
        private UnitSize           buttonSize = new UnitSize(43, 8);

        /// FV PORTRAIT UI sizes.
        private UnitSize           myViewSize_Portrait = new UnitSize(162, 26);
        /// <summary>
        /// Each portrait size is 60 units narrower than its landscape size, with the same height:
        /// 240 becomes 180, 222 becomes 162 and 212 becomes 152.
        /// </summary>
        private UnitSize           totalSize_Portrait = new UnitSize(180, 43);
        private UnitSize           titleSize_Portrait = new UnitSize(152, 7);
        private UnitSize           subtitleSize_Portrait = new UnitSize(152, 10);

        /// <summary>
        /// Starts false, matching the landscape sizes set in Create. UpdateSize therefore does
        /// nothing until PortraitMode first reads true.
        /// </summary>
        private bool               currentPortraitMode = false;
        /// <summary>
        /// Recomputed on every UpdateView. It is true only when the JSON has an "extension" object
        /// with a non-empty btn_text.
        /// </summary>
        private bool               needShowButton = true;


        public VPSetupPreview(ViewPluginBase parent, string classId, string instanceId) : base(parent, classId, instanceId)
        {
            FSLogger.DebugC("");
        }

        /// <summary>
        /// Factory that builds an instance registered under CLASS_ID with the given instance id.
        /// </summary>
        public static ViewPluginBase Alloc(ViewPluginBase parent, string instanceId)
        {
            FSLogger.DebugC("Alloc : "+instanceId+" "+CLASS_ID);
            return new VPSetupPreview(parent, CLASS_ID, instanceId);
        }

        public override void Create(FluxView myView, Entity entity)
        {
            FSLogger.DebugC("Create: " + ClassID + " - " + InstanceID);
            // Set before base.Create; this class handles orientation itself in UpdateSize, which
            // runs on every Update.
            UpdateByRotation = true;

            base.Create(myView, entity);
  
            // This layout is used for setting center Align to setupPreview when si-tooltip is not used.
            dummyBgLayout = new Layout(LayoutTypes.BoxLayout);
            // The wrapper and the plugin view share myViewSize, so Aligns.Middle centres bgLayout
            // within the visible view.
            dummyBgLayout.UnitSize = myViewSize;
            MyFluxView.UnitSize = myViewSize;
            dummyBgLayout.LayoutParam.Align = Aligns.Middle;
            myView.Add(dummyBgLayout);

            // Create bg
            bgLayout = new Layout(LayoutTypes.BoxLayout);
            bgLayout.UnitSize = totalSize;
            bgLayout.LayoutParam.Align = Aligns.Middle;
            bgLayout.LayoutParam.ItemGap = 1;
            dummyBgLayout.Add(bgLayout);


            // Just update double pass
            bgLayout.UpdateLayout();
            // The inner bgLayout is updated before its wrapper, the same order UpdateSize uses
            // after a size change.
            dummyBgLayout.UpdateLayout();

            CreateParts();

            UpdateView(entity);
        }

        private void CreateParts()
        {
            // Create descriptionMessageView
            title = new TextBox("C_TextBoxSingleLine_01");
            title.UnitSize = titleSize;
            title.ThemeTextColorChip = "CC_Basic1100";
            title.TextWeight = Constant.ONEUI_700;
            title.PointSize = Constant.T40;
            title.OverflowOption = TextBox.OverflowOptions.Ellipsis;
            title.HorizontalAlign = Tizen.NUI.HorizontalAlignment.Begin;
            title.InputEnabler["Touch"] = false;
            title.InputEnabler["Tap"] = false;
            bgLayout.Add(title);

            subtitle = new TextBox("C_TextBoxMultiLine_01");
            subtitle.UnitSize = subtitleSize;
            subtitle.ThemeTextColorChip = "CC_Basic180";
            subtitle.TextWeight = Constant.ONEUI_500;
            subtitle.PointSize = Constant.T24;
            subtitle.OverflowOption = TextBox.OverflowOptions.Ellipsis;
            subtitle.HorizontalAlign = Tizen.NUI.HorizontalAlignment.Begin;
            subtitle.VerticalAlign = Tizen.NUI.VerticalAlignment.Top;
            subtitle.InputEnabler["Touch"] = false;
            subtitle.InputEnabler["Tap"] = false;
            bgLayout.Add(subtitle);

            // The row spans the title width (212 in landscape, 152 in portrait), and UpdateSize
            // resizes it together with the title.
            buttonLayout = new Layout(LayoutTypes.BoxLayout)
            {
                Name = "buttonLayout",
                UnitSize = titleSize,
            };
            buttonLayout.LayoutParam.Align = Aligns.Bottom;
            bgLayout.Add(buttonLayout);
            // Create button
            button = new ButtonBasicText("C_ButtonBasicText_01")
            {
                UnitSize = buttonSize,
                MinimumUnitSize = buttonSize,
                MaximumUnitSize = buttonSize,
            };
            button.InputEnabler["Touch"] = false;
            button.InputEnabler["Tap"] = false;
            // The label is looked up by element name; if it is missing or not a TextBox, the
            // marquee setting is skipped. Otherwise long button text scrolls instead of being cut.
            TextBox label = button.GetElement("Label") as TextBox;
            if (label != null)
            {
                label.OverflowOption = TextBox.OverflowOptions.Marquee;
            }
            buttonLayout.Add(button);

            bgLayout.UpdateLayout();
        }

        /// <summary>
        /// Disposes every element made in Create and CreateParts, including both layouts.
        /// </summary>
        private void DestroyParts()
        {
            EraseUtil.DisposeAndErase(ref button);
            EraseUtil.DisposeAndErase(ref subtitle);
            EraseUtil.DisposeAndErase(ref title);
            EraseUtil.DisposeAndErase(ref bgLayout);
            EraseUtil.DisposeAndErase(ref dummyBgLayout);
            EraseUtil.DisposeAndErase(ref buttonLayout);
        }

        public override void Destroy()
        {
            FSLogger.DebugC("Destroy " + ClassID + " - " + InstanceID);

            DestroyParts();
            EraseUtil.DisposeAndErase(ref bgLayout);
            
            base.Destroy();
        }

        public override void OnFocused(bool notifyEvent = true)
        {
            FSLogger.DebugC("OnFocused " + ClassID + " - " + InstanceID);

            base.OnFocused(notifyEvent);
            button.SetFocus();
        }

        public override void OnUnfocused(bool selected = false, bool notifyEvent = true)
        {
            FSLogger.DebugC("OnUnfocused " + ClassID + " - " + InstanceID);

            base.OnUnfocused(selected, notifyEvent);
            button.KillFocus();
        }

        public override void Update(Entity entity)
        {
            FSLogger.DebugC("Update " + ClassID + " - " + InstanceID);

            base.Update(entity);

            UpdateView(entity);
        }

        /// <summary>
        /// Applies the matching size set only when PortraitMode differs from the last applied mode,
        /// so repeated updates in the same orientation cost nothing. Example: the first update in
        /// portrait sets the view to 162x26, bgLayout to 180x43 and the title to 152x7. Inner
        /// layouts are then updated before the wrapper.
        /// </summary>
        private void UpdateSize()
        {
            if (currentPortraitMode != PortraitMode)
            {
                currentPortraitMode = PortraitMode;
                MyFluxView.UnitSize = (currentPortraitMode) ? myViewSize_Portrait : myViewSize;
                dummyBgLayout.UnitSize = (currentPortraitMode) ? myViewSize_Portrait : myViewSize;
                title.UnitSize = (currentPortraitMode) ? titleSize_Portrait : titleSize;
                subtitle.UnitSize = (currentPortraitMode) ? subtitleSize_Portrait : subtitleSize;
                buttonLayout.UnitSize = (currentPortraitMode) ? titleSize_Portrait : titleSize;
                buttonLayout.UpdateLayout();
                bgLayout.UnitSize = (currentPortraitMode) ? totalSize_Portrait : totalSize;
                bgLayout.UpdateLayout();

                // Just update double pass
                dummyBgLayout.UpdateLayout();
            }
        }

        /// <summary>
        /// Parses the current element's UIJson, resizes for orientation, then applies the image,
        /// the texts and the button state.
        /// </summary>
        private void UpdateView(Entity entity)
        {
            JObject uiObject = JObject.Parse(entity?.CurrentElement?.UIJson);

            UpdateSize();
            NoScale = true;

            string imagePath = uiObject["unfocused_bg_icon"]?.ToString();
            // The image is only set when the key is present and non-empty and differs from the
            // current one. A missing or empty key keeps the previous background.
            if (!string.IsNullOrEmpty(imagePath))
            {
                if (bgLayout.BackgroundImage != imagePath)
                {
                    FSLogger.DebugC("imagePath = " + imagePath); 
                    bgLayout.BackgroundImage = imagePath;
                }
            }
            // Missing "title" or "subtitle" keys set the text to null.
            title.Text = uiObject["title"]?.ToString();
            title.UpdateLayout();
            subtitle.Text = uiObject["subtitle"]?.ToString();
            subtitle.UpdateLayout();

            // Example: {"extension":{"btn_text":"Start"}} shows a button labelled Start and makes
            // the plugin focusable. No extension, or an empty btn_text, hides the button and makes
            // the plugin non-focusable.
            ButtonExtension ext = uiObject["extension"]?.ToObject<ButtonExtension>();
            needShowButton = ext != null && !string.IsNullOrEmpty(ext.btn_text);
            if (needShowButton)
            {
                Focusable = true;
                button.Text = ext.btn_text;
                button.Show();
                // Button focus follows the plugin's current focus, because an update can arrive
                // while the plugin is already focused.
                if (Focused)
                {
                    button.SetFocus();
                }
                else
                {
                    button.KillFocus();
                }
            }
            else
            {
                Focusable = false;
                button.Hide();
            }
            bgLayout.UpdateLayout();
        }

        /// <summary>
        /// Uses the last orientation applied by UpdateSize, not the live PortraitMode, so the
        /// result matches the sizes actually set on the view.
        /// </summary>
        public override UnitSize UnfocusedUnitSize()
        {
            return (currentPortraitMode) ? myViewSize_Portrait : myViewSize;
        }

        public override string Doxygen()
        {
            return DOXYGEN;
        }

        /// <summary>
        /// Target of the "extension" JSON object; the property name matches the JSON key btn_text.
        /// </summary>
        private class ButtonExtension
        {
            public string btn_text { get; set; }
        }
    }
    /// @endcond
}
