/*
 * TextBox wraps a native text label handle and exposes its text, font, color, alignment,
 * scrolling, shadow, underline and outline settings as bindable and plain properties that write to
 * the native object by property index. Style selectors are either applied at once or kept in
 * selectorData so that state-dependent values stay attached to the box. The overflow option ties
 * the parts together: it decides whether text gets an ellipsis, is shrunk with native text fit,
 * resizes the box in units, or auto-scrolls when its natural width exceeds the box. Text, size,
 * point-size, focus and press changes all route back through the same update methods. Point size
 * is stored unscaled and re-derived whenever the scale factor or accessibility enlargement
 * changes, while locale and system font-size events are subscribed only on demand and released in
 * Dispose.
 */
extern alias TizenSystem;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security;
using Tizen.TV.UIFW;
using Tizen.TV.UIFW.UIConfig;
using Tizen.TV.Application.Utility;
using Tizen.TV.FLUX;
using Tizen.NUI;
using Tizen.NUI.Binding;
using Tizen.NUI.Text;
using Tizen.NUI.BaseComponents;
using Object = Tizen.NUI.Object;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// This is the main component of TextBox which displays text on the screen.
    /// </summary>
    public class TextBox : Component
    {
        #region SelectorProperty
        /// <summary>
        /// Created lazily by EnsureSelectorData the first time a selector with state-dependent
        /// entries arrives. Until then it stays null and every access uses null-conditional
        /// operators, so a box styled only with plain values never allocates it and Dispose has
        /// nothing to reset.
        /// </summary>
        private TextLabelSelectorData selectorData;

        /// <summary>
        /// This and the other selector properties share one pattern. This one feeds
        /// SetTranslatableText, so every entry in the selector is a string id that is looked up in
        /// the multilingual resources, not text shown as is.
        /// </summary>
        internal Selector<string> TranslatableTextSelector
        {
            get => GetSelector(selectorData?.TranslatableText, TranslatableTextProperty);
            // The previous triggerable selector is reset first so that it can't go on applying old
            // values once the new one takes over. A null selector then only clears. A selector
            // whose All value is set is applied once through the setter and not stored. Any other
            // selector is stored with the matching setter method in a TriggerableSelector inside
            // selectorData.
            set
            {
                selectorData?.TranslatableText?.Reset(this);
                if (value == null)
                {
                }
                else if (value.HasAll())
                {
                    SetTranslatableText(value.All);
                }
                else
                {
                    EnsureSelectorData().TranslatableText = new TriggerableSelector<string>(this, value, SetTranslatableText);
                }
            }
        }

        internal Selector<string> TextSelector
        {
            // GetSelector receives the stored triggerable selector, which is null when none was
            // kept, together with the bindable property that holds the plain value.
            get => GetSelector(selectorData?.Text, TextProperty);
            set
            {
                selectorData?.Text?.Reset(this);
                if (value == null)
                {
                }
                else if (value.HasAll())
                {
                    SetText(value.All);
                }
                else
                {
                    EnsureSelectorData().Text = new TriggerableSelector<string>(this, value, SetText);
                }
            }
        }

        internal Selector<string> FontFamilySelector
        {
            get => GetSelector(selectorData?.FontFamily, FontFamilyProperty);
            set
            {
                selectorData?.FontFamily?.Reset(this);
                if (value == null)
                {
                }
                else if (value.HasAll())
                {
                    SetFontFamily(value.All);
                }
                else
                {
                    // FontFamily here is the native font family property, which the public
                    // TextWeight property also reads and writes through FontFamilyProperty, so a
                    // FontFamily selector and TextWeight assignments change the same native value.
                    EnsureSelectorData().FontFamily = new TriggerableSelector<string>(this, value, SetFontFamily);
                }
            }
        }

        internal Selector<float?> PointSizeSelector
        {
            get => GetSelector(selectorData?.PointSize, PointSizeProperty);
            set
            {
                selectorData?.PointSize?.Reset(this);
                if (value == null)
                {
                }
                else if (value.HasAll())
                {
                    SetPointSize(value.All);
                }
                else
                {
                    // SetPointSize writes the float to native as is. It doesn't touch
                    // userPointSize and applies neither ScaleFactor nor enlargement, unlike the
                    // public PointSize setter, so the next scale or enlargement change overwrites
                    // a size set through this selector.
                    EnsureSelectorData().PointSize = new TriggerableSelector<float?>(this, value, SetPointSize);
                }
            }
        }

        internal Selector<Color> TextColorSelector
        {
            // A stored selector wins. Without one, the native TextColor is read into a fresh Color
            // and wrapped in a single-value selector, and null is returned when the native value
            // can't be read into a Color.
            get
            {
                Selector<Color> selectorValue = selectorData?.TextColor?.Get();
                if (selectorValue != null)
                {
                    return selectorValue;
                }
                Color color = new Color();
                bool check = GetProperty(Property.TextColor).Get(color);
                if (!check)
                {
                    return null;
                }
                return new Selector<Color>(color);
            }
            set
            {
                selectorData?.TextColor?.Reset(this);
                if (value == null)
                {
                }
                else if (value.HasAll())
                {
                    SetTextColor(value.All);
                }
                else
                {
                    EnsureSelectorData().TextColor = new TriggerableSelector<Color>(this, value, SetTextColor, true);
                }
            }
        }

        internal Selector<float?> PixelSizeSelector
        {
            get => GetSelector(selectorData?.PixelSize, PixelSizeProperty);
            set
            {
                selectorData?.PixelSize?.Reset(this);
                if (value == null)
                {
                }
                else if (value.HasAll())
                {
                    SetPixelSize(value.All);
                }
                else
                {
                    // Like PointSizeSelector, this writes the native pixel size directly, with no
                    // scaling and no overflow or min-line-size update.
                    EnsureSelectorData().PixelSize = new TriggerableSelector<float?>(this, value, SetPixelSize);
                }
            }
        }

        internal Selector<TextShadow> TextShadowSelector
        {
            get => GetSelector(selectorData?.TextShadow, TextShadowProperty);
            set
            {
                selectorData?.TextShadow?.Reset(this);
                if (value == null)
                {
                }
                else if (value.HasAll())
                {
                    SetTextShadow(value.All);
                }
                else
                {
                    EnsureSelectorData().TextShadow = new TriggerableSelector<TextShadow>(this, value, SetTextShadow);
                }
            }
        }

        /// <summary>
        /// A null id is ignored, so a selector without an entry for the current state never blanks
        /// the text. A non-null id goes through the translatableText setter, which does the lookup,
        /// may throw when no multilingual resource manager exists, and assigns Text.
        /// </summary>
        private void SetTranslatableText(string value)
        {
            if (value != null)
            {
                translatableText = value;
            }
        }

        /// <summary>
        /// The native TEXT property is written directly instead of through the public Text setter.
        /// Text arriving from a selector or a plain SetValue therefore doesn't run
        /// UpdateBoxSizeRelatedOverflowOption, SetHorizontalAlignment or NotifyPropertyChanged.
        /// </summary>
        private void SetText(string value)
        {
            if (value != null)
            {
                Interop.Actor.InternalSetPropertyString(this.SwigCPtr, TextBox.Property.TEXT, value);
            }
        }

        private void SetFontFamily(string value)
        {
            if (value != null)
            {
                Interop.Actor.InternalSetPropertyString(this.SwigCPtr, TextBox.Property.FontFamily, value);
            }
        }

        /// <summary>
        /// A null color is skipped, so resetting to no value leaves the last native color in place.
        /// </summary>
        private void SetTextColor(Color value)
        {
            if (value != null)
            {
                Interop.Actor.InternalSetPropertyVector4(this.SwigCPtr, TextBox.Property.TextColor, Color.getCPtr(value));
            }
        }

        /// <summary>
        /// A float? without a value leaves the native point size unchanged, and the explicit cast
        /// is reached only when HasValue is true.
        /// </summary>
        private void SetPointSize(float? value)
        {
            if (value.HasValue)
            {                
                Interop.Actor.InternalSetPropertyFloat(this.SwigCPtr, TextBox.Property.PointSize, (float)value);
            }
        }

        private void SetPixelSize(float? value)
        {
            if (value.HasValue)
            {
                Interop.Actor.InternalSetPropertyFloat(this.SwigCPtr, TextBox.Property.PixelSize, (float)value);
            }
        }

        /// <summary>
        /// The TextShadow is converted to a property value and written to SHADOW, the same native
        /// index that the Shadow map and the ShadowOffset and ShadowColor helpers use, so both
        /// routes change one native value.
        /// </summary>
        private void SetTextShadow(Tizen.NUI.TextShadow value)
        {
            if (value != null)
            {
                Tizen.NUI.Object.SetProperty(this.SwigCPtr, TextBox.Property.SHADOW, Tizen.NUI.TextShadow.ToPropertyValue(value));
            }
        }

        #endregion SelectorProperty

        #region BindableProperty

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty TranslatableTextProperty = BindableProperty.Create(
            propertyName: nameof(TranslatableText),
            returnType: typeof(string),
            declaringType: typeof(TextBox),
            defaultValue: string.Empty,
            defaultValueCreator: (bindable) =>
            {
                // The default value is the stored string id itself, not its translation, so
                // reading TranslatableText before any assignment gives whatever textLabelSid
                // currently holds.
                TextBox textBox = (TextBox)bindable;
                return textBox.translatableText;
            },
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                TextBox textBox = (TextBox)bindable;
                // A Selector passed through SetValue goes to TranslatableTextSelector. Any other
                // value is treated as a plain id, and the kept selector is reset first so it can't
                // later replace this id with one of its own.
                Selector<string> selector = newValue as Selector<string>;
                if (selector != null)
                {
                    textBox.TranslatableTextSelector = selector;
                }
                else
                {
                    textBox.selectorData?.TranslatableText?.Reset(textBox);
                    textBox.SetTranslatableText((string)newValue);
                }
            });

        /// <summary> TextProperty </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(TextBox), string.Empty
            , propertyChanged: (BindableObject bindable, object oldValue, object newValue) =>
            {
                // A Selector<string> routes to TextSelector. Any other value is cast to string,
                // the kept text selector is reset so it won't overwrite this text on a later state
                // change, and SetText writes it to native, where null is ignored.
                TextBox textBox = (TextBox)bindable;
                Selector<string> selector = newValue as Selector<string>;
                if (selector != null)
                {
                    textBox.TextSelector = selector;
                }
                else
                {
                    textBox.selectorData?.Text?.Reset(textBox);
                    textBox.SetText((string)newValue);
                }
            },
            defaultValueCreator: (BindableObject bindable) =>
            {
                TextBox textBox = (TextBox)bindable;
                // The default is read from the native TEXT property, so it reports what native
                // code or SetText last wrote.
                return Interop.Actor.InternalGetPropertyString(textBox.SwigCPtr, TextBox.Property.TEXT);
            });

        /// <summary> FontFamilyProperty </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty FontFamilyProperty = BindableProperty.Create(nameof(TextWeight), typeof(string), typeof(TextBox), string.Empty
            , propertyChanged: (BindableObject bindable, object oldValue, object newValue) =>
            {
                // The property is registered under the TextWeight name, the public property that
                // wraps it. Selector and plain values are handled the same way as for Text.
                TextBox textBox = (TextBox)bindable;
                Selector<string> selector = newValue as Selector<string>;
                if (selector != null)
                {
                    textBox.FontFamilySelector = selector;
                }
                else
                {
                    textBox.selectorData?.FontFamily?.Reset(textBox);
                    textBox.SetFontFamily((string)newValue);
                }
            },
            defaultValueCreator: (BindableObject bindable) =>
            {
                TextBox textBox = (TextBox)bindable;
                return Interop.Actor.InternalGetPropertyString(textBox.SwigCPtr, TextBox.Property.FontFamily);
            });

        /// <summary> PointSizeProperty </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty PointSizeProperty = BindableProperty.Create(nameof(PointSize), typeof(float), typeof(TextBox), 0.0f
            , propertyChanged: (BindableObject bindable, object oldValue, object newValue) =>
            {
                // A plain float is written to native without scaling. The public int PointSize
                // property doesn't use this bindable property at all: it writes native PointSize
                // itself after scaling and keeps the unscaled value in userPointSize.
                TextBox textBox = (TextBox)bindable;
                if (newValue != null)
                {
                    Interop.Actor.InternalSetPropertyFloat(textBox.SwigCPtr, TextBox.Property.PointSize, (float)newValue);
                }
            }
            , defaultValueCreator: (BindableObject bindable) =>
            {
                TextBox textBox = (TextBox)bindable;
                return Interop.Actor.InternalGetPropertyFloat(textBox.SwigCPtr, TextBox.Property.PointSize);
            });

        /// <summary> MultiLineProperty </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty MultiLineProperty = BindableProperty.Create(nameof(MultiLine), typeof(bool), typeof(TextBox), false
            , propertyChanged: (BindableObject bindable, object oldValue, object newValue) =>
            {
                // The non-null check guards the unboxing cast, and the same guard appears in every
                // value-typed property below.
                TextBox textBox = (TextBox)bindable;
                if (newValue != null)
                {
                    Interop.Actor.InternalSetPropertyBool(textBox.SwigCPtr, TextBox.Property.MultiLine, (bool)newValue);
                }
            }
            , defaultValueCreator: (BindableObject bindable) =>
            {
                TextBox textBox = (TextBox)bindable;
                return Interop.Actor.InternalGetPropertyBool(textBox.SwigCPtr, TextBox.Property.MultiLine);
            });

        /// <summary> HorizontalAlignmentProperty </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty HorizontalAlignmentProperty = BindableProperty.Create("HorizontalAlignment", typeof(HorizontalAlignment), typeof(TextBox), HorizontalAlignment.Begin
            , propertyChanged: (BindableObject bindable, object oldValue, object newValue) =>
            {
                // The native property stores the alignment as text, so the enum is turned into its
                // Description string before writing, and the default creator maps the native
                // string back with GetValueByDescription.
                TextBox textBox = (TextBox)bindable;
                string description = "";
                if (newValue != null)
                {
                    description = global::Tizen.NUI.EnumHelper.GetDescription((HorizontalAlignment)newValue);
                    Interop.Actor.InternalSetPropertyString(textBox.SwigCPtr, TextBox.Property.HorizontalAlignment, description);
                }
            }
            , defaultValueCreator: (BindableObject bindable) =>
            {
                TextBox textBox = (TextBox)bindable;
                string alignmentValue = Interop.Actor.InternalGetPropertyString(textBox.SwigCPtr, Property.HorizontalAlignment);
                return Tizen.NUI.EnumHelper.GetValueByDescription<HorizontalAlignment>(alignmentValue);
            });

        /// <summary> VerticalAlignmentProperty </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty VerticalAlignmentProperty = BindableProperty.Create("VerticalAlignment", typeof(VerticalAlignment), typeof(TextBox), VerticalAlignment.Bottom
            , propertyChanged: (BindableObject bindable, object oldValue, object newValue) =>
            {
                // Same string round trip as horizontal alignment. The registered default is
                // Bottom, while Initialize sets VerticalAlign to Center on every box built with
                // the public constructor.
                TextBox textBox = (TextBox)bindable;
                string description = "";
                if (newValue != null)
                {
                    description = global::Tizen.NUI.EnumHelper.GetDescription((VerticalAlignment)newValue);
                    Interop.Actor.InternalSetPropertyString(textBox.SwigCPtr, TextBox.Property.VerticalAlignment, description);
                }
            }
            , defaultValueCreator: (BindableObject bindable) =>
            {
                TextBox textBox = (TextBox)bindable;
                string alignmentValue = Interop.Actor.InternalGetPropertyString(textBox.SwigCPtr, Property.VerticalAlignment);
                return Tizen.NUI.EnumHelper.GetValueByDescription<VerticalAlignment>(alignmentValue);
            });

        /// <summary> TextColorProperty </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(TextThemeColor, typeof(Color), typeof(TextBox), null
            , propertyChanged: (BindableObject bindable, object oldValue, object newValue) =>
            {
                // Registered under the TextThemeColor name, so the theme color key and the
                // bindable property share one string. Selectors go to TextColorSelector, and a
                // plain Color resets any kept selector before SetTextColor writes it.
                TextBox textBox = (TextBox)bindable;
                Selector<Color> selector = newValue as Selector<Color>;
                if (selector != null)
                {
                    textBox.TextColorSelector = selector;
                }
                else
                {
                    textBox.selectorData?.TextColor?.Reset(textBox);
                    textBox.SetTextColor((Color)newValue);
                }
            }
            , defaultValueCreator: (BindableObject bindable) =>
            {
                // The default creator reuses internalTextColor, creating it as (0,0,0,0) only when
                // it doesn't exist yet, and fills it from native. The returned object is the same
                // instance that the TextColor getter hands out.
                TextBox textBox = (TextBox)bindable;
                if (textBox.internalTextColor == null)
                {
                    textBox.internalTextColor = new Color(0.0f, 0.0f, 0.0f, 0.0f);
                }
                Interop.Actor.InternalRetrievingPropertyVector4(textBox.SwigCPtr, Property.TextColor, Color.getCPtr(textBox.internalTextColor));
                return textBox.internalTextColor;
            });

        /// <summary>  EnableMarkupProperty </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty EnableMarkupProperty = BindableProperty.Create(nameof(EnableMarkup), typeof(bool), typeof(TextBox), false
            , propertyChanged: (BindableObject bindable, object oldValue, object newValue) =>
            {
                TextBox textBox = (TextBox)bindable;
                if (newValue != null)
                {
                    // Markup interpretation is a native flag and is read back from native by the
                    // default creator.
                    Interop.Actor.InternalSetPropertyBool(textBox.SwigCPtr, TextBox.Property.EnableMarkup, (bool)newValue);
                }
            }
            , defaultValueCreator: (BindableObject bindable) =>
            {
                TextBox textBox = (TextBox)bindable;
                return Interop.Actor.InternalGetPropertyBool(textBox.SwigCPtr, TextBox.Property.EnableMarkup);
            });
        

        /// <summary> EnableAutoScrollProperty </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty EnableAutoScrollProperty = BindableProperty.Create(nameof(EnableAutoScroll), typeof(bool), typeof(TextBox), false
            , propertyChanged: (BindableObject bindable, object oldValue, object newValue) =>
            {
                TextBox textBox = (TextBox)bindable;
                if (newValue != null)
                {
                    // Inside this class, ScrollText and StopText drive this flag through
                    // EnableAutoScroll, so the overflow handling overwrites a value that callers
                    // set directly.
                    Interop.Actor.InternalSetPropertyBool(textBox.SwigCPtr, TextBox.Property.EnableAutoScroll, (bool)newValue);
                }
            }
            , defaultValueCreator: (BindableObject bindable) =>
            {
                TextBox textBox = (TextBox)bindable;
                return Interop.Actor.InternalGetPropertyBool(textBox.SwigCPtr, TextBox.Property.EnableAutoScroll);
            });

        /// <summary> AutoScrollSpeedProperty </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty AutoScrollSpeedProperty = BindableProperty.Create(nameof(AutoScrollSpeed), typeof(int), typeof(TextBox), 0
            , propertyChanged: (BindableObject bindable, object oldValue, object newValue) =>
            {
                TextBox textBox = (TextBox)bindable;
                if (newValue != null)
                {
                    // The speed is written as an int. Initialize sets it to 80 times the scale
                    // factor, truncated, so a scale factor of 1.5 gives 120.
                    Interop.Actor.InternalSetPropertyInt(textBox.SwigCPtr, TextBox.Property.AutoScrollSpeed, (int)newValue);
                }
            }
            , defaultValueCreator: (BindableObject bindable) =>
            {
                TextBox textBox = (TextBox)bindable;
                return Interop.Actor.InternalGetPropertyInt(textBox.SwigCPtr, TextBox.Property.AutoScrollSpeed);
            });

        /// <summary> AutoScrollLoopCountProperty </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty AutoScrollLoopCountProperty = BindableProperty.Create(nameof(AutoScrollLoopCount), typeof(int), typeof(TextBox), 0
            , propertyChanged: (BindableObject bindable, object oldValue, object newValue) =>
            {
                TextBox textBox = (TextBox)bindable;
                if (newValue != null)
                {
                    // ScrollText writes 0 here each time scrolling starts.
                    Interop.Actor.InternalSetPropertyInt(textBox.SwigCPtr, TextBox.Property.AutoScrollLoopCount, (int)newValue);
                }
            }
            , defaultValueCreator: (BindableObject bindable) =>
            {
                TextBox textBox = (TextBox)bindable;
                return Interop.Actor.InternalGetPropertyInt(textBox.SwigCPtr, TextBox.Property.AutoScrollLoopCount);
            });

        /// <summary> AutoScrollGapProperty </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty AutoScrollGapProperty = BindableProperty.Create(nameof(AutoScrollGap), typeof(float), typeof(TextBox), 0.0f
            , propertyChanged: (BindableObject bindable, object oldValue, object newValue) =>
            {
                TextBox textBox = (TextBox)bindable;
                if (newValue != null)
                {
                    // Initialize stores 50 times the scale factor, keeping the gap in proportion
                    // to the scaled text.
                    Interop.Actor.InternalSetPropertyFloat(textBox.SwigCPtr, TextBox.Property.AutoScrollGap, (float)newValue);
                }
            }
            , defaultValueCreator: (BindableObject bindable) =>
            {
                TextBox textBox = (TextBox)bindable;
                return Interop.Actor.InternalGetPropertyFloat(textBox.SwigCPtr, TextBox.Property.AutoScrollGap);
            });

        /// <summary> AutoScrollLoopDelayProperty </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty AutoScrollLoopDelayProperty = BindableProperty.Create(nameof(AutoScrollLoopDelay), typeof(float), typeof(TextBox), 0.0f
            , propertyChanged: (BindableObject bindable, object oldValue, object newValue) =>
            {
                TextBox textBox = (TextBox)bindable;
                if (newValue != null)
                {
                    // Initialize sets this delay to 1.0.
                    Interop.Actor.InternalSetPropertyFloat(textBox.SwigCPtr, TextBox.Property.AutoScrollLoopDelay, (float)newValue);
                }
            }
            , defaultValueCreator: (BindableObject bindable) =>
            {
                TextBox textBox = (TextBox)bindable;
                return Interop.Actor.InternalGetPropertyFloat(textBox.SwigCPtr, TextBox.Property.AutoScrollLoopDelay);
            });

        /// <summary> LineWrapModeProperty </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty LineWrapModeProperty = BindableProperty.Create(nameof(LineWrapMode), typeof(LineWrapModes), typeof(TextBox), LineWrapModes.Word
            , propertyChanged: (BindableObject bindable, object oldValue, object newValue) =>
            {
                TextBox textBox = (TextBox)bindable;
                if (newValue != null)
                {
                    // The LineWrapModes value is written as its int value, so the enum's numbers
                    // must match the native wrap mode numbering.
                    Interop.Actor.InternalSetPropertyInt(textBox.SwigCPtr, TextBox.Property.LineWrapMode, (int)newValue);
                }
            }, defaultValueCreator: (BindableObject bindable) =>
            {
                TextBox textBox = (TextBox)bindable;
                return (global::Tizen.NUI.LineWrapMode)Interop.Actor.InternalGetPropertyInt(textBox.SwigCPtr, TextBox.Property.LineWrapMode);
            });

        /// <summary> ShadowOffsetProperty </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty ShadowOffsetProperty = BindableProperty.Create(nameof(ShadowOffset), typeof(Vector2), typeof(TextBox), null
            , propertyChanged: (BindableObject bindable, object oldValue, object newValue) =>
            {
                TextBox textBox = (TextBox)bindable;
                if (newValue != null)
                {
                    // Offset changes don't go to native directly. They pass through
                    // InternalShadowOffset, which merges the offset into the current shadow map so
                    // that the shadow color already in it is kept.
                    textBox.InternalShadowOffset = (Vector2)newValue;
                }
            }, defaultValueCreator: (BindableObject bindable) =>
            {
                TextBox textBox = (TextBox) bindable;
                return textBox.InternalShadowOffset;
            });
        /// <summary> ShadowColorProperty </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty ShadowColorProperty = BindableProperty.Create(TextShadowThemeColor, typeof(Vector4), typeof(TextBox), null
            , propertyChanged: (BindableObject bindable, object oldValue, object newValue) =>
            {
                TextBox textBox = (TextBox)bindable;
                if (newValue != null)
                {
                    // Handled like the offset: the color is merged into the existing shadow map
                    // through InternalShadowColor.
                    textBox.InternalShadowColor = (Vector4)newValue;
                }
            }, defaultValueCreator: (BindableObject bindable) =>
            {
                TextBox textBox = (TextBox)bindable;
                return textBox.InternalShadowColor;
            });


        /// <summary> UnderlineEnabledProperty </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty UnderlineEnabledProperty = BindableProperty.Create(nameof(UnderlineEnabled), typeof(bool), typeof(TextBox), false
            , propertyChanged: (BindableObject bindable, object oldValue, object newValue) =>
            {
                TextBox textBox = (TextBox)bindable;
                if (newValue != null)
                {
                    // The flag is merged into the existing underline map through
                    // InternalUnderlineEnabled, keeping any color and height already in it.
                    textBox.InternalUnderlineEnabled = (bool)newValue;
                }
            }, defaultValueCreator: (BindableObject bindable) =>
            {
                TextBox textBox = (TextBox)bindable;
                return textBox.InternalUnderlineEnabled;
            });


        /// <summary> FontStyleProperty </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private static readonly BindableProperty FontStyleProperty = BindableProperty.Create(nameof(FontStyle), typeof(PropertyMap), typeof(TextBox), null
            , propertyChanged: (BindableObject bindable, object oldValue, object newValue) =>
            {
                TextBox textBox = (TextBox)bindable;
                if (newValue != null)
                {
                    // The whole map is written at once as one native property value.
                    Object.SetProperty(textBox.SwigCPtr, TextBox.Property.FontStyle, new global::Tizen.NUI.PropertyValue((PropertyMap)newValue));
                }
            }
            , defaultValueCreator: (BindableObject bindable) =>
            {
                TextBox textBox = (TextBox)bindable;
                // Each read builds a new PropertyMap filled from native, so editing the returned
                // map changes nothing until it is assigned back.
                PropertyMap map = new PropertyMap();
                Object.GetProperty(textBox.SwigCPtr, TextBox.Property.FontStyle).Get(map);
                return map;
            });


        /// <summary> LineSpacingProperty </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private static readonly BindableProperty LineSpacingProperty = BindableProperty.Create(nameof(LineSpacing), typeof(int), typeof(TextBox), 0
            , propertyChanged: (BindableObject bindable, object oldValue, object newValue) =>
            {
                TextBox textBox = (TextBox)bindable;
                if (newValue != null)
                {
                    // Written to native as an int. The public LineGap property reads and writes
                    // this value, and with OverFlowOption3 it resizes the box afterwards.
                    Interop.Actor.InternalSetPropertyInt(textBox.SwigCPtr, TextBox.Property.LineSpacing, (int)newValue);
                }
            }
            , defaultValueCreator: (BindableObject bindable) =>
            {
                TextBox textBox = (TextBox)bindable;
                return Interop.Actor.InternalGetPropertyInt(textBox.SwigCPtr, TextBox.Property.LineSpacing);
            });


        /// <summary> UnderlineProperty</summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private static readonly BindableProperty UnderlineProperty = BindableProperty.Create(nameof(Underline), typeof(PropertyMap), typeof(TextBox), null
            , propertyChanged: (BindableObject bindable, object oldValue, object newValue) =>
            {
                TextBox textBox = (TextBox)bindable;
                if (newValue != null)
                {
                    // This map is the base that the underline helpers read, merge into and write
                    // back.
                    Object.SetProperty(textBox.SwigCPtr, TextBox.Property.UNDERLINE, new global::Tizen.NUI.PropertyValue((PropertyMap)newValue));
                }
            }
            , defaultValueCreator: (BindableObject bindable) =>
            {
                TextBox textBox = (TextBox)bindable;
                PropertyMap map = new PropertyMap();
                Object.GetProperty(textBox.SwigCPtr, TextBox.Property.UNDERLINE).Get(map);
                return map;
            });

        /// <summary> ShadowProperty</summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private static readonly BindableProperty ShadowProperty = BindableProperty.Create(nameof(Shadow), typeof(PropertyMap), typeof(TextBox), null
            , propertyChanged: (BindableObject bindable, object oldValue, object newValue) =>
            {
                TextBox textBox = (TextBox)bindable;
                if (newValue != null)
                {
                    // This map is the base that the shadow offset and color helpers read, merge
                    // into and write back.
                    Object.SetProperty(textBox.SwigCPtr, TextBox.Property.SHADOW, new global::Tizen.NUI.PropertyValue((PropertyMap)newValue));
                }
            }
            , defaultValueCreator: (BindableObject bindable) =>
            {
                TextBox textBox = (TextBox)bindable;
                PropertyMap map = new PropertyMap();
                Object.GetProperty(textBox.SwigCPtr, TextBox.Property.SHADOW).Get(map);
                return map;
            });

        /// <summary> TextShadowProperty</summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private static readonly BindableProperty TextShadowProperty = BindableProperty.Create(nameof(TextShadow), typeof(Tizen.NUI.TextShadow), typeof(TextBox), null
            , propertyChanged: (BindableObject bindable, object oldValue, object newValue) =>
            {
                TextBox textBox = (TextBox)bindable;
                // A Selector<TextShadow> goes to TextShadowSelector. Any other value resets the
                // kept shadow selector and is written through SetTextShadow, which skips null.
                Selector<Tizen.NUI.TextShadow> selector = newValue as Selector<Tizen.NUI.TextShadow>;
                if (selector != null)
                {
                    textBox.TextShadowSelector = selector;
                }
                else
                {
                    textBox.selectorData?.TextShadow?.Reset(textBox);
                    textBox.SetTextShadow((Tizen.NUI.TextShadow)newValue);
                }
            }
            , defaultValueCreator: (BindableObject bindable) =>
            {
                TextBox textBox = (TextBox)bindable;
                PropertyMap map = new PropertyMap();
                Object.GetProperty(textBox.SwigCPtr, TextBox.Property.SHADOW).Get(map);
                // An empty native shadow map is reported as null instead of as a TextShadow with
                // no settings.
                return map.Empty() ? null : new Tizen.NUI.TextShadow(map);
            });


        /// <summary> EmbossProperty</summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private static readonly BindableProperty EmbossProperty = BindableProperty.Create(nameof(Emboss), typeof(string), typeof(TextBox), string.Empty
            , propertyChanged: (BindableObject bindable, object oldValue, object newValue) =>
            {
                TextBox textBox = (TextBox)bindable;
                if (newValue != null)
                {
                    // Emboss is a plain string property, written only when the value is not null.
                    Interop.Actor.InternalSetPropertyString(textBox.SwigCPtr, TextBox.Property.EMBOSS, (string)newValue);
                }
            }
            , defaultValueCreator: (BindableObject bindable) =>
            {
                TextBox textBox = (TextBox)bindable;
                return Interop.Actor.InternalGetPropertyString(textBox.SwigCPtr, TextBox.Property.EMBOSS);
            });


        /// <summary>OutlineProperty</summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private static readonly BindableProperty OutlineProperty = BindableProperty.Create(nameof(Outline), typeof(PropertyMap), typeof(TextBox), null
            , propertyChanged: (BindableObject bindable, object oldValue, object newValue) =>
            {
                TextBox textBox = (TextBox)bindable;
                if (newValue != null)
                {
                    // UpdateOutStroke is the writer of this map in this class, always with both
                    // color and width.
                    Object.SetProperty(textBox.SwigCPtr, TextBox.Property.OUTLINE, new global::Tizen.NUI.PropertyValue((PropertyMap)newValue));
                }
            }
            , defaultValueCreator: (BindableObject bindable) =>
            {
                TextBox textBox = (TextBox)bindable;
                PropertyMap map = new PropertyMap();
                Object.GetProperty(textBox.SwigCPtr, TextBox.Property.OUTLINE).Get(map);
                return map;
            });

        /// <summary> PixelSizeProperty</summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private static readonly BindableProperty PixelSizeProperty = BindableProperty.Create(nameof(PixelSize), typeof(float), typeof(TextBox), 0.0f
            , propertyChanged: (BindableObject bindable, object oldValue, object newValue) =>
            {
                TextBox textBox = (TextBox)bindable;
                Selector<float?> selector = newValue as Selector<float?>;
                if (selector != null)
                {
                    // Selector and plain values follow the same split as the other selector-backed
                    // properties. The value is cast to float? so a boxed float passes HasValue.
                    textBox.PixelSizeSelector = selector;
                }
                else
                {
                    textBox.selectorData?.PixelSize?.Reset(textBox);
                    textBox.SetPixelSize((float?)newValue);
                }
            }
            , defaultValueCreator: (BindableObject bindable) =>
            {
                TextBox textBox = (TextBox)bindable;
                return Interop.Actor.InternalGetPropertyFloat(textBox.SwigCPtr, TextBox.Property.PixelSize);
            });


        /// <summary> EllipsisProperty</summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private static readonly BindableProperty EllipsisProperty = BindableProperty.Create(nameof(Ellipsis), typeof(bool), typeof(TextBox), false
            , propertyChanged: (BindableObject bindable, object oldValue, object newValue) =>
            {
                TextBox textBox = (TextBox)bindable;
                if (newValue != null)
                {
                    // OverFlowOption1 sets this to true. No other overflow case in this class
                    // turns it off.
                    Interop.Actor.InternalSetPropertyBool(textBox.SwigCPtr, TextBox.Property.ELLIPSIS, (bool)newValue);
                }
            }
            , defaultValueCreator: (BindableObject bindable) =>
            {
                TextBox textBox = (TextBox)bindable;
                return Interop.Actor.InternalGetPropertyBool(textBox.SwigCPtr, TextBox.Property.ELLIPSIS);
            });


        /// <summary> EllipsisPositionProperty</summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private static readonly BindableProperty EllipsisPositionProperty = BindableProperty.Create(nameof(EllipsisPosition), typeof(EllipsisPosition), typeof(TextBox), EllipsisPosition.End
            , propertyChanged: (BindableObject bindable, object oldValue, object newValue) =>
            {
                TextBox textBox = (TextBox)bindable;
                if (newValue != null)
                {
                    // The enum is stored natively as its int value.
                    Interop.Actor.InternalSetPropertyInt(textBox.SwigCPtr, TextBox.Property.EllipsisPosition, (int)newValue);
                }
            }, defaultValueCreator: (BindableObject bindable) =>
            {
                TextBox textBox = (TextBox)bindable;
                return (global::Tizen.NUI.EllipsisPosition)Interop.Actor.InternalGetPropertyInt(textBox.SwigCPtr, TextBox.Property.EllipsisPosition);
            });


        /// <summary> AutoScrollStopModeProperty</summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private static readonly BindableProperty AutoScrollStopModeProperty = BindableProperty.Create(nameof(AutoScrollStopMode), typeof(AutoScrollStopMode), typeof(TextBox), AutoScrollStopMode.FinishLoop
            , propertyChanged: (BindableObject bindable, object oldValue, object newValue) =>
            {
                TextBox textBox = (TextBox)bindable;
                if (newValue != null)
                {
                    // StopText sets Immediate just before it disables scrolling.
                    Interop.Actor.InternalSetPropertyInt(textBox.SwigCPtr, TextBox.Property.AutoScrollStopMode, (int)newValue);
                }
            }
            , defaultValueCreator: (BindableObject bindable) =>
            {
                TextBox textBox = (TextBox)bindable;
                string alignmentValue = Interop.Actor.InternalGetPropertyString(textBox.SwigCPtr, Property.AutoScrollStopMode);
                return global::Tizen.NUI.EnumHelper.GetValueByDescription<AutoScrollStopMode>(alignmentValue);
            });

        /// <summary> VerticalLineAlignmentProperty</summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private static readonly BindableProperty VerticalLineAlignmentProperty = BindableProperty.Create(nameof(VerticalLineAlignment), typeof(VerticalLineAlignment), typeof(TextBox), VerticalLineAlignment.Bottom
            , propertyChanged: (BindableObject bindable, object oldValue, object newValue) =>
            {
                TextBox textBox = (TextBox)bindable;
                if (newValue != null)
                {
                    // Initialize sets Middle for boxes built with the public constructor.
                    Interop.Actor.InternalSetPropertyInt(textBox.SwigCPtr, TextBox.Property.VerticalLineAlignment, (int)newValue);
                }
            }, defaultValueCreator: (BindableObject bindable) =>
            {
                TextBox textBox = (TextBox)bindable;
                return (global::Tizen.NUI.VerticalLineAlignment)Interop.Actor.InternalGetPropertyInt(textBox.SwigCPtr, TextBox.Property.VerticalLineAlignment);
            });

        /// <summary> MatchSystemLanguageDirectionProperty</summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private static readonly BindableProperty MatchSystemLanguageDirectionProperty = BindableProperty.Create(nameof(MatchSystemLanguageDirection), typeof(bool), typeof(TextBox), false
            , propertyChanged: (BindableObject bindable, object oldValue, object newValue) =>
            {
                TextBox textBox = (TextBox)bindable;
                if (newValue != null)
                {
                    // SetTextAlwaysAlignLeft, SetTextAlwaysAlignRight and SetHorizontalAlignment
                    // turn this off before choosing Begin or End, so the system language direction
                    // can't override the chosen side.
                    Interop.Actor.InternalSetPropertyBool(textBox.SwigCPtr, TextBox.Property.MatchSystemLanguageDirection, (bool)newValue);
                }
            }
            , defaultValueCreator: (BindableObject bindable) =>
            {
                TextBox textBox = (TextBox)bindable;
                return Interop.Actor.InternalGetPropertyBool(textBox.SwigCPtr, TextBox.Property.MatchSystemLanguageDirection);
            });

        /// <summary> TextFitProperty</summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private static readonly BindableProperty TextFitProperty = BindableProperty.Create(nameof(TextFit), typeof(PropertyMap), typeof(TextBox), null
            , propertyChanged: (BindableObject bindable, object oldValue, object newValue) =>
            {
                TextBox textBox = (TextBox)bindable;
                if (newValue != null)
                {
                    // TextFitPropertyMap and TextFitDisablePropertyMap write this map, and
                    // GetTextFit and TextBoxFitChanged read it back.
                    Object.SetProperty(textBox.SwigCPtr, TextBox.Property.TextFit, new global::Tizen.NUI.PropertyValue((PropertyMap)newValue));
                }
            }
            , defaultValueCreator: (BindableObject bindable) =>
            {
                TextBox textBox = (TextBox)bindable;
                PropertyMap map = new PropertyMap();
                Object.GetProperty(textBox.SwigCPtr, TextBox.Property.TextFit).Get(map);
                return map;
            });

        /// <summary> MinLineSizeProperty</summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private static readonly BindableProperty MinLineSizeProperty = BindableProperty.Create(nameof(MinLineSize), typeof(float), typeof(TextBox), 0.0f
            , propertyChanged: (BindableObject bindable, object oldValue, object newValue) =>
            {
                TextBox textBox = (TextBox)bindable;
                if (newValue != null)
                {
                    // Reached through MinLineSizeImpl, which the MinLineSize method sets from the
                    // per-size unit table.
                    Interop.Actor.InternalSetPropertyFloat(textBox.SwigCPtr, TextBox.Property.MinLineSize, (float)newValue);
                }
            }
            , defaultValueCreator: (BindableObject bindable) =>
            {
                TextBox textBox = (TextBox)bindable;
                return Interop.Actor.InternalGetPropertyFloat(textBox.SwigCPtr, TextBox.Property.MinLineSize);
            });


        /// <summary> FontSizeScaleProperty</summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private static readonly BindableProperty FontSizeScaleProperty = BindableProperty.Create(nameof(FontSizeScale), typeof(float), typeof(TextBox), 0.0f
            , propertyChanged: (BindableObject bindable, object oldValue, object newValue) =>
            {
                TextBox textBox = (TextBox)bindable;
                if (newValue != null)
                {
                    // Receives the resolved scale from the FontSizeScale setter and from
                    // SystemSettingsFontSizeChanged. Neither path passes on the -1 value that
                    // means following the system.
                    Interop.Actor.InternalSetPropertyFloat(textBox.SwigCPtr, TextBox.Property.FontSizeScale, (float)newValue);
                }
            }
            , defaultValueCreator: (BindableObject bindable) =>
            {
                TextBox textBox = (TextBox)bindable;
                return Interop.Actor.InternalGetPropertyFloat(textBox.SwigCPtr, TextBox.Property.FontSizeScale);
            });


        /// <summary> UnderlineColorProperty</summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private static readonly BindableProperty UnderlineColorProperty = BindableProperty.Create(nameof(UnderlineColor), typeof(Vector4), typeof(TextBox), null
            , propertyChanged: (BindableObject bindable, object oldValue, object newValue) =>
            {
                TextBox textBox = (TextBox)bindable;
                if (newValue != null)
                {
                    // The color is merged into the existing underline map through
                    // InternalUnderlineColor.
                    textBox.InternalUnderlineColor = (Vector4)newValue;
                }
            }, defaultValueCreator: (BindableObject bindable) =>
            {
                TextBox textBox = (TextBox)bindable;
                return textBox.InternalUnderlineColor;
            });


        /// <summary> UnderlineHeightProperty</summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private static readonly BindableProperty UnderlineHeightProperty = BindableProperty.Create(nameof(UnderlineHeight), typeof(int), typeof(TextBox), 0
            , propertyChanged: (BindableObject bindable, object oldValue, object newValue) =>
            {
                TextBox textBox = (TextBox)bindable;
                if (newValue != null)
                {
                    // The height is merged into the existing underline map through
                    // InternalUnderlineHeight, as an int boxed into float.
                    textBox.InternalUnderlineHeight = (int)newValue;
                }
            }, defaultValueCreator: (BindableObject bindable) =>
            {
                TextBox textBox = (TextBox)bindable;
                return textBox.InternalUnderlineHeight;
            });


        #endregion BindableProperty

        #region CustomProperty 
        /// <summary>
        /// Keeps the string id last given to TranslatableText, so the locale handler can translate
        /// the same id again when the system language changes.
        /// </summary>
        private string textLabelSid = null;
        /// <summary>
        /// Becomes true once the locale-change handler is subscribed. It keeps the subscription
        /// from being added twice, and Dispose checks it to unsubscribe.
        /// </summary>
        private bool systemlangTextFlag = false;


        /// <summary>Gets or sets whether the horizontal alignment follows the line count.
        /// A single line is centered, multiple lines are aligned to the beginning.</summary>
        public bool AutoHorizontalAlignmentEnabled { get; set; } = false;

        /// <summary>
        /// The point size as the caller set it, before scale factor, enlargement or scaling factor.
        /// Scale-factor, enlargement and IsTextEnlarge changes reapply it through PointSize.
        /// </summary>
        private int userPointSize = Constant.T32;
        /// <summary>
        /// Initialize never assigns OverflowOption, so this starting value only steers the update
        /// methods until a caller sets the option. Ellipsis is not turned on until then.
        /// </summary>
        private int overflowOption = 1; 
        /// <summary>
        /// Shared by both calls of CalculateSize, so only the very first call, for width or for
        /// height, copies its current unit size into its default.
        /// </summary>
        private bool userSetflag = false;
        /// <summary>
        /// The remembered unit height used as a floor when the height is recalculated.
        /// MeasureHeightPixel also overwrites it.
        /// </summary>
        private int userDefaultHeight = 0;
        private int userDefaultWidth = 0;
        private Extents unitPadding = new Extents(0, 0, 0, 0);
        /// <summary>
        /// When false, GetEnlargeSize leaves sizes unchanged even if accessibility enlargement is
        /// on.
        /// </summary>
        private bool isTextEnlarge = true;
       

        private bool underlineEnabled = false;
        /// <summary>
        /// Stored as float but exposed as an int through UnderlineThickness.
        /// </summary>
        private float underlineThickness = 1f;        

        /// <summary>
        /// Once set by the align helpers, these flags are never cleared, and SetHorizontalAlignment
        /// checks the left flag first.
        /// </summary>
        private bool isTextAlwaysAlignRight = false;
        private bool isTextAlwaysAlignLeft = false;

        /// <summary>
        /// Tracks whether TextBoxFitChanged is subscribed to the native text-fit signal, so
        /// enabling and disabling fit add and remove it exactly once.
        /// </summary>
        private bool isAddTextFitChanged = false;
        /// <summary>
        /// Applied by Initialize only when neither a color preset nor a color chip has been set for
        /// the text color.
        /// </summary>
        private readonly string defaultTextColorPreset = "CP_Info1100";
        #endregion

        #region Property
        /// <summary>
        /// Creates a TextBox with the given preset.
        /// </summary>
        /// <param name="preset">The preset name of the TextBox.</param>
        public TextBox(string preset = "C_TextBoxSingleLine_01") : base(preset, Interop.TextLabel.New(), true)
        {
            // Runs after the base constructor has created the native label, so every default
            // written here goes to a live native object.
            Initialize();
        }

        /// <summary>
        /// Wraps an existing native pointer and skips Initialize, so an instance made this way gets
        /// none of the defaults or event subscriptions of the public constructor. With shown false
        /// it is hidden at once.
        /// </summary>
        internal TextBox(IntPtr cPtr, bool cMemoryOwn, ViewStyle viewStyle, bool shown = true) : base(cPtr, cMemoryOwn)
        {
            if (!shown)
            {
                SetVisible(false);
            }
        }
        
        private string translatableText
        {
            get => textLabelSid;
            set
            {
                // The manager is required before anything is stored, so a failed assignment leaves
                // textLabelSid unchanged.
                if (NUIApplication.MultilingualResourceManager == null)
                {
                    throw new ArgumentNullException(null, "ResourceManager about multilingual is null");
                }
                string translateText = null;
                textLabelSid = value;
                // The Tizen locale is converted to a CultureInfo so the resource manager returns
                // the string for the current system language.
                CultureInfo cultureInfo = LanguageUtil.ConvertTizenLocaleToCultureInfo(TizenSystem::Tizen.System.SystemSettings.LocaleLanguage);
                translateText = NUIApplication.MultilingualResourceManager?.GetString(textLabelSid, cultureInfo);
                // When a translation exists it becomes Text and the locale handler is subscribed,
                // only once, so later language changes re-translate the id. A missing translation
                // clears the text to an empty string without subscribing.
                if (translateText != null)
                {
                    Text = translateText;
                    if (!systemlangTextFlag)
                    {
                        TizenSystem::Tizen.System.SystemSettings.LocaleLanguageChanged += SystemSettings_LocaleLanguageChanged;
                        systemlangTextFlag = true;
                    }
                }
                else
                {
                    Text = "";
                }
                NotifyPropertyChanged();
            }
        }

        private global::Tizen.NUI.PropertyMap FontStyle
        {
            get
            {
                return (global:: Tizen.NUI.PropertyMap)GetValue(FontStyleProperty);
            }
            set
            {
                SetValue(FontStyleProperty, value);
                NotifyPropertyChanged();
            }
        }

        private Vector2 InternalShadowOffset
        {
            get
            {
                // The components stay zero when the shadow map has no offset key, so an unset
                // offset reads as (0,0).
                float x = 0; float y = 0;
                using global::Tizen.NUI.PropertyValue value = Shadow.Find(Tizen.NUI.BaseComponents.TextLabel.Property.SHADOW, "offset");
                using global::Tizen.NUI.Vector2 Offset = new Vector2();
                if (value != null)
                {
                    value.Get(Offset);
                    x = Offset.X;
                    y = Offset.Y;
                }
                // The returned Vector2 carries OnShadowOffsetChanged, so changing one of its
                // components writes the whole offset back through ShadowOffset. For example, a
                // stored offset of (2,3) comes back as (2,3) tied to that callback.
                return new Vector2(OnShadowOffsetChanged, x, y);
            }
            set
            {
                using Tizen.NUI.PropertyMap shadow = new Tizen.NUI.PropertyMap();
                // A one-key map is merged into a copy of the current shadow map and the result
                // written back whole, so setting the offset keeps the shadow color and any other
                // keys.
                global::Tizen.NUI.PropertyMapSetterHelper.Add(shadow, "offset", value);
                Tizen.NUI.PropertyMap shadowProperty = Shadow;
                shadowProperty.Merge(shadow);
                SetValue(ShadowProperty, shadowProperty);
                NotifyPropertyChanged();
            }
        }

        private Vector4 InternalShadowColor
        {
            get
            {
                // Missing color keys leave all four components at zero, so an unset shadow color
                // reads as fully transparent black.
                float x = 0; float y = 0; float z = 0; float w = 0;
                using global::Tizen.NUI.PropertyValue value = Shadow.Find(Tizen.NUI.BaseComponents.TextLabel.Property.SHADOW, "color");
                using global::Tizen.NUI.Vector4 Color = new Vector4();
                if (value != null)
                {
                    value.Get(Color);
                    x = Color.X;
                    y = Color.Y;
                    z = Color.Z;
                    w = Color.W;
                }
                // Editing a component of the returned Vector4 calls OnShadowColorChanged, which
                // writes the whole color back through ShadowColor.
                return new Vector4(OnShadowColorChanged, x, y, z, w);
            }
            set
            {
                using Tizen.NUI.PropertyMap shadow = new Tizen.NUI.PropertyMap();
                // The color is merged into the existing shadow map, so the offset stays as it was.
                global::Tizen.NUI.PropertyMapSetterHelper.Add(shadow, "color", value);
                Tizen.NUI.PropertyMap shadowProperty = Shadow;
                shadowProperty.Merge(shadow);
                SetValue(ShadowProperty, shadowProperty);
                NotifyPropertyChanged();
            }
        }

        private bool InternalUnderlineEnabled
        {
            get
            {               
                // An underline map without an "enable" key reads as false.
                bool x = false;
                using global::Tizen.NUI.PropertyValue value = Underline.Find(Tizen.NUI.BaseComponents.TextLabel.Property.UNDERLINE, "enable");
                if (value != null)
                {
                    value.Get(out x);
                }
                return x;
            }
            set
            {
                using Tizen.NUI.PropertyMap underline = new Tizen.NUI.PropertyMap();
                // Merging keeps the underline color and height. Only the "enable" key is replaced.
                global::Tizen.NUI.PropertyMapSetterHelper.Add(underline, "enable", value);
                Tizen.NUI.PropertyMap underlineProperty = Underline;
                underlineProperty.Merge(underline);
                SetValue(UnderlineProperty, underlineProperty);
                NotifyPropertyChanged();
            }
        }

        private Vector4 UnderlineColor
        {
            // Returns null when the stored value is not a Vector4.
            get => GetValue(UnderlineColorProperty) as Vector4;
            set => SetValue(UnderlineColorProperty, value);
        }

        private Vector4 InternalUnderlineColor
        {
            get
            {
                float x = 0; float y = 0; float z = 0; float w = 0;
                using global::Tizen.NUI.PropertyValue value = Underline.Find(Tizen.NUI.BaseComponents.TextLabel.Property.UNDERLINE, "color");
                using global::Tizen.NUI.Vector4 Color = new Vector4();
                if (value != null)
                {
                    value.Get(Color);
                    x = Color.X;
                    y = Color.Y;
                    z = Color.Z;
                    w = Color.W;
                }
                // Like the shadow color, the returned Vector4 carries a callback, so changing a
                // component writes the whole color back through UnderlineColor.
                return new Vector4(OnUnderlineColorChanged, x, y, z, w);
            }
            set
            {
                using Tizen.NUI.PropertyMap underline = new Tizen.NUI.PropertyMap();
                global::Tizen.NUI.PropertyMapSetterHelper.Add(underline, "color", value);
                Tizen.NUI.PropertyMap underlineProperty = Underline;
                underlineProperty.Merge(underline);
                SetValue(UnderlineProperty, underlineProperty);
                NotifyPropertyChanged();
            }
        }

        private float UnderlineHeight
        {
            get => (float)GetValue(UnderlineHeightProperty);
            set => SetValue(UnderlineHeightProperty, value);
        }

        private float InternalUnderlineHeight
        {
            get
            {
                // Stays 0 when the underline map has no "height" key.
                float x = 0;
                using global::Tizen.NUI.PropertyValue value = Underline.Find(Tizen.NUI.BaseComponents.TextLabel.Property.UNDERLINE, "height");
                if (value != null)
                {
                    value.Get(out x);
                }
                return x;
            }
            set
            {
                using Tizen.NUI.PropertyMap underline = new Tizen.NUI.PropertyMap();
                // Merged into the current underline map so that the enable flag and color are
                // kept.
                global::Tizen.NUI.PropertyMapSetterHelper.Add(underline, "height", value);
                Tizen.NUI.PropertyMap underlineProperty = Underline;
                underlineProperty.Merge(underline);
                SetValue(UnderlineProperty, underlineProperty);
                NotifyPropertyChanged();
            }
        }

        private float LineSpacing
        {
            get
            {
                return (float)GetValue(LineSpacingProperty);
            }
            set
            {
                SetValue(LineSpacingProperty, value);
                NotifyPropertyChanged();
            }
        }

        private global::Tizen.NUI.PropertyMap Underline
        {
            get
            {
                // Reads the whole native underline map. The underline helpers use it as the base
                // for their read-merge-write steps.
                return (global::Tizen.NUI.PropertyMap)GetValue(UnderlineProperty);
            }
            set
            {
                SetValue(UnderlineProperty, value);
                NotifyPropertyChanged();
            }
        }

        private global::Tizen.NUI.PropertyMap Shadow
        {
            get
            {
                // Reads the whole native shadow map. The shadow offset and color helpers use it as
                // the base for their read-merge-write steps.
                return (global::Tizen.NUI.PropertyMap)GetValue(ShadowProperty);
            }
            set
            {
                SetValue(ShadowProperty, value);
                NotifyPropertyChanged();
            }
        }

        private Tizen.NUI.TextShadow TextShadow
        {
            get
            {
                return (Tizen.NUI.TextShadow)GetValue(TextShadowProperty);
            }
            set
            {
                SetValue(TextShadowProperty, value);
                NotifyPropertyChanged();
            }
        }

        private string Emboss
        {
            get
            {
                return (string)GetValue(EmbossProperty);
            }
            set
            {
                SetValue(EmbossProperty, value);
                NotifyPropertyChanged();
            }
        }

        private global::Tizen.NUI.PropertyMap Outline
        {
            get
            {
                return (global::Tizen.NUI.PropertyMap)GetValue(OutlineProperty);
            }
            set
            {
                SetValue(OutlineProperty, value);
                NotifyPropertyChanged();
            }
        }

        private float PixelSize
        {
            get
            {
                return (float)GetValue(PixelSizeProperty);
            }
            set
            {
                SetValue(PixelSizeProperty, value);
                NotifyPropertyChanged();
            }
        }

        private bool Ellipsis
        {
            get
            {
                return (bool)GetValue(EllipsisProperty);
            }
            set
            {
                SetValue(EllipsisProperty, value);
                NotifyPropertyChanged();
            }
        }

        private EllipsisPosition EllipsisPosition
        {
            get
            {
                return (EllipsisPosition)GetValue(EllipsisPositionProperty);
            }
            set
            {
                SetValue(EllipsisPositionProperty, value);
                NotifyPropertyChanged();
            }
        }

        private AutoScrollStopMode AutoScrollStopMode
        {
            get
            {
                return (AutoScrollStopMode)GetValue(AutoScrollStopModeProperty);
            }
            set
            {
                SetValue(AutoScrollStopModeProperty, value);
                NotifyPropertyChanged();
            }
        }

        private global::Tizen.NUI.TextDirection TextDirection
        {
            get
            {
                // Read fresh from native on every access. The alignment helpers use it to decide
                // whether Begin or End is chosen.
                int textDirection = 0;
                using global::Tizen.NUI.PropertyValue propertyValue = this.GetProperty(Tizen.NUI.BaseComponents.TextLabel.Property.TextDirection);
                propertyValue.Get(out textDirection);
                return (global::Tizen.NUI.TextDirection)textDirection;
            }
        }

        private VerticalLineAlignment VerticalLineAlignment
        {
            get
            {
                return (VerticalLineAlignment)GetValue(VerticalLineAlignmentProperty);
            }
            set
            {
                SetValue(VerticalLineAlignmentProperty, value);
                NotifyPropertyChanged();
            }
        }
        private global::Tizen.NUI.PropertyMap TextFit
        {
            get
            {
                return (global::Tizen.NUI.PropertyMap)GetValue(TextFitProperty);
            }
            set
            {
                SetValue(TextFitProperty, value);
                NotifyPropertyChanged();
            }
        }
        private Tizen.NUI.Text.TextFit GetTextFit()
        {
            // When no map is stored, the default struct is returned, with Enable false and all
            // sizes zero.
            Tizen.NUI.Text.TextFit fit = default(Tizen.NUI.Text.TextFit);
            using global::Tizen.NUI.PropertyMap propertyMap = (global::Tizen.NUI.PropertyMap)GetValue(TextFitProperty);
            if (propertyMap != null)
            {
                // Each key is looked up at index 0 and copied into the matching struct field.
                propertyMap.Find(0, "enable").Get(out bool enable);
                fit.Enable = enable;

                propertyMap.Find(0, "minSize").Get(out float minSize);
                fit.MinSize = minSize;
                propertyMap.Find(0, "maxSize").Get(out float maxSize);
                fit.MaxSize = maxSize;
                propertyMap.Find(0, "stepSize").Get(out float stepSize);
                fit.StepSize = stepSize;
                propertyMap.Find(0, "fontSize").Get(out float fontSize);
                fit.FontSize = fontSize;

                propertyMap.Find(0, "fontSizeType").Get(out string fontSizeType);
                FontSizeType type;
                // The type text is parsed without regard to case, and any text that doesn't name a
                // defined FontSizeType falls back to PointSize.
                if (!Enum.TryParse(fontSizeType, true, out type) || !Enum.IsDefined(typeof(FontSizeType), type)) type = FontSizeType.PointSize;
                fit.FontSizeType = type;
                
            }
            return fit;
        }
        private float MinLineSizeImpl
        {
            get
            {
                return (float)GetValue(MinLineSizeProperty);
            }
            set
            {
                SetValue(MinLineSizeProperty, value);
                NotifyPropertyChanged();
            }
        }
        private float fontSizeScale = 1.0f;
        private bool hasFontSizeChangedCallback = false;
        private float FontSizeScale
        {
            get => fontSizeScale;
            set
            {
                // Assigning the current value does nothing, so setting -1 twice doesn't read the
                // system setting again or resubscribe.
                if(fontSizeScale != value)
                {
                    fontSizeScale = value;

                    float newFontSizeScale;
                    // -1 means follow the system font size: the current system setting is read and
                    // converted to a scale, and the font-size-changed handler is subscribed so
                    // later system changes are applied too.
                    if(fontSizeScale == -1f)
                    {
                        TizenSystem::Tizen.System.SystemSettingsFontSize fontSizeValue;
                        try
                        {
                            // Reading the system setting can throw, for example when the setting
                            // is not available, so the error is logged and Normal is used instead.
                            fontSizeValue = TizenSystem::Tizen.System.SystemSettings.FontSize;
                        }
                        catch(Exception exc)
                        {
                            FluxLogger.Error("%s1", exc.Message);
                            fontSizeValue = TizenSystem::Tizen.System.SystemSettingsFontSize.Normal;
                        }
                        newFontSizeScale = TextUtils.GetFontSizeScale(fontSizeValue);

                        addFontSizeChangedCallback();
                    }
                    else
                    {
                        // Any other value is applied as the scale itself, and following the system
                        // font size stops.
                        newFontSizeScale = fontSizeScale;
                        removeFontSizeChangedCallback();
                    }

                    SetValue(FontSizeScaleProperty, newFontSizeScale);
                    NotifyPropertyChanged();
                }

                
            }
        }
        #endregion Property
        private TextLabelSelectorData EnsureSelectorData()
        {
            // Creates selectorData on first use and returns the same instance afterwards.
            return selectorData ?? (selectorData = new TextLabelSelectorData());
        }

        /// <summary>
        /// Throws on a null handle. Otherwise it returns the managed object registered for the
        /// native pointer, or null when that object is not a TextLabel, and rethrows any pending
        /// native exception.
        /// </summary>
        private static TextLabel DownCast(BaseHandle handle)
        {
            if (null == handle)
            {
                throw new global::System.ArgumentNullException("handle");
            }

            TextLabel ret = Registry.GetManagedBaseHandleFromNativePtr(handle) as TextLabel;
            if (NDalicPINVOKE.SWIGPendingException.Pending)
                throw NDalicPINVOKE.SWIGPendingException.Retrieve();
            return ret;
        }


        /// <since_tizen> 3 </since_tizen>
        protected override void ReleaseSwigCPtr(global::System.Runtime.InteropServices.HandleRef swigCPtr)
        {
            // The native object was created with Interop.TextLabel.New, so it is deleted through
            // the matching TextLabel call.
            Interop.TextLabel.DeleteTextLabel(swigCPtr);
        }
        /// <since_tizen> 3 </since_tizen>
        protected override ViewStyle CreateViewStyle()
        {
            return new TextLabelStyle();
        }
        /// <since_tizen> 3 </since_tizen>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
        }

        private void SystemSettings_LocaleLanguageChanged(object sender, TizenSystem::Tizen.System.LocaleLanguageChangedEventArgs e)
        {
            // Translates the stored id again for the new locale. Unlike the translatableText
            // setter, a missing translation or missing manager is not turned into an empty string
            // here.
            CultureInfo cultureInfo = LanguageUtil.ConvertTizenLocaleToCultureInfo(TizenSystem::Tizen.System.SystemSettings.LocaleLanguage);
            Text = NUIApplication.MultilingualResourceManager?.GetString(textLabelSid, cultureInfo);  
        }

        private void SystemSettingsFontSizeChanged(object sender, TizenSystem::Tizen.System.FontSizeChangedEventArgs e)
        {
            // Converts the new system font size into a scale and writes it to the bindable
            // property. The fontSizeScale field keeps -1, so FontSizeScale still reports that the
            // box follows the system.
            float newFontSizeScale = Tizen.NUI.BaseComponents.TextUtils.GetFontSizeScale(e.Value);

            SetValue(FontSizeScaleProperty, newFontSizeScale);
        }

        private void addFontSizeChangedCallback()
        {
            // The flag keeps the handler from being subscribed twice. If subscribing throws, the
            // error is logged and the flag stays false so a later call can try again.
            if(hasFontSizeChangedCallback == false)
            {
                try
                {
                    TizenSystem::Tizen.System.SystemSettings.FontSizeChanged += SystemSettingsFontSizeChanged;
                    hasFontSizeChangedCallback = true;
                }
                catch (Exception exc)
                {
                    FluxLogger.Error("%s1", exc.Message);
                    hasFontSizeChangedCallback = false;
                }
            }
        }

        private void removeFontSizeChangedCallback()
        {
            // Unsubscribes only when subscribed. If removal throws, the flag stays true because
            // the handler may still be attached.
            if(hasFontSizeChangedCallback == true)
            {
                try
                {
                    TizenSystem::Tizen.System.SystemSettings.FontSizeChanged -= SystemSettingsFontSizeChanged;
                    hasFontSizeChangedCallback = false;
                }
                catch (Exception exc)
                {
                    FluxLogger.Error("%s1", exc.Message);
                    hasFontSizeChangedCallback = true;
                }
                
            }
        }

        private void OnShadowColorChanged(float x, float y, float z, float w)
        {
            // Callback for the Vector4 returned by InternalShadowColor. The edited components are
            // written back as a Color through ShadowColor, which leads into the shadow map merge.
            ShadowColor = (Color)new Vector4(x, y, z, w);
        }

        private void OnShadowOffsetChanged(float x, float y)
        {
            // Callback for the Vector2 returned by InternalShadowOffset. The edited components are
            // assigned back through ShadowOffset.
            ShadowOffset = new Vector2(x, y);
        }

        private void OnTextColorChanged(float r, float g, float b, float a)
        {
            // Callback for the Color held in internalTextColor. Editing a component assigns a new
            // Color through TextColor, which writes it to native.
            TextColor = new Color(r, g, b, a);
        }

        private void OnUnderlineColorChanged(float x, float y, float z, float w)
        {
            // Callback for the Vector4 returned by InternalUnderlineColor. The edited components
            // are assigned back through UnderlineColor.
            UnderlineColor = new Vector4(x, y, z, w);
        }

        private event EventHandler TextFitChanged
        {
            add
            {
                // The native signal is connected only when the first managed handler arrives. The
                // delegate is kept in a field so the same instance can later be passed to
                // Disconnect.
                if (textFitChangedEventHandler == null)
                {
                    textFitChangedCallbackDelegate = OnTextFitChanged;
                    TextFitChangedSignal().Connect(textFitChangedCallbackDelegate);
                }
                textFitChangedEventHandler += value;
            }
            remove
            {
                textFitChangedEventHandler -= value;
                // The native connection is dropped once the last managed handler is removed and
                // the signal still has connections.
                if (textFitChangedEventHandler == null && TextFitChangedSignal().Empty() == false)
                {
                    TextFitChangedSignal().Disconnect(textFitChangedCallbackDelegate);
                }
            }
        }
        private TextLabelSignal TextFitChangedSignal()
        {
            // Each call wraps the native text-fit signal in a new TextLabelSignal and rethrows any
            // pending native exception before returning it.
            TextLabelSignal ret = new TextLabelSignal(Interop.TextLabel.TextFitChangedSignal(this.SwigCPtr), false);
            if (NDalicPINVOKE.SWIGPendingException.Pending)
                throw NDalicPINVOKE.SWIGPendingException.Retrieve();
            return ret;
        }
        private EventHandler textFitChangedEventHandler;
        private TextFitChangedCallbackDelegate textFitChangedCallbackDelegate;

        private void OnTextFitChanged(IntPtr textLabel)
        {
            // Forwards the native notification to the managed handlers with empty event arguments.
            textFitChangedEventHandler?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Releases the resources and event subscriptions of the TextBox.
        /// </summary>
        /// <param name="type">The dispose type.</param>
        protected override void Dispose(DisposeTypes type)
        {
            // A second Dispose returns at once, so unsubscribing never runs twice.
            if (disposed)
            {
                return;
            }

            // The locale handler is removed for both dispose types whenever it was subscribed.
            if (systemlangTextFlag)
            {
                TizenSystem::Tizen.System.SystemSettings.LocaleLanguageChanged -= SystemSettings_LocaleLanguageChanged;
            }

            // Managed subscriptions are released only on explicit disposal. They cover selectors,
            // scale-factor, state, size and text-fit handlers that Initialize, InitializeComponent
            // and TextFitPropertyMap added.
            if (type == DisposeTypes.Explicit)
            {
                selectorData?.Reset(this);
                DisplayMetrics.Instance.ScaleFactorChanged -= Support_FLUXCore_ScaleFactorChange;
                State.PostStateAction -= FocusChangedAction;
                State.PostStateAction -= PressChangedAction;
                SizeChanged -= TextBoxSizeChanged;
                AutoHorizontalAlignmentEnabled = false;
                if (isAddTextFitChanged)
                {
                    TextFitChanged -= TextBoxFitChanged;
                }
            }

            // The native text-fit signal is disconnected only while the native body still exists,
            // since the signal is fetched from it.
            if (HasBody())
            {
                if (textFitChangedCallbackDelegate != null)
                {
                    TextFitChangedSignal().Disconnect(textFitChangedCallbackDelegate);
                }
            }

            base.Dispose(type);
        }

        #region ColorProperty Name Define (Theming)
        ///<summary>
        ///ColorProperty description.
        ///<see cref="Tizen.TV.FLUX.Component.TextBox.Text"/>
        ///<since_tizen> 7 </since_tizen>
        ///</summary>
        public const string TextThemeColor = "TextColor";
        ///<summary>
        ///ColorProperty description.
        ///<see cref="Tizen.TV.FLUX.Component.TextBox.Text"/>
        ///<since_tizen> 7 </since_tizen>
        ///</summary>
        public const string OutStrokeThemeColor = "OutStrokeColorInternal";

        ///<summary>
        ///ColorProperty description.
        ///<see cref="Tizen.TV.FLUX.Component.TextBox.Text"/>
        ///<since_tizen> 7 </since_tizen>
        ///</summary>
        public const string TextShadowThemeColor = "ShadowColor";
        #endregion
        #region PublicAPI
        #region OverflowOption
        /// <summary>
        /// A constant value that will be used when the user wants to specify OverflowOption1 in TextBox.<br />
        /// You may use OverflowOption1 when you want to remove a ellipsis in multi line TextBox.<br />
        /// - Single line : Display an ellipsis(...) when the text is too long.<br />
        /// - Multi line : Display only the first line of String.<br />
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public const int OverFlowOption1 = 1;

        /// <summary>
        /// A constant value that will be used when the user wants to specify OverflowOption2 in TextBox.<br />
        /// Specify the option by checking the constant value before using. If you don't want to specify a specific value into the method, then you should set without specifying a constant variable.<br />
        /// You may use OverflowOption2 when you want to fit a Textbox automatically when it goes beyond the range and also when you want to display the exact full string.<br />
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public const int OverFlowOption2 = 2;

        /// <summary>
        /// A constant value that will be used when the user wants to specify OverFlowOption3 in TextBox.<br />
        /// Specify the option by checking the constant value before using. If you don't want to specify a specific value into the method, then you should set without specifying a constant variable.<br />
        /// You may use OverflowOption3 when you want to display the entire string in the TextBox even it's too long.<br />
        /// - Note : You have to set the size of TextBox before using this option. If not, the size of TextBox becomes zero.<br />
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public const int OverFlowOption3 = 3;

        ///<summary>
        /// A constant value that will be used when the user wants to specify OverflowOption4 in TextBox.<br />
        /// Specify the option by checking the constant value before using. If you don't want to specify a specific value into the method, then you should set without specifying a constant variable.<br />
        /// You may use OverflowOption4 when you want to scroll the full string in the TextBox only if the exact string does not fit when it's focused.<br />
        /// </summary>
        /// <remarks>
        /// If you want to make it scroll only when the string does not fit when focused, that is.<br />
        /// 1. If the string doesn't fit, it starts scrolling the String at the focusing.<br />
        /// 2. When lost focus again, it makes 'stop' the string.<br />
        /// </remarks>
        /// <since_tizen> 6 </since_tizen>
        public const int OverFlowOption4 = 4;

        /// <summary>
        /// Named overflow options: MarqueeIfNeeded is OverFlowOption4; Ellipsis, WrapEllipsis and
        /// ShowTextWithEllipsis are OverFlowOption1.
        /// </summary>
        /// <summary>
        /// Named overflow options the ViewPlugin Home tiles (139) use.
        /// </summary>
        public static class Option
        {
            /// <summary>
            /// These names are aliases of the numbered options, so assigning Option.Marquee is the
            /// same as assigning OverFlowOption4.
            /// </summary>
            public const int Ellipsis = OverFlowOption1;
            public const int Marquee = OverFlowOption4;
        }

        public static class OverflowOptions
        {
            public const int Ellipsis = OverFlowOption1;
            public const int Marquee = OverFlowOption4;
        }

        public static class TextOverflowOption
        {
            /// <summary>
            /// Several names map to OverFlowOption1, so they all give the same ellipsis behaviour.
            /// </summary>
            public const int MarqueeIfNeeded = OverFlowOption4;
            public const int Ellipsis = OverFlowOption1;
            public const int WrapEllipsis = OverFlowOption1;
            public const int ShowTextWithEllipsis = OverFlowOption1;
        }

        /// <summary>
        /// The overflow option the home presentation (072) names: Shrink fits the text to the box (OverFlowOption2).
        /// </summary>
        public static class Overflow
        {
            public const int Shrink = OverFlowOption2;
            // The name the ViewPlugin Home tiles (139) use: scroll the text that doesn't fit.
            public const int AutoScroll = OverFlowOption5;
            // The name the ViewPlugin page (140) uses: an ellipsis at the end.
            public const int EllipsisEnd = OverFlowOption1;
        }

        /// <summary>
        /// A constant value that will be used when the user wants to specify OverflowOption5 in TextBox.<br />
        /// Specify the option by checking the constant value before using. If you don't want to specify a specific value into the method, then you should set without specifying a constant variable.<br />
        /// The text shall be scrolled, when the string doesn't fit.<br />
        /// </summary>
        /// <remarks>
        /// If you want to make it scroll no matter it's focused or not<br />
        /// 1. If the string is not fit, start the scrolling animation. The scrolling animation have to be happen automatically. 
        /// </remarks>
        /// <since_tizen> 6 </since_tizen>
        public const int OverFlowOption5 = 5;

        /// <summary>
        /// A constant value that will be used when the user wants to specify OverFlowOption6 in TextBox.<br />
        /// Specify the option by checking the constant value before using. If you don't want to specify a specific value into the method, then you should set without specifying a constant variable.<br />
        /// You may use OverflowOption6 when you want to fit a Textbox automatically when it goes beyond the range and also when you want to display the exact full string.<br />
        /// </summary>
        /// <remarks>
        /// Fittext has improved, so that it removes wasteful gaps(between minimum fontsize text and maximum fontsize text) that fluctuates depending on the fontsize.<br/>
        /// </remarks>
        /// <since_tizen> 6 </since_tizen>
        public const int OverFlowOption6 = 6;
        #endregion

        /// <summary> Gets or sets the text color. </summary>
        /// <since_tizen> 6 </since_tizen>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        [Obsolete("@Deprecated TextColor is deprecated. Please use ThemeColor[**].ColorChip or ColorPreset")]
        public Color TextColor
        {
            get
            {
                // internalTextColor is created once with the OnTextColorChanged callback and
                // refilled from native on every read. Callers therefore share one object, and
                // editing it writes back through the setter.
                if (internalTextColor == null)
                {
                    internalTextColor = new Color(OnTextColorChanged, 0.0f, 0.0f, 0.0f, 0.0f);
                }
                Interop.Actor.InternalRetrievingPropertyVector4(this.SwigCPtr, Property.TextColor, Color.getCPtr(internalTextColor));
                return internalTextColor;
            }
            set
            {
                if (value != null)
                {
                    // A null color writes nothing to native, but the change notification is still
                    // raised under the TextThemeColor name.
                    Interop.Actor.InternalSetPropertyVector4(this.SwigCPtr, Property.TextColor, Color.getCPtr(value));
                }
                NotifyPropertyChanged(TextThemeColor);
            }
        }

        ///<summary> Gets or sets the shadow color.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        [Obsolete("@Deprecated ShadowColor is deprecated. Please use ThemeColor[**].ColorChip or ColorPreset")]
        public Color ShadowColor
        {
            // The stored Vector4 is cast to Color on read, and the Color is cast back to Vector4
            // on write.
            get => (Color)(GetValue(ShadowColorProperty) as Vector4);
            set => SetValue(ShadowColorProperty, (Vector4)value);
        }

        ///<summary> 
        /// Gets or sets the shadow offset.
        ///</summary>
        public Vector2 ShadowOffset
        {
            // Returns null when the stored value is not a Vector2.
            get => GetValue(ShadowOffsetProperty) as Vector2;
            set => SetValue(ShadowOffsetProperty, value);
        }

        /// <summary>
        /// The color of outstroke.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        [Obsolete("OutStrokeColor is deprecated, please use ThemeOutStrokeColorPreset or ThemeOutStrokeColorChip instead.")]
        public Color OutStrokeColor { get; set; } = null;

        /// <summary>
        /// Gets or sets the width of the outstroke.
        /// </summary>
        public float OutStrokeWidth
        {
            get => outstrokeWidth;
            set
            {
                // The outline map is rebuilt with the current outstroke color and the new width.
                outstrokeWidth = value;
                UpdateOutStroke();
            }
        }
        /// <summary>
        /// The starting width comes from Constant.OutStrokeWidth, and UpdateOutStroke pairs it with
        /// outstrokeColor.
        /// </summary>
        private float outstrokeWidth = Constant.OutStrokeWidth;

        /// <summary> 
        /// Gets or sets the theme color preset name of the OutStrokeColor property.<br/>
        /// ThemeOutStrokeColorPreset is the color preset string value which is defined at
        /// /usr/share/tizen-tv-colorset/data/ColorPreset.ini<br/>
        /// By setting this property, this property overwrites ThemeOutStrokeColorChip and ThemeOutStrokeColor.<br/>
        /// @since_tizen 6
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        [Obsolete("@Deprecated ThemeOutStrokeColorPreset is deprecated. Please use ThemeColor[**].ColorChip or ColorPreset")]
        public string ThemeOutStrokeColorPreset
        {
            // The color is stored in the theme color entry keyed by OutStrokeThemeColor, whose
            // value is the name of the OutStrokeColorInternal property.
            get => ThemeColor[OutStrokeThemeColor].ColorPreset;
            set => ThemeColor[OutStrokeThemeColor].ColorPreset = value;
        }

        ///<summary>
        /// Gets or sets the theme color chip name of the OutStrokeColor property.<br/>
        /// ThemeOutStrokeColorChip is a string value which is defined at
        /// /usr/share/tizen-tv-colorset/data/System.ini.<br/>
        /// By setting this property, this property which is ThemeOutStrokeColorChip overwrites ThemeOutStrokeColor.<br/>
        /// However, if ThemeOutStrokeColorPreset has been already set, the ThemeOutStrokeColorChip does not take
        /// its effect.<br/>
        /// @since_tizen 6
        ///</summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        [Obsolete("@Deprecated ThemeOutStrokeColorChip is deprecated. Please use ThemeColor[**].ColorChip or ColorPreset")]
        public string ThemeOutStrokeColorChip
        {
            get => ThemeColor[OutStrokeThemeColor].ColorChip;
            set => ThemeColor[OutStrokeThemeColor].ColorChip = value;
        }
        /// <summary>
        /// Gets or sets the auto-scroll's loop delay<br />
        /// @since_tizen 6
        /// </summary>
        /// <remarks>
        /// This is the delay between each loop of auto-scrolling.<br />
        /// </remarks>
        public float AutoScrollLoopDelay
        {
            get => (float)GetValue(AutoScrollLoopDelayProperty);
            set
            {
                SetValue(AutoScrollLoopDelayProperty, value);
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// The number of lines in the TextBox. (Read-only)<br />
        /// @since_tizen 6
        /// </summary>
        public int LineCount
        {
            get {
                // Reads the native line count on each access and gives 0 when no value comes back.
                // The overflow and alignment code relies on it after a layout.
                int lineCount = 0;
                using global::Tizen.NUI.PropertyValue value = GetProperty(Property.LineCount);
                if (value != null)
                {
                    value.Get(out lineCount);
                }
                return lineCount;
            }
        }

        /// <summary>
        /// The option number of OverflowOption in TextBox.<br />
        /// Specify the constant that you set in the OverflowOption earlier.<br />
        /// Here is an example on how to use this property.<br />
        /// { ... <br />
        /// [TextBox name].OverflowOption = OverFlowOption4; <br />
        /// // You may find other constants (OverFlowOption1~6) in the TextBox class.<br />
        /// ... }
        /// @since_tizen 6
        /// </summary>
        public int OverflowOption
        {
            get => overflowOption;
            set
            {
                // The new option is applied even when it equals the current one, so assigning the
                // same option again repeats its side effects, such as stopping the scroll or
                // rebuilding the fit map.
                overflowOption = value;
                SetOverflowOption(overflowOption);
            }
        }

        ///<summary> 
        ///Gets or sets the auto-scroll's loop count<br />
        ///@since_tizen 6
        ///</summary>
        ///<remarks>
        ///0 means infinite scrolling and 1 means just one-loop scrolling.<br />
        ///</remarks>
        public int AutoScrollLoopCount
        {
            get => (int)GetValue(AutoScrollLoopCountProperty);
            set
            {
                SetValue(AutoScrollLoopCountProperty, value);
                NotifyPropertyChanged();
            }
        }

        ///<summary>
        /// Gets or sets the auto-scroll's setup<br />
        ///@since_tizen 6
        ///</summary>
        ///<remarks>
        /// Enable(true) when you want to set the scroll event and disable(false) when you want to "un"-set the scroll event.
        ///</remarks>
        public bool EnableAutoScroll
        {
            get => (bool)GetValue(EnableAutoScrollProperty);
            set
            {
                SetValue(EnableAutoScrollProperty, value);
                NotifyPropertyChanged();
            }
        }

        ///<summary> 
        ///Gets or sets the rendering markup allowing specifier<br />
        ///@since_tizen 6
        ///</summary>
        ///<remarks>
        ///If true, allows to interpret markup tags as font controller. Otherwise, all markup tags are being ignored.
        ///</remarks>
        public bool EnableMarkup
        {
            get => (bool)GetValue(EnableMarkupProperty);
            set
            {
                SetValue(EnableMarkupProperty, value);
                NotifyPropertyChanged();
            }
        }

        ///<summary> 
        /// Gets or sets whether the text is laid out in multiple lines.<br />
        ///@since_tizen 6
        ///</summary>
        public bool MultiLine
        {
            get => (bool)GetValue(MultiLineProperty);
            set
            {
                SetValue(MultiLineProperty, value);
                NotifyPropertyChanged();
            }
        }

        ///<summary>
        /// Gets or sets the string id of the text, which is translated to the system language.
        ///</summary>
        public string TranslatableText
        {
            get => (string)GetValue(TranslatableTextProperty);
            // SetValue leads, through SetTranslatableText, into an assignment of Text that already
            // runs the overflow update and alignment. The extra call here repeats the box-size
            // update with the translated text in place.
            set
            {
                SetValue(TranslatableTextProperty, value);
                UpdateBoxSizeRelatedOverflowOption();
            }
        }

        ///<summary>
        /// Gets or sets the text to display.
        ///</summary>
        public string Text
        {
            get => (string)GetValue(TextProperty);
            set
            {
                // The value must be stored before the overflow update, because that update
                // measures the new natural width. Alignment is redone last because the text
                // direction can change with the text.
                SetValue(TextProperty, value);
                NotifyPropertyChanged();
                UpdateBoxSizeRelatedOverflowOption();
                SetHorizontalAlignment();
            }
        }

        ///<summary>
        /// Gets or sets the line wrap mode of the text.
        ///</summary>
        public LineWrapModes LineWrapMode
        {
            get => (LineWrapModes)GetValue(LineWrapModeProperty);
            set
            {
                SetValue(LineWrapModeProperty, value);
                NotifyPropertyChanged();
            }
        }

        ///<summary>
        /// Gets or sets the point size of the text.<br />
        /// The applied size follows the scale factor and the accessibility enlargement.
        ///</summary>
        public int PointSize
        {
            get => userPointSize;
            set
            {
                // userPointSize is stored before the scaled size is computed, because
                // GetEnlargeSize decides its factor from userPointSize. For example, 32 with
                // ScaleFactor 1.5 gives 48; with no enlargement and a ScalingFactor of 1.25 it
                // becomes 60.
                userPointSize = value;
                int pointSize = GetEnlargeSize((int)(userPointSize * DisplayMetrics.Instance.ScaleFactor));
                // A ScalingFactor of 0 means no extra scaling, so the size is not multiplied to
                // zero.
                if (GraphicsTypeManager.Instance.ScalingFactor != 0f)
                {
                    pointSize = (int)(pointSize * GraphicsTypeManager.Instance.ScalingFactor);
                }
                Interop.Actor.InternalSetPropertyFloat(this.SwigCPtr, Property.PointSize, pointSize);
                // The fit range or minimum line size depends on the point size, so it is
                // recomputed after every change.
                UpdatePointSizeRelatedOverflowOption();
                NotifyPropertyChanged();
            }
        }

        ///<summary> 
        /// Gets or sets the horizontal text formatting<br />
        ///@since_tizen 6
        ///</summary>
        public HorizontalAlignment HorizontalAlign
        {
            get => (HorizontalAlignment)GetValue(HorizontalAlignmentProperty);
            set
            {
                SetValue(HorizontalAlignmentProperty, value);
                NotifyPropertyChanged();
            }
        }

        ///<summary>
        /// Gets or sets the vertical text formatting.
        ///@since_tizen 6
        ///</summary>
        public VerticalAlignment VerticalAlign
        {
            get => (VerticalAlignment)GetValue(VerticalAlignmentProperty);
            set
            {
                SetValue(VerticalAlignmentProperty, value);
                NotifyPropertyChanged();
            }
        }
        ///<summary>
        /// Gets or sets set ColorTheme in textbox<br />
        ///@since_tizen 6 <br />
        ///@Deprecated Deprecated since Tizen6.0 UX doesn't allow to set ColorTheme in textbox.Therefore, if you set this, this will be not applied.But this method works before only 6.0(API 8.8.0)
        ///</summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        [Obsolete("Deprecated Deprecated since Tizen6.0 UX doesn't allow to set ColorTheme in textbox.Therefore, if you set this, this will be not applied.But this method works before only 6.0(API 8.8.0)\\ningroup Tizen.TV.FLUX.Component\\nbrief Sets set ColorTheme in textbox\\nsince_tizen 6.0\\nversion 1.1.8\\nprivlevel platform\\nprivilege")]
        public string ColorTheme { get; set; }

        ///<summary>
        /// Gets or sets set TextWeight in textbox
        ///@since_tizen 6
        ///</summary>
        public string TextWeight
        {
            get => (string)GetValue(FontFamilyProperty);
            set
            {
                // Writes the native font family. ApplyWeight also assigns this when the focused
                // state defines a TextWeight.
                SetValue(FontFamilyProperty, value);
                NotifyPropertyChanged();
            }
        }

        /// <summary> 
        /// Gets or sets the theme color preset name of the TextColor property.<br/>
        /// ThemeTextColorPreset is the color preset string value which is defined at
        /// /usr/share/tizen-tv-colorset/data/ColorPreset.ini<br/>
        /// By setting this property, this property overwrites ThemeTextColorChip and TextColor.<br/>
        /// @since_tizen 6
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        [Obsolete("@Deprecated ThemeTextColorPreset is deprecated. Please use ThemeColor[**].ColorChip or ColorPreset")]
        public string ThemeTextColorPreset
        {
            get => ThemeColor[TextThemeColor].ColorPreset;
            set => ThemeColor[TextThemeColor].ColorPreset = value;
        }

        ///<summary>
        /// Gets or sets the theme color chip name of the TextColor property.<br/>
        /// ThemeTextColorChip is a string value which is defined at
        /// /usr/share/tizen-tv-colorset/data/System.ini.<br/>
        /// By setting this property, this property overwrites ThemeTextColor.<br/>
        /// However, if ThemeTextColorPreset has been already set, the ThemeTextColorChip does not take
        /// its effect.<br/>
        /// @since_tizen 6
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        [Obsolete("@Deprecated ThemeTextColorChip is deprecated. Please use ThemeColor[**].ColorChip or ColorPreset")]
        public string ThemeTextColorChip
        {
            get => ThemeColor[TextThemeColor].ColorChip;
            set => ThemeColor[TextThemeColor].ColorChip = value;
        }

        ///<summary>
        /// Gets or sets the gap between lines<br />
        ///@since_tizen 6
        ///</summary>
        public int LineGap
        {
            get => (int)GetValue(LineSpacingProperty);
            set
            {
                // The gap is written as an int. With OverFlowOption3 the box is resized right
                // away, because the wrapped height depends on line spacing.
                SetValue(LineSpacingProperty, value);
                NotifyPropertyChanged();
                if (overflowOption == OverFlowOption3)
                {
                    UpdateSizeForWrap();
                }
            }
        }

        ///<summary> 
        ///Gets or sets the auto-scroll's gap<br />
        ///@since_tizen 6
        ///</summary>
        ///<remarks>
        ///Its about blank gap between the text itself and the next text.
        ///</remarks>
        public float AutoScrollGap
        {
            get => (float)GetValue(AutoScrollGapProperty);
            set
            {
                SetValue(AutoScrollGapProperty, value);
                NotifyPropertyChanged();
            }
        }

        ///<summary> 
        ///Gets or sets the auto-scrolling speed<br />
        ///@since_tizen 6
        ///</summary>
        public int AutoScrollSpeed
        {
            get => (int)GetValue(AutoScrollSpeedProperty);
            set
            {
                SetValue(AutoScrollSpeedProperty, value);
                NotifyPropertyChanged();
            }
        }

        /// <summary> 
        /// Gets or sets padding in units.<br />
        /// @since_tizen 6
        /// </summary>
        /// <remarks>
        /// This padding property's value offers a certain space on the Component after the value has been set <br />
        /// </remarks>
        public Extents UnitPadding
        {
            get => unitPadding;
            set
            {
                // The unit value is kept as given, and each side is converted to pixels with
                // UnitToPixel and cast to ushort for Padding. For example, Start of 2 becomes
                // UnitToPixel(2) pixels.
                unitPadding = value;
                // Conversion of padding value from unit to pixel
                Padding = new Extents((ushort)(DisplayMetrics.Instance.UnitToPixel(unitPadding.Start)),
                                             (ushort)(DisplayMetrics.Instance.UnitToPixel(unitPadding.End)),
                                             (ushort)(DisplayMetrics.Instance.UnitToPixel(unitPadding.Top)),
                                             (ushort)(DisplayMetrics.Instance.UnitToPixel(unitPadding.Bottom)));
            }
        }

        /// <summary> 
        /// Gets or sets whether the Underline is activated or not in the TextBox <br />
        /// @since_tizen 6
        /// </summary>
        public bool UnderlineEnabled
        {
            get => underlineEnabled;
            set
            {   
                // The getter returns this field, not the native underline map, so it reports the
                // last value set through this property.
                underlineEnabled = value;
                SetValue(UnderlineEnabledProperty, value);
            }
        }
        /// <summary> 
        /// Gets or sets the underline thickness <br />
        /// @since_tizen 6
        /// </summary>
        public int UnderlineThickness
        {
            get => (int)underlineThickness;
            set
            {
                // The int is stored as float and pushed into the underline height. Reading
                // truncates the float back to int.
                underlineThickness = value;
                SetValue(UnderlineHeightProperty, value);
            }
        }

        /// <summary>
        /// Controls whether TextDirection follows the system language.<br />
        /// @since_tizen 6
        /// </summary>
        public bool MatchSystemLanguageDirection
        {
            get => (bool)GetValue(MatchSystemLanguageDirectionProperty);
            set
            {
                SetValue(MatchSystemLanguageDirectionProperty, value);
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Stops the text scrolling when the focus is lost.
        /// </summary>
        public override void OnFocusLost()
        {
            // Scrolling stops on focus loss only when OverFlowOption4 is active. Other options are
            // left as they are.
            LostFocus();
        }

        /// <summary>
        /// Starts the text scrolling when the focus is gained.
        /// </summary>
        public override void OnFocusGained()
        {
            // Only OverFlowOption4 reacts to focus gain: the focused TextWeight is applied and
            // scrolling starts when the text overflows.
            GainFocus();
        }

        /// <summary>
        /// The TextBox does not consume key events.
        /// </summary>
        public override bool OnKey(Key key)
        {
            // Returning false leaves every key for other handlers.
            return false;
        }

        /// <summary>
        /// Updates the layout and the size related to the overflow option.
        /// </summary>
        public override void UpdateLayout()
        {
            base.UpdateLayout();
            // The base layout runs first, so the overflow update measures against the final size.
            UpdateBoxSizeRelatedOverflowOption();
        }

        /// <summary>
        /// Sets the color of the given theme color property.
        /// </summary>
        public override bool SetColorByPropertyInternal(string property, Color color)
        {
            switch (property)
            {
                // The text theme color goes to TextColor, which writes it to native and notifies
                // under the same key. Other properties are passed to the base class, and false
                // means neither handled it.
                case TextThemeColor:
                    TextColor = color;
                    return true;

                default:
                    if (base.SetColorByPropertyInternal(property, color))
                    {
                        return true;
                    }
                    break;
            }
            return false;
        }
        #endregion

        #region internal
        protected override void OnEnlargeChanged(object sender, EventArgs e)
        {            
            // Reassigning PointSize runs GetEnlargeSize again with the new accessibility setting.
            // The box size is then updated and listeners of EnlargeChangedEvent are told.
            PointSize = userPointSize;
            UpdateBoxSizeRelatedOverflowOption();
            SendEnlargeChangedEvent();
        }
        internal override bool CanBeChanged(string key)
        {
            // The keys that this class reports as changeable. A linear search decides, and any
            // other key is passed to the base class.
            string[] keyList = { "ThemeOutStrokeColorPreset", "ThemeOutStrokeColorChip", "AutoScrollLoopDelay",
                                 "LineCount", "AutoScrollLoopCount", "EnableAutoScroll",
                                 "EnableMarkup", "MultiLine", "TranslatableText", "Text",
                                 "LineWrapMode", "PointSize", "ColorTheme", "TextWeight",
                                 "ThemeTextColorPreset", "ThemeTextColorChip", "LineGap",
                                 "AutoScrollGap", "AutoScrollSpeed", "UnitPadding",
                                 "UnderlineEnabled","UnderlineThickness",  "ShadowOffset"};
            foreach (var x in keyList)
            {
                if (key == x)
                {
                    return true;
                }
            }
            return base.CanBeChanged(key);
        }
        private event EventHandler enlargeChangedHandler = null;
        /// <summary>
        /// Raised by SendEnlargeChangedEvent after an enlargement change has been applied. The
        /// handler receives null event arguments.
        /// </summary>
        internal event EventHandler EnlargeChangedEvent
        {
            add
            {
                enlargeChangedHandler += value;
            }
            remove
            {
                enlargeChangedHandler -= value;
            }
        }

        /// <summary>
        /// Real size of the text box height
        /// @since_tizen 6
        /// </summary>
        internal int TextBoxHeight
        {
            // Natural height multiplied by the line count, truncated to int.
            get => (int)(NaturalSize.Height * LineCount);
        }
        /// <summary>
        /// Real natural size of the text box width(Unit)
        /// @since_tizen 6
        /// </summary>
        internal int TextBoxWidth
        {
            // Natural width converted to units and truncated. For example, 250 pixels with a PPU
            // of 12 gives 20 units.
            get => (int)(NaturalSize.Width / DisplayMetrics.Instance.PPU);
        }

        /// <summary>
        /// Real natural size of the text box width(Pixel)
        /// @since_tizen 6
        /// </summary>
        internal int TextBoxNaturalWidth
        {
            get => (int)NaturalSize.Width;
        }

        /// <summary>
        /// Real natural size of the text box height(Pixel)
        /// @since_tizen 6
        /// </summary>
        internal int TextBoxNaturalHeight
        {
            get => (int)NaturalSize.Height;
        }

        internal bool IsTextEnlarge
        {
            get => isTextEnlarge;
            // Reassigning PointSize reapplies the size with or without enlargement, according to
            // the new flag.
            set
            {
                isTextEnlarge = value;
                PointSize = userPointSize;
            }
        }
        private Color outstrokeColor { get; set; } = Color.Transparent;
        internal Color OutStrokeColorInternal
        {
            get => outstrokeColor;
            // Setting the color rebuilds the outline map with the current outstroke width.
            set
            {
                outstrokeColor = value;
                UpdateOutStroke();
            }
        }


        internal float GetMinLineSize()
        {
            return MinLineSizeImpl;
        }
        #endregion    


        #region internalMethod
        /// <summary>
        /// Shared by the TextColor getter and the TextColorProperty default creator. Whichever
        /// creates it first decides whether it carries the OnTextColorChanged callback.
        /// </summary>
        private Color internalTextColor;

        /// <summary>
        /// Initialize of Composite component builder
        /// </summary>
        /// <param name="preset">The preset of the component</param>
        internal override void InitializeComponent(PresetBase preset)
        {
            TextBoxPreset textBoxPreset = preset as TextBoxPreset;
            if (textBoxPreset != null)
            {
                State.PostStateAction += FocusChangedAction;
                State.PostStateAction += PressChangedAction;
            }
        }

        internal void PressChangedAction(string from, string to)
        {
            // Only OverFlowOption4 reacts. Pressing starts scrolling when the box has a width and
            // the natural text width exceeds it.
            bool previous = from.Contains(StateUtility.Pressed);
            bool current = to.Contains(StateUtility.Pressed);
            if (OverflowOption == OverFlowOption4)
            {
                if (previous == false && current == true)
                {
                    if (this.SizeWidth != 0 && TextBoxNaturalWidth > this.SizeWidth)
                    {
                        ScrollText();
                    }
                }
                else if (previous == true && current == false)
                {
                    // On release, a focused box outside pointing mode keeps scrolling, because
                    // focus already asked for it. Otherwise the text stops.
                    if (UIConfig.SupportPointingMode != UIConfig.PointingMode.SUPPORT_POINTING && State.CurrentState.Contains(StateUtility.Focused))
                    {
                        return;
                    }
                    StopText();
                }
            }
        }

        internal void FocusChangedAction(string from, string to)
        {
            // Only real transitions into or out of the focused state matter, so state changes that
            // keep focus trigger nothing.
            bool previous = from.Contains(StateUtility.Focused);
            bool current = to.Contains(StateUtility.Focused);
            if (previous == false && current == true)
            {
                GainFocus();
            }
            else if (previous == true && current == false)
            {
                LostFocus();
            }
        }

        internal int GetHeightForWidth()
        {
			// The height is measured for the box width minus the horizontal padding in pixels.
			return (int)GetHeightForWidth( SizeWidth - DisplayMetrics.Instance.UnitToPixel( unitPadding.Start + unitPadding.End ) );
		}

        internal void SetTextAlwaysAlignLeft()
        {
            // The flag makes every later Text assignment redo this choice through
            // SetHorizontalAlignment. System direction matching is turned off, and Begin or End is
            // chosen from the current text direction.
            isTextAlwaysAlignLeft = true;
            MatchSystemLanguageDirection = false;
            if(TextDirection == global::Tizen.NUI.TextDirection.LeftToRight)
            {
                HorizontalAlign = HorizontalAlignment.Begin;
            }
            else
            {
                HorizontalAlign = HorizontalAlignment.End;
            }
        }

        internal void SetTextAlwaysAlignRight()
        {
            // Mirror of SetTextAlwaysAlignLeft: End for left-to-right text, Begin otherwise.
            isTextAlwaysAlignRight = true;
            MatchSystemLanguageDirection = false;
            if (TextDirection == global::Tizen.NUI.TextDirection.LeftToRight)
            {
                HorizontalAlign = HorizontalAlignment.End;
            }
            else
            {
                HorizontalAlign = HorizontalAlignment.Begin;
            }
        }
        internal override int MeasureHeightPixel ( int Size2DWidth )
        {
			int retHeight = 0;
			// Only OverFlowOption3 measures a height, and every other option returns 0. For that
			// option, a preset name containing neither "SingleLine" nor "MultiLine" also gives 0.
			if ( overflowOption == OverFlowOption3 )
			{
				if ( presetName.Contains( "SingleLine" ) )
				{
					// Single-line boxes take their height from the natural size in units, record
					// it as the user default and return it in pixels.
					UpdateBoxUnitSize();
					userDefaultHeight = UnitSizeHeight;
					retHeight = DisplayMetrics.Instance.UnitToPixel( UnitSizeHeight );
				}
				else if ( presetName.Contains( "MultiLine" ) )
				{
					// The height for the padded width is converted to units and rounded up, then
					// clamped to nonzero minimum and maximum heights. For example, 130 pixels at a
					// PPU of 12 is 10.83, which becomes 11 units, or 10 if the maximum height is
					// 10.
					var tempHeight = (int)Math.Ceiling( (float)GetHeightForWidth( Size2DWidth - DisplayMetrics.Instance.UnitToPixel( unitPadding.Start + unitPadding.End ) ) / DisplayMetrics.Instance.PPU );
					if ( MinimumUnitSize.Height != 0 && tempHeight < MinimumUnitSize.Height ) tempHeight = MinimumUnitSize.Height;
					if ( MaximumUnitSize.Height != 0 && tempHeight > MaximumUnitSize.Height ) tempHeight = MaximumUnitSize.Height;
					userDefaultHeight = tempHeight;
					retHeight = DisplayMetrics.Instance.UnitToPixel( tempHeight );
				}
			}
			return retHeight;
		}
        #endregion

        #region Private methods
        private void Support_FLUXCore_ScaleFactorChange(object sender, DisplayMetrics.ScaleFactorChangedEventArgs e)
        {
            // Reassigning PointSize rescales the stored user size with the new scale factor.
            PointSize = userPointSize;
        }

        private void SetHorizontalAlignment()
        {
            // Does nothing unless one of the always-align flags is set. When both are set, the
            // left branch wins because it is tested first.
            if (isTextAlwaysAlignLeft)
            {
                MatchSystemLanguageDirection = false;
                if (TextDirection == global::Tizen.NUI.TextDirection.LeftToRight)
                {
                    HorizontalAlign = HorizontalAlignment.Begin;
                }
                else
                {
                    HorizontalAlign = HorizontalAlignment.End;
                }
            }
            else if (isTextAlwaysAlignRight)
            {
                MatchSystemLanguageDirection = false;
                if (TextDirection == global::Tizen.NUI.TextDirection.LeftToRight)
                {
                    HorizontalAlign = HorizontalAlignment.End;
                }
                else
                {
                    HorizontalAlign = HorizontalAlignment.Begin;
                }
            }
        }

        private void TextBoxSizeChanged(object sender, FluxView.SizeChangedEventArgs e)
        {
            // A new box size can change whether the text overflows, so the overflow update runs
            // again.
            UpdateBoxSizeRelatedOverflowOption();
        }


        private void TextBoxFitChanged(object sender, EventArgs e)
        {
            // The fitted font size reported by native text fit is used when present. Otherwise the
            // user point size stays as the fallback.
            float textFitFontSize = PointSize;
            using (global::Tizen.NUI.PropertyValue value = TextFit.Find(0, "fontSize"))
            {
                if (value != null)
                {
                    value.Get(out textFitFontSize);
                }
            }
            // The native size is scaled, so it is divided by ScaleFactor before the line-size
            // lookup. For example, 60 with a ScaleFactor of 1.5 gives 40.
            int rawTextFitFontSize = (int)(textFitFontSize / DisplayMetrics.Instance.ScaleFactor);
            FluxLogger.Debug("ID: [%d1], textFitFontSize: [%d2], PointSize: [%d3]", this?.ID, rawTextFitFontSize, PointSize);
            MinLineSize(rawTextFitFontSize);
        }
        
        private  void Fittext()
        {
            // A zero point size sets up no fit. Otherwise the lower fit bound is PointSize minus 8
            // above Constant.T52, PointSize itself at Constant.T48, PointSize minus 4 above
            // Constant.T28, and PointSize itself in every other case.
            if (PointSize != 0)
            {
                int currentPointSize = PointSize;
                if (PointSize > Constant.T52)
                {
                    currentPointSize = PointSize - 8;
                }
                else if (PointSize == Constant.T48)
                {
                    currentPointSize = PointSize;
                }
                else if (PointSize > Constant.T28)
                {
                    currentPointSize = PointSize - 4;
                }
                TextFitPropertyMap(currentPointSize);
            }
        }
        private void FitTextOverFlowOption6()
        {
            // Same idea as Fittext with wider steps: minus 32 from Constant.T144, minus 16 from
            // Constant.T120, minus 12 from Constant.T52 and minus 4 from Constant.T28. Smaller
            // sizes keep PointSize as the minimum.
            if (PointSize != 0)
            {
                int minPointSize = PointSize;
                if (PointSize >= Constant.T144)
                {
                    minPointSize = PointSize - 32;
                }
                else if (PointSize >= Constant.T120)
                {
                    minPointSize = PointSize - 16;
                }
                else if (PointSize >= Constant.T52)
                {
                    minPointSize = PointSize - 12;
                }
                else if (PointSize >= Constant.T28)
                {
                    minPointSize = PointSize - 4;
                }
                FluxLogger.Debug("PointSize: [%d1], minPointSize: [%d2]", PointSize, minPointSize);
                TextFitPropertyMap(minPointSize);
            }
        }

        private void TextFitPropertyMap(int minPointSize)
        {
            // The fit-changed handler is subscribed once, before the first fit map is written.
            if (isAddTextFitChanged == false)
            {
                TextFitChanged += TextBoxFitChanged;
                isAddTextFitChanged = true;
            }
            // Minimum, maximum and step are scaled by ScaleFactor, and the maximum is the user
            // point size. For example, a minimum of 28 and PointSize 32 at ScaleFactor 1.5 give
            // 42, 48 and a step of 6.
            TextFit = new Tizen.NUI.PropertyMap()
                      .Add("enable", new PropertyValue(1))
                      .Add("minSize", new PropertyValue(minPointSize * DisplayMetrics.Instance.ScaleFactor))
                      .Add("maxSize", new PropertyValue(PointSize * DisplayMetrics.Instance.ScaleFactor))
                      .Add("stepSize", new PropertyValue(4.0f * DisplayMetrics.Instance.ScaleFactor));
        }

        private void TextFitDisablePropertyMap()
        {
            // The fit-changed handler is removed before fit is switched off, so no fitted-size
            // update arrives afterwards.
            if (isAddTextFitChanged == true)
            {
                TextFitChanged -= TextBoxFitChanged;
                isAddTextFitChanged = false;
            }
            TextFit = new Tizen.NUI.PropertyMap()
                      .Add("enable", new PropertyValue(0));
        }

        private void MinLineSize(int pointSize)
        {
            int minLineSize = 0;
            // Sizes outside the range from Constant.T12 to Constant.T144 leave the minimum line
            // size unchanged. Inside it, the unit height from the table is converted to pixels;
            // for example, 9 units at a PPU of 4 gives 36.
            if (pointSize <= Constant.T144 && pointSize >= Constant.T12)
            {
                minLineSize = (int)(GetMinUnitHeight(pointSize) * DisplayMetrics.Instance.PPU);
                MinLineSizeImpl = minLineSize;
            }
        }

        private int GetMinUnitHeight(int pointSize)
        {
            // Maps a point size to a minimum line height in units, stepping from 22 for the
            // largest sizes down to 3 below Constant.T16. For example, a size above Constant.T44
            // but not above Constant.T52 gets 9.
            if (pointSize > Constant.T120)
            {
                return 22;
            }
            else if(pointSize > Constant.T72)
            {
                return 20;
            }
            else if (pointSize > Constant.T68)
            {
                return 13;
            }
            else if (pointSize > Constant.T64)
            {
                return 12;
            }
            else if (pointSize > Constant.T56)
            {
                return 11;
            }
            else if (pointSize > Constant.T52)
            {
                return 10;
            }
            else if (pointSize > Constant.T44)
            {
                return 9;
            }
            else if (pointSize > Constant.T40)
            {
                return 8;
            }
            else if (pointSize > Constant.T28)
            {
                return 7;
            }
            else if (pointSize > Constant.T24)
            {
                return 6;
            }
            else if (pointSize > Constant.T20)
            {
                return 5;
            }
            else if (pointSize >= Constant.T16)
            {
                return 4;
            }
            else
            {
                return 3;
            }
        }

        private void UpdateSizeForWrap()
        {
            // Single-line boxes resize their width to the natural text width, and multi-line boxes
            // resize their height for the current width. The matching resize policy is then marked
            // Reserved.
            if (presetName.Contains("SingleLine"))
            {
                UpdateBoxUnitSize();
                this.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
            }
            else if (presetName.Contains("MultiLine"))
            {
                // The wrapped height is rounded up to whole units and passed through
                // CalculateSize, which applies the user default and the minimum and maximum
                // heights.
                var tempHeight = (int)Math.Ceiling((float)GetHeightForWidth(SizeWidth - DisplayMetrics.Instance.UnitToPixel(unitPadding.Start + unitPadding.End)) / DisplayMetrics.Instance.PPU);
                UnitSizeHeight = CalculateSize(tempHeight, ref userDefaultHeight, UnitSizeHeight, MinimumUnitSize.Height, MaximumUnitSize.Height);
                this.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
            }
        }

        private void UpdateBoxUnitSize()
        {
            // The natural width is rounded up to whole units before clamping. The height is filled
            // in from the natural height only when no unit height has been set yet.
            var tempWidth = (int)Math.Ceiling((float)TextBoxNaturalWidth / DisplayMetrics.Instance.PPU);
            UnitSizeWidth = CalculateSize(tempWidth, ref userDefaultWidth, UnitSizeWidth, MinimumUnitSize.Width, MaximumUnitSize.Width);
            if (UnitSizeHeight == 0)
            {
                UnitSizeHeight = (int)(TextBoxNaturalHeight / DisplayMetrics.Instance.PPU);
            }
        }

        private int CalculateSize(int tempSize, ref int userDefaultSize, int unitSize, int minimumUnitSize, int maximumUnitSize)
        {
            // The first call records the current unit size as the user default. The minimum case
            // then returns the larger of default and minimum. For example, a default of 12 with a
            // minimum of 10 and a measured 8 gives 12.
            if (!userSetflag)
            {
                userDefaultSize = unitSize;
                userSetflag = true;
            }
            if (minimumUnitSize != 0 && tempSize < minimumUnitSize)
            {
                return userDefaultSize > minimumUnitSize ? userDefaultSize : minimumUnitSize;
            }
            return CalculateUnitSize(tempSize, userDefaultSize, unitSize, maximumUnitSize);
        }

        private int CalculateUnitSize(int tempSize, int userDefaultSize, int unitSize, int maximumUnitSize)
        {
            // A measured size below the user default is raised to that default once a unit size
            // exists. For example, with a default of 12, a measured 10 becomes 12.
            if (unitSize != 0 && tempSize < userDefaultSize)
            {
                return userDefaultSize;
            }
            return CalculateMaxSize(tempSize, maximumUnitSize);
        }

        private int CalculateMaxSize(int tempSize, int maximumUnitSize)
        {
            // A nonzero maximum caps the size. For example, 15 with a maximum of 14 gives 14,
            // while a maximum of 0 means no cap.
            if (maximumUnitSize != 0 && tempSize > maximumUnitSize)
            {
                return maximumUnitSize;
            }
            return tempSize;
        }

        private void UpdateOutStroke()
        {
            // The outline is always rebuilt from both stored values, so changing color or width
            // alone keeps the other.
            Outline = new Tizen.NUI.PropertyMap()
                        .Add("color", new PropertyValue(outstrokeColor))
                        .Add("width", new PropertyValue(outstrokeWidth));
        }

        /// <summary>
        /// Whether the box keeps its height in step with its text (set by OverFlowOption3 only).
        /// </summary>
        internal bool KeepHeightByRatio { get; set; }

        private void SetOverflowOption(int overflowOption)
        {
            // Cleared before every option, so only OverFlowOption3 leaves it true.
            KeepHeightByRatio = false;
            switch (overflowOption)
            {
                // Ellipsis: fit is switched off, the native ellipsis is enabled and scrolling
                // stops.
                case OverFlowOption1:
                    TextFitDisablePropertyMap();
                    Ellipsis = true;
                    StopText();
                    break;

                // Shrink to fit: scrolling stops and a fit range is set up from the point size.
                case OverFlowOption2:
                    StopText();
                    Fittext();
                    break;

                // Box follows text: fit and scrolling are switched off and the box is resized to
                // the wrapped or natural size.
                case OverFlowOption3:
                    TextFitDisablePropertyMap();
                    StopText();
                    UpdateSizeForWrap();
                    KeepHeightByRatio = true;
                    break;

                // Scroll on focus: fit is switched off and the current focus state decides right
                // away whether to start or stop.
                case OverFlowOption4:
                    TextFitDisablePropertyMap();
                    if (State.CurrentState.Contains(StateUtility.Focused))
                    {
                        GainFocus();
                    }
                    else
                    {
                        LostFocus();
                    }
                    break;

                // Scroll whenever the text overflows, whatever the focus: scrolling runs only when
                // the box has a width and the natural text is wider.
                case OverFlowOption5:
                    TextFitDisablePropertyMap();
                    if (this.SizeWidth != 0 && TextBoxNaturalWidth > this.SizeWidth)
                    {
                        ScrollText();
                    }
                    else
                    {
                        StopText();
                    }
                    break;

                case OverFlowOption6:
                    FitTextOverFlowOption6();
                    break;

                default:
                    // An unknown number is logged, and the previous option's settings stay in
                    // effect.
                    FluxLogger.Error("Wrong option number, [%d1] isn't in UX Option", overflowOption);
                    break;
            }
            // Runs for every option, including unknown ones, so automatic alignment follows the
            // line count after each change.
            AdjustHorizontalAlignment();
        }

        private void UpdateBoxSizeRelatedOverflowOption()
        {
            // Called after changes to text, size and layout. OverFlowOption3 resizes the box,
            // while OverFlowOption5 and a focused OverFlowOption4 restart or stop scrolling to
            // match the new width.
            if (overflowOption == OverFlowOption3)
            {
                UpdateSizeForWrap();
            }
            else if (overflowOption == OverFlowOption5 ||
                    (overflowOption == OverFlowOption4 && State.CurrentState.Contains(StateUtility.Focused)))
            {
                if (this.SizeWidth != 0 && TextBoxNaturalWidth > this.SizeWidth)
                {
                    ScrollText();
                }
                else
                {
                    StopText();
                }
            }
            AdjustHorizontalAlignment();
        }

        private void UpdatePointSizeRelatedOverflowOption()
        {
            // The fit options rebuild their fit range from the new size. Every other option sets
            // the minimum line size straight from PointSize.
            if (overflowOption == OverFlowOption2)
            {
                Fittext();
            }
            else if(overflowOption == OverFlowOption6)
            {
                FitTextOverFlowOption6();
            }
            else
            {
                MinLineSize(PointSize);
            }
        }

        private void AdjustHorizontalAlignment()
        {
            // With the flag on, a single line is centered and any other count, including 0, uses
            // Begin.
            if (AutoHorizontalAlignmentEnabled)
            {
                if (LineCount == 1)
                {
                    HorizontalAlign = HorizontalAlignment.Center;
                }
                else
                {
                    HorizontalAlign = HorizontalAlignment.Begin;
                }
            }
        }

        private void GainFocus()
        {
            if (OverflowOption == OverFlowOption4)
            {
                // The focused state's TextWeight is applied before the scroll check, because the
                // font weight can change the natural width.
                ApplyWeight();
                UpdateScrollTextOverFlowOption4();
            }
            
        }

        internal void UpdateScrollTextOverFlowOption4()
        {
            if (OverflowOption == OverFlowOption4)
            {
                // Scrolling needs a nonzero box width, text wider than the box, and a non-pointing
                // mode. Anything else stops the text.
                if (this.SizeWidth != 0 && TextBoxNaturalWidth > this.SizeWidth && UIConfig.SupportPointingMode != UIConfig.PointingMode.SUPPORT_POINTING)
                {
                    ScrollText();
                }
                else
                {
                    StopText();
                }
            }
        }

        private void ApplyWeight()
        {
            // Looks for a TextWeight string among the focused state's non-animated values and
            // applies it when present.
            StateProperty property = State[StateUtility.Focused];
            if (property != null && property.unanimatable != null)
            {
                if (property.unanimatable.TryGetValue("TextWeight", out object weight))
                {
                    string value = weight as string;
                    if (value != null)
                    {
                        TextWeight = value;
                    }
                }
            }
        }

        private void LostFocus()
        {
            if (OverflowOption == OverFlowOption4)
            {
                StopText();
            }
        }

        private void ScrollText()
        {
            // Scrolling is enabled only when neither accessibility enlargement nor high contrast
            // is on. The loop count is reset to 0 each time.
            EnableAutoScroll = GetAutoScrollValue();
            AutoScrollLoopCount = 0;
        }

        private void StopText()
        {
            // The stop mode is set to Immediate before scrolling is disabled, so the text stops at
            // once instead of with the registered FinishLoop default.
            AutoScrollStopMode = AutoScrollStopMode.Immediate;
            EnableAutoScroll = false;
        }

        private bool GetAutoScrollValue()
        {
            // True only when both accessibility enlargement and high contrast are off.
            return !AccessibilityManager.Instance.Enlarge && !AccessibilityManager.Instance.HighContrast;
        }


        private int GetEnlargeSize(int size)
        {
            float textSize = size;
            // Enlargement applies only when isTextEnlarge and the accessibility setting are both
            // on. For example, if userPointSize equals Constant.T20 and size is 30, then 30 × 1.18
            // = 35.4, which truncates to 35.
            if (isTextEnlarge)
            {
                if (AccessibilityManager.Instance.Enlarge)
                {
                    if (userPointSize > Constant.T36)
                    {
                        // do nothing (add one if you want to use font which size is over 36)
                    }
                    else if (userPointSize == Constant.T20)
                    {
                        // baseScaleSize = 20
                        textSize = size * 1.18f;
                    }
                    else if (userPointSize == Constant.T36)
                    {
                        // baseScaleSize = 32
                        textSize = size * 1.16f;
                    }
                    else
                    {
                        // baseScaleSize = 16,24
                        textSize = size * 1.2f;
                    }
                }
            }
            // The enlarged size is truncated to int.
            return (int)textSize;
        }


        private void Initialize()
        {
            // Zero minimum and maximum unit sizes mean no clamping in the size calculations.
            MinimumUnitSize = new UnitSize(0, 0);
            MaximumUnitSize = new UnitSize(0, 0);
            TextWeight = "QuavilorOneUI_500";
            MatchSystemLanguageDirection = true;
            // Assigning PointSize runs the full scaling path and sets the minimum line size for
            // the starting size.
            PointSize = Constant.T32;
            AutoScrollLoopDelay = 1.0F;
            AutoScrollGap = 50.0f * DisplayMetrics.Instance.ScaleFactor;
            AutoScrollSpeed = (int)(80.0f * DisplayMetrics.Instance.ScaleFactor);
            HorizontalAlign = HorizontalAlignment.Begin;
            VerticalAlign = VerticalAlignment.Center;
            VerticalLineAlignment = VerticalLineAlignment.Middle;
            LineWrapMode = LineWrapModes.Word;
            WidthResizePolicy = ResizePolicyType.Fixed;
            HeightResizePolicy = ResizePolicyType.Fixed;
            // The size handler and the scale-factor handler added here are removed in Dispose when
            // it is explicit.
            SizeChanged += TextBoxSizeChanged;
            // The default preset is applied only when the theme has neither a preset nor a chip
            // for the text color, so a color set by the theme is never replaced.
            if (this.ThemeColor[TextThemeColor].ColorPreset == null && this.ThemeColor[TextThemeColor].ColorChip == null)
            {
                this.ThemeColor[TextThemeColor].ColorPreset = defaultTextColorPreset;
            }
            DisplayMetrics.Instance.ScaleFactorChanged += Support_FLUXCore_ScaleFactorChange;
        }

        private void SendEnlargeChangedEvent()
        {
            // Listeners get the TextBox as sender and null as event arguments.
            enlargeChangedHandler?.Invoke(this, null);
        }

        #endregion

        /// <summary>
        /// The native property indices are fetched once, when the class is first used, and every
        /// read and write above passes one of them.
        /// </summary>
        internal class Property
        {
            internal static readonly int TEXT = Interop.TextLabel.TextGet();
            internal static readonly int FontFamily = Interop.TextLabel.FontFamilyGet();
            internal static readonly int FontStyle = Interop.TextLabel.FontStyleGet();
            internal static readonly int PointSize = Interop.TextLabel.PointSizeGet();
            internal static readonly int MultiLine = Interop.TextLabel.MultiLineGet();
            internal static readonly int HorizontalAlignment = Interop.TextLabel.HorizontalAlignmentGet();
            internal static readonly int VerticalAlignment = Interop.TextLabel.VerticalAlignmentGet();
            internal static readonly int TextColor = Interop.TextLabel.TextColorGet();
            internal static readonly int EnableMarkup = Interop.TextLabel.EnableMarkupGet();
            internal static readonly int EnableAutoScroll = Interop.TextLabel.EnableAutoScrollGet();
            internal static readonly int AutoScrollSpeed = Interop.TextLabel.AutoScrollSpeedGet();
            internal static readonly int AutoScrollLoopCount = Interop.TextLabel.AutoScrollLoopCountGet();
            internal static readonly int AutoScrollGap = Interop.TextLabel.AutoScrollGapGet();
            internal static readonly int LineSpacing = Interop.TextLabel.LineSpacingGet();
            internal static readonly int UNDERLINE = Interop.TextLabel.UnderlineGet();
            internal static readonly int SHADOW = Interop.TextLabel.ShadowGet();
            internal static readonly int EMBOSS = Interop.TextLabel.EmbossGet();
            internal static readonly int OUTLINE = Interop.TextLabel.OutlineGet();
            internal static readonly int PixelSize = Interop.TextLabel.PixelSizeGet();
            internal static readonly int ELLIPSIS = Interop.TextLabel.EllipsisGet();
            internal static readonly int AutoScrollStopMode = Interop.TextLabel.AutoScrollStopModeGet();
            internal static readonly int AutoScrollLoopDelay = Interop.TextLabel.AutoScrollLoopDelayGet();
            internal static readonly int LineCount = Interop.TextLabel.LineCountGet();
            internal static readonly int LineWrapMode = Interop.TextLabel.LineWrapModeGet();
            internal static readonly int TextDirection = Interop.TextLabel.TextDirectionGet();
            internal static readonly int VerticalLineAlignment = Interop.TextLabel.VerticalLineAlignmentGet();
            internal static readonly int MatchSystemLanguageDirection = Interop.TextLabel.MatchSystemLanguageDirectionGet();
            internal static readonly int TextFit = Interop.TextLabel.TextFitGet();
            internal static readonly int MinLineSize = Interop.TextLabel.MinLineSizeGet();
            internal static readonly int FontSizeScale = Interop.TextLabel.FontSizeScaleGet();
            internal static readonly int EllipsisPosition = Interop.TextLabel.EllipsisPositionGet();
        }

        /// <summary>
        /// The line wrap modes of the TextBox.
        /// </summary>
        public enum LineWrapModes
        {
            /// <summary> Wraps the text by word. </summary>
            Word = 0,
            /// <summary> Wraps the text by character. </summary>
            Character = 1,
            /// <summary> Wraps the text with hyphenation. </summary>
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            Hyphenation = 2,
            /// <summary> Wraps the text in mixed mode. </summary>
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            Mixed = 3,
        }

        /// <summary>
        /// Matches the native text-fit signal callback, which passes the native label pointer.
        /// </summary>
        private delegate void TextFitChangedCallbackDelegate(IntPtr textLabel);
    }
}
