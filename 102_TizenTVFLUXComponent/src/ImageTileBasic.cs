/*
 * Image tile that can draw its plane colour on a separate background plate and forwards three
 * bindable properties to that plate or to the preset's main image. InitializeComponent takes the
 * plate from a CImageTileBasic03 preset and clears enableUIPlate before the base initializes.
 * After that, GetPlaneColor and SetPlaneColor use the plate whenever it exists. Each bindable
 * property's change callback casts the owner and calls a private setter, which does nothing while
 * its target is null. UpdateLayout can skip work for an empty size and otherwise refreshes the
 * additional-info width before the base layout.
 */
using Tizen.NUI;
using Tizen.NUI.Binding;
using System.ComponentModel;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// This class displays an image on a tile.
    /// </summary>
    public class ImageTileBasic : ImageTileBase
    {
        /// <summary>
        /// background Plate
        /// </summary>
        private UIPlate Background = null;

        /// <summary>
        /// ImageTileBasic constructor
        /// </summary>
        /// <param name="preset">Preset</param>
        public ImageTileBasic(string preset = "C_ImageTileBasic_01") : base(preset)
        {
            // Initialize has an empty body, so nothing is added here beyond what the base
            // constructor does.
            Initialize();
        }

        /// <summary>
        /// Update Layout
        /// </summary>
        public override void UpdateLayout()
        {
            // Layout is skipped only when the direction is unchanged and a dimension is not
            // positive, e.g. width 0 with the same direction; a direction change still runs layout
            // at zero size.
            if (currentDirection == UIDirection && (SizeWidth <= 0 || SizeHeight <= 0))
            {
                return;
            }

            // The additional-info width is recomputed first, and only then does the base layout
            // run.
            UpdateAdditionalInfoWidth();

            base.UpdateLayout();
        }

        /// <summary>
        /// Background plate type
        /// </summary>
        public string BackgroundPlateType
        {
            get
            {
                // Until a value is set, the getter yields the result of defaultValueCreator, which
                // is the plate's current type or null when there is no plate.
                return (string)GetValue(BackgroundPlateTypeProperty);
            }
            set
            {
                SetValue(BackgroundPlateTypeProperty, value);
            }
        }

        /// <summary>
        /// Whether to use overlay color.
        /// If set to true, the color specified by ThemeOverlayColorPreset property is overlaid on the main image.
        /// </summary>
        public bool MainImageUseOverlayColor
        {
            // Write-only; the change callback passes the value to the main image held by
            // imageTilePreset.
            set
            {
                SetValue(MainImageUseOverlayColorProperty, value);
            }
        }

        /// <summary>
        /// Overlay color
        /// </summary>
        public string MainImageThemeOverlayColorPreset
        {
            // Write-only; the change callback passes the preset name to the main image's
            // ThemeOverlayColorPreset.
            set
            {
                SetValue(MainImageThemeOverlayColorPresetProperty, value);
            }
        }

        private string privateBackgroundPlateType
        {
            get
            {
                // Returns null when no background plate was taken from the preset.
                return Background?.PlateType;
            }
            set
            {
                // Background is assigned only in InitializeComponent, so for presets other than
                // CImageTileBasic03 the value is kept in the bindable store but never reaches a
                // plate.
                if (Background != null)
                {
                    Background.PlateType = value;
                }
            }
        }

        private bool privateMainImageUseOverlayColor
        {
            set
            {
                // If the preset has no main image, the flag is dropped and is not reapplied later.
                if (imageTilePreset.MainImage != null)
                {
                    imageTilePreset.MainImage.UseOverlayColor = value;
                }
            }
        }

        private string privateMainImageThemeOverlayColorPreset
        {
            set
            {
                // The same null guard applies here, so a preset without a main image ignores the
                // overlay preset.
                if (imageTilePreset.MainImage != null)
                {
                    imageTilePreset.MainImage.ThemeOverlayColorPreset = value;
                }
            }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="type">DisposeTypes</param>
        protected override void Dispose(DisposeTypes type)
        {
            // A second Dispose call returns early and does not reach the base again.
            if (disposed)
            {
                return;
            }

            base.Dispose(type);
        }

        /// <summary>
        /// Background and enableUIPlate are set before the base call, so both are already in place
        /// when base initialization runs with this preset.
        /// </summary>
        internal override void InitializeComponent(PresetBase preset)
        {
            if (preset is CImageTileBasic03 imageTileInfo)
            {
                Background = imageTileInfo.Background;
                enableUIPlate = false;
            }

            base.InitializeComponent(preset);
        }

        internal override Color GetPlaneColor()
        {
            // The plate is used only when enableUIPlate is false and a plate exists; any other
            // case falls back to the base colour.
            if (!enableUIPlate && Background != null)
            {
                return Background.PlaneColorInternal;
            }
            return base.GetPlaneColor();
        }

        internal override void SetPlaneColor(Color color)
        {
            // Writes follow the same rule as GetPlaneColor, so a read after a write returns the
            // colour from the same place.
            if (!enableUIPlate && Background != null)
            {
                Background.PlaneColorInternal = color;
            }
            else
            {
                base.SetPlaneColor(color);
            }
        }

        private void Initialize()
        {
        }

        /// <summary>
        /// The bindable property of the BackgroundPlateType property.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public static readonly BindableProperty BackgroundPlateTypeProperty = BindableProperty.Create(nameof(BackgroundPlateType), typeof(string), typeof(ImageTileBasic), default(string), BindingMode.OneWay,
                                                                                                      propertyChanged: (bindable, oldValue, newValue) =>
                                                                                                      {
                                                                                                          // The cast holds because this property is registered
                                                                                                          // with ImageTileBasic as its owner type.
                                                                                                          ImageTileBasic image = (ImageTileBasic)bindable;
                                                                                                          image.privateBackgroundPlateType = (string)newValue;
                                                                                                      },
                                                                                                      defaultValueCreator: (bindable) =>
                                                                                                      {
                                                                                                          // Reads the live plate type, so the default follows
                                                                                                          // whatever the plate reports at first access.
                                                                                                          ImageTileBasic image = (ImageTileBasic)bindable;
                                                                                                          return image.privateBackgroundPlateType;
                                                                                                      });

        /// <summary>
        /// The bindable property of the MainImageUseOverlayColor property.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public static readonly BindableProperty MainImageUseOverlayColorProperty = BindableProperty.Create(nameof(MainImageUseOverlayColor), typeof(bool), typeof(ImageTileBasic), default(bool), BindingMode.OneWay,
                                                                                                      propertyChanged: (bindable, oldValue, newValue) =>
                                                                                                      {
                                                                                                          // The new value is unboxed to bool and applied
                                                                                                          // through the main-image null guard.
                                                                                                          ImageTileBasic image = (ImageTileBasic)bindable;
                                                                                                          image.privateMainImageUseOverlayColor = (bool)newValue;
                                                                                                          });

        /// <summary>
        /// The bindable property of the MainImageThemeOverlayColorPreset property.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public static readonly BindableProperty MainImageThemeOverlayColorPresetProperty = BindableProperty.Create(nameof(MainImageThemeOverlayColorPreset), typeof(string), typeof(ImageTileBasic), default(string), BindingMode.OneWay,
                                                                                                      propertyChanged: (bindable, oldValue, newValue) =>
                                                                                                      {
                                                                                                          // The new preset string is applied through the
                                                                                                          // main-image null guard; null is passed on as is.
                                                                                                          ImageTileBasic image = (ImageTileBasic)bindable;
                                                                                                          image.privateMainImageThemeOverlayColorPreset = (string)newValue;
                                                                                                      });
    }
}
