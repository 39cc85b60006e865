/*
 * Builds a tooltip that sizes itself around a label and an optional icon and draws a background
 * with an arrow. Each public property goes through a BindableProperty whose change callback hands
 * the value to a private property. Most of those private properties push the value into a part of
 * the TooltipPreset (label, icon, background shape or layouts), and the ones that affect size then
 * call UpdateComponent. UpdateComponent measures the text and computes the root layout's unit size
 * from paddings, text, icon and item gap, then clamps it to the component's minimum and maximum
 * unit sizes. It then copies that size to the component and redraws the background with the
 * current arrow position. The preset must be stored by InitializeComponent before Initialize or
 * any property setter runs, since they read tooltipPreset directly.
 */
using Tizen.NUI;
using System;using System.Collections.Generic;
using System.ComponentModel;
using Tizen.NUI.Binding;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Accessibility;


namespace Tizen.TV.FLUX.Component
{

    /// <summary>
    /// Tooltip component.
    /// </summary>
    /// <since_tizen> 4 </since_tizen>
    public class Tooltip : Tizen.TV.FLUX.Component.Component
    {
        /// <summary>
        /// TooltipArrowPosition
        /// </summary>
        /// <since_tizen>4 </since_tizen>
        public enum ArrowImagePosition
        {
            /// <summary>
            /// Eight distinct positions: top and bottom edges with center, left or right placement,
            /// plus a centered left and a centered right.
            /// </summary>
            TopCenter,
            TopLeft,
            TopRight,
            BottomCenter,
            BottomLeft,
            BottomRight,
            LeftCenter,
            RightCenter,
            /// <summary>
            /// Every member from here on is an alias sharing the value of one of the eight base
            /// members, so comparisons and UpdateTooltipPadding treat it exactly as that member;
            /// for example Left equals TopLeft and gets extra top padding, not the left padding
            /// that LeftCenter gets.
            /// </summary>
            LeftBottom = BottomLeft,
            RightBottom = BottomRight,
            // Names the home presentation (072 with 011's src/CoBA) uses.
            BOTTOM_LEFT = BottomLeft,
            BOTTOM_RIGHT = BottomRight,
            // Names the ViewPlugin Home tiles (139) use.
            Top = TopCenter, Bottom = BottomCenter, BOTTOM_CENTER = BottomCenter,
            // Names the VRView presentation (142) uses for the arrow of a tip shown above its button.
            Left = TopLeft, Right = TopRight,
        }

        /// <summary>
        /// Indicates the position of arrow image.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ArrowPositionProperty = BindableProperty.Create(nameof(ArrowPosition), typeof(ArrowImagePosition?), typeof(Tooltip), Activator.CreateInstance(typeof(ArrowImagePosition?)) as ArrowImagePosition?,  propertyChanged: (bindable, oldValue, newValue) =>
        {
            // Assigning privateArrowPosition rebuilds the layout padding and relayouts, so every
            // change of ArrowPosition resizes the tooltip.
            var source = (Tooltip)bindable;
            source.privateArrowPosition = (ArrowImagePosition?)newValue;
        },
        defaultValueCreator: (bindable) =>
        {
            // Supplies the value used when nothing was set: the arrowPosition field, which starts
            // as BottomCenter, instead of the null that Activator.CreateInstance yields for the
            // nullable type.
            var source = (Tooltip)bindable;
            return source.privateArrowPosition;
        }
        );

        /// <summary>
        /// Shows the property of arrowPosition.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        private ArrowImagePosition? arrowPosition = ArrowImagePosition.BottomCenter;

        /// <summary>
        /// Indicates the resource url to display icon.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ImageResourceUrlProperty = BindableProperty.Create(nameof(ImageResourceUrl), typeof(string), typeof(Tooltip), null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            // The private setter ignores null, so assigning a null ImageResourceUrl leaves the
            // current icon image in place.
            var source = (Tooltip)bindable;
            source.privateImageResourceUrl = (string)newValue;
        },
        defaultValueCreator: (bindable) =>
        {
            // Reads back through the preset icon, giving null when the preset has no icon.
            var source = (Tooltip)bindable;
            return source.privateImageResourceUrl;
        }
        );

        /// <summary>
        /// Indicates the text to display in label.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty LabelPropertyAlone = BindableProperty.Create(nameof(Label), typeof(string), typeof(Tooltip), null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            // Setting Label re-measures the text and relayouts only when the measured natural
            // width changes.
            var source = (Tooltip)bindable;
            source.privateLabel = (string)newValue;
        },
        defaultValueCreator: (bindable) =>
        {
            var source = (Tooltip)bindable;
            // Defaults to the text already held by the preset label, or null without a label.
            return source.privateLabel;
        }
        );

        /// <summary>
        /// PointSize of label in chip.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty PointSizeProperty = BindableProperty.Create(nameof(PointSize), typeof(int), typeof(Tooltip), Activator.CreateInstance(typeof(int)) as int?,  propertyChanged: (bindable, oldValue, newValue) =>
        {
            // The private setter filters out an unchanged size, so reassigning the same point size
            // does not relayout.
            var source = (Tooltip)bindable;
            source.privatePointSize = (int)newValue;
        },
        defaultValueCreator: (bindable) =>
        {
            // Defaults to the label's own point size from the preset rather than the 0 passed to
            // Create.
            var source = (Tooltip)bindable;
            return source.privatePointSize;
        }
        );

        /// <summary>
        /// Indicates the text color chip to display in label.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TextColorChipProperty = BindableProperty.Create(nameof(TextColorChip), typeof(string), typeof(Tooltip), null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            // Only the label's theme color chip changes; no relayout follows.
            var source = (Tooltip)bindable;
            source.privateTextColorChip = (string)newValue;
        },
        defaultValueCreator: (bindable) =>
        {
            var source = (Tooltip)bindable;
            return source.privateTextColorChip;
        }
        );

        /// <summary>
        /// Indicates the background color chip to display in tooltip.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty BackgroundColorChipProperty = BindableProperty.Create(nameof(BackgroundColorChip), typeof(string), typeof(Tooltip), null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            // The private setter redraws the background shape right away with the new chip.
            var source = (Tooltip)bindable;
            source.privateBackgroundColorChip = (string)newValue;
        },
        defaultValueCreator: (bindable) =>
        {
            var source = (Tooltip)bindable;
            return source.privateBackgroundColorChip;
        }
        );

        /// <summary>
        /// Indicates the maximum width that is used for the maximum width of the tooltip component.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty MultiLineMaxWidthProperty = BindableProperty.Create(nameof(MultiLineMaxWidth), typeof(int), typeof(Tooltip), Activator.CreateInstance(typeof(int)) as int?,  propertyChanged: (bindable, oldValue, newValue) =>
        {
            // Stored into the component's MaximumUnitSize.Width, which AdjustTooltipSize uses as
            // the width cap at the next relayout.
            var source = (Tooltip)bindable;
            source.privateMultiLineMaxWidth = (int)newValue;
        },
        defaultValueCreator: (bindable) =>
        {
            // Reads 0 when the component has no MaximumUnitSize.
            var source = (Tooltip)bindable;
            return source.privateMultiLineMaxWidth;
        }
        );

        /// <summary>
        /// Indicates the unit size that is used for the size of "Icon" in the tooltip component.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty IconSizeProperty = BindableProperty.Create(nameof(IconSize), typeof(UnitSize), typeof(Tooltip), null,  propertyChanged: (bindable, oldValue, newValue) =>
        {
            // The size is kept in iconWidth and iconHeight and applied to the icon by
            // AdjustIconSize during the relayout that the private setter starts.
            var source = (Tooltip)bindable;
            source.privateIconSize = (UnitSize)newValue;
        },
        defaultValueCreator: (bindable) =>
        {
            // Defaults to the preset icon's own UnitSize, or null without an icon.
            var source = (Tooltip)bindable;
            return source.privateIconSize;
        }
        );

        /// <summary>
        /// Indicates the resource url to display icon.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ResourceUrlProperty = BindableProperty.Create(nameof(ResourceUrl), typeof(string), typeof(Tooltip), null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            // Unlike ImageResourceUrl, this path also records the url in iconResourceUrl, resizes
            // the icon and shows it.
            var source = (Tooltip)bindable;
            source.privateResourceUrl = (string)newValue;
        },
        defaultValueCreator: (bindable) =>
        {
            var source = (Tooltip)bindable;
            return source.privateResourceUrl;
        }
        );

        /// <summary>
        /// Indicates the gap between the two arrows in "Icon" area.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ArrowPaddingProperty = BindableProperty.Create(nameof(ArrowPadding), typeof(int), typeof(Tooltip), Activator.CreateInstance(typeof(int)) as int?,  propertyChanged: (bindable, oldValue, newValue) =>
        {
            // ArrowPadding is given in units; the private setter converts it to pixels for the
            // background shape and redraws it.
            var source = (Tooltip)bindable;
            source.privateArrowPadding = (int)newValue;
        },
        defaultValueCreator: (bindable) =>
        {
            // Reads 0 when the preset has no background shape.
            var source = (Tooltip)bindable;
            return source.privateArrowPadding;
        }
        );

        /// <summary>
        /// Indicates the gap between the two items in tooltip.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ItemGapProperty = BindableProperty.Create(nameof(ItemGap), typeof(int), typeof(Tooltip), Activator.CreateInstance(typeof(int)) as int?, propertyChanged: (bindable, oldValue, newValue) =>
        {
            // ItemGap has no defaultValueCreator and no public getter; the gap goes into the
            // tooltip layout and counts in the size only when an icon is present.
            var source = (Tooltip)bindable;
            source.privateItemGap = (int)newValue;
        }
           );

        /// <summary>
        /// Indicates the relative alignment between the tooltip and tooltip root layout.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty RootLayoutAlignProperty = BindableProperty.Create(nameof(RootLayoutAlign), typeof(Aligns), typeof(Tooltip), Activator.CreateInstance(typeof(Aligns)) as Aligns?, propertyChanged: (bindable, oldValue, newValue) =>
        {
            // Changes only the alignment parameter of the root layout; no relayout is triggered.
            var source = (Tooltip)bindable;
            source.privateRootLayoutAlign = (Aligns)newValue;
        }
           );

        /// <summary>
        /// Indicates the property to change the label.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty LabelPropertyProperty = BindableProperty.Create(nameof(LabelProperty), typeof(Dictionary<string, object>), typeof(Tooltip), null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            // The dictionary passed in is filtered in place by privateLabelProperty, so the
            // caller's dictionary loses keys the label refuses.
            var source = (Tooltip)bindable;
            source.privateLabelProperty = (Dictionary<string, object>)newValue;
        }
           );

        /// <summary>
        /// Indicates the property to change the icon.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty IconPropertyProperty = BindableProperty.Create(nameof(IconProperty), typeof(Dictionary<string, object>), typeof(Tooltip), null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            // Filtered in place by privateIconProperty in the same way, against the icon's
            // CanBeChanged.
            var source = (Tooltip)bindable;
            source.privateIconProperty = (Dictionary<string, object>)newValue;
        }
           );

        /// <summary>
        /// Get arrow alignment of tooltip.
        /// </summary>
        /// <since_tizen>4 </since_tizen>
        public ArrowImagePosition ? ArrowPosition
        {
            get
            {
                return (ArrowImagePosition?)GetValue(ArrowPositionProperty);
            }
            set
            {
                SetValue(ArrowPositionProperty, value);
            }
        }

        /// <summary>
        /// Get resource of image
        /// </summary>
        /// <since_tizen>4 </since_tizen>
        public string ImageResourceUrl
        {
            get
            {
                return (string)GetValue(ImageResourceUrlProperty);
            }
            set
            {
                SetValue(ImageResourceUrlProperty, value);
            }
        }

        /// <summary>
        /// Get label text.
        /// </summary>
        /// <since_tizen>4 </since_tizen>
        public string Label
        {
            get
            {
                return (string)GetValue(LabelPropertyAlone);
            }
            set
            {
                SetValue(LabelPropertyAlone, value);
            }
        }

        /// <summary>
        /// Get height of the text which is displayed in tooltip.
        /// </summary>
        /// <since_tizen>4 </since_tizen>
        public int PointSize
        {
            get
            {
                return (int)GetValue(PointSizeProperty);
            }
            set
            {
                SetValue(PointSizeProperty, value);
            }
        }

        /// <summary>
        /// Get color chip for text.
        /// </summary>
        /// <since_tizen>4 </since_tizen>
        public string TextColorChip
        {
            get
            {
                return (string)GetValue(TextColorChipProperty);
            }
            set
            {
                SetValue(TextColorChipProperty, value);
            }
        }

        /// <summary>
        /// Get color chip for background.
        /// </summary>
        /// <since_tizen>4 </since_tizen>
        public string BackgroundColorChip
        {
            get
            {
                return (string)GetValue(BackgroundColorChipProperty);
            }
            set
            {
                SetValue(BackgroundColorChipProperty, value);
            }
        }

        /// <summary>
        /// Get value of text max width
        /// </summary>
        /// <since_tizen>4 </since_tizen>
        public int MultiLineMaxWidth
        {
            get
            {
                return (int)GetValue(MultiLineMaxWidthProperty);
            }
            set
            {
                SetValue(MultiLineMaxWidthProperty, value);
            }
        }

        /// <summary>
        /// Get icon size.
        /// </summary>
        /// <since_tizen>4 </since_tizen>
        public UnitSize IconSize
        {
            get
            {
                return (UnitSize)GetValue(IconSizeProperty);
            }
            set
            {
                SetValue(IconSizeProperty, value);
            }
        }

        /// <summary>
        /// Get resource of icon.
        /// </summary>
        /// <since_tizen>4 </since_tizen>
        public string ResourceUrl
        {
            get
            {
                return (string)GetValue(ResourceUrlProperty);
            }
            set
            {
                SetValue(ResourceUrlProperty, value);
            }
        }

        /// <summary>
        /// Get value for padding between arrow1 and arrow2.
        /// </summary>
        /// <since_tizen>4 </since_tizen>
        public int ArrowPadding
        {
            get
            {
                return (int)GetValue(ArrowPaddingProperty);
            }
            set
            {
                SetValue(ArrowPaddingProperty, value);
            }
        }

        /// <summary>
        /// Set value for gap between icon and label component.
        /// </summary>
        /// <since_tizen>4 </since_tizen>
        public int ItemGap
        {
            set
            {
                // Write-only: the gap cannot be read back through this class.
                SetValue(ItemGapProperty, value);
            }
        }

        /// <summary>
        /// Get align type for parent root layout.
        /// </summary>
        /// <since_tizen>4 </since_tizen>
        public Aligns RootLayoutAlign
        {
            get
            {
                return (Aligns)GetValue(RootLayoutAlignProperty);
            }
            set
            {
                SetValue(RootLayoutAlignProperty, value);
            }
        }

        /// <summary>
        /// Get dictionary to change label.
        /// </summary>
        /// <since_tizen>4 </since_tizen>
        public Dictionary<string, object> LabelProperty
        {
            get
            {
                return (Dictionary<string, object>)GetValue(LabelPropertyProperty);
            }
            set
            {
                SetValue(LabelPropertyProperty, value);
            }
        }

        /// <summary>
        /// Get dictionary to change icon.
        /// </summary>
        /// <since_tizen>4 </since_tizen>
        public Dictionary<string, object> IconProperty
        {
            set
            {
                SetValue(IconPropertyProperty, value);
            }
        }

        /// <summary>
        /// Tooltip style and behavior preset class.
        /// </summary>
        private TooltipPreset tooltipPreset = null;
        /// <summary>
        /// Icon url carried from the constructor into Initialize and reapplied by
        /// setIconResourceUrl; when it is null at construction, Initialize hides the icon.
        /// </summary>
        private string iconResourceUrl = null;
        /// <summary>
        /// Icon size.
        /// </summary>
        private int iconHeight = 0;
        /// <summary>
        /// Together with iconHeight, the preferred icon size in units; 0 in either dimension makes
        /// AdjustIconSize take the preset icon's own size instead.
        /// </summary>
        private int iconWidth = 0;
        /// <summary>
        /// Size at which UpdateLayout last did work, used to skip calls at an unchanged size;
        /// readonly fixes only the reference, while Width and Height are updated in place.
        /// </summary>
        private readonly Size2D preSize = new Size2D(0, 0);

        /// <summary>
        /// Tooltip unitsize.
        /// </summary>
        private int unitSizeWidth = 0;
        /// <summary>
        /// Together with unitSizeHeight, the working size computed by CalculateLayoutUnitSize and
        /// clamped in AdjustTooltipSize before it is written to the root layout.
        /// </summary>
        private int unitSizeHeight = 0;
        /// <summary>
        /// Tooltip Maximum unitsize.
        /// </summary>
        private int maximumUnitSizeWidth = 0;
        /// <summary>
        /// Size caps; they start equal to the measured size and are replaced by MaximumUnitSize
        /// when the component has one.
        /// </summary>
        private int maximumUnitSizeHeight = 0;
        /// <summary>
        /// Tooltip Minimum unitsize.
        /// </summary>
        private int minimumUnitSizeWidth = 0;
        /// <summary>
        /// Size floors; they start equal to the measured size and are replaced by MinimumUnitSize
        /// when the component has one.
        /// </summary>
        private int minimumUnitSizeHeight = 0;
        /// <summary>
        /// Natural width of text.
        /// </summary>
        private int textNaturalWidth = 0;
       
        /// <summary>
        /// Default constructor for a tooltip.
        /// </summary>
        /// <since_tizen>4 </since_tizen>
        public Tooltip():base("C_TooltipSingleLine_01")
        {
            // Uses the fixed single-line preset name and an empty label; no icon url is set here,
            // so Initialize hides the icon.
            Initialize("");
        }

        /// <summary>
        /// Default constructor for a tooltip.
        /// </summary>
        /// <param name="preset">specified preset</param>
        /// <param name="text">text in Tooltip label</param>
        /// <since_tizen> 4 </since_tizen>
        public Tooltip(string preset, string text = "") : base(preset)
        {
            // Without an image iconResourceUrl stays null, so Initialize hides the icon.
            Initialize(text);
        }
        
        /// <summary>
        /// Default constructor for a tooltip.
        /// </summary>
        /// <param name="preset">specified preset</param>
        /// <param name="text">text in Tooltip label</param>
        /// <param name="image">image in Tooltip</param>
        /// <since_tizen> 4 </since_tizen>
        public Tooltip(string preset, string text = "", ImageBox image = null) : base(preset)
        {
            // The image's url, width and height must be copied before Initialize, which reads them
            // to show and size the icon; nothing else is taken from the ImageBox.
            if (image != null)
            {
                iconResourceUrl = image.ResourceUrl;
                iconWidth = image.UnitSizeWidth;
                iconHeight = image.UnitSizeHeight;
                FluxLogger.InfoP("---- img width : %d1 height: %d2 url : %s1", iconWidth, iconHeight, s1: this.iconResourceUrl);
            }
            Initialize(text);
        }

        /// <summary>
        /// The method called when the component was offered to screen. Use this to initialize visuals or events, etc.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public override void UpdateLayout()
        {
            // Skips work while the component has no positive size, or when the size matches the
            // one from the last completed update. For example, after an update at 300x80 another
            // call at 300x80 returns at once, while 320x80 runs UpdateComponent again.
            if (SizeWidth <= 0 || SizeHeight <= 0 || (preSize.Width == SizeWidth && preSize.Height == SizeHeight))
            {
                return;
            }
            FluxLogger.InfoP("name = %s1, w = %d1, h = %d2", (int)SizeWidth, (int)SizeHeight, s1: this.Name);
            UpdateComponent();
            // Recorded after UpdateComponent, which may have replaced SizeWidth and SizeHeight
            // with the root layout's size, so the stored size is the one the tooltip ended up
            // with.
            preSize.Width = (int)SizeWidth;
            preSize.Height = (int)SizeHeight;
        }

        /// <summary>
        /// The method called when the component is released.
        /// </summary>
        /// <param name="type">True if user want to dispose managed objects</param>
        /// <since_tizen> 4 </since_tizen>
        protected override void Dispose(DisposeTypes type)
        {
            // Repeated disposal returns at once.
            if (this.disposed)
            {
                return;
            }
            // Only explicit disposal detaches the enlarge handler that SetLabelText attached,
            // following the usual pattern of touching managed objects only in that case.
            if (type == DisposeTypes.Explicit)
            {
                if (tooltipPreset.Label != null)
                {
                    tooltipPreset.Label.EnlargeChangedEvent -= OnEnlargeChangedEvent;
                }
            }
            base.Dispose(type);
            // Cleared after base disposal; afterwards any member that reads tooltipPreset without
            // a null-conditional, such as most private setters, throws NullReferenceException.
            tooltipPreset = null;
        }

        /// <summary>
        /// The method called when the component needs to be updated.
        /// </summary>
        protected override void OnUpdate()
        {
            // Routes updates through UpdateLayout, so the unchanged-size check applies to them as
            // well.
            UpdateLayout();
        }

        /// <summary>
        /// The method called when the enlarge setting is changed.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event argument</param>
        protected override void OnEnlargeChanged(object sender, EventArgs e)
        {
            // Scales the component's unit size up by 1.2 when enlarge turns on and divides by 1.2
            // when it turns off, truncating each time. For example, a width of 101 becomes 121,
            // and turning enlarge off again gives 100, not 101.
            if (AccessibilityManager.Instance.Enlarge)
            {
                UnitSizeWidth = (int)(UnitSizeWidth * 1.2f);
                UnitSizeHeight = (int)(UnitSizeHeight * 1.2f);
            }
            else
            {
                UnitSizeWidth = (int)(UnitSizeWidth / 1.2f);
                UnitSizeHeight = (int)(UnitSizeHeight / 1.2f);
            }
            FluxLogger.InfoP("OnEnlargeChanged  : this Width: %d1 Height: %d2", UnitSizeWidth, UnitSizeHeight);
        }

        /// <summary>
        /// Accepts only a TooltipPreset and throws ArgumentNullException for null or any other
        /// preset type. Once a preset is stored, later calls return without change, so the first
        /// preset stays until Dispose clears it.
        /// </summary>
        internal override void InitializeComponent(PresetBase preset)
        {
            TooltipPreset _preset = preset as TooltipPreset;
            if (_preset == null)
            {
                throw new ArgumentNullException($"preset was wrong : {preset}");
            }
            if (this.tooltipPreset != null)
            {
                return;
            }
            this.tooltipPreset = _preset;
        }

        /// <summary>
        /// ArrowPosoition to change tooltiplayout padding
        /// </summary>
        private ArrowImagePosition? privateArrowPosition
        {
            get
            {
                return arrowPosition;
            }
            // The padding is rebuilt for the new arrow side before relayout, because
            // CalculateLayoutUnitSize reads that padding when measuring.
            set
            {
                arrowPosition = value;
                UpdateTooltipPadding(arrowPosition);
                UpdateComponent();
            }
        }
        /// <summary>
        /// Writes the preset icon directly without touching iconResourceUrl, so a later ResourceUrl
        /// assignment applies its own url instead.
        /// </summary>
        private string privateImageResourceUrl
        {
            get
            {
                return tooltipPreset.Icon?.ResourceUrl;
            }
            set
            {
                if (tooltipPreset.Icon != null && value != null)
                {
                    tooltipPreset.Icon.ResourceUrl = value;
                }
            }
        }
        private string privateLabel
        {
            get
            {
                return tooltipPreset.Label?.Text;
            }
            set
            {
                if (tooltipPreset.Label == null)
                {
                    return;
                }
                // The width before the new text is kept so that a text of the same natural width
                // keeps the current size without a relayout.
                var preTexWdith = textNaturalWidth;
                SetLabelText(value);
                if (preTexWdith != textNaturalWidth)
                {
                    UpdateComponent();
                }
            }
        }
        private int privatePointSize
        {
            get
            {
                return tooltipPreset.Label.PointSize;
            }
            set
            {
                // Skips the relayout when there is no label or the size is unchanged.
                if (tooltipPreset.Label == null || tooltipPreset.Label.PointSize == value)
                {
                    return;
                }
                FluxLogger.InfoP(" label.PointSize : %d1", value);
                tooltipPreset.Label.PointSize = value;
                UpdateComponent();
            }
        }
        private string privateTextColorChip
        {
            get
            {
                return tooltipPreset.Label?.ThemeTextColorChip;
            }
            set
            {
                if (tooltipPreset.Label != null)
                {
                    // Color only; nothing is remeasured.
                    tooltipPreset.Label.ThemeTextColorChip = value;
                    FluxLogger.InfoP(" textColorChip : %s1", s1: this.tooltipPreset.Label.ThemeTextColorChip);
                }
            }
        }
        private string privateBackgroundColorChip
        {
            get
            {
                return tooltipPreset.BackgroundShape?.BackgroundColorChip;
            }
            set
            {
                if (tooltipPreset.BackgroundShape != null)
                {
                    tooltipPreset.BackgroundShape.BackgroundColorChip = value;
                    FluxLogger.InfoP(" backgroundColorChip : %s1", s1: tooltipPreset.BackgroundShape.BackgroundColorChip);
                    // Redraws the background right away with the new chip.
                    tooltipPreset.BackgroundShape.UpdateBackground();
                }
            }
        }
        private int privateMultiLineMaxWidth
        {
            get
            {
                return this.MaximumUnitSize?.Width ?? 0;
            }
            set
            {
                // Does nothing when the component has no MaximumUnitSize, so MultiLineMaxWidth can
                // change the width of an existing cap but cannot create one.
                if (this.MaximumUnitSize == null ||this.MaximumUnitSize.Width == value)
                {
                    return;
                }
                this.MaximumUnitSize.Width = value;
                UpdateComponent();
            }
        }
        private UnitSize privateIconSize
        {
            get
            {
                return tooltipPreset.Icon?.UnitSize;
            }
            set
            {
                // Ignored when the preset has no icon; during UpdateComponent, AdjustIconSize
                // copies the stored size onto the icon only when the icon has a non-empty url.
                if (tooltipPreset.Icon != null)
                {
                    iconWidth = value.Width;
                    iconHeight = value.Height;
                    UpdateComponent();
                }
            }
        }
        private string privateResourceUrl
        {
            get
            {
                return tooltipPreset.Icon?.ResourceUrl;
            }
            set
            {
                // Only with an icon present: the url is remembered in iconResourceUrl, and
                // setIconResourceUrl applies it, sizes the icon and shows it.
                if (tooltipPreset.Icon != null)
                {
                    iconResourceUrl = value;
                    setIconResourceUrl();
                }
            }
        }
        private int privateArrowPadding
        {
            get
            {
                int value = 0;

                if (tooltipPreset.BackgroundShape != null)
                {
                    // The background shape keeps the padding in pixels; this mirrors the
                    // UnitToPixel conversion in the setter.
                    value = DisplayMetrics.Instance.PixelToUnit(tooltipPreset.BackgroundShape.ArrowPixelPadding);
                }
                return value;
            }
            set
            {
                if (tooltipPreset.BackgroundShape != null)
                {
                    tooltipPreset.BackgroundShape.ArrowPixelPadding = DisplayMetrics.Instance.UnitToPixel(value);
                    FluxLogger.InfoP(" ArrowPadding : %d1", tooltipPreset.BackgroundShape.ArrowPixelPadding);
                    tooltipPreset.BackgroundShape.UpdateBackground();
                }
            }
        }
        private int privateItemGap
        {
            set
            {
                // The gap goes into the tooltip layout, where CalculateLayoutUnitSize and the
                // multiline width calculation add it only when an icon url is set; no relayout is
                // triggered here.
                if (tooltipPreset.BackgroundShape != null)
                {
                    tooltipPreset.TooltipLayout.LayoutParam.ItemGap = value;
                    FluxLogger.InfoP(" ItemGap : %d1", tooltipPreset.TooltipLayout.LayoutParam.ItemGap);
                }
            }
        }
        private Aligns privateRootLayoutAlign
        {
            set
            {
                this.tooltipPreset.RootLayout.LayoutParam.Align = value;
            }
        }
        private Dictionary<string, object> privateLabelProperty
        {
            set
            {
                if (value == null)
                {
                    return;
                }
                if (tooltipPreset.Label != null)
                {
                    // Iterating a copy of the keys lets refused entries be removed from the
                    // caller's dictionary during the loop; only keys the label accepts via
                    // CanBeChanged reach SetProperty.
                    foreach (var key in new List<string>(value.Keys))
                    {
                        if (!tooltipPreset.Label.CanBeChanged(key))
                        {
                            value.Remove(key);
                        }
                    }
                    tooltipPreset.Label.SetProperty(value);
                }
            }
        }
        private Dictionary<string, object> privateIconProperty
        {
            set
            {
                if (value == null)
                {
                    return;
                }
                if (tooltipPreset.Icon != null)
                {
                    // Same filtering as for the label, checked against the icon's CanBeChanged.
                    foreach (var key in new List<string>(value.Keys))
                    {
                        if (!tooltipPreset.Icon.CanBeChanged(key))
                        {
                            value.Remove(key);
                        }
                    }
                    tooltipPreset.Icon.SetProperty(value);
                }
            }
        }

        internal override Color GetPlaneColor()
        {
            // Returns null when there is no preset or no background shape, for example after
            // Dispose.
            return tooltipPreset?.BackgroundShape?.PlaneColor;
        }

        internal override void SetPlaneColor(Color color)
        {
            // Ignored when there is no preset or no background shape.
            if (tooltipPreset?.BackgroundShape != null)
            {
                tooltipPreset.BackgroundShape.PlaneColor = color;
            }
        }

        private void Initialize(string text = "")
        {
            // Relies on the constructor having set iconResourceUrl: with a url the icon gets it
            // and is sized by AdjustIconSize, and without one the icon is hidden. The label text
            // is then set and measured, but no relayout happens here, so the size is computed
            // later by UpdateLayout or a property change.
            if (this.iconResourceUrl != null)
            {
                if (tooltipPreset.Icon != null)
                {
                    tooltipPreset.Icon.ResourceUrl = this.iconResourceUrl;
                    AdjustIconSize();
                    FluxLogger.InfoP("---- img width : %d1 height: %d2 url : %s1", tooltipPreset.Icon.UnitSizeWidth, tooltipPreset.Icon.UnitSizeHeight, s1: tooltipPreset.Icon.ResourceUrl);
                }
            }
            else
            {
                this.tooltipPreset.Icon?.Hide();
            }
            if (tooltipPreset.Label != null)
            {
                SetLabelText(text);
            }
        }

        private void SetLabelText(string text)
        {
            // Removing the handler before adding it keeps a single subscription however often the
            // text is set.
            tooltipPreset.Label.EnlargeChangedEvent -= OnEnlargeChangedEvent;
            tooltipPreset.Label.EnlargeChangedEvent += OnEnlargeChangedEvent;
            tooltipPreset.Label.Text = text;
            var preText= textNaturalWidth;
            // The natural width is in pixels; UpdateComponent converts it to units, and
            // privateLabel compares it with the previous value to decide whether to relayout.
            textNaturalWidth = tooltipPreset.Label.TextBoxNaturalWidth;
            FluxLogger.InfoP("Text :%s1 PreTexWdith:%d1, textNaturalWidth:%d2", preText, textNaturalWidth, s1: text);
            FluxLogger.InfoP("this.UnitSizeWidth : %d1 label.UnitSizeWidth: %d2", this.UnitSizeWidth, tooltipPreset.Label.UnitSizeWidth);
        }

        private void OnEnlargeChangedEvent(object sender, EventArgs e)
        {
            // Runs on the label's EnlargeChangedEvent: the natural width is re-read and the
            // tooltip resized to match.
            textNaturalWidth = tooltipPreset.Label.TextBoxNaturalWidth;
            UpdateComponent();
        }

        private void setIconResourceUrl()
        {
            if (tooltipPreset.Icon != null)
            {
                tooltipPreset.Icon.ResourceUrl = this.iconResourceUrl;
                AdjustIconSize();
                // Shows the icon again, undoing the Hide that Initialize applies when no url was
                // given at construction.
                this.tooltipPreset.Icon?.Show();
            }
        }

        private void AdjustIconSize()
        {
            // Falls back to the preset icon's own size when either stored dimension is 0 and the
            // icon has a UnitSize, then writes the stored size onto the icon. Example: stored 0x48
            // with a 40x40 preset icon gives 40x40 and drops the 48, while stored 32x48 stays
            // 32x48.
            if (tooltipPreset.Icon.UnitSize != null && (iconWidth == 0 || iconHeight == 0))
            {
                FluxLogger.InfoP("tooltipPreset.Icon.UnitSize :(%d1, %d2)", tooltipPreset.Icon.UnitSizeWidth, tooltipPreset.Icon.UnitSizeHeight);
                iconWidth = tooltipPreset.Icon.UnitSizeWidth;
                iconHeight = tooltipPreset.Icon.UnitSizeHeight;
            }
            tooltipPreset.Icon.UnitSizeWidth = iconWidth;
            tooltipPreset.Icon.UnitSizeHeight = iconHeight;
            FluxLogger.InfoP("tooltipPreset.Icon.Size :(%d1, %d2)", tooltipPreset.Icon.UnitSizeWidth, tooltipPreset.Icon.UnitSizeHeight);
        }

        private void UpdateComponent()
        {
            if (tooltipPreset.Label != null)
            {
                // Converts the label's natural pixel width to units and adds one unit, so a width
                // that converts to 57 units is laid out as 58.
                var textNaturalUnitSizeWidth = DisplayMetrics.Instance.PixelToUnit(textNaturalWidth)+1;
                // The icon branch is chosen by a non-empty icon url, not by visibility, so an icon
                // with a url counts toward the size even while hidden.
                if (!string.IsNullOrEmpty(tooltipPreset.Icon?.ResourceUrl))
                {
                    AdjustIconSize();
                    AdjustTooltipSize(true, textNaturalUnitSizeWidth);
                }
                else
                {
                    AdjustTooltipSize(false, textNaturalUnitSizeWidth);
                }
            }

            // Copies the root layout's size to the component before base.UpdateLayout, so the base
            // layout runs at the computed size; calling the base method directly avoids going back
            // through this class's size check.
            SizeWidth = tooltipPreset.RootLayout.SizeWidth;
            SizeHeight = tooltipPreset.RootLayout.SizeHeight;
            base.UpdateLayout();

            // The background is redrawn last, once the final size is known, using the arrow side
            // stored in arrowPosition.
            tooltipPreset.BackgroundShape.ArrowPosition = this.arrowPosition;
            tooltipPreset.BackgroundShape.UpdateBackground();
        }

        private void AdjustTooltipSize(bool icon, int textNaturalUnitSizeWidth)
        {

            var toolaLayoutPadding = tooltipPreset.TooltipLayout.LayoutParam.Padding;

            // Order matters: CalculateLayoutUnitSize sets min and max to the measured size, then
            // MaximumUnitSize and MinimumUnitSize replace them when present. Width is capped first
            // and raised second, so the minimum wins on conflict. Example: measured 500, maximum
            // 400 and minimum 100 give 400, while maximum 80 and minimum 100 give 100.
            CalculateLayoutUnitSize(icon, toolaLayoutPadding, textNaturalUnitSizeWidth);
            CalculateLayoutMaximumUnitSize();
            CalculateLayoutMinimumUnitSize();

            unitSizeWidth = unitSizeWidth > maximumUnitSizeWidth ? maximumUnitSizeWidth : unitSizeWidth;
            unitSizeWidth = unitSizeWidth < minimumUnitSizeWidth ? minimumUnitSizeWidth : unitSizeWidth;

            // Multiline handling is chosen by the preset's ToString text containing MultiLine.
            if (tooltipPreset.ToString().Contains("MultiLine"))
            {
                //Apply for multilinear component
                var textBoxWidth = unitSizeWidth - toolaLayoutPadding.Left - toolaLayoutPadding.Right;
                if (icon)
                {
                    textBoxWidth = textBoxWidth - tooltipPreset.Icon.UnitSizeWidth - tooltipPreset.TooltipLayout.LayoutParam.ItemGap;
                }
                // The label gets whatever width is left inside the clamped width. Example: width
                // 400, left and right padding 20 each, an icon 40 wide and a gap of 10 give
                // 400-20-20-40-10 = 310 for the label.
                tooltipPreset.Label.UnitSizeWidth = textBoxWidth;
                // Height is recomputed from the label's height after its width is set, replacing
                // the value from CalculateLayoutUnitSize.
                unitSizeHeight = toolaLayoutPadding.Top + toolaLayoutPadding.Bottom + tooltipPreset.Label.UnitSizeHeight;
                // use icon height for setting unitSizeHeight since label preset height has got smaller than icon height
                if (icon && iconHeight > tooltipPreset.Label.UnitSizeHeight)
                {
                    unitSizeHeight = unitSizeHeight - tooltipPreset.Label.UnitSizeHeight + iconHeight;
                }
                FluxLogger.InfoP("MultiLine textBoxWidth:%d1 LabelUnit:(%d2,%d3)", textBoxWidth, tooltipPreset.Label.UnitSizeWidth, tooltipPreset.Label.UnitSizeHeight);

            }
            // Height is clamped like width, but after the multiline recomputation so the limits
            // apply to the final height.
            unitSizeHeight = unitSizeHeight > maximumUnitSizeHeight ? maximumUnitSizeHeight : unitSizeHeight;
            unitSizeHeight = unitSizeHeight < minimumUnitSizeHeight ? minimumUnitSizeHeight : unitSizeHeight;

            // Only the root layout is resized here; UpdateComponent then copies this size to the
            // component.
            tooltipPreset.RootLayout.UnitSizeWidth = unitSizeWidth;
            tooltipPreset.RootLayout.UnitSizeHeight = unitSizeHeight;
        }

        /// <summary>
        /// Calculate unit size of tooltip layout.
        /// </summary>
        /// <param name="icon">Whether has icon component.</param>
        private void CalculateLayoutUnitSize(bool icon, Padding toolaLayoutPadding, int textNaturalUnitSizeWidth)
        {
            // Example: padding 24 left and right and 12 top and bottom, text 100 units, label 40
            // high, icon 32x48 and gap 8 give width 24+24+100+32+8 = 188 and height 12+12+40 = 64,
            // which becomes 64-40+48 = 72 since the icon is taller than the label.
            unitSizeWidth = toolaLayoutPadding.Left + toolaLayoutPadding.Right + textNaturalUnitSizeWidth;
            unitSizeHeight = toolaLayoutPadding.Top + toolaLayoutPadding.Bottom + tooltipPreset.Label.UnitSizeHeight;

            FluxLogger.InfoP("textNaturalUnitSizeWidth:%d1 LabelUnit:(%d2,%d3)", textNaturalUnitSizeWidth, tooltipPreset.Label.UnitSizeWidth, tooltipPreset.Label.UnitSizeHeight);

            if (icon)
            {
                // Width uses the icon's current UnitSizeWidth, which AdjustIconSize has just set
                // from iconWidth, while the height check uses the stored iconHeight.
                unitSizeWidth = unitSizeWidth + tooltipPreset.Icon.UnitSizeWidth + tooltipPreset.TooltipLayout.LayoutParam.ItemGap;
                // use icon height for setting unitSizeHeight since label preset height has got smaller than icon height
                if (iconHeight > tooltipPreset.Label.UnitSizeHeight)
                {
                    unitSizeHeight = unitSizeHeight - tooltipPreset.Label.UnitSizeHeight + iconHeight;
                }
            }
            // Min and max start equal to the measured size, so without MinimumUnitSize or
            // MaximumUnitSize the clamps in AdjustTooltipSize leave it unchanged.
            minimumUnitSizeWidth = maximumUnitSizeWidth = unitSizeWidth;
            minimumUnitSizeHeight = maximumUnitSizeHeight = unitSizeHeight;
            FluxLogger.InfoP("unitSize:(%d1 , %d2)", unitSizeWidth, unitSizeHeight);

        }

        /// <summary>
        /// Calculate maximum unit size of tooltip layout.
        /// </summary>
        private void CalculateLayoutMaximumUnitSize()
        {
            // Both cap dimensions are replaced together whenever the component has a
            // MaximumUnitSize.
            if (this.MaximumUnitSize != null)
            {
                FluxLogger.InfoP("maximumUnitSize:(%d1 , %d2) MaximumUnitSize (%d3,%d4)", maximumUnitSizeWidth, maximumUnitSizeHeight, this.MaximumUnitSize.Width, this.MaximumUnitSize.Height);
                maximumUnitSizeWidth = this.MaximumUnitSize.Width;
                maximumUnitSizeHeight = this.MaximumUnitSize.Height;

            }
        }

        /// <summary>
        /// Calculate minimun unit size of tooltip layout.
        /// </summary>
        private void CalculateLayoutMinimumUnitSize()
        {
            // Both floor dimensions are replaced together whenever the component has a
            // MinimumUnitSize.
            if (this.MinimumUnitSize != null)
            {
                FluxLogger.InfoP("minimumUnitSize:(%d1 , %d2) MinimumUnitSize (%d3,%d4)", minimumUnitSizeWidth, minimumUnitSizeHeight, this.MinimumUnitSize.Width, this.MinimumUnitSize.Height);
                minimumUnitSizeWidth = this.MinimumUnitSize.Width;
                minimumUnitSizeHeight = this.MinimumUnitSize.Height;
            }

        }
        private void UpdateTooltipPadding(ArrowImagePosition? arrowImagePosition)
        {
            // Rebuilds the layout padding from the preset's Start, End, Top and Bottom each time,
            // so extra space from a previous arrow side is dropped before one unit is added toward
            // the new arrow. Example: preset top 10 with TopCenter gives top 11, and switching to
            // LeftCenter resets top to 10 and makes left Start+1. A null position adds nothing.
            tooltipPreset.TooltipLayout.LayoutParam.Padding = new Padding((int)tooltipPreset.Padding.Start, (int)tooltipPreset.Padding.End, (int)tooltipPreset.Padding.Top, (int)tooltipPreset.Padding.Bottom);
            if (arrowImagePosition == ArrowImagePosition.TopLeft || arrowImagePosition == ArrowImagePosition.TopCenter || arrowImagePosition == ArrowImagePosition.TopRight)
            {
                tooltipPreset.TooltipLayout.LayoutParam.Padding.Top = (int)tooltipPreset.Padding.Top + 1;
            }
            else if (arrowImagePosition == ArrowImagePosition.LeftCenter)
            {
                tooltipPreset.TooltipLayout.LayoutParam.Padding.Left = (int)tooltipPreset.Padding.Start + 1;
            }
            else if (arrowImagePosition == ArrowImagePosition.RightCenter)
            {
                tooltipPreset.TooltipLayout.LayoutParam.Padding.Right = (int)tooltipPreset.Padding.End + 1;
            }
            else if (arrowImagePosition == ArrowImagePosition.BottomLeft || arrowImagePosition == ArrowImagePosition.BottomCenter || arrowImagePosition == ArrowImagePosition.BottomRight)
            {
                tooltipPreset.TooltipLayout.LayoutParam.Padding.Bottom = (int)tooltipPreset.Padding.Bottom + 1;
            }
        }
    }
}
