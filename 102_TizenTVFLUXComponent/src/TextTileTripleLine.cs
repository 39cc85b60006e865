using System;
using System.Collections.Generic;
using System.ComponentModel;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// TextTileTripleLine provides Triple Line preset used at TextTile.
    /// The default design of this preset is as follows:
    /// [firstLineSubTextHolder][firstLineSubTextHolder][firstLineSubTextHolder][firstLineSubTextHolder][firstLineSubTextHolder]
    /// [mainText]
    /// [secondLineSubTextHolder][secondLineSubTextHolder][secondLineSubTextHolder][secondLineSubTextHolder][secondLineSubTextHolder]
    /// </summary>
    public class TextTileTripleLine : TextTileBase
    {
        private TextTileTripleLinePresetBase textTilePreset;

        /// <summary>
        /// The constructor of TextTileTripleLine class.
        /// </summary>
        /// <param name="preset"> The preset's name.</param>
        /// <param name="enableUIPlate">True if uiplate is enabled.</param>
        public TextTileTripleLine(string preset, bool enableUIPlate = true) : base(preset, enableUIPlate)
        {
            // Initialize must run in every constructor, since everything else in the class assumes
            // the preset has been cast.
            Initialize();
        }

        /// <summary>
        /// The constructor of TextTileTripleLine class.
        /// </summary>
        /// <param name="preset"> The preset's name.</param>
        /// <param name="selectionType">The selectionType's name.</param>
        /// <param name="enableUIPlte">True if uiplate is enabled.</param>
        public TextTileTripleLine(string preset, SelectionTypes selectionType, bool enableUIPlte = true)
            : base(preset, enableUIPlte, selectionType)
        {
            // This overload passes its arguments to the base in a different order: the UI-plate
            // flag comes before the selection type.
            Initialize();
        }

        /// <summary>
        /// The bindable property of the MainText attribute.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty MainTextProperty =
            BindableProperty.Create(nameof(MainText), typeof(string), typeof(TextTileTripleLine), default(string), propertyChanged: (bindable, oldValue, newValue) =>
            {
                // This callback and every callback below cast without checking the type, which
                // holds because each property is registered with TextTileTripleLine as its
                // declaring type.
                var obj = (TextTileTripleLine)bindable;
                // The new value goes straight into MainTextBase, so the base class owns the stored
                // main text and this property only forwards to it.
                obj.privateMainText = (string)newValue;
            }, defaultValueCreator: (bindable) =>
            {
                // This reads the current main text back from the base, so the first GetValue on a
                // fresh tile returns what the preset already shows instead of null.
                var obj = (TextTileTripleLine)bindable;
                return obj.privateMainText;
            });

        /// <summary>
        /// The bindable property of the SubText1_1 attribute.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubText1_1Property =
            BindableProperty.Create(nameof(SubText1_1), typeof(string), typeof(TextTileTripleLine), default(string), propertyChanged: (bindable, oldValue, newValue) =>
            {
                var obj = (TextTileTripleLine)bindable;
                // The bound value is forwarded to the text box, and a null value is passed through
                // as text. If the preset has no SubText11 the value is silently dropped.
                obj.privateSubText1_1 = (string)newValue;
            }, defaultValueCreator: (bindable) =>
            {
                // This reads the default back from the live text box, so a binding's first read
                // sees the preset's text. If that sub-text was not created, the default is null.
                var obj = (TextTileTripleLine)bindable;
                return obj.privateSubText1_1;
            });

        /// <summary>
        /// The bindable property of the SubText1_2 attribute.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubText1_2Property =
            BindableProperty.Create(nameof(SubText1_2), typeof(string), typeof(TextTileTripleLine), default(string), propertyChanged: (bindable, oldValue, newValue) =>
            {
                var obj = (TextTileTripleLine)bindable;
                obj.privateSubText1_2 = (string)newValue;
            }, defaultValueCreator: (bindable) =>
            {
                var obj = (TextTileTripleLine)bindable;
                return obj.privateSubText1_2;
            });

        /// <summary>
        /// The bindable property of the SubText1_3 attribute.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubText1_3Property =
            BindableProperty.Create(nameof(SubText1_3), typeof(string), typeof(TextTileTripleLine), default(string), propertyChanged: (bindable, oldValue, newValue) =>
            {
                var obj = (TextTileTripleLine)bindable;
                obj.privateSubText1_3 = (string)newValue;
            }, defaultValueCreator: (bindable) =>
            {
                var obj = (TextTileTripleLine)bindable;
                return obj.privateSubText1_3;
            });

        /// <summary>
        /// The bindable property of the SubText1_4 attribute.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubText1_4Property =
            BindableProperty.Create(nameof(SubText1_4), typeof(string), typeof(TextTileTripleLine), default(string), propertyChanged: (bindable, oldValue, newValue) =>
            {
                var obj = (TextTileTripleLine)bindable;
                obj.privateSubText1_4 = (string)newValue;
            }, defaultValueCreator: (bindable) =>
            {
                var obj = (TextTileTripleLine)bindable;
                return obj.privateSubText1_4;
            });

        /// <summary>
        /// The bindable property of the SubText1_5 attribute.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubText1_5Property =
            BindableProperty.Create(nameof(SubText1_5), typeof(string), typeof(TextTileTripleLine), default(string), propertyChanged: (bindable, oldValue, newValue) =>
            {
                var obj = (TextTileTripleLine)bindable;
                obj.privateSubText1_5 = (string)newValue;
            }, defaultValueCreator: (bindable) =>
            {
                var obj = (TextTileTripleLine)bindable;
                return obj.privateSubText1_5;
            });

        /// <summary>
        /// The bindable property of the SubText2_1 attribute.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubText2_1Property =
            BindableProperty.Create(nameof(SubText2_1), typeof(string), typeof(TextTileTripleLine), default(string), propertyChanged: (bindable, oldValue, newValue) =>
            {
                var obj = (TextTileTripleLine)bindable;
                obj.privateSubText2_1 = (string)newValue;
            }, defaultValueCreator: (bindable) =>
            {
                var obj = (TextTileTripleLine)bindable;
                return obj.privateSubText2_1;
            });

        /// <summary>
        /// The bindable property of the SubText2_2 attribute.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubText2_2Property =
            BindableProperty.Create(nameof(SubText2_2), typeof(string), typeof(TextTileTripleLine), default(string), propertyChanged: (bindable, oldValue, newValue) =>
            {
                var obj = (TextTileTripleLine)bindable;
                obj.privateSubText2_2 = (string)newValue;
            }, defaultValueCreator: (bindable) =>
            {
                var obj = (TextTileTripleLine)bindable;
                return obj.privateSubText2_2;
            });

        /// <summary>
        /// The bindable property of the SubText2_3 attribute.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubText2_3Property =
            BindableProperty.Create(nameof(SubText2_3), typeof(string), typeof(TextTileTripleLine), default(string), propertyChanged: (bindable, oldValue, newValue) =>
            {
                var obj = (TextTileTripleLine)bindable;
                obj.privateSubText2_3 = (string)newValue;
            }, defaultValueCreator: (bindable) =>
            {
                var obj = (TextTileTripleLine)bindable;
                return obj.privateSubText2_3;
            });

        /// <summary>
        /// The bindable property of the SubText2_4 attribute.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubText2_4Property =
            BindableProperty.Create(nameof(SubText2_4), typeof(string), typeof(TextTileTripleLine), default(string), propertyChanged: (bindable, oldValue, newValue) =>
            {
                var obj = (TextTileTripleLine)bindable;
                obj.privateSubText2_4 = (string)newValue;
            }, defaultValueCreator: (bindable) =>
            {
                var obj = (TextTileTripleLine)bindable;
                return obj.privateSubText2_4;
            });

        /// <summary>
        /// The bindable property of the SubText2_5 attribute.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubText2_5Property =
            BindableProperty.Create(nameof(SubText2_5), typeof(string), typeof(TextTileTripleLine), default(string), propertyChanged: (bindable, oldValue, newValue) =>
            {
                var obj = (TextTileTripleLine)bindable;
                obj.privateSubText2_5 = (string)newValue;
            }, defaultValueCreator: (bindable) =>
            {
                var obj = (TextTileTripleLine)bindable;
                return obj.privateSubText2_5;
            });

        /// <summary>
        /// The bindable property of the SubText1_1PropertyMap attribute.
        /// This included Text, PointSize and Color.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubText1_1PropertyMapProperty =
            BindableProperty.Create(nameof(SubText1_1PropertyMap), typeof(Dictionary<string, object>), typeof(TextTileTripleLine), default(Dictionary<string, object>), propertyChanged: (bindable, oldValue, newValue) =>
            {
                // Map properties have no defaultValueCreator and their public wrappers have no
                // getter, so they work only in the write direction, from the binding to the text
                // box.
                var obj = (TextTileTripleLine)bindable;
                // The cast hands the same dictionary instance to the setter, which then removes
                // keys from it in place.
                obj.privateSubText1_1PropertyMap = (Dictionary<string, object>)newValue;
            });

        /// <summary>
        /// The bindable property of the SubText1_2PropertyMap attribute.
        /// This included Text, PointSize and Color.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubText1_2PropertyMapProperty =
            BindableProperty.Create(nameof(SubText1_2PropertyMap), typeof(Dictionary<string, object>), typeof(TextTileTripleLine), default(Dictionary<string, object>), propertyChanged: (bindable, oldValue, newValue) =>
            {
                var obj = (TextTileTripleLine)bindable;
                obj.privateSubText1_2PropertyMap = (Dictionary<string, object>)newValue;
            });

        /// <summary>
        /// The bindable property of the SubText1_3PropertyMap attribute.
        /// This included Text, PointSize and Color.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubText1_3PropertyMapProperty =
            BindableProperty.Create(nameof(SubText1_3PropertyMap), typeof(Dictionary<string, object>), typeof(TextTileTripleLine), default(Dictionary<string, object>), propertyChanged: (bindable, oldValue, newValue) =>
            {
                var obj = (TextTileTripleLine)bindable;
                obj.privateSubText1_3PropertyMap = (Dictionary<string, object>)newValue;
            });

        /// <summary>
        /// The bindable property of the SubText1_4PropertyMap attribute.
        /// This included Text, PointSize and Color.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubText1_4PropertyMapProperty =
            BindableProperty.Create(nameof(SubText1_4PropertyMap), typeof(Dictionary<string, object>), typeof(TextTileTripleLine), default(Dictionary<string, object>), propertyChanged: (bindable, oldValue, newValue) =>
            {
                var obj = (TextTileTripleLine)bindable;
                obj.privateSubText1_4PropertyMap = (Dictionary<string, object>)newValue;
            });

        /// <summary>
        /// The bindable property of the SubText1_5PropertyMap attribute.
        /// This included Text, PointSize and Color.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubText1_5PropertyMapProperty =
            BindableProperty.Create(nameof(SubText1_5PropertyMap), typeof(Dictionary<string, object>), typeof(TextTileTripleLine), default(Dictionary<string, object>), propertyChanged: (bindable, oldValue, newValue) =>
            {
                var obj = (TextTileTripleLine)bindable;
                obj.privateSubText1_5PropertyMap = (Dictionary<string, object>)newValue;
            });

        /// <summary>
        /// The bindable property of the SubText2_1PropertyMap attribute.
        /// This included Text, PointSize and Color.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubText2_1PropertyMapProperty =
            BindableProperty.Create(nameof(SubText2_1PropertyMap), typeof(Dictionary<string, object>), typeof(TextTileTripleLine), default(Dictionary<string, object>), propertyChanged: (bindable, oldValue, newValue) =>
            {
                var obj = (TextTileTripleLine)bindable;
                obj.privateSubText2_1PropertyMap = (Dictionary<string, object>)newValue;
            });

        /// <summary>
        /// The bindable property of the SubText2_2PropertyMap attribute.
        /// This included Text, PointSize and Color.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubText2_2PropertyMapProperty =
            BindableProperty.Create(nameof(SubText2_2PropertyMap), typeof(Dictionary<string, object>), typeof(TextTileTripleLine), default(Dictionary<string, object>), propertyChanged: (bindable, oldValue, newValue) =>
            {
                var obj = (TextTileTripleLine)bindable;
                obj.privateSubText2_2PropertyMap = (Dictionary<string, object>)newValue;
            });

        /// <summary>
        /// The bindable property of the SubText2_3PropertyMap attribute.
        /// This included Text, PointSize and Color.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubText2_3PropertyMapProperty =
            BindableProperty.Create(nameof(SubText2_3PropertyMap), typeof(Dictionary<string, object>), typeof(TextTileTripleLine), default(Dictionary<string, object>), propertyChanged: (bindable, oldValue, newValue) =>
            {
                var obj = (TextTileTripleLine)bindable;
                obj.privateSubText2_3PropertyMap = (Dictionary<string, object>)newValue;
            });

        /// <summary>
        /// The bindable property of the SubText2_4PropertyMap attribute.
        /// This included Text, PointSize and Color.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubText2_4PropertyMapProperty =
            BindableProperty.Create(nameof(SubText2_4PropertyMap), typeof(Dictionary<string, object>), typeof(TextTileTripleLine), default(Dictionary<string, object>), propertyChanged: (bindable, oldValue, newValue) =>
            {
                var obj = (TextTileTripleLine)bindable;
                obj.privateSubText2_4PropertyMap = (Dictionary<string, object>)newValue;
            });

        /// <summary>
        /// The bindable property of the SubText2_5PropertyMap attribute.
        /// This included Text, PointSize and Color.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubText2_5PropertyMapProperty =
            BindableProperty.Create(nameof(SubText2_5PropertyMap), typeof(Dictionary<string, object>), typeof(TextTileTripleLine), default(Dictionary<string, object>), propertyChanged: (bindable, oldValue, newValue) =>
            {
                var obj = (TextTileTripleLine)bindable;
                obj.privateSubText2_5PropertyMap = (Dictionary<string, object>)newValue;
            });

        /// <summary>
        /// Gets and sets the mainText attribute of TextTileTripleLine.
        /// </summary>
        public string MainText
        {
            get
            {
                // The value returned comes from the bindable store. Its initial value is produced
                // by the defaultValueCreator above, which reads MainTextBase.
                return (string)GetValue(MainTextProperty);
            }

            set
            {
                SetValue(MainTextProperty, value);
            }
        }

        /// <summary>
        /// Gets and sets the subText1_1 attribute of TextTileTripleLine.
        /// </summary>
        public string SubText1_1
        {
            get
            {
                // The read goes through the bindable store and not straight to the text box, so a
                // change made directly on the TextBox may not show up here.
                return (string)GetValue(SubText1_1Property);
            }

            set
            {
                SetValue(SubText1_1Property, value);
            }
        }

        /// <summary>
        /// Gets and sets the subText1_2 attribute of TextTileTripleLine.
        /// </summary>
        public string SubText1_2
        {
            get
            {
                return (string)GetValue(SubText1_2Property);
            }

            set
            {
                SetValue(SubText1_2Property, value);
            }
        }

        /// <summary>
        /// Gets and sets the subText1_3 attribute of TextTileTripleLine.
        /// </summary>
        public string SubText1_3
        {
            get
            {
                return (string)GetValue(SubText1_3Property);
            }

            set
            {
                SetValue(SubText1_3Property, value);
            }
        }

        /// <summary>
        /// Gets and sets the subText1_4 attribute of TextTileTripleLine.
        /// </summary>
        public string SubText1_4
        {
            get
            {
                return (string)GetValue(SubText1_4Property);
            }

            set
            {
                SetValue(SubText1_4Property, value);
            }
        }

        /// <summary>
        /// Gets and sets the subText1_5 attribute of TextTileTripleLine.
        /// </summary>
        public string SubText1_5
        {
            get
            {
                return (string)GetValue(SubText1_5Property);
            }

            set
            {
                SetValue(SubText1_5Property, value);
            }
        }

        /// <summary>
        /// Gets and sets the subText2_1 attribute of TextTileTripleLine.
        /// </summary>
        public string SubText2_1
        {
            get
            {
                return (string)GetValue(SubText2_1Property);
            }

            set
            {
                SetValue(SubText2_1Property, value);
            }
        }

        /// <summary>
        /// Gets and sets the subText2_2 attribute of TextTileTripleLine.
        /// </summary>
        public string SubText2_2
        {
            get
            {
                return (string)GetValue(SubText2_2Property);
            }

            set
            {
                SetValue(SubText2_2Property, value);
            }
        }

        /// <summary>
        /// Gets and sets the subText2_3 attribute of TextTileTripleLine.
        /// </summary>
        public string SubText2_3
        {
            get
            {
                return (string)GetValue(SubText2_3Property);
            }

            set
            {
                SetValue(SubText2_3Property, value);
            }
        }

        /// <summary>
        /// Gets and sets the subText2_4 attribute of TextTileTripleLine.
        /// </summary>
        public string SubText2_4
        {
            get
            {
                return (string)GetValue(SubText2_4Property);
            }

            set
            {
                SetValue(SubText2_4Property, value);
            }
        }

        /// <summary>
        /// Gets and sets the subText2_5 attribute of TextTileTripleLine.
        /// </summary>
        public string SubText2_5
        {
            get
            {
                return (string)GetValue(SubText2_5Property);
            }

            set
            {
                SetValue(SubText2_5Property, value);
            }
        }

        /// <summary>
        /// Gets and sets the subText1_1PropertyMap attribute of TextTileTripleLine.
        /// This included Text, PointSize and Color.
        /// </summary>
        public Dictionary<string, object> SubText1_1PropertyMap
        {
            // Only a setter is exposed, so these maps can be assigned or bound but never read
            // back.
            set
            {
                SetValue(SubText1_1PropertyMapProperty, value);
            }
        }

        /// <summary>
        /// Gets and sets the subText1_2PropertyMap attribute of TextTileTripleLine.
        /// This included Text, PointSize and Color.
        /// </summary>
        public Dictionary<string, object> SubText1_2PropertyMap
        {
            set
            {
                SetValue(SubText1_2PropertyMapProperty, value);
            }
        }

        /// <summary>
        /// Gets and sets the subText1_3PropertyMap attribute of TextTileTripleLine.
        /// This included Text, PointSize and Color.
        /// </summary>
        public Dictionary<string, object> SubText1_3PropertyMap
        {
            set
            {
                SetValue(SubText1_3PropertyMapProperty, value);
            }
        }

        /// <summary>
        /// Gets and sets the subText1_4PropertyMap attribute of TextTileTripleLine.
        /// This included Text, PointSize and Color.
        /// </summary>
        public Dictionary<string, object> SubText1_4PropertyMap
        {
            set
            {
                SetValue(SubText1_4PropertyMapProperty, value);
            }
        }

        /// <summary>
        /// Gets and sets the subText1_5PropertyMap attribute of TextTileTripleLine.
        /// This included Text, PointSize and Color.
        /// </summary>
        public Dictionary<string, object> SubText1_5PropertyMap
        {
            set
            {
                SetValue(SubText1_5PropertyMapProperty, value);
            }
        }

        /// <summary>
        /// Gets and sets the subText2_1PropertyMap attribute of TextTileTripleLine.
        /// This included Text, PointSize and Color.
        /// </summary>
        public Dictionary<string, object> SubText2_1PropertyMap
        {
            set
            {
                SetValue(SubText2_1PropertyMapProperty, value);
            }
        }

        /// <summary>
        /// Gets and sets the subText2_2PropertyMap attribute of TextTileTripleLine.
        /// This included Text, PointSize and Color.
        /// </summary>
        public Dictionary<string, object> SubText2_2PropertyMap
        {
            set
            {
                SetValue(SubText2_2PropertyMapProperty, value);
            }
        }

        /// <summary>
        /// Gets and sets the subText2_3PropertyMap attribute of TextTileTripleLine.
        /// This included Text, PointSize and Color.
        /// </summary>
        public Dictionary<string, object> SubText2_3PropertyMap
        {
            set
            {
                SetValue(SubText2_3PropertyMapProperty, value);
            }
        }

        /// <summary>
        /// Gets and sets the subText2_4PropertyMap attribute of TextTileTripleLine.
        /// This included Text, PointSize and Color.
        /// </summary>
        public Dictionary<string, object> SubText2_4PropertyMap
        {
            set
            {
                SetValue(SubText2_4PropertyMapProperty, value);
            }
        }

        /// <summary>
        /// Gets and sets the subText2_5PropertyMap attribute of TextTileTripleLine.
        /// This included Text, PointSize and Color.
        /// </summary>
        public Dictionary<string, object> SubText2_5PropertyMap
        {
            set
            {
                SetValue(SubText2_5PropertyMapProperty, value);
            }
        }

        /// <summary>
        /// Gets and Sets the privateMainText.
        /// This is private and should not be called from non-binding section.
        /// </summary>
        private string privateMainText
        {
            get
            {
                // MainTextBase is the base class's storage for the main line. This wrapper exists
                // so the bindable callbacks can reach it by the same pattern as the sub-texts.
                return MainTextBase;
            }

            set
            {
                MainTextBase = value;
            }
        }

        /// <summary>
        /// Gets and Sets the privateSubText1_1.
        /// This is private and should not be called from non-binding section.
        /// </summary>
        private string privateSubText1_1
        {
            get
            {
                // The null-conditional makes a missing sub-text read as null instead of throwing.
                return textTilePreset.SubText11?.Text;
            }

            set
            {
                var textBox = textTilePreset.SubText11;
                // When the preset did not create this sub-text the value is dropped, and a later
                // read through the getter returns null.
                if (textBox != null)
                {
                    // Unlike the other first-line sub-texts, setting SubText1_1 does not call
                    // UpdateLayoutAfterSubTextVisibilityChanged.
                    textBox.Text = value;
                }
            }
        }

        /// <summary>
        /// Gets and Sets the privateSubText1_2.
        /// This is private and should not be called from non-binding section.
        /// </summary>
        private string privateSubText1_2
        {
            get
            {
                return textTilePreset.SubText12?.Text;
            }

            set
            {
                var textBox = textTilePreset.SubText12;
                if (textBox != null)
                {
                    textBox.Text = value;
                    // The arguments are the sub-text's position in its line (2) and the line index
                    // (1). Changing the text can change whether the box is shown, so the line
                    // layout is recalculated right after the text is set. In this class the first
                    // sub-text of each line does not make this call.
                    UpdateLayoutAfterSubTextVisibilityChanged(textTilePreset.firstLineSubTextLayout, textBox, 2, 1);
                }
            }
        }

        /// <summary>
        /// Gets and Sets the privateSubText1_3.
        /// This is private and should not be called from non-binding section.
        /// </summary>
        private string privateSubText1_3
        {
            get
            {
                return textTilePreset.SubText13?.Text;
            }

            set
            {
                var textBox = textTilePreset.SubText13;
                if (textBox != null)
                {
                    textBox.Text = value;
                    // Position 3 of line 1. The layout update must come after the Text assignment
                    // so it sees the new value.
                    UpdateLayoutAfterSubTextVisibilityChanged(textTilePreset.firstLineSubTextLayout, textBox, 3, 1);
                }
            }
        }

        /// <summary>
        /// Gets and Sets the privateSubText1_4.
        /// This is private and should not be called from non-binding section.
        /// </summary>
        private string privateSubText1_4
        {
            get
            {
                return textTilePreset.SubText14?.Text;
            }

            set
            {
                var textBox = textTilePreset.SubText14;
                if (textBox != null)
                {
                    textBox.Text = value;
                    // Position 4 of line 1. The layout update must come after the Text assignment
                    // so it sees the new value.
                    UpdateLayoutAfterSubTextVisibilityChanged(textTilePreset.firstLineSubTextLayout, textBox, 4, 1);
                }
            }
        }

        /// <summary>
        /// Gets and Sets the privateSubText1_5.
        /// This is private and should not be called from non-binding section.
        /// </summary>
        private string privateSubText1_5
        {
            get
            {
                return textTilePreset.SubText15?.Text;
            }

            set
            {
                var textBox = textTilePreset.SubText15;
                if (textBox != null)
                {
                    textBox.Text = value;
                    // Position 5 of line 1, the last sub-text slot on the first line.
                    UpdateLayoutAfterSubTextVisibilityChanged(textTilePreset.firstLineSubTextLayout, textBox, 5, 1);
                }
            }
        }

        /// <summary>
        /// Gets and Sets the privateSubText2_1.
        /// This is private and should not be called from non-binding section.
        /// </summary>
        private string privateSubText2_1
        {
            get
            {
                return textTilePreset.SubText21?.Text;
            }

            set
            {
                var textBox = textTilePreset.SubText21;
                if (textBox != null)
                {
                    // As with SubText1_1, the first sub-text of the second line sets only its text
                    // and does not recalculate the line layout.
                    textBox.Text = value;
                }
            }
        }

        /// <summary>
        /// Gets and Sets the privateSubText2_2.
        /// This is private and should not be called from non-binding section.
        /// </summary>
        private string privateSubText2_2
        {
            get
            {
                return textTilePreset.SubText22?.Text;
            }

            set
            {
                var textBox = textTilePreset.SubText22;
                if (textBox != null)
                {
                    textBox.Text = value;
                    // Line index 2 goes with secondLineSubTextLayout. The index and the layout
                    // passed must name the same line, or the weights and alignments of the other
                    // line would be used.
                    UpdateLayoutAfterSubTextVisibilityChanged(textTilePreset.secondLineSubTextLayout, textBox, 2, 2);
                }
            }
        }

        /// <summary>
        /// Gets and Sets the privateSubText2_3.
        /// This is private and should not be called from non-binding section.
        /// </summary>
        private string privateSubText2_3
        {
            get
            {
                return textTilePreset.SubText23?.Text;
            }

            set
            {
                var textBox = textTilePreset.SubText23;
                if (textBox != null)
                {
                    textBox.Text = value;
                    // Position 3 of line 2. The layout update must come after the Text assignment
                    // so it sees the new value.
                    UpdateLayoutAfterSubTextVisibilityChanged(textTilePreset.secondLineSubTextLayout, textBox, 3, 2);
                }
            }
        }

        /// <summary>
        /// Gets and Sets the privateSubText2_4.
        /// This is private and should not be called from non-binding section.
        /// </summary>
        private string privateSubText2_4
        {
            get
            {
                return textTilePreset.SubText24?.Text;
            }

            set
            {
                var textBox = textTilePreset.SubText24;
                if (textBox != null)
                {
                    textBox.Text = value;
                    // Position 4 of line 2. The layout update must come after the Text assignment
                    // so it sees the new value.
                    UpdateLayoutAfterSubTextVisibilityChanged(textTilePreset.secondLineSubTextLayout, textBox, 4, 2);
                }
            }
        }

        /// <summary>
        /// Gets and Sets the privateSubText2_5.
        /// This is private and should not be called from non-binding section.
        /// </summary>
        private string privateSubText2_5
        {
            get
            {
                return textTilePreset.SubText25?.Text;
            }

            set
            {
                var textBox = textTilePreset.SubText25;
                if (textBox != null)
                {
                    textBox.Text = value;
                    // Position 5 of line 2, the last sub-text slot on the second line.
                    UpdateLayoutAfterSubTextVisibilityChanged(textTilePreset.secondLineSubTextLayout, textBox, 5, 2);
                }
            }
        }

        /// <summary>
        /// Gets and Sets the privateSubText1_1PropertyMap.
        /// This included Text, PointSize and Color.
        /// This is private and should not be called from non-binding section.
        /// </summary>
        private Dictionary<string, object> privateSubText1_1PropertyMap
        {
            /* This would be used at Binding */
            set
            {
                // A null map is ignored rather than clearing the text box, so setting the map back
                // to null leaves the last applied Text, PointSize and Color in place.
                if (value == null)
                {
                    return;
                }

                var textBox = textTilePreset.SubText11;

                // If the preset did not create this sub-text, the map is dropped and its keys are
                // not filtered.
                if (textBox != null)
                {
                    /* Remove properties which cannot be animatable */
                    foreach (string key in new List<string>(value.Keys))
                    {
                        if (!textBox.CanBeChanged(key))
                        {
                            value.Remove(key);
                        }
                    }

                    // Only keys that CanBeChanged accepted reach SetProperty. An empty map, or one
                    // in which every key was rejected, is still passed on.
                    textBox.SetProperty(value);
                }
            }
        }

        /// <summary>
        /// Gets and Sets the privateSubText1_2PropertyMap.
        /// This included Text, PointSize and Color.
        /// This is private and should not be called from non-binding section.
        /// </summary>
        private Dictionary<string, object> privateSubText1_2PropertyMap
        {
            /* This would be used at Binding */
            set
            {
                if (value == null)
                {
                    return;
                }

                var textBox = textTilePreset.SubText12;

                if (textBox != null)
                {
                    /* Remove properties which cannot be animatable */
                    foreach (string key in new List<string>(value.Keys))
                    {
                        if (!textBox.CanBeChanged(key))
                        {
                            value.Remove(key);
                        }
                    }

                    textBox.SetProperty(value);
                }
            }
        }

        /// <summary>
        /// Gets and Sets the privateSubText1_3PropertyMap.
        /// This included Text, PointSize and Color.
        /// This is private and should not be called from non-binding section.
        /// </summary>
        private Dictionary<string, object> privateSubText1_3PropertyMap
        {
            /* This would be used at Binding */
            set
            {
                if (value == null)
                {
                    return;
                }

                var textBox = textTilePreset.SubText13;

                if (textBox != null)
                {
                    /* Remove properties which cannot be animatable */
                    foreach (string key in new List<string>(value.Keys))
                    {
                        if (!textBox.CanBeChanged(key))
                        {
                            value.Remove(key);
                        }
                    }

                    textBox.SetProperty(value);
                }
            }
        }

        /// <summary>
        /// Gets and Sets the privateSubText1_4PropertyMap.
        /// This included Text, PointSize and Color.
        /// This is private and should not be called from non-binding section.
        /// </summary>
        private Dictionary<string, object> privateSubText1_4PropertyMap
        {
            /* This would be used at Binding */
            set
            {
                if (value == null)
                {
                    return;
                }

                var textBox = textTilePreset.SubText14;

                if (textBox != null)
                {
                    /* Remove properties which cannot be animatable */
                    foreach (string key in new List<string>(value.Keys))
                    {
                        if (!textBox.CanBeChanged(key))
                        {
                            value.Remove(key);
                        }
                    }

                    textBox.SetProperty(value);
                }
            }
        }

        /// <summary>
        /// Gets and Sets the privateSubText1_5PropertyMap.
        /// This included Text, PointSize and Color.
        /// This is private and should not be called from non-binding section.
        /// </summary>
        private Dictionary<string, object> privateSubText1_5PropertyMap
        {
            /* This would be used at Binding */
            set
            {
                if (value == null)
                {
                    return;
                }

                var textBox = textTilePreset.SubText15;

                if (textBox != null)
                {
                    /* Remove properties which cannot be animatable */
                    foreach (string key in new List<string>(value.Keys))
                    {
                        if (!textBox.CanBeChanged(key))
                        {
                            value.Remove(key);
                        }
                    }

                    textBox.SetProperty(value);
                }
            }
        }

        /// <summary>
        /// Gets and Sets the privateSubText2_1PropertyMap.
        /// This included Text, PointSize and Color.
        /// This is private and should not be called from non-binding section.
        /// </summary>
        private Dictionary<string, object> privateSubText2_1PropertyMap
        {
            /* This would be used at Binding */
            set
            {
                if (value == null)
                {
                    return;
                }

                var textBox = textTilePreset.SubText21;

                if (textBox != null)
                {
                    /* Remove properties which cannot be animatable */
                    foreach (string key in new List<string>(value.Keys))
                    {
                        if (!textBox.CanBeChanged(key))
                        {
                            value.Remove(key);
                        }
                    }

                    textBox.SetProperty(value);
                }
            }
        }

        /// <summary>
        /// Gets and Sets the privateSubText2_2PropertyMap.
        /// This included Text, PointSize and Color.
        /// This is private and should not be called from non-binding section.
        /// </summary>
        private Dictionary<string, object> privateSubText2_2PropertyMap
        {
            /* This would be used at Binding */
            set
            {
                if (value == null)
                {
                    return;
                }

                var textBox = textTilePreset.SubText22;

                if (textBox != null)
                {
                    /* Remove properties which cannot be animatable */
                    foreach (string key in new List<string>(value.Keys))
                    {
                        if (!textBox.CanBeChanged(key))
                        {
                            value.Remove(key);
                        }
                    }

                    textBox.SetProperty(value);
                }
            }
        }

        /// <summary>
        /// Gets and Sets the privateSubText2_3PropertyMap.
        /// This included Text, PointSize and Color.
        /// This is private and should not be called from non-binding section.
        /// </summary>
        private Dictionary<string, object> privateSubText2_3PropertyMap
        {
            /* This would be used at Binding */
            set
            {
                if (value == null)
                {
                    return;
                }

                var textBox = textTilePreset.SubText23;

                if (textBox != null)
                {
                    /* Remove properties which cannot be animatable */
                    foreach (string key in new List<string>(value.Keys))
                    {
                        if (!textBox.CanBeChanged(key))
                        {
                            value.Remove(key);
                        }
                    }

                    textBox.SetProperty(value);
                }
            }
        }

        /// <summary>
        /// Gets and Sets the privateSubText2_4PropertyMap.
        /// This included Text, PointSize and Color.
        /// This is private and should not be called from non-binding section.
        /// </summary>
        private Dictionary<string, object> privateSubText2_4PropertyMap
        {
            /* This would be used at Binding */
            set
            {
                if (value == null)
                {
                    return;
                }

                var textBox = textTilePreset.SubText24;

                if (textBox != null)
                {
                    /* Remove properties which cannot be animatable */
                    foreach (string key in new List<string>(value.Keys))
                    {
                        if (!textBox.CanBeChanged(key))
                        {
                            value.Remove(key);
                        }
                    }

                    textBox.SetProperty(value);
                }
            }
        }

        /// <summary>
        /// Gets and Sets the privateSubText2_5PropertyMap.
        /// This included Text, PointSize and Color.
        /// This is private and should not be called from non-binding section.
        /// </summary>
        private Dictionary<string, object> privateSubText2_5PropertyMap
        {
            /* This would be used at Binding */
            set
            {
                if (value == null)
                {
                    return;
                }

                var textBox = textTilePreset.SubText25;

                if (textBox != null)
                {
                    /* Remove properties which cannot be animatable */
                    foreach (string key in new List<string>(value.Keys))
                    {
                        if (!textBox.CanBeChanged(key))
                        {
                            value.Remove(key);
                        }
                    }

                    textBox.SetProperty(value);
                }
            }
        }

        /// <summary>
        /// Dispose function
        /// </summary>
        /// <param name="type">dispose type</param>
        protected override void Dispose(DisposeTypes type)
        {
            // The guard makes a second Dispose call a no-op, so base.Dispose runs at most once
            // through this override.
            if (disposed)
            {
                return;
            }

            base.Dispose(type);
            // The preset reference is dropped only after the base has disposed. Any property
            // setter reached after this point would dereference null.
            textTilePreset = null;
        }

        /// <summary>
        /// Changes color preset of text.
        /// </summary>
        /// <param name="mainTextColorPreset">Preset name of color for main-text.</param>
        /// <param name="subTextColorPreset">Preset name of color for sub-text.</param>
        internal override void ChangeTextColorPreset(string mainTextColorPreset, string subTextColorPreset)
        {
            // The base applies the main-text preset first. This override then passes the sub-text
            // preset to the sub-text boxes listed below, each only if the preset created it.
            base.ChangeTextColorPreset(mainTextColorPreset, subTextColorPreset);

            // A null check is needed because a preset may leave any sub-text slot uncreated.
            if (textTilePreset.SubText11 != null)
            {
                textTilePreset.SubText11.ThemeTextColorPreset = subTextColorPreset;
            }

            if (textTilePreset.SubText12 != null)
            {
                textTilePreset.SubText12.ThemeTextColorPreset = subTextColorPreset;
            }

            if (textTilePreset.SubText13 != null)
            {
                textTilePreset.SubText13.ThemeTextColorPreset = subTextColorPreset;
            }

            if (textTilePreset.SubText14 != null)
            {
                textTilePreset.SubText14.ThemeTextColorPreset = subTextColorPreset;
            }

            if (textTilePreset.SubText15 != null)
            {
                textTilePreset.SubText15.ThemeTextColorPreset = subTextColorPreset;
            }

            if (textTilePreset.SubText21 != null)
            {
                textTilePreset.SubText21.ThemeTextColorPreset = subTextColorPreset;
            }

            if (textTilePreset.SubText22 != null)
            {
                textTilePreset.SubText22.ThemeTextColorPreset = subTextColorPreset;
            }

            if (textTilePreset.SubText23 != null)
            {
                textTilePreset.SubText23.ThemeTextColorPreset = subTextColorPreset;
            }

            if (textTilePreset.SubText24 != null)
            {
                textTilePreset.SubText24.ThemeTextColorPreset = subTextColorPreset;
            }

            if (textTilePreset.SubText25 != null)
            {
                textTilePreset.SubText25.ThemeTextColorPreset = subTextColorPreset;
            }
        }

        internal override Dictionary<int, TextBox> GetCreatedSubTexts(int lineIndex)
        {
            // Only the value 1 selects the first line. Every other index, including 0 or 3, falls
            // through to the second line's data.
            if (lineIndex == 1)
            {
                // This returns the preset's own dictionary rather than a copy, so a caller that
                // changes it changes the preset's record of created sub-texts.
                return textTilePreset.firstLineCreatedSubTexts;
            }

            return textTilePreset.secondLineCreatedSubTexts;
        }

        internal override Dictionary<int, List<int>> GetSubTextWeights(int lineIndex)
        {
            // The same rule applies here: 1 means the first line and anything else means the
            // second, so callers must pass 1 or 2.
            if (lineIndex == 1)
            {
                return textTilePreset.firstLineSubTextWeights;
            }

            return textTilePreset.secondLineSubTextWeights;
        }

        internal override Dictionary<int, List<HorizontalAlignment>> GetSubTextHorizontalAlignment(int lineIndex)
        {
            // The same rule applies here: 1 means the first line and anything else means the
            // second.
            if (lineIndex == 1)
            {
                return textTilePreset.firstLineSubTextHorizontalAlignments;
            }

            return textTilePreset.secondLineSubTextHorizontalAlignments;
        }

        private void Initialize()
        {
            // The base constructor has already built the preset by the time this runs, so this
            // cast is the one point where the tile learns whether it has the triple-line layout it
            // needs. All the sub-text accessors dereference textTilePreset without a null check,
            // so it must be set before any bound value reaches them.
            textTilePreset = preset as TextTileTripleLinePresetBase;
            if (textTilePreset == null)
            {
                // This is thrown when the preset is null or is any type other than
                // TextTileTripleLinePresetBase. Since Initialize runs from both constructors, a
                // wrong preset name fails construction rather than leaving a tile with no
                // sub-texts.
                throw new ArgumentNullException($"preset was wrong : {preset}");
            }
        }
    }
}
