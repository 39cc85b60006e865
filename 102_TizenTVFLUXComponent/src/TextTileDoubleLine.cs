/*
 * Exposes a tile with a main text and up to five sub texts as bindable string properties, plus
 * five write-only dictionaries of text-box settings. Each bindable property's change callback
 * passes the new value to a private property. That private property writes it onto the matching
 * TextBox of the TextTileDoubleLinePresetBase that Initialize obtains from the base class's
 * preset. The default-value creators read the current text back from those boxes, so a property
 * that was never set reads as whatever the preset shows. Sub texts 2 to 5 also ask the base class
 * to rework the sub-text layout after their text changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;



namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Construction needs a preset whose object is a TextTileDoubleLinePresetBase; any other preset
    /// makes both constructors throw.
    /// </summary>
    public class TextTileDoubleLine : TextTileBase
    {
        /// <summary>
        /// Typed view of the base class's preset, set by Initialize at the end of each constructor
        /// and cleared on dispose; the private accessors dereference it without a null check, so
        /// they rely on it being set.
        /// </summary>
        private TextTileDoubleLinePresetBase textTilePreset = null;

        /// <summary>
        /// Passes the preset name and plate flag to the base constructor, then resolves the typed
        /// preset; this overload passes no selection type.
        /// </summary>
        public TextTileDoubleLine(string preset, bool enableUIPlate = true) : base(preset, enableUIPlate)
        {
            Initialize();
        }

        /// <summary>
        /// Same as the other constructor, but forwards selectionType to the base constructor.
        /// </summary>
        public TextTileDoubleLine(string preset, SelectionTypes selectionType, bool enableUIPlte = true) : base(preset, enableUIPlte, selectionType)
        {
            Initialize();
        }

        protected override void Dispose(DisposeTypes type)
        {
            // disposed is checked first, so a repeated Dispose call returns without running the
            // base dispose a second time.
            if (disposed)
            {
                return;
            }

            // Call the base class dispose first before exitting, because this class inherits the base class, which may have registered callbacks for Tizen.NUI callbacks
            base.Dispose(type);

            // Drops this class's typed reference only after the base teardown has finished.
            textTilePreset = null;
        }

        /// <summary>
        /// The change callback copies the new value into MainTextBase through privateMainText, and
        /// the default-value creator reads MainTextBase back, so MainText returns the base text
        /// until a value is set here.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty MainTextProperty = BindableProperty.Create(nameof(MainText),
            typeof(string), typeof(TextTileDoubleLine), default(string), propertyChanged: (bindable, oldValue, newValue) =>
            {
                TextTileDoubleLine item = (TextTileDoubleLine)bindable;
                item.privateMainText = (string)newValue;
            }, defaultValueCreator: (bindable) =>
            {
                TextTileDoubleLine item = (TextTileDoubleLine)bindable;
                return item.privateMainText;
            });

        /// <summary>
        /// Same pattern for the first sub text, but setting it only writes the TextBox text and
        /// makes no layout update; when the preset has no SubText1 box, the write is a no-op and
        /// the default read is null.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubText1Property = BindableProperty.Create(nameof(SubText1),
            typeof(string), typeof(TextTileDoubleLine), default(string), propertyChanged: (bindable, oldValue, newValue) =>
            {
                TextTileDoubleLine item = (TextTileDoubleLine)bindable;
                item.privateSubText1 = (string)newValue;
            }, defaultValueCreator: (bindable) =>
            {
                TextTileDoubleLine item = (TextTileDoubleLine)bindable;
                return item.privateSubText1;
            });

        /// <summary>
        /// Sub texts 2 to 5 follow the same pattern, but their private setters also trigger a
        /// sub-text layout update after writing the text.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubText2Property = BindableProperty.Create(nameof(SubText2),
            typeof(string), typeof(TextTileDoubleLine), default(string), propertyChanged: (bindable, oldValue, newValue) =>
            {
                TextTileDoubleLine item = (TextTileDoubleLine)bindable;
                item.privateSubText2 = (string)newValue;
            }, defaultValueCreator: (bindable) =>
            {
                TextTileDoubleLine item = (TextTileDoubleLine)bindable;
                return item.privateSubText2;
            });

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubText3Property = BindableProperty.Create(nameof(SubText3),
            typeof(string), typeof(TextTileDoubleLine), default(string), propertyChanged: (bindable, oldValue, newValue) =>
            {
                TextTileDoubleLine item = (TextTileDoubleLine)bindable;
                item.privateSubText3 = (string)newValue;
            }, defaultValueCreator: (bindable) =>
            {
                TextTileDoubleLine item = (TextTileDoubleLine)bindable;
                return item.privateSubText3;
            });

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubText4Property = BindableProperty.Create(nameof(SubText4),
            typeof(string), typeof(TextTileDoubleLine), default(string), propertyChanged: (bindable, oldValue, newValue) =>
            {
                TextTileDoubleLine item = (TextTileDoubleLine)bindable;
                item.privateSubText4 = (string)newValue;
            }, defaultValueCreator: (bindable) =>
            {
                TextTileDoubleLine item = (TextTileDoubleLine)bindable;
                return item.privateSubText4;
            });

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubText5Property = BindableProperty.Create(nameof(SubText5),
            typeof(string), typeof(TextTileDoubleLine), default(string), propertyChanged: (bindable, oldValue, newValue) =>
            {
                TextTileDoubleLine item = (TextTileDoubleLine)bindable;
                item.privateSubText5 = (string)newValue;
            }, defaultValueCreator: (bindable) =>
            {
                TextTileDoubleLine item = (TextTileDoubleLine)bindable;
                return item.privateSubText5;
            });

        /// <summary>
        /// The map properties have no default-value creator and their public wrappers are
        /// write-only; the change callback hands the dictionary to a private setter that ignores
        /// null.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubText1PropertyMapProperty = BindableProperty.Create(nameof(SubText1PropertyMap),
            typeof(Dictionary<string, object>), typeof(TextTileDoubleLine), default(Dictionary<string, object>), propertyChanged: (bindable, oldValue, newValue) =>
            {
                TextTileDoubleLine item = (TextTileDoubleLine)bindable;
                item.privateSubText1PropertyMap = (Dictionary<string, object>)newValue;
            });

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubText2PropertyMapProperty = BindableProperty.Create(nameof(SubText2PropertyMap),
            typeof(Dictionary<string, object>), typeof(TextTileDoubleLine), default(Dictionary<string, object>), propertyChanged: (bindable, oldValue, newValue) =>
            {
                TextTileDoubleLine item = (TextTileDoubleLine)bindable;
                item.privateSubText2PropertyMap = (Dictionary<string, object>)newValue;
            });

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubText3PropertyMapProperty = BindableProperty.Create(nameof(SubText3PropertyMap),
            typeof(Dictionary<string, object>), typeof(TextTileDoubleLine), default(Dictionary<string, object>), propertyChanged: (bindable, oldValue, newValue) =>
            {
                TextTileDoubleLine item = (TextTileDoubleLine)bindable;
                item.privateSubText3PropertyMap = (Dictionary<string, object>)newValue;
            });

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubText4PropertyMapProperty = BindableProperty.Create(nameof(SubText4PropertyMap),
            typeof(Dictionary<string, object>), typeof(TextTileDoubleLine), default(Dictionary<string, object>), propertyChanged: (bindable, oldValue, newValue) =>
            {
                TextTileDoubleLine item = (TextTileDoubleLine)bindable;
                item.privateSubText4PropertyMap = (Dictionary<string, object>)newValue;
            });

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubText5PropertyMapProperty = BindableProperty.Create(nameof(SubText5PropertyMap),
            typeof(Dictionary<string, object>), typeof(TextTileDoubleLine), default(Dictionary<string, object>), propertyChanged: (bindable, oldValue, newValue) =>
            {
                TextTileDoubleLine item = (TextTileDoubleLine)bindable;
                item.privateSubText5PropertyMap = (Dictionary<string, object>)newValue;
            });

        public string MainText
        {
            get
            {
                return (string)GetValue(MainTextProperty);
            }
            set
            {
                SetValue(MainTextProperty, value);
            }
        }

        public string SubText1
        {
            get
            {
                return (string)GetValue(SubText1Property);
            }
            set
            {
                SetValue(SubText1Property, value);
            }
        }

        public string SubText2
        {
            get
            {
                return (string)GetValue(SubText2Property);
            }
            set
            {
                SetValue(SubText2Property, value);
            }
        }

        public string SubText3
        {
            get
            {
                return (string)GetValue(SubText3Property);
            }
            set
            {
                SetValue(SubText3Property, value);
            }
        }

        public string SubText4
        {
            get
            {
                return (string)GetValue(SubText4Property);
            }
            set
            {
                SetValue(SubText4Property, value);
            }
        }

        public string SubText5
        {
            get
            {
                return (string)GetValue(SubText5Property);
            }
            set
            {
                SetValue(SubText5Property, value);
            }
        }

        /// <summary>
        /// Write-only, so a caller can push settings but cannot read back what was applied; null is
        /// accepted and then ignored by privateSubText1PropertyMap.
        /// </summary>
        public Dictionary<string, object> SubText1PropertyMap
        {
            set
            {
                SetValue(SubText1PropertyMapProperty, value);
            }
        }

        public Dictionary<string, object> SubText2PropertyMap
        {
            set
            {
                SetValue(SubText2PropertyMapProperty, value);
            }
        }

        public Dictionary<string, object> SubText3PropertyMap
        {
            set
            {
                SetValue(SubText3PropertyMapProperty, value);
            }
        }

        public Dictionary<string, object> SubText4PropertyMap
        {
            set
            {
                SetValue(SubText4PropertyMapProperty, value);
            }
        }

        public Dictionary<string, object> SubText5PropertyMap
        {
            set
            {
                SetValue(SubText5PropertyMapProperty, value);
            }
        }

        /// <summary>
        /// Connects the bindable MainText to the base class's MainTextBase; unlike sub texts 2 to
        /// 5, no layout update is made here.
        /// </summary>
        private string privateMainText
        {
            get
            {
                return MainTextBase;
            }
            set
            {
                MainTextBase = value;
            }
        }

        private string privateSubText1
        {
            get
            {
                // Yields null when the preset has no SubText1 box.
                return textTilePreset.SubText1?.Text;
            }
            set
            {
                // Without a box the value is dropped, but the bindable property still stores it,
                // so SubText1 keeps returning what was set.
                if (textTilePreset.SubText1 != null)
                {
                    textTilePreset.SubText1.Text = value;
                }
            }
        }

        private string privateSubText2
        {
            get
            {
                return textTilePreset.SubText2?.Text;
            }
            set
            {
                // Reads the box once into a local, so the null check, the text write and the
                // layout call all use the same instance.
                var tb = textTilePreset.SubText2;
                if (!(tb is null))
                {
                    tb.Text = value;
                    // Reworks the preset's subTextLayout for this box after its text changes; the
                    // argument after the box matches the sub text's number (2 here, 5 in
                    // privateSubText5), followed by 1.
                    UpdateLayoutAfterSubTextVisibilityChanged(textTilePreset.subTextLayout, tb, 2, 1);
                }
            }
        }

        private string privateSubText3
        {
            get
            {
                return textTilePreset.SubText3?.Text;
            }
            set
            {
                var tb = textTilePreset.SubText3;
                if (!(tb is null))
                {
                    tb.Text = value;
                    // Same layout update as privateSubText2, with 3 as the number.
                    UpdateLayoutAfterSubTextVisibilityChanged(textTilePreset.subTextLayout, tb, 3, 1);
                }
            }
        }

        private string privateSubText4
        {
            get
            {
                return textTilePreset.SubText4?.Text;
            }
            set
            {
                var tb = textTilePreset.SubText4;
                if (!(tb is null))
                {
                    tb.Text = value;
                    // Same layout update, with 4 as the number.
                    UpdateLayoutAfterSubTextVisibilityChanged(textTilePreset.subTextLayout, tb, 4, 1);
                }
            }
        }

        private string privateSubText5
        {
            get
            {
                return textTilePreset.SubText5?.Text;
            }
            set
            {
                var tb = textTilePreset.SubText5;
                if (!(tb is null))
                {
                    tb.Text = value;
                    // Same layout update, with 5 as the number.
                    UpdateLayoutAfterSubTextVisibilityChanged(textTilePreset.subTextLayout, tb, 5, 1);
                }
            }
        }

        private Dictionary<string, object> privateSubText1PropertyMap
        {
            set
            {
                // A null dictionary, including the property's default, is ignored, so the box
                // keeps its current settings.
                if (value != null)
                {
                    var tb = textTilePreset.SubText1;
                    if (!(tb is null))
                    {
                        // Keys the text box refuses are removed from the caller's dictionary in
                        // place, not copied, before SetProperty is called.
                        SetChangeableProperty(tb, value);
                    }
                }
            }
        }

        private Dictionary<string, object> privateSubText2PropertyMap
        {
            set
            {
                if (value != null)
                {
                    var tb = textTilePreset.SubText2;
                    if (!(tb is null))
                    {
                        SetChangeableProperty(tb, value);
                    }
                }
            }
        }

        private Dictionary<string, object> privateSubText3PropertyMap
        {
            set
            {
                if (value != null)
                {
                    var tb = textTilePreset.SubText3;
                    if (!(tb is null))
                    {
                        SetChangeableProperty(tb, value);
                    }
                }
            }
        }

        private Dictionary<string, object> privateSubText4PropertyMap
        {
            set
            {
                if (value != null)
                {
                    var tb = textTilePreset.SubText4;
                    if (!(tb is null))
                    {
                        SetChangeableProperty(tb, value);
                    }
                }
            }
        }

        private Dictionary<string, object> privateSubText5PropertyMap
        {
            set
            {
                if (value != null)
                {
                    var tb = textTilePreset.SubText5;
                    if (!(tb is null))
                    {
                        SetChangeableProperty(tb, value);
                    }
                }
            }
        }

        /// <summary>
        /// The base handling runs first; afterwards, among the extra sub texts only SubText2 is
        /// given subTextColorPreset here, and a missing box is skipped.
        /// </summary>
        internal override void ChangeTextColorPreset(string mainTextColorPreset, string subTextColorPreset)
        {
            base.ChangeTextColorPreset(mainTextColorPreset, subTextColorPreset);

            var textBox = textTilePreset.SubText2;
            if (!(textBox is null))
            {//Apply the subTextColorPreset also to SubText2
                textBox.ThemeTextColorPreset = subTextColorPreset;
            }
        }

        /// <summary>
        /// lineIndex is ignored: every line index gets the preset's first-line dictionary, so calls
        /// with lineIndex 0 and lineIndex 1 return the same object.
        /// </summary>
        internal override Dictionary<int, TextBox> GetCreatedSubTexts(int lineIndex)
        {
            return textTilePreset.firstLineCreatedSubTexts;
        }

        /// <summary>
        /// Also ignores lineIndex and always returns the first-line weights.
        /// </summary>
        internal override Dictionary<int, List<int>> GetSubTextWeights(int lineIndex)
        {
            return textTilePreset.firstLineSubTextWeights;
        }

        /// <summary>
        /// Also ignores lineIndex and always returns the first-line alignments.
        /// </summary>
        internal override Dictionary<int, List<HorizontalAlignment>> GetSubTextHorizontalAlignment(int lineIndex)
        {
            return textTilePreset.firstLineSubTextHorizontalAlignments;
        }

        /// <summary>
        /// The as-cast yields null for a null preset or one of another type, and construction then
        /// fails with an ArgumentNullException whose message includes the preset.
        /// </summary>
        private void Initialize()
        {
            textTilePreset = preset as TextTileDoubleLinePresetBase;
            if (textTilePreset == null)
            {
                throw new ArgumentNullException("preset was wrong : " + preset);
            }
        }
    }
}
