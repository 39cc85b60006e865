using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The base of the FLUX components: a frame layout that shows its preset's tree (the preset
    /// named when it is made, from PresetManager) filling it, takes the preset's settings, and
    /// answers keys: OnKey sees each key; the OK key (Return) released on it raises Execute.
    /// </summary>
    public partial class Component : Layout
    {
        private EventHandler<ExecuteEventArgs> executeHandler;

        public Component() : this(null, null)
        {
        }

        public Component(string preset) : this(preset, null)
        {
        }

        public Component(string preset, string name) : base(LayoutTypes.Frame)
        {
            if (name != null)
            {
                Name = name;
            }
            PresetName = preset;
            Preset = PresetManager.GetPreset(preset);
            if (Preset?.RootLayout != null)
            {
                Preset.RootLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
                Preset.RootLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
                Add(Preset.RootLayout);
            }
            if (Preset != null)
            {
                Preset.SetComponentProperty(this);
            }
            InitializeComponent(Preset);
            KeyEvent += OnKeyEvent;
            FocusGained += OnFocusGainedEvent;
            FocusLost += OnFocusLostEvent;
        }

        /// <summary>
        /// Raised when the OK key is released on the component.
        /// </summary>
        public event EventHandler<ExecuteEventArgs> Execute
        {
            add => executeHandler += value;
            remove => executeHandler -= value;
        }

        /// <summary>
        /// The name the preset was asked for.
        /// </summary>
        public string PresetName { get; }

        /// <summary>
        /// Whether a bridge has bound the component to an item of its source.
        /// </summary>
        internal bool IsBinded { get; set; }

        /// <summary>
        /// The component's preset; null when the name was unknown.
        /// </summary>
        internal PresetBase Preset { get; private set; }

        /// <summary>
        /// The element of the preset's tree under the name, or null.
        /// </summary>
        public View GetElement(string name) => Preset?.GetElement(name);

        /// <summary>
        /// Run once by the constructor after the preset's tree is in place.
        /// </summary>
        internal virtual void InitializeComponent(PresetBase preset)
        {
        }

        /// <summary>
        /// Sees every key that reaches the component; true consumes it. The default raises Execute
        /// when Return is released.
        /// </summary>
        public virtual bool OnKey(Key key)
        {
            if (key.State == Key.StateType.Up && key.KeyPressedName == "Return")
            {
                OnExecute();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Raises Execute.
        /// </summary>
        internal void OnExecute()
        {
            executeHandler?.Invoke(this, new ExecuteEventArgs());
        }

        public virtual void OnFocusGained()
        {
        }

        public virtual void OnFocusLost()
        {
        }

        /// <summary>
        /// Releases what the component holds; run by Dispose.
        /// </summary>
        internal virtual void Destroy()
        {
        }

        /// <summary>
        /// The long-press motions a component can play.
        /// </summary>
        public enum LongPressMotionTypes
        {
            Type01,
            Type02,
        }

        /// <summary>
        /// The motion played while the component is long-pressed.
        /// </summary>
        internal virtual LongPressMotionTypes LongPressMotionType { get; set; } = LongPressMotionTypes.Type01;

        /// <summary>
        /// Lays the component out, then lets it update what it shows (OnUpdate).
        /// </summary>
        public override void UpdateLayout()
        {
            base.UpdateLayout();
            OnUpdate();
        }

        /// <summary>
        /// Run after each layout, for the component to update what it shows.
        /// </summary>
        protected virtual void OnUpdate()
        {
        }

        /// <summary>
        /// Whether a state may change the property of the key; the base knows none.
        /// </summary>
        internal virtual bool CanBeChanged(string key) => false;

        /// <summary>
        /// Gives the colour to the part the theme colour property names; false when the component
        /// has no such part.
        /// </summary>
        public virtual bool SetColorByPropertyInternal(string property, Color color) => false;

        /// <summary>
        /// Loads the images and other resources the component shows.
        /// </summary>
        internal virtual void LoadResource()
        {
        }

        internal virtual Color GetPlaneColor() => BackgroundColor;

        internal virtual void SetPlaneColor(Color color) => BackgroundColor = color;

        private bool OnKeyEvent(object source, KeyEventArgs e) => OnKey(e.Key);

        private void OnFocusGainedEvent(object sender, EventArgs e) => OnFocusGained();

        private void OnFocusLostEvent(object sender, EventArgs e) => OnFocusLost();

        protected override void Dispose(DisposeTypes type)
        {
            if (disposed)
            {
                return;
            }
            KeyEvent -= OnKeyEvent;
            FocusGained -= OnFocusGainedEvent;
            FocusLost -= OnFocusLostEvent;
            Destroy();
            Preset?.Destroy();
            base.Dispose(type);
        }
    }
}
