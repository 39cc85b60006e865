/*
 * Wraps a TextAreaBasicPreset, which the base Component resolves from a preset name, and forwards
 * the public API to that preset's parts. The bindable properties keep no state of their own. Their
 * change callbacks write through private properties into the preset's scroll type, text, root
 * layout padding and item gap, or the more button's icon. Initialize hooks the more button's key
 * events and the scrollable text's height and position changes. Those handlers set the scroll
 * bar's visibility, thumb size and position, and the top and bottom shadow opacity. Text changes
 * and layout updates decide whether the more button is shown, and Dispose detaches the handlers
 * again on explicit disposal.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Tizen.NUI;
using Tizen.NUI.Binding;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Utility;
using Tizen.TV.FLUX;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// A text view whose visible parts (scrollable text, scroll bar, shadows, truncated text and
    /// more button) all belong to the preset. Any of these parts may be absent, so each use checks
    /// for null first.
    /// </summary>
    public class TextArea : Component
    {
        /// <summary>
        /// Type of the Scroll.
        /// </summary>
        public enum ScrollTypes
        {
            /// <summary>
            /// Scroll line by line.
            /// </summary>
            Line = 0,
            /// <summary>
            /// Scroll page by page (It calls ScrollableText.ScrollToMark).
            /// </summary>
            Page = 1
        }

        /// <summary>
        /// Bindable property of the ScrollType.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ScrollTypeProperty = BindableProperty.Create(nameof(ScrollType), typeof(ScrollTypes), typeof(TextArea), default(ScrollTypes),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                // The change callback writes straight into privateScrollType, so the preset's
                // ScrollType and the bindable value always agree after a set.
                TextArea textArea = (TextArea)bindable;
                textArea.privateScrollType = (ScrollTypes)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                // The default comes from the preset. Before any set, ScrollType therefore reports
                // what the preset was built with, not Line.
                TextArea textArea = (TextArea)bindable;
                return textArea.privateScrollType;
            });

        /// <summary>
        /// Bindable property of the Text.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(TextArea), default(string),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                TextArea textArea = (TextArea)bindable;
                textArea.privateText = (string)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                // Before any set, Text reads the preset's current text rather than null.
                TextArea textArea = (TextArea)bindable;
                return textArea.privateText;
            });

        /// <summary>
        /// Bindable property of the ButtonIconResourceUrl.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ButtonIconResourceUrlProperty = BindableProperty.Create(nameof(ButtonIconResourceUrl), typeof(string), typeof(TextArea), default(string),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                TextArea textArea = (TextArea)bindable;
                textArea.privateButtonIconResourceUrl = (string)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                // Returns the cached field, which stays null until a value is set.
                TextArea textArea = (TextArea)bindable;
                return textArea.privateButtonIconResourceUrl;
            });

        /// <summary>
        /// Bindable property of the Padding
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Extents), typeof(TextArea), default(Extents),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                TextArea textArea = (TextArea)bindable;
                textArea.privatePadding = (Extents)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                // The default is read from the root layout's padding, or a default Extents when
                // the preset has no root layout.
                TextArea textArea = (TextArea)bindable;
                return textArea.privatePadding;
            });

        /// <summary>
        /// Bindable property of the ItemGap
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ItemGapProperty = BindableProperty.Create(nameof(ItemGap), typeof(int), typeof(TextArea), default(int),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                TextArea textArea = (TextArea)bindable;
                textArea.privateItemGap = (int)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                // The default is the root layout's item gap, or 0 without a root layout.
                TextArea textArea = (TextArea)bindable;
                return textArea.privateItemGap;
            });

        /// <summary>
        /// Bindable property of the TextPropertyMap.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TextPropertyMapProperty = BindableProperty.Create(nameof(TextPropertyMap), typeof(Dictionary<string, object>), typeof(TextArea), default(Dictionary<string, object>),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                // This property has no defaultValueCreator and the public property has no getter.
                // The map is only pushed, through privateTextPropertyMap, onto the text element.
                TextArea textArea = (TextArea)bindable;
                textArea.privateTextPropertyMap = (Dictionary<string, object>)newValue;
            });

        /// <summary>
        /// The type of the scroll.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        public ScrollTypes ScrollType
        {
            get
            {
                return (ScrollTypes)GetValue(ScrollTypeProperty);
            }
            set
            {
                SetValue(ScrollTypeProperty, value);
            }
        }

        /// <summary>
        /// The text ot display.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                SetValue(TextProperty, value);
            }
        }

        /// <summary>
        /// The resource URL of the button icon
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        public string ButtonIconResourceUrl
        {
            get
            {
                return (string)GetValue(ButtonIconResourceUrlProperty);
            }
            set
            {
                SetValue(ButtonIconResourceUrlProperty, value);
            }
        }

        /// <summary>
        /// The padding of the TextArea including shadow
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        public Extents Padding
        {
            get
            {
                return (Extents)GetValue(PaddingProperty);
            }
            set
            {
                SetValue(PaddingProperty, value);
            }
        }

        /// <summary>
        /// The item gap of the TextArea including shadow
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        public int ItemGap
        {
            get
            {
                return (int)GetValue(ItemGapProperty);
            }
            set
            {
                SetValue(ItemGapProperty, value);
            }
        }

        /// <summary>
        /// The text property map to apply on the text element.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        public Dictionary<string, object> TextPropertyMap
        {
            set
            {
                SetValue(TextPropertyMapProperty, value);
            }
        }

        /// <summary>
        /// The button for scrolling to next.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        public ButtonBasicIcon MoreButton
        {
            get
            {
                // Returns the preset's button directly, so the result is null when the preset
                // defines no more button.
                return textAreaPreset.MoreButton;
            }
        }

        /// <summary>
        /// It's the event that occurs when use the key to the button object on the TextArea.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        public event EventHandler<View.KeyEventArgs> ButtonKeyEvent
        {
            add
            {
                // Handlers are kept here and raised from OnButtonKeyEvent, which Initialize
                // attaches to the button's KeyEvent. Without a more button, subscribers are stored
                // but never called.
                buttonKeyEventHandler += value;
            }
            remove
            {
                buttonKeyEventHandler -= value;
            }
        }

        /// <summary>
        /// It's the event that occurs when click the event on the button object on the TextArea.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        public event EventHandler<ExecuteEventArgs> ButtonExecute
        {
            add
            {
                if (textAreaPreset.MoreButton != null)
                {
                    // These subscribers attach directly to the button's Execute event. When the
                    // preset has no more button, both adding and removing do nothing.
                    textAreaPreset.MoreButton.Execute += value;
                }
            }
            remove
            {
                if (textAreaPreset.MoreButton != null)
                {
                    textAreaPreset.MoreButton.Execute -= value;
                }
            }
        }

        /// <summary>
        /// Scroll the text.
        /// </summary>
        /// <method> public </method>
        /// <param type="string" name="direction"> The direction of scrolling.</param>
        /// <since_tizen> 9 </since_tizen>
        public void ScrollText(string direction)
        {
            // The direction string is passed unchanged. Its accepted values are defined by the
            // preset.
            textAreaPreset.ScrollText(direction);
        }

        /// <summary>
        /// Gets a text in the TextArea
        /// </summary>
        /// <method> public </method>
        /// <since_tizen> 9 </since_tizen>
        /// <returns> The text element in this instance. </returns>
        public TextBox GetTextElement()
        {
            return textAreaPreset.GetTextElement();
        }

        /// @cond
        /// <summary>
        /// Updates the layout of this instance and indicates UIComponent should be layouted.
        /// Even though there's no layout update ongoing, it always update the layout.
        /// It's useful when user need to layout again without changing anything in layout's properties.
        /// If it's a custom component inherits the UIComponent, the custom component can override this
        /// to update it's layout itself such as changing properties.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        /// @endcond
        public override void UpdateLayout()
        {
            FluxLogger.InfoP("--------------, name = %s1, w = %d1, h = %d2", (int)SizeWidth, (int)SizeHeight, 9999999L, 9999999L, 9999999L, Name);
            // The base layout runs first so that UpdateButtonVisibility reads TruncateText's width
            // and height after they are updated.
            base.UpdateLayout();
            UpdateButtonVisibility();
        }

        /// <summary>
        /// It returns the text of the page index.
        /// </summary>
        /// <method> public </method>
        /// <param type="int" name="pageIndex"> The index of the page. </param>
        /// <returns> The text of the index. </returns>
        /// <since_tizen> 9 </since_tizen>
        public string GetTextInPage(int pageIndex)
        {
            // With no scrollable text there is nothing to page, and the caller gets an empty
            // string rather than null.
            if (textAreaPreset.ScrollableText == null)
            {
                return string.Empty;
            }

            // A throwaway label with the scrollable text's width and font settings makes the
            // paging break lines where the visible text would.
            TextLabel tempTextView = CreateTextLabelByScrollableText();

            TextPageUtil textPageUtil = new TextPageUtil();
            // SetText returns the highest valid page index. A pageIndex above it leaves pagingText
            // empty.
            int maxIndex = textPageUtil.SetText(tempTextView, textAreaPreset.ScrollableText.Text);
            string pagingText = string.Empty;

            if (pageIndex <= maxIndex)
            {
                pagingText = textPageUtil.GetText(pageIndex);
            }

            // The paging helper is created and disposed on every call, so no paging state survives
            // between calls.
            textPageUtil.Dispose();
            textPageUtil = null;

            return pagingText;
        }

        /// <summary>
        /// Called when this object should release any resources. Typically this is called when the object is deleted.
        /// </summary>
        /// <param name="type">Dispose reason DisposeTypes.Explicit if called by Dispose() or DisposeTypes.Implicit if called inside finalizer.</param>
        /// <since_tizen> 9 </since_tizen>
        /// @cond
        override protected void Dispose(DisposeTypes type)
        {
            // A repeated Dispose returns here, so handlers are never detached twice.
            if (disposed)
            {
                return;
            }

            // Handlers are detached only on explicit disposal. On the finalizer path only the base
            // disposal runs.
            if (type == DisposeTypes.Explicit)
            {
                if (textAreaPreset.MoreButton != null)
                {
                    textAreaPreset.MoreButton.KeyEvent -= OnButtonKeyEvent;
                }

                if (textAreaPreset.ScrollableText != null)
                {
                    textAreaPreset.ScrollableText.TextNaturalHeightChanged -= OnTextNaturalHeightChanged;
                    textAreaPreset.ScrollableText.TextPositionYChanged -= OnTextPositionYChanged;
                }
            }

            // Base disposal runs for both dispose types, after any handler removal.
            base.Dispose(type);
        }
        /// @endcond

        private ScrollTypes privateScrollType
        {
            get
            {
                // The preset holds the only copy of the scroll type.
                return textAreaPreset.ScrollType;
            }
            set
            {
                textAreaPreset.ScrollType = value;
            }
        }

        private string privateText
        {
            get
            {
                return textAreaPreset.Text;
            }
            set
            {
                FluxLogger.InfoP("text = %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, value);
                // After the preset's text changes, the more button is re-checked, because new text
                // may now fit in, or overflow, TruncateText.
                textAreaPreset.Text = value;
                UpdateButtonVisibility();
            }
        }

        private string privateButtonIconResourceUrl
        {
            get
            {
                return buttoniconResourceUrl;
            }
            set
            {
                // The URL is cached so the getter returns it even when the preset has no more
                // button to apply it to.
                buttoniconResourceUrl = value;
                if (textAreaPreset.MoreButton != null)
                {
                    textAreaPreset.MoreButton.IconResourceURL = buttoniconResourceUrl;
                }
            }
        }

        private Extents privatePadding
        {
            get
            {
                Layout rootLayout = textAreaPreset.RootLayout;
                if (rootLayout != null)
                {
                    // The layout padding is ordered Left, Right, Top, Bottom. Each side is cast to
                    // ushort and mapped to the Extents order Start, End, Top, Bottom.
                    return new Extents((ushort)rootLayout.LayoutParam.Padding.Left, (ushort)rootLayout.LayoutParam.Padding.Right, (ushort)rootLayout.LayoutParam.Padding.Top, (ushort)rootLayout.LayoutParam.Padding.Bottom);
                }
                // Without a root layout the padding reads as a new default Extents.
                return new Extents();
            }
            set
            {
                Layout rootLayout = textAreaPreset.RootLayout;
                if (rootLayout != null)
                {
                    // Start and End map back to left and right. Without a root layout the value is
                    // dropped, and later reads return the default.
                    rootLayout.LayoutParam.Padding = new Padding(value.Start, value.End, value.Top, value.Bottom);
                }
            }
        }

        private int privateItemGap
        {
            get
            {
                Layout rootLayout = textAreaPreset.RootLayout;
                if (rootLayout != null)
                {
                    // The gap lives only in the root layout's parameters.
                    return rootLayout.LayoutParam.ItemGap;
                }
                return 0;
            }
            set
            {
                Layout rootLayout = textAreaPreset.RootLayout;
                if (rootLayout != null)
                {
                    // Without a root layout the value is dropped, and the getter then returns 0.
                    rootLayout.LayoutParam.ItemGap = value;
                }
            }
        }

        private Dictionary<string, object> privateTextPropertyMap
        {
            set
            {
                // A null map is ignored, and properties already set on the text element stay as
                // they are.
                if (value == null)
                {
                    return;
                }

                // The element is fetched from the preset each time. If it is absent, the map is
                // neither applied nor kept for later.
                TextBox textElement = GetTextElement();

                if (textElement != null)
                {
                    textElement.SetProperty(value);
                    return;
                }
            }
        }

        /// <summary>
        /// Backing store for ButtonIconResourceUrl, independent of whether a more button exists.
        /// </summary>
        private string buttoniconResourceUrl;
        /// <summary>
        /// Subscribers of ButtonKeyEvent, invoked from OnButtonKeyEvent.
        /// </summary>
        private EventHandler<View.KeyEventArgs> buttonKeyEventHandler;

        /// @cond private
        /// <since_tizen> 9 </since_tizen>
        /// <summary>
        /// Initializes a new instance of the TextArea using preset style.
        /// </summary>
        /// <param name="presetName">PresetName of a preset to use.</param>
        public TextArea(string presetName)
            :base(presetName, null)
        {
            // Runs after the base constructor has resolved the preset from presetName.
            Initialize();
        }
        /// @endcond

        private TextAreaBasicPreset textAreaPreset;

        private void Initialize()
        {
            FluxLogger.InfoP("presetName = %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, presetName);
            // A missing preset or a preset of another type both give null here, and both end in
            // the exception below.
            textAreaPreset = preset as TextAreaBasicPreset;

            if (textAreaPreset == null)
            {
                throw new ArgumentNullException($"preset was wrong : {preset}");
            }

            if (textAreaPreset.MoreButton != null)
            {
                // Only key events are routed through this class. Execute subscribers go straight
                // to the button through ButtonExecute.
                textAreaPreset.MoreButton.KeyEvent += OnButtonKeyEvent;
            }

            if (textAreaPreset.ScrollableText != null)
            {
                var scrollableText = textAreaPreset as TextAreaBasicPreset;
                if (scrollableText != null)
                {
                    // Turns on touch and tap input for the scrollable text through its
                    // InputEnabler entries.
                    textAreaPreset.ScrollableText.InputEnabler["Touch"] = true;
                    textAreaPreset.ScrollableText.InputEnabler["Tap"] = true;
                }
                // These two events drive the scroll bar and shadows. Dispose removes the same two
                // handlers.
                textAreaPreset.ScrollableText.TextNaturalHeightChanged += OnTextNaturalHeightChanged;
                textAreaPreset.ScrollableText.TextPositionYChanged += OnTextPositionYChanged;
            }
        }

        /// <summary>
        /// The top shadow shows only when scrolling is needed and the bar is past MinValue, so
        /// content is hidden above. The bottom shadow shows when the bar is below MaxValue. With
        /// Min 0, Max 100 and Current 0, only the bottom shadow shows; at 50 both show; at 100 only
        /// the top. Nothing changes unless the bar and both shadows exist.
        /// </summary>
        private void UpdateShadow(bool needToScroll)
        {
            if (textAreaPreset.ScrollBar != null && textAreaPreset.ShadowTop != null && textAreaPreset.ShadowBottom != null)
            {
                if (needToScroll == true && textAreaPreset.ScrollBar.CurrentValue > textAreaPreset.ScrollBar.MinValue)
                {
                    textAreaPreset.ShadowTop.Opacity = 1.0f;
                }
                else
                {
                    textAreaPreset.ShadowTop.Opacity = 0.0f;
                }

                if (needToScroll == true && textAreaPreset.ScrollBar.CurrentValue < textAreaPreset.ScrollBar.MaxValue)
                {
                    textAreaPreset.ShadowBottom.Opacity = 1.0f;
                }
                else
                {
                    textAreaPreset.ShadowBottom.Opacity = 0.0f;
                }
            }
        }

        /// <summary>
        /// Called when the full height of the text changes, and compares it with the visible height
        /// of the sending scrollable text.
        /// </summary>
        private void OnTextNaturalHeightChanged(object sender, int textNaturalHeight)
        {
            bool needToScroll = false;

            if (textAreaPreset.ScrollBar != null)
            {
                float scrollableTextHeight = 0.0f;
                ScrollableText scrollableText = sender as ScrollableText;
                // If the sender is not a ScrollableText, the visible height stays 0, so any
                // positive text height counts as overflowing.
                if (scrollableText != null)
                {
                    scrollableTextHeight = scrollableText.SizeHeight;
                }

                FluxLogger.InfoP("----------, scrollableTextHeight = %d1, textNaturalHeight = %d2", (int)scrollableTextHeight, textNaturalHeight);

                // The text fits, so the bar is hidden and its thumb gets zero height.
                if (textNaturalHeight <= scrollableTextHeight)
                {
                    textAreaPreset.ScrollBar.Opacity = 0.0f;
                    needToScroll = false;
                    textAreaPreset.ScrollBar.ScrollSize = new UnitSize(1, 0);
                }
                else
                {
                    textAreaPreset.ScrollBar.Opacity = 1.0f;
                    needToScroll = true;

                    float ratio = 0.0f;
                    if (textNaturalHeight != 0)
                    {
                        // The ratio is visible height over full height. For example, 300 visible
                        // and 900 full gives 1/3, so a 600 pixel bar gets a 200 pixel thumb, then
                        // converted to units.
                        ratio = scrollableTextHeight / textNaturalHeight;
                    }

                    int scrollBarHeight = DisplayMetrics.Instance.PixelToUnit((int)(textAreaPreset.ScrollBar.SizeHeight * ratio));
                    textAreaPreset.ScrollBar.ScrollSize = new UnitSize(1, scrollBarHeight);

                    FluxLogger.InfoP("----------, ratio = %f1, scrollBarHeight = %d1", scrollBarHeight, 9999999L, 9999999L, 9999999L, 9999999L, null, null, null, null, null, ratio);
                }
            }

            // The shadows are refreshed in both branches, and are hidden whenever the text fits.
            UpdateShadow(needToScroll);
        }

        private void OnTextPositionYChanged(object sender, Vector2 textBoxInfo)
        {
            // The event packs the text box's height into X and its Y position into Y.
            int textBoxPosY = (int)textBoxInfo.Y;
            int textBoxHeight = (int)textBoxInfo.X;
            float scrollableTextHeight = 0.0f;
            bool needToScroll = false;

            ScrollableText scrollableText = sender as ScrollableText;
            if (scrollableText != null)
            {
                // A sender that is not a ScrollableText leaves the visible height at 0.
                scrollableTextHeight = scrollableText.SizeHeight;
            }

            FluxLogger.InfoP("----------, textBoxHeight = %d1, textBoxPosY = %d2, scrollableTextHeight = %d3", textBoxHeight, textBoxPosY, (int)scrollableTextHeight);

            if (textAreaPreset.ScrollBar != null)
            {
                // The bar is shown only while the text box is taller than the visible area.
                if (textBoxHeight > scrollableTextHeight)
                {
                    textAreaPreset.ScrollBar.Opacity = 1.0f;
                    needToScroll = true;
                }
                else
                {
                    textAreaPreset.ScrollBar.Opacity = 0.0f;
                    needToScroll = false;
                }

                // The Y position goes negative as the text scrolls up and is divided by the
                // scrollable range. For a height of 900, visible 300 and Y of -300, pos is 300/600
                // = 0.5, and CurrentValue becomes 50 after adding 0.5 and truncating. Y of 0 gives
                // 0 and Y of -600 gives 100, so CurrentValue is set as a percentage.
                float pos = -textBoxPosY / (float)(textBoxHeight - scrollableTextHeight);
                textAreaPreset.ScrollBar.CurrentValue = (uint)(pos * 100.0f + 0.5f);
                // Shadows are updated here only when a scroll bar exists.
                UpdateShadow(needToScroll);
            }
        }

        private bool OnButtonKeyEvent(object sender, View.KeyEventArgs e)
        {
            FluxLogger.InfoP("key name = %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, e.Key.KeyPressedName);
            // Subscribers get the button as the sender.
            buttonKeyEventHandler?.Invoke(sender, e);
            // Returning false leaves the key event unconsumed, so further key handling still runs.
            return false;
        }

        /// <summary>
        /// Shows and focus-enables the more button only when the truncated text's content needs
        /// more height than TruncateText has.
        /// </summary>
        private void UpdateButtonVisibility()
        {
            if (textAreaPreset.MoreButton != null)
            {
                // A zero width means TruncateText has no layout yet. Returning leaves the button's
                // previous opacity and focus state unchanged.
                if (textAreaPreset.TruncateText == null || textAreaPreset.TruncateText.SizeWidth == 0.0f)
                {
                    return;
                }

                // The value is compared as a height with TruncateText's SizeHeight below.
                int lineCount = textAreaPreset.TruncateText.GetHeightForWidth();

                // The content is taller than the box, so text is cut off and the button is made
                // visible and focusable. Otherwise it is hidden and cannot take focus.
                if (lineCount > textAreaPreset.TruncateText.SizeHeight)
                {
                    textAreaPreset.MoreButton.Opacity = 1.0f;
                    textAreaPreset.MoreButton.Focusable = true;
                }
                else
                {
                    textAreaPreset.MoreButton.Opacity = 0.0f;
                    textAreaPreset.MoreButton.Focusable = false;
                }
            }
        }

        /// <summary>
        /// Width is this view's width minus the scrollable text's start and end padding and the
        /// scroll bar's width, with those unit values converted to pixels. For example, 1000 pixels
        /// minus UnitToPixel(20 + 20 + 10). Height is this view's full height.
        /// </summary>
        private TextLabel CreateTextLabelByScrollableText()
        {
            TextLabel tempTextView = new TextLabel();

            float width = 0.0f;
            // Without scrollable text the width stays 0, though GetTextInPage returns before
            // calling this in that case.
            if (textAreaPreset.ScrollableText != null)
            {
                // A preset without a ScrollBar takes off no bar width.
                width = SizeWidth
                    - DisplayMetrics.Instance.UnitToPixel(textAreaPreset.ScrollableText.UnitPadding.Start + textAreaPreset.ScrollableText.UnitPadding.End + (textAreaPreset.ScrollBar?.UnitSizeWidth ?? 0));
            }

            float height = SizeHeight;

            tempTextView.SizeWidth = width;
            tempTextView.SizeHeight = height;
            tempTextView.MultiLine = true;

            // Copies the text box's point size, weight (into FontFamily), alignment, minimum line
            // size, line gap and auto-scroll gap, so lines wrap the same way as in the visible
            // text.
            TextBox textBox = textAreaPreset.ScrollableText?.GetTextBox();
            if (textBox != null)
            {
                tempTextView.PointSize = textBox.PointSize;
                tempTextView.FontFamily = textBox.TextWeight;
                tempTextView.HorizontalAlignment = textBox.HorizontalAlign;
                tempTextView.MinLineSize = textBox.GetMinLineSize();
                tempTextView.LineSpacing = textBox.LineGap;
                tempTextView.AutoScrollGap = textBox.AutoScrollGap;
            }

            return tempTextView;
        }
    }
}
