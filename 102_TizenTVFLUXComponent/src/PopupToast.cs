/*
 * Sizes a toast popup to its "RootLayout" element and plays its appear and disappear animations.
 * UpdateLayout clamps sizes to the root layout's minimum and maximum unit sizes, applies
 * preset-specific width rules, then copies the root layout's size onto the popup and relayouts a
 * parent Layout when that size changed. Bindable properties forward message text, a property map
 * and alignment to the "Message" and "FlexV" elements; setting text triggers UpdateLayout. A
 * PopupUtility created in Initialize plays the animations, which are replayed on window resize and
 * scale changes, and explicit Dispose undoes the subscriptions. PopupToastBase is a template that
 * only keeps the message text in a private property and lays nothing out.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Accessibility;
using Tizen.NUI.Binding;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// This is toast popup
    /// </summary>
    public class PopupToast : Component
    {
        /// <summary>
        /// Created in Initialize and set to null in explicit Dispose; every use goes through ?., so
        /// animation calls after disposal do nothing.
        /// </summary>
        private PopupUtility popupUtility;
        /// <summary>
        /// Create new toast popup. 
        /// This component can be useful to show warning or information messages to users.
        /// </summary>
        /// <param name="preset">Choose preset for this component.</param>
        /// <since_tizen>9</since_tizen>
        public PopupToast(string preset = "P_PopupToast_01") : base(preset)
        {
            // Creates the animation helper, hooks touch and window resize, and caches the FlexV
            // padding that UpdateLayout uses for the P_PopupToast_03 preset.
            Initialize();
        }

        /// <summary>
        /// Updates component's layout by minimum and max size, text width/height and so on.
        /// </summary>
        /// <since_tizen>9</since_tizen>
        public override void UpdateLayout()
        {
            // Clamps the popup's own unit size to the root layout limits before anything is
            // measured.
            AdjustMinMaxSize(this);
            Component background = GetElement("Background") as Component;
            if (background != null)
            {
                // Collapses the Background element to zero on every pass; nothing else in this
                // method sizes it.
                background.SizeWidth = 0;
                background.SizeHeight = 0;
            }
            Layout rootLayout = GetElement("RootLayout") as Layout;

            if (rootLayout != null)
            {
                // Only presets 02 and 03 get extra handling; any other preset goes straight to the
                // root layout update below.
                if (this.presetName.Equals("P_PopupToast_02"))
                {
                    // it's for fitting messages in the center of the popup
                    rootLayout.SizeWidth = this.SizeWidth;
                }
                else if (this.presetName.Equals("P_PopupToast_03"))
                {
                    // it's for wrapping widget size
                    TextBox message = GetElement("Message") as TextBox;
                    if (message != null)
                    {
                        // Natural width is in pixels, while the limits are in units, so each
                        // comparison below converts the limit with UnitToPixel.
                        int width = message.TextBoxNaturalWidth;
                        // Message limits are the root layout limits minus the cached FlexV
                        // padding, e.g. a maximum width of 600 units with left and right padding
                        // of 20 gives the message a maximum of 560 units.
                        message.MaximumUnitSize = new UnitSize(rootLayout.MaximumUnitSize.Width - padding.Left - padding.Right, rootLayout.MaximumUnitSize.Height - padding.Top - padding.Bottom);
                        message.MinimumUnitSize = new UnitSize(rootLayout.MinimumUnitSize.Width - padding.Left - padding.Right, rootLayout.MinimumUnitSize.Height - padding.Top - padding.Bottom);
                        // Three-way clamp: a natural width above the maximum takes the maximum
                        // unit width, one below the minimum takes the minimum, and one in range is
                        // set directly in pixels through SizeWidth.
                        if (width > DisplayMetrics.Instance.UnitToPixel(message.MaximumUnitSize.Width))
                        {
                            message.UnitSizeWidth = message.MaximumUnitSize.Width;
                        }
                        else if (width < DisplayMetrics.Instance.UnitToPixel(message.MinimumUnitSize.Width))
                        {
                            message.UnitSizeWidth = message.MinimumUnitSize.Width;
                        }
                        else
                        {
                            message.SizeWidth = width;
                        }
                        FluxLogger.InfoP("messageWidth: %d1 messageHeight: %d2", message.UnitSizeWidth, message.UnitSizeHeight);
                    }
                }

                // The root layout is laid out first so its measured size can be clamped and then
                // copied onto the popup.
                rootLayout.UpdateLayout();

                AdjustMinMaxSize(rootLayout);

                float rootLayoutWidth = rootLayout.SizeWidth;
                float rootLayoutHeight = rootLayout.SizeHeight;
                FluxLogger.InfoP("rootLayoutWidth: %d1 rootLayoutHeight: %d2", (int)rootLayoutWidth, (int)rootLayoutHeight);
                FluxLogger.InfoP("this.SizeWidth: %d1 this.SizeHeight: %d2", (int)SizeWidth, (int)SizeHeight);

                // The popup and parent are only updated on a real change, e.g. a root of 400x120
                // against a popup of 400x100 resizes the popup to 400x120 and asks a parent
                // Layout, if any, to lay out again.
                if (SizeWidth != rootLayoutWidth || SizeHeight != rootLayoutHeight)
                {
                    SizeWidth = rootLayoutWidth;
                    SizeHeight = rootLayoutHeight;

                    Layout parentLayout = GetParent() as Layout;
                    if (parentLayout != null)
                    {
                        parentLayout.UpdateLayout();
                    }
                }
            }
        }

        /// <summary>
        /// A scale change replays the appear animation through the helper.
        /// </summary>
        internal override void ApplyScaleValue()
        {
            popupUtility?.PlayAppearAnimation(this);
        }

        /// <summary>
        /// Returns null for both animators; animation is handled by popupUtility through the Play
        /// overrides below.
        /// </summary>
        internal override FluxAnimationPlayer GetAppearAnimator()
        {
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

        #region Fields
        #endregion
        #region Properties

        /// <summary>
        /// Changes go to privateMessageText; the default value is read back from the Message
        /// element, so an unset property reports the preset's text.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty MessageTextProperty = BindableProperty.Create(nameof(MessageText), typeof(string), typeof(PopupToast), default(string), propertyChanged: (bindable, oldValue, newValue) =>
        {
            PopupToast popupToast = (PopupToast)bindable;
            popupToast.privateMessageText = (string)newValue;

        }, defaultValueCreator: (bindable) =>
        {
            PopupToast popupToast = (PopupToast)bindable;
            return popupToast.privateMessageText;
        });
        // Text
        /// <summary>
        /// The message of toast popup, shown in the "Message" element.
        /// </summary>
        /// <since_tizen>9</since_tizen>
        public string MessageText
        {
            get => (string)GetValue(MessageTextProperty);
            set => SetValue(MessageTextProperty, value);
        }

        private string privateMessageText
        {
            get
            {
                // Returns null when the preset has no Message element.
                TextBox message = GetElement("Message") as TextBox;
                if (message != null)
                {
                    return message.Text;
                }
                return null;
            }
            set
            {
                TextBox message = GetElement("Message") as TextBox;
                if (message != null)
                {
                    message.Text = value;
                    // Relayout follows the text change because the P_PopupToast_03 width rules
                    // depend on the message's natural width; with no Message element the text is
                    // dropped and no relayout happens.
                    UpdateLayout();
                }
            }
        }

        /// <summary>
        /// Write-only; the map is applied once on change and not kept as a readable value by this
        /// class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty MessagePropertyMapProperty = BindableProperty.Create(nameof(MessagePropertyMap), typeof(Dictionary<string, object>), typeof(PopupToast), default(Dictionary<string, object>), propertyChanged: (bindable, oldValue, newValue) =>
        {
            PopupToast popupToast = (PopupToast)bindable;
            popupToast.privateMessagePropertyMap = (Dictionary<string, object>)newValue;
        });
        /// <summary>
        /// Sets the TextBox components' properties. 
        /// Please check PropertyMap key in XML DOM like 'key="textblock.RoundedCorner"'. It's case sensitive.
        /// Find it in *.xml under Content/FLUX Component
        /// </summary>
        /// <since_tizen>9</since_tizen>
        public Dictionary<string, object> MessagePropertyMap
        {
            set
            {
                SetValue(MessagePropertyMapProperty, value);
            }
        }

        private Dictionary<string, object> privateMessagePropertyMap
        {
            set
            {
                // A null map is ignored; otherwise entries are checked with CanBeChanged before
                // the map is passed to the Message element's SetProperty.
                if (value != null)
                {
                    TextBox message = GetElement("Message") as TextBox;
                    if (message != null)
                    {
                        foreach (var item in value)
                        {
                            if (!message.CanBeChanged(item.Key))
                                value.Remove(item.Key);
                        }
                        message.SetProperty(value);
                    }
                }
            }
        }

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty MessageAreaAlignmentProperty = BindableProperty.Create(nameof(MessageAreaAlignment), typeof(Aligns), typeof(PopupToast), default(Aligns), propertyChanged: (bindable, oldValue, newValue) =>
        {
            PopupToast popupToast = (PopupToast)bindable;
            popupToast.privateMessageAreaAlignment = (Aligns)newValue;
        });

        /// <summary>
        /// Sets Align of Flex Layout.
        /// </summary>
        /// <since_tizen>9</since_tizen>
        public Aligns MessageAreaAlignment
        {
            set
            {
                SetValue(MessageAreaAlignmentProperty, value);
            }
        }

        private Aligns privateMessageAreaAlignment
        {
            set
            {
                // Sets the FlexV alignment only; no relayout is started here.
                Layout flexVLayout = GetElement("FlexV") as Layout;
                if (flexVLayout != null)
                {
                    flexVLayout.LayoutParam.Align = value;
                }
            }
        }
        #endregion
        #region Methods
        protected override void Dispose(global::Tizen.NUI.DisposeTypes type)
        {
            if (disposed)
            {
                return;
            }

            // Handlers are removed only on explicit disposal and must match those added in
            // Initialize.
            if (type == global::Tizen.NUI.DisposeTypes.Explicit)
            {
                // Release your own managed resources here.
                Layout layout = GetElement("RootLayout") as Layout;
                if (layout != null)
                {
                    layout.TouchEvent -= OnLayoutTouchEvent;
                }
                Window.Instance.Resized -= WindowResized;

                // You should release all of your own disposable objects here.
                popupUtility?.Dispose();
                popupUtility = null;
            }

            // Release your own unmanaged resources here.
            // You should not access any managed member here except static instance.
            // because the execution order of Finalizes is non-deterministic.

            base.Dispose(type);
        }

        private void Initialize()
        {
            // The helper must exist before the first appear animation is played on it.
            popupUtility = new PopupUtility();
            popupUtility.PlayAppearAnimation(this);
            Layout layout = GetElement("RootLayout") as Layout;
            if (layout != null)
            {
                layout.TouchEvent += OnLayoutTouchEvent;
            }
            Window.Instance.Resized += WindowResized;
            // Caches padding once at construction; later changes to FlexV padding are not picked
            // up.
            UpdatePadding();
        }
        private bool OnLayoutTouchEvent(object source, View.TouchEventArgs e)
        {
            // Returns true whatever mouse button is reported, so the root layout consumes every
            // touch it receives.
            if (e.Touch.GetMouseButton(0) != MouseButton.Primary) { return true; }
            return true;
        }

        /// <summary>
        /// Each window resize replays the appear animation.
        /// </summary>
        private void WindowResized(object sender, Window.ResizedEventArgs e)
        {
            popupUtility?.PlayAppearAnimation(this);
        }
        /// <summary>
        /// Clamps the given component's unit size to the RootLayout limits; a limit of zero or less
        /// means no bound on that side. The minimum is applied before the maximum, so with min 200
        /// and max 500 a width of 600 becomes 500 and a width of 100 becomes 200; if min exceeds
        /// max, max wins.
        /// </summary>
        private void AdjustMinMaxSize(ComponentBase componentBase)
        {
            Layout rootLayout = GetElement("RootLayout") as Layout;
            if (rootLayout != null)
            {
                if (rootLayout.MinimumUnitSize != null)
                {
                    if (rootLayout.MinimumUnitSize.Width > 0
                        && componentBase.UnitSizeWidth < rootLayout.MinimumUnitSize.Width)
                    {
                        componentBase.UnitSizeWidth = rootLayout.MinimumUnitSize.Width;
                    }
                    if (rootLayout.MinimumUnitSize.Height > 0
                        && componentBase.UnitSizeHeight < rootLayout.MinimumUnitSize.Height)
                    {
                        componentBase.UnitSizeHeight = rootLayout.MinimumUnitSize.Height;
                    }
                }
                if (rootLayout.MaximumUnitSize != null)
                {
                    if (rootLayout.MaximumUnitSize.Width > 0
                        && componentBase.UnitSizeWidth > rootLayout.MaximumUnitSize.Width)
                    {
                        componentBase.UnitSizeWidth = rootLayout.MaximumUnitSize.Width;
                    }
                    if (rootLayout.MaximumUnitSize.Height > 0
                        && componentBase.UnitSizeHeight > rootLayout.MaximumUnitSize.Height)
                    {
                        componentBase.UnitSizeHeight = rootLayout.MaximumUnitSize.Height;
                    }
                }
            }
        }

        /// <summary>
        /// Leaves padding unchanged when the preset has no FlexV element.
        /// </summary>
        private void UpdatePadding()
        {
            Layout layout = GetElement("FlexV") as Layout;
            if (layout != null)
            {
                padding = layout.LayoutParam.Padding;
            }
        }

        /// <summary>
        /// FlexV padding, subtracted from the root layout limits when sizing the message.
        /// </summary>
        private Padding padding;
        #endregion
    }

    /// <summary>
    /// This is a template of the toast popup.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    public class PopupToastBase : Component
    {
        /// <summary>
        /// Create new toast popup template.
        /// </summary>
        /// <param name="preset">Choose preset for this component.</param>
        /// <since_tizen>9</since_tizen>
        public PopupToastBase(string preset) : base(preset)
        {
        }

        /// <summary>
        /// Updates component's layout. This template does nothing.
        /// </summary>
        /// <since_tizen>9</since_tizen>
        public override void UpdateLayout()
        {
        }


        #region Fields
        #endregion
        #region Properties

        /// <summary>
        /// The value lives only in privateMessageText; the default creator returns that stored
        /// value, which starts as null.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty MessageTextProperty = BindableProperty.Create(nameof(MessageText), typeof(string), typeof(PopupToastBase), default(string), propertyChanged: (bindable, oldValue, newValue) =>
        {
            PopupToastBase popupToast = (PopupToastBase)bindable;
            popupToast.privateMessageText = (string)newValue;

        }, defaultValueCreator: (bindable) =>
        {
            PopupToastBase popupToast = (PopupToastBase)bindable;
            return popupToast.privateMessageText;
        });

        /// <summary>
        /// The message of this popup.
        /// </summary>
        /// <since_tizen>9</since_tizen>
        public virtual string MessageText
        {
            // Virtual, so subclasses can replace how message text is stored or shown.
            get
            {
                return (string)GetValue(MessageTextProperty);
            }
            set
            {
                SetValue(MessageTextProperty, value);
            }
        }

        private string privateMessageText
        {
            get;
            set;
        }
        #endregion
        #region Methods
        /// <summary>
        /// No own resources; disposal is passed straight to the base class.
        /// </summary>
        protected override void Dispose(global::Tizen.NUI.DisposeTypes type)
        {
            base.Dispose(type);
        }
        #endregion
    }

}
