using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The base of the FLUX components: a frame layout that shows its preset's tree (the preset
    /// named when it is made, from PresetManager) filling it, takes the preset's settings, and
    /// answers keys: OnKey sees each key no KeyEvent handler consumed; the OK key (Return) released
    /// on it raises Execute.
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
            Setup(preset, name);
        }

        /// <summary>
        /// A component on the native view the handle stands for (a text label's, an image view's).
        /// </summary>
        internal Component(string preset, IntPtr cPtr, bool cMemoryOwn) : base(LayoutTypes.Frame, cPtr, cMemoryOwn)
        {
            Setup(preset, null);
        }

        internal Component(IntPtr cPtr, bool cMemoryOwn) : this(null, cPtr, cMemoryOwn)
        {
        }

        private void Setup(string preset, string name)
        {
            if (name != null)
            {
                Name = name;
            }
            presetName = preset;
            Preset = PresetManager.GetPreset(preset);
            CreateTree();
            if (Preset != null)
            {
                Preset.SetComponentProperty(this);
            }
            InitializeComponent(Preset);
            if (Preset != null && Preset.ComponentState.HasValues)
            {
                State.CopyFrom(Preset.ComponentState);
                ApplyStateProperty(State.CurrentState);
            }
            KeyEvent += OnKeyEvent;
            TouchEvent += OnTouched;
            HoverEvent += OnHovered;
            FocusGained += OnFocusGainedEvent;
            FocusLost += OnFocusLostEvent;
            AccessibilityManager.Instance.HighContrastChanged += OnHighContrastChanged;
            AccessibilityManager.Instance.EnlargeChanged += OnEnlargeChanged;
        }

        /// <summary>
        /// Run when high contrast is turned on or off, for the component to redraw.
        /// </summary>
        protected virtual void OnHighContrastChanged(object sender, EventArgs e) => HandleHighcontrast(AccessibilityManager.Instance.HighContrast);

        /// <summary>
        /// Run when enlargement is turned on or off, for the component to resize.
        /// </summary>
        protected virtual void OnEnlargeChanged(object sender, EventArgs e) => ApplyScaleValue();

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
        public string PresetName => presetName;

        /// <summary>
        /// The name of the preset the component shows (a component that takes another preset
        /// sets it).
        /// </summary>
        internal string presetName;

        /// <summary>
        /// Whether a bridge has bound the component to an item of its source.
        /// </summary>
        internal bool IsBinded { get; set; }

        /// <summary>
        /// The component's preset; null when the name was unknown.
        /// </summary>
        internal PresetBase Preset { get; set; }

        /// <summary>
        /// The component's preset (Preset), as the components read it.
        /// </summary>
        internal PresetBase preset => Preset;

        /// <summary>
        /// The preset's elements by tree index, and the tree index of each element name.
        /// </summary>
        internal System.Collections.Generic.Dictionary<string, View> elements => Preset?.elements ?? (presetlessElements ??= new System.Collections.Generic.Dictionary<string, View>());

        // The element tables of a component made without a preset (e.g. a Card given a null preset name).
        private System.Collections.Generic.Dictionary<string, View> presetlessElements;

        internal System.Collections.Generic.Dictionary<string, string> elementName => Preset?.ElementName ?? (presetlessElementNames ??= new System.Collections.Generic.Dictionary<string, string>());

        private System.Collections.Generic.Dictionary<string, string> presetlessElementNames;

        /// <summary>
        /// The element of the preset's tree under the name, made on demand if the component makes it so; else null.
        /// </summary>
        public View GetElement(string name) => Preset?.GetElement(name) ?? GetOnDemandCreatedElement(name);

        /// <summary>
        /// Run once by the constructor after the preset's tree is in place.
        /// </summary>
        internal virtual void InitializeComponent(PresetBase preset)
        {
        }

        /// <summary>
        /// Sees every key that reaches the component; true consumes it. The default raises Execute
        /// when Return is released after it was pressed on this component (a release whose press
        /// went to another view, e.g. one that moved the focus here, executes nothing).
        /// </summary>
        public virtual bool OnKey(Key key)
        {
            if (key.State == Key.StateType.Up && key.KeyPressedName == "Return" && okKeyHeld)
            {
                okKeyHeld = false;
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
        /// Passed to LongPressExecute.
        /// </summary>
        public class LongPressExecuteEventArgs : EventArgs
        {
        }

        /// <summary>
        /// Raised when the component is long-pressed (OnLongPressExecute).
        /// </summary>
        public event EventHandler<LongPressExecuteEventArgs> LongPressExecute;

        internal void OnLongPressExecute() => LongPressExecute?.Invoke(this, new LongPressExecuteEventArgs());

        /// <summary>
        /// Which pointer inputs ("Touch", "Tap", ...) the component takes; kept and read back.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, bool> InputEnabler { get; } = new System.Collections.Generic.Dictionary<string, bool>();

        /// <summary>
        /// Whether a pointer is pressed on the component (set by the list that holds it).
        /// </summary>
        public bool Touched { get; set; }

        public PointingBehaviorMode PointingBehavior { get; set; } = PointingBehaviorMode.NONE;

        /// <summary>
        /// Whether the component holds the focus.
        /// </summary>
        public bool Focused
        {
            get => HasFocus() || focusedForced;
            set
            {
                // Shows the component as focused (or not) without moving the focus.
                focusedForced = value;
                UpdateCurrentState();
            }
        }

        private bool focusedForced;

        /// <summary>
        /// Whether the component holds the focus or is shown as focused.
        /// </summary>
        internal bool IsFocused => Focused;

        /// <summary>
        /// Whether the focus the component takes now comes from a pointer (a tap) rather than a key.
        /// </summary>
        internal bool FocusedByPointing { get; set; }

        private bool isItemForFastScroll = false;

        /// <summary>
        /// Whether the component is an item of a list that scrolls fast now (a held key); the
        /// component then drops what slows the scroll (ApplyAsFastScrollItem).
        /// </summary>
        internal bool IsItemForFastScroll
        {
            get => isItemForFastScroll;
            set
            {
                if (isItemForFastScroll != value)
                {
                    isItemForFastScroll = value;
                    ApplyAsFastScrollItem(value);
                }
            }
        }

        /// <summary>
        /// Whether the component plays the move and select sounds (AudioFeedback).
        /// </summary>
        public bool AudioFeedbackEnabled { get; set; } = true;

        /// <summary>
        /// Whether the component's place is left unrounded when the focus moves to it.
        /// </summary>
        internal bool AutoFocusRoundingOffEnabled { get; set; }

        /// <summary>
        /// Moves the focus to the component.
        /// </summary>
        public void SetFocus() => FocusManager.Instance.SetCurrentFocusView(this);

        /// <summary>
        /// Takes the focus away from the component, if it has it.
        /// </summary>
        public void KillFocus()
        {
            if (HasFocus())
            {
                FocusManager.Instance.ClearFocus();
            }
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
            PreUpdateLayout();
            if (LayoutParam?.EnableGetHeightByWidth == true)
            {
                UnitSizeHeight = GetHeightByWidth();
            }
            base.UpdateLayout();
            PostUpdateLayout();
            // Not again while the component's own OnUpdate runs (a tooltip's lays itself out anew).
            if (!inOnUpdate)
            {
                inOnUpdate = true;
                try { OnUpdate(); } finally { inOnUpdate = false; }
            }
        }

        private bool inOnUpdate;

        /// <summary>
        /// The unit height the component needs at its current width (used when
        /// LayoutParam.EnableGetHeightByWidth is set).
        /// </summary>
        internal virtual int GetHeightByWidth() => UnitSizeHeight;

        /// <summary>
        /// Run after each layout, once the new sizes are known.
        /// </summary>
        internal virtual void PostUpdateLayout()
        {
        }

        /// <summary>
        /// Run before each layout, for the component to ready what it lays out.
        /// </summary>
        internal virtual void PreUpdateLayout()
        {
        }

        /// <summary>
        /// Releases the component's own parts; run by Dispose before Destroy.
        /// </summary>
        internal virtual void DisposeComponent()
        {
        }

        /// <summary>
        /// Sees each touch on the component; true consumes it.
        /// </summary>
        internal virtual bool OnTouched(object source, TouchEventArgs e) => false;

        /// <summary>
        /// Sees each hover of a pointer over the component; true consumes it.
        /// </summary>
        internal virtual bool OnHovered(object source, HoverEventArgs e) => false;

        /// <summary>
        /// Redraws the component for high contrast on or off; run when it changes.
        /// </summary>
        internal virtual void HandleHighcontrast(bool isHighcontrast)
        {
        }

        /// <summary>
        /// Takes the scale enlargement asks for; run when it changes.
        /// </summary>
        internal virtual void ApplyScaleValue()
        {
        }

        /// <summary>
        /// The motion that shows the component (null: it appears at once).
        /// </summary>
        internal virtual FluxAnimationPlayer GetAppearAnimator() => appearAnimationPlayer;

        /// <summary>
        /// The motion that hides the component (null: it disappears at once).
        /// </summary>
        internal virtual FluxAnimationPlayer GetDisappearAnimator() => disappearAnimationPlayer;

        internal virtual void PlayAppearAnimation() => GetAppearAnimator()?.Play();

        internal virtual void PlayDisappearAnimation() => GetDisappearAnimator()?.Play();

        /// <summary>
        /// The element of the preset under the name, made when first asked for (GetElement) by components that
        /// make their parts on demand; here none.
        /// </summary>
        internal virtual ComponentBase GetOnDemandCreatedElement(string name) => null;

        /// <summary>
        /// Makes the component light enough to scroll fast in a list (or back).
        /// </summary>
        internal virtual void ApplyAsFastScrollItem(bool enable)
        {
        }

        /// <summary>
        /// The height in pixels the component takes at the width (pixels): its own height here.
        /// </summary>
        internal virtual int MeasureHeightPixel(int width) => (int)SizeHeight;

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

        private bool OnKeyEvent(object source, KeyEventArgs e)
        {
            if (PressedStateEnabled && e.Key.KeyPressedName == "Return" && (e.Key.State == Key.StateType.Down) != pressed)
            {
                pressed = e.Key.State == Key.StateType.Down;
                UpdateCurrentState();
            }
            return false;
        }

        // OnKey runs after the KeyEvent handlers, only when none of them consumed the key (as NUI
        // runs a custom view's OnKey): a popup's button handler that takes Return raises no Execute,
        // nor does a press a handler took (a toggle button that steps on the press), one that
        // moved the focus away or one on a disabled component. A list's item is clicked by its list
        // on the press ("Click") (103's NList, which holds the focus for its items, clicks its focused
        // one itself); its Execute comes from pointer input only, and the release goes on to the
        // list's own key handlers.
        internal override bool OnKeyAfterHandlers(Key key)
        {
            okKeyHeld |= key.KeyPressedName == "Return" && key.State == Key.StateType.Down && HasFocus() && !disabled && !IsListItem();
            return OnKey(key);
        }

        internal virtual bool IsListItem()
        {
            for (View view = GetParent() as View; view != null; view = view.GetParent() as View)
            {
                if (view is ScrollableBase)
                {
                    return true;
                }
            }
            return false;
        }

        private void OnFocusGainedEvent(object sender, EventArgs e)
        {
            UpdateCurrentState();
            OnFocusGained();
        }

        // Whether the focus moved on to a part of the component and stays within it.
        private bool focusWithin;

        // Focus that moves on to a part of the component (a list tile's inner button) stays within it: the
        // component neither loses it nor gains it again when it comes back, and loses it when it leaves
        // that part for a view outside the component.
        internal override void RaiseFocusLost()
        {
            View current = FocusManager.Instance.GetCurrentFocusView();
            for (View view = current; view != null; view = view.GetParent() as View)
            {
                if (view == this)
                {
                    focusWithin = true;
                    if (current != this)
                    {
                        current.FocusLost += OnFocusLostWithin;
                    }
                    return;
                }
            }
            focusWithin = false;
            base.RaiseFocusLost();
        }

        public override bool HasFocus() => base.HasFocus() || focusWithin;

        internal override void RaiseFocusGained()
        {
            bool within = focusWithin;
            focusWithin = false;
            if (!within)
            {
                base.RaiseFocusGained();
            }
        }

        private void OnFocusLostWithin(object sender, EventArgs e)
        {
            ((View)sender).FocusLost -= OnFocusLostWithin;
            RaiseFocusLost();
        }

        private void OnFocusLostEvent(object sender, EventArgs e)
        {
            pressed = false;
            okKeyHeld = false;
            UpdateCurrentState();
            OnFocusLost();
        }

        private bool selected;
        private bool disabled;
        private bool isChecked;
        private bool pressed;
        private bool okKeyHeld;

        /// <summary>
        /// The component's visual state (see ComponentState); it follows Selected, Disabled,
        /// Checked, the focus and, when PressedStateEnabled, the OK key held on the component.
        /// </summary>
        public new ComponentState State { get; } = new ComponentState();

        public bool Selected
        {
            get => selected;
            set
            {
                selected = value;
                UpdateCurrentState();
            }
        }

        public bool Disabled
        {
            get => disabled;
            set
            {
                disabled = value;
                UpdateCurrentState();
            }
        }

        public bool Checked
        {
            get => isChecked;
            set
            {
                isChecked = value;
                UpdateCurrentState();
            }
        }

        /// <summary>
        /// Whether holding the OK key on the component puts it in a Pressed state.
        /// </summary>
        public bool PressedStateEnabled { get; set; }

        /// <summary>
        /// The state the flags and the focus make: Disabled, Selected or Normal, then Focused,
        /// Checked and Pressed as they hold (e.g. "SelectedFocused").
        /// </summary>
        private string ComposeState() =>
            (disabled ? StateUtility.Disabled : selected ? StateUtility.Selected : StateUtility.Normal)
            + (Focused ? StateUtility.Focused : "") + (isChecked ? StateUtility.Checked : "") + (pressed ? StateUtility.Pressed : "");

        private void UpdateCurrentState() => PropagateState(ComposeState());

        /// <summary>
        /// Sets the value a state gives a property; when the component is in that state (or the
        /// state is Basic or StateAll) the values are applied again.
        /// </summary>
        public void UpdateStateProperty(string stateName, string propertyName, object value)
        {
            State.ChangeStatePropertyValueInternal(stateName, propertyName, value);
            if (stateName == StateUtility.Basic || stateName == StateUtility.StateAll || stateName == State.CurrentState)
            {
                ApplyStateProperty(State.CurrentState);
            }
        }

        /// <summary>
        /// Puts the component in the state (applying its values) and passes the state down to the
        /// components below that take it (EnablePropagateState); bForceUpdate applies the values
        /// even when the component is in the state already.
        /// </summary>
        internal virtual void PropagateState(string toState, FluxAnimationPlayer animator = null, bool bForceUpdate = false)
        {
            string fromState = State.CurrentState;
            if (State.ChangeState(toState) || bForceUpdate)
            {
                PrepareStateMotion(animator);
                ApplyStateProperty(toState, animator);
                ApplyComponentStateSpec(toState);
                State.RaisePostStateAction(fromState, toState);
            }
            foreach (View child in Children.ToArray())
            {
                PropagateStateBelow(child, toState, animator, bForceUpdate);
            }
        }

        private static void PropagateStateBelow(View view, string toState, FluxAnimationPlayer animator, bool bForceUpdate)
        {
            if (view is Component component)
            {
                if (component.EnablePropagateState)
                {
                    component.PropagateState(toState, animator, bForceUpdate);
                }
                return;
            }
            foreach (View child in view.Children.ToArray())
            {
                PropagateStateBelow(child, toState, animator, bForceUpdate);
            }
        }

        /// <summary>
        /// Gives the component the values of its current state.
        /// </summary>
        internal virtual void ApplyStateProperty(string changeState, FluxAnimationPlayer animator = null)
        {
            StateProperty stateProperty = State.GetCurrentStateProperty();
            if (stateProperty.animatable.Count != 0)
            {
                SetPropertyBoost(stateProperty.animatable);
            }
            if (stateProperty.unanimatable.Count != 0)
            {
                SetProperty(stateProperty.unanimatable);
            }
        }

        /// <summary>
        /// Run after a state's values are applied, for the component's own state rules.
        /// </summary>
        internal virtual void ApplyComponentStateSpec(string state)
        {
        }

        /// <summary>
        /// Run before a state's values are applied, with the animation that will move them.
        /// </summary>
        internal virtual void PrepareStateMotion(FluxAnimationPlayer animator)
        {
        }

        /// <summary>
        /// Lays the component out again at its present size.
        /// </summary>
        internal void UpdateLayoutWithoutSize()
        {
            float width = SizeWidth;
            float height = SizeHeight;
            UpdateLayout();
            if (SizeWidth != width || SizeHeight != height)
            {
                SizeWidth = width;
                SizeHeight = height;
            }
        }

        /// <summary>
        /// Adds the tree of the preset (Preset), filling the component, unless it is there.
        /// </summary>
        internal void CreateTree()
        {
            if (Preset?.RootLayout != null && Preset.RootLayout.GetParent() != this)
            {
                Preset.RootLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
                Preset.RootLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
                base.Add(Preset.RootLayout); // the tree is the component's own, not content for an Add override (ScrollView, OpenView)
            }
        }

        /// <summary>
        /// Run when the animation of a state change has finished.
        /// </summary>
        internal virtual void onStateChangeAnimationFinished(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Sets the animatable values (no animation plays here: they are set at once).
        /// </summary>
        internal void SetPropertyBoost(System.Collections.Generic.Dictionary<string, object> values) => SetProperty(values);

        /// <summary>
        /// Sets each of the component's properties named (public or internal), converting a
        /// number to the property's type; a name the component has no settable property for is
        /// skipped.
        /// </summary>
        internal void SetProperty(System.Collections.Generic.Dictionary<string, object> values)
        {
            if (values == null)
            {
                return;
            }
            foreach (System.Collections.Generic.KeyValuePair<string, object> pair in values)
            {
                System.Reflection.PropertyInfo property = FindProperty(GetType(), pair.Key);
                if (property == null)
                {
                    continue;
                }
                object value = pair.Value;
                if (value != null && !property.PropertyType.IsInstanceOfType(value) && value is IConvertible)
                {
                    value = Convert.ChangeType(value, Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType, System.Globalization.CultureInfo.InvariantCulture);
                }
                property.SetValue(this, value);
            }
        }

        private static System.Reflection.PropertyInfo FindProperty(Type type, string name)
        {
            for (; type != null; type = type.BaseType)
            {
                System.Reflection.PropertyInfo property = type.GetProperty(name, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly);
                if (property != null && property.CanWrite)
                {
                    return property;
                }
            }
            return null;
        }

        /// <summary>
        /// The theme colour of the component's plane (its background).
        /// </summary>
        public const string PlaneThemeColor = "PlaneColorInternal";

        /// <summary>
        /// The colour of the component's plane, as its theme colour sets it.
        /// </summary>
        internal Color PlaneColorInternal
        {
            get => GetPlaneColor();
            set => SetPlaneColor(value);
        }

        /// <summary>
        /// The motions that show and hide the component (set by the components that have them).
        /// </summary>
        internal FluxAnimationPlayer appearAnimationPlayer;

        internal FluxAnimationPlayer disappearAnimationPlayer;

        /// <summary>
        /// Shows the component and plays its appear motion (the component's players are taken
        /// from GetAppearAnimator/GetDisappearAnimator when first needed).
        /// </summary>
        public void ShowWithAppearAnimation()
        {
            appearAnimationPlayer ??= GetAppearAnimator();
            disappearAnimationPlayer?.Stop();
            Show();
            PlayAppearAnimation();
        }

        /// <summary>
        /// Plays the disappear motion and hides the component when it ends (at once when the
        /// component has no disappear player: its own PlayDisappearAnimation then runs first).
        /// </summary>
        public void HideWithDisappearAnimation()
        {
            disappearAnimationPlayer ??= GetDisappearAnimator();
            appearAnimationPlayer?.Stop();
            if (disappearAnimationPlayer == null)
            {
                PlayDisappearAnimation();
                Hide();
                return;
            }
            disappearAnimationPlayer.Finished -= OnDisappearFinished;
            disappearAnimationPlayer.Finished += OnDisappearFinished;
            PlayDisappearAnimation();
        }

        private void OnDisappearFinished(object sender, EventArgs e)
        {
            ((FluxAnimationPlayer)sender).Finished -= OnDisappearFinished;
            Hide();
        }

        /// <summary>
        /// Stops the motions the component is playing (appear, disappear, press feedback).
        /// </summary>
        public void StopPlayingMotion()
        {
            appearAnimationPlayer?.Stop();
            disappearAnimationPlayer?.Stop();
            pressFeedbackAnimation?.Stop();
        }

        private FluxAnimationPlayer pressFeedbackAnimation;

        /// <summary>
        /// Plays the short shrink-and-back motion that answers a press.
        /// </summary>
        internal void PlayPressFeedbackAnimation()
        {
            pressFeedbackAnimation?.Stop();
            pressFeedbackAnimation = new FluxAnimationPlayer();
            pressFeedbackAnimation.Duration = Constant.DURATION_BASIC_01;
            pressFeedbackAnimation.AnimateTo(this, "Scale", new Vector3(Constant.SCALE_SELECT, Constant.SCALE_SELECT, 1.0f), 0, Constant.DURATION_BASIC_01 / 2);
            pressFeedbackAnimation.AnimateTo(this, "Scale", new Vector3(Constant.SCALE_ORIGINAL, Constant.SCALE_ORIGINAL, 1.0f), Constant.DURATION_BASIC_01 / 2, Constant.DURATION_BASIC_01);
            pressFeedbackAnimation.Play();
        }

        /// <summary>
        /// Whether the component is held by a long press (set by the list that holds it).
        /// </summary>
        public bool LongPressed { get; set; }

        /// <summary>
        /// Whether the component plays its focus motion (scale up) when it takes the focus.
        /// </summary>
        public bool DefaultFocusMotionEnabled { get; set; }

        /// <summary>
        /// Whether the component keeps its unit height when its preset would change it.
        /// </summary>
        internal bool IsUnitSizeHeightLocked { get; set; }

        /// <summary>
        /// Sets the value a state gives a property (see UpdateStateProperty).
        /// </summary>
        internal void UpdateStatePropertyInternal(string stateName, string propertyName, object value) => UpdateStateProperty(stateName, propertyName, value);

        /// <summary>
        /// The width of the line drawn around the component, in pixels.
        /// </summary>
        public uint BorderWidth
        {
            get => (uint)BorderlineWidth;
            set => BorderlineWidth = value;
        }

        /// <summary>
        /// The colour the component is multiplied by (kept and read back).
        /// </summary>
        public Color Color { get; set; }

        /// <summary>
        /// The colour of the line drawn around the component.
        /// </summary>
        internal Color BorderColor
        {
            get => BorderlineColor;
            set => BorderlineColor = value;
        }

        /// <summary>
        /// Disposes the views below the component (and theirs), leaving it empty.
        /// </summary>
        internal void DestroyTree()
        {
            foreach (View child in Children.ToArray())
            {
                Remove(child);
                child.Dispose();
            }
        }

        /// <summary>
        /// Raises Execute as the OK key does.
        /// </summary>
        internal void SendExecuteEvent() => OnExecute();

        protected override void Dispose(DisposeTypes type)
        {
            if (disposed)
            {
                return;
            }
            KeyEvent -= OnKeyEvent;
            TouchEvent -= OnTouched;
            HoverEvent -= OnHovered;
            FocusGained -= OnFocusGainedEvent;
            FocusLost -= OnFocusLostEvent;
            AccessibilityManager.Instance.HighContrastChanged -= OnHighContrastChanged;
            AccessibilityManager.Instance.EnlargeChanged -= OnEnlargeChanged;
            DisposeComponent();
            Destroy();
            Preset?.Destroy();
            base.Dispose(type);
        }
    }
}
