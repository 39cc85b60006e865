/*
 * Exposes a single-line text tile whose main text, first sub text and a write-only settings map
 * are bindable properties. Those properties are routed to text boxes of a
 * TextTileSingleLinePresetBase taken from the base class's preset. Changing the main text, or
 * showing or hiding the sub text, reruns layout while keeping the current size. Changing the main
 * text, and the PreUpdateLayout hook, also recompute the reserved width of the main area. Two of
 * the constructors can also switch the preset to create sub texts on demand.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;



namespace Tizen.TV.FLUX.Component
{
    public class TextTileSingleLine : TextTileBase
    {
        /// <summary>
        /// Typed preset, set by Initialize after the base constructor returns and cleared by
        /// Dispose.
        /// </summary>
        private TextTileSingleLinePresetBase textTilePreset = null;

        /// <summary>
        /// Gets or sets the UnitSize given to the preset's ComponentArea.
        /// </summary>
        public UnitSize ComponentAreaUnitSize
        {
            // Null-safe chain: after Dispose, or when the preset has no component area, the getter
            // returns null.
            get => textTilePreset?.GetComponentArea()?.UnitSize;
            set
            {
                // The write is skipped once Dispose has cleared the preset.
                if (textTilePreset != null)
                {
                    textTilePreset.ComponentArea.UnitSize = value;
                }
            }
        }

        public TextTileSingleLine(string preset, bool enableUIPlte = true) : base(preset, enableUIPlte)
        {
            Initialize();
        }

        public TextTileSingleLine(string preset, SelectionTypes selectionType, bool enableUIPlte = true) : base(preset, enableUIPlte, selectionType)
        {
            Initialize();
        }

        /// <summary>
        /// Takes the on-demand flag as its first parameter and hands it to Initialize; the
        /// overloads without the flag pass false.
        /// </summary>
        public TextTileSingleLine(bool enableSubTextCreateOnDemand, string preset, bool enableUIPlte = true) : base(preset, enableUIPlte)
        {
            Initialize(enableSubTextCreateOnDemand);
        }

        public TextTileSingleLine(bool enableSubTextCreateOnDemand, string preset, SelectionTypes selectionType, bool enableUIPlte = true) : base(preset, enableUIPlte, selectionType)
        {
            Initialize(enableSubTextCreateOnDemand);
        }

        /// <summary>
        /// The default-value creator reads MainTextBase, so MainText reflects the base text until
        /// it is set; the change callback also redoes width and layout through privateMainText.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty MainTextProperty = BindableProperty.Create(nameof(MainText),
            typeof(string), typeof(TextTileSingleLine), default(string), propertyChanged: (bindable, oldValue, newValue) =>
            {
                TextTileSingleLine item = (TextTileSingleLine)bindable;
                item.privateMainText = (string)newValue;
            }, defaultValueCreator: (bindable) =>
            {
                TextTileSingleLine item = (TextTileSingleLine)bindable;
                return item.privateMainText;
            });

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubText1Property = BindableProperty.Create(nameof(SubText1),
            typeof(string), typeof(TextTileSingleLine), default(string), propertyChanged: (bindable, oldValue, newValue) =>
            {
                TextTileSingleLine item = (TextTileSingleLine)bindable;
                item.privateSubText1 = (string)newValue;
            }, defaultValueCreator: (bindable) =>
            {
                TextTileSingleLine item = (TextTileSingleLine)bindable;
                return item.privateSubText1;
            });

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubText1PropertyMapProperty = BindableProperty.Create(nameof(SubText1PropertyMap),
            typeof(Dictionary<string, object>), typeof(TextTileSingleLine), default(Dictionary<string, object>), propertyChanged: (bindable, oldValue, newValue) =>
            {
                TextTileSingleLine item = (TextTileSingleLine)bindable;
                item.privateSubText1PropertyMap = (Dictionary<string, object>)newValue;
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

        public Dictionary<string, object> SubText1PropertyMap
        {
            set
            {
                SetValue(SubText1PropertyMapProperty, value);
            }
        }

        private string privateMainText
        {
            get
            {
                return MainTextBase;
            }
            set
            {
                MainTextBase = value;
                // Readjust MainTextWidth because width of SubText2Image may be changed
                UpdateUIForMainInfoAreaWidthReserved();
                // Update Layout with keeping current size
                UpdateLayoutWithoutSize();
            }
        }

        private string privateSubText1
        {
            get
            {
                // Reads SubText1R, the same box that the setter shows or hides; when that box is
                // missing, an empty string is returned instead of null.
                if (textTilePreset.SubText1R != null)
                {
                    return textTilePreset.SubText1R.Text;
                }

                return string.Empty;
            }
            set
            {
                if (textTilePreset.SubText1R != null)
                {
                    // Null or empty hides the box but leaves its old text: after setting "A" and
                    // then "", the box is hidden and still holds "A".
                    if (string.IsNullOrEmpty(value))
                    {
                        textTilePreset.SubText1R.Hide();
                        // Provide 2nd chance of updating UI by ensuring layout
                        UpdateLayoutWithoutSize();
                    }
                    else
                    {
                        // The box is shown and laid out before its new text is assigned.
                        textTilePreset.SubText1R.Show();
                        // Provide 2nd chance of updating UI by ensuring layout
                        UpdateLayoutWithoutSize();
                        textTilePreset.SubText1R.Text = value;
                    }
                }
            }
        }

        private Dictionary<string, object> privateSubText1PropertyMap
        {
            set
            {
                if (value != null)
                {
                    if (textTilePreset.SubText1 != null)
                    {
                        // Entries that the SubText1 box rejects through CanBeChanged are removed
                        // from the caller's own dictionary, and the remainder is applied with
                        // SetProperty; this map targets SubText1, not the SubText1R box used by
                        // the text accessors.
                        foreach (var item in value)
                        {
                            if (!textTilePreset.SubText1.CanBeChanged(item.Key))
                            {
                                value.Remove(item.Key);
                            }
                        }

                        textTilePreset.SubText1.SetProperty(value);
                    }
                }
            }
        }

        protected override void Dispose(DisposeTypes type)
        {
            // A repeated dispose returns early without running the base dispose again.
            if (disposed)
            {
                return;
            }

            // Call the base class dispose first before exitting, because this class inherits the base class, which may have registered callbacks for Tizen.NUI callbacks
            base.Dispose(type);

            textTilePreset = null;
        }

        /// <summary>
        /// Reports false, and ignores writes, when the preset has no MainText box.
        /// </summary>
        internal bool MainTextMarkupEnabled
        {
            get
            {
                if (textTilePreset.MainText != null)
                {
                    return textTilePreset.MainText.EnableMarkup;
                }

                return false;
            }

            set
            {
                if (textTilePreset.MainText != null)
                {
                    textTilePreset.MainText.EnableMarkup = value;
                }
            }
        }

        /// <summary>
        /// Recomputes the reserved main-area width before a layout pass, the same step
        /// privateMainText runs after a text change.
        /// </summary>
        internal override void PreUpdateLayout()
        {
            UpdateUIForMainInfoAreaWidthReserved();
        }

        /// <summary>
        /// The flag defaults to false, so the constructors without it explicitly turn on-demand
        /// sub-text creation off on the preset.
        /// </summary>
        private void Initialize(bool enableSubTextCreateOnDemand = false)
        {
            textTilePreset = preset as TextTileSingleLinePresetBase;
            if (textTilePreset == null)
            {
                throw new ArgumentNullException("preset was wrong : " + preset);
            }

            textTilePreset.EnableSubTextCreateOnDemand = enableSubTextCreateOnDemand;
        }
    }
}
