/*
 * Shows a 144x24 setup preview card with a background image, title, subtitle and an optional
 * button, all filled in from the entity's UI JSON. Create builds a fixed hierarchy, an outer
 * layout aligned top-right that holds a padded inner layout with the title, subtitle and button,
 * and then UpdateView, which Update also uses, sets the texts and images. UpdateView also decides
 * from extension.btn_text whether the button is shown and whether the plugin can take focus. Focus
 * events pass focus on to the button or take it away, and Destroy disposes the parts before the
 * inner layout and the base.
 */
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.NUI.BaseComponents;
using Newtonsoft.Json.Linq;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.NUI;

namespace Tizen.TV.Service.ViewPlugin
{
    /// <summary>
    /// This ViewPlugin is used to display preview for setup(ex: SmartThings setup).
    /// @Required Item : unfocused_bg_icon, title, subtitle
    /// @Extension : btn_text
    /// </summary>
    class VPOnNowSetupView : ViewPluginBase
    {
        public static readonly string CLASS_ID = "OnNowSetupView";
        public static readonly string DOXYGEN = "This ViewPlugin is used to display preview for setup(ex: SmartThings setup).\n@Required Item : unfocused_bg_icon, title, subtitle\n@Extension : btn_text";

        private Layout dummyBgLayout = null;
        private Layout bgLayout = null;
        private TextBox title = null;
        private TextBox subtitle = null;
        private ButtonBasicText button = null;
        /// <summary>
        /// The view and outer layout use this 24-unit height, while the inner layout uses the
        /// 36-unit totalSize; UnfocusedUnitSize reports the view size.
        /// </summary>
        private UnitSize myViewSize = new UnitSize(144, 24);
        private UnitSize totalSize = new UnitSize(144, 36);
        private UnitSize titleSize = new UnitSize(106, 6);
        private UnitSize subtitleSize = new UnitSize(136, 10);
        private UnitSize buttonSize = new UnitSize(43, 9);

        /// <summary>
        /// Recomputed on every UpdateView from the extension's button text.
        /// </summary>
        private bool needShowButton = true;

        public VPOnNowSetupView(ViewPluginBase parent, string classId, string instanceId) : base(parent, classId, instanceId)
        {
            FSLogger.DebugC("");
        }

        public static ViewPluginBase Alloc(ViewPluginBase parent, string instanceId)
        {
            FSLogger.DebugC("Alloc : %s1 %s2", instanceId, CLASS_ID);
            return new VPOnNowSetupView(parent, CLASS_ID, instanceId);
        }
        public override void Create(FluxView myView, Entity entity)
        {
            FSLogger.DebugC("Create: %s1 - %s2", ClassID, InstanceID);

            base.Create(myView, entity);

            dummyBgLayout = new Layout(LayoutTypes.HORIZONTAL)
            {
                UnitSize = myViewSize
            };
            dummyBgLayout.LayoutParam.Align = Aligns.TOP_RIGHT;
            myView.Add(dummyBgLayout);

            bgLayout = new Layout(LayoutTypes.HORIZONTAL)
            {
                UnitSize = totalSize
            };
            bgLayout.LayoutParam.Padding.Left = 5;
            bgLayout.LayoutParam.Padding.Top = 5;
            bgLayout.LayoutParam.ItemGap = 3;
            dummyBgLayout.Add(bgLayout);

            // The inner layout is laid out before the outer one, so the outer layout measures its
            // child after the padding and gap are applied.
            bgLayout.UpdateLayout();
            dummyBgLayout.UpdateLayout();

            CreateParts();
            UpdateView(entity);
        }

        private void CreateParts()
        {
            title = new TextBox("C_TextBoxSingleLine_01")
            {
                UnitSize = titleSize,
                ThemeTextColorChip = "CC_Basic1100",
                TextWeight = "QuavilorOneUI_700",
                PointSize = Constant.T28,
                OverflowOption = 2,
                HorizontalAlign = Tizen.NUI.HorizontalAlignment.Start
            };
            title.InputEnabler["Touch"] = false;
            title.InputEnabler["Tap"] = false;
            bgLayout.Add(title);

            subtitle = new TextBox("C_TextBoxMultiLine_01")
            {
                UnitSize = subtitleSize,
                ThemeTextColorChip = "CC_Basic180",
                TextWeight = "QuavilorOneUI_500",
                PointSize = Constant.T24,
                OverflowOption = 2,
                HorizontalAlign = Tizen.NUI.HorizontalAlignment.Start
            };
            subtitle.InputEnabler["Touch"] = false;
            subtitle.InputEnabler["Tap"] = false;
            bgLayout.Add(subtitle);

            // Equal minimum and maximum sizes pin the button at 43x9 whatever its text length.
            button = new ButtonBasicText("C_ButtonBasicText_01")
            {
                UnitSize = buttonSize,
                MinimumUnitSize = buttonSize,
                MaximumUnitSize = buttonSize
            };
            button.InputEnabler["Touch"] = false;
            button.InputEnabler["Tap"] = false;
            // The option is set only when the button's Label element is a TextBox; otherwise the
            // label is left alone.
            if (button.GetElement("Label") is TextBox buttonText)
            {
                buttonText.OverflowOption = 4;
            }
            bgLayout.Add(button);
        }

        /// <summary>
        /// Children are disposed before the outer layout that holds them; bgLayout is disposed
        /// separately by Destroy afterwards.
        /// </summary>
        private void DestroyParts()
        {
            EraseUtil.DisposeAndErase(ref button);
            EraseUtil.DisposeAndErase(ref subtitle);
            EraseUtil.DisposeAndErase(ref title);
            EraseUtil.DisposeAndErase(ref dummyBgLayout);
        }

        public override void Destroy()
        {
            FSLogger.DebugC("Destroy %s1 - %s2", ClassID, InstanceID);

            DestroyParts();
            EraseUtil.DisposeAndErase(ref bgLayout);
            base.Destroy();
        }

        public override void OnFocused(bool notifyEvent = true)
        {
            FSLogger.DebugC("OnFocused %s1 - %s2", ClassID, InstanceID);
            base.OnFocused(notifyEvent);
            // Focus on the plugin is handed to the button, and OnUnfocused takes it away again.
            button.SetFocus();
        }

        public override void OnUnfocused(bool selected = false, bool notifyEvent = true)
        {
            FSLogger.DebugC("OnUnfocused %s1 - %s2", ClassID, InstanceID);
            base.OnUnfocused(selected, notifyEvent);
            button.KillFocus();
        }

        public override void Update(Entity entity)
        {
            FSLogger.DebugC("Update %s1 - %s2", ClassID, InstanceID);
            base.Update(entity);
            UpdateView(entity);
        }

        private void UpdateView(Entity entity)
        {
            // The current element's UI JSON is parsed again on every update, and every field below
            // is read from this one object.
            var jsonDoc = JObject.Parse(entity?.CurrentElement?.UIJson);
            MyFluxView.UnitSize = myViewSize;
            bgLayout.UnitSize = totalSize;
            NoScale = true;

            var bgImage = jsonDoc["unfocused_bg_icon"]?.ToString();
            // The background changes only for a non-empty path that differs from the current one,
            // so a missing key keeps the last image and an unchanged path is not set again.
            if (!string.IsNullOrEmpty(bgImage) && bgLayout.BackgroundImage != bgImage)
            {
                FSLogger.DebugC("imagePath = %s1", bgImage);
                bgLayout.BackgroundImage = bgImage;
            }

            // A missing key gives null text, which clears the title; the subtitle behaves the same
            // way.
            title.Text = jsonDoc["title"]?.ToString();
            title.UpdateLayout();

            subtitle.Text = jsonDoc["subtitle"]?.ToString();
            subtitle.UpdateLayout();

            // The extension object is mapped to ButtonExtension. For example,
            // {"extension":{"btn_text":"Start"}} shows a "Start" button and makes the plugin
            // focusable, while a missing extension or empty btn_text hides the button and makes
            // the plugin unfocusable.
            var buttonExtension = jsonDoc["extension"]?.ToObject<ButtonExtension>();
            needShowButton = buttonExtension != null && !string.IsNullOrEmpty(buttonExtension.btn_text);
            if (needShowButton)
            {
                Focusable = true;

                button.Text = buttonExtension.btn_text;
                button.Show();

                // An update can arrive while the plugin already has focus, so the button's focus
                // is brought in line with it here.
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

        public override UnitSize UnfocusedUnitSize()
        {
            // Returns the view size UpdateView last set, 144x24, rather than a separate unfocused
            // size.
            return MyFluxView.UnitSize;
        }

        public override string Doxygen()
        {
            return DOXYGEN;
        }

        /// <summary>
        /// Only btn_text is mapped, and any other fields in the extension object are left out when
        /// it is converted.
        /// </summary>
        private class ButtonExtension
        {
            public string btn_text { get; set; }
        }
    }
}
