/*
 * Exposes a bottom-style image tile whose public bindable properties write their values into child
 * elements of the base class's imageTilePreset. Text and the image go to MainInfo, image, color,
 * size, content and property maps go to AdditionalInfo2, and pagination steps go to
 * AdditionalInfo3. Each change callback passes through a private property that casts the target
 * element to the type it expects, and does nothing when the element is missing or has another
 * type. Pagination is created and shown on demand, and only for one preset name. UpdateLayout and
 * the base-class size and style hooks adjust the optional bottom line, the transparent main info
 * area and the focus-dependent sizes.
 */
using System.ComponentModel;
using Tizen.NUI.Binding;
using Tizen.NUI.BaseComponents;
using Tizen.NUI;
using System.Collections.Generic;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// ImageTileBottom component class.<br />
    /// The ImageTileBottom Component is a Component that can have one main information(text, image).<br />
    /// It provides many color preset. Through this color preset, applications can be used to convey Importance, Status, Theme, and Selection.
    /// </summary>
    /// <since_tizen> 5 </since_tizen>
    public class ImageTileBottom : ImageTileBase
    {
        /// <summary>
        /// Bindable backing for SubImageResourceURL. The change callback pushes the new string
        /// through privateSubImageResourceURL into MainInfo. The default value creator reads it
        /// back from there, so before any set the value is whatever MainInfo already holds, or null
        /// without a MainInfo.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubImageResourceURLProperty = BindableProperty.Create(nameof(SubImageResourceURL), typeof(string), typeof(ImageTileBottom), default(string), propertyChanged: (bindable, oldValue, newValue) =>
        {
            // Each callback casts bindable to ImageTileBottom, because every property here is
            // registered with ImageTileBottom as its declaring type.
            ImageTileBottom linear = (ImageTileBottom)bindable;
            linear.privateSubImageResourceURL = (string)newValue;
        }
        , defaultValueCreator: (bindable) =>
        {
            ImageTileBottom linear = (ImageTileBottom)bindable;
            return linear.privateSubImageResourceURL;
        });

        /// <summary>
        /// Same write-through pattern as above, targeting MainInfo's base text.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty MainTextProperty = BindableProperty.Create(nameof(MainText), typeof(string), typeof(ImageTileBottom), default(string), propertyChanged: (bindable, oldValue, newValue) =>
        {
            ImageTileBottom linear = (ImageTileBottom)bindable;
            linear.privateMainText = (string)newValue;
        }
        , defaultValueCreator: (bindable) =>
        {
            ImageTileBottom linear = (ImageTileBottom)bindable;
            return linear.privateMainText;
        });

        /// <summary>
        /// Write-through for SubText1. It reaches a view only when MainInfo is a
        /// TextTileDoubleLine; with any other MainInfo type the callback changes nothing on screen.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubText1Property = BindableProperty.Create(nameof(SubText1), typeof(string), typeof(ImageTileBottom), default(string), propertyChanged: (bindable, oldValue, newValue) =>
        {
            ImageTileBottom linear = (ImageTileBottom)bindable;
            linear.privateSubText1 = (string)newValue;
        }
        , defaultValueCreator: (bindable) =>
        {
            ImageTileBottom linear = (ImageTileBottom)bindable;
            return linear.privateSubText1;
        });

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubText2Property = BindableProperty.Create(nameof(SubText2), typeof(string), typeof(ImageTileBottom), default(string), propertyChanged: (bindable, oldValue, newValue) =>
        {
            ImageTileBottom linear = (ImageTileBottom)bindable;
            linear.privateSubText2 = (string)newValue;
        }
        , defaultValueCreator: (bindable) =>
        {
            ImageTileBottom linear = (ImageTileBottom)bindable;
            return linear.privateSubText2;
        });

        /// <summary>
        /// SubText1_1, SubText1_2 and SubText2_1 apply only when MainInfo is a TextTileTripleLine.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubText1_1Property = BindableProperty.Create(nameof(SubText1_1), typeof(string), typeof(ImageTileBottom), default(string), propertyChanged: (bindable, oldValue, newValue) =>
        {
            ImageTileBottom linear = (ImageTileBottom)bindable;
            linear.privateSubText1_1 = (string)newValue;
        }
        , defaultValueCreator: (bindable) =>
        {
            ImageTileBottom linear = (ImageTileBottom)bindable;
            return linear.privateSubText1_1;
        });

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubText1_2Property = BindableProperty.Create(nameof(SubText1_2), typeof(string), typeof(ImageTileBottom), default(string), propertyChanged: (bindable, oldValue, newValue) =>
        {
            ImageTileBottom linear = (ImageTileBottom)bindable;
            linear.privateSubText1_2 = (string)newValue;
        }
        , defaultValueCreator: (bindable) =>
        {
            ImageTileBottom linear = (ImageTileBottom)bindable;
            return linear.privateSubText1_2;
        });

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SubText2_1Property = BindableProperty.Create(nameof(SubText2_1), typeof(string), typeof(ImageTileBottom), default(string), propertyChanged: (bindable, oldValue, newValue) =>
        {
            ImageTileBottom linear = (ImageTileBottom)bindable;
            linear.privateSubText2_1 = (string)newValue;
        }
        , defaultValueCreator: (bindable) =>
        {
            ImageTileBottom linear = (ImageTileBottom)bindable;
            return linear.privateSubText2_1;
        });


        /// <summary>
        /// The default value comes from isPaginationEnabled. The change callback has an effect only
        /// for the C_ImageTileBottom_06 preset; see privateStatePaginatioEnabled.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty StatePaginatioEnabledProperty = BindableProperty.Create(nameof(StatePaginatioEnabled), typeof(bool), typeof(ImageTileBottom), default(bool), propertyChanged: (bindable, oldValue, newValue) =>
        {
            ImageTileBottom linear = (ImageTileBottom)bindable;
            linear.privateStatePaginatioEnabled = (bool)newValue;
        }
        , defaultValueCreator: (bindable) =>
        {
            ImageTileBottom linear = (ImageTileBottom)bindable;
            return linear.privateStatePaginatioEnabled;
        });


        /// <summary>
        /// The pagination step properties have no default value creator and only setters. A step is
        /// forwarded only if AdditionalInfo3 already is a Pagination, and this code does not
        /// reapply it when pagination is created later. To take effect, steps must be set after
        /// pagination has been enabled.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty PaginationTotalStepProperty = BindableProperty.Create(nameof(PaginationTotalStep), typeof(int), typeof(ImageTileBottom), default(int), propertyChanged: (bindable, oldValue, newValue) =>
        {
            ImageTileBottom linear = (ImageTileBottom)bindable;
            linear.privatePaginationTotalStep = (int)newValue;
        }
        , defaultValueCreator: null);


        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty PaginationCurrentStepProperty = BindableProperty.Create(nameof(PaginationCurrentStep), typeof(int), typeof(ImageTileBottom), default(int), propertyChanged: (bindable, oldValue, newValue) =>
        {
            ImageTileBottom linear = (ImageTileBottom)bindable;
            linear.privatePaginationCurrentStep = (int)newValue;
        }
        , defaultValueCreator: null);


        /// <summary>
        /// Applies only when AdditionalInfo2 is an ImageTileBasic, and also resizes a layout
        /// element; see privateImageTileBasicUnitSize.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ImageTileBasicUnitSizeProperty = BindableProperty.Create(nameof(ImageTileBasicUnitSize), typeof(UnitSize), typeof(ImageTileBottom), default(UnitSize), propertyChanged: (bindable, oldValue, newValue) =>
        {
            ImageTileBottom linear = (ImageTileBottom)bindable;
            linear.privateImageTileBasicUnitSize = (UnitSize)newValue;
        }
        , defaultValueCreator: null);


        /// <summary>
        /// Forwarded to MainInfo when it exists; there is no getter, so the value cannot be read
        /// back through this class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TextTileMainTextHorizontalAlignmentProperty = BindableProperty.Create(nameof(TextTileMainTextHorizontalAlignment), typeof(HorizontalAlignment), typeof(ImageTileBottom), default(HorizontalAlignment), propertyChanged: (bindable, oldValue, newValue) =>
        {
            ImageTileBottom linear = (ImageTileBottom)bindable;
            linear.privateTextTileMainTextHorizontalAlignment = (HorizontalAlignment)newValue;
        }
        , defaultValueCreator: null);


        /// <summary>
        /// The image and the overlay color preset for AdditionalInfo2 both apply only when
        /// AdditionalInfo2 is an ImageTileBasic.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty AdditionalInfo2MainImageResourceURLProperty = BindableProperty.Create(nameof(AdditionalInfo2MainImageResourceURL), typeof(string), typeof(ImageTileBottom), default(string), propertyChanged: (bindable, oldValue, newValue) =>
        {
            ImageTileBottom linear = (ImageTileBottom)bindable;
            linear.privateAdditionalInfo2MainImageResourceURL = (string)newValue;
        }
        , defaultValueCreator: null);


        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty AdditionalInfo2MainImageThemeOverlayColorPresetProperty = BindableProperty.Create(nameof(AdditionalInfo2MainImageThemeOverlayColorPreset), typeof(string), typeof(ImageTileBottom), default(string), propertyChanged: (bindable, oldValue, newValue) =>
        {
            ImageTileBottom linear = (ImageTileBottom)bindable;
            linear.privateAdditionalInfo2MainImageThemeOverlayColorPreset = (string)newValue;
        }
        , defaultValueCreator: null);


        /// <summary>
        /// Content is placed into AdditionalInfo2 in one of two ways, depending on that element's
        /// type. A null value is ignored, so this property cannot clear existing content.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty AdditionalInfo2ContentProperty = BindableProperty.Create(nameof(AdditionalInfo2Content), typeof(ComponentBase), typeof(ImageTileBottom), default(ComponentBase), propertyChanged: (bindable, oldValue, newValue) =>
        {
            ImageTileBottom linear = (ImageTileBottom)bindable;
            linear.privateAdditionalInfo2Content = (ComponentBase)newValue;
        }
        , defaultValueCreator: null);


        /// <summary>
        /// Reads back from lineView, so tiles without a bottom line report false and ignore show or
        /// hide requests.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty LineViewVisibilityProperty = BindableProperty.Create(nameof(LineViewVisibility), typeof(bool), typeof(ImageTileBottom), default(bool), propertyChanged: (bindable, oldValue, newValue) =>
        {
            ImageTileBottom linear = (ImageTileBottom)bindable;
            linear.privateLineViewVisibility = (bool)newValue;
        }
        , defaultValueCreator: (bindable) =>
        {
            ImageTileBottom linear = (ImageTileBottom)bindable;
            return linear.privateLineViewVisibility;
        });


        /// <summary>
        /// The dictionary goes to the ImageTileBasic element found under the AdditionalInfo2 key;
        /// it has no effect when that element has another type.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ImageTileBasicPropertyMapProperty = BindableProperty.Create(nameof(ImageTileBasicPropertyMap), typeof(Dictionary<string, object>), typeof(ImageTileBottom), default(Dictionary<string, object>), propertyChanged: (bindable, oldValue, newValue) =>
        {
            ImageTileBottom linear = (ImageTileBottom)bindable;
            linear.privateImageTileBasicPropertyMap = (Dictionary<string, object>)newValue;
        }
        , defaultValueCreator: null);

        /// <summary>
        /// Internal pagination flag, changed only through privateStatePaginatioEnabled and read by
        /// ChangePaginationVisibility.
        /// </summary>
        private bool isPaginationEnabled;
        /// <summary>
        /// Set only by EnableTransparentBackgroundForMainInfo, and nothing here sets it back to
        /// false. While it is set, MainInfo's plane uses the transparent preset and the focused
        /// plate is shortened.
        /// </summary>
        private bool mainInfoTransparentBGEnabled = false;
        /// <summary>
        /// One-pixel bottom line; it stays null unless the preset is a CImageTileBottomBase with
        /// EnableBottomLine.
        /// </summary>
        private FluxView lineView = null;

        /// <summary>
        /// Create a ImageTileBottom Component.
        /// </summary>
        /// <param name="preset">ImageTileBottom preset name.</param>
        /// <since_tizen> 5 </since_tizen>
        public ImageTileBottom(string preset = "C_ImageTileBottom_01") : base(preset)
        {
            // Runs after the base constructor, so CreateLineView can read imageTilePreset.
            Initialize();
        }

        /// <summary>
        /// This method updates component's layout to the visual.<br />
        /// Once application changed component's visual property in child tree, Invoking this method makes the changes appear on component's visual.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public override void UpdateLayout()
        {
            // Skips the pass when the direction is unchanged and the tile has no positive size
            // yet, for example 0 by 200. A direction change still forces a full pass even at zero
            // size.
            if ((currentDirection == UIDirection) && (SizeWidth <= 0 || SizeHeight <= 0))
            {
                return;
            }
            // This tile's own children are updated first: the line is attached, the additional
            // info is widened and the pagination is laid out. The base layout runs last.
            UpdateTextTile();
            UpdateAdditionalInfoWidth();
            UpdatePaginationLayout();
            base.UpdateLayout();
        }

        /// <summary>
        /// Get or Set Sub-Image of ImageTileBottom.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public string SubImageResourceURL
        {
            get
            {
                return (string)GetValue(SubImageResourceURLProperty);
            }
            set
            {
                SetValue(SubImageResourceURLProperty, value);
            }
        }

        /// <summary>
        /// Set MainText of ImageTileBottom.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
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

        /// <summary>
        /// Set SubText1 of ImageTileBottom.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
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

        /// <summary>
        /// Set SubText2 of ImageTileBottom.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public string SubText2
        {
            get
            {
                return (string)GetValue(SubText2Property);
            }
            set
            {
                SetValue(SubText2Property, value);
            }
        }

        /// <summary>
        /// Set SubText1_1 of ImageTileBottom.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public string SubText1_1
        {
            get
            {
                return (string)GetValue(SubText1_1Property);
            }
            set
            {
                SetValue(SubText1_1Property, value);
            }
        }

        /// <summary>
        /// Set SubText1_2 of ImageTileBottom.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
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
        /// Set SubText2_1 of ImageTileBottom.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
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
        /// Get or Set StatePaginatioEnabled of ImageTileBottom.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public bool StatePaginatioEnabled
        {
            get
            {
                return (bool)GetValue(StatePaginatioEnabledProperty);
            }
            set
            {
                SetValue(StatePaginatioEnabledProperty, value);
            }
        }

        /// <summary>
        /// Set Pagination's TotalStep of ImageTileBottom.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public int PaginationTotalStep
        {
            // Setter only: the step cannot be read back through this class.
            set
            {
                SetValue(PaginationTotalStepProperty, value);
            }
        }

        /// <summary>
        /// Set Pagination's CurrentStep of ImageTileBottom.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public int PaginationCurrentStep
        {
            set
            {
                SetValue(PaginationCurrentStepProperty, value);
            }
        }

        /// <summary>
        /// UnitSize of AdditionInfo2.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public UnitSize ImageTileBasicUnitSize
        {
            set
            {
                SetValue(ImageTileBasicUnitSizeProperty, value);
            }
        }

        /// <summary>
        /// Set HorizontalAlignment of TextTile's MainText.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public HorizontalAlignment TextTileMainTextHorizontalAlignment
        {
            set
            {
                SetValue(TextTileMainTextHorizontalAlignmentProperty, value);
            }
        }

        /// <summary>
        /// Sets AdditionInfo2's Image.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public string AdditionalInfo2MainImageResourceURL
        {
            set
            {
                SetValue(AdditionalInfo2MainImageResourceURLProperty, value);
            }
        }

        /// <summary>
        /// Set ThemeOverlayColorPreset of AdditionInfo2.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public string AdditionalInfo2MainImageThemeOverlayColorPreset
        {
            set
            {
                SetValue(AdditionalInfo2MainImageThemeOverlayColorPresetProperty, value);
            }
        }

        /// <summary>
        /// Set Content of AdditionInfo2's.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public ComponentBase AdditionalInfo2Content
        {
            set
            {
                SetValue(AdditionalInfo2ContentProperty, value);
            }
        }

        /// <summary>
        /// Get or Set lineView's visibility
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public bool LineViewVisibility
        {
            get
            {
                return (bool)GetValue(LineViewVisibilityProperty);
            }
            set
            {
                SetValue(LineViewVisibilityProperty, value);
            }
        }

        /// <summary>
        /// Set ImageTileBasicPropertyMap of AdditionInfo2's Element.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public Dictionary<string, object> ImageTileBasicPropertyMap
        {
            set
            {
                SetValue(ImageTileBasicPropertyMapProperty, value);
            }
        }

        /// <summary>
        /// Despite the public name, this targets MainInfo's main image. Reads return null and
        /// writes are dropped when MainInfo is null.
        /// </summary>
        private string privateSubImageResourceURL
        {
            get
            {
                return imageTilePreset.MainInfo?.MainImageResourceURL;
            }
            set
            {
                if (imageTilePreset.MainInfo != null)
                {
                    imageTilePreset.MainInfo.MainImageResourceURL = value;
                }
            }
        }

        private string privateMainText
        {
            get
            {
                return imageTilePreset.MainInfo?.MainTextBase;
            }
            set
            {
                if (imageTilePreset.MainInfo != null)
                {
                    imageTilePreset.MainInfo.MainTextBase = value;
                }
            }
        }

        /// <summary>
        /// The as-cast both checks for and selects the double-line text tile. Any other MainInfo
        /// type returns null here and ignores writes.
        /// </summary>
        private string privateSubText1
        {
            get
            {
                TextTileDoubleLine textTileDoubleLine = imageTilePreset.MainInfo as TextTileDoubleLine;
                if (textTileDoubleLine != null)
                {
                    return textTileDoubleLine.SubText1;
                }
                return null;
            }
            set
            {
                TextTileDoubleLine textTileDoubleLine = imageTilePreset.MainInfo as TextTileDoubleLine;
                if (textTileDoubleLine != null)
                {
                    textTileDoubleLine.SubText1 = value;
                }
            }
        }

        private string privateSubText2
        {
            get
            {
                TextTileDoubleLine textTileDoubleLine = imageTilePreset.MainInfo as TextTileDoubleLine;
                if (textTileDoubleLine != null)
                {
                    return textTileDoubleLine.SubText2;
                }
                return null;
            }
            set
            {
                TextTileDoubleLine textTileDoubleLine = imageTilePreset.MainInfo as TextTileDoubleLine;
                if (textTileDoubleLine != null)
                {
                    textTileDoubleLine.SubText2 = value;
                }
            }
        }

        /// <summary>
        /// Triple-line counterpart: SubText1_1, SubText1_2 and SubText2_1 are read from and written
        /// to a TextTileTripleLine only.
        /// </summary>
        private string privateSubText1_1
        {
            get
            {
                TextTileTripleLine textTileTripleLine = imageTilePreset.MainInfo as TextTileTripleLine;
                if (textTileTripleLine != null)
                {
                    return textTileTripleLine.SubText1_1;
                }
                return null;
            }
            set
            {
                TextTileTripleLine textTileTripleLine = imageTilePreset.MainInfo as TextTileTripleLine;
                if (textTileTripleLine != null)
                {
                    textTileTripleLine.SubText1_1 = value;
                }
            }
        }

        private string privateSubText1_2
        {
            get
            {
                TextTileTripleLine textTileTripleLine = imageTilePreset.MainInfo as TextTileTripleLine;
                if (textTileTripleLine != null)
                {
                    return textTileTripleLine.SubText1_2;
                }
                return null;
            }
            set
            {
                TextTileTripleLine textTileTripleLine = imageTilePreset.MainInfo as TextTileTripleLine;
                if (textTileTripleLine != null)
                {
                    textTileTripleLine.SubText1_2 = value;
                }
            }
        }

        private string privateSubText2_1
        {
            get
            {
                TextTileTripleLine textTileTripleLine = imageTilePreset.MainInfo as TextTileTripleLine;
                if (textTileTripleLine != null)
                {
                    return textTileTripleLine.SubText2_1;
                }
                return null;
            }
            set
            {
                TextTileTripleLine textTileTripleLine = imageTilePreset.MainInfo as TextTileTripleLine;
                if (textTileTripleLine != null)
                {
                    textTileTripleLine.SubText2_1 = value;
                }
            }
        }

        private bool privateStatePaginatioEnabled
        {
            get
            {
                return isPaginationEnabled;
            }
            set
            {
                // Only the C_ImageTileBottom_06 preset supports pagination, and an unchanged value
                // is ignored. For example, setting true twice runs UpdatePaginationEnabled once.
                if (presetName != "C_ImageTileBottom_06" || isPaginationEnabled == value)
                {
                    return;
                }

                // The flag is updated before UpdatePaginationEnabled because
                // ChangePaginationVisibility reads it to choose between show and hide.
                isPaginationEnabled = value;
                UpdatePaginationEnabled();
            }
        }

        private int privatePaginationTotalStep
        {
            set
            {
                // Does nothing until CreatePagination has made AdditionalInfo3, or when
                // AdditionalInfo3 is not a Pagination.
                Pagination pagination = imageTilePreset.AdditionalInfo3 as Pagination;
                if (pagination != null)
                {
                    pagination.TotalStep = value;
                }
            }
        }

        private int privatePaginationCurrentStep
        {
            set
            {
                Pagination pagination = imageTilePreset.AdditionalInfo3 as Pagination;
                if (pagination != null)
                {
                    pagination.CurrentStep = value;
                }
            }
        }

        private UnitSize privateImageTileBasicUnitSize
        {
            set
            {
                // Ignored unless AdditionalInfo2 is an ImageTileBasic; in that case both the tile
                // and its layout element are resized.
                ImageTileBasic imageTileBasic = imageTilePreset.AdditionalInfo2 as ImageTileBasic;
                if (imageTileBasic != null)
                {
                    imageTileBasic.UnitSize = value;
                    // The Layout element found under this key gets a Reserved height policy, and
                    // its unit height is set to the new height, so it matches the ImageTileBasic.
                    Layout layout = GetElement("1-2-1") as Layout;
                    if (layout != null)
                    {
                        layout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
                        layout.UnitSizeHeight = value.Height;
                    }
                }
            }
        }

        private HorizontalAlignment privateTextTileMainTextHorizontalAlignment
        {
            set
            {
                // Dropped when the preset has no MainInfo.
                if (imageTilePreset.MainInfo != null)
                {
                    imageTilePreset.MainInfo.MainTextHorizontalAlignment = value;
                }
            }
        }

        private string privateAdditionalInfo2MainImageResourceURL
        {
            set
            {
                // Ignored unless AdditionalInfo2 is an ImageTileBasic.
                ImageTileBasic imageTileBasic = imageTilePreset.AdditionalInfo2 as ImageTileBasic;
                if (imageTileBasic != null)
                {
                    imageTileBasic.MainImageResourceURL = value;
                }
            }
        }

        private string privateAdditionalInfo2MainImageThemeOverlayColorPreset
        {
            set
            {
                ImageTileBasic imageTileBasic = imageTilePreset.AdditionalInfo2 as ImageTileBasic;
                if (imageTileBasic != null)
                {
                    imageTileBasic.MainImageThemeOverlayColorPreset = value;
                }
            }
        }

        private ComponentBase privateAdditionalInfo2Content
        {
            set
            {
                // Null is skipped, so existing content cannot be removed through this property.
                if (value != null)
                {
                    // An ImageTileBasic at AdditionalInfo2 takes the content through its own
                    // property; any other element gets the component added as a plain child.
                    ImageTileBasic imageTileBasic = GetElement("AdditionalInfo2") as ImageTileBasic;
                    if (imageTileBasic != null)
                    {
                        imageTileBasic.AdditionalInfo2Content = value;
                    }
                    else
                    {
                        // The container is switched to propagate state when the added content has
                        // propagation enabled; nothing here switches it back off.
                        if (value.EnablePropagateState)
                        {
                            ((ComponentBase)GetElement("AdditionalInfo2")).EnablePropagateState = true;
                        }
                        GetElement("AdditionalInfo2").Add(value);
                    }
                }
            }
        }

        private bool privateLineViewVisibility
        {
            get
            {
                // Reports false when no line exists.
                return lineView == null ? false : lineView.Visibility;
            }
            set
            {
                // The null-conditional calls make show and hide do nothing for presets without a
                // bottom line.
                if (value)
                {
                    lineView?.Show();
                }
                else
                {
                    lineView?.Hide();
                }
            }
        }

        private Dictionary<string, object> privateImageTileBasicPropertyMap
        {
            set
            {
                // Unlike the other AdditionalInfo2 setters, this looks the element up by key
                // through GetElement instead of reading imageTilePreset.AdditionalInfo2.
                ImageTileBasic imageTileBasic = GetElement("AdditionalInfo2") as ImageTileBasic;
                if (imageTileBasic != null)
                {
                    imageTileBasic.SetProperty(value);
                }
            }
        }

        /// <summary>
        /// Enable main info's transparent background.
        /// </summary>
        /// <param name="mainTextColorPreset">main text color preset</param>
        /// <param name="subTextColorPreset">sub text color preset</param>
        /// <since_tizen> 5 </since_tizen>
        public void EnableTransparentBackgroundForMainInfo(string mainTextColorPreset = "CP_Info1100A", string subTextColorPreset = "CP_Info180A")
        {
            // The flag is set before restyling because UpdateMainInfoAreaStyle and
            // UpdateRectUIPlateSize read it. The text colors are then switched to the given
            // presets, which default to CP_Info1100A and CP_Info180A.
            mainInfoTransparentBGEnabled = true;
            UpdateMainInfoAreaStyle();
            if (imageTilePreset.MainInfo != null)
            {
                imageTilePreset.MainInfo.ChangeTextColorPreset(mainTextColorPreset, subTextColorPreset);
            }
            FluxLogger.InfoP();
        }

        protected override void Dispose(DisposeTypes type)
        {
            // A repeated disposal returns at once.
            if (disposed != false)
            {
                return;
            }

            // Only explicit disposal releases the line view: its color-chip mapping is removed
            // first, and then the view is destroyed.
            if (type == DisposeTypes.Explicit)
            {
                ThemeHelper.Instance.UnMapColorChip(lineView, "BackgroundColor");
                DestroyUtility.DestroyView<FluxView>(ref lineView);
            }

            base.Dispose(type);
        }

        internal override void UpdateMainInfoAreaStyle()
        {
            // A tile that already has a transparent background keeps its presets unchanged.
            if (HasTransparentBG())
            {
                return;
            }
            // Restyling applies only when MainInfo shows on focus only or was made transparent
            // explicitly.
            if (imageTilePreset.MainInfo != null && (visibleMainInfoOnFocusedStateOnly || mainInfoTransparentBGEnabled))
            {
                if (mainInfoTransparentBGEnabled)
                {
                    imageTilePreset.MainInfo.ThemeColor[PlaneThemeColor].ColorPreset = "CP_Internal_ImageTileTransparentBG";
                }
                else
                {
                    // MainInfo copies the tile's plane preset before the next line overwrites the
                    // tile's own preset. Reversing these two steps would hand MainInfo the
                    // transparent preset.
                    imageTilePreset.MainInfo.ThemeColor[PlaneThemeColor].ColorPreset = this.ThemeColor[PlaneThemeColor].ColorPreset;
                }
                // In both branches the tile's own plane ends up with the transparent preset.
                this.ThemeColor[PlaneThemeColor].ColorPreset = "CP_Internal_ImageTileTransparentBG";
            }
        }

        internal override void UpdateRectUIPlateSize()
        {
            if (commonUIplate == null)
            {
                return;
            }
            // The plate starts from the tile's full unit size on every call, so an earlier
            // reduction is not carried over.
            commonUIplate.UnitSizeWidth = UnitSizeWidth;
            commonUIplate.UnitSizeHeight = UnitSizeHeight;

            // When the tile is focused and main info is transparent, the plate leaves out
            // MainInfo's height. Example: a plate 10 units high and a MainInfo 3 units high give
            // 7. If MainInfo were 10 units or more, the difference would not be positive and the
            // full height stays.
            if (mainInfoTransparentBGEnabled && Focused && imageTilePreset.MainInfo != null)
            {
                float height = commonUIplate.UnitSize.Height - imageTilePreset.MainInfo.UnitSize.Height;

                commonUIplate.UnitSize.Height = height > 0 ? (int) height : commonUIplate.UnitSize.Height;
            }
        }

        internal override void UpdateInnerLineSize()
        {
            if (innerLine == null)
            {
                return;
            }
            // The inner line is reset to the tile's full pixel size first. It is then shortened
            // when MainInfo shows on focus only and the tile is unfocused.
            innerLine.SizeWidth = SizeWidth;
            innerLine.SizeHeight = SizeHeight;
            if (visibleMainInfoOnFocusedStateOnly && !Focused && imageTilePreset.MainInfo != null)
            {
                // Example: a tile 400 px high with a MainInfo 120 px high gives 280. The cast
                // drops fractions, and a result that is not positive keeps the full height.
                int height = (int)(SizeHeight - imageTilePreset.MainInfo.SizeHeight);

                innerLine.SizeHeight = height > 0 ? height : SizeHeight;
            }
        }

        private void Initialize()
        {
            // Pagination starts off. privateStatePaginatioEnabled compares against this flag, so
            // the first true on the pagination preset triggers creation.
            isPaginationEnabled = false;
            CreateLineView();
        }

        private void CreateLineView()
        {
            // The line exists only for bottom presets that ask for it. It is 1 px high, fills the
            // parent's width and takes its background from a theme color chip, which Dispose
            // unmaps.
            CImageTileBottomBase imageTileBottom = imageTilePreset as CImageTileBottomBase;
            if (imageTileBottom != null)
            {
                if (imageTileBottom.EnableBottomLine)
                {
                    lineView = new FluxView()
                    {
                        SizeHeight = 1,
                        WidthResizePolicy = ResizePolicyType.FillToParent,
                    };
                    ThemeHelper.Instance.MapColorChip(lineView, "BackgroundColor", "CC_Basic220");
                }
            }
        }

        private void UpdatePaginationEnabled()
        {
            // Order matters: the element must exist before its width is set, and have its width
            // before it is shown and laid out. Disabling reaches this method only after an earlier
            // enable, so the element already exists by then.
            CreatePagination();
            UpdatePaginationWidth();
            ChangePaginationVisibility();
        }

        private void UpdateTextTile()
        {
            if (imageTilePreset.MainInfo == null)
            {
                return;
            }

            CImageTileBottomBase imageTileBottom = imageTilePreset as CImageTileBottomBase;
            if (imageTileBottom != null)
            {
                if (imageTileBottom.EnableBottomLine)
                {
                    // The line view is attached to MainInfo during layout, not at construction.
                    imageTilePreset.MainInfo.Add(lineView);
                }
            }
        }

        private void UpdatePaginationLayout()
        {
            Pagination pagination = imageTilePreset.AdditionalInfo3 as Pagination;
            if (pagination != null)
            {
                // Layout is refreshed only when AdditionalInfo3 is a Pagination.
                pagination.UpdateLayout();
            }
        }

        private void CreatePagination()
        {
            // Created at most once; later enables reuse the existing element.
            if (imageTilePreset.AdditionalInfo3 == null)
            {
                imageTilePreset.CreateAdditionalInfoElement("AdditionalInfo3");
            }
        }

        private void UpdatePaginationWidth()
        {
            // The pagination width follows the additional area's pixel width from the base class.
            // This reads AdditionalInfo3 directly, so it requires CreatePagination to have
            // produced that element.
            imageTilePreset.AdditionalInfo3.SizeWidth = (float)GetAdditionAreaPixelWidth();
        }

        private void ChangePaginationVisibility()
        {
            Pagination pagination = imageTilePreset.AdditionalInfo3 as Pagination;
            if (pagination != null)
            {
                if (isPaginationEnabled)
                {
                    // After showing, the additional area, when present, is laid out first and the
                    // pagination itself second.
                    pagination.Show();
                    imageTilePreset.AdditionalArea?.UpdateLayout();
                    pagination.UpdateLayout();
                }
                else
                {
                    pagination.Hide();
                }
            }
        }
    }
}
