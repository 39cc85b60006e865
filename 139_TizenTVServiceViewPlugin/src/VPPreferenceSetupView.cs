/*
 * Shows a fixed-size card built from the entity's UI JSON: a background image, a multi-line
 * description taken from the "subtitle" key, and an optional button labelled from
 * "extension.btn_text". Create builds the outer box layout, CreateParts adds the description and
 * the button into it, and UpdateView fills them. Update runs UpdateView again for each new entity.
 * Whether the button is shown also decides whether the plugin is focusable. The focus callbacks
 * pass focus on to that button.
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
    class VPPreferenceSetupView : ViewPluginBase
    {
        /// <summary>
        /// Class id that Alloc passes to the constructor for every instance.
        /// </summary>
        public static readonly string    CLASS_ID = "PreferenceSetupView";

        /// <summary>
        /// Text returned by Doxygen().
        /// </summary>
        public static readonly string    DOXYGEN = "This ViewPlugin is used to display preview for setup(ex: SmartThings setup).\n" +
                                                   "@Required Item : unfocused_bg_icon, title, subtitle\n" +
                                                   "@Extension : btn_text";

        /* UI definitions */
        private Layout             bgLayout = null;    // wrapper layout of setupTips
        private TextBox            description = null;
        private ButtonBasicText    button = null;

        // UI sizes.
        private UnitSize           totalSize = new UnitSize(208, 44);
        /// <summary>
        /// Used as the description box size.
        /// </summary>
        private UnitSize           titleSize = new UnitSize(125, 21);
        /// <summary>
        /// Used as the size, minimum size and maximum size of the button, so the button stays 43x9
        /// whatever its text length.
        /// </summary>
        private UnitSize           buttonSize = new UnitSize(43, 9);

        /// <summary>
        /// Recomputed on every UpdateView. It is true only when the JSON has an "extension" object
        /// with a non-empty btn_text.
        /// </summary>
        private bool               needShowButton = true;


        public VPPreferenceSetupView(ViewPluginBase parent, string classId, string instanceId) : base(parent, classId, instanceId)
        {
            FSLogger.DebugC("");
        }

        /// <summary>
        /// Factory that builds an instance registered under CLASS_ID with the given instance id.
        /// </summary>
        public static ViewPluginBase Alloc(ViewPluginBase parent, string instanceId)
        {
            FSLogger.DebugC("Alloc : "+instanceId+" "+CLASS_ID);
            return new VPPreferenceSetupView(parent, CLASS_ID, instanceId);
        }

        /// <summary>
        /// Order matters: bgLayout must exist before CreateParts adds children to it, and both
        /// parts must exist before UpdateView writes text into them.
        /// </summary>
        public override void Create(FluxView myView, Entity entity)
        {
            FSLogger.DebugC("Create: " + ClassID + " - " + InstanceID);

            base.Create(myView, entity);
   
            // Create bg
            bgLayout = new Layout(LayoutTypes.BoxLayout);
            // A 208x44 box; children start 5 units from the left and 6 from the top, with a gap of
            // 3 between the description and the button.
            bgLayout.UnitSize = totalSize;
            bgLayout.LayoutParam.ItemGap = 3;
            bgLayout.LayoutParam.Padding.Left = 5;
            bgLayout.LayoutParam.Padding.Top = 6;
            myView.Add(bgLayout);

            CreateParts();

            UpdateView(entity);
        }

        private void CreateParts()
        {
            // Create descriptionMessageView
            description = new TextBox("C_TextBoxMultiLine_01");
            description.UnitSize = titleSize;
            description.ThemeTextColorChip = "CC_Basic1100";
            description.TextWeight = Constant.ONEUI_500;
            description.PointSize = Constant.T32;
            description.OverflowOption = TextBox.OverflowOptions.Ellipsis;
            description.HorizontalAlign = Tizen.NUI.HorizontalAlignment.Begin;
            // Touch and tap are switched off for the description; the button below gets the same
            // settings.
            description.InputEnabler["Touch"] = false;
            description.InputEnabler["Tap"] = false;
            bgLayout.Add(description);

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
            bgLayout.Add(button);
        }

        /// <summary>
        /// Disposes only the two children; Destroy disposes their container afterwards.
        /// </summary>
        private void DestroyParts()
        {
            EraseUtil.DisposeAndErase(ref button);
            EraseUtil.DisposeAndErase(ref description);
        }

        public override void Destroy()
        {
            FSLogger.DebugC("Destroy " + ClassID + " - " + InstanceID);

            // Children are disposed before bgLayout that holds them, and both before base.Destroy.
            DestroyParts();
            EraseUtil.DisposeAndErase(ref bgLayout);

            base.Destroy();
        }

        public override void OnFocused(bool notifyEvent = true)
        {
            FSLogger.DebugC("OnFocused " + ClassID + " - " + InstanceID);

            base.OnFocused(notifyEvent);
            // Focus is passed to the button even when UpdateView has hidden it.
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
        /// Reads the current element's UIJson and applies it to the fixed-size view. NoScale is set
        /// on every call.
        /// </summary>
        private void UpdateView(Entity entity)
        {
            JObject uiObject = JObject.Parse(entity?.CurrentElement?.UIJson);
            // The view and the box are reset to totalSize on each update, so UnfocusedUnitSize
            // reports 208x44.
            MyFluxView.UnitSize = totalSize;
            bgLayout.UnitSize = totalSize;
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

            // A missing "subtitle" key sets the text to null.
            description.Text = uiObject["subtitle"]?.ToString();
            FSLogger.DebugC("descriptionSize = " + description.UnitSizeWidth + ", " + description.UnitSizeHeight); 
            description.UpdateLayout();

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
        /// Returns whatever UpdateView last set on the view, which is totalSize.
        /// </summary>
        public override UnitSize UnfocusedUnitSize()
        {
            return MyFluxView.UnitSize;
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
