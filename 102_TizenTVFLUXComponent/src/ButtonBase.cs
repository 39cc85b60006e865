using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using FluxView = Tizen.TV.FLUX.FluxView;
using NUIView = Tizen.NUI.BaseComponents.View;
using NUIColor = Tizen.NUI.Color;


namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// This is the class for Button used in Flux UI Framework.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [SuppressMessage("StyleCopPlus.StyleCopPlusRules", "SP0001:AvoidCommentsWithEmbeddedSlashes", Justification = "Disable STYLECOP+ rule check.")]
    public class ButtonBase : Component
    {
        /// <summary>
        /// Set by InitializeComponent, which the base constructor runs before Initialize checks it;
        /// a preset that is not a ButtonBasicPreset leaves it null and makes Initialize throw.
        /// </summary>
        internal ButtonBasicPreset buttonBasicPreset;
        private EventHandler<StateChangedArgs> stateChangedHandler;
        /// <summary>
        /// Null means the size follows the layout. Once a capsule type is given, ButtonSizeChanged
        /// stops resizing for the life of the button.
        /// </summary>
        internal CapsuleTypes? capsuleType = null;
        /// <summary>
        /// This shows the buttons whose preset type is in preset Enumerator.<br />
        /// //GridLayout has a list of preset.
        /// </summary>
        /// <param name="preset">Preset type of button/label</param>
        /// <param name="name">Name of the Button<example> ButtonBase button = new ButtonBase("C_ButtonBasic_01", "Button").</example><example>ButtonBase button2 = new ButtonBase("C_ButtonBasic_01").</example></param>
        /// <example>
        /// <code>
        /// ButtonBase button = new ButtonBase("C_ButtonBasic_01", "Button");
        /// NavigationFrame.RootContentFrame.Content = button;
        /// </code>
        /// </example>
        public ButtonBase(string preset, string name = null) : base(preset, name)
        {
            Initialize();
        }

        /// <summary>
        /// This is the Constructor for Capsule Types of buttons.<br />
        /// The  Capsule types use the same presets, but only sizes change.<br />
        /// * Only following preset support sizes.<br />
        /// C_ButtonBasicText_01<br />
        /// C_ButtonBasicTextIcon_01<br />
        /// C_ButtonBasicTextIcon_02<br />
        /// C_ButtonPlainText_01<br />
        /// C_ButtonPlainTextIcon_01<br />
        /// C_ButtonPlainTextIcon_02<br />
        /// * After using the constructor, size changes are no longer possible.<br />
        /// </summary>
        /// <param name="preset">Preset type of button/label</param>
        /// <param name="name">Name of the Button<example> ButtonBase button = new ButtonBase("C_ButtonPlainText_01", "Button", ButtonBase.CapsuleTypes.Capsule1).</example></param>
        /// <param name="capsuleType">Size types of execute capsule buttons</param>
        /// <example>
        /// <code>
        /// ButtonBase button = new ButtonBase("C_ButtonPlainText_01", "Button", ButtonBase.CapsuleTypes.Capsule1);
        /// NavigationFrame.RootContentFrame.Content = button;
        /// </code>
        /// </example>
        public ButtonBase(string preset, string name, CapsuleTypes capsuleType) : base(preset, name)
        {
            // The field must be set before Initialize, because Initialize reads it to apply the
            // capsule size.
            this.capsuleType = capsuleType;
            Initialize();
        }

        /// <summary>
        /// This event handles the state changed event.
        /// </summary>
        /// <event cref="StateChangedEvent">
        /// Occurs when the state of Button has changed.
        /// </event>
        [SuppressMessage("Microsoft.Design", "CA1714:FlagsEnumsShouldHavePluralNames", Justification = "Disable STYLECOP+ rule check.")]
        public event EventHandler<StateChangedArgs> StateChangedEvent
        {
            add
            {
                // Handlers are kept in a private delegate so that only AddStateChangedEvent raises
                // them, and only on a Return key press.
                this.stateChangedHandler += value;
            }
            remove
            {
                this.stateChangedHandler -= value;
            }
        }

        /// <summary>
        /// Defines the preset of other theme values.
        /// </summary>
        private string privateThemeTextColorPreset
        {
            get
            {
                // With no label element, the getter returns an empty string and the setter does
                // nothing, so this property is a no-op for presets without a label.
                return buttonBasicPreset.Label != null ? buttonBasicPreset.Label.ThemeTextColorPreset : string.Empty;
            }

            set
            {
                if (buttonBasicPreset.Label != null)
                {
                    buttonBasicPreset.Label.ThemeTextColorPreset = value;
                }
            }
        }

        /// <summary>
        /// Defines the value of ThemeTextColorPreset.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ThemeTextColorPresetProperty =
           BindableProperty.Create(nameof(ThemeTextColorPreset), typeof(string), typeof(ButtonBase), default(string), BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
           {
               var view = (ButtonBase)bindable;
               view.privateThemeTextColorPreset = (string)newValue;
           },
           defaultValueCreator: (bindable) =>
           {
               var view = (ButtonBase)bindable;
               // The default is read from the preset's label, so before any set, GetValue reports
               // the theme's own value and not null.
               return view.privateThemeTextColorPreset;
           }
            );

        /// <summary>
        /// Defines the value of ThemeTextColorPreset.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string ThemeTextColorPreset
        {
            get
            {
                return (string)GetValue(ThemeTextColorPresetProperty);
            }
            set
            {
                SetValue(ThemeTextColorPresetProperty, value);
            }
        }

        /// <summary>
        /// Defines the property map of background plate.
        /// </summary>
        private Dictionary<string, object> privateBackgroundPropertyMap
        {
            set
            {
                // A null map is ignored. It does not clear properties that were set earlier.
                if (value == null)
                {
                    return;
                }

                if (buttonBasicPreset.Background != null)
                {
                    // This removes keys from the same dictionary it is enumerating. Dictionary
                    // enumeration throws InvalidOperationException once the collection changes, so
                    // a map holding more than one key that cannot be changed may fail here.
                    foreach (KeyValuePair<string, object> property in value)
                    {
                        if (!buttonBasicPreset.Background.CanBeChanged(property.Key))
                        {
                            value.Remove(property.Key);
                        }
                    }

                    // Only keys that the background allows to change reach SetProperty, and the
                    // caller's dictionary is left without the rejected keys.
                    buttonBasicPreset.Background.SetProperty(value);
                }
            }
        }

        /// <summary>
        /// Defines the value of BackgroundPropertyMap.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty BackgroundPropertyMapProperty =
           BindableProperty.Create(nameof(BackgroundPropertyMap), typeof(Dictionary<string, object>), typeof(ButtonBase), default(Dictionary<string, object>), BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
           {
               var view = (ButtonBase)bindable;
               view.privateBackgroundPropertyMap = (Dictionary<string, object>)newValue;
           });

        /// <summary>
        /// Defines the value of BackgroundPropertyMap.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Dictionary<string, object> BackgroundPropertyMap
        {
            set
            {
                SetValue(BackgroundPropertyMapProperty, value);
            }
        }

        /// <summary>
        /// This call the internal logic to update its layout
        /// </summary>
        /// <privilege>
        /// http://tizen.org/privilege/tv.uifw
        /// </privilege>
        /// <since_tizen>8</since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void UpdateLayout()
        {
            base.UpdateLayout();
        }

        /// <summary>
        /// This Initializes and updates properties that are related with Button.<br />
        /// * Note for Translator : <br />
        /// You can override this method for implementing a complex initialization. Almost Flux UI framework's View uses this method.
        /// </summary>
        /// <param name="preset">XAML preset, Refer to <see cref="Loader.Xaml.IECore.SetComponentTable()" /></param>
        /// <privilege>
        /// http://tizen.org/privilege/tv.uifw
        /// </privilege>
        /// <since_tizen>8</since_tizen>
        /// <example>
        /// <code>
        /// Attention Translators! : Please code with رTheme.GetVisualSpec()ر. The example code give you how to use this.
        ///  ---- Initialize function with the setting Theme information for F1 Theme.
        ///  protected override void Initialize(PresetBase preset)
        ///  {
        ///    var component = preset as ButtonBasicPreset;    //Cast the instance of this class to a real instance.
        ///    if (component != null)                          //Make sure component is not null.
        ///        {
        ///          if ((Theme.GetVisualSpec(Type.Button, VisualSpecSize) as IRoundRectSpec).CornerRadius < 50)
        ///          {
        ///              component.ApplyVisualSpecAsSize(component.smallRadius); //In Button, smallRadius, normalRadius are created defined. (Please refer to each theme.)
        ///          }
        ///          else
        ///          {
        ///              component.ApplyVisualSpecAsSize(component.normalRadius);
        ///          }
        ///    }
        /// }
        /// </code>
        /// </example>
        internal override void InitializeComponent(PresetBase preset)
        {
            // Keep FocusMotion as default with overriding
            this.DefaultFocusMotionEnabled = true;
            buttonBasicPreset = preset as ButtonBasicPreset;

            if (Tizen.TV.UIFW.UIConfig.UIConfig.SupportPointingMode == Tizen.TV.UIFW.UIConfig.UIConfig.PointingMode.Stroke)
            {
                UIPlate background = GetElement("Background") as UIPlate;
                if (background != null)
                {
                    // Use stroke for focus change, and related logic is already applied. ( PropagateState at Button.cs )
                    background.FocusedStateStrokeEnabled = true;
                }
            }
        }
        /// <summary>
        /// This method is called by framework when release all instances.<br />
        /// * Note for Translator : <br />
        /// To prevent warning message, translator need to implement protected method with override keyword for standby releasing the instances.<br />
        /// * Translator needs to add 'base.Dispose(type)' for releasing the memory
        /// </summary>
        /// <param name="type">DisposeTypes : Explicit or Implicit</param>
        /// <privilege>
        /// http://tizen.org/privilege/tv.uifw
        /// </privilege>
        /// <since_tizen>8</since_tizen>
        [SuppressMessage("StyleCopPlus.StyleCopPlusRules", "SP0100:AdvancedNamingRules", Justification = "Disable STYLECOP+ rule check.")]
        protected override void Dispose(DisposeTypes type)
        {
            // Guard against a second Dispose. The handlers and preset reference are released only
            // once.
            if (disposed)
            {
                return;
            }

            // Handlers are detached only on explicit disposal. On implicit disposal the object is
            // being collected anyway, and touching other managed objects is not allowed.
            if (type == DisposeTypes.Explicit)
            {
                this.KeyEvent -= OnKeyEvent;
                FocusGained -= OnFocusGained;
                SizeChanged -= ButtonSizeChanged;
            }

            // Call base class Dispose to release resources
            base.Dispose(type);
            // The preset is cleared after base.Dispose, so the overrides of Get/SetPlaneColor that
            // use ?. simply return null or do nothing after disposal.
            this.buttonBasicPreset = null;
        }

        /// <summary>
        /// It handles the KeyEvent.
        /// </summary>
        /// <param name="source">The owner of the events.</param>
        /// <param name="e">View's keyEvent argument.</param>
        /// <privilege>
        /// http://tizen.org/privilege/tv.uifw
        /// </privilege>
        /// <since_tizen>8</since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected virtual bool OnKeyEvent(object source, NUIView.KeyEventArgs e)
        {
            switch (e.Key.State)
            {
                case Tizen.NUI.Key.StateType.Down:
                    {
                        // Only the Down state of Return triggers the sound, the state event and
                        // the animation, so holding the key does not fire them again on release.
                        if (e.Key.KeyPressedName == "Return")
                        {
                            AudioFeedback.Instance.Play(AudioFeedback.Pattern.Select);
                            // The state is reported as it is at the moment of the key press,
                            // before the press animation changes it.
                            AddStateChangedEvent(State.CurrentState);
                            PlayPressFeedbackAnimation();
                        }

                        break;
                    }

                default:
                    break;
            }

            // Returns false so the key event keeps propagating to parents and focus handling.
            return false;
        }

        /// <summary>
        /// Gets plane color of the preset.
        /// </summary>
        internal override NUIColor GetPlaneColor()
        {
            return this.buttonBasicPreset?.Background?.PlaneColorInternal;
        }

        /// <summary>
        /// Sets plane color of the preset.
        /// </summary>
        internal override void SetPlaneColor(NUIColor color)
        {
            if (this.buttonBasicPreset?.Background != null)
            {
                this.buttonBasicPreset.Background.PlaneColorInternal = color;
            }
        }

        internal override void PropagateState(string toState, FluxAnimationPlayer animator = null, bool bForceUpdate = false)
        {
            /* Focused + Pressed State  */
            if (State.CurrentState.Contains("Focused"))
            {
                // When focused, a pressed target, or leaving a pressed state, gets the focused
                // suffix. For example "Pressed" becomes "Pressed" + StateUtility.Focused, so the
                // pressed look keeps the focus styling.
                if (toState.Contains("Pressed") || State.CurrentState.Contains("Pressed"))
                {
                    toState = toState + StateUtility.Focused;
                }
            }

            base.PropagateState(toState, animator, bForceUpdate);
        }

        private void Initialize()
        {
            // This is thrown when the preset name did not produce a ButtonBasicPreset. The message
            // carries the preset value, while the parameter name is the formatted text.
            if (buttonBasicPreset == null)
            {
                throw new ArgumentNullException(string.Format("preset was wrong : {0}", preset));
            }

            if (capsuleType != null)
            {
                // Applied before the SizeChanged handler is attached, so the capsule size is never
                // replaced by the radius logic below.
                buttonBasicPreset.ApplyCapsuleType(this, capsuleType.Value);
            }

            this.Focusable = true;
            this.InputEnabler["TouchLongPress"] = true;
            this.InputEnabler["Touch"] = true;
            this.InputEnabler["Tap"] = true;

            // These handlers are detached in Dispose for explicit disposal only. Any handler added
            // here must also be removed there.
            this.KeyEvent += OnKeyEvent;
            FocusGained += OnFocusGained;
            SizeChanged += ButtonSizeChanged;
        }

        private void ButtonSizeChanged(object sender, FluxView.SizeChangedEventArgs e)
        {
            if (capsuleType != null)
            {
                //  When using capsule type, do not overwrite size.
                return;
            }

            if (buttonBasicPreset != null)
            {
                // Heights at or below SmallRadiusThreshold take the small corner radius, and
                // taller heights take the normal one. The radius is re-evaluated on every size
                // change.
                if (this.UnitSizeHeight <= buttonBasicPreset.SmallRadiusThreshold)
                {
                    buttonBasicPreset.ApplyVisualSpecAsSize(buttonBasicPreset.smallRadius);
                }
                else
                {
                    buttonBasicPreset.ApplyVisualSpecAsSize(buttonBasicPreset.normalRadius);
                }
            }
        }

        private void OnFocusGained(object sender, EventArgs e)
        {
            // Brings the focused button above its siblings so its focus effect and any child
            // tooltip are not drawn over by neighbours.
            RaiseToTop();
        }

        private void AddStateChangedEvent(string stateName)
        {
            var args = new StateChangedArgs
            {
                StateName = stateName
            };
            // Snapshot invoke with ?. so that having no subscribers is not an error.
            this.stateChangedHandler?.Invoke(this, args);
        }

        /// <summary>
        /// This represents event data of 'StateChanged' event.<br />
        /// </summary>
        /// <privilege>
        /// http://tizen.org/privilege/tv.uifw
        /// </privilege>
        /// <since_tizen>8</since_tizen>
        public class StateChangedArgs : EventArgs
        {
            /// <summary>
            /// Gets or sets the state name of this.'
            /// </summary>
            /// <privilege>
            /// http://tizen.org/privilege/tv.uifw
            /// </privilege>
            /// <since_tizen>8</since_tizen>
            public string StateName
            {
                get;
                set;
            }
        }

        /// <summary>
        /// It various types size for Capsule Buttons.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1714:FlagsEnumsShouldHavePluralNames", Justification = "Disable STYLECOP+ rule check.")]
        public enum CapsuleTypes
        {
            /// <summary>
            /// Capsule1 size type for capsule type buttons.
            /// </summary>
            /// <privilege>
            /// http://tizen.org/privilege/tv.uifw
            /// </privilege>
            /// <since_tizen>8</since_tizen>
            Capsule1,

            /// <summary>
            /// Capsule2 size type for capsule type buttons.
            /// </summary>
            /// <privilege>
            /// http://tizen.org/privilege/tv.uifw
            /// </privilege>
            /// <since_tizen>8</since_tizen>
            Capsule2,

            /// <summary>
            /// Capsule3 size type for capsule type buttons.
            /// </summary>
            /// <privilege>
            /// http://tizen.org/privilege/tv.uifw
            /// </privilege>
            /// <since_tizen>8</since_tizen>
            Capsule3,
        }
    }
}
