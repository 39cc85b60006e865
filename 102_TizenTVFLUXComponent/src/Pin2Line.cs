using System;
using System.Collections.Generic;
using System.ComponentModel;
using Tizen;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Components;
using Tizen.NUI.Binding;
using Object = System.Object;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// A pin component that consists of two-line texts
    /// </summary>
    public class Pin2Line : PinBase
    {
        /// <summary>
        /// Pin2Line Constructor
        /// </summary>
        /// <param name="pinBoxCountPerRow">The count of pin boxes per a pinfield</param>
        public Pin2Line(uint pinBoxCountPerRow = 4) : base(2, pinBoxCountPerRow)
        {
            // The default preset name must be set before Initialize, because Initialize resolves
            // the preset by this name.
            presetName = "C_PIN2Line_01";

            Initialize();
        }

        /// <summary>
        /// Pin2Line Constructor
        /// </summary>
        /// <param name="presetName">The Preset Name of the component</param>
        /// <param name="pinBoxCountPerRow">The count of pin boxes per a pinfield</param>
        public Pin2Line(string presetName, uint pinBoxCountPerRow = 4) : base(presetName, 2, pinBoxCountPerRow)
        {
            // The base constructor has already stored the caller's preset name. If that name does
            // not resolve to a CPin2Line, no pin boxes are created.
            Initialize();
        }

        /// <summary>
        /// Gets or sets the text of the EnterMessage
        /// </summary>
        /// This is an EnterMessage text of a pin for the entering one.
        public string EnterMessageText
        {
            get
            {
                return (string)GetValue(EnterMessageTextProperty);
            }
            set
            {
                SetValue(EnterMessageTextProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the text of the ConfirmMessage
        /// </summary>
        /// This is a ConfirmMessage of a pin for the confirming one.
        public string ConfirmMessageText
        {
            get
            {
                return (string)GetValue(ConfirmMessageTextProperty);
            }
            set
            {
                SetValue(ConfirmMessageTextProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the gap between pins
        /// </summary>
        /// <value>
        /// It is a gap of pinboxes. 2 pinboxes have this gab, that are left and right.
        /// </value>
        public int GapBetweenPins
        {
            get
            {
                return (int)GetValue(GapBetweenPinsProperty);
            }

            set
            {
                SetValue(GapBetweenPinsProperty, value);
            }
        }

        /// <summary>
        /// Sets the properties of the EnterMessage
        /// </summary>
        /// The properties that wants to change is able to input.
        public Dictionary<string, Object> EnterMessagePropertyMap
        {
            set
            {
                SetValue(EnterMessagePropertyMapProperty, value);
            }
        }

        /// <summary>
        /// Sets the item gap of the EnterPinField
        /// </summary>
        /// The item gap of EnterPinField that wants to change is able to input.
        public int EnterPinFieldItemGap
        {
            set
            {
                SetValue(EnterPinFieldItemGapProperty, value);
            }
        }

        /// <summary>
        /// Sets the padding of the EnterPinField
        /// </summary>
        /// The padding of the EnterPinField that wants to change is able to input.
        public Padding EnterPinFieldPadding
        {
            set
            {
                SetValue(EnterPinFieldPaddingProperty, value);
            }
        }

        /// <summary>
        /// Sets the properties of the ConfirmMessage
        /// </summary>
        /// The properties that wants to change is able to input.
        public Dictionary<string, Object> ConfirmMessagePropertyMap
        {
            set
            {
                SetValue(ConfirmMessagePropertyMapProperty, value);
            }
        }

        /// <summary>
        /// Sets the item gap of the ConfirmPinField
        /// </summary>
        /// The item gap of the ConfirmPinField that wants to change is able to input.
        public int ConfirmPinFieldItemGap
        {
            set
            {
                SetValue(ConfirmPinFieldItemGapProperty, value);
            }
        }

        /// <summary>
        /// Sets the padding of the ConfirmPinField
        /// </summary>
        /// The padding of the ConfirmPinField that wants to change is able to input.
        public Padding ConfirmPinFieldPadding
        {
            set
            {
                SetValue(ConfirmPinFieldPaddingProperty, value);
            }
        }

        /// <summary>
        /// Sets the pin box alignment
        /// </summary>
        /// The alignment of the pin box that wants to change is able to input.
        public Aligns PinBoxAlignment
        {
            set
            {
                SetValue(PinBoxAlignmentProperty, value);
            }
        }

        /// <summary>
        /// The getter runs as the bindable property's defaultValueCreator, so reading
        /// EnterMessageText before any set goes straight to the TextBox. If the element is absent
        /// it throws, and does not return null.
        /// </summary>
        private string privateEnterMessageText
        {
            get
            {
                TextBox enterMessage = GetElement("EnterMessage") as TextBox;

                if (enterMessage != null)
                {
                    return enterMessage.Text;
                }
                else
                {
                    throw new ArgumentNullException("EnterMessage Text is null!!!");
                }
            }

            // Setting the text also shows the TextBox, so assigning any value, including null,
            // makes the message visible. If the element is absent, the set is ignored silently.
            set
            {
                TextBox enterMessage = GetElement("EnterMessage") as TextBox;

                if (enterMessage != null)
                {
                    enterMessage.Text = value;
                    enterMessage.Show();
                }
            }
        }

        /// <summary>
        /// This mirrors the enter message for the "ConfirmMessage" element. The getter throws when
        /// the element is absent, and the setter shows the box on every assignment.
        /// </summary>
        private string privateConfirmMessageText
        {
            get
            {
                TextBox confirmMessage = GetElement("ConfirmMessage") as TextBox;

                if (confirmMessage != null)
                {
                    return confirmMessage.Text;
                }
                else
                {
                    throw new ArgumentNullException("ConfirmMessage Text is null!!!");
                }
            }

            set
            {
                TextBox confirmMessage = GetElement("ConfirmMessage") as TextBox;

                if (confirmMessage != null)
                {
                    confirmMessage.Text = value;
                    confirmMessage.Show();
                }
            }
        }

        /// <summary>
        /// The gap between the two rows is the item gap of the root layout. When no root layout
        /// exists, the getter reports 0, and this value also seeds GapBetweenPins through its
        /// defaultValueCreator.
        /// </summary>
        private int privateGapBetweenPins
        {
            get
            {
                var layout = GetElement("RootLayout") as Layout;

                if (layout != null)
                {
                    return layout.LayoutParam.ItemGap;
                }

                return 0;
            }

            set
            {
                var layout = GetElement("RootLayout") as Layout;

                if (layout != null)
                {
                    layout.LayoutParam.ItemGap = value;
                }
            }
        }

        /// <summary>
        /// A null map is ignored, so assigning null leaves earlier styling in place and does not
        /// reset it. Only the keys in the map are applied to the TextBox.
        /// </summary>
        private Dictionary<string, Object> privateEnterMessagePropertyMap
        {
            set
            {
                if (value == null)
                {
                    return;
                }

                TextBox enterMessage = GetElement("EnterMessage") as TextBox;

                if (enterMessage != null)
                {
                    enterMessage.SetProperty(value);
                }
            }
        }

        /// <summary>
        /// This is the spacing between boxes inside the enter row. It has no getter, so the
        /// bindable value is the only record of what was last set.
        /// </summary>
        private int privateEnterPinFieldItemGap
        {
            set
            {
                Layout pinLayout = GetElement("EnterPinLayout") as Layout;

                if (pinLayout != null)
                {
                    pinLayout.LayoutParam.ItemGap = value;
                }
            }
        }

        /// <summary>
        /// This replaces the whole padding of the enter row's layout, not single sides.
        /// </summary>
        private Padding privateEnterPinFieldPadding
        {
            set
            {
                Layout pinLayout = GetElement("EnterPinLayout") as Layout;

                if (pinLayout != null)
                {
                    pinLayout.LayoutParam.Padding = value;
                }
            }
        }

        /// <summary>
        /// As with the enter message, a null map leaves the current ConfirmMessage styling
        /// untouched.
        /// </summary>
        private Dictionary<string, Object> privateConfirmMessagePropertyMap
        {
            set
            {
                if (value == null)
                {
                    return;
                }

                TextBox confirmMessage = GetElement("ConfirmMessage") as TextBox;

                if (confirmMessage != null)
                {
                    confirmMessage.SetProperty(value);
                }
            }
        }

        /// <summary>
        /// This is the spacing between boxes inside the confirm row. It is independent of the enter
        /// row's gap.
        /// </summary>
        private int privateConfirmPinFieldItemGap
        {
            set
            {
                Layout pinLayout = GetElement("ConfirmPinLayout") as Layout;

                if (pinLayout != null)
                {
                    pinLayout.LayoutParam.ItemGap = value;
                }
            }
        }

        /// <summary>
        /// This replaces the whole padding of the confirm row's layout.
        /// </summary>
        private Padding privateConfirmPinFieldPadding
        {
            set
            {
                Layout pinLayout = GetElement("ConfirmPinLayout") as Layout;

                if (pinLayout != null)
                {
                    pinLayout.LayoutParam.Padding = value;
                }
            }
        }

        /// <summary>
        /// One alignment value is applied to every box in both rows, so the two rows cannot be
        /// aligned differently through this property.
        /// </summary>
        private Aligns privatePinBoxAlignment
        {
            set
            {
                // Each pin box is looked up by a positional key in the preset's element tree. The
                // third segment is 2 for the pin-field row, the fourth is the box index from 1 to
                // pinBoxCountPerRow, and the last is 2 for the child that is aligned. With 4 boxes
                // per row, this loop visits "1-1-2-1-2" through "1-1-2-4-2", then the matching
                // "1-2-2-…" keys.
                for (uint i = 1; i <= pinBoxCountPerRow; i++)
                {
                    string enterPinBoxKey = "1-1-2-" + i + "-2";
                    Layout pinBox = GetElement(enterPinBoxKey) as Layout;

                    if (pinBox != null)
                    {
                        pinBox.LayoutParam.Align = value;
                    }

                    // The second segment selects the row: 1 is the enter row and 2 is the confirm
                    // row. A missing key is skipped, so a preset with a different tree leaves that
                    // box's alignment unchanged.
                    string confirmPinBoxKey = "1-2-2-" + i + "-2";
                    Layout pinBox2 = GetElement(confirmPinBoxKey) as Layout;

                    if (pinBox2 != null)
                    {
                        pinBox2.LayoutParam.Align = value;
                    }
                }
            }
        }

        protected override void Dispose(DisposeTypes type)
        {
            // A second Dispose call returns early so that the handlers are not detached twice and
            // the base dispose does not run again.
            if (disposed)
            {
                return;
            }

            TextBox button1 = GetElement("EnterMessage") as TextBox;
            if (button1 != null)
            {
                button1.Relayout -= OnTextRelayout;
            }

            TextBox button2 = GetElement("ConfirmMessage") as TextBox;
            if (button2 != null)
            {
                button2.Relayout -= OnTextRelayout;
            }

            // The handlers are detached before base.Dispose, while GetElement can still find the
            // message TextBoxes.
            base.Dispose(type);

        }

        private void Initialize()
        {
            var preset = PresetManager.GetPreset(presetName) as CPin2Line;

            if (preset != null)
            {
                Preset = preset;

                // Enter boxes get global indices 1 to N. Confirm boxes continue from N+1 to 2N, so
                // with N = 4 they are 5 to 8. The two loops must share one numbering so that no
                // index is reused across rows.
                for (uint i = 0; i < pinBoxCountPerRow; i++)
                {
                    preset.CreatePinBox(elementName["EnterPin"], i + 1, i + 1);
                }

                for (uint i = 0; i < pinBoxCountPerRow; i++)
                {
                    // The second argument restarts at 1 in each row, while the third counts on
                    // from the enter row. Both loops must run before AddActionToUIPlate and
                    // CreateTree so that the boxes exist when the tree is built.
                    preset.CreatePinBox(elementName["ConfirmPin"], i + 1, pinBoxCountPerRow + i + 1);
                }

                // Actions are attached before the tree is created, and both steps run only when
                // the preset resolved. If the preset is missing, no elements exist and every
                // GetElement lookup below returns null.
                AddActionToUIPlate();
                CreateTree();
            }

            // Relayout handlers are attached after CreateTree because the message TextBoxes are
            // only reachable once the tree exists. Dispose removes these same handlers, so the
            // element names used here and there must stay the same.
            TextBox button1 = GetElement("EnterMessage") as TextBox;
            if (button1 != null)
            {
                button1.Relayout += OnTextRelayout;
            }

            TextBox button2 = GetElement("ConfirmMessage") as TextBox;
            if (button2 != null)
            {
                button2.Relayout += OnTextRelayout;
            }
        }

        /// <summary>
        /// Identifies the EnterMessageText bindable property.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty EnterMessageTextProperty = BindableProperty.Create("EnterMessageText",
            typeof(string),
            typeof(Pin2Line),
            default(string),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                // The change handler pushes the new value into the TextBox. The cast assumes the
                // bindable is a Pin2Line, because the property is registered only on this type.
                var owner = bindable as Pin2Line;
                owner.privateEnterMessageText = (string)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                // The default value is read from the live element, so the first read can throw if
                // the tree holds no EnterMessage.
                var owner = bindable as Pin2Line;
                return owner.privateEnterMessageText;
            });

        /// <summary>
        /// Identifies the ConfirmMessageText bindable property.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ConfirmMessageTextProperty = BindableProperty.Create("ConfirmMessageText",
            typeof(string),
            typeof(Pin2Line),
            default(string),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var owner = bindable as Pin2Line;
                owner.privateConfirmMessageText = (string)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                // The first read can throw if the tree holds no ConfirmMessage.
                var owner = bindable as Pin2Line;
                return owner.privateConfirmMessageText;
            });

        /// <summary>
        /// Identifies the GapBetweenPins bindable property.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty GapBetweenPinsProperty = BindableProperty.Create("GapBetweenPins",
            typeof(int),
            typeof(Pin2Line),
            default(int),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var owner = bindable as Pin2Line;
                owner.privateGapBetweenPins = (int)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                // The default value reflects the preset's root item gap, and it falls back to 0
                // only when no root layout exists.
                var owner = bindable as Pin2Line;
                return owner.privateGapBetweenPins;
            });

        /// <summary>
        /// Identifies the EnterMessagePropertyMapProperty bindable property.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty EnterMessagePropertyMapProperty = BindableProperty.Create("EnterMessagePropertyMap",
            typeof(Dictionary<string, Object>),
            typeof(Pin2Line),
            default(Dictionary<string, Object>),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                // Map, gap, padding and alignment properties have no defaultValueCreator, so they
                // start at their type default and do nothing until they are first set.
                var owner = bindable as Pin2Line;
                owner.privateEnterMessagePropertyMap = (Dictionary<string, Object>)newValue;
            });

        /// <summary>
        /// Identifies the EnterPinFieldItemGapProperty bindable property.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty EnterPinFieldItemGapProperty = BindableProperty.Create("EnterPinFieldItemGap",
            typeof(int),
            typeof(Pin2Line),
            default(int),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var owner = bindable as Pin2Line;
                owner.privateEnterPinFieldItemGap = (int)newValue;
            });

        /// <summary>
        /// Identifies the EnterPinFieldPaddingProperty bindable property.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty EnterPinFieldPaddingProperty = BindableProperty.Create("EnterPinFieldPadding",
            typeof(Padding),
            typeof(Pin2Line),
            default(Padding),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var owner = bindable as Pin2Line;
                owner.privateEnterPinFieldPadding = (Padding)newValue;
            });

        /// <summary>
        /// Identifies the ConfirmMessagePropertyMapProperty bindable property.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ConfirmMessagePropertyMapProperty = BindableProperty.Create("ConfirmMessagePropertyMap",
            typeof(Dictionary<string, Object>),
            typeof(Pin2Line),
            default(Dictionary<string, Object>),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var owner = bindable as Pin2Line;
                owner.privateConfirmMessagePropertyMap = (Dictionary<string, Object>)newValue;
            });

        /// <summary>
        /// Identifies the ConfirmPinFieldItemGapProperty bindable property.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ConfirmPinFieldItemGapProperty = BindableProperty.Create("ConfirmPinFieldItemGap",
            typeof(int),
            typeof(Pin2Line),
            default(int),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var owner = bindable as Pin2Line;
                owner.privateConfirmPinFieldItemGap = (int)newValue;
            });

        /// <summary>
        /// Identifies the ConfirmPinFieldPaddingProperty bindable property.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ConfirmPinFieldPaddingProperty = BindableProperty.Create("ConfirmPinFieldPadding",
            typeof(Padding),
            typeof(Pin2Line),
            default(Padding),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var owner = bindable as Pin2Line;
                owner.privateConfirmPinFieldPadding = (Padding)newValue;
            });

        /// <summary>
        /// Identifies the PinBoxAlignmentProperty bindable property.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty PinBoxAlignmentProperty = BindableProperty.Create("PinBoxAlignment",
            typeof(Aligns),
            typeof(Pin2Line),
            default(Aligns),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                // Setting the same alignment again does not reapply it, because the change handler
                // runs only when the value differs.
                var owner = bindable as Pin2Line;
                owner.privatePinBoxAlignment = (Aligns)newValue;
            });
    }
}
