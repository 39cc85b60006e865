/*
 * Builds a single-line PIN entry control from a CPin1Line preset and exposes its message and
 * layout settings as bindable properties. Construction looks up the preset by name, creates the
 * requested number of pin boxes numbered from 1, builds the element tree, and subscribes to
 * relayout of the element named Message. Each public setter stores its value through SetValue. The
 * property's change callback then passes it to a private setter, which finds a named element with
 * GetElement and writes to it. When that element is missing or of another type, nothing is
 * written. Dispose detaches the relayout handler before base disposal.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Tizen.NUI;
using Tizen.NUI.Binding;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Pin1Line is one of Type of PinBase. <br/>
    /// This type is based on 1 line type.
    /// </summary>
    public class Pin1Line : PinBase
    {
        /// <summary>
        /// Constructor of Pin1Line Class <br/>
        /// A new instance of a Pin1Line is created using default value.
        /// </summary>
        /// <param name="pinBoxCount">pinBoxCount</param>
        public Pin1Line(uint pinBoxCount = 4) : base(1, pinBoxCount)
        {
            // The base constructor has already run, so the default preset name is assigned here
            // before Initialize, which looks the preset up by this name.
            presetName = "C_PIN1Line_01";
            Initialize();
        }

        /// <summary>
        /// Constructor of Pin1Line Class <br/>
        /// A new instance of a Pin1Line is created using default value.
        /// </summary>
        /// <param name="presetName">presetName</param>
        /// <param name="pinBoxCount">pinBoxCount</param>
        public Pin1Line(string presetName, uint pinBoxCount = 4) : base(presetName, 1, pinBoxCount)
        {
            // The preset name was already passed to the base constructor, so only the shared setup
            // remains.
            Initialize();
        }

        /// <summary>
        /// Property MessageText <br/>
        /// The string message which is showed above or below pinField. <br/>
        /// </summary>
        public string MessageText
        {
            set
            {
                SetValue(MessageTextProperty, value);
            }
            get
            {
                return (string)GetValue(MessageTextProperty);
            }
        }

        /// <summary>
        /// This property is used to set message properties into an UI Control element. <br/>
        /// More information about MessagePropertyMap can be found in PropertyMap. <br/>
        /// </summary>
        public Dictionary<string, object> MessagePropertyMap
        {
            set
            {
                SetValue(MessagePropertyMapProperty, value);
            }
        }

        /// <summary>
        /// Property PinFieldItemGap <br/>
        /// The space between each pinBox in a pinField. <br/>
        /// </summary>
        public int PinFieldItemGap
        {
            set
            {
                SetValue(PinFieldItemGapProperty, value);
            }
        }

        /// <summary>
        /// Property PinFieldPadding <br/>
        /// The area inside the component border, but outside pinBox. <br/>
        /// </summary>
        public Padding PinFieldPadding
        {
            set
            {
                SetValue(PinFieldPaddingProperty, value);
            }
        }

        /// <summary>
        /// Property PinBoxAlignment <br/>
        /// The alignment of pinBox in a pinField(e.g. Begin, Center, End). <br/>
        /// </summary>
        public Aligns PinBoxAlignment
        {
            set
            {
                SetValue(PinBoxAlignmentProperty, value);
            }
        }

        /// <summary>
        /// Backs MessageText. Reading it throws ArgumentNullException when no TextBox named Message
        /// exists. This also happens on the first read of MessageText if it was never set, because
        /// its default value comes from this getter.
        /// </summary>
        private string privateMessageText
        {
            get
            {
                if (GetElement("Message") is TextBox box)
                {
                    return box.Text;
                }
                else
                {
                    throw new ArgumentNullException("EnterMessage Text is null!!!");
                }
            }
            set
            {
                if (GetElement("Message") is TextBox box)
                {
                    box.Text = value;
                    // Any assignment, including an empty string, also makes the message box
                    // visible; without a Message TextBox the value is dropped.
                    box.Show();
                }
            }
        }

        private Dictionary<string, object> privateMessagePropertyMap
        {
            set
            {
                // A null map is ignored, and the current message properties stay as they are.
                if (value == null)
                {
                    return;
                }

                if (GetElement("Message") is TextBox box)
                {
                    // Loops over a ToList snapshot because entries are removed from the same
                    // dictionary inside the loop, and removing while enumerating the dictionary
                    // itself would throw. Rejected keys are removed from the dictionary that was
                    // passed in, so the caller sees them gone.
                    foreach (var v in value.ToList())
                    {
                        if (!box.CanBeChanged(v.Key))
                        {
                            value.Remove(v.Key);
                        }
                    }
                    box.SetProperty(value);
                }
            }
        }

        private int privatePinFieldItemGap
        {
            set
            {
                // Item gap and padding both go to the layout parameters of the element named
                // RootLayout; if it is missing, the value lives only in the bindable property.
                if (GetElement("RootLayout") is Layout rootLayout)
                {
                    rootLayout.LayoutParam.ItemGap = value;
                }
            }
        }

        private Padding privatePinFieldPadding
        {
            set
            {
                if (GetElement("RootLayout") is Layout rootLayout)
                {
                    rootLayout.LayoutParam.Padding = value;
                }
            }
        }

        private Aligns privatePinBoxAlignment
        {
            set
            {
                // Pin box layouts are looked up by composed keys: with pinBoxCountPerRow = 4 the
                // loop visits "1-2-1-2" through "1-2-4-2", and a key with no Layout element is
                // skipped.
                for (int i = 1; i <= pinBoxCountPerRow; i++)
                {
                    string key = "1-2-" + i + "-2";
                    if (GetElement(key) is  Layout pinBoxLayout)
                    {
                        pinBoxLayout.LayoutParam.Align = value;
                    }
                }
            }
        }

        /// <inheritdoc/>
        protected override void Dispose(DisposeTypes type)
        {
            // Returns early on repeated calls, so the handler is not detached twice and base
            // disposal runs once.
            if (disposed)
            {
                return;
            }

            if (GetElement("Message") is TextBox box)
            {
                box.Relayout -= OnTextRelayout;
            }

            base.Dispose(type);
        }

        private void Initialize()
        {
            // If the named preset is missing or is not a CPin1Line, no preset, pin boxes or tree
            // are created, but the Message lookup below still runs.
            if (PresetManager.GetPreset(presetName) is CPin1Line preset)
            {
                Preset = preset;

                for (int i = 0; i < pinBoxCount; ++i)
                {
                    // Pin boxes are numbered from 1, so pinBoxCount = 4 creates boxes 1 to 4.
                    preset.CreatePinBox(i + 1);
                }

                AddActionToUIPlate();
                CreateTree();
            }

            if (GetElement("Message") is TextBox box)
            {
                // Subscribed only if a Message TextBox exists at this point; Dispose removes the
                // same handler.
                box.Relayout += OnTextRelayout;
            }
        }

        /// <summary>
        /// Changes go to privateMessageText. While no value has been set, reading the property
        /// returns the TextBox text through defaultValueCreator.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty MessageTextProperty = BindableProperty.Create(nameof(MessageText), typeof(string), typeof(Pin1Line), null, BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var instance = (Pin1Line)bindable;
                instance.privateMessageText = (string)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                var instance = (Pin1Line)bindable;
                return instance.privateMessageText;
            });

        /// <summary>
        /// This and the next three properties have no defaultValueCreator, matching their set-only
        /// wrappers; each change callback only passes the new value to its private setter.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty MessagePropertyMapProperty = BindableProperty.Create(nameof(MessagePropertyMap), typeof(Dictionary<string, object>), typeof(Pin1Line), null, BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var instance = (Pin1Line)bindable;
                instance.privateMessagePropertyMap = (Dictionary<string, object>)newValue;
            });

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty PinFieldItemGapProperty = BindableProperty.Create(nameof(PinFieldItemGap), typeof(int), typeof(Pin1Line), default(int), BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var instance = (Pin1Line)bindable;
                instance.privatePinFieldItemGap = (int)newValue;
            });

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty PinFieldPaddingProperty = BindableProperty.Create(nameof(PinFieldPadding), typeof(Padding), typeof(Pin1Line), default(Padding), BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var instance = (Pin1Line)bindable;
                instance.privatePinFieldPadding = (Padding)newValue;
            });

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty PinBoxAlignmentProperty = BindableProperty.Create(nameof(PinBoxAlignment), typeof(Aligns), typeof(Pin1Line), default(Aligns), BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var instance = (Pin1Line)bindable;
                instance.privatePinBoxAlignment = (Aligns)newValue;
            });
    }
}
