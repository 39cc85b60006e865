using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Components;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// ToastPopup's UI attributes.
    /// </summary>
    public class ToastPopup: Control
    {
        /// <summary>
        /// Text content.
        /// </summary>
        private TextLabel textContent = null;
        /// <summary>
        /// Background image.
        /// </summary>
        private ImageView backgroundImage = null;
        /// <summary>
        /// Timer to auto destroy this component.
        /// </summary>
        private Timer timer = null;
        /// <summary>
        /// Toast popup attributes.
        /// </summary>
        private Attributes toastPopupAttrs = null;
        /// <summary>
        /// Set only at the end of OnUpdate. Until then the Text setter changes only the label and
        /// does no layout, because toastPopupAttrs and its Size may not exist yet.
        /// </summary>
        private bool isUpdated = false;
        /// <summary>
        /// Stored by Show and passed to HideWithAnimation when the timer fires.
        /// </summary>
        private bool isAutoDestroy = false;
        private UIDirection uiDirection = UIDirection.LTR;
        /// <summary>
        /// While true, the size setters only record originalSize, and the popup width follows the
        /// text instead.
        /// </summary>
        private bool isNaturalWidth = false;
        /// <summary>
        /// The last size a caller asked for. It is restored when natural width is turned off, and
        /// it overrides the attribute size in OnUpdate. A value of 0 x 0 means no size was set.
        /// </summary>
        private Size originalSize = new Size(0, 0, 0);

        /// <summary>
        /// Create an instance of ToastPopup.
        /// </summary>
        /// <since_tizen> 7 </since_tizen>
        /// <exception cref="ArgumentException">Thrown when failed because of invalid value</exception>
        /// <feature>http://tizen.org/feature/screen.size.normal.1080.1920</feature>
        /// <feature>http://tizen.org/feature/screen.size.large.1080.1920</feature>
        public ToastPopup()
        {
            TNLog.I($"Initalize ToastPopup by null! ");
            Initialize();
        }

        /// <summary>
        /// Create an instance of ToastPopup.
        /// </summary>
        /// <since_tizen> 7 </since_tizen>
        /// <exception cref="ArgumentException">Thrown when failed because of invalid value</exception>
        /// <feature>http://tizen.org/feature/screen.size.normal.1080.1920</feature>
        /// <feature>http://tizen.org/feature/screen.size.large.1080.1920</feature>
        public ToastPopup(Attributes attrs = null) : base(attrs: attrs, style: null)
        {
            TNLog.D($"Initalize ToastPopup by Attributes! ");
            Initialize();
        }

        /// <summary>
        /// Create an instance of ToastPopup.
        /// </summary>
        /// <param name="style">ToastPopup's style.</param>
        /// <since_tizen> 7 </since_tizen>
        /// <exception cref="ArgumentException">Thrown when failed because of invalid value</exception>
        /// <feature>http://tizen.org/feature/screen.size.normal.1080.1920</feature>
        /// <feature>http://tizen.org/feature/screen.size.large.1080.1920</feature>
        public ToastPopup(string style) : base(style: style, name: null)
        {
            TNLog.D($"Initalize ToastPopup by style! ");
            Initialize();
        }

        private static ToastPopup CreateInstance()
        {
            return new ToastPopup();
        }

        /// <summary>
        /// Text shown in the popup.
        /// </summary>
        /// <since_tizen> 7 </since_tizen>
        public string Text
        {
            get
            {
                return textContent.Text;
            }
            set
            {
                TNLog.I($"Text string is called! ");
                // The label text changes right away. Resizing and realignment wait until OnUpdate
                // has run once, because they read the margins and Size from toastPopupAttrs.
                textContent.Text = value;
                if (isUpdated && toastPopupAttrs?.TextAttrs != null)
                {
                    // Keeps the attribute text in step with the label, so the next OnUpdate
                    // applies the current text. This writes into the attributes object that
                    // OnUpdate received.
                    toastPopupAttrs.TextAttrs.Text = value;
                    if (isNaturalWidth)
                    {
                        NaturalWidth();
                    }
                    else
                    {
                        UpdateTextAlignment();
                    }
                }
            }
        }

        /// <summary>
        /// Size2D of the popup, ignored while natural width is used.
        /// </summary>
        /// <since_tizen> 7 </since_tizen>
        public new Size2D Size2D
        {
            get
            {
                return base.Size2D;
            }
            set
            {
                Size2D size2D = value;
                // Recorded even when not applied, so it can be restored later. A 0 x 0 value is
                // recorded but never applied to the view.
                originalSize = new Size(size2D.Width, size2D.Height, 0);
                if (!isNaturalWidth && !originalSize.EqualTo(new Size(0, 0, 0)))
                {
                    base.Size2D = value;
                }
            }
        }

        /// <summary>
        /// Size of the popup, ignored while natural width is used.
        /// </summary>
        /// <since_tizen> 7 </since_tizen>
        public new Size Size
        {
            get
            {
                return base.Size;
            }
            set
            {
                // Same rule as Size2D: always recorded, applied only when natural width is off and
                // the value is not 0 x 0.
                originalSize = value;
                if (!isNaturalWidth && !originalSize.EqualTo(new Size(0, 0, 0)))
                {
                    base.Size = value;
                }
            }
        }

        /// <summary>
        /// Width of the popup, ignored while natural width is used.
        /// </summary>
        /// <since_tizen> 7 </since_tizen>
        public new float SizeWidth
        {
            get
            {
                return base.SizeWidth;
            }
            set
            {
                // Only the width of originalSize changes here. Unlike Size and Size2D, a zero
                // width is applied.
                originalSize.Width = value;
                if (!isNaturalWidth)
                {
                    base.SizeWidth = value;
                }
            }
        }

        /// <summary>
        /// Height of the popup, ignored while natural width is used.
        /// </summary>
        /// <since_tizen> 7 </since_tizen>
        public new float SizeHeight
        {
            get
            {
                return base.SizeHeight;
            }
            set
            {
                originalSize.Height = value;
                if (!isNaturalWidth)
                {
                    base.SizeHeight = value;
                }
            }
        }

        /// <summary>
        /// Whether the popup width follows the natural width of its text.
        /// </summary>
        /// <since_tizen> 7 </since_tizen>
        public bool IsNaturalWidth
        {
            get
            {
                return isNaturalWidth;
            }
            set
            {
                isNaturalWidth = value;
                if (!isNaturalWidth)
                {
                    // Restores the caller's last size. If no size was ever set, this is 0 x 0.
                    base.Size = new Size(originalSize.Width, originalSize.Height, 0);
                    if (toastPopupAttrs?.Size != null && !originalSize.EqualTo(new Size(0, 0, 0)))
                    {
                        toastPopupAttrs.Size = new Size(originalSize.Width, originalSize.Height);
                    }
                }

                // NaturalWidth and UpdateTextAlignment both read toastPopupAttrs and its Size, so
                // alignment waits until OnUpdate has supplied them.
                if (isNaturalWidth)
                {
                    NaturalWidth();
                }
                else if (toastPopupAttrs?.Size != null)
                {
                    UpdateTextAlignment();
                }
            }
        }

        /// <summary>
        /// Show the popup and hide it after the given time.
        /// </summary>
        /// <param name="millisecond">Time in milliseconds before the popup hides.</param>
        /// <param name="autoDestroy">Whether the popup is destroyed when hidden.</param>
        /// <since_tizen> 7 </since_tizen>
        public void Show(uint millisecond, bool autoDestroy = false)
        {
            // Read later by TimerTick, which decides whether the hide also destroys the popup.
            isAutoDestroy = autoDestroy;
            // Two 700 ms animations run from 0.5 to 1 and from 0.97 to 1. TimerTick hides with the
            // reverse ranges over 200 ms.
            ShowWithAnimation("Basic", 0, 700, 0.5f, 1f,
                                "Elastic", 0, 700, 0.97f, 1f);
            // Every call replaces any running timer, so calling Show again restarts the countdown
            // from millisecond.
            CreateTimer(millisecond);
        }

        /// <summary>
        /// Dispose ToastPopup and all children on it.
        /// </summary>
        /// <param name="type">Dispose type.</param>
        /// <since_tizen> 7 </since_tizen>
        protected override void Dispose(DisposeTypes type)
        {
            // Repeated Dispose calls do nothing.
            if (disposed)
            {
                return;
            }

            // The timer and the child views are released only on explicit dispose.
            if (type == DisposeTypes.Explicit)
            {
                if (timer != null)
                {
                    // Stopped before disposal so no further tick reaches TimerTick.
                    timer.Stop();
                    timer.Dispose();
                    timer = null;
                }

                if (backgroundImage != null)
                {
                    Remove(backgroundImage);
                    backgroundImage.Dispose();
                    backgroundImage = null;
                }

                if (textContent != null)
                {
                    Remove(textContent);
                    textContent.Dispose();
                    textContent = null;
                }

                // Detaches the handler added in Initialize.
                UIDirectionChangedEvent -= OnUIDirectionChangedEvent;
            }

            base.Dispose(type);
        }

        /// <summary>
        /// Update ToastPopup by attributes.
        /// </summary>
        /// <param name="attrs">ToastPopup attributes.</param>
        /// <since_tizen> 7 </since_tizen>
        protected override void OnUpdate(Control.Attributes attrs)
        {
            TNLog.I($"OnUpdate is called! ");
            // Attributes of another type leave toastPopupAttrs null. The update is then skipped
            // and isUpdated stays false.
            toastPopupAttrs = attrs as Attributes;
            if (toastPopupAttrs == null)
            {
                TNLog.I($"toastPopupAttrs is null! ");
                return;
            }

            // With no size on either the view or the attributes, there is nothing to lay out.
            if (base.Size == null && toastPopupAttrs.Size == null)
            {
                return;
            }

            // Attributes without a size take the view's current size.
            if (base.Size != null && toastPopupAttrs.Size == null)
            {
                toastPopupAttrs.Size = new Size(base.Size.Width, base.Size.Height);
            }
            else if (base.Size != null && base.Size.Height != 0 && base.Size.Width != 0)
            {
                // A nonzero size set by the caller wins over the attribute size, but only when
                // natural width is off.
                if (!isNaturalWidth && !originalSize.EqualTo(new Size(0, 0, 0)))
                {
                    toastPopupAttrs.Size = new Size(originalSize.Width, originalSize.Height);
                }
            }

            // Carries text set through Text before the attributes arrived, so applying TextAttrs
            // keeps the label's current text.
            if (textContent.Text != null && toastPopupAttrs.TextAttrs != null)
            {
                toastPopupAttrs.TextAttrs.Text = textContent.Text;
            }

            // Text is applied before any sizing, because NaturalWidth measures
            // textContent.NaturalSize with the applied text settings.
            UpdateText(toastPopupAttrs.TextAttrs);
            UpdateBackgroundImage(toastPopupAttrs.BackgroundAttrs);

            if (isNaturalWidth)
            {
                NaturalWidth();
            }
            else
            {
                // UpdateSize runs first because UpdateTextAlignment sizes the label from the
                // clamped toastPopupAttrs.Size.
                UpdateSize();
                UpdateTextAlignment();
            }

            // From here on, the Text setter also resizes and realigns the popup.
            isUpdated = true;
        }

        private void Initialize()
        {
            CreateBackgroundImage();
            CreateTextContent();

            // Enable UIDirectionChangedEvent.
            UIDirectionChangedEvent += OnUIDirectionChangedEvent;
            // Starts from the system direction until a change event arrives.
            uiDirection = SystemProperty.Instance.UIDirection;
        }

        /// <summary>
        /// Only records the new direction; the layout is not changed here.
        /// </summary>
        private void OnUIDirectionChangedEvent(object sender, DirectionChangedEventArgs e)
        {
            // Invalid if both are same.
            if (uiDirection != e.ParentUIDirection)
            {
                uiDirection = e.ParentUIDirection;
                TNLog.I("UIDirection callback, uiDirection = " + uiDirection.ToString());
            }
        }

        private void CreateBackgroundImage()
        {
            // Centered and filling the popup, so the background follows every size change.
            backgroundImage = new ImageView()
            {
                Name = "MyBackgroundImageView",
                ParentOrigin = ParentOrigin.Center,
                PivotPoint = PivotPoint.Center,
                WidthResizePolicy = ResizePolicyType.FillToParent,
                HeightResizePolicy = ResizePolicyType.FillToParent,
                PositionUsesPivotPoint = true
            };
            Add(backgroundImage);
        }

        private void CreateTextContent()
        {
            // Centered. Its size is set later by UpdateTextAlignment or NaturalWidth.
            textContent = new TextLabel()
            {
                ParentOrigin = ParentOrigin.Center,
                PivotPoint = PivotPoint.Center,
                PositionUsesPivotPoint = true,
                MatchSystemLanguageDirection = true
            };
            Add(textContent);
        }

        /// <summary>
        /// The default of 3000 ms applies only when no argument is given; Show always passes one.
        /// </summary>
        private void CreateTimer(uint millisecond = 3000)
        {
            if (timer != null)
            {
                timer.Dispose();
                timer = null;
            }
            TNLog.I($"CreateTimer! ");
            timer = new Timer(millisecond);
            timer.Tick += TimerTick;
            timer.Start();
        }

        /// <summary>
        /// One-shot: the timer is released here, and returning false stops any further ticks.
        /// </summary>
        private bool TimerTick(object source, EventArgs e)
        {
            TNLog.I("Time out callback, dispose ToastPopup itself! ");
            timer.Stop();
            timer.Tick -= TimerTick;
            timer.Dispose();
            timer = null;
            // Hides over 200 ms. isAutoDestroy decides whether the popup is also destroyed.
            HideWithAnimation("Basic", 0, 200, 1f, 0.5f,
                                "Out", 0, 200, 1f, 0.95f, isAutoDestroy);
            return false;
        }

        private void UpdateBackgroundImage(ImageAttributes attr)
        {
            if (attr == null)
            {
                return;
            }

            // Only values that are set are applied. The resource is assigned only when it differs,
            // so the same image is not reloaded.
            if (attr.Border != null)
            {
                backgroundImage.Border = attr.Border;
            }

            if (attr.ResourceURL != null && attr.ResourceURL != backgroundImage.ResourceUrl)
            {
                backgroundImage.ResourceUrl = toastPopupAttrs.BackgroundAttrs.ResourceURL;
            }
        }

        private void UpdateText(TextAttributes attr)
        {
            if (attr == null)
            {
                return;
            }

            ApplyAttributes(textContent, attr);
        }

        private void UpdateTextAlignment()
        {
            // The label width is the popup width minus both margins. Example: 326 − 44 − 44 = 238.
            float width = (toastPopupAttrs.Size.Width - toastPopupAttrs.LeftMargin - toastPopupAttrs.RightMargin);
            textContent.Size = new Size(width, toastPopupAttrs.Size.Height);
            // Single-line text is centered. Wrapped text starts at Begin, with each line still
            // centered vertically.
            if (textContent.LineCount == 1)
            {
                textContent.HorizontalAlignment = HorizontalAlignment.Center;
                textContent.VerticalAlignment = VerticalAlignment.Center;
            }
            else
            {
                textContent.HorizontalAlignment = HorizontalAlignment.Begin;
                textContent.VerticalAlignment = VerticalAlignment.Center;
            }
        }

        private void UpdateSize()
        {
            TNLog.I($"UpdateSize");
            // Clamps each dimension to MinSize2D and writes the result back into the attributes.
            // Example: 200 x 100 becomes 326 x 130.
            toastPopupAttrs.Size.Width = toastPopupAttrs.Size.Width < toastPopupAttrs.MinSize2D.Width ? toastPopupAttrs.MinSize2D.Width : toastPopupAttrs.Size.Width;
            toastPopupAttrs.Size.Height = toastPopupAttrs.Size.Height < toastPopupAttrs.MinSize2D.Height ? toastPopupAttrs.MinSize2D.Height : toastPopupAttrs.Size.Height;
            Size size = new Size(toastPopupAttrs.Size.Width, toastPopupAttrs.Size.Height);
            // The view size is written only when it actually changes.
            if (!base.Size.EqualTo(size))
            {
                base.Size = size;
            }
        }

        private void NaturalWidth()
        {
            // Without attributes there is no margin or size to use, so the popup collapses to 0 x
            // 0.
            if (toastPopupAttrs == null)
            {
                TNLog.I("toastPopupAttrs = null");
                base.Size2D = new Size2D(0, 0);
                return;
            }

            // Example: text 500 wide with the default margins gives 500 + 44 + 44 = 588.
            float naturalSizeWidth = textContent.NaturalSize.Width + toastPopupAttrs.LeftMargin + toastPopupAttrs.RightMargin;
            // Skipped when the width is zero or both the stored and the shown width already equal
            // it. A width below MinSize2D is raised by UpdateSize, and the label keeps its natural
            // width, centered.
            if (naturalSizeWidth != 0 && (toastPopupAttrs.Size.Width != naturalSizeWidth || base.SizeWidth != naturalSizeWidth))
            {
                toastPopupAttrs.Size.Width = naturalSizeWidth;
                UpdateSize();
                // The label keeps the text's natural width, while its height follows the clamped
                // popup height.
                textContent.Size = new Size(textContent.NaturalSize.Width, toastPopupAttrs.Size.Height);
                textContent.HorizontalAlignment = HorizontalAlignment.Center;
                textContent.VerticalAlignment = VerticalAlignment.Center;
            }
        }

        /// <summary>
        /// This class encapsulates several UI attributes in the style of the corresponding instance of ToastPopup.
        /// It is used to store and share the attributes.
        /// </summary>
        /// <remarks>
        /// Setting attributes through this class can improve performance compared to
        /// Setting through the functions with the same function in ToastPopup when you create multiple ToastPopups.
        /// This is because the sharing function first saves the given attributes, and uses
        /// the saved attributes when ToastPopup is initialized.
        /// This means that when there are no attributes to use when ToastPopup is initialized,
        /// Default's attributes are used.
        /// </remarks>
        /// <seealso cref="ToastPopup.Attributes.Size"/>
        /// <seealso cref="ToastPopup.Attributes.TextAttrs"/>
        /// <seealso cref="ToastPopup.Attributes.BackgroundAttrs"/>
        /// <seealso cref="ToastPopup.Attributes.LeftMargin"/>
        /// <seealso cref="ToastPopup.Attributes.RightMargin"/>
        /// <seealso cref="ToastPopup.Attributes.MinSize2D"/>
        public class Attributes : Control.Attributes
        {
            /// <summary>
            /// View's Size.
            /// </summary>
            public Size Size = null;
            /// <summary>
            /// Background's UI attributes.
            /// </summary>
            public ImageAttributes BackgroundAttrs = null;
            /// <summary>
            /// Text content's UI attributes.
            /// </summary>
            public TextAttributes TextAttrs = null;
            /// <summary>
            /// Text content's left margin.
            /// </summary>
            public float LeftMargin = 44;
            /// <summary>
            /// Text content's right margin.
            /// </summary>
            public float RightMargin = 44;
            /// <summary>
            /// MinSize2D
            /// </summary>
            public Size2D MinSize2D = new Size2D(326, 130);

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <since_tizen> 7 </since_tizen>
            public Attributes()
            {
            }

            /// <summary>
            /// Constructor.
            /// <param name="attrs">Instance of an attribute class.</param>
            /// <exception cref="ArgumentException">Thrown when failed because of invalid value</exception>
            /// <since_tizen> 7 </since_tizen>
            /// </summary>
            public Attributes(Attributes attrs) : base(attrs)
            {
                // A null source leaves the defaults: margins of 44 and a minimum size of 326 x
                // 130.
                if (attrs == null)
                {
                    return;
                }

                if (attrs.Size != null)
                {
                    // A new Size, so this copy never shares a Size object with the source.
                    Size = new Size(attrs.Size.Width, attrs.Size.Height);
                }

                if (attrs.BackgroundAttrs != null)
                {
                    BackgroundAttrs = attrs.BackgroundAttrs.Clone() as ImageAttributes;
                }

                if (attrs.TextAttrs != null)
                {
                    TextAttrs = attrs.TextAttrs.Clone() as TextAttributes;
                }

                // Margins are value types and are always copied, including zero.
                LeftMargin = attrs.LeftMargin;
                RightMargin = attrs.RightMargin;

                if (attrs.MinSize2D != null)
                {
                    MinSize2D = new Size2D(attrs.MinSize2D.Width, attrs.MinSize2D.Height);
                }
            }

            /// <summary>
            /// Clone a Attribute
            /// </summary>
            /// <returns></returns>
            /// <since_tizen> 7 </since_tizen>
            /// <exception cref="ArgumentException">Thrown when failed because of invalid value</exception>
            public override Control.Attributes Clone()
            {
                // Built through the copy constructor: Size and MinSize2D are new objects, and the
                // text and background settings are clones.
                return new ToastPopup.Attributes(this);
            }
        }
    }
}
