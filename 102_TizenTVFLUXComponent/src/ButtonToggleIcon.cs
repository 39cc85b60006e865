using Tizen.NUI.BaseComponents;
using Tizen.NUI;
using Tizen.NUI.Binding;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Tizen.TV.FLUX.Component
{
	/// <summary>
	/// This class defines the toggle icon button component.<br />
	/// Supports an icon and tooltip.
	/// </summary>
	public class ButtonToggleIcon : ButtonBase
	{
		/// <summary>
		/// Fallback hide delay in milliseconds, returned by TimerTime until a value is bound. 2000
		/// means the tooltip stays up for two seconds after focus or a toggle.
		/// </summary>
		private uint privateTimerTime { get; set; } = 2000; // tooltip point: ms

		/// <summary>
		/// A property containing an icon's resource url list
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static readonly BindableProperty ResourceURLListProperty = BindableProperty.Create("ResourceURLList", typeof(List<string>), typeof(ButtonToggleIcon), null, propertyChanged: (bindable, oldValue, newValue) => { ((ButtonToggleIcon)bindable).privateResourceURLList = (List<string>)newValue; }, defaultValueCreator: (bindable) => { return ((ButtonToggleIcon)bindable).privateResourceURLList; });

		/// <summary>
		/// A property containing an tooltip text list
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static readonly BindableProperty TooltipTextStringListProperty = BindableProperty.Create("TooltipTextStringList", typeof(List<string>), typeof(ButtonToggleIcon), null, propertyChanged: (bindable, oldValue, newValue) => { ((ButtonToggleIcon)bindable).privateTooltipTextStringList = (List<string>)newValue; }, defaultValueCreator: (bindable) => { return ((ButtonToggleIcon)bindable).privateTooltipTextStringList; });

		/// <summary>
		/// A property containing a dictionary of icon property maps.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static readonly BindableProperty IconPropertyMapProperty = BindableProperty.Create("IconPropertyMap", typeof(Dictionary<string, object>), typeof(ButtonToggleIcon), null, propertyChanged: (bindable, oldValue, newValue) => { ((ButtonToggleIcon)bindable).privateIconPropertyMap = (Dictionary<string, object>)newValue; });

		/// <summary>
		/// A property containing tooltip hide time
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static readonly BindableProperty TimerTimeProperty = BindableProperty.Create("TimerTime", typeof(uint), typeof(ButtonToggleIcon), new uint(), propertyChanged: (bindable, oldValue, newValue) => { ((ButtonToggleIcon)bindable).privateTimerTime = (uint)newValue; }, defaultValueCreator: (bindable) => { return ((ButtonToggleIcon)bindable).privateTimerTime; });

		/// <summary>
		/// A property containing tooltip Image & Text Component
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static readonly BindableProperty ButtonTooltipProperty = BindableProperty.Create("ButtonTooltip", typeof(Tooltip), typeof(ButtonToggleIcon), null, propertyChanged: (bindable, oldValue, newValue) => { ((ButtonToggleIcon)bindable).privateButtonTooltip = (Tooltip)newValue; }, defaultValueCreator: (bindable) => { return ((ButtonToggleIcon)bindable).privateButtonTooltip; });

		/// <summary>
		/// This class defines IndexChangedEvent's argument.
		/// It contains index.
		/// </summary>
		public class IndexChangedArgs : EventArgs
		{
			/// <summary>
			/// Index of icon
			/// </summary>
			public int Index;
		}
		private EventHandler<IndexChangedArgs> indexChangedHandler;

		/// <summary>
		/// This event is sent when the button has clicked.
		/// </summary>
		public event EventHandler<IndexChangedArgs> IndexChangedEvent
		{
			add
			{
				indexChangedHandler += value;
			}
			remove
			{
				indexChangedHandler -= value;
			}
		}

		private int index = 0;
		private readonly uint TouchHideLatency = 500;

		private List<string> resourceURLList = new List<string>();
		private List<string> tooltipTextStringList = new List<string>();

		private Tooltip tooltipControl = null;
		private Timer timer = null;

		/// <summary>
		///	Constructor
		/// </summary>
		public ButtonToggleIcon(string preset = "C_ButtonToggleIcon_01", string name = null) : base(preset, name)
		{
			Initialize();
		}

		/// <summary>
		/// A property containing an icon's resource url list
		/// </summary>
		/// A property containing a list of icons' url
		public List<string> ResourceURLList
		{
			get { return (List<string>)GetValue(ResourceURLListProperty); }
			set { SetValue(ResourceURLListProperty, value); }
		}

		/// <summary>
		/// A property containing tooltip's text list
		/// </summary>
		public List<string> TooltipTextStringList
		{
			get { return (List<string>)GetValue(TooltipTextStringListProperty); }
			set { SetValue(TooltipTextStringListProperty, value); }
		}

		/// <summary>
		/// A property map containing icon's properties
		/// </summary>
		public Dictionary<string, object> IconPropertyMap
		{
			set { SetValue(IconPropertyMapProperty, value); }
		}

		/// <summary>
		/// A property containing tooltip hide time (ms)
		/// </summary>
		public uint TimerTime
		{
			get { return (uint)GetValue(TimerTimeProperty); }
			set { SetValue(TimerTimeProperty, value); }
		}

		/// <summary>
		/// A property containing the tooltip component
		/// </summary>
		public Tooltip ButtonTooltip
		{
			get { return (Tooltip)GetValue(ButtonTooltipProperty); }
			set { SetValue(ButtonTooltipProperty, value); }
		}

		/// <summary>
		/// The list passed in is copied item by item into a list this control owns. Later edits to
		/// the caller's list therefore have no effect until the property is set again. A null value
		/// leaves the list empty.
		/// </summary>
		private List<string> privateResourceURLList
		{
			get { return resourceURLList; }
			set
			{
				// The list is only null after an explicit Dispose. In that case Add inside ForEach
				// would throw.
				resourceURLList?.Clear();
				value?.ForEach(s => { resourceURLList.Add(s); });

				UpdateResourceURL();
			}
		}

		/// <summary>
		/// Same copy rule as privateResourceURLList. The tooltip text is refreshed, and the tooltip
		/// shown, only when a tooltip is attached.
		/// </summary>
		private List<string> privateTooltipTextStringList
		{
			get { return tooltipTextStringList; }
			set
			{
				tooltipTextStringList?.Clear();
				value?.ForEach(s => { tooltipTextStringList.Add(s); });
				UpdateTooltipText();
			}
		}

		private Dictionary<string, object> privateIconPropertyMap
		{
			set
			{
				if (value == null) { return; }

				// Keys the icon reports as unchangeable are removed from the caller's dictionary
				// before it is applied. The caller's map is therefore changed in place.
				if (buttonBasicPreset.Icon != null)
				{
					foreach (KeyValuePair<string, object> pair in new List<KeyValuePair<string, object>>(value))
					{
						if (!buttonBasicPreset.Icon.CanBeChanged(pair.Key))
						{
							value.Remove(pair.Key);
						}
					}

					buttonBasicPreset.Icon.SetProperty(value);
				}
			}
		}

		/// <summary>
		/// The tooltip is reparented to this button if needed. It stays hidden until focus or a
		/// toggle, and takes the text for the current index when one exists.
		/// </summary>
		private Tooltip privateButtonTooltip
		{
			get { return tooltipControl; }
			set
			{
				if (value is Tooltip tooltip)
				{
					if (tooltip.GetParent() != this)
					{
						Add(tooltip);
					}
					tooltip.Hide();
					tooltipControl = tooltip;

					if (tooltipTextStringList.Count > 0)   //Default text index
					{
						if (index < tooltipTextStringList.Count)
						{
							tooltipControl.Label = tooltipTextStringList[index];
						}
					}
				}
			}
		}

		/// <summary>
		/// Attach tooltip component
		/// </summary>
		/// <param name="tooltip">tooltip component</param>
		/// <param name="arrowPosition">Position your Arrow to Bottom Center in Tooltip Component</param>
		public void AttachTooltip(Tooltip tooltip, Tooltip.ArrowImagePosition arrowPosition = Tooltip.ArrowImagePosition.BottomCenter)
		{
			// A tooltip already parented here is ignored entirely, so its arrow position and text
			// are not reapplied. The offsets of -2 and 2 place it just above or just below the
			// button.
			if (tooltip != null && tooltip.GetParent() != this)
			{
				Add(tooltip);

				tooltip.ArrowPosition = arrowPosition;
				switch (arrowPosition)
				{
					case Tooltip.ArrowImagePosition.BottomCenter:
						tooltip.ParentOrigin = ParentOrigin.TopCenter;
						tooltip.PivotPoint = PivotPoint.BottomCenter;
						tooltip.PositionUsesPivotPoint = true;
						tooltip.UnitPositionX = 0; // tooltip.PositionX is reltive position about position of ButtonToggleIcon
						tooltip.UnitPositionY = -2; // This means "2 resolution pixel far away from ButtonToggleIcon"
						break;
					case Tooltip.ArrowImagePosition.TopCenter:
						tooltip.ParentOrigin = ParentOrigin.BottomCenter;
						tooltip.PivotPoint = PivotPoint.TopCenter;
						tooltip.PositionUsesPivotPoint = true;
						tooltip.UnitPositionX = 0; // tooltip.PositionX is reltive position about position of ButtonToggleIcon
						tooltip.UnitPositionY = 2; // This means "2 resolution pixel far away from ButtonToggleIcon"
						break;
				}

				tooltip.Hide(); // The reason for hide function is that other tooltips may be shown inadvertently.
				tooltipControl = tooltip;
				if (index < tooltipTextStringList.Count)
				{
					tooltipControl.Label = tooltipTextStringList[index];
				}
			}
		}

		/// <summary>
		/// Dettach tooltip component
		/// </summary>
		/// <param name="tooltip">tooltip component</param>
		public void DettachTooltip(Tooltip tooltip)
		{
			if (tooltip != null && tooltip.GetParent() == this)
			{
				// The field is cleared before Remove, so timer ticks and focus handlers stop
				// touching the detached tooltip.
				tooltipControl = null;
				Remove(tooltip);
			}
		}

		/// <summary>
		/// Update tooltip text layout.
		/// </summary>
		public override void UpdateLayout()
		{
			base.UpdateLayout();

			//In the current NUI layout control, Tooltip.RelayoutRequest() does not update its layout first.
			if (tooltipControl != null)
			{
				tooltipControl.UpdateLayout();
			}
		}

		public override void OnFocusGained()
		{
			if (tooltipControl != null)
			{
				tooltipControl.ShowWithAppearAnimation();
			}
			// The timer starts even without a tooltip. TimerTick checks for null, so this is
			// harmless.
			StartHideTimer(TimerTime); //ms
		}

		public override void OnFocusLost()
		{
			if (tooltipControl != null)
			{
				tooltipControl.HideWithDisappearAnimation();
			}
			// Stopping the timer here keeps a pending tick from hiding a tooltip that focus loss
			// is already hiding.
			DisposeTimer();
		}

		/// <summary>
		/// Dispose
		/// </summary>
		protected override void Dispose(DisposeTypes type)
		{
			// Repeated Dispose calls are ignored. Dispose unsubscribes Execute and stops the
			// timer, so no tick or press reaches the cleared lists.
			if (disposed)
			{
				return;
			}

			if (type == DisposeTypes.Explicit)
			{
				resourceURLList?.Clear();
				resourceURLList = null;
				tooltipTextStringList?.Clear();
				tooltipTextStringList = null;
				Execute -= OnExecute;
				tooltipControl = null;
				DisposeTimer();
			}

			base.Dispose(type);
		}

		protected override bool OnKeyEvent(object source, KeyEventArgs e)
		{
			switch (e.Key.State)
			{
				case Key.StateType.Down:
					if (e.Key.KeyPressedName == "Return")
					{
						// Sound and press animation play even when the button is disabled. Only
						// the toggle is skipped.
						AudioFeedback.Instance.Play(AudioFeedback.Pattern.Select);
						PlayPressFeedbackAnimation();

						if (Disabled) return false;
						UpdateAllToggleResource();
						return true;
					}
					break;
				default:
					break;
			}
			return false;
		}

		internal override bool OnTouched(object source, TouchEventArgs e)
		{
			base.OnTouched(source, e);
			// Only the first touch point is examined. Press cancels any pending hide and shows the
			// tooltip. Release hides it after TouchHideLatency (500 ms), which is shorter than the
			// focus delay.
			if (e.Touch.GetState(0) == PointStateType.Down)
			{
				timer?.Stop();
				tooltipControl?.ShowWithAppearAnimation();
			}
			else if (e.Touch.GetState(0) == PointStateType.Up)
			{
				StartHideTimer(TouchHideLatency);
			}
			return true;
		}

		private void Initialize()
		{
			PointingBehavior = PointingBehaviorMode.ExecuteIsFocus;
			Execute += OnExecute;
		}

		/// <summary>
		/// Any running timer is disposed first, so at most one hide timer exists and each restart
		/// resets the countdown.
		/// </summary>
		private void StartHideTimer(uint millisecond = 2000)
		{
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
		/// The timer is torn down inside its own tick. Returning false also tells NUI not to repeat
		/// the tick.
		/// </summary>
		private bool TimerTick(object source, EventArgs e)
		{
			timer.Stop();
			timer.Tick -= TimerTick;
			timer.Dispose();
			timer = null;

			if (tooltipControl != null)
			{
				tooltipControl.HideWithDisappearAnimation();
			}

			return false; // Finish the callback process
		}

		private void AddIndexChangedEvent()
		{
			IndexChangedArgs args = new IndexChangedArgs
			{
				Index = index
			};
			indexChangedHandler?.Invoke(this, args);
		}

		/// <summary>
		/// If a new, shorter list is set while index points past its end, the index returns to 0.
		/// </summary>
		private void UpdateResourceURL()
		{
			if (resourceURLList.Count == 0)
			{
				if (buttonBasicPreset.Icon != null)
				{
					buttonBasicPreset.Icon.ResourceUrl = "";
				}
				return;
			}

			if (index >= resourceURLList.Count)
			{
				index = 0;
			}

			if (buttonBasicPreset.Icon != null)
			{
				buttonBasicPreset.Icon.ResourceUrl = resourceURLList[index];
			}
		}

		private void UpdateTooltipText()
		{
			if (tooltipControl != null)
			{
				// An index past the tooltip list shows an empty label instead of throwing. The
				// icon and tooltip lists may differ in length.
				if (tooltipTextStringList.Count == 0 || index >= tooltipTextStringList.Count)   //Default text index
				{
					tooltipControl.Label = "";
					return;
				}

				tooltipControl.Label = tooltipTextStringList[index];
				tooltipControl.ShowWithAppearAnimation();
				StartHideTimer(TimerTime); //ms
			}
		}

		private void OnExecute(object sender, ExecuteEventArgs e)
		{
			UpdateAllToggleResource();
		}

		/// <summary>
		/// Only the icon list drives the cycle. With 3 URLs the index goes 0, 1, 2, 0. With none it
		/// stays put, but listeners are still notified.
		/// </summary>
		private void UpdateAllToggleResource()
		{
			//Update values of all togglable components
			if (resourceURLList.Count > 0)
			{
				index = (index + 1) % resourceURLList.Count;
			}

			UpdateResourceURL();
			UpdateTooltipText();
			AddIndexChangedEvent();
		}
	}
}
