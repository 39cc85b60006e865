/*
 * Builds a TV plate component from up to three stacked PlateShape children (an optional far
 * shadow, an optional near shadow and the main plate) plus an optional vector strip for an inner
 * shadow. Public bindable properties store their values through private setters that keep the
 * backing fields and the child shapes in step. Plate type and radius are pushed to every existing
 * shape, and enabling a shadow creates and re-stacks it. InitializeComponent creates the shapes
 * from a UIPlatePreset, and the type and radius setters dereference mainPlate, so they rely on it
 * having run. Size, type and high-contrast changes pass through RedrawShape, UpdateGeometry and
 * UpdateHighcontrastVisual, which apply pixel offsets and hide shadows under high contrast.
 */
using System;
using System.ComponentModel;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using Tizen.TV.UIFW.UIConfig;
using FluxView = Tizen.NUI.BaseComponents.View;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// UIPlate class works with several superimposed planes.
    /// </summary>
    public class UIPlate : Component
    {
        /// <summary>
        /// The plate shapes (PlateType), as the ViewPlugin Home tiles (139) name them.
        /// </summary>
        public static class Type
        {
            /// <summary>
            /// Only RoundRect is remapped (to Rect) by the plate-type setter when
            /// UIConfig.IsFullSmart is false; Round alone selects the round shadow offsets, and
            /// every other value uses the rectangular ones.
            /// </summary>
            public const string Rect = "Rect";
            public const string Round = "Round";
            public const string RoundRect = "RoundRect";
        }

        /// <summary>
        /// ThemeColor desciption.
        /// </summary>
        public const string Shadow1ThemeColor = "Shadow1PlaneColor";

        /// <summary>
        /// ThemeColor desciption.
        /// </summary>
        public const string Shadow2ThemeColor = "Shadow2PlaneColor";

        /// <summary>
        /// ThemeColor desciption.
        /// </summary>
        public const string StrokeThemeColor = "BackgroundStrokeColor";

        /// <summary>
        /// ThemeColor desciption.
        /// </summary>
        public const string InnerShadowThemeColor = "InnerShadowColor";

        /// <summary>
        /// Defines the Background Stroke Color Visible
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty BackgroundStrokeColorVisibleProperty =
            BindableProperty.Create(nameof(BackgroundStrokeColorVisible), typeof(bool), typeof(UIPlate), defaultValue: false,
            defaultValueCreator: bindable =>
            {
                // The default value is read from the instance's own backing field, so before any
                // SetValue the property reports the component's live state rather than the
                // declared default.
                var uiplate = (UIPlate)bindable;
                return uiplate.privateBackgroundStrokeColorVisible;
            }, propertyChanged: (bindable, oldValue, newValue) =>
            {
                // Each change is forwarded to the matching private property, whose setter updates
                // the field and the child shapes; the same pattern is used by every bindable
                // property below.
                var uiplate = (UIPlate)bindable;
                uiplate.privateBackgroundStrokeColorVisible = (bool)newValue;
            });

        /// <summary>
        /// Defines the Shadow1&apos;s Enable
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty Shadow1EnableProperty =
            BindableProperty.Create(nameof(Shadow1Enable), typeof(bool), typeof(UIPlate), defaultValue: false,
            defaultValueCreator: bindable =>
            {
                var uiplate = (UIPlate)bindable;
                return uiplate.privateShadow1Enable;
            }, propertyChanged: (bindable, oldValue, newValue) =>
            {
                var uiplate = (UIPlate)bindable;
                uiplate.privateShadow1Enable = (bool)newValue;
            });

        /// <summary>
        /// Defines the Shadow2&apos;s Enable
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty Shadow2EnableProperty =
            BindableProperty.Create(nameof(Shadow2Enable), typeof(bool), typeof(UIPlate), defaultValue: false,
            defaultValueCreator: bindable =>
            {
                var uiplate = (UIPlate)bindable;
                return uiplate.privateShadow2Enable;
            }, propertyChanged: (bindable, oldValue, newValue) =>
            {
                var uiplate = (UIPlate)bindable;
                uiplate.privateShadow2Enable = (bool)newValue;
            });

        /// <summary>
        /// Defines the Shadow1&apos;s Visible
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty Shadow1VisibleProperty =
        BindableProperty.Create(nameof(Shadow1Visible), typeof(bool), typeof(UIPlate), defaultValue: false,
        defaultValueCreator: bindable =>
        {
            var uiplate = (UIPlate)bindable;
            return uiplate.privateShadow1Visible;
        }, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var uiplate = (UIPlate)bindable;
            uiplate.privateShadow1Visible = (bool)newValue;
        });

        /// <summary>
        /// Defines the Shadow2&apos;s Visible
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty Shadow2VisibleProperty =
            BindableProperty.Create(nameof(Shadow2Visible), typeof(bool), typeof(UIPlate), defaultValue: false,
            defaultValueCreator: bindable =>
            {
                var uiplate = (UIPlate)bindable;
                return uiplate.privateShadow2Visible;
            }, propertyChanged: (bindable, oldValue, newValue) =>
            {
                var uiplate = (UIPlate)bindable;
                uiplate.privateShadow2Visible = (bool)newValue;
            });

        /// <summary>
        /// Defines the Plate Type
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty PlateTypeProperty =
            BindableProperty.Create(nameof(PlateType), typeof(string), typeof(UIPlate),
            defaultValueCreator: bindable =>
            {
                // No declared default here, so until PlateType is set the getter returns the
                // plateType field, which starts as "Rect" and is replaced by the preset's type in
                // InitializeComponent.
                var uiplate = (UIPlate)bindable;
                return uiplate.privatePlateType;
            }, propertyChanged: (bindable, oldValue, newValue) =>
            {
                var uiplate = (UIPlate)bindable;
                uiplate.privatePlateType = (string)newValue;
            });

        /// <summary>
        /// Defines the Plane Image Resource URL
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty PlaneImageResourceURLProperty =
            BindableProperty.Create(nameof(PlaneImageResourceURL), typeof(string), typeof(UIPlate),
            defaultValueCreator: bindable =>
            {
                var uiplate = (UIPlate)bindable;
                return uiplate.privatePlaneImageResourceURL;
            }, propertyChanged: (bindable, oldValue, newValue) =>
            {
                var uiplate = (UIPlate)bindable;
                uiplate.privatePlaneImageResourceURL = (string)newValue;
            });

        /// <summary>
        /// Defines the Unit Radius
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty UnitRadiusProperty =
            BindableProperty.Create(nameof(UnitRadius), typeof(int), typeof(UIPlate), defaultValue: 0,
            defaultValueCreator: bindable =>
            {
                var uiplate = (UIPlate)bindable;
                return uiplate.privateUnitRadius;
            }, propertyChanged: (bindable, oldValue, newValue) =>
            {
                // The private setter clamps negative values before they are cast to uint for the
                // shapes.
                var uiplate = (UIPlate)bindable;
                uiplate.privateUnitRadius = (int)newValue;
            });

        /// <summary>
        /// Static and shared by all instances; the internal constructor sets it before base
        /// construction and resets it to false afterwards, and InitializeComponent copies it into
        /// the preset.
        /// </summary>
        internal static bool ShaderRoundCorner = false;

        private VectorPrimitiveView innerShadowView;

        private bool enableInnerShadow;

        private string plateType = "Rect";

        /// <summary>
        /// Stays null until InitializeComponent runs with a UIPlatePreset; it is created last, so
        /// it sits above both shadows.
        /// </summary>
        private PlateShape mainPlate = null;

        private string planeImageResourceURL = null;

        /// <summary>
        /// Radius in UI units; UpdateInnerShadow converts it to pixels by multiplying by
        /// DisplayMetrics.Instance.PPU.
        /// </summary>
        private int plateRadius = UIConfig.UIRadius;

        private bool strokeEnabled = false;

        private bool focusedStateStrokeEnabled = false;

        private readonly int minRadius = 0;

        private PlateShape shadow1Plate = null;
        private PlateShape shadow2Plate = null;

        private bool shadow1Visible = false;
        private bool shadow2Visible = false;

        /// <summary>
        /// Both default to true, so InitializeComponent creates both shadows unless touch pointing
        /// mode clears these flags first.
        /// </summary>
        private bool shadow1Enable = true;
        private bool shadow2Enable = true;

        /// <summary>
        /// A third condition for showing shadows, combined in UpdateShadowVisible with the
        /// requested visibility and high contrast being off.
        /// </summary>
        private bool uIEffectShadowEnable = true;

        /// <summary>
        /// Size offsets are added to the component's size, and position offsets become the shape's
        /// position; the Round variants replace these four when plateType is "Round".
        /// </summary>
        private readonly Vector2 shadow1SizeOffset = new Vector2(3f, 0f);
        private readonly Vector2 shadow1PositionOffset = new Vector2(0f, 5f);
        private readonly Vector2 shadow2SizeOffset = new Vector2(6f, 5f);
        private readonly Vector2 shadow2PositionOffset = new Vector2(0f, 5f);
        private readonly Vector2 shadow1SizeOffsetRound = new Vector2(3f, 3f);
        private readonly Vector2 shadow1PositionOffsetRound = new Vector2(0f, 3f);
        private readonly Vector2 shadow2SizeOffsetRound = new Vector2(7f, 7f);
        private readonly Vector2 shadow2PositionOffsetRound = new Vector2(0f, 4f);

        private bool innerShadowVisible = true;
        /// <summary>
        /// Multiplying a degree count by this factor (about π/180) gives radians, which is how the
        /// inner shadow arcs express their angles.
        /// </summary>
        private readonly float innerShadowDegrees = 0.017453292f;
        /// <summary>
        /// Vertical distance between the outer and inner edge of the inner shadow path, so the
        /// drawn band is this many pixels tall.
        /// </summary>
        private readonly int innerShadowOffset = 3;
        /// <summary>
        /// Null until set through InnerShadowColor or the InnerShadowColor theme entry;
        /// UpdateInnerShadow fills with whatever value is here.
        /// </summary>
        private Color innerShadowColor = null;
        /// <summary>
        /// Compared against the current size in UIPlateSizeChanged; no shown code writes to it, so
        /// it stays 0 by 0.
        /// </summary>
        private readonly Size2D preSize = new Size2D(0, 0);

        /// <summary>
        /// Constructor of the UIPlate class.
        /// </summary>
        public UIPlate() : base("I_UIPlate", null)
        {
            Initialize();
        }

        /// <summary>
        /// The base constructor argument is computed by SetShaderRoundCorner, so the static flag
        /// holds the caller's value while base construction runs, and it is cleared afterwards so
        /// instances built later start from false.
        /// </summary>
        internal UIPlate(string presetName, bool shaderRoundCorner = false) : base(SetShaderRoundCorner(presetName, shaderRoundCorner), null)
        {
            Initialize();
            ShaderRoundCorner = false;
        }

        private static string SetShaderRoundCorner(string presetName, bool shaderRoundCorner)
        {
            // Runs as part of evaluating the base constructor argument, so the assignment happens
            // before the base constructor body.
            ShaderRoundCorner = shaderRoundCorner;
            return presetName;
        }

        /// <summary>
        /// Sets the color of the plane that matches the given theme color property.
        /// </summary>
        /// <param name="property">Theme color property name.</param>
        /// <param name="color">Color to apply.</param>
        /// <returns>True if the property was handled.</returns>
        public override bool SetColorByPropertyInternal(string property, Color color)
        {
            // Four theme names map to this component's own planes; any other name falls through to
            // the base class, and false comes back only when the base does not handle it either.
            switch (property)
            {
                case Shadow1ThemeColor:
                    // Returns true even when the shadow plate does not exist, because the setter
                    // silently ignores the color in that case.
                    Shadow1PlaneColor = color;
                    return true;
                case Shadow2ThemeColor:
                    Shadow2PlaneColor = color;
                    return true;
                case StrokeThemeColor:
                    BackgroundStrokeColor = color;
                    return true;
                case InnerShadowThemeColor:
                    InnerShadowColor = color;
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

        /// <summary>
        /// Gets/Sets the BackgroundStrokeColorVisible of each plate object.
        /// </summary>
        public bool BackgroundStrokeColorVisible
        {
            get => (bool) GetValue(BackgroundStrokeColorVisibleProperty);
            set => SetValue(BackgroundStrokeColorVisibleProperty, value);
        }

        /// <summary>
        /// Gets/Sets Enable attribute of the first style shadow object.
        /// </summary>
        public bool Shadow1Enable
        {
            get => (bool) GetValue(Shadow1EnableProperty);
            set => SetValue(Shadow1EnableProperty, value);
        }

        /// <summary>
        /// Gets/Sets Enable attribute of the second style shadow object.
        /// </summary>
        public bool Shadow2Enable
        {
            get => (bool)GetValue(Shadow2EnableProperty);
            set => SetValue(Shadow2EnableProperty, value);
        }

        /// <summary>
        /// Gets/Sets Visible attribute of the first style shadow object.
        /// </summary>
        public bool Shadow1Visible
        {
            get => (bool) GetValue(Shadow1VisibleProperty);
            set => SetValue(Shadow1VisibleProperty, value);
        }

        /// <summary>
        /// Gets/Sets Visible attribute of the second style shadow object.
        /// </summary>
        public bool Shadow2Visible
        {
            get => (bool)GetValue(Shadow2VisibleProperty);
            set => SetValue(Shadow2VisibleProperty, value);
        }

        /// <summary>
        /// Gets/Sets the PlateType attribute of the plate object.
        /// </summary>
        public string PlateType
        {
            get => (string)GetValue(PlateTypeProperty);
            set => SetValue(PlateTypeProperty, value);
        }

        /// <summary>
        /// Gets/Sets the image resource URL of the main plate.
        /// </summary>
        public string PlaneImageResourceURL
        {
            get => (string)GetValue(PlaneImageResourceURLProperty);
            set => SetValue(PlaneImageResourceURLProperty, value);
        }

        /// <summary>
        /// Gets/Sets the unit radius of each plate object.
        /// </summary>
        public int UnitRadius
        {
            get => (int)GetValue(UnitRadiusProperty);
            set => SetValue(UnitRadiusProperty, value);
        }

        /// <summary>
        /// Obsoleted
        /// </summary>
        [Obsolete("@Deprecated ThemeBackgroundPlaneColorPreset is deprecated. Please use ThemeColor[**].ColorChip or ColorPreset")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string ThemeBackgroundPlaneColorPreset
        {
            get => ThemeColor[PlaneThemeColor].ColorPreset;
            set => ThemeColor[PlaneThemeColor].ColorPreset = value;
        }

        /// <summary>
        /// Obsoleted
        /// </summary>
        [Obsolete("@Deprecated ThemeBackgroundPlaneColorChip is deprecated. Please use ThemeColor[**].ColorChip or ColorPreset")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string ThemeBackgroundPlaneColorChip
        {
            get => ThemeColor[PlaneThemeColor].ColorChip;
            set => ThemeColor[PlaneThemeColor].ColorChip = value;
        }

        /// <summary>
        /// Obsoleted
        /// </summary>
        [Obsolete("@Deprecated ThemeBackgroundStrokeColorChip is deprecated. Please use ThemeColor[**].ColorChip or ColorPreset")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string ThemeBackgroundStrokeColorChip
        {
            get => ThemeColor[StrokeThemeColor].ColorChip;
            set => ThemeColor[StrokeThemeColor].ColorChip = value;
        }

        /// <summary>
        /// Obsoleted
        /// </summary>
        [Obsolete("@Deprecated ThemeShadow1PlaneColorChip is deprecated. Please use ThemeColor[**].ColorChip or ColorPreset")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string ThemeShadow1PlaneColorChip
        {
            get => ThemeColor[Shadow1ThemeColor].ColorChip;
            set => ThemeColor[Shadow1ThemeColor].ColorChip = value;
        }

        /// <summary>
        /// Obsoleted
        /// </summary>
        [Obsolete("@Deprecated ThemeShadow2PlaneColorChip is deprecated. Please use ThemeColor[**].ColorChip or ColorPreset")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string ThemeShadow2PlaneColorChip
        {
            get => ThemeColor[Shadow2ThemeColor].ColorChip;
            set => ThemeColor[Shadow2ThemeColor].ColorChip = value;
        }

        /// <summary>
        /// Obsoleted
        /// </summary>
        [Obsolete("@Deprecated InnerShadowColor is deprecated. Please use ThemeColor[**].ColorChip or ColorPreset")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Color InnerShadowColor
        {
            get => innerShadowColor;
            set
            {
                // Redraws the inner shadow with the new color; UpdateInnerShadow returns at once
                // if the inner shadow is disabled or not yet created.
                innerShadowColor = value;
                UpdateInnerShadow();
            }
        }

        /// <summary>
        /// Obsoleted
        /// </summary>
        [Obsolete("@Deprecated Shadow1PlaneColor is deprecated. Please use ThemeColor[**].ColorChip or ColorPreset")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Color Shadow1PlaneColor
        {
            get => shadow1Plate?.PlaneColor;
            set
            {
                // Without a shadow plate the color is dropped, and a shadow created later does not
                // receive it through this setter.
                if (shadow1Plate != null)
                {
                    shadow1Plate.PlaneColor = value;
                }
            }
        }

        /// <summary>
        /// Obsoleted
        /// </summary>
        [Obsolete("@Deprecated Shadow2PlaneColor is deprecated. Please use ThemeColor[**].ColorChip or ColorPreset")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Color Shadow2PlaneColor
        {
            get => shadow2Plate?.PlaneColor;
            set
            {
                if (shadow2Plate != null)
                {
                    shadow2Plate.PlaneColor = value;
                }
            }
        }

        /// <summary>
        /// Obsoleted
        /// </summary>
        [Obsolete("@Deprecated BackgroundPlaneColor is deprecated. Please use Please use ThemeColor[**].ColorChip or ColorPreset")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Color BackgroundPlaneColor
        {
            get => PlaneColorInternal;
            set => PlaneColorInternal = value;
        }

        /// <summary>
        /// Obsoleted
        /// </summary>
        [Obsolete("@Deprecated BackgroundStrokeColor is deprecated. ThemeColor[**].ColorChip or ColorPreset")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Color BackgroundStrokeColor
        {
            get => mainPlate?.StrokeColor;
            set
            {
                if (mainPlate != null)
                {
                    mainPlate.StrokeColor = value;
                }
            }
        }

        private bool privateBackgroundStrokeColorVisible
        {
            get => strokeEnabled;
            set
            {
                // The stroke visibility for both states depends on this flag, so it is recomputed
                // together with high contrast.
                strokeEnabled = value; UpdateHighcontrastVisual();
            }
        }

        private bool privateShadow1Enable
        {
            get => shadow1Enable;
            set
            {
                // Unchanged values return early so repeated sets neither create a second plate nor
                // destroy an existing one.
                if (shadow1Enable == value)
                {
                    return;
                }

                shadow1Enable = value;
                // Enabling only creates a plate when the preset is a UIPlatePreset; otherwise the
                // else branch runs even though the flag is now true.
                if (shadow1Enable && preset is UIPlatePreset platePreset)
                {
                    shadow1Plate = CreateShadow(platePreset, "shadow1Plate");
                    UpdateShadowProperty(shadow1Plate, shadow1Visible);
                    // The new plate is added on top, so the main plate and then the inner shadow
                    // are raised above it, leaving shadow1 directly beneath the main plate.
                    mainPlate.RaiseToTop();
                    innerShadowView?.RaiseToTop();
                }
                else
                {
                    // The stored shadow1Visible value is kept, so re-enabling restores the
                    // previous visibility.
                    DestroyUtility.DestroyView(ref shadow1Plate);
                }
            }
        }

        private bool privateShadow2Enable
        {
            get => shadow2Enable;
            set
            {
                if (shadow2Enable == value)
                {
                    return;
                }

                shadow2Enable = value;
                if (shadow2Enable && preset is UIPlatePreset platePreset)
                {
                    shadow2Plate = CreateShadow(platePreset, "shadow2Plate");
                    UpdateShadowProperty(shadow2Plate, shadow2Visible);
                    // Lowered beneath every other child, keeping the far shadow at the back of the
                    // stack below shadow1 and the main plate.
                    shadow2Plate.LowerToBottom();
                    ThemeColor.UpdateState();
                }
                else
                {
                    DestroyUtility.DestroyView(ref shadow2Plate);
                }
            }
        }

        private bool privateShadow1Visible
        {
            get => shadow1Visible;
            set
            {
                // Stored even when no shadow plate exists; UpdateShadowVisible returns early on
                // null, and a plate created later reads this field.
                shadow1Visible = value;
                UpdateShadowVisible(shadow1Plate, shadow1Visible);
            }
        }

        private bool privateShadow2Visible
        {
            get => shadow2Visible;
            set
            {
                shadow2Visible = value;
                UpdateShadowVisible(shadow2Plate, shadow2Visible);
            }
        }

        private string privatePlateType
        {
            get => plateType;
            set
            {
                string getPlateType = value;
                // RoundRect is only honoured on full-smart configurations; elsewhere it is treated
                // as Rect, so setting RoundRect there on a Rect plate changes nothing.
                if (getPlateType == "RoundRect" && !UIConfig.IsFullSmart)
                {
                    getPlateType = "Rect";
                }

                // The comparison uses the normalized value, so only a real change in shape reaches
                // the children.
                if (plateType == getPlateType)
                {
                    return;
                }

                plateType = getPlateType;
                // Dereferences mainPlate without a check, so this setter relies on
                // InitializeComponent having created it.
                mainPlate.PlateType = plateType;
                if (shadow1Plate != null)
                {
                    shadow1Plate.PlateType = plateType;
                }
                if (shadow2Plate != null)
                {
                    shadow2Plate.PlateType = plateType;
                }

                // Offsets are chosen by plate type, so they are refreshed first and then applied
                // to every shape and the inner shadow by RedrawShape.
                UpdateShadowOffset();
                RedrawShape();
            }
        }

        private string privatePlaneImageResourceURL
        {
            get => planeImageResourceURL;
            set
            {
                planeImageResourceURL = value;
                if (mainPlate != null)
                {
                    // The URL is stored even without a main plate; ApplyStateProperty also tests
                    // it to decide whether pressed states dim the plate.
                    mainPlate.BackgroundResourceURL = planeImageResourceURL;
                }
            }
        }

        private int privateUnitRadius
        {
            get => plateRadius;
            set
            {
                // The equality test uses the raw value; a negative value differs from the clamped
                // stored value, so setting it again repeats the clamp with the same result.
                if (plateRadius == value)
                {
                    return;
                }

                plateRadius = value;
                // For example, setting -4 stores 0; without this, the uint cast below would turn
                // -4 into a very large radius.
                if (plateRadius < minRadius)
                {
                    plateRadius = minRadius;
                }

                // Like the plate type setter, this assumes mainPlate exists, while the shadows are
                // updated only if they were created.
                mainPlate.UnitRadius = (uint)plateRadius;
                if (shadow1Plate != null)
                {
                    shadow1Plate.UnitRadius = (uint)plateRadius;
                }

                if (shadow2Plate != null)
                {
                    shadow2Plate.UnitRadius = (uint)plateRadius;
                }
            }
        }

        /// <summary>
        /// Releases unmanaged resources used by this instance.
        /// </summary>
        /// <param name="type">Dispose type</param>
        protected override void Dispose(DisposeTypes type)
        {
            if (disposed)
            {
                return;
            }

            // Child views and the size handler are released only on explicit disposal;
            // base.Dispose runs in every case past the disposed check.
            if (type == DisposeTypes.Explicit)
            {
                // Detached before the shapes are destroyed so a later size event cannot redraw
                // into destroyed views.
                SizeChanged -= UIPlateSizeChanged;

                DestroyUtility.DestroyView(ref mainPlate);
                DestroyUtility.DestroyView(ref shadow1Plate);
                DestroyUtility.DestroyView(ref shadow2Plate);
                DestroyUtility.DestroyView(ref innerShadowView);
            }

            base.Dispose(type);
        }

        /// <summary>
        /// Update the effect of high contrast.
        /// </summary>
        /// <param name="sender">This object.</param>
        /// <param name="e">The EventArgs.</param>
        protected override void OnHighContrastChanged(object sender, EventArgs e)
        {
            // The plate's own stroke and shadow visibility are refreshed before the base class
            // handles the change.
            UpdateHighcontrastVisual();
            base.OnHighContrastChanged(sender, e);
        }

        /// <summary>
        /// OnUpdate() method.
        /// </summary>
        protected override void OnUpdate()
        {
        }

        /// <summary>
        /// Gets/Sets FocusedStateStrokeEnabled attr.
        /// </summary>
        internal bool FocusedStateStrokeEnabled
        {
            get => focusedStateStrokeEnabled;
            set
            {
                // Recomputes the focused-state stroke, which is only shown when the basic stroke
                // condition also holds.
                focusedStateStrokeEnabled = value;
                UpdateHighcontrastVisual();
            }
        }

        /// <summary>
        /// Gets/Sets the flag to use inner shadow.
        /// </summary>
        internal bool EnableInnerShadow
        {
            get => enableInnerShadow;
            set
            {
                enableInnerShadow = value;
                // CreateInnerShadow builds the view only when the flag is true and no view exists;
                // setting false leaves an existing view, and UpdateInnerShadow then stops
                // redrawing it.
                CreateInnerShadow();
            }
        }

        /// <summary>
        /// Gets/Sets the innerShadowVisible to set the Visible state of InnerShadowView.
        /// </summary>
        internal bool InnerShadowVisible
        {
            // Reports false until the view exists, even if the stored flag is true.
            get => innerShadowView != null && innerShadowVisible;

            set
            {
                innerShadowVisible = value;
                // The flag is stored even without a view, and CreateInnerShadow applies it when
                // the view is created.
                innerShadowView?.SetVisible(value);
            }
        }

        /// <summary>
        /// Gets/Sets the Visible state of mainPlate.
        /// </summary>
        internal bool StrokeVisible
        {
            // False when there is no main plate; otherwise mirrors the plate's StrokeOn.
            get => mainPlate!=null && mainPlate.StrokeOn;

            set
            {
                if (mainPlate != null)
                {
                    mainPlate.StrokeOn = value;
                }
            }
        }

        /// <summary>
        /// Gets/Sets the NormalStrokeWidth of mainPlate.
        /// </summary>
        internal uint NormalStrokeWidth
        {
            // Returns 0 when there is no main plate, and sets are ignored in that case.
            get => mainPlate != null ? mainPlate.NormalStrokeWidth : 0;

            set
            {
                if (mainPlate != null)
                {
                    mainPlate.NormalStrokeWidth = value;
                }
            }
        }

        internal override bool CanBeChanged(string key)
        {
            // These are exactly the names of the bindable properties declared above; any other key
            // is decided by the base class.
            string[] names = { "BackgroundStrokeColorVisible", "Shadow1Enable", "Shadow2Enable", "Shadow1Visible", "Shadow2Visible", "PlateType", "PlaneImageResourceURL", "UnitRadius" };

            foreach (var name in names)
            {
                if (key == name)
                {
                    return true;
                }
            }

            return base.CanBeChanged(key);
        }

        /// <summary>
        /// Only a UIPlatePreset is handled; with any other preset no shapes are created and
        /// mainPlate stays null. It copies the static ShaderRoundCorner into the preset and takes
        /// the preset's plate type without the RoundRect remapping. Touch pointing mode turns both
        /// shadows off. Shapes are added far shadow first, near shadow second and main plate last,
        /// so the main plate ends on top. Offsets are then applied, and the plane and shadow theme
        /// colors are seeded from the preset.
        /// </summary>
        internal override void InitializeComponent(PresetBase preset)
        {
            if (preset is UIPlatePreset platePreset)
            {
                platePreset.ShaderRoundCorner = ShaderRoundCorner;
                plateType = platePreset.PlateType;
                if (UIConfig.SupportPointingMode == UIConfig.PointingMode.TouchMode)
                {
                    shadow1Enable = false;
                    shadow2Enable = false;
                }

                if (shadow2Enable)
                {
                    shadow2Plate = CreateShadow(platePreset, "shadow2Plate");
                }

                if (shadow1Enable)
                {
                    shadow1Plate = CreateShadow(platePreset, "shadow1Plate");
                }

                mainPlate = CreateShadow(platePreset, "mainPlate");
                UpdateShadowOffset();

                ThemeColor[PlaneThemeColor].ColorPreset = platePreset.PlaneColorPreset;
                ThemeColor[Shadow1ThemeColor].ColorChip = platePreset.Shadow1ColorChip;
                ThemeColor[Shadow2ThemeColor].ColorChip = platePreset.Shadow2ColorChip;
            }
       }

        internal override void ApplyStateProperty(string changeState, FluxAnimationPlayer animator = null)
        {
            // Without a state object or a current state property, the call logs a fatal message
            // and returns before anything is applied.
            if(State == null)
            {
                FluxLogger.FatalP("State is null", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, null, null, null, null, null, 9999999d, 9999999d, 9999999d, 9999999d, 9999999d, "TV.FLUX.Component");
                return;
            }
            var currentState = State.GetCurrentStateProperty();
            if (currentState == null)
            {
                FluxLogger.FatalP("Property of state :%s1 is null", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, changeState, null, null, null, null, 9999999d, 9999999d, 9999999d, 9999999d, 9999999d, "TV.FLUX.Component");
                return;
            }

            // Animatable and unanimatable entries take separate paths, SetPropertyBoost and
            // SetProperty, and each is skipped when its list is empty.
            if (currentState.animatable.Count > 0)
            {
                SetPropertyBoost(currentState.animatable);
            }

            if (currentState.unanimatable.Count > 0)
            {
                SetProperty(currentState.unanimatable);
            }

            // Only image-backed plates change opacity: a state name containing
            // StateUtility.Pressed as a substring gets OPACITY_PRESSED, and any other state
            // restores OPACITY_ORIGINAL.
            if (planeImageResourceURL != null)
            {
                mainPlate.Opacity = (changeState.Contains(StateUtility.Pressed)) ? Constant.OPACITY_PRESSED : Constant.OPACITY_ORIGINAL;
            }

            FluxLogger.DebugP("ApplyStateProperty done animtable [%d1] unanimatable [%d2] ", currentState.animatable.Count, currentState.unanimatable.Count, 9999999L, 9999999L, 9999999L, null, null, null, null, null, 9999999d, 9999999d, 9999999d, 9999999d, 9999999d, "TV.FLUX.Component");
        }
        /// <summary>
        /// The plane color is the main plate's color; it is null before the main plate exists.
        /// </summary>
        internal override Color GetPlaneColor()
        {
            return mainPlate?.PlaneColor;
        }

        internal override void SetPlaneColor(Color color)
        {
            if (mainPlate != null)
            {
                mainPlate.PlaneColor = color;
            }
        }

        /// <summary>
        /// Changing the flag re-applies visibility to both shadows using the current public
        /// Shadow1Visible and Shadow2Visible values.
        /// </summary>
        internal bool UIEffectShadowEnable
        {
            get => uIEffectShadowEnable;
            set
            {
                uIEffectShadowEnable = value;
                UpdateShadowVisible(shadow1Plate, Shadow1Visible);
                UpdateShadowVisible(shadow2Plate, Shadow2Visible);
            }
        }

        private void Initialize()
        {
            enableInnerShadow = false;
            // Every size change triggers UIPlateSizeChanged, which recomputes the geometry of all
            // shapes and the inner shadow.
            SizeChanged += UIPlateSizeChanged;
            UpdateHighcontrastVisual();
        }

        private void UpdateShadowOffset()
        {
            // Only "Round" uses the round offsets; "Rect" and "RoundRect" share the rectangular
            // ones. Each shadow is skipped if it was not created.
            if ( plateType == "Round")
            {
                if(shadow1Plate != null)
                {
                    shadow1Plate.PixelPositionOffset.X = shadow1PositionOffsetRound.X;
                    shadow1Plate.PixelPositionOffset.Y = shadow1PositionOffsetRound.Y;
                    shadow1Plate.PixelSizeOffset.X = shadow1SizeOffsetRound.X;
                    shadow1Plate.PixelSizeOffset.Y = shadow1SizeOffsetRound.Y;
                }

                if (shadow2Plate != null)
                {
                    shadow2Plate.PixelPositionOffset.X = shadow2PositionOffsetRound.X;
                    shadow2Plate.PixelPositionOffset.Y = shadow2PositionOffsetRound.Y;
                    shadow2Plate.PixelSizeOffset.X = shadow2SizeOffsetRound.X;
                    shadow2Plate.PixelSizeOffset.Y = shadow2SizeOffsetRound.Y;
                }
            }
            else
            {
                if (shadow1Plate != null)
                {
                    shadow1Plate.PixelPositionOffset.X = shadow1PositionOffset.X;
                    shadow1Plate.PixelPositionOffset.Y = shadow1PositionOffset.Y;
                    shadow1Plate.PixelSizeOffset.X = shadow1SizeOffset.X;
                    shadow1Plate.PixelSizeOffset.Y = shadow1SizeOffset.Y;
                }

                if (shadow2Plate != null)
                {
                    shadow2Plate.PixelPositionOffset.X = shadow2PositionOffset.X;
                    shadow2Plate.PixelPositionOffset.Y = shadow2PositionOffset.Y;
                    shadow2Plate.PixelSizeOffset.X = shadow2SizeOffset.X;
                    shadow2Plate.PixelSizeOffset.Y = shadow2SizeOffset.Y;
                }
            }
        }

        private void RedrawShape()
        {
            // Null shapes are skipped inside UpdateGeometry, so this is valid with either shadow
            // disabled.
            UpdateGeometry(mainPlate);
            UpdateGeometry(shadow1Plate);
            UpdateGeometry(shadow2Plate);
            UpdateInnerShadow();
        }

        private void UIPlateSizeChanged(object sender, FluxView.SizeChangedEventArgs e)
        {
            // The early return needs a positive size equal to preSize; a zero width or height
            // always leads to a redraw.
            if (SizeWidth > 0 && SizeHeight > 0 && preSize.Width == SizeWidth && preSize.Height == SizeHeight)
            {
                return;
            }

            RedrawShape();
        }

        /// <summary>
        /// Each shape is the component's size plus its size offset, placed at its position offset.
        /// For example, a 200 by 100 plate with a size offset of 6 by 5 and a position offset of
        /// 0,5 gives a 206 by 105 shape at (0,5).
        /// </summary>
        private void UpdateGeometry(PlateShape shape)
        {
            if (shape != null)
            {
                shape.SizeWidth = SizeWidth + shape.PixelSizeOffset.Width;
                shape.SizeHeight = SizeHeight + shape.PixelSizeOffset.Height;
                shape.PositionX = shape.PixelPositionOffset.X;
                shape.PositionY = shape.PixelPositionOffset.Y;
            }
        }

        private void UpdateHighcontrastVisual()
        {
            // Re-assigns the stored shadow visibility through the bindable properties, whose
            // change handlers call UpdateShadowVisible, where the high-contrast test hides the
            // shadows.
            Shadow1Visible = shadow1Visible;
            Shadow2Visible = shadow2Visible;

            // High contrast forces the stroke on and is also passed to the main plate.
            var visible = AccessibilityManager.Instance.HighContrast;

            if (mainPlate != null)
            {
                mainPlate.IsHighContrast = visible;
            }

            // The basic stroke shows when high contrast is on or the stroke is enabled; the
            // focused stroke also needs FocusedStateStrokeEnabled. For example, with high contrast
            // off and the stroke disabled, both are false whatever the focused flag says.
            UpdateStrokeVisible(visible || strokeEnabled, (visible || strokeEnabled) && focusedStateStrokeEnabled);
        }

        private void UpdateStrokeVisible(bool basic, bool focused)
        {
            if (basic || focused)
            {
                // The stroke color preset is filled from the plate preset only when a stroke will
                // show and no preset has been assigned yet, so an existing preset is kept.
                if ((ThemeColor[StrokeThemeColor].ColorPreset == null) && preset is UIPlatePreset platePreset)
                {
                    ThemeColor[StrokeThemeColor].ColorPreset = platePreset.StrokeColorPreset;
                }
            }

            // The stroke visibility is recorded per state, Basic and Focused, so it takes effect
            // when those states are applied.
            UpdateStateProperty(StateUtility.Basic, nameof(StrokeVisible), basic);
            UpdateStateProperty(StateUtility.Focused, nameof(StrokeVisible), focused);
        }

        private void UpdateShadowVisible(PlateShape shadow, bool visible)
        {
            if (shadow == null)
            {
                return;
            }

            // A shadow shows only when high contrast is off, it is requested, and
            // UIEffectShadowEnable is true; its geometry is then refreshed to the current size.
            shadow.SetVisible(!AccessibilityManager.Instance.HighContrast && visible && UIEffectShadowEnable);
            UpdateGeometry(shadow);
        }

        private PlateShape CreateShadow(UIPlatePreset platePreset, string name)
        {
            // Used for the main plate as well as both shadows; each call takes a shape from the
            // preset, names it, and adds it as the topmost child.
            var platShape = platePreset.GetPlate;
            // Reads the public PlateType property, which returns the plateType field until the
            // property has been set.
            platShape.PlateType = PlateType;
            platShape.Name = name;
            Add(platShape);
            return platShape;
        }

        private void UpdateShadowProperty(PlateShape shadowPlate, bool visible)
        {
            UpdateShadowOffset();
            UpdateGeometry(shadowPlate);
            // Unlike UpdateShadowVisible, this test does not include UIEffectShadowEnable.
            shadowPlate.SetVisible(!AccessibilityManager.Instance.HighContrast && visible);
            // Re-applies the current state's spec to the component after the new shape is in
            // place.
            ApplyComponentStateSpec(State.CurrentState);
        }

        private void CreateInnerShadow()
        {
            // The view is built at most once; later calls with a view already present do nothing.
            if (enableInnerShadow && innerShadowView == null)
            {
                innerShadowView = new VectorPrimitiveView();
                Add(innerShadowView);
                // Assigns a fixed color chip to the inner shadow theme entry when the view is
                // created.
                ThemeColor[InnerShadowThemeColor].ColorChip = "CC_Basic210";
                innerShadowView?.SetVisible(innerShadowVisible);
            }
        }

        private void UpdateInnerShadow()
        {
            // Nothing is drawn unless the feature is enabled and the view exists, so color or size
            // changes before that point are ignored.
            if (!enableInnerShadow || innerShadowView == null)
            {
                return;
            }

            innerShadowView.SizeWidth = SizeWidth;
            innerShadowView.SizeHeight = SizeHeight;

            // Converts the unit radius to pixels; for example, a radius of 4 with a PPU of 3 gives
            // 12, and the cast to int truncates any fraction.
            int radius = (int)(plateRadius * DisplayMetrics.Instance.PPU);
            var shape = new CustomShape(null, new Fill(new SolidColor(innerShadowColor)))
            {
                FillStyle = new Fill(new SolidColor(innerShadowColor))
            };

            // The outer edge runs from the top-right corner arc to the top-left one, using points
            // one radius in from each corner; the width is truncated to an int first.
            shape.ArcTo(new Vector2((float)((int)SizeWidth - radius), radius), radius, radius, 0 * innerShadowDegrees, -90 * innerShadowDegrees, 0);
            shape.ArcTo(new Vector2(radius, radius), radius, radius, 270 * innerShadowDegrees, 180 * innerShadowDegrees, 0);
            // The return edge repeats both arcs with the points moved down by innerShadowOffset
            // and drawn counter-clockwise. With width 300 and radius 12, the outer points are
            // (288,12) and (12,12) and the inner ones (12,15) and (288,15).
            shape.ArcTo(new Vector2(radius, innerShadowOffset + radius), radius, radius, 180 * innerShadowDegrees, 270 * innerShadowDegrees, (ushort)Path.Direction.Ccw);
            shape.ArcTo(new Vector2((float)((int)SizeWidth - radius), innerShadowOffset + radius), radius, radius, -90 * innerShadowDegrees, 0 * innerShadowDegrees, (ushort)Path.Direction.Ccw);
            // Closing joins the last arc back to the first, forming a band innerShadowOffset
            // pixels tall along the top edge that follows the rounded corners.
            shape.Close();

            // The view's shape is replaced by the newly built path on every call.
            innerShadowView.SetShape(shape);
        }
    }
}
