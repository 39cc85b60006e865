/*
 * Builds a TV popup on a preset that supplies its parts: title, message, custom area, background,
 * button row and root layout. Each public property is bindable, so SetValue runs a propertyChanged
 * callback that hands the value to a private property, and that private property updates the
 * preset's views. For properties that have a default creator, the first read asks the preset for
 * its current state. Buttons are created or destroyed when ButtonCount changes, and their focus,
 * key and execute events come back here as one ButtonEvent carrying the button's zero-based index.
 * Any change to size or visibility ends in UpdateLayoutInternal, which sizes the root layout to
 * fit the window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Tizen.TV.UIFW.UIConfig;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using View = Tizen.NUI.BaseComponents.View;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The PopupBase class.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class PopupBase : PopupToastBase
    {
        /// <summary>
        /// The MessageText bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty MessageTextProperty = BindableProperty.Create(nameof(MessageText), typeof(string), typeof(PopupBase), defaultValue: default(string), defaultValueCreator: (bindable) =>
        {
            // The default creator runs the first time the value is read, so MessageText starts
            // with whatever text the preset's message view already holds.
            PopupBase popupBase = (PopupBase)bindable;
            return popupBase.privateMessageText;
        }, propertyChanged: (bindable, oldValue, newValue) =>
        {
            // Runs after SetValue stores the new value and forwards it to privateMessageText,
            // which changes the preset's message view.
            PopupBase popupBase = (PopupBase)bindable;
            popupBase.privateMessageText = (string)newValue;
        });

        /// <summary>
        /// The TitleText bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TitleTextProperty = BindableProperty.Create(nameof(TitleText), typeof(string), typeof(PopupBase), defaultValue: default(string), defaultValueCreator: (bindable) =>
        {
            // Reads the preset's title text, so TitleText reflects the preset until it is first
            // set.
            PopupBase popupBase = (PopupBase)bindable;
            return popupBase.privateTitleText;
        }, propertyChanged: (bindable, oldValue, newValue) =>
        {
            PopupBase popupBase = (PopupBase)bindable;
            popupBase.privateTitleText = (string)newValue;
        });

        /// <summary>
        /// The ButtonCount bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ButtonCountProperty = BindableProperty.Create(nameof(ButtonCount), typeof(int), typeof(PopupBase), defaultValue: default(int), defaultValueCreator: (bindable) =>
        {
            // Reports the real length of the preset's button list, which is 0 when the list is
            // missing.
            PopupBase popupBase = (PopupBase)bindable;
            return popupBase.privateButtonCount;
        }, propertyChanged: (bindable, oldValue, newValue) =>
        {
            // Sends the new count to privateButtonCount, which creates or destroys buttons, lays
            // out again and moves focus back to the first button.
            PopupBase popupBase = (PopupBase)bindable;
            popupBase.privateButtonCount = (int)newValue;
        });

        /// <summary>
        /// The FocusedButtonIndex bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty FocusedButtonIndexProperty = BindableProperty.Create(nameof(FocusedButtonIndex), typeof(int), typeof(PopupBase), defaultValue: default(int), defaultValueCreator: (bindable) =>
        {
            // Reads the focusedButtonIndex field, which button focus events also keep up to date.
            PopupBase popupBase = (PopupBase)bindable;
            return popupBase.privateFocusedButtonIndex;
        }, propertyChanged: (bindable, oldValue, newValue) =>
        {
            PopupBase popupBase = (PopupBase)bindable;
            popupBase.privateFocusedButtonIndex = (int)newValue;
        });

        /// <summary>
        /// The CustomHeight bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty CustomHeightProperty = BindableProperty.Create(nameof(CustomHeight), typeof(int), typeof(PopupBase), defaultValue: default(int), defaultValueCreator: (bindable) =>
        {
            // Reads the unit height of the custom area, or 0 when the preset has no custom area.
            PopupBase popupBase = (PopupBase)bindable;
            return popupBase.privateCustomHeight;
        }, propertyChanged: (bindable, oldValue, newValue) =>
        {
            PopupBase popupBase = (PopupBase)bindable;
            popupBase.privateCustomHeight = (int)newValue;
        });

        /// <summary>
        /// The ThemeCustomAreaColorChip bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ThemeCustomAreaColorChipProperty = BindableProperty.Create(nameof(ThemeCustomAreaColorChip), typeof(string), typeof(PopupBase), defaultValue: default(string), defaultValueCreator: (bindable) =>
        {
            // Reads the custom area's theme background colour chip, or null when the preset has no
            // custom area.
            PopupBase popupBase = (PopupBase)bindable;
            return popupBase.privateThemeCustomAreaColorChip;
        }, propertyChanged: (bindable, oldValue, newValue) =>
        {
            PopupBase popupBase = (PopupBase)bindable;
            popupBase.privateThemeCustomAreaColorChip = (string)newValue;
        });

        /// <summary>
        /// The BackgroundImageURL bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty BackgroundImageURLProperty = BindableProperty.Create(nameof(BackgroundImageURL), typeof(string), typeof(PopupBase), defaultValue: default(string), defaultValueCreator: (bindable) =>
        {
            // The private getter fills in the common popup background path on first use, so the
            // default is never null.
            PopupBase popupBase = (PopupBase)bindable;
            return popupBase.privateBackgroundImageURL;
        }, propertyChanged: (bindable, oldValue, newValue) =>
        {
            PopupBase popupBase = (PopupBase)bindable;
            popupBase.privateBackgroundImageURL = (string)newValue;
        });

        /// <summary>
        /// The CustomContent bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty CustomContentProperty = BindableProperty.Create(nameof(CustomContent), typeof(ComponentBase), typeof(PopupBase), defaultValue: default(ComponentBase), defaultValueCreator: null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            // There is no default creator, so the preset is not asked for a default, and the
            // public property only offers a setter.
            PopupBase popupBase = (PopupBase)bindable;
            popupBase.privateCustomContent = (ComponentBase)newValue;
        });

        /// <summary>
        /// The TitlePropertyMap bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TitlePropertyMapProperty = BindableProperty.Create(nameof(TitlePropertyMap), typeof(Dictionary<string, object>), typeof(PopupBase), defaultValue: default(Dictionary<string, object>), defaultValueCreator: null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            // Forwards the map to privateTitlePropertyMap, which drops keys the title will not
            // accept and then applies the rest.
            PopupBase popupBase = (PopupBase)bindable;
            popupBase.privateTitlePropertyMap = (Dictionary<string, object>)newValue;
        });

        /// <summary>
        /// The TitleOverflowOption bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TitleOverflowOptionProperty = BindableProperty.Create(nameof(TitleOverflowOption), typeof(int), typeof(PopupBase), defaultValue: default(int), defaultValueCreator: null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            // Passed unchanged to the title view's OverflowOption when the preset has a title.
            PopupBase popupBase = (PopupBase)bindable;
            popupBase.privateTitleOverflowOption = (int)newValue;
        });

        /// <summary>
        /// The MessagePropertyMap bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty MessagePropertyMapProperty = BindableProperty.Create(nameof(MessagePropertyMap), typeof(Dictionary<string, object>), typeof(PopupBase), defaultValue: default(Dictionary<string, object>), defaultValueCreator: null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            // Forwards the map to privateMessagePropertyMap, which filters and applies it the same
            // way the title map is handled.
            PopupBase popupBase = (PopupBase)bindable;
            popupBase.privateMessagePropertyMap = (Dictionary<string, object>)newValue;
        });

        /// <summary>
        /// The MessageOverflowOption bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty MessageOverflowOptionProperty = BindableProperty.Create(nameof(MessageOverflowOption), typeof(int), typeof(PopupBase), defaultValue: default(int), defaultValueCreator: null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            // Passed unchanged to the message view's OverflowOption when the preset has a message.
            PopupBase popupBase = (PopupBase)bindable;
            popupBase.privateMessageOverflowOption = (int)newValue;
        });

        /// <summary>
        /// The ButtonPropertyMaps bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ButtonPropertyMapsProperty = BindableProperty.Create(nameof(ButtonPropertyMaps), typeof(List<KeyValueOfProperty>), typeof(PopupBase), defaultValue: default(List<KeyValueOfProperty>), defaultValueCreator: null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            // Each entry targets one button by its Index, and privateButtonPropertyMaps checks
            // that index against ButtonCount.
            PopupBase popupBase = (PopupBase)bindable;
            popupBase.privateButtonPropertyMaps = (List<KeyValueOfProperty>)newValue;
        });

        /// <summary>
        /// The ButtonIconPropertyMaps bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ButtonIconPropertyMapsProperty = BindableProperty.Create(nameof(ButtonIconPropertyMaps), typeof(List<KeyValueOfProperty>), typeof(PopupBase), defaultValue: default(List<KeyValueOfProperty>), defaultValueCreator: null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            // Each entry's map becomes the IconPropertyMap of the button at that entry's Index.
            PopupBase popupBase = (PopupBase)bindable;
            popupBase.privateButtonIconPropertyMaps = (List<KeyValueOfProperty>)newValue;
        });

        /// <summary>
        /// The ButtonLabelPropertyMaps bindable property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ButtonLabelPropertyMapsProperty = BindableProperty.Create(nameof(ButtonLabelPropertyMaps), typeof(List<KeyValueOfProperty>), typeof(PopupBase), defaultValue: default(List<KeyValueOfProperty>), defaultValueCreator: null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            // Each entry's map becomes the LabelPropertyMap of the button at that entry's Index.
            PopupBase popupBase = (PopupBase)bindable;
            popupBase.privateButtonLabelPropertyMaps = (List<KeyValueOfProperty>)newValue;
        });

        /// <summary>
        /// Event arguments that holds the button index as data when button event is triggered.
        /// </summary>
        public class ButtonEventArgs : EventArgs
        {
            /// <summary>
            /// Set by EmitButtonEvent to ButtonFocusChanged or ButtonClicked, which are the only
            /// two values this class emits.
            /// </summary>
            public EventTypes EventType;

            /// <summary>
            /// Zero-based position in the preset's button list, worked out from the last character
            /// of the button's name.
            /// </summary>
            public int ButtonIndex;

            /// <summary>
            /// EmitButtonEvent fills both fields with an object initializer right after
            /// construction.
            /// </summary>
            public ButtonEventArgs(PopupBase control)
            {
            }
        }

        /// <summary>
        /// Events types for popup.
        /// </summary>
        public enum EventTypes
        {
            /// <summary>
            /// Event type for button focus changed event.
            /// </summary>
            ButtonFocusChanged,
            /// <summary>
            /// Event type for button clicked event.
            /// </summary>
            ButtonClicked,
            /// <summary>
            /// Each alias has the same underlying value as its target, so a handler that compares
            /// EventType against Select, ENTER or SELECTED matches a ButtonClicked event.
            /// </summary>
            ButtonClick = ButtonClicked,
            // Names the source widget (004) uses.
            ButtonSelected = ButtonClicked,
            MAIN_BUTTON_SELECTED = ButtonClicked,
            BUTTON_FOCUSED = ButtonFocusChanged,
            /// <summary>
            /// Closed gets its own value 2, separate from focus (0) and click (1), and this class
            /// never raises it.
            /// </summary>
            Closed = 2,
            // Names the home presentation (072 with 011's src/CoBA) uses.
            Aborte = Closed,
            FOCUSED = ButtonFocusChanged,
            SELECTED = ButtonClicked,
            Select = ButtonClicked,
            // Names the VRView presentation (142) uses.
            ENTER = ButtonClicked,
            FOCUS_CHANGED = ButtonFocusChanged,
        }

        /// <summary>
        /// Runs the appear and disappear animations; it is created in Initialize and disposed on
        /// explicit Dispose.
        /// </summary>
        private PopupUtility popupUtility;

        /// <summary>
        /// Backing delegate for ButtonEvent; EmitButtonEvent does nothing while it is null.
        /// </summary>
        private EventHandler<ButtonEventArgs> buttonEventHandler = null;

        /// <summary>
        /// Zero-based index of the last focused button, written by focus-gained events and by the
        /// FocusedButtonIndex setter.
        /// </summary>
        private int focusedButtonIndex  = 0;

        /// <summary>
        /// Starts as null; the first read of privateBackgroundImageURL fills it with the common
        /// popup background path.
        /// </summary>
        private string normalBackgroundImageURL = null;

        /// <summary>
        /// Set when Return goes down on a button and cleared when Return comes up, so a click needs
        /// both halves of the key press.
        /// </summary>
        private bool hasReceivedPressKey = false;

        /// <summary>
        /// The constructor's preset cast to PopupPresetBase; Initialize throws if the cast fails,
        /// and Dispose sets it to null after base disposal.
        /// </summary>
        internal PopupPresetBase popupBasePreset = null;

        /// <summary>
        /// Constructor for creating instance with specified preset.
        /// </summary>
        /// <param name="preset">The preset name.</param>
        /// <exception cref="ArgumentNullException">PopupPreset instance is null</exception>
        public PopupBase(string preset) : base(preset)
        {
            // The base constructor has already built the preset, which Initialize then casts and
            // hooks.
            FluxLogger.InfoP("preset = %s1", preset);
            // Must run before any property is touched, because every private property dereferences
            // popupBasePreset.
            Initialize();
        }

        /// <summary>
        /// Informs when the button is clicked or focused.
        /// The associated event arguments holds the index of the button.
        /// </summary>
        public event EventHandler<ButtonEventArgs> ButtonEvent
        {
            // Subscribers receive both focus changes and clicks, and tell them apart by EventType.
            add
            {
                buttonEventHandler += value;
            }
            remove
            {
                buttonEventHandler -= value;
            }
        }

        /// <summary>
        /// Gets or sets the text of the message.
        /// </summary>
        public override string MessageText
        {
            get
            {
                // Can return null when the preset has no message view, because the default creator
                // reads Message?.Text.
                return (string)GetValue(MessageTextProperty);
            }

            set
            {
                SetValue(MessageTextProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the text of the title.
        /// </summary>
        public string TitleText
        {
            get
            {
                return (string)GetValue(TitleTextProperty);
            }

            set
            {
                // Visibility and relayout follow the text only for the P_PopupLargeBottom_02
                // preset.
                SetValue(TitleTextProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the number of buttons.
        /// </summary>
        public int ButtonCount
        {
            get
            {
                return (int)GetValue(ButtonCountProperty);
            }

            set
            {
                // Negative values and values equal to the current list length are ignored by the
                // private setter.
                SetValue(ButtonCountProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the index of the focused button.
        /// </summary>
        public int FocusedButtonIndex
        {
            get
            {
                return (int)GetValue(FocusedButtonIndexProperty);
            }

            set
            {
                // Values outside 0 to ButtonCount-1 are ignored, and valid ones also move input
                // focus to that button.
                SetValue(FocusedButtonIndexProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the height of the custom content area.
        /// </summary>
        public int CustomHeight
        {
            get
            {
                return (int)GetValue(CustomHeightProperty);
            }

            set
            {
                // Values of zero or less are ignored, and so is any value when the preset has no
                // custom area.
                SetValue(CustomHeightProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the theme color chip's name of the custom content area.
        /// </summary>
        public string ThemeCustomAreaColorChip
        {
            get
            {
                return (string)GetValue(ThemeCustomAreaColorChipProperty);
            }

            set
            {
                SetValue(ThemeCustomAreaColorChipProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the resource path of the background image.
        /// </summary>
        public string BackgroundImageURL
        {
            get
            {
                return (string)GetValue(BackgroundImageURLProperty);
            }

            set
            {
                // Applied at once through UpdateBackgroundImage, except that high contrast mode
                // keeps the common image.
                SetValue(BackgroundImageURLProperty, value);
            }
        }

        /// <summary>
        /// Sets the content component area.
        /// </summary>
        public ComponentBase CustomContent
        {
            set
            {
                // Write-only; each set adds another child to the custom area rather than replacing
                // the previous one.
                SetValue(CustomContentProperty, value);
            }
        }

        /// <summary>
        /// Sets the property map for title.
        /// </summary>
        public Dictionary<string, object> TitlePropertyMap
        {
            set
            {
                // The dictionary passed in is edited in place, because keys the title rejects are
                // removed from it.
                SetValue(TitlePropertyMapProperty, value);
            }
        }

        /// <summary>
        /// Sets the overflow option for title.
        /// </summary>
        public int TitleOverflowOption
        {
            set
            {
                SetValue(TitleOverflowOptionProperty, value);
            }
        }

        /// <summary>
        /// Sets the property map for message.
        /// </summary>
        public Dictionary<string, object> MessagePropertyMap
        {
            set
            {
                SetValue(MessagePropertyMapProperty, value);
            }
        }

        /// <summary>
        /// Sets the overflow option for message.
        /// </summary>
        public int MessageOverflowOption
        {
            set
            {
                SetValue(MessageOverflowOptionProperty, value);
            }
        }

        /// <summary>
        /// Sets Map of button components.
        /// </summary>
        public List<KeyValueOfProperty> ButtonPropertyMaps
        {
            set
            {
                // Entries are applied in list order, and the first one with an out-of-range index
                // stops the whole list.
                SetValue(ButtonPropertyMapsProperty, value);
            }
        }

        /// <summary>
        /// Sets a property Map of button component icons.
        /// </summary>
        public List<KeyValueOfProperty> ButtonIconPropertyMaps
        {
            set
            {
                SetValue(ButtonIconPropertyMapsProperty, value);
            }
        }

        /// <summary>
        /// Sets a property Map of button component labels.
        /// </summary>
        public List<KeyValueOfProperty> ButtonLabelPropertyMaps
        {
            set
            {
                SetValue(ButtonLabelPropertyMapsProperty, value);
            }
        }

        /// <summary>
        /// Getter and setter both read popupBasePreset directly, so they only work between
        /// Initialize and Dispose.
        /// </summary>
        private string privateMessageText
        {
            get
            {
                return popupBasePreset.Message?.Text;
            }
            set
            {
                FluxLogger.InfoP("MessageText : %s1, Message.Text:%s2", value, popupBasePreset.Message?.Text);
                if (popupBasePreset.Message != null)
                {
                    // Setting the same text again returns before Show or Hide and before relayout.
                    if (popupBasePreset.Message.Text == value)
                    {
                        return;
                    }
                    popupBasePreset.Message.Text = value;
                    // A null or empty message hides the message view so that it takes no space,
                    // and any other text shows it; either way the layout is redone.
                    if (string.IsNullOrEmpty(popupBasePreset.Message.Text))
                    {
                        popupBasePreset.Message.Hide();
                    }
                    else
                    {
                        popupBasePreset.Message.Show();
                    }

                    UpdateLayoutInternal();
                }
            }
        }

        private string privateTitleText
        {
            get
            {
                return popupBasePreset.Title?.Text;
            }
            set
            {
                FluxLogger.InfoP("TitleText : %s1", value);
                if (popupBasePreset.Title != null)
                {
                    popupBasePreset.Title.Text = value;
                    // For other presets the title text changes but the title stays visible and no
                    // relayout happens.
                    if (presetName.Equals("P_PopupLargeBottom_02"))
                    {
                        if (string.IsNullOrEmpty(popupBasePreset.Title.Text))
                        {
                            popupBasePreset.Title.Hide();
                        }
                        else
                        {
                            popupBasePreset.Title.Show();
                        }

                        UpdateLayoutInternal();
                    }
                }
            }
        }

        private int privateButtonCount
        {
            get
            {
                return popupBasePreset.ButtonList != null ? popupBasePreset.ButtonList.Count : 0;
            }
            set
            {
                FluxLogger.InfoP("ButtonCount : %d1", value);
                // A null button list makes the left side null, which never equals value, so that
                // case goes on to UpdateButtonCount.
                if (popupBasePreset.ButtonList?.Count == value || value < 0)
                {
                    return;
                }

                // UpdateButtonCount gets the count reported by ButtonCount as its starting point
                // and value as the target, then subscribes or unsubscribes button events to match.
                UpdateButtonCount(ButtonCount, value);
                UpdateLayout();
                // Goes through the public setter, which focuses the first button only when index 0
                // passes its range check.
                FocusedButtonIndex = 0;
            }
        }

        /// <summary>
        /// Moves the focus to the focused button (the source widget (004) calls it).
        /// </summary>
        public void FocusButton()
        {
            // Uses the stored index without changing it; nothing happens when that index has no
            // button.
            ButtonBasicText button = GetButton(focusedButtonIndex);
            if (button != null)
            {
                FocusManager.Instance.SetCurrentFocusView(button);
            }
        }

        private int privateFocusedButtonIndex
        {
            get
            {
                return focusedButtonIndex;
            }
            set
            {
                // For example, with ButtonCount 3 the value 3 is ignored, while 1 is stored and
                // focuses the second button.
                if (value < 0 || value >= ButtonCount)
                {
                    return;
                }
                focusedButtonIndex = value;
                ButtonBasicText button = GetButton(focusedButtonIndex);
                if (button != null)
                {
                    // Focusing the button raises its FocusGained, and OnButtonFocusGained then
                    // emits a ButtonFocusChanged event.
                    FocusManager.Instance.SetCurrentFocusView(button);
                }
            }
        }

        private int privateCustomHeight
        {
            get
            {
                return popupBasePreset.Custom != null ? popupBasePreset.Custom.UnitSizeHeight : 0;
            }
            set
            {
                // Non-positive heights are dropped so that the custom area never collapses through
                // this setter.
                if (value <= 0 || popupBasePreset.Custom == null)
                {
                    return;
                }
                FluxLogger.InfoP("custom.H customHeight = %d1", value);
                // The layout is redone only when the height really changes.
                if (popupBasePreset.Custom.UnitSizeHeight != value)
                {
                    popupBasePreset.Custom.UnitSizeHeight = value;
                    UpdateLayoutInternal();
                }
            }
        }

        private string privateThemeCustomAreaColorChip
        {
            get
            {
                return popupBasePreset.Custom != null ? popupBasePreset.Custom.ThemeBackgroundColorChip : null;
            }
            set
            {
                if (popupBasePreset.Custom != null)
                {
                    popupBasePreset.Custom.ThemeBackgroundColorChip = value;
                }
            }
        }

        private string privateBackgroundImageURL
        {
            get
            {
                // Filled in lazily, so later reads return the cached path until a new value is
                // set.
                if (normalBackgroundImageURL == null)
                    normalBackgroundImageURL = Tizen.TV.UIFW.UIConfig.ResourceUtility.GetCommonResourcePath("i_img_popup_bg.9.webp");
                return normalBackgroundImageURL;
            }
            set
            {
                normalBackgroundImageURL = value;
                UpdateBackgroundImage();
            }
        }

        private ComponentBase privateCustomContent
        {
            set
            {
                // Adds the component, turns off text enlargement inside it, shows the area and
                // lays out again, the same steps AddToCustom takes.
                Layout custom = popupBasePreset.Custom;
                if (custom != null)
                {
                    custom.Add(value);
                    UpdateTextEnlargeSpec(custom);
                    custom.Show();
                    UpdateLayoutInternal();
                }
            }
        }

        private Dictionary<string, object> privateTitlePropertyMap
        {
            set
            {
                if (value == null)
                {
                    return;
                }

                if (popupBasePreset.Title != null)
                {
                    foreach (KeyValuePair<string, object> pair in value)
                    {
                        // Keys the title refuses are removed from the caller's dictionary before
                        // SetProperty sees it.
                        if (!popupBasePreset.Title.CanBeChanged(pair.Key))
                        {
                            value.Remove(pair.Key);
                        }
                    }

                    popupBasePreset.Title.SetProperty(value);
                }
            }
        }

        private int privateTitleOverflowOption
        {
            set
            {
                if (popupBasePreset.Title != null)
                {
                    popupBasePreset.Title.OverflowOption = value;
                }
            }
        }

        private Dictionary<string, object> privateMessagePropertyMap
        {
            set
            {
                if (value == null)
                {
                    return;
                }

                if (popupBasePreset.Message != null)
                {
                    foreach (KeyValuePair<string, object> pair in value)
                    {
                        // The same filtering as for the title map, but checked against the message
                        // view.
                        if (!popupBasePreset.Message.CanBeChanged(pair.Key))
                        {
                            value.Remove(pair.Key);
                        }
                    }

                    popupBasePreset.Message.SetProperty(value);
                }
            }
        }

        private int privateMessageOverflowOption
        {
            set
            {
                if (popupBasePreset.Message != null)
                {
                    popupBasePreset.Message.OverflowOption = value;
                }
            }
        }

        private List<KeyValueOfProperty> privateButtonPropertyMaps
        {
            set
            {
                if (value == null)
                {
                    return;
                }

                foreach (KeyValueOfProperty kv in value)
                {
                    int index = kv.Index;
                    // Uses return rather than skipping, so entries after a bad index are never
                    // applied.
                    if (index < 0 || index >= ButtonCount)
                    {
                        FluxLogger.ErrorP("Out of index :%d1", index);
                        return;
                    }

                    ButtonBasicText button = GetButton(index);
                    if (button != null)
                    {
                        // Keys this button refuses are removed from the entry's own PropertyMap
                        // before the rest is applied.
                        foreach (KeyValuePair<string, object> pair in kv.PropertyMap)
                        {
                            if (!button.CanBeChanged(pair.Key))
                            {
                                kv.PropertyMap.Remove(pair.Key);
                            }
                        }

                        button.SetProperty(kv.PropertyMap);
                    }
                }
            }
        }

        private List<KeyValueOfProperty> privateButtonIconPropertyMaps
        {
            set
            {
                if (value == null)
                {
                    return;
                }

                foreach (KeyValueOfProperty kv in value)
                {
                    int index = kv.Index;
                    // A bad index stops the loop here too, so later icon maps are left as they
                    // were.
                    if (index < 0 || index >= ButtonCount)
                    {
                        FluxLogger.ErrorP("Out of index :%d1", index);
                        return;
                    }

                    ButtonBasicText button = GetButton(index);
                    if (button != null)
                    {
                        // Unlike the button maps, icon maps are assigned whole without a
                        // CanBeChanged check.
                        button.IconPropertyMap = kv.PropertyMap;
                    }
                }
            }
        }

        private List<KeyValueOfProperty> privateButtonLabelPropertyMaps
        {
            set
            {
                if (value == null)
                {
                    return;
                }

                foreach (KeyValueOfProperty kv in value)
                {
                    int index = kv.Index;
                    // The same range rule as the other button map setters: the first bad index
                    // ends the loop.
                    if (index < 0 || index >= ButtonCount)
                    {
                        FluxLogger.ErrorP("Out of index :%d1", index);
                        return;
                    }

                    ButtonBasicText button = GetButton(index);
                    if (button != null)
                    {
                        // Assigned whole to the button without filtering.
                        button.LabelPropertyMap = kv.PropertyMap;
                    }
                }
            }
        }

        /// <summary>
        /// Adds the given View to this Popup's customContents container.
        /// </summary>
        /// <param name="child">The child view to be added to the CustomContents container.</param>
        public void AddToCustom(View child)
        {
            // The custom area is shown before the child is added, and the layout is redone after
            // every add.
            Layout popupCustom = popupBasePreset.Custom;
            if (popupCustom != null)
            {
                popupCustom.Show();
                popupCustom.Add(child);
                UpdateTextEnlargeSpec(popupCustom);
                UpdateLayoutInternal();
            }
        }

        /// <summary>
        /// Removes the given View from this Popup's customContents container.
        /// </summary>
        /// <param name="child">The child view to be removed from the CustomContents container.</param>
        public void RemoveFromCustom(View child)
        {
            Layout popupCustom = popupBasePreset.Custom;
            if (popupCustom != null)
            {
                // A null child skips the removal but still runs the empty check below.
                if (child != null)
                {
                    popupCustom.Remove(child);
                }

                // The area is hidden and laid out again only once it has no children left, so
                // removing one of several children leaves the layout as it was.
                if (popupCustom.ChildCount == 0)
                {
                    popupCustom.Hide();
                    UpdateLayoutInternal();
                }
            }
        }

        /// <summary>
        /// Sets the text of the button by button index.
        /// </summary>
        /// <param name="index">The index of button.</param>
        /// <param name="text">The text of button.</param>
        public void SetButtonText(int index, string text)
        {
            // GetButton returns null for indexes out of range, so bad indexes are ignored
            // silently.
            ButtonBasicText button = GetButton(index);
            if (button != null)
            {
                button.Text = text;
            }
        }

        /// <summary>
        /// Gets the text of the button by button index.
        /// </summary>
        /// <param name="index">The index of button.</param>
        /// <returns>The text of button.</returns>
        public string GetButtonText(int index)
        {
            ButtonBasicText button = GetButton(index);
            // Returns null both for an index out of range and for a button whose text is null.
            return button != null ? button.Text : null;
        }

        /// <summary>
        /// Set the text and url of the icon of the button by the index.
        /// </summary>
        /// <param name="index">The index of button.</param>
        /// <param name="text">The text of button.</param>
        /// <param name="url">The url of icon.</param>
        public void SetButtonTextAndIconUrl(int index, string text, string url)
        {
            // Text and icon change together, and only when the index exists.
            ButtonBasicText button = GetButton(index);
            if (button != null)
            {
                button.Text = text;
                button.IconResourceURL = url;
            }
        }

        /// <summary>
        /// Disables the button by its index.
        /// </summary>
        /// <param name="index">The index of button.</param>
        /// <param name="disabled">The flag for enable or disable button.</param>
        public void DisableButton(int index, bool disabled = true)
        {
            // Calling with only an index disables the button; pass false to enable it again.
            ButtonBasicText button = GetButton(index);
            if (button != null)
            {
                button.Disabled = disabled;
            }
        }

        /// <summary>
        /// Called when the control gains focus.
        /// </summary>
        public override void OnFocusGained()
        {
        }

        /// <summary>
        /// Called when the control loses focus.
        /// </summary>
        public override void OnFocusLost()
        {
        }

        /// <summary>
        /// Update Control Layout Size and display position
        /// </summary>
        public override void UpdateLayout()
        {
            // Delegates to UpdateLayoutInternal, which returns early while the popup's own size is
            // not positive.
            UpdateLayoutInternal();
        }

        /// <summary>
        /// Dispose(DisposeTypes type)
        /// </summary>
        /// <param name="type">The type of the dispose method called.</param>
        /// <since_tizen> 5 </since_tizen>
        protected override void Dispose(DisposeTypes type)
        {
            // A second call does nothing, so handlers are not removed twice and the preset is not
            // released twice.
            if (disposed)
            {
                return;
            }

            if (type == DisposeTypes.Explicit)
            {
                // Undoes each subscription made in Initialize and UpdateButtonCount before the
                // base class tears the views down.
                if (GetElement("RootLayout") is Layout rootLayout)
                {
                    rootLayout.TouchEvent -= OnLayoutTouchEvent;
                }
                if (popupBasePreset.ButtonList != null)
                foreach (ButtonBasicText button in popupBasePreset.ButtonList)
                {
                    button.FocusGained -= OnButtonFocusGained;
                    button.KeyEvent -= OnKeyEvent;
                    button.Execute -= OnPopupButtonExecute;
                }

                Window.Instance.Resized -= WindowResized;
                popupUtility?.Dispose();
                popupUtility = null;
            }

            base.Dispose(type);
            // Cleared only after base disposal, so the base can still reach the preset's views
            // during teardown.
            popupBasePreset = null;
        }

        /// <summary>
        /// Callback for when the system enables/disables high contrast feature
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        protected override void OnHighContrastChanged(object sender, EventArgs e)
        {
            // Reapplies the background so that switching into or out of high contrast picks the
            // right image.
            UpdateBackgroundImage();
        }

        internal override FluxAnimationPlayer GetAppearAnimator()
        {
            // Both animators return null because the appear and disappear animations go through
            // popupUtility instead.
            return null;
        }

        internal override FluxAnimationPlayer GetDisappearAnimator()
        {
            return null;
        }

        internal override void PlayAppearAnimation()
        {
            popupUtility?.PlayAppearAnimation(this);
        }

        internal override void PlayDisappearAnimation()
        {
            popupUtility?.PlayDisappearAnimation(this);
        }

        internal override void ApplyScaleValue()
        {
            // A scale change replays the appear animation, the same response as a window resize.
            popupUtility?.PlayAppearAnimation(this);
        }

        internal void AdjustComponentSizeByMaxMinSize()
        {
            // Clamps the popup's unit size to the root layout's bounds; for example, a height of
            // 50 with bounds 10 to 40 becomes 40.
            if (GetElement("RootLayout") is Layout rootLayout)
            {
                UnitSizeWidth = Clamp(UnitSizeWidth, rootLayout.MinimumUnitSize.Width, rootLayout.MaximumUnitSize.Width);
                UnitSizeHeight = Clamp(UnitSizeHeight, rootLayout.MinimumUnitSize.Height, rootLayout.MaximumUnitSize.Height);
                FluxLogger.InfoP("UnitSizeHeight = %d1, rootLayout.MinimumUnitSize.Height = %d2", UnitSizeHeight, rootLayout.MinimumUnitSize.Height);
            }
        }

        private void Initialize()
        {
            // The cast target carries the named parts (Title, Message, Custom, ButtonList and
            // others) that every private property relies on.
            popupBasePreset = preset as PopupPresetBase;

            if (popupBasePreset == null)
                throw new ArgumentNullException($"preset was wrong : {preset}");

            popupUtility = new PopupUtility();
            // Runs the appear animation as soon as construction finishes.
            popupUtility?.PlayAppearAnimation(this);

            if (GetElement("RootLayout") is Layout rootLayout)
            {
                rootLayout.TouchEvent += OnLayoutTouchEvent;
            }

            // Each window resize replays the appear animation; Dispose removes this handler when
            // disposal is explicit.
            Window.Instance.Resized += WindowResized;
        }

        private bool OnLayoutTouchEvent(object source, View.TouchEventArgs e)
        {
            // Every touch on the root layout is reported as handled, so it goes no further.
            return true;
        }

        private void OnPopupButtonExecute(object sender, ExecuteEventArgs e)
        {
            // Focuses the pressed button first, so its focus-changed event comes before the click
            // event.
            if (sender is ButtonBase button)
            {
                FocusManager.Instance.SetCurrentFocusView(button);
                AudioFeedback.Instance.Play(AudioFeedback.Pattern.Select);
                button.PlayPressFeedbackAnimation();
                // The index comes from the button's name, not from its place in the list.
                int idx = GetButtonIndex(button);
                FluxLogger.InfoP("-------------, button.name = %s1, idx = %d1, FocusButtonIndex = %d2", button.Name, idx, FocusedButtonIndex);
                EmitButtonEvent(EventTypes.ButtonClicked, idx);
            }
        }

        private void UpdateLayoutInternal()
        {
            // Returns while the popup has no positive size, because the root layout would
            // otherwise be given a zero dimension.
            if ((UnitSizeWidth <= 0) || (UnitSizeHeight <= 0))
            {
                return;
            }

            if (popupBasePreset.Background != null)
            {
                // The background is zeroed before the root layout sizes itself again.
                popupBasePreset.Background.SizeWidth = 0.0f;
                popupBasePreset.Background.SizeHeight = 0.0f;
            }

            if (GetElement("RootLayout") is Layout rootLayout)
            {
                FluxLogger.InfoP("presetName = %s1, w = %d1, h = %d2", presetName, (int)SizeWidth, (int)SizeHeight);

                // Large presets choose the maximum width in landscape and the minimum in portrait,
                // and take the popup's height; other presets take only the popup's width.
                if (presetName.StartsWith("P_PopupLarge"))
                {
                    Size2D windowSize = Window.Instance.Size;
                    // Without a window size, orientation cannot be judged, so nothing is laid out.
                    if (windowSize == null)
                        return;
                    if (windowSize.Width > windowSize.Height)
                    {
                        rootLayout.UnitSizeWidth = rootLayout.MaximumUnitSize.Width;
                    }
                    else
                    {
                        rootLayout.UnitSizeWidth = rootLayout.MinimumUnitSize.Width;
                    }
                    rootLayout.SizeHeight = SizeHeight;
                }
                else
                {
                    rootLayout.SizeWidth = SizeWidth;
                }
                // Runs after the size is set, so the root layout places its children within the
                // new bounds.
                rootLayout.UpdateLayout();
            }
        }

        private void UpdateTextEnlargeSpec(ComponentBase parent)
        {
            if (parent == null)
            {
                return;
            }

            // Walks the subtree and turns text enlargement off; lists are switched off at the list
            // level and not searched further.
            foreach (View view in parent.Children)
            {
                if (view is ListBase list)
                {
                    list.TextEnlargeEnabled = false;
                    FluxLogger.InfoP("%s1:%s2, text.TextEnlargeEnabled:%d1", Convert.ToInt32(list.TextEnlargeEnabled), list.GetType()?.Name, list.Name);
                }
                else
                {
                    if (view is TextBox text)
                    {
                        text.IsTextEnlarge = false;
                        FluxLogger.InfoP("%s1:%s2, text.IsTextEnlarge:%d1", Convert.ToInt32(text.IsTextEnlarge), text.GetType()?.Name, text.Name);
                    }
                    // Recursion stops at any child that is not a ComponentBase, because the cast
                    // gives null.
                    UpdateTextEnlargeSpec(view as ComponentBase);
                }
            }
        }

        private void WindowResized(object sender, Window.ResizedEventArgs e)
        {
            popupUtility?.PlayAppearAnimation(this);
        }

        private void UpdateButtonCount(int from, int to)
        {
            if (from < 0 || to < 0)
            {
                return;
            }

            if (from < to)
            {
                // CreateButton takes a one-based number and the new button sits at i-1; for
                // example, going from 1 to 3 creates 2 and 3 and hooks indexes 1 and 2.
                for (int i = from + 1; i <= to; i++)
                {
                    popupBasePreset.CreateButton(i);
                    ButtonBasicText newbutton = GetButton(i - 1);
                    if (newbutton != null)
                    {
                        newbutton.FocusGained += OnButtonFocusGained;
                        newbutton.KeyEvent += OnKeyEvent;
                        newbutton.Execute += OnPopupButtonExecute;
                    }
                }
            }
            else if (from > to)
            {
                // Works down from the last button and unhooks index i-1 before DestroyButton(i);
                // for example, going from 3 to 1 removes 3 and then 2.
                for (int i = from; i > to; i--)
                {
                    ButtonBasicText oldbutton = GetButton(i - 1);
                    if (oldbutton != null)
                    {
                        oldbutton.FocusGained -= OnButtonFocusGained;
                        oldbutton.KeyEvent -= OnKeyEvent;
                        oldbutton.Execute -= OnPopupButtonExecute;
                    }
                    popupBasePreset.DestroyButton(i);
                }
            }

            // With zero buttons the whole button row is hidden, and any other count shows it.
            if (to == 0)
            {
                popupBasePreset.ButtonLayout?.Hide();
            }
            else
            {
                popupBasePreset.ButtonLayout?.Show();
            }
        }

        private int GetButtonIndex(ButtonBase button)
        {
            // Reads only the last character of the name; for example, a name ending in "2" gives
            // index 1, and a name ending in a letter gives 0.
            string index = button.Name.Substring(button.Name.Length - 1, 1);
            if (int.TryParse(index, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.CurrentCulture, out int result))
            {
                return result - 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Every public button method goes through this lookup, so an index it rejects becomes a
        /// quiet no-op.
        /// </summary>
        private ButtonBasicText GetButton(int index)
        {
            // Returns null for a negative index, an index past the end, or a missing list; a
            // missing list counts as empty, so every index is out of range.
            if (index < 0 || index >= (popupBasePreset.ButtonList?.Count ?? 0))
            {
                return null;
            }

            return popupBasePreset.ButtonList[index];
        }

        private void OnButtonFocusGained(object sender, EventArgs e)
        {
            if (sender is ButtonBase button)
            {
                int idx = GetButtonIndex(button);
                // Writes the field directly instead of using FocusedButtonIndex, so focus is not
                // set again from inside a focus handler.
                focusedButtonIndex = idx;
                FluxLogger.InfoP("-------------, button.name = %s1, idx = %d1, FocusButtonIndex = %d2", button.Name, idx, FocusedButtonIndex);
                EmitButtonEvent(EventTypes.ButtonFocusChanged, idx);
            }
        }

        private bool OnKeyEvent(object sender, View.KeyEventArgs e)
        {
            if (!(sender is ButtonBase button))
            {
                FluxLogger.InfoP("--------button is null------OnKeyEvent");
                return false;
            }

            FluxLogger.InfoP("---e.Key.State = %s1, e.Key.KeyPressedName = %s2", FluxLogger.EnumToString(e.Key.State), e.Key.KeyPressedName);
            // Only Return is handled, and every other key returns false so it passes on to other
            // handlers.
            switch (e.Key.State)
            {
                case Key.StateType.Down:
                    if (e.Key.KeyPressedName == "Return")
                    {
                        // The flag is shared by all buttons, so a Return press that starts on one
                        // button can finish on another.
                        hasReceivedPressKey = true;
                    }
                    break;
                case Key.StateType.Up:
                    if (e.Key.KeyPressedName == "Return")
                    {
                        if (!hasReceivedPressKey)
                        {
                            // A release with no matching press is passed on unhandled and raises
                            // no click.
                            return false;
                        }
                        hasReceivedPressKey = false;
                        int idx = GetButtonIndex(button);
                        FluxLogger.InfoP("-------------, button.name = %s1, idx = %d1, FocusButtonIndex = %d2", button.Name, idx, FocusedButtonIndex);
                        EmitButtonEvent(EventTypes.ButtonClicked, idx);
                        return true;
                    }
                    break;
            }

            return false;
        }

        private void EmitButtonEvent(EventTypes eventType, int index)
        {
            // Skips building the event arguments when nobody is subscribed.
            if (buttonEventHandler != null)
            {
                ButtonEventArgs e = new ButtonEventArgs(this)
                {
                    EventType = eventType,
                    ButtonIndex = index
                };

                buttonEventHandler.Invoke(this, e);
            }
        }

        private void UpdateBackgroundImage()
        {
            if (popupBasePreset.Background != null)
            {
                // Shadow image is transparent on High Contrast mode so we do not need set the resourceUrl again
                if (!AccessibilityManager.Instance.HighContrast)
                {
                    popupBasePreset.Background.ResourceUrl = BackgroundImageURL;
                }
                else
                {
                    popupBasePreset.Background.ResourceUrl = Tizen.TV.UIFW.UIConfig.ResourceUtility.GetCommonResourcePath("i_img_popup_bg.9.webp");
                }
            }
        }

        private int Clamp(int value, int min, int max)
        {
            // Applying max first and then min means min wins when the bounds cross; for example,
            // Clamp(5, 10, 40) gives 10 and Clamp(50, 10, 40) gives 40.
            int newValue = Math.Min(value, max);
            newValue = Math.Max(newValue, min);
            return newValue;
        }
    }
}
