using System;
using System.ComponentModel;
using Tizen.NUI;
using Tizen.NUI.Binding;
using Tizen.NUI.BaseComponents;
using static Tizen.TV.FLUX.Component.FrameImageBox;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Selection component.
    /// </summary>
    public abstract class Selection : FrameImageBox
    {
        private SelectionPresetBase selectionPresetBase;

        // Component event handler
        private EventHandler<StateChangeEventArgs> stateChangeHandler = null;
        private bool preChecked = false;
        /// <summary>
        /// Selection constructor.
        /// </summary>
        /// <param name="preset">preset name</param>
        /// <param name="name">control name</param>
        protected Selection(string preset = "C_CheckBox_01", string name = null) : base (preset, name)
        {
            Initialize();
        }

        /// <summary>
        /// Selection constructor.
        /// </summary>
        /// <param name="preset">preset name</param>
        /// <param name="visibility">initial visibility</param>
        /// <param name="name">control name</param>
        protected Selection(string preset = "C_CheckBox_01", bool visibility = true, string name = null) : base(preset, name)
        {
            Initialize(visibility);
        }

        /// <summary>
        /// The event that occurs when the control state is changed.
        /// </summary>
        public event EventHandler<StateChangeEventArgs> StateChangeEvent
        {
            add
            {
                stateChangeHandler += value;
            }
            remove
            {
                stateChangeHandler -= value;
            }
        }

        /// <summary>
        /// <para>The ResourceURL BindableProperty.</para>
        /// <para>It is a recommended method to create BindableProperty added to the existing element class. </para>
        /// <para>C# property's property is registered in the static field. </para>
        /// <para>There is an advantage that the setter and getter of the property are not invoked during the binding operation. </para>
        /// <para>In addition, since it is registered as a static field, it will help to minimize unnecessary instance generation.</para>
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ResourceURLProperty = BindableProperty.Create(nameof(ResourceURL), typeof(string), typeof(Selection), default(string), BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            // Writes straight into the control; the default value creator reads it back, so the
            // control is the single store of the value.
            Selection selection = (Selection)bindable;
            selection.privateResourceURL = (string)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            Selection selection = (Selection)bindable;
            return selection.privateResourceURL;
        });

        /// <summary>
        /// <para>The Checked BindableProperty.</para>
        /// <para>It is a recommended method to create BindableProperty added to the existing element class. </para>
        /// <para>C# property's property is registered in the static field. </para>
        /// <para>There is an advantage that the setter and getter of the property are not invoked during the binding operation. </para>
        /// <para>In addition, since it is registered as a static field, it will help to minimize unnecessary instance generation.</para>
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty CheckedProperty = BindableProperty.Create(nameof(Checked), typeof(bool), typeof(Selection), default(bool), BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            // Reaches privateChecked, which animates and may raise StateChangeEvent.
            Selection selection = (Selection)bindable;
            selection.privateChecked = (bool)newValue;
        }, defaultValueCreator: (bindable) =>
        {
            Selection selection = (Selection)bindable;
            return selection.privateChecked;
        });

        /// <summary>
        /// The ResourceURL property
        /// </summary>
        public string ResourceURL
        {
            get
            {
                return (string)GetValue(ResourceURLProperty);
            }
            set
            {
                SetValue(ResourceURLProperty, value);
            }
        }

        /// <summary>
        /// The Checked property
        /// </summary>
        public bool Checked
        {
            get
            {
                return (bool)GetValue(CheckedProperty);
            }
            set
            {
                SetValue(CheckedProperty, value);
            }
        }

        private string privateResourceURL
        {
            get
            {
                return FolderPath;
            }

            // Ignored while hidden, so a URL set on an invisible control is dropped and not
            // applied when it becomes visible.
            set
            {
                if (Visibility)
                {
                    // Same folder means nothing to restart, so a repeated assignment does not
                    // replay the animation.
                    if (FolderPath == value)
                    {
                        return;
                    }

                    // The first folder shows its final frame at once instead of animating; later
                    // changes stop the current playback at its final frame and replay from the new
                    // folder.
                    if (FolderPath == null)
                    {
                        FolderPath = value;
                        CurrentFrameIndex = LastFrameIndex;
                    }
                    else
                    {
                        Stop(FrameImageBox.EndActions.StopFinal);
                        FolderPath = value;
                        Play();
                    }
                }
            }
        }

        /// <summary>
        /// Hides the inherited Checked so the bindable Checked can route through it; the getter and
        /// setter go to base.Checked, which holds the stored value.
        /// </summary>
        private new bool privateChecked
        {
            get
            {
                return base.Checked;
            }

            // Every write replays the check animation, even when the value is unchanged; the event
            // below filters out writes that do not change the state.
            set
            {
                base.Checked = value;

                PlayAnimation();
                AddStateChangeEvent();
            }
        }

        /// <summary>
        /// Dispose function
        /// </summary>
        /// <param name="type">DisposeTypes delivered from Dispose function</param>
        protected override void Dispose(DisposeTypes type)
        {
            if (disposed) return;

            // Detaches the key handler only on explicit disposal.
            if (type == DisposeTypes.Explicit)
            {
                KeyEvent -= OnKeyEvent;
            }

            base.Dispose(type);
        }

        /// <summary>
        /// Throws if the preset does not resolve to a SelectionPresetBase, so a subclass must pass
        /// a selection preset name.
        /// </summary>
        private void Initialize(bool isVisible = true)
        {
            SetVisible(isVisible);
            selectionPresetBase = preset as SelectionPresetBase;
            if (selectionPresetBase == null)
            {
                throw new ArgumentNullException($"preset was wrong : {preset}");
            }

            KeyEvent += OnKeyEvent;
            State.AddStateAction(StateUtility.StateAll, SelectionAction);
        }

        /// <summary>
        /// Chooses the look from the state controller's checked state rather than from the value
        /// just written.
        /// </summary>
        private void PlayAnimation()
        {
            if (State.stateController.IsCheckedState)
            {
                selectionPresetBase.SetChecked(this);
            }
            else
            {
                selectionPresetBase.SetUnChecked(this);
            }
        }

        /// <summary>
        /// State transition callback registered for every state; only a change into or out of a
        /// state containing Checked triggers the checked or unchecked look.
        /// </summary>
        private void SelectionAction(string from, string to)
        {
            // Matches by substring, so any state name that contains the Checked marker counts as
            // checked.
            bool isCheckedBeforeState = from.Contains(StateUtility.Checked);
            bool isCheckedCurrentState = to.Contains(StateUtility.Checked);

            FluxLogger.DebugP("Component : is called ownerType %s1 ,  Current : %s2 , toState : %s3", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, this?.GetType()?.Name, from, to, null, null, 9.999999e+06, 9.999999e+06, 9.999999e+06, 9.999999e+06, 9.999999e+06, "TV.FLUX.Component");

            if (!isCheckedBeforeState && isCheckedCurrentState)
            {
                selectionPresetBase.SetChecked(this);
            }
            else if (isCheckedBeforeState && !isCheckedCurrentState)
            {
                selectionPresetBase.SetUnChecked(this);
            }
        }

        /// <summary>
        /// Only a key-down of Return is handled. It is consumed even when Disabled, so a disabled
        /// control still swallows Enter but neither plays a sound nor toggles.
        /// </summary>
        private bool OnKeyEvent(object o, KeyEventArgs e)
        {
            switch (e.Key.State)
            {
                case Key.StateType.Down:
                    if (e.Key.KeyPressedName == "Return")
                    {
                        if (!Disabled)
                        {
                            AudioFeedback.Instance.Play(AudioFeedback.Pattern.Select);
                            // Goes through the bindable property, so the toggle reaches
                            // privateChecked, its animation and the state change event.
                            Checked = !Checked;
                        }
                        return true;
                    }
                    else
                    {
                        return false;
                    }

                default:
                    return false;
            }
        }

        /// <summary>
        /// Raises CheckStateChanged only when Checked differs from the last value reported, so
        /// setting the same value twice notifies once. preChecked starts false, so an initial false
        /// write is silent.
        /// </summary>
        private void AddStateChangeEvent()
        {
            if (preChecked == Checked)
            {
                return;
            }

            if (stateChangeHandler != null)
            {
                StateChangeEventArgs e = new StateChangeEventArgs(this) {
                    EventType = EventTypes.CheckStateChanged,
                    CheckState = Checked
                };

                stateChangeHandler(this, e);
            }

            // Updated even when no handler is attached, so a listener added later is not told
            // about a change that happened before it subscribed.
            preChecked = Checked;
        }

        /// <summary>
        /// The information for a event object that delivers event of Selection component.
        /// </summary>
        public class StateChangeEventArgs : EventArgs
        {
            /// <summary>
            /// The Event Type.
            /// </summary>
            public EventTypes EventType;

            /// <summary>
            /// <para>The CheckState Status.</para>
            /// <para>If "CheckStateChanged" event is triggered, the CheckState is set with "true" or "false"</para>
            /// </summary>
            public bool CheckState;

            public StateChangeEventArgs(Selection control)
            {
                // CheckState is read from the control when the arguments are built; the
                // initializer then sets it again to the same value.
                CheckState = control.Checked;
            }
        }

        /// <summary>
        /// The Event Type of Selection component.
        /// </summary>
        public enum EventTypes
        {
            /// <summary>
            /// Notify that CheckState has been changed.
            /// </summary>
            CheckStateChanged,
        }
    }
}
