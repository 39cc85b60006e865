/*
 * Lets the user pick a time of day with three spin controls for AM/PM, hour and minute, arranged
 * in one of three layouts. The hour, minute and AM/PM text live in private fields. Bindable
 * property callbacks, spinner events and step requests all change these fields and then write them
 * back to the spinners through UpdateSpinControlsCurrentValue. In the 12-hour layouts the hour
 * field holds 1 to 12 with AM or PM; in the 24-hour layout it holds 0 to 23, and changing Type
 * converts between the two. Spinner roles depend on the layout, so the index fields are remapped
 * before spinners are touched after a type change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Tizen.NUI;
using Tizen.NUI.Binding;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The TimePicker is a type of PickerBase which is used for selecting a specific time.
    /// </summary>
    public class TimePicker : PickerBase
    {
        /// <summary>
        /// Starts as E12HourClock, which is also default(Types), so the field and the bindable
        /// default agree.
        /// </summary>
        private TimePicker.Types type = TimePicker.Types.E12HourClock;
        /// <summary>
        /// Index 0 is AM and index 1 is PM; UpdateSpinControlsCurrentValue and
        /// SpinValueChangedEvent rely on this order.
        /// </summary>
        private readonly List<string> list = new List<string> { "AM", "PM" };
        /// <summary>
        /// Position of each role within pickerPreset.SpinArray. They start in AM/PM, hour, minute
        /// order, and UpdateAMPMHourMinuteIndex reorders them for E12HourMinuteAMPM.
        /// </summary>
        int spinnerIndexOfAMPM = 0;
        int spinnerIndexOfHour = 1;
        int spinnerIndexOfMinute = 2;
        private bool autoLaunchNumberKeyPadEnabled = false;

        /// <summary>
        /// TimePicker constructor.
        /// </summary>
        /// <param name="preset">PresetName</param>
        public TimePicker(string preset = "P_TimePicker_01") : base(preset)
        {
            Initialize();
        }

        /// <summary>
        /// Set or get the current hour of the picker.
        /// </summary>
        public int Hour
        {
            set
            {
                SetValue(HourProperty, value);
            }
            get
            {
                return (int)GetValue(HourProperty);
            }
        }

        /// <summary>
        /// Set or get the current minute of the picker.
        /// </summary>
        public int Minute
        {
            set
            {
                SetValue(MinuteProperty, value);
            }
            get
            {
                return (int)GetValue(MinuteProperty);
            }
        }

        /// <summary>
        /// Set or get the AM or PM of the current time.
        /// </summary>
        public string AMPM
        {
            set
            {
                SetValue(AMPMProperty, value);
            }
            get
            {
                return (string)GetValue(AMPMProperty);
            }
        }

        /// <summary>
        /// Type of the picker.
        /// </summary>
        public enum Types
        {
            /// <summary>
            /// E12HourClock Mode.
            /// </summary>
            E12HourClock,

            /// <summary>
            /// E24HourClock Mode.
            /// </summary>
            E24HourClock,

            /// <summary>
            /// E12HourMinuteAMPM Mode.
            /// </summary>
            E12HourMinuteAMPM,
        }

        /// <summary>
        /// Set or get the type of timePicker.
        /// </summary>
        public TimePicker.Types Type
        {
            set
            {
                SetValue(TypeProperty, value);
            }
            get
            {
                return (TimePicker.Types)GetValue(TypeProperty);
            }
        }

        /// <summary>
        /// Set or get Maximum(greatest/final) time that picker can take.
        /// </summary>
        public DateTime MaxDate
        {
            set
            {
                SetValue(MaxDateProperty, value);
            }
            get
            {
                return (DateTime)GetValue(MaxDateProperty);
            }
        }

        /// <summary>
        /// Set or get minimum(least or initial) time that picker can take
        /// </summary>
        public DateTime MinDate
        {
            set
            {
                SetValue(MinDateProperty, value);
            }
            get
            {
                return (DateTime)GetValue(MinDateProperty);
            }
        }

        /// <summary>
        /// Set or get whether the number keypad is launched automatically for the hour and minute spinners.
        /// </summary>
        public override bool AutoLaunchNumberKeyPadEnabled
        {
            set
            {
                SetValue(AutoLaunchNumberKeyPadEnabledProperty, value);
            }
            get
            {
                return (bool)GetValue(AutoLaunchNumberKeyPadEnabledProperty);
            }
        }

        /// <summary>
        /// Taken from the clock at construction in 24-hour form; Initialize converts it for the
        /// default 12-hour layout, so 15 becomes 3 with aMPM set to PM.
        /// </summary>
        private int hour = DateTime.Now.Hour;
        private int minute = DateTime.Now.Minute;
        private string aMPM = "AM";
        /// <summary>
        /// These limits are only stored and returned in this class.
        /// </summary>
        private DateTime maxDate = new DateTime(9999, 12, 1);
        private DateTime minDate = new DateTime(1, 1, 1);

        private int privateHour
        {
            get
            {
                return hour;
            }
            set
            {
                // Stored as given, with no range check or 12/24-hour conversion, so the value must
                // already be in the current layout's form, for example 1 to 12 in a 12-hour
                // layout.
                hour = value;
                UpdateSpinControlsCurrentValue();
            }
        }

        private int privateMinute
        {
            get
            {
                return minute;
            }
            set
            {
                minute = value;
                UpdateSpinControlsCurrentValue();
            }
        }

        private string privateAMPM
        {
            get
            {
                return aMPM;
            }
            set
            {
                // The string is stored unchanged. When it is shown, only "PM" selects the PM
                // entry; any other text selects AM.
                aMPM = value;
                UpdateSpinControlsCurrentValue();
            }
        }

        private TimePicker.Types privateType
        {
            get
            {
                return type;
            }
            set
            {
                // Before the switch, a 12-hour value is turned back into 24-hour form: 3 PM
                // becomes 15, 12 AM becomes 0, and 12 PM stays 12. UpdateSpinControls then
                // converts it to whatever form the new type needs.
                if (type != Types.E24HourClock && aMPM == "PM" && hour < 12)
                {
                    hour += 12;
                }
                else if (type != Types.E24HourClock && aMPM == "AM" && hour == 12)
                {
                    hour = 0;
                }
                type = value;
                // Indices and the hour range are reset first, because UpdateSpinControls shows,
                // hides and fills spinners by those indices.
                UpdateAMPMHourMinuteIndex();
                UpdateSpinControls();
            }
        }

        private DateTime privateMaxDate
        {
            get
            {
                return maxDate;
            }
            set
            {
                maxDate = value;
            }
        }

        private DateTime privateMinDate
        {
            get
            {
                return minDate;
            }
            set
            {
                minDate = value;
            }
        }

        private bool privateAutoLaunchNumberKeyPadEnabled
        {
            get
            {
                return autoLaunchNumberKeyPadEnabled;
            }
            set
            {
                autoLaunchNumberKeyPadEnabled = value;
                // The AM/PM spinner never auto-launches the keypad. The hour and minute spinners
                // get the flag both for launching the keypad and for handling number keys. Indices
                // depend on the type, so this is reapplied each time UpdateAMPMHourMinuteIndex
                // remaps them.
                pickerPreset.SpinArray[spinnerIndexOfAMPM].AutoLaunchNumberKeyPadEnabled = false;
                pickerPreset.SpinArray[spinnerIndexOfHour].AutoLaunchNumberKeyPadEnabled = value;
                pickerPreset.SpinArray[spinnerIndexOfMinute].AutoLaunchNumberKeyPadEnabled = value;
                pickerPreset.SpinArray[spinnerIndexOfHour].AutoProcessNumberKeyEnabled = value;
                pickerPreset.SpinArray[spinnerIndexOfMinute].AutoProcessNumberKeyEnabled = value;
            }
        }

        /// <inheritdoc/>
        protected override void Dispose(DisposeTypes type)
        {
            // Repeated calls return early, so base disposal runs once.
            if (disposed)
            {
                return;
            }

            base.Dispose(type);
        }

        /// <inheritdoc/>
        protected override DateTime CurrentDateTime()
        {
            // time in UI DateTime.Now
            if ((type == Types.E12HourClock || type == Types.E12HourMinuteAMPM) && aMPM == "PM" && hour < 12)
            {
                // Builds today's date with the hour in 24-hour form and seconds set to 0; in a
                // 12-hour layout, 3 PM gives 15:00.
                return new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, hour + 12, minute, 0);
            }
            else if ((type == Types.E12HourClock || type == Types.E12HourMinuteAMPM) && aMPM == "AM" && hour == 12)
            {
                // 12 AM is midnight, so the hour becomes 0.
                return new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, minute, 0);
            }
            else
            {
                // Covers the 24-hour layout, where the hour is already 0 to 23, and also 12-hour
                // morning hours and 12 PM, which keep their number.
                return new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, hour, minute, 0);
            }
        }

        /// <inheritdoc/>
        protected override void UpdateDate(int num)
        {
            // The picker has no date spinners, so nothing is updated here.
            return;
        }

        /// <inheritdoc/>
        internal override void SpinValueChangedEvent(object sender, SpinControlBase.ValueChangedArgs e)
        {
            // Finds the changed role by comparing the sender with the spinner at each role index,
            // so the indices must match the current layout. Only the fields change here, since the
            // spinner already shows the new value.
            if (sender is SpinControlV spin)
            {
                if (spin == pickerPreset.SpinArray[spinnerIndexOfAMPM])
                {
                    // Value 0 means AM and any other value means PM, matching the order of the
                    // AM/PM text list.
                    if (e.CurrentValue == 0)
                    {
                        aMPM = "AM";
                    }
                    else
                    {
                        aMPM = "PM";
                    }
                }
                else if (spin == pickerPreset.SpinArray[spinnerIndexOfHour])
                {
                    // The raw spinner value is stored; its range already follows the layout, 1 to
                    // 12 or 0 to 23.
                    hour = e.CurrentValue;
                }
                else if (spin == pickerPreset.SpinArray[spinnerIndexOfMinute])
                {
                    minute = e.CurrentValue;
                }
            }
        }

        /// <summary>
        /// Steps a value by one and wraps inside the spinner's range: num = -1 steps down and any
        /// other num steps up. For hours in a 12-hour layout, 12 up gives 1 and 1 down gives 12;
        /// for minutes, 59 up gives 0.
        /// </summary>
        private void UpdateHourMinute(int num, ref int hourMinute, SpinControlV spinV)
        {
            if (num == -1)
            {
                if (hourMinute == spinV.MinValue)
                {
                    hourMinute = spinV.MaxValue;
                }
                else
                {
                    hourMinute -= 1;
                }
            }
            else
            {
                if (hourMinute == spinV.MaxValue)
                {
                    hourMinute = spinV.MinValue;
                }
                else
                {
                    hourMinute += 1;
                }
            }
        }

        internal override void UpdateCurrentValue(int num)
        {
            // Stepping the AM/PM spinner toggles it, whichever direction num gives.
            if (currentSpinIndex == spinnerIndexOfAMPM)
            {
                if (aMPM == "AM")
                {
                    aMPM = "PM";
                }
                else
                {
                    aMPM = "AM";
                }
            }
            else if (currentSpinIndex == spinnerIndexOfHour)
            {
                UpdateHourMinute(num, ref hour, pickerPreset.SpinArray[currentSpinIndex]);
            }
            else if (currentSpinIndex == spinnerIndexOfMinute)
            {
                UpdateHourMinute(num, ref minute, pickerPreset.SpinArray[currentSpinIndex]);
            }
            // The changed field is then written back to all three spinners.
            UpdateSpinControlsCurrentValue();
        }

        private void UpdateSpinControls()
        {
            // Each case sets the picker width, shows or hides spinners, sets the delimiter texts
            // and makes the first visible spinner current. E12HourClock puts a space in the first
            // delimiter and a colon in the second; E12HourMinuteAMPM does the reverse;
            // E24HourClock hides spinner 0 and the first delimiter.
            switch (type)
            {
                case Types.E12HourClock:
                    // Both 12-hour layouts take their width from the E12HourMinuteAMPM entry of
                    // Constant.PickerWidth.
                    pickerWidth = Constant.PickerWidth[(int)Types.E12HourMinuteAMPM];
                    // Turns a 24-hour value into 12-hour form with AM or PM, for example 0 into 12
                    // AM and 15 into 3 PM.
                    UpdateHourShowInE12HourClock();
                    pickerPreset.SpinArray[0].Show();
                    pickerPreset.SpinArray[1].Show();
                    pickerPreset.SpinArray[2].Show();
                    pickerPreset.DelimiterArray[0].Text = " ";
                    pickerPreset.DelimiterArray[0].Show();
                    pickerPreset.DelimiterArray[1].Text = ":";
                    pickerPreset.DelimiterArray[1].Show();
                    currentSpinIndex = 0;
                    break;
                case Types.E24HourClock:
                    pickerWidth = Constant.PickerWidth[(int)Types.E24HourClock];
                    // Converts using the AM/PM left over from before. Coming from a 12-hour
                    // layout, privateType has already done this, so 15 with PM is left as 15.
                    if (aMPM == "PM" && hour < 12)
                    {
                        hour += 12;
                    }
                    if (aMPM == "AM" && hour == 12)
                    {
                        hour = 0;
                    }
                    pickerPreset.SpinArray[0].Hide();
                    pickerPreset.SpinArray[1].Show();
                    pickerPreset.SpinArray[2].Show();
                    pickerPreset.DelimiterArray[0].Hide();
                    pickerPreset.DelimiterArray[1].Text = ":";
                    pickerPreset.DelimiterArray[1].Show();
                    // Spinner 0 is hidden in this layout, so the hour spinner becomes current.
                    currentSpinIndex = 1;
                    break;
                case Types.E12HourMinuteAMPM:
                    pickerWidth = Constant.PickerWidth[(int)Types.E12HourMinuteAMPM];
                    UpdateHourShowInE12HourClock();
                    pickerPreset.SpinArray[0].Show();
                    pickerPreset.SpinArray[1].Show();
                    pickerPreset.SpinArray[2].Show();
                    pickerPreset.DelimiterArray[0].Text = ":";
                    pickerPreset.DelimiterArray[0].Show();
                    pickerPreset.DelimiterArray[1].Text = " ";
                    pickerPreset.DelimiterArray[1].Show();
                    currentSpinIndex = 0;
                    break;
                default: break;
            }
            // Writes the possibly converted hour and AM/PM to the spinners after the layout
            // changes.
            UpdateSpinControlsCurrentValue();
        }

        /// <summary>
        /// This function should be called if content of spin object has been changed.
        /// </summary>
        private void UpdateSpinControlsCurrentValue()
        {
            // AM/PM text other than "PM" maps to index 0.
            int ampmIndex = 0;
            if (aMPM == "PM")
            {
                ampmIndex = 1;
            }
            pickerPreset.SpinArray[spinnerIndexOfAMPM].CurrentValue = ampmIndex;
            pickerPreset.SpinArray[spinnerIndexOfHour].CurrentValue = hour;
            pickerPreset.SpinArray[spinnerIndexOfMinute].CurrentValue = minute;
        }

        private void Initialize()
        {
            // The three spinners must exist before indices, ranges and values are applied to them.
            CreatePicker(3, ":");
            UpdateAMPMHourMinuteIndex();
            // The default type is a 12-hour layout, so the clock hour is converted here. Spinner
            // values are written last, so they show the converted hour.
            if (type == Types.E12HourMinuteAMPM || type == Types.E12HourClock)
            {
                UpdateHourShowInE12HourClock();
            }
            UpdateSpinControlsCurrentValue();
        }

        private void UpdateHourShowInE12HourClock()
        {
            // Midnight shows as 12 AM and noon as 12 PM. Hours 13 to 23 drop by 12 and become PM;
            // hours 1 to 11 become AM.
            if (hour == 0)
            {
                hour = 12;
                aMPM = "AM";
            }
            else if (hour > 12)
            {
                hour = hour - 12;
                aMPM = "PM";
            }
            else if (hour == 12)
            {
                aMPM = "PM";
            }
            else
            {
                aMPM = "AM";
            }
        }

        private void UpdateAMPMHourMinuteIndex()
        {
            // In E12HourMinuteAMPM the AM/PM spinner moves to the last position; the other layouts
            // keep it first.
            if (type == Types.E12HourMinuteAMPM)
            {
                spinnerIndexOfHour = 0;
                spinnerIndexOfMinute = 1;
                spinnerIndexOfAMPM = 2;
            }
            else
            {
                spinnerIndexOfAMPM = 0;
                spinnerIndexOfHour = 1;
                spinnerIndexOfMinute = 2;
            }

            // The hour range is 0 to 23 in the 24-hour layout and 1 to 12 otherwise;
            // UpdateHourMinute wraps at these limits.
            if (type == Types.E24HourClock)
            {
                pickerPreset.SpinArray[spinnerIndexOfHour].MaxValue = 23;
                pickerPreset.SpinArray[spinnerIndexOfHour].MinValue = 0;
            }
            else
            {
                pickerPreset.SpinArray[spinnerIndexOfHour].MaxValue = 12;
                pickerPreset.SpinArray[spinnerIndexOfHour].MinValue = 1;
            }
            pickerPreset.SpinArray[spinnerIndexOfMinute].MaxValue = 59;
            pickerPreset.SpinArray[spinnerIndexOfMinute].MinValue = 0;
            // The AM/PM spinner shows text from the list rather than numbers.
            pickerPreset.SpinArray[spinnerIndexOfAMPM].TextStringList = list;
            // Reapplies the keypad flags to the spinners now sitting at the remapped indices.
            privateAutoLaunchNumberKeyPadEnabled = autoLaunchNumberKeyPadEnabled;
        }

        /// <summary>
        /// While no Hour value has been set, reading the property returns the hour field through
        /// defaultValueCreator, so it shows the time taken at construction.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty HourProperty = BindableProperty.Create(nameof(Hour), typeof(int), typeof(TimePicker), default(int), BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var instance = (TimePicker)bindable;
                instance.privateHour = (int)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                var instance = (TimePicker)bindable;
                return instance.privateHour;
            });

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty MinuteProperty = BindableProperty.Create(nameof(Minute), typeof(int), typeof(TimePicker), default(int), BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var instance = (TimePicker)bindable;
                instance.privateMinute = (int)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                var instance = (TimePicker)bindable;
                return instance.privateMinute;
            });

        /// <summary>
        /// Any string is accepted. The 12-hour conversions test for exactly "AM" or "PM", and the
        /// spinner shows PM only for "PM".
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty AMPMProperty = BindableProperty.Create(nameof(AMPM), typeof(string), typeof(TimePicker), null, BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var instance = (TimePicker)bindable;
                instance.privateAMPM = (string)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                var instance = (TimePicker)bindable;
                return instance.privateAMPM;
            });

        /// <summary>
        /// Setting Type runs the whole layout change in privateType, including the hour conversion.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TypeProperty = BindableProperty.Create(nameof(Type), typeof(TimePicker.Types), typeof(TimePicker), default(TimePicker.Types), BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var instance = (TimePicker)bindable;
                instance.privateType = (TimePicker.Types)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                var instance = (TimePicker)bindable;
                return instance.privateType;
            });

        /// <summary>
        /// MaxDate and MinDate only store and return their fields through these callbacks.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty MaxDateProperty = BindableProperty.Create(nameof(MaxDate), typeof(DateTime), typeof(TimePicker), default(DateTime), BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var instance = (TimePicker)bindable;
                instance.privateMaxDate = (DateTime)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                var instance = (TimePicker)bindable;
                return instance.privateMaxDate;
            });

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty MinDateProperty = BindableProperty.Create(nameof(MinDate), typeof(DateTime), typeof(TimePicker), default(DateTime), BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var instance = (TimePicker)bindable;
                instance.privateMinDate = (DateTime)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                var instance = (TimePicker)bindable;
                return instance.privateMinDate;
            });

        /// <summary>
        /// Overrides the base property with this class's own bindable property, whose change
        /// callback applies the flags to the hour and minute spinners only.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty AutoLaunchNumberKeyPadEnabledProperty = BindableProperty.Create(nameof(AutoLaunchNumberKeyPadEnabled), typeof(bool), typeof(TimePicker), default(bool), BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var instance = (TimePicker)bindable;
                instance.privateAutoLaunchNumberKeyPadEnabled = (bool)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                var instance = (TimePicker)bindable;
                return instance.privateAutoLaunchNumberKeyPadEnabled;
            });
    }
}
