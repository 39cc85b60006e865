using Tizen.NUI.Binding;

namespace Tizen.TV.FLUX.Component
{
    using FluxView = Tizen.NUI.BaseComponents; // inside the namespace, so that FLUX's FluxView class does not hide it
    /// <summary>
    /// [ DO NOT USE THIS CLASS IN EXTERNAL CODE ]
    /// Represents Banner.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class BannerBase : Component
    {
        /// <summary>
        /// [ DO NOT USE THIS PROPERTY IN EXTERNAL CODE ]
        /// If RootLayoutGap is not equal here, then Set RootLayoutGap
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty RootLayoutItemGapProperty = BindableProperty.Create("RootLayoutItemGap", typeof(int), typeof(BannerBase), default(int), propertyChanged: (bindable, oldValue, newValue) => { (bindable as BannerBase).privateRootLayoutItemGap = (int)newValue; });

        /// <summary>
        /// [ DO NOT USE THIS CLASS IN EXTERNAL CODE ]
        /// Initializes a new instance of the <see cref="BannerBase"/> class.
        /// </summary>
        public BannerBase(string preset = "P_BannerBase") : base(preset, null)
        {
            // Focus and the key handler are set up here, so every derived banner starts focusable
            // and gets left and right keys through OnKeyEvent.
            Initialize();
        }

        /// <summary>
        /// [ DO NOT USE THIS METHOD IN EXTERNAL CODE ]
        /// Add Childeren to layout.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public override void Add(FluxView.View child)
        {
            base.Add(child);
        }

        /// <summary>
        /// [ DO NOT USE THIS METHOD IN EXTERNAL CODE ]
        /// Remove Childeren From layout.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public override void Remove(FluxView.View child)
        {
            base.Remove(child);
        }

        /// <summary>
        /// [ DO NOT USE THIS METHOD IN EXTERNAL CODE ]
        /// Add Item
        /// </summary>
        public virtual void AddItem(ComponentBase item)
        {
        }

        /// <summary>
        /// [ DO NOT USE THIS METHOD IN EXTERNAL CODE ]
        /// Remove Item
        /// </summary>
        public virtual void RemoveItem(ComponentBase item)
        {
        }

        /// <summary>
        /// AddItemBuffer
        /// </summary>
        public virtual void AddItemBuffer(ComponentBase item)
        {
        }

        /// <summary>
        /// RemoveItemBuffer
        /// </summary>
        public virtual void RemoveItemBuffer(ComponentBase item)
        {
        }

        /// <summary>
        /// [ DO NOT USE THIS PROPERTY IN EXTERNAL CODE ]
        /// RootLayoutItemGap
        /// </summary>
        public int RootLayoutItemGap
        {
            set
            {
                SetValue(RootLayoutItemGapProperty, value);
            }
        }

        /// <summary>
        /// Receives values only through RootLayoutItemGapProperty. If the style has no "RootLayout"
        /// element the gap is dropped, and it is not applied again later.
        /// </summary>
        private int privateRootLayoutItemGap
        {
            set
            {
                // Only an element of type Layout is changed. Any other element type under this
                // name leaves the gap as it is.
                var layout = GetElement("RootLayout") as Layout;
                if (null != layout)
                {
                    layout.LayoutParam.ItemGap = value;
                }
            }
        }

        /// <summary>
        /// [ DO NOT USE THIS METHOD IN EXTERNAL CODE ]
        /// Dispose Component.
        /// </summary>
        protected override void Dispose(Tizen.NUI.DisposeTypes type)
        {
            if (disposed)
            {
                return;
            }

            // The key handler is detached only on explicit dispose, which mirrors the subscription
            // made in Initialize.
            if (type == Tizen.NUI.DisposeTypes.Explicit)
            {
                KeyEvent -= OnKeyEvent;
            }

            base.Dispose(type);
        }

        /// <summary>
        /// Returning false leaves the key unconsumed so it can propagate. ButtonBanner overrides
        /// this to take left and right.
        /// </summary>
        internal virtual bool OnKeyEvent(object sender, FluxView.View.KeyEventArgs e)
        {
            return false;
        }

        private void Initialize()
        {
            Focusable = true;
            KeyEvent += OnKeyEvent;
        }
    }
}
