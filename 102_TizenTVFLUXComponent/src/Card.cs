/*
 * Builds a focusable, touch- and tap-enabled card whose background plate takes one of two forms.
 * In sharing mode it is one static UIPlate used by all sharing cards, added to a card's root
 * layout when its state becomes focused and unparented when it leaves that state. Otherwise it is
 * a per-card plate registered as the "Background" element. Constructors run Initialize, which
 * clears the placeholder plate entry, builds the plate through the virtual CreateUIPlate factory,
 * then applies high-contrast handling. GetPlaneColor and SetPlaneColor send the plane color to
 * whichever plate is in use, or to the card's own background color.
 */
using System;
using System.ComponentModel;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Card
    /// </summary>
    /// <since_tizen> 10 </since_tizen>
    public class Card : Component
    {
        /// <summary>
        /// Static placeholder plate; InitializeUIPlate unparents it and drops its entries from the
        /// element maps before the real plate is built.
        /// </summary>
        internal static readonly ComponentBase DummyUIPlate = new ComponentBase();
        /// <summary>
        /// Key under which the placeholder is listed in elementName; removed during
        /// InitializeUIPlate.
        /// </summary>
        internal static string DummyUIPlateName = "DummyUIPlate";
        /// <summary>
        /// Element index held by the placeholder; in non-sharing mode the card's own plate is
        /// stored under this same index "1-1" after the placeholder entry is removed.
        /// </summary>
        internal static string DummyUIPlateIndex = "1-1";

        [global::System.Obsolete("UIPlateEffectProperty is deprecated. This effect was deleted in principle. So not work")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        /// <since_tizen> 10 </since_tizen>
        public static readonly BindableProperty UIPlateEffectProperty = null;
        /// <summary>
        /// Plain auto-property; nothing in this class reads it, so assigning it changes nothing on
        /// screen.
        /// </summary>
        [global::System.Obsolete("UIPlateEffect is deprecated. This effect was deleted in principle. So not work")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        /// <since_tizen> 10 </since_tizen>
        public string UIPlateEffect { get; set; } = "";

        /// <summary>
        /// The defaultValueCreator reads the backing field, which starts as true, so an unset
        /// property reports true rather than default(bool). A change goes through
        /// privateHighContrastStrokeEnabled, which reapplies high-contrast handling at once.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty HighContrastStrokeEnabledProperty =
            BindableProperty.Create(nameof(HighContrastStrokeEnabled), typeof(bool), typeof(Card), default(bool),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var card = (Card)bindable;
                card.privateHighContrastStrokeEnabled = (bool)newValue;
            }, defaultValueCreator: (bindable) =>
            {
                var card = (Card)bindable;
                return card.privateHighContrastStrokeEnabled;
            });

        /// <summary>
        /// Setting null unparents the previous content before privateCardContent runs; a non-null
        /// value is handed on to be appended.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty CardContentProperty =
            BindableProperty.Create(nameof(CardContent), typeof(ComponentBase), typeof(Card), default(ComponentBase),
                propertyChanged:(bindable, oldValue, newValue) =>
                {
                    var card = (Card)bindable;
                    if (newValue == null)
                    {
                        (oldValue as ComponentBase)?.Unparent();
                    }
                    card.privateCardContent = (ComponentBase)newValue;
                });



        internal UIPlate uiPlate;
        private InnerLine innerLine;
        /// <summary>
        /// Defaults to true, so the parameterless constructor uses the shared plate.
        /// </summary>
        private readonly bool isUIPlateSharing = true;
        /// <summary>
        /// Cached root layout, filled on first lookup of the "RootLayout" element by
        /// AddSharedUIPlate or InitializeUIPlate; Dispose compares its ID against the shared
        /// plate's parent.
        /// </summary>
        private Layout rootLayout;
        private bool highContrastStrokeEnabled = true;
        /// <summary>
        /// One instance for the whole process, created by the first sharing card to initialize;
        /// every sharing card adds and removes this same view.
        /// </summary>
        private static UIPlate sharedUIPlate;
        /// <summary>
        /// Per-card flag telling whether this card currently holds the shared plate; guards double
        /// adds and removals and selects the color route in GetPlaneColor and SetPlaneColor.
        /// </summary>
        private bool sharedUIPlateAdded;

        /// <since_tizen> 8 </since_tizen>
        public Card(string preset = "C_Card_01") : base(preset, null)
        {
            Initialize();
        }

        /// <since_tizen> 10 </since_tizen>
        public Card(string preset, bool isUIPlateSharing) : base(preset, null)
        {
            this.isUIPlateSharing = isUIPlateSharing;
            Initialize();
        }

        internal Card(string preset, bool isUIPlateSharing, int unitRadius, bool shaderRoundCorner) : base(preset, null)
        {
            this.isUIPlateSharing = isUIPlateSharing;
            Initialize(unitRadius, shaderRoundCorner);
        }

        /// <since_tizen> 7 </since_tizen>
        public bool HighContrastStrokeEnabled
        {
            get => (bool)GetValue(HighContrastStrokeEnabledProperty);
            set => SetValue(HighContrastStrokeEnabledProperty, value);
        }

        /// <since_tizen> 7 </since_tizen>
        public ComponentBase CardContent
        {
            get => (ComponentBase)GetValue(CardContentProperty);
            set => SetValue(CardContentProperty, value);
        }

        /// <summary>
        /// Storing the flag also reapplies OnHandleHighcontrast, so toggling it creates or destroys
        /// the inner line immediately when high contrast is on.
        /// </summary>
        private bool privateHighContrastStrokeEnabled
        {
            get
            {
                return highContrastStrokeEnabled;
            }
            set
            {
                highContrastStrokeEnabled = value;
                OnHandleHighcontrast();
            }
        }

        /// <summary>
        /// Content is appended to the root layout, not swapped, so setting it again adds a second
        /// child. When no "RootLayout" element exists the value is dropped. A null value adds nothing.
        /// </summary>
        private ComponentBase privateCardContent
        {
            set
            {
                if (GetElement("RootLayout") is Layout rootLayout)
                {
                    if (value?.EnablePropagateState == true)
                    {
                        rootLayout.EnablePropagateState = true;
                    }
                    if (value != null)
                    {
                        rootLayout.Add(value);
                    }
                }
            }
        }

        /// <since_tizen> 8 </since_tizen>
        protected override void Dispose(DisposeTypes type)
        {
            // Repeated disposal returns here so the shared plate is not unparented twice.
            if (disposed)
            {
                return;
            }

            if (type == DisposeTypes.Explicit)
            {
                // Detaches the shared plate only when its parent is this card's root layout; if it
                // sits under another layout, an error is logged and it is left in place. The
                // static plate itself is never disposed here.
                if (sharedUIPlate != null && sharedUIPlateAdded)
                {
                    if (((Tizen.NUI.Container)sharedUIPlate).GetParent() is View parentView)
                    {
                        if (rootLayout?.ID != parentView.ID)
                        {
                            FluxLogger.ErrorP("Shared UIPlate is not added in this Card~!!!!");
                        }
                        else
                        {
                            sharedUIPlate.Unparent();
                        }
                    }
                }

                // Inner line is destroyed and references cleared only on explicit disposal; other
                // dispose types go straight to the base.
                DestroyUtility.DestroyView(ref innerLine);
                rootLayout = null;
                uiPlate = null;
            }

            base.Dispose(type);
        }

        /// <since_tizen> 9 </since_tizen>
        protected override void OnHighContrastChanged(object sender, EventArgs e)
        {
            OnHandleHighcontrast();
        }

        internal override void ApplyComponentStateSpec(string currentState)
        {
            // Moves the shared plate before the base applies the state spec, so sharedUIPlateAdded
            // already matches the new state during that call. For example, a state containing
            // Focused adds it, and any other state removes it.
            if (isUIPlateSharing)
            {
                if (currentState.Contains(StateUtility.Focused))
                {
                    AddSharedUIPlate();
                }
                else
                {
                    RemoveSharedUIPlate();
                }
            }

            base.ApplyComponentStateSpec(currentState);
        }

        /// <summary>
        /// Only CardPresetBase presets turn on default focus motion; other presets leave
        /// DefaultFocusMotionEnabled unchanged.
        /// </summary>
        internal override void InitializeComponent(PresetBase preset)
        {
            if (preset is CardPresetBase cardPresetBase)
            {
                DefaultFocusMotionEnabled = true;
            }
        }

        internal override Color GetPlaneColor()
        {
            // The shared plate's color is returned only while this card holds it; otherwise,
            // including non-sharing cards, the base color is returned.
            if (isUIPlateSharing)
            {
                if (sharedUIPlateAdded && sharedUIPlate != null)
                {
                    return sharedUIPlate.PlaneColorInternal;
                }
            }

            return base.GetPlaneColor();
        }

        internal override void SetPlaneColor(Color color)
        {
            // Sharing cards that are focused and hold the plate make their own background
            // transparent and color the plate instead, so the color shows only once. Example:
            // setting red while focused gives a transparent card over a red plate; while unfocused
            // the card's BackgroundColor becomes red. Non-sharing cards color their own plate and
            // ignore the call if it is null.
            if (isUIPlateSharing)
            {
                if (State.CurrentState.Contains(StateUtility.Focused) && sharedUIPlateAdded
                    && sharedUIPlate != null)
                {
                    base.BackgroundColor = Color.Transparent;
                    sharedUIPlate.PlaneColorInternal = color;
                }
                else
                {
                    base.BackgroundColor = color;
                }
            }
            else
            {
                if (uiPlate != null)
                {
                    uiPlate.PlaneColorInternal = color;
                }
            }
        }

        /// <summary>
        /// Base factory ignores both arguments; subclasses override it to use them. Called from the
        /// base constructor, so the override runs before the subclass constructor body.
        /// </summary>
        internal virtual UIPlate CreateUIPlate(int unitRadius = 0, bool shaderRoundCorner = false)
        {
            return new UIPlate()
            {
                BackgroundStrokeColorVisible = false
            };
        }

        internal virtual void OnHandleHighcontrast()
        {
            // Called from Initialize, from the stroke flag setter and on system high-contrast
            // changes. The inner line exists only while both the system setting and the card flag
            // are on; otherwise it is destroyed.
            if (AccessibilityManager.Instance.HighContrast == true && highContrastStrokeEnabled == true)
            {
                CreateHighContrastInnerLine();
            }
            else
            {
                DestroyUtility.DestroyView(ref innerLine);
            }
        }

        private void AddSharedUIPlate()
        {
            // Does nothing if this card already holds the plate or no shared plate exists.
            if (isUIPlateSharing && !sharedUIPlateAdded && sharedUIPlate != null)
            {
                // Syncs the plate's state and unit size with this card before showing it, since
                // the last card that held it may differ.
                sharedUIPlate.PropagateState(State.CurrentState);
                sharedUIPlate.UnitSizeWidth = base.UnitSizeWidth;
                sharedUIPlate.UnitSizeHeight = base.UnitSizeHeight;

                Layout noFocusedLayout = rootLayout ?? GetElement("RootLayout") as Layout;
                rootLayout = noFocusedLayout;
                // Without a "RootLayout" element the plate is not added, yet the flag below is
                // still set.
                if (noFocusedLayout != null)
                {
                    rootLayout.Add(sharedUIPlate);
                }
                // Lowered to the bottom so the plate sits behind the card's other children.
                sharedUIPlate.LowerToBottom();
                sharedUIPlateAdded = true;

                // The plate's stroke follows this card's HighContrastStrokeEnabled each time it is
                // added.
                sharedUIPlate.BackgroundStrokeColorVisible = highContrastStrokeEnabled;
            }
        }

        private void RemoveSharedUIPlate()
        {
            if (isUIPlateSharing && sharedUIPlateAdded && sharedUIPlate != null)
            {
                sharedUIPlate.Unparent();
                sharedUIPlateAdded = false;
            }
        }

        private void InitializeUIPlate(int unitRadius, bool shaderRoundCorner)
        {
            // Placeholder entries are removed first so the non-sharing branch can reuse index
            // "1-1" for the real plate.
            Card.DummyUIPlate?.Unparent();
            if (elements.ContainsKey(DummyUIPlateIndex))
            {
                elements.Remove(DummyUIPlateIndex);
            }

            if (elementName.ContainsKey(DummyUIPlateName))
            {
                elementName.Remove(DummyUIPlateName);
            }

            if (isUIPlateSharing)
            {
                // Created only once; later sharing cards reuse the plate made by the first card's
                // CreateUIPlate and its arguments.
                if (sharedUIPlate == null)
                {
                    sharedUIPlate = CreateUIPlate(unitRadius, shaderRoundCorner);
                    sharedUIPlate.Name = "sharedUIPlate";
                }
            }
            else
            {
                uiPlate = CreateUIPlate(unitRadius, shaderRoundCorner);
                uiPlate.Name = "Background";

                // Registers the plate so GetElement("Background") and index "1-1" resolve to it.
                elementName["Background"] = "1-1";
                elements["1-1"] = uiPlate;

                Layout noFocusedLayout = rootLayout ?? GetElement("RootLayout") as Layout;
                rootLayout = noFocusedLayout;
                if (noFocusedLayout != null)
                {
                    rootLayout.Add(uiPlate);
                }

                // The plane theme color preset is cleared on the new plate.
                uiPlate.ThemeColor[PlaneThemeColor].ColorPreset = null;
                uiPlate.LowerToBottom();
            }
        }

        /// <summary>
        /// Runs in each constructor after the base constructor; the plate must exist before
        /// OnHandleHighcontrast, which may add the inner line above it.
        /// </summary>
        private void Initialize(int unitRadius = 0, bool shaderRoundCorner = false)
        {
            this.Focusable = true;
            this.InputEnabler["Touch"] = true;
            this.InputEnabler["Tap"] = true;
            InitializeUIPlate(unitRadius, shaderRoundCorner);

            OnHandleHighcontrast();
        }

        private void CreateHighContrastInnerLine()
        {
            // Created once; later calls while it exists do nothing.
            if (innerLine == null)
            {
                innerLine = new InnerLine
                {
                    Name = "INNER",
                    WidthResizePolicy = ResizePolicyType.FillToParent,
                    HeightResizePolicy = ResizePolicyType.FillToParent,
                };
                this.Add(innerLine);
                innerLine.PropagateState(State.CurrentState);

                // Raised to the top so the outline draws above the plate and the card's content.
                innerLine.RaiseToTop();
            }
        }
    }
}
