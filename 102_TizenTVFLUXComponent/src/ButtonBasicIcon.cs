using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Tizen.NUI;
using Tizen.NUI.Binding;
using FluxView = Tizen.TV.FLUX.FluxView;
using NUIView = Tizen.NUI.BaseComponents.View;
using System.Collections.Generic;
using Tizen.NUI.BaseComponents;
namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// This is the class for Button's icon used in Flux UI Framework.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [SuppressMessage("StyleCopPlus.StyleCopPlusRules", "SP0001:AvoidCommentsWithEmbeddedSlashes", Justification = "Disable STYLECOP+ rule check.")]
    public class ButtonBasicIcon : ButtonBase
    {
        /// <summary>
        /// Milliseconds the tooltip stays after a touch is released. It is shorter than the focus
        /// timeout.
        /// </summary>
        private readonly uint TouchHideLatency = 500;
        /// <summary>
        /// Backing value for TimerTime, in milliseconds. It is what the focus-triggered hide timer
        /// uses, unless it is set to 0, which starts a zero-length timer.
        /// </summary>
        private uint privateTimerTime { get; set; } = 2000;
        private Tooltip tooltipControl = null;
        private Tizen.NUI.Timer timer = null;

        /// <summary>
        /// This shows the buttons whose preset type is in preset Enumerator.
        /// </summary>
        /// <param name="presetName">Preset type of buttonBasicIcon/label</param>
        /// <param name="name">Name of the Button<example> ButtonBasicIcon button = new ButtonBasicIcon("C_ButtonBasic_01", "Button").</example></param>
        /// <example>
        /// <code>
        /// ButtonBasicIcon button = new ButtonBasicIcon("C_ButtonBasic_01", "Button");
        /// NavigationFrame.RootContentFrame.Content = button;
        /// </code>
        /// </example>
        public ButtonBasicIcon(string presetName = "C_ButtonBasicIcon_01", string name = null) : base(presetName, name)
        {
            // With pointer input, executing the button also gives it focus, which in turn drives
            // the tooltip through OnFocusGained.
            PointingBehavior = PointingBehaviorMode.ExecuteIsFocus;
        }

        /// <summary>
        /// This Defines the resource URL of icon image.
        /// </summary>
        private string privateIconResourceURL
        {
            get
            {
                // This returns null when the preset has no icon element, and the setter then drops
                // the value.
                return buttonBasicPreset.Icon?.ResourceUrl;
            }

            set
            {
                if (buttonBasicPreset.Icon != null)
                {
                    buttonBasicPreset.Icon.ResourceUrl = value;
                }
            }
        }

        /// <summary>
        /// Defines the value of IconResourceURL defines the resource URL of icon image.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty IconResourceURLProperty =
           BindableProperty.Create(nameof(IconResourceURL), typeof(string), typeof(ButtonBasicIcon), default(string), BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
           {
               var view = (ButtonBasicIcon)bindable;
               view.privateIconResourceURL = (string)newValue;
           },
           defaultValueCreator: (bindable) =>
           {
               var view = (ButtonBasicIcon)bindable;
               return view.privateIconResourceURL;
           }
            );

        /// <summary>
        /// Defines the value of IconResourceURL defines the resource URL of icon image.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string IconResourceURL
        {
            get
            {
                return (string)GetValue(IconResourceURLProperty);
            }
            set
            {
                SetValue(IconResourceURLProperty, value);
            }
        }

        /// <summary>
        /// Defines the size of icon image.
        /// </summary>
        private UnitSize privateIconSize
        {
            get
            {
                return buttonBasicPreset.Icon?.UnitSize;
            }
            set
            {
                if (buttonBasicPreset.Icon != null)
                {
                    buttonBasicPreset.Icon.UnitSize = value;
                }
            }
        }

        /// <summary>
        /// Defines the value of IconSize defines the size of icon image.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty IconSizeProperty =
           BindableProperty.Create(nameof(IconSize), typeof(UnitSize), typeof(ButtonBasicIcon), default(UnitSize), BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
           {
               var view = (ButtonBasicIcon)bindable;
               view.privateIconSize = (UnitSize)newValue;
           },
           defaultValueCreator: (bindable) =>
           {
               var view = (ButtonBasicIcon)bindable;
               return view.privateIconSize;
           }
            );

        /// <summary>
        /// Defines the value of IconSize defines the size of icon image.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public UnitSize IconSize
        {
            get
            {
                return (UnitSize)GetValue(IconSizeProperty);
            }
            set
            {
                SetValue(IconSizeProperty, value);
            }
        }
        /// <summary>
        /// Write-only, because there is no getter and no defaultValueCreator, so the bindable value
        /// does not reflect the icon's actual state until it is set.
        /// </summary>
        private bool privateUseOverlayColor
        {

            set
            {
                if (buttonBasicPreset.Icon != null)
                {
                    buttonBasicPreset.Icon.UseOverlayColor = value;
                }
            }
        }
        /// <summary>
        /// Defines the value of UseOverlayColor, gets value if icon image's overlay color is visible.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty UseOverlayColorProperty =
           BindableProperty.Create(nameof(UseOverlayColor), typeof(bool), typeof(ButtonBasicIcon), default(bool), BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
           {
               var view = (ButtonBasicIcon)bindable;
               view.privateUseOverlayColor = (bool)newValue;
           });

        /// <summary>
        /// Defines the value of UseOverlayColor, gets value if icon image's overlay color is visible.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool UseOverlayColor
        {
            set
            {
                SetValue(UseOverlayColorProperty, value);
            }
        }

        /// <summary>
        /// Defines the property map of icon
        /// </summary>
        private Dictionary<string, object> privateIconPropertyMap
        {
            set
            {
                if (value == null)
                {
                    return;
                }

                if (buttonBasicPreset.Icon != null)
                {
                    // The same pattern as the background map: keys that cannot be changed are
                    // removed from the dictionary while it is enumerated, which can throw once
                    // more than one key is removed.
                    foreach (KeyValuePair<string, object> property in value)
                    {
                        if (!buttonBasicPreset.Icon.CanBeChanged(property.Key))
                        {
                            value.Remove(property.Key);
                        }
                    }

                    buttonBasicPreset.Icon.SetProperty(value);
                }
            }
        }

        /// <summary>
        /// Defines the value of IconPropertyMap defines the property map of icon. so that, you can also define each value of icon property by
        /// code.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty IconPropertyMapProperty =
           BindableProperty.Create(
               nameof(IconPropertyMap),
               typeof(Dictionary<string, object>),
               typeof(ButtonBasicIcon),
               default(Dictionary<string, object>),
               BindingMode.OneWay,
               propertyChanged: (bindable, oldValue, newValue) =>
           {
               var view = (ButtonBasicIcon)bindable;
               view.privateIconPropertyMap = (Dictionary<string, object>)newValue;
           });

        /// <summary>
        /// Defines the value of IconPropertyMap defines the property map of icon. so that, you can also define each value of icon property by
        /// code.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Dictionary<string, object> IconPropertyMap
        {
            set
            {
                SetValue(IconPropertyMapProperty, value);
            }
        }

        /// <summary>
        /// Defines timer time of button tooltip.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TimerTimeProperty =
           BindableProperty.Create(nameof(TimerTime), typeof(uint), typeof(ButtonBasicIcon), default(uint), BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
           {
               var view = (ButtonBasicIcon)bindable;
               view.privateTimerTime = (uint)newValue;
           },
           defaultValueCreator: (bindable) =>
           {
               var view = (ButtonBasicIcon)bindable;
               // The default comes from privateTimerTime, so TimerTime reads 2000 until it is set,
               // not default(uint) 0.
               return view.privateTimerTime;
           }
            );

        /// <summary>
        /// Defines the value of TimerTime defines timer time of button tooltip.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public uint TimerTime
        {
            get
            {
                return (uint)GetValue(TimerTimeProperty);
            }
            set
            {
                SetValue(TimerTimeProperty, value);
            }
        }

        /// <summary>
        /// Defines the tooltip button.
        /// </summary>
        private Tooltip privateButtonTooltip
        {
            get
            {
                return tooltipControl;
            }
            set
            {
                // A null value does nothing, so setting ButtonTooltip to null does not detach the
                // current tooltip. DettachTooltip does that.
                if (value is Tooltip tooltip)
                {
                    // The tooltip is added as a child only if it is not already one, which avoids
                    // a second Add for the same view.
                    if (tooltip.GetParent() != this)
                    {
                        Add(tooltip);
                    }
                    ((NUIView)tooltip).Hide();

                    // Unlike AttachTooltip, this path sets no arrow position, anchor or color
                    // mode. The tooltip keeps whatever layout it already has.
                    tooltipControl = tooltip;
                }
            }
        }

        /// <summary>
        /// Defines the value of ButtonTooltip defines the tooltip button.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ButtonTooltipProperty =
            BindableProperty.Create(nameof(ButtonTooltip), typeof(Tooltip), typeof(ButtonBasicIcon), default(Tooltip), BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
            {
                var view = (ButtonBasicIcon)bindable;
                view.privateButtonTooltip = (Tooltip)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                var view = (ButtonBasicIcon)bindable;
                return view.privateButtonTooltip;
            }
            );

        /// <summary>
        /// Defines the value of ButtonTooltip defines the tooltip button.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Tooltip ButtonTooltip
        {
            get
            {
                return (Tooltip)GetValue(ButtonTooltipProperty);
            }
            set
            {
                SetValue(ButtonTooltipProperty, value);
            }
        }

        /// <summary>
        /// Set Tooltip on parent and register it to Button Tooltip property.<br />
        /// </summary>
        /// <param name="tooltip">Tooltip instance</param>
        /// <param name="arrowPosition">The first argument : Arrow Tooltip image Position. If you use a predefined tooltip, you must set the correct input value.(default value : BottomCenter)</param>
        /// <privilege>
        /// http://tizen.org/privilege/tv.uifw
        /// </privilege>
        /// <since_tizen>8</since_tizen>
        /// <example>
        /// <code>
        /// ButtonBasicIcon button = new ButtonBasicIcon("C_ButtonPlainIcon_02", "Button");       
        /// Tooltip tooltip = new Tooltip("Tooltip_Plain");
        /// tooltip.WrapMode = FluxUIComponent.LineWrapMode.Word;
        /// tooltip.FloatMaxWidth = 200;
        /// tooltip.RelayoutRequired = true;       
        /// tooltip.TooltipText = "Psssss ...  Tooltip is a Stool.";        
        /// rootContent.Content = button;        
        /// button.AttachTooltip(tooltip); 
        /// </code>
        /// </example>
        public void AttachTooltip(Tooltip tooltip, Tooltip.ArrowImagePosition arrowPosition = Tooltip.ArrowImagePosition.BottomCenter)
        {
            // A tooltip that is null, or already a child of this button, is ignored completely, so
            // calling this again with the same tooltip does not change its arrow position.
            if (tooltip != null && tooltip.GetParent() != this)
            {
                ((NUIView)tooltip).SetColorMode(Tizen.NUI.ColorMode.UseOwnColor);
                Add(tooltip);

                // In each case the tooltip is anchored on the opposite side of the button from its
                // arrow. For example, a BottomCenter arrow puts the tooltip's bottom centre on the
                // button's top centre, so it sits above the button with its arrow pointing down.
                tooltip.ArrowPosition = arrowPosition;

                // If Both align properties are not set, default position of tooltip is TOP_CENTER.
                switch (arrowPosition)
                {
                    case Tooltip.ArrowImagePosition.BottomCenter:
                        {
                            // Tooltip position is BottomCenter.
                            ((NUIView)tooltip).ParentOrigin = Tizen.NUI.ParentOrigin.TopCenter;
                            tooltip.PivotPoint = Tizen.NUI.PivotPoint.BottomCenter;

                            tooltip.PositionUsesPivotPoint = true;
                            // The small unit offset moves the tooltip away from the button edge,
                            // in the direction it is anchored (here Y -1 moves it up).
                            tooltip.UnitPositionX = 0;
                            tooltip.UnitPositionY = -1;
                            break;
                        }

                    case Tooltip.ArrowImagePosition.TopCenter:
                        {
                            // Tooltip position is TopCenter
                            ((NUIView)tooltip).ParentOrigin = Tizen.NUI.ParentOrigin.BottomCenter;
                            tooltip.PivotPoint = Tizen.NUI.PivotPoint.TopCenter;

                            tooltip.PositionUsesPivotPoint = true;
                            tooltip.UnitPositionX = 0;
                            tooltip.UnitPositionY = 1;
                            break;
                        }

                    case Tooltip.ArrowImagePosition.BottomLeft:
                        {
                            // Tooltip position is BottomLeft.
                            ((NUIView)tooltip).ParentOrigin = Tizen.NUI.ParentOrigin.TopLeft;
                            tooltip.PivotPoint = Tizen.NUI.PivotPoint.BottomLeft;

                            tooltip.PositionUsesPivotPoint = true;
                            tooltip.UnitPositionX = 0;
                            tooltip.UnitPositionY = -1;
                            break;
                        }

                    case Tooltip.ArrowImagePosition.TopLeft:
                        {
                            // Tooltip position is TopLeft.
                            ((NUIView)tooltip).ParentOrigin = Tizen.NUI.ParentOrigin.BottomLeft;
                            tooltip.PivotPoint = Tizen.NUI.PivotPoint.TopLeft;

                            tooltip.PositionUsesPivotPoint = true;
                            tooltip.UnitPositionX = 0;
                            tooltip.UnitPositionY = 1;
                            break;
                        }

                    case Tooltip.ArrowImagePosition.TopRight:
                        {
                            // Tooltip position is TopRight.
                            ((NUIView)tooltip).ParentOrigin = Tizen.NUI.ParentOrigin.BottomRight;
                            tooltip.PivotPoint = Tizen.NUI.PivotPoint.TopRight;

                            tooltip.PositionUsesPivotPoint = true;
                            tooltip.UnitPositionX = -1;
                            tooltip.UnitPositionY = 1;
                            break;
                        }

                    case Tooltip.ArrowImagePosition.BottomRight:
                        {
                            // Tooltip position is BottomRight.
                            ((NUIView)tooltip).ParentOrigin = Tizen.NUI.ParentOrigin.TopRight;
                            tooltip.PivotPoint = Tizen.NUI.PivotPoint.BottomRight;

                            tooltip.PositionUsesPivotPoint = true;
                            tooltip.UnitPositionX = -1;
                            tooltip.UnitPositionY = -1;
                            break;
                        }

                    case Tooltip.ArrowImagePosition.LeftCenter:
                        {
                            // Tooltip position is LEFT CENTER.
                            ((NUIView)tooltip).ParentOrigin = Tizen.NUI.ParentOrigin.CenterRight;
                            tooltip.PivotPoint = Tizen.NUI.PivotPoint.CenterLeft;

                            tooltip.PositionUsesPivotPoint = true;
                            tooltip.UnitPositionX = 1;
                            tooltip.UnitPositionY = 0;
                            break;
                        }

                    case Tooltip.ArrowImagePosition.RightCenter:
                        {
                            // Tooltip position is RIGHT CENTER.
                            ((NUIView)tooltip).ParentOrigin = Tizen.NUI.ParentOrigin.CenterLeft;
                            tooltip.PivotPoint = Tizen.NUI.PivotPoint.CenterRight;

                            tooltip.PositionUsesPivotPoint = true;
                            tooltip.UnitPositionX = -1;
                            tooltip.UnitPositionY = 0;
                            break;
                        }
                }

                ((NUIView)tooltip).Hide();
                // The tooltip starts hidden. Only focus or touch shows it.
                tooltipControl = tooltip;
            }
        }

        /// <summary>
        /// Dettach Tooltip on parent and register null to Button Tooltip property.<br />
        /// You should call this function when detach Tooltip from Button.If you need Tooltip again, change Tooltip property to new instance.
        /// </summary>
        /// <param name="tooltip">Tooltip instance</param>
        /// <privilege>
        /// http://tizen.org/privilege/tv.uifw
        /// </privilege>
        /// <since_tizen>8</since_tizen>
        /// <example>
        /// <code>
        /// ButtonBasicIcon button = new ButtonBasicIcon("C_ButtonPlainIcon_02", "Button");       
        /// Tooltip tooltip = new Tooltip("Tooltip_Plain");
        /// tooltip.WrapMode = FluxUIComponent.LineWrapMode.Word;
        /// tooltip.FloatMaxWidth = 200;
        /// tooltip.RelayoutRequired = true;       
        /// tooltip.TooltipText = "Psssss ...  Tooltip is a Stool.";        
        /// rootContent.Content = button;        
        /// button.DettachTooltip(tooltip);
        /// </code>
        /// </example>
        public void DettachTooltip(Tooltip tooltip)
        {
            // Only a tooltip that is currently a child is detached. Its bindable ButtonTooltip
            // value is not cleared here.
            if (tooltip != null && tooltip.GetParent() == this)
            {
                tooltipControl = null;
                // The reference is cleared first, so a pending timer tick or focus change will not
                // touch the removed tooltip.
                Remove(tooltip);
            }
        }

        /// <summary>
        /// This call the internal logic to update its layout.
        /// </summary>
        /// <privilege>
        /// http://tizen.org/privilege/tv.uifw
        /// </privilege>
        /// <since_tizen>8</since_tizen>
        /// <remarks>Must be called when this View is on stage.</remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void UpdateLayout()
        {
            base.UpdateLayout();

            if (tooltipControl != null)
            {
                // The tooltip is a child whose size depends on its text, so its layout is
                // refreshed together with the button.
                tooltipControl.UpdateLayout();
            }
        }

        /// <summary>
        /// This Called when this hierarchy received a focus.
        /// </summary>
        /// <privilege>
        /// http://tizen.org/privilege/tv.uifw
        /// </privilege>
        /// <since_tizen>8</since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void OnFocusGained()
        {
            if (tooltipControl != null)
            {
                (tooltipControl).ShowWithAppearAnimation();
            }
            // The hide timer starts even with no tooltip attached, and its tick then only disposes
            // itself.
            StartHideTimer(TimerTime);
        }

        /// <summary>
        /// This Called when this hierarchy lost a focus.
        /// </summary>
        /// <privilege>
        /// http://tizen.org/privilege/tv.uifw
        /// </privilege>
        /// <since_tizen>8</since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void OnFocusLost()
        {
            // The timer is stopped first, so a pending tick cannot hide the tooltip after, or
            // while, it animates out here.
            DisposeTimer();

            if (tooltipControl != null)
            {
                (tooltipControl).HideWithDisappearAnimation();
            }
        }

        /// <summary>
        /// This Releases the unmanaged resources used by the object and optionally releases the managed resources.
        /// </summary>
        /// <param name="type">Type of dispose</param>
        /// <privilege>
        /// http://tizen.org/privilege/tv.uifw
        /// </privilege>
        /// <since_tizen>8</since_tizen>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void Dispose(DisposeTypes type)
        {
            if (disposed)
            {
                return;
            }
            if (type == DisposeTypes.Explicit)
            {
                // The tooltip is not disposed here. As a child view it is released with the view
                // hierarchy.
                tooltipControl = null;
                // The timer must be stopped and unhooked so that it does not tick on a disposed
                // button.
                DisposeTimer();
            }

            base.Dispose(type);
        }


        internal override bool OnTouched(object source, NUIView.TouchEventArgs e)
        {
            base.OnTouched(source, e);
            switch (e.Touch.GetState(0))
            {
                case PointStateType.Down:
                    // A new touch cancels a pending hide, so the tooltip stays up while it is
                    // held.
                    timer?.Stop();
                    // When focused, the tooltip is already shown by OnFocusGained, so it is shown
                    // only for touch without focus.
                    if (!Focused)
                    { tooltipControl?.ShowWithAppearAnimation(); }
                    break;

                case PointStateType.Up:
                    // On release the tooltip hides after TouchHideLatency (500 ms) rather than the
                    // longer focus timeout.
                    StartHideTimer(TouchHideLatency);
                    break;
                default:
                    break;
            }
            // Always consumes the touch, so parents do not receive it.
            return true;
        }

        private void StartHideTimer(uint millisecond = 2000)
        {
            // Only one hide timer exists at a time. Restarting replaces the old one, so the
            // countdown starts again from full.
            DisposeTimer();
            timer = new Timer(millisecond);
            timer.Tick += TimerTick;
            timer.Start();
        }

        private void DisposeTimer()
        {
            if (timer != null)
            {
                timer.Stop();
                timer.Tick -= TimerTick;

                timer.Dispose();
                timer = null;
            }
        }

        /// <summary>
        /// This is a one-shot timer. It is released inside its own tick, and returning false also
        /// stops it from repeating.
        /// </summary>
        private bool TimerTick(object source, EventArgs e)
        {
            timer.Stop();
            timer.Tick -= TimerTick;

            timer.Dispose();
            timer = null;

            if (tooltipControl != null)
            {
                (tooltipControl).HideWithDisappearAnimation();
            }

            return false;
        }

        private bool CanBeFocused
        {
            get
            {
                return (IsFocused == false) && (Focusable == true);
            }
        }
    }
}
