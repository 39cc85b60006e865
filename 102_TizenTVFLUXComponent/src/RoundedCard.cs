/*
 * A Card variant that always uses a per-card rounded-rect plate and never the shared one: every
 * constructor passes false for sharing. The corner radius and the plate image URL are bindable
 * properties that forward to that plate. Plane color goes straight to the plate, bypassing Card's
 * sharing rules. High-contrast handling is turned off, so no inner line is ever created.
 */
using System.ComponentModel;
using Tizen.NUI;
using Tizen.NUI.Binding;

namespace Tizen.TV.FLUX.Component
{
    /// <since_tizen> 10 </since_tizen>
    public class RoundedCard : Card
    {
        /// <summary>
        /// The defaultValueCreator reads the plate's URL, so an unset property reports whatever the
        /// plate holds, or null if there is no plate.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty PlaneImageResourceURLProperty =
            BindableProperty.Create(nameof(PlaneImageResourceURL), typeof(string), typeof(RoundedCard), default(string),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var control = (RoundedCard)bindable;
                control.privatePlaneImageResourceURL = (string)newValue;
            }, defaultValueCreator: (bindable) =>
            {
                var control = (RoundedCard)bindable;
                return control.privatePlaneImageResourceURL;
            });

        /// <summary>
        /// The defaultValueCreator reads the plate's radius; with no plate it reports 2, not
        /// default(int).
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty UnitRadiusProperty =
            BindableProperty.Create(nameof(UnitRadius), typeof(int), typeof(RoundedCard), default(int),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var control = (RoundedCard)bindable;
                control.privateUnitRadius = (int)newValue;
            }, defaultValueCreator: (bindable) =>
            {
                var control = (RoundedCard)bindable;
                return control.privateUnitRadius;
            });

        /// <since_tizen> 10 </since_tizen>
        public RoundedCard(string preset, int unitRadius = 2) : base(preset, false, unitRadius, false)
        {
            Initialize();
        }

        /// <since_tizen> 10 </since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public RoundedCard(string preset, bool limitedFastMode, int unitRadius = 2) : base(preset, false, unitRadius, limitedFastMode)
        {
            Initialize();
        }

        /// <summary>
        /// How the card's image is scaled (Equal: as the card), as the ViewPlugin Home tiles (139) name it.
        /// </summary>
        public enum ScaleType
        {
            Equal,
        }

        /// <summary>
        /// scaleType is not used; this forwards to the (preset, limitedFastMode) constructor with
        /// its default radius of 2.
        /// </summary>
        public RoundedCard(string preset, bool limitedFastMode, ScaleType scaleType) : this(preset, limitedFastMode)
        {
        }

        /// <since_tizen> 10 </since_tizen>
        public string PlaneImageResourceURL
        {
            get => (string)GetValue(PlaneImageResourceURLProperty);
            set => SetValue(PlaneImageResourceURLProperty, value);
        }

        /// <since_tizen> 10 </since_tizen>
        public int UnitRadius
        {
            get => (int)GetValue(UnitRadiusProperty);
            set => SetValue(UnitRadiusProperty, value);
        }

        private string privatePlaneImageResourceURL
        {
            get
            {
                if (uiPlate != null)
                {
                    return uiPlate.PlaneImageResourceURL;
                }
                else return null;
            }
            set
            {
                if (uiPlate != null)
                {
                    uiPlate.PlaneImageResourceURL = value;
                }
            }
        }

        /// <summary>
        /// Reads and writes go to the plate; with no plate, writes are dropped and reads return 2,
        /// matching the constructors' default radius.
        /// </summary>
        private int privateUnitRadius
        {
            get
            {
                if (uiPlate != null)
                {
                    return uiPlate.UnitRadius;
                }
                else return 2;
            }
            set
            {
                if (uiPlate != null)
                {
                    uiPlate.UnitRadius = value;
                }
            }
        }

        /// <summary>
        /// Runs during Card's constructor via virtual dispatch; FocusedStateStrokeEnabled gives the
        /// plate a stroke in focused states, while the background stroke starts hidden.
        /// </summary>
        internal override UIPlate CreateUIPlate(int unitRadius, bool shaderRoundCorner)
        {
            return new UIPlate("I_UIPlateRoundRect", shaderRoundCorner)
            {
                FocusedStateStrokeEnabled = true,
                BackgroundStrokeColorVisible = false,
                UnitRadius = unitRadius,
            };
        }

        /// <summary>
        /// Reads only the per-card plate; returns null when there is no plate rather than falling
        /// back to the base color.
        /// </summary>
        internal override Color GetPlaneColor()
        {
            return uiPlate?.PlaneColorInternal;
        }

        internal override void SetPlaneColor(Color color)
        {
            if (uiPlate != null)
            {
                uiPlate.PlaneColorInternal = color;
            }
        }

        /// <summary>
        /// Also overrides the call made inside Card.Initialize, so no inner line is created, and
        /// setting HighContrastStrokeEnabled only stores the flag.
        /// </summary>
        internal override void OnHandleHighcontrast()
        {
            return;
        }
        /// <summary>
        /// Empty; Card's own Initialize has already run during the base constructor.
        /// </summary>
        private void Initialize()
        {
        }
    }
}
