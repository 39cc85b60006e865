/*
 * Shows a loading indicator with optional main and sub text, all held by a CLoading01 preset that
 * InitializeComponent stores and that every other member reads. Public bindable properties pass
 * their new values to private properties, which push them into the preset's indicator, texts or
 * root layout. The indicator animation runs only while the application is not paused, the
 * component is on a window and it and all its ancestors are visible. Window, visibility and
 * application pause or resume events each recompute this. Explicit disposal removes every event
 * handler that Initialize added.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using Tizen.TV.FLUX;
using Tizen.Applications;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Loading Component display loading progress.
    /// </summary>
    public class Loading : Component
    {
        /// <summary>
        /// Set in Initialize only when the current application is a FluxApplication; stays null
        /// otherwise, and then pause tracking is skipped.
        /// </summary>
        FluxApplication application = null;

        /// <summary>
        /// Set and cleared by the application Paused and Resumed handlers. It stays false when
        /// there is no FluxApplication, so the indicator then depends only on window and visibility
        /// state.
        /// </summary>
        bool IsAppPaused = false;

        /// <summary>
        /// Preset cast from the base constructor's argument in InitializeComponent. Nearly every
        /// member dereferences it without a null check, so it must be set before the constructor
        /// body runs and is unusable after Dispose clears it.
        /// </summary>
        private CLoading01 loadingPreset = null;

        /// <summary>
        /// clarifies the unit of indicator size.
        /// </summary>
        public enum IndicatorSizeType
        {
            /// <summary>
            /// extra small size of indicator
            /// </summary>
            XSmall,
            /// <summary>
            /// small size of indicator
            /// </summary>
            Small,
            /// <summary>
            /// medium size of indicator
            /// </summary>
            Medium,
            /// <summary>
            /// large size of indicator
            /// </summary>
            Large,
            /// <summary>
            /// size changed by user.
            /// </summary>
            UserDefined,
            // Names the home presentation (072 with 011's src/CoBA) uses.
            Normal = Medium,
        }

        /// <summary>
        /// Starts as Medium, so IndicatorSize reads Medium before any set, even though the bindable
        /// property's declared default is XSmall, the enum's first member.
        /// </summary>
        IndicatorSizeType indicatorSizeType = IndicatorSizeType.Medium;

        /// <summary>
        /// Filled in Initialize for the four fixed sizes only. UserDefined and its alias-free
        /// lookups miss, so ApplyIndicatorSize leaves the indicator's unit size as it is.
        /// </summary>
        Dictionary<IndicatorSizeType, int> indicatorSizeList = new Dictionary<IndicatorSizeType, int>();

        /// <summary>
        /// Unit sizes applied to both width and height of the indicator, one per fixed size type.
        /// </summary>
        readonly int XSMALL = 4;
        readonly int SMALL = 7;
        readonly int MEDIUM = 10;
        readonly int LARGE = 13;

        /// <summary>
        /// Loading class constructor
        /// Component Loading has proper preset stored by default.
        /// </summary>
        /// <param name="preset">name of preset</param>
        /// <since_tizen> 5 </since_tizen>
        public Loading(string preset = "C_Loading_01") : base(preset)
        {
            // Runs after the base constructor, relying on loadingPreset already holding the
            // preset.
            Initialize();
        }

        /// <summary>
        /// The propertyChanged callback forwards the value to privateIndicatorSize, which resizes
        /// the indicator. The defaultValueCreator reports the live field, so an unset property
        /// reads Medium rather than XSmall.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)] public static readonly BindableProperty IndicatorSizeProperty = BindableProperty.Create("IndicatorSize", typeof(IndicatorSizeType), typeof(Loading), default(IndicatorSizeType), propertyChanged: (bindable, oldValue, newValue) => { var loading = (Loading)bindable; loading.privateIndicatorSize = (IndicatorSizeType)newValue; }, defaultValueCreator: bindable => { var loading = (Loading)bindable; return loading.privateIndicatorSize; });
        /// <summary>
        /// Gets or sets the size of loading's indicator.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public IndicatorSizeType IndicatorSize
        {
            set
            {
                SetValue(IndicatorSizeProperty, value);
            }
            get
            {
                return (IndicatorSizeType)GetValue(IndicatorSizeProperty);
            }
        }

        /// <summary>
        /// Forwards to privateText1. The default is read from the preset's main text, so it
        /// reflects text the preset already carries.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)] public static readonly BindableProperty Text1Property = BindableProperty.Create("Text1", typeof(string), typeof(Loading), default(string), propertyChanged: (bindable, oldValue, newValue) => { var loading = (Loading)bindable; loading.privateText1 = (string)newValue; }, defaultValueCreator: bindable => { var loading = (Loading)bindable; return loading.privateText1; });
        /// <summary>
        /// Gets or sets the text string of the loading's main text.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public string Text1
        {
            set
            {
                SetValue(Text1Property, value);
            }
            get
            {
                return (string)GetValue(Text1Property);
            }
        }

        /// <summary>
        /// Forwards to privateText2. The default comes from the preset's sub text, or an empty
        /// string when the preset has none.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)] public static readonly BindableProperty Text2Property = BindableProperty.Create("Text2", typeof(string), typeof(Loading), default(string), propertyChanged: (bindable, oldValue, newValue) => { var loading = (Loading)bindable; loading.privateText2 = (string)newValue; }, defaultValueCreator: bindable => { var loading = (Loading)bindable; return loading.privateText2; });
        /// <summary>
        /// Gets or sets the text string of the loading's sub text.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public string Text2
        {
            set
            {
                SetValue(Text2Property, value);
            }
            get
            {
                return (string)GetValue(Text2Property);
            }
        }

        /// <summary>
        /// Forwards to the main text's theme color chip. The default reads the chip currently set
        /// in the preset.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)] public static readonly BindableProperty MainTextThemeTextColorChipProperty = BindableProperty.Create("MainTextThemeTextColorChip", typeof(string), typeof(Loading), default(string), propertyChanged: (bindable, oldValue, newValue) => { var loading = (Loading)bindable; loading.privateMainTextThemeTextColorChip = (string)newValue; }, defaultValueCreator: bindable => { var loading = (Loading)bindable; return loading.privateMainTextThemeTextColorChip; });
        /// <summary>
        /// Gets or sets the main text theme text color chip.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public string MainTextThemeTextColorChip
        {
            get
            {
                return (string)GetValue(MainTextThemeTextColorChipProperty);
            }
            set
            {
                SetValue(MainTextThemeTextColorChipProperty, value);
            }
        }

        /// <summary>
        /// Same pattern as the main text chip, applied to the sub text.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)] public static readonly BindableProperty SubTextThemeTextColorChipProperty = BindableProperty.Create("SubTextThemeTextColorChip", typeof(string), typeof(Loading), default(string), propertyChanged: (bindable, oldValue, newValue) => { var loading = (Loading)bindable; loading.privateSubTextThemeTextColorChip = (string)newValue; }, defaultValueCreator: bindable => { var loading = (Loading)bindable; return loading.privateSubTextThemeTextColorChip; });
        /// <summary>
        /// Gets or sets the sub text theme text color chip.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public string SubTextThemeTextColorChip
        {
            get
            {
                return (string)GetValue(SubTextThemeTextColorChipProperty);
            }
            set
            {
                SetValue(SubTextThemeTextColorChipProperty, value);
            }
        }

        /// <summary>
        /// No defaultValueCreator, so the getter returns only what was last set through this
        /// property, not the main text's actual state.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)] public static readonly BindableProperty MainTextPropertyMapProperty = BindableProperty.Create("MainTextPropertyMap", typeof(Dictionary<string,object>), typeof(Loading), default(Dictionary<string,object>), propertyChanged: (bindable, oldValue, newValue) => { var loading = (Loading)bindable; loading.privateMainTextPropertyMap = (Dictionary<string,object>)newValue; });
        /// <summary>
        /// Gets or sets the main text property map.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public Dictionary<string, object> MainTextPropertyMap
        {
            get
            {
                return (Dictionary<string, object>)GetValue(MainTextPropertyMapProperty);
            }
            set
            {
                SetValue(MainTextPropertyMapProperty, value);
            }
        }

        /// <summary>
        /// Only a setter is exposed. Values are filtered by privateSubTextPropertyMap before
        /// reaching the sub text.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)] public static readonly BindableProperty SubTextPropertyMapProperty = BindableProperty.Create("SubTextPropertyMap", typeof(Dictionary<string,object>), typeof(Loading), default(Dictionary<string,object>), propertyChanged: (bindable, oldValue, newValue) => { var loading = (Loading)bindable; loading.privateSubTextPropertyMap = (Dictionary<string,object>)newValue; });
        /// <summary>
        /// Gets or sets the sub text property map.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public Dictionary<string, object> SubTextPropertyMap
        {
            set
            {
                SetValue(SubTextPropertyMapProperty, value);
            }
        }

        /// <summary>
        /// Only a setter is exposed. The value is written into the preset root layout's parameters.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)] public static readonly BindableProperty RootLayoutAlignmentProperty = BindableProperty.Create("RootLayoutAlignment", typeof(Aligns), typeof(Loading), default(Aligns), propertyChanged: (bindable, oldValue, newValue) => { var loading = (Loading)bindable; loading.privateRootLayoutAlignment = (Aligns)newValue; });
        /// <summary>
        /// Gets or sets the root layout alignment.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public Aligns RootLayoutAlignment
        {
            set
            {
                SetValue(RootLayoutAlignmentProperty, value);
            }
        }

        /// <summary>
        /// Only a setter is exposed. The gap goes to the root layout's ItemGap when a root layout
        /// exists.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)] public static readonly BindableProperty RootLayoutItemGapProperty = BindableProperty.Create("RootLayoutItemGap", typeof(int), typeof(Loading), default(int), propertyChanged: (bindable, oldValue, newValue) => { var loading = (Loading)bindable; loading.privateRootLayoutItemGap = (int)newValue; });
        /// <summary>
        /// Gets or sets the root layout item gap.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public int RootLayoutItemGap
        {
            set
            {
                SetValue(RootLayoutItemGapProperty, value);
            }
        }

        /// <summary>
        /// Backs IndicatorSize: the field keeps the chosen type even when the preset has no
        /// indicator, so the getter still returns what was set.
        /// </summary>
        private IndicatorSizeType privateIndicatorSize
        {
            get
            {
                return indicatorSizeType;
            }
            set
            {
                indicatorSizeType = value;

                if (loadingPreset.Indicator == null)
                {
                    return;
                }

                // For example, Large looks up 13 and sets both unit width and height to 13.
                // UserDefined finds no entry and changes nothing.
                ApplyIndicatorSize(loadingPreset.Indicator);
            }
        }

        /// <summary>
        /// text string of the loading's main text.
        /// </summary>
        private string privateText1
        {
            get
            {
                // Returns an empty string rather than null when the preset has no main text.
                return loadingPreset.MainText != null ? loadingPreset.MainText.Text : "";
            }
            set
            {
                if (loadingPreset.MainText != null)
                {
                    // Setting text on a hidden main text also reveals it. UpdateLayout then runs
                    // so the component takes the root layout's new size. Already visible text
                    // skips the relayout.
                    loadingPreset.MainText.Text = value;

                    if (!loadingPreset.MainText.Visibility)
                    {
                        loadingPreset.MainText.Show();
                        UpdateLayout();
                    }
                }
            }
        }

        /// <summary>
        /// text string of the loading's sub text.
        /// </summary>
        private string privateText2
        {
            get
            {
                return loadingPreset.SubText != null ? loadingPreset.SubText.Text : "";
            }
            set
            {
                if (loadingPreset.SubText != null)
                {
                    // Mirrors privateText1 for the sub text: assign, reveal if hidden, then
                    // relayout once.
                    loadingPreset.SubText.Text = value;

                    if (!loadingPreset.SubText.Visibility)
                    {
                        loadingPreset.SubText.Show();
                        UpdateLayout();
                    }
                }
            }
        }

        private string privateMainTextThemeTextColorChip
        {
            get
            {
                // string.Empty when no main text exists. The setter ignores values in that case.
                return loadingPreset.MainText != null ? loadingPreset.MainText.ThemeTextColorChip : string.Empty;
            }
            set
            {
                if (loadingPreset.MainText != null)
                {
                    loadingPreset.MainText.ThemeTextColorChip = value;
                }
            }
        }

        private string privateSubTextThemeTextColorChip
        {
            get
            {
                return loadingPreset.SubText != null ? loadingPreset.SubText.ThemeTextColorChip : string.Empty;
            }
            set
            {
                if (loadingPreset.SubText != null)
                {
                    loadingPreset.SubText.ThemeTextColorChip = value;
                }
            }
        }

        /// <summary>
        /// Write-only. A null map is ignored rather than clearing anything.
        /// </summary>
        private Dictionary<string, object> privateMainTextPropertyMap
        {
            set
            {
                if (value == null)
                {
                    return;
                }

                if (loadingPreset.MainText != null)
                {
                    // The loop runs over the caller's map while removing from this copy; removing
                    // from the map being enumerated would throw. For example, {A, B} where the
                    // main text refuses B results in only A being applied.
                    var mapping = new Dictionary<string, object>(value);

                    foreach (var val in value)
                    {
                        if (!loadingPreset.MainText.CanBeChanged(val.Key))
                        {
                            mapping.Remove(val.Key);
                        }
                    }

                    loadingPreset.MainText.SetProperty(mapping);
                }
            }
        }

        private Dictionary<string, object> privateSubTextPropertyMap
        {
            set
            {
                if (value == null)
                {
                    return;
                }

                if (loadingPreset.SubText != null)
                {
                    // Same filtering as the main text map: the copy loses every key the sub text
                    // says cannot be changed, and the rest go in one SetProperty call.
                    var mapping = new Dictionary<string, object>(value);

                    foreach (var val in value)
                    {
                        if (!loadingPreset.SubText.CanBeChanged(val.Key))
                        {
                            mapping.Remove(val.Key);
                        }
                    }

                    loadingPreset.SubText.SetProperty(mapping);
                }
            }
        }

        /// <summary>
        /// Ignored when the preset has no root layout.
        /// </summary>
        private Aligns privateRootLayoutAlignment
        {
            set
            {
                if (loadingPreset.RootLayout != null)
                {
                    loadingPreset.RootLayout.LayoutParam.Align = value;
                }
            }
        }

        /// <summary>
        /// Ignored when the preset has no root layout.
        /// </summary>
        private int privateRootLayoutItemGap
        {
            set
            {
                if (loadingPreset.RootLayout != null)
                {
                    loadingPreset.RootLayout.LayoutParam.ItemGap = value;
                }
            }
        }

        /// <summary>
        /// Accepts only a CLoading01 preset. Any other preset type, or null, makes the cast yield
        /// null and throws, so a Loading never exists with a null preset.
        /// </summary>
        internal override void InitializeComponent(PresetBase preset)
        {
            loadingPreset = preset as CLoading01;

            if (loadingPreset == null)
            {
                throw new ArgumentNullException($"preset was wrong : {preset}");
            }
        }

        /// <summary>
        /// After the base layout pass, the component copies the root layout's Size2D so its own
        /// bounds match the preset content.
        /// </summary>
        public override void UpdateLayout()
        {
            base.UpdateLayout();

            if (loadingPreset.RootLayout != null)
            {
                Size2D = loadingPreset.RootLayout.Size2D;
            }
        }

        protected override void Dispose(DisposeTypes type)
        {
            // Repeated Dispose calls return here, so handlers are not removed twice.
            if (disposed)
            {
                return;
            }

            // Handler removal and dictionary clearing happen only on explicit disposal; implicit
            // disposal goes straight to the base class.
            if (type == DisposeTypes.Explicit)
            {
                VisibilityChanged -= OnLoadingVisibilityChanged;
                AddedToWindow -= OnLoadingAddedToWindow;

                if(application != null)
                {
                    application.Paused -= ApplicationPaused;
                    application.Resumed -= ApplicationResumed;
                }

                indicatorSizeList.Clear();
                indicatorSizeList = null;
            }

            base.Dispose(type);
            // Cleared after base disposal, so any later use of a preset-backed property throws.
            loadingPreset = null;
        }

        /// <summary>
        /// Sets up the indicator and starts or stops it for the current state, fills the size
        /// table, then subscribes to window, visibility and application lifecycle events.
        /// </summary>
        void Initialize()
        {
            if (loadingPreset.Indicator != null)
            {
                loadingPreset.Indicator.LiteAnimationOff = false;

                // Evaluates the play condition immediately, since no event may fire if the
                // component is already in its final state.
                UpdateIndicator();
            }
            // indicator size check
            indicatorSizeList[IndicatorSizeType.XSmall] = XSMALL;
            indicatorSizeList[IndicatorSizeType.Small] = SMALL;
            indicatorSizeList[IndicatorSizeType.Medium] = MEDIUM;
            indicatorSizeList[IndicatorSizeType.Large] = LARGE;

            // Every subscription here has a matching unsubscription in Dispose.
            AddedToWindow += OnLoadingAddedToWindow;
            VisibilityChanged += OnLoadingVisibilityChanged;

            // A non-FluxApplication host yields null here, and Paused and Resumed are then never
            // observed.
            application = Tizen.Applications.Application.Current as FluxApplication;

            if (application != null)
            {
                application.Paused += ApplicationPaused;
                application.Resumed += ApplicationResumed;
            }
        }

        /// <summary>
        /// The single place that decides between playing and stopping. All four event handlers and
        /// Initialize call it after updating their state.
        /// </summary>
        void UpdateIndicator()
        {
            if (loadingPreset.Indicator != null)
            {
                FluxLogger.InfoP("%s1:%d1, IsAppPaused:%d2, Visibility:%d3, IsOnWindow:%d4", ID, Convert.ToInt32(IsAppPaused), Convert.ToInt32(Visibility), Convert.ToInt32(IsOnWindow), 9999999L, Name);
                // All three conditions must hold to play. For example, when on a window and
                // visible but the app is paused, the else branch stops the animation.
                if (!IsAppPaused && IsOnWindow && CheckVisibility(this))
                {
                    loadingPreset.Indicator.Play();
                    FluxLogger.InfoP("Play");
                }
                else
                {
                    // Stops with the Cancel end action whenever any condition fails.
                    loadingPreset.Indicator.Stop(FrameImageBox.EndActions.Cancel);
                    FluxLogger.InfoP("Stop");
                }
            }
        }

        /// <summary>
        /// Visibility changes of this component can switch the play condition either way.
        /// </summary>
        void OnLoadingVisibilityChanged(object sender, VisibilityChangedEventArgs e)
        {
            FluxLogger.InfoP(".");
            UpdateIndicator();
        }

        /// <summary>
        /// Becoming attached to a window can make the play condition true.
        /// </summary>
        void OnLoadingAddedToWindow(object sender, EventArgs e)
        {
            FluxLogger.InfoP(".");
            UpdateIndicator();
        }

        void ApplicationPaused(object sender, EventArgs e)
        {
            FluxLogger.InfoP(".");
            // The flag must be set before UpdateIndicator so the stop branch is chosen.
            IsAppPaused = true;
            UpdateIndicator();
        }

        void ApplicationResumed(object sender, EventArgs e)
        {
            FluxLogger.InfoP(".");
            // Clearing the flag lets UpdateIndicator resume play if still on a window and visible.
            IsAppPaused = false;
            UpdateIndicator();
        }

        /// <summary>
        /// Walks up the parent chain recursively. Any hidden view returns false, and the walk ends
        /// with true at the first parent that is not a View.
        /// </summary>
        bool CheckVisibility(View view)
        {
            if (!view.Visibility)
            {
                return false;
            }

            // For example, a visible Loading inside a hidden container returns false at the
            // container, so the indicator stops.
            if ((view.GetParent()) is View parent)
            {
                return CheckVisibility(parent);
            }
            return true;
        }

        /// <summary>
        /// Takes the indicator as a Component so its unit width and height can both be set from one
        /// table value.
        /// </summary>
        void ApplyIndicatorSize(Component indicator)
        {
            int size;

            // Uses the stored type, not a parameter, so it always reflects the most recent
            // IndicatorSize set.
            if (indicatorSizeList.TryGetValue(indicatorSizeType, out size))
            {
                indicator.UnitSizeWidth = size;
                indicator.UnitSizeHeight = size;
            }
        }
    }
}
