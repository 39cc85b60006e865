/*
 * Implements a button that shows a title label and, optionally, an icon. Each public bindable
 * property forwards its new value through a private setter onto the matching part of
 * buttonBasicPreset: the Label, the Icon or the LayoutFlexH layout. For preset
 * "C_ButtonBasicText_02", Initialize precomputes fixWidth, the horizontal space taken by the icon,
 * the layout padding and the item gap. PreUpdateLayout then sizes the label from that value: full
 * width minus padding when there is no icon URL, otherwise clamped by UpdateLabelWidth. Setting
 * the icon URL, or the text on that preset, calls UpdateLayout so the sizing can be redone.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Button with only title label
    /// </summary>
    public class ButtonBasicText : ButtonBase
    {
        /// <summary>
        /// Consturct the ButtonBasicText. with only title label
        /// </summary>
        /// <param name="presetName">Preset Name</param>
        /// <param name="name">Button Name</param>
        public ButtonBasicText(string presetName = "C_ButtonBasicText_01", string name = null) : base(presetName, name)
        {
            // Initialize reads presetName and buttonBasicPreset, so it is called only here, after
            // the base constructor has run.
            Initialize();
        }

        /// <summary>
        /// Consturct the ButtonBasicText
        /// </summary>
        /// <param name="presetName">Preset Name</param>
        /// <param name="name">Button Name</param>
        /// <param name="capsuleType">Button CapsuleType which is defined in ButtonBase</param>
        public ButtonBasicText(string presetName, string name, CapsuleTypes capsuleType) : base(presetName, name, capsuleType)
        {
            // Same as the other constructor; capsuleType is only handed to the base class.
            Initialize();
        }

        /// <summary>
        /// The Button Text which shown on ButtonBasicText 
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public string Text { get { return (string)GetValue(TextProperty); } set { SetValue(TextProperty, value); } }
        #region Command and Value Function for BindableProperty for Text
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(ButtonBasicText), default(string), propertyChanged: (bindable, oldValue, newValue) =>
        {
            // The change callback keeps no copy of its own; it writes the value straight onto the
            // preset label through privateText.
            var view = bindable as ButtonBasicText;
            view.privateText = (string)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            // When no Text value has been set, this reads the label's current text. Text therefore
            // reports what the preset label already shows, or null if there is no label.
            var view = bindable as ButtonBasicText;
            return view.privateText;
        });

        /// <summary>
        /// The boolean for turn on/off the view's markup processing.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public bool TextBoxEnableMarkup { set { SetValue(TextBoxEnableMarkupProperty, value); } }
        #endregion
        #region Command and Value Function for BindableProperty for EnableMarkup
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TextBoxEnableMarkupProperty = BindableProperty.Create("TextBoxEnableMarkup", typeof(bool), typeof(ButtonBasicText), default(bool), propertyChanged: (bindable, oldValue, newValue) =>
        {
            // Only a setter exists for TextBoxEnableMarkup; the flag is pushed onto the label and
            // ignored when the preset or label is missing.
            var view = bindable as ButtonBasicText;
            view.privateTextBoxEnableMarkup = (bool)newValue;
        });
        #endregion
        /// <summary>
        /// Set the property to Icon of the ButtonBasicText
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public Dictionary<string, object> IconPropertyMap { set { SetValue(IconPropertyMapProperty, value); } }
        #region Command and Value Function for BindableProperty for IconPropertyMap
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty IconPropertyMapProperty = BindableProperty.Create("IconPropertyMap", typeof(Dictionary<string, object>), typeof(ButtonBasicText), default(Dictionary<string, object>), propertyChanged: (bindable, oldValue, newValue) =>
        {
            // The map is passed through as is; privateIconPropertyMap filters out keys the icon
            // does not allow.
            var view = bindable as ButtonBasicText;
            view.privateIconPropertyMap = (Dictionary<string, object>)newValue;
        });
        #endregion
        /// <summary>
        /// Set the property to Label of the ButtonBasicText
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public Dictionary<string, object> LabelPropertyMap { set { SetValue(LabelPropertyMapProperty, value); } }
        #region Command and Value Function for BindableProperty for LabelPropertyMap
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty LabelPropertyMapProperty = BindableProperty.Create("LabelPropertyMap", typeof(Dictionary<string, object>), typeof(ButtonBasicText), default(Dictionary<string, object>), propertyChanged: (bindable, oldValue, newValue) =>
        {
            var view = bindable as ButtonBasicText;
            // Filtered the same way as the icon map, but against the label's allowed keys.
            view.privateLabelPropertyMap = (Dictionary<string, object>)newValue;
        });
        #endregion

        /// <summary>
        /// Set the Aligns of Icon and Text align in ButtonBasicText.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public Aligns InfoAreaAlignment { set { SetValue(InfoAreaAlignmentProperty, value); } }
        #region Command and Value Function for BindableProperty for Aligns
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty InfoAreaAlignmentProperty = BindableProperty.Create("InfoAreaAlignment", typeof(Aligns), typeof(ButtonBasicText), default(Aligns), propertyChanged: (bindable, oldValue, newValue) =>
        {
            // The alignment is written into the horizontal flex layout's parameters; it has no
            // effect when LayoutFlexH is absent.
            var view = bindable as ButtonBasicText;
            view.privateInfoAreaAlignment = (Aligns)newValue;
        });
        #endregion

        /// <summary>
        /// Set the distance between text and icon in ButtonBasicText. The default value is 0.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public int InfoAreaItemGap { set { SetValue(InfoAreaItemGapProperty, value); } }
        #region Command and Value Function for BindableProperty for ItemGap
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty InfoAreaItemGapProperty = BindableProperty.Create("InfoAreaItemGap", typeof(int), typeof(ButtonBasicText), default(int), propertyChanged: (bindable, oldValue, newValue) =>
        {
            // The gap goes to the same flex layout parameters as the alignment; the bindable
            // default is 0.
            var view = bindable as ButtonBasicText;
            view.privateInfoAreaItemGap = (int)newValue;
        });
        #endregion

        /// <summary>
        /// The Button URL which shown on ButtonBasicText
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public string IconResourceURL { get { return (string)GetValue(IconResourceURLProperty); } set { SetValue(IconResourceURLProperty, value); } }
        #region Command and Value Function for BindableProperty for Icon resource
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty IconResourceURLProperty = BindableProperty.Create("IconResourceURL", typeof(string), typeof(ButtonBasicText), default(string), propertyChanged: (bindable, oldValue, newValue) =>
        {
            // The setter of privateIconResourceURL also shows or hides the icon, realigns the
            // label and calls UpdateLayout.
            var view = bindable as ButtonBasicText;
            view.privateIconResourceURL = (string)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            // When unset, the value reported is the icon's current resource URL, or null without
            // an icon.
            var view = bindable as ButtonBasicText;
            return view.privateIconResourceURL;
        });
        #endregion

        #region private
        /// <summary>
        /// Width reserved beside the label for the icon, the layout padding and the gap. It is
        /// computed only for preset "C_ButtonBasicText_02" and stays 0 for other presets.
        /// </summary>
        private int fixWidth = 0;

        private string privateText
        {
            get
            {
                // Returns null when either the preset or its label is missing.
                return buttonBasicPreset?.Label?.Text;
            }
            set
            {
                if (buttonBasicPreset?.Label != null)
                {
                    buttonBasicPreset.Label.Text = value;
                    // Only this preset calls UpdateLayout on a text change, because its label
                    // width is clamped to the measured text width.
                    if(presetName == "C_ButtonBasicText_02")
                    {
                        UpdateLayout();
                    }
                }
            }
        }
        private bool privateTextBoxEnableMarkup
        {
            set
            {
                if (buttonBasicPreset?.Label != null)
                {
                    buttonBasicPreset.Label.EnableMarkup = value;
                }
            }
        }
        private Dictionary<string, object> privateIconPropertyMap
        {
            set
            {
                // A null map is ignored, so nothing is reset.
                if (value == null) return;
                if (buttonBasicPreset.Icon != null)
                {
                    // The loop enumerates a copy so that keys can be removed from value without
                    // changing the collection being iterated.
                    foreach (var i in new List<KeyValuePair<string, object>>(value))
                    {
                        if (!buttonBasicPreset.Icon.CanBeChanged(i.Key))
                        {
                            // Disallowed keys are removed from the caller's own dictionary, so the
                            // map passed in is altered as well.
                            value.Remove(i.Key);
                        }
                    }
                    buttonBasicPreset.Icon.SetProperty(value);
                }
            }
        }
        private Dictionary<string, object> privateLabelPropertyMap
        {
            set
            {
                // Null is ignored here too; the filtering that follows matches the icon map.
                if (value == null) return;
                if (buttonBasicPreset.Label != null)
                {

                    foreach (var i in new List<KeyValuePair<string, object>>(value))
                    {
                        if (!buttonBasicPreset.Label.CanBeChanged(i.Key))
                        {
                            // As with the icon map, the caller's dictionary loses the keys the
                            // label refuses.
                            value.Remove(i.Key);
                        }
                    }
                    buttonBasicPreset.Label.SetProperty(value);
                }
            }
        }
        private Aligns privateInfoAreaAlignment
        {
            set
            {
                // Without a horizontal flex layout, the alignment is silently dropped.
                if (buttonBasicPreset.LayoutFlexH != null)
                {
                    buttonBasicPreset.LayoutFlexH.LayoutParam.Align = value;
                }
            }
        }
        private int privateInfoAreaItemGap
        {
            set
            {
                if (buttonBasicPreset.LayoutFlexH != null)
                {
                    // Like the alignment, the gap is dropped when LayoutFlexH is absent.
                    buttonBasicPreset.LayoutFlexH.LayoutParam.ItemGap = value;
                }
            }
        }
        private string privateIconResourceURL
        {
            get
            {
                return buttonBasicPreset.Icon?.ResourceUrl;
            }
            set
            {
                if (buttonBasicPreset.Icon != null)
                {
                    buttonBasicPreset.Icon.ResourceUrl = value;
                    // The label is looked up by the element name "Label", not through
                    // buttonBasicPreset.Label, and may be null.
                    TextBox label = GetElement("Label") as TextBox;
                    // The check runs after the assignment, so both a null URL and an empty URL
                    // hide the icon.
                    if (string.IsNullOrEmpty(buttonBasicPreset.Icon.ResourceUrl))
                    {
                        buttonBasicPreset.Icon.Hide();
                        if (label != null)
                        {
                            // With no icon, the text is centered across the button.
                            label.HorizontalAlign = HorizontalAlignment.Center;
                        }
                    }
                    else
                    {
                        buttonBasicPreset.Icon.Show();
                        if (label != null)
                        {
                            // With an icon, the text starts at the beginning edge so it sits
                            // beside the icon.
                            label.HorizontalAlign = HorizontalAlignment.Begin;
                        }
                    }
                    // Relayout runs for any URL change on any preset, unlike the text setter.
                    UpdateLayout();
                }
            }
        }
        private void Initialize()
        {
            // Other presets skip this, and fixWidth stays 0.
            if(presetName == "C_ButtonBasicText_02")
            {
                if(buttonBasicPreset.Icon != null)
                {
                    Layout layout = GetElement("Layout") as Layout;
                    if(layout != null)
                    {
                        // Example: padding left 20 and right 20, icon width 40 and gap 10 give
                        // fixWidth = 40 + 40 + 10 = 90.
                        var layoutpaddingWidth = layout.LayoutParam.Padding.Left + layout.LayoutParam.Padding.Right;
                        var iconWidth = buttonBasicPreset.Icon.UnitSizeWidth;
                        fixWidth = iconWidth + layoutpaddingWidth + layout.LayoutParam.ItemGap;
                        FluxLogger.InfoP("--- 1 ---, fixWidth =%d1", fixWidth);
                    }
                }
            }
        }
        #endregion
        internal override void DisposeComponent()
        {

        }
        internal override void PreUpdateLayout()
        {
            // The base preparation runs first; the label width for this preset is adjusted
            // afterwards.
            base.PreUpdateLayout();
            if(presetName == "C_ButtonBasicText_02")
            {
                // A null icon and an empty URL are treated alike: no icon occupies space.
                if(string.IsNullOrEmpty(buttonBasicPreset.Icon?.ResourceUrl))
                {
                    if(buttonBasicPreset.Label != null)
                    {
                        Layout layout = GetElement("Layout") as Layout;
                        if(layout != null)
                        {
                            var layoutpaddingWidth = layout.LayoutParam.Padding.Left + layout.LayoutParam.Padding.Right;
                            // The label takes the whole inner width. Example: UnitSizeWidth 300
                            // with padding 20 + 20 gives a label width of 260. fixWidth is not
                            // used here because no icon or gap is counted.
                            buttonBasicPreset.Label.UnitSizeWidth = UnitSizeWidth - layoutpaddingWidth;
                        }
                    }
                }
                else
                {
                    // With an icon present, the label width is limited by both the available space
                    // and the text's own width.
                    UpdateLabelWidth();
                }
            }
        }

        internal override bool CanBeChanged(string key)
        {
            // These four names are always accepted; any other key is decided by the base class.
            string[] groupMessage = { "InfoAreaAlignment", "InfoAreaItemGap", "IconResourceURL", "Text" };

            for (int i = 0; i < groupMessage.Length; ++i)
            {
                if (key == groupMessage[i]) return true;
            }
            return base.CanBeChanged(key);
        }
        private void UpdateLabelWidth()
        {
            if (buttonBasicPreset.Label != null)
            {
                // Space left for the label after the icon, padding and gap. Example: 300 - 90 =
                // 210.
                var totalLabelWidth = UnitSizeWidth - fixWidth;
                // The measured text width plus one. Example: TextBoxWidth 150 gives 151.
                var realTextWidth = buttonBasicPreset.Label.TextBoxWidth + 1;

                // The label gets the smaller of the two widths. Example: 151 < 210 keeps 151. A
                // TextBoxWidth of 250 gives 251, which exceeds 210, so the label is cut to 210.
                if(totalLabelWidth < realTextWidth)
                {
                    buttonBasicPreset.Label.UnitSizeWidth = totalLabelWidth;
                }
                else
                {
                    buttonBasicPreset.Label.UnitSizeWidth = realTextWidth;
                }
                FluxLogger.InfoP("--- 1 ---, message.UnitSizeWidth = %d1 realTextWidth =%d2", buttonBasicPreset.Label.UnitSizeWidth, realTextWidth);
            }
        }
    }
}
