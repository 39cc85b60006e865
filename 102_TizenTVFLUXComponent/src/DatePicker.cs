using System;
using System.Linq;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using System.ComponentModel;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// A DatePicker in User Interface framework is a view for selecting the date.
    /// The DatePicker can be used to select a date, month, year and
    /// DatePicker allows setting the maximum and minimum values.
    /// @privlevel platform
    /// </summary>
    /// <since_tizen> 6.0 </since_tizen>
    public class DatePicker : PickerBase
    {
        /// <summary>
        /// Year BindableProperty.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty YearProperty = BindableProperty.Create(
            "Year", typeof(int), typeof(DatePicker), default(int), propertyChanged: (bindable, oldValue, newValue) =>
            {
                DatePicker picker = (DatePicker)bindable;
                picker.privateYear = (int)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                DatePicker picker = (DatePicker)bindable;
                return picker.privateYear;
            });

        /// <summary>
        /// Month BindableProperty.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty MonthProperty = BindableProperty.Create(
            "Month", typeof(int), typeof(DatePicker), default(int), propertyChanged: (bindable, oldValue, newValue) =>
            {
                DatePicker picker = (DatePicker)bindable;
                picker.privateMonth = (int)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                DatePicker picker = (DatePicker)bindable;
                return picker.privateMonth;
            });

        /// <summary>
        /// Day BindableProperty.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty DayProperty = BindableProperty.Create(
            "Day", typeof(int), typeof(DatePicker), default(int), propertyChanged: (bindable, oldValue, newValue) =>
            {
                DatePicker picker = (DatePicker)bindable;
                picker.privateDay = (int)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                DatePicker picker = (DatePicker)bindable;
                return picker.privateDay;
            });

        /// <summary>
        /// MaxDate BindableProperty.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty MaxDateProperty = BindableProperty.Create(
            "MaxDate", typeof(DateTime), typeof(DatePicker), default(DateTime), propertyChanged: (bindable, oldValue, newValue) =>
            {
                DatePicker picker = (DatePicker)bindable;
                picker.privateMaxDate = (DateTime)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                DatePicker picker = (DatePicker)bindable;
                return picker.privateMaxDate;
            });

        /// <summary>
        /// MinDate BindableProperty.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty MinDateProperty = BindableProperty.Create(
            "MinDate", typeof(DateTime), typeof(DatePicker), default(DateTime), propertyChanged: (bindable, oldValue, newValue) =>
            {
                DatePicker picker = (DatePicker)bindable;
                picker.privateMinDate = (DateTime)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                DatePicker picker = (DatePicker)bindable;
                return picker.privateMinDate;
            });

        /// <summary>
        /// Type BindableProperty.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TypeProperty = BindableProperty.Create(
            "Type", typeof(Types), typeof(DatePicker), default(Types), propertyChanged: (bindable, oldValue, newValue) =>
            {
                DatePicker picker = (DatePicker)bindable;
                picker.privateType = (Types)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                DatePicker picker = (DatePicker)bindable;
                return picker.privateType;
            });

        /// <summary>
        /// The picker starts on today's date, which is why the day range below can be computed at
        /// construction time.
        /// </summary>
        private int year = DateTime.Now.Year;
        private int month = DateTime.Now.Month;
        private int day = DateTime.Now.Day;
        /// <summary>
        /// The upper limit is the first day of the last month in DateTime's range, so December 9999
        /// is reachable but no later day in it.
        /// </summary>
        private DateTime maxDate = new DateTime(9999, 12, 1);
        private DateTime minDate = new DateTime(1, 1, 1);
        private Types type = Types.YMD;

        /// <summary>
        /// Enumeration for DatePicker Type.
        /// </summary>
        public enum Types
        {
            /// <summary>
            /// YMD Type : [year/month/date]
            /// </summary>
            YMD,
            /// <summary>
            /// MD Type : [month/date] There is no year.
            /// </summary>
            MD,
            /// <summary>
            /// YM Type : [year/month] There is no date.
            /// </summary>
            YM,
        }

        /// <summary>
        /// Creates a Date Picker.
        /// It has yyyy, month, and dd.
        /// Users can decide Date Picker Type via Type.
        /// </summary>
        /// <param name="preset">name of picker preset (standard, alert)</param>
        public DatePicker(String preset = "P_DatePicker_01") : base(preset)
        {
            Initialize();
        }

        /// <summary>
        /// Year of the date in DatePicker.
        /// </summary>
        /// <since_tizen> 6.0 </since_tizen>
        public int Year
        {
            get
            {
                return (int)GetValue(YearProperty);
            }
            set
            {
                SetValue(YearProperty, value);
            }
        }

        /// <summary>
        /// Month of the date in DatePicker.
        /// </summary>
        /// <since_tizen> 6.0 </since_tizen>
        public int Month
        {
            get
            {
                return (int)GetValue(MonthProperty);
            }
            set
            {
                SetValue(MonthProperty, value);
            }
        }

        /// <summary>
        /// Day of the date in DatePicker.
        /// </summary>
        /// <since_tizen> 6.0 </since_tizen>
        public int Day
        {
            get
            {
                return (int)GetValue(DayProperty);
            }
            set
            {
                SetValue(DayProperty, value);
            }
        }

        /// <summary>
        /// Maximum date of DatePicker.
        /// </summary>
        /// <since_tizen> 6.0 </since_tizen>
        public DateTime MaxDate
        {
            get
            {
                return (DateTime)GetValue(MaxDateProperty);
            }
            set
            {
                SetValue(MaxDateProperty, value);
            }
        }

        /// <summary>
        /// Minimum date of DatePicker.
        /// </summary>
        /// <since_tizen> 6.0 </since_tizen>
        public DateTime MinDate
        {
            get
            {
                return (DateTime)GetValue(MinDateProperty);
            }
            set
            {
                SetValue(MinDateProperty, value);
            }
        }

        /// <summary>
        /// DatePicker Types
        /// </summary>
        /// <since_tizen> 6.0 </since_tizen>
        public Types Type
        {
            get
            {
                return (Types)GetValue(TypeProperty);
            }
            set
            {
                SetValue(TypeProperty, value);
            }
        }

        private int privateYear
        {
            get => year;
            set
            {
                year = value;
                UpdateSpinControlsCurrentValue();
            }
        }

        private int privateMonth
        {
            get => month;
            set
            {
                month = value;
                UpdateSpinControlsCurrentValue();
            }
        }

        private int privateDay
        {
            get => day;
            set
            {
                day = value;
                UpdateSpinControlsCurrentValue();
            }
        }

        private DateTime privateMaxDate
        {
            get => maxDate;
            set
            {
                maxDate = value;

                // Pulls the shown date back when it lies past the new limit. The year, month and
                // day fields that the spins show are moved to the limit as well.
                if (maxDate < CurrentDateTime())
                {
                    ClampToDateRange();
                    UpdateSpinControlsCurrentValue();
                }
            }
        }

        private DateTime privateMinDate
        {
            get => minDate;
            set
            {
                minDate = value;

                // Mirror of the MaxDate case: the shown date is raised only when it falls before
                // the new lower limit.
                if (minDate > CurrentDateTime())
                {
                    ClampToDateRange();
                    UpdateSpinControlsCurrentValue();
                }
            }
        }

        private Types privateType
        {
            get => type;
            set
            {
                type = value;
                // Changing the type only shows or hides fields and moves the focus; the stored
                // year, month and day keep their values.
                UpdateSpinControls();

            }
        }

        /// <summary>
        /// DatePicker <see cref="Dispose(DisposeTypes)"/> 
        /// </summary>
        /// <param name="type"></param>
        protected override void Dispose(DisposeTypes type)
        {
            if (disposed)
            {
                return;
            }

            base.Dispose(type);
        }

        /// <summary>
        /// CurrentDateTime
        /// It consists of year, month, date in DatePicker 
        /// </summary>
        /// <returns>Returns DateTime.</returns>
        protected override DateTime CurrentDateTime()
        {
            // This throws ArgumentOutOfRangeException if the fields ever hold an invalid
            // combination, so day must stay within the days of the current month.
            return new DateTime(year, month, day);
        }

        /// <summary>
        /// UpdateDate
        /// </summary>
        /// <param name="num"></param>
        protected override void UpdateDate(int num)
        {

        }

        /// <summary>
        /// UpdateCurrentValue
        /// </summary>
        /// <param name="num"></param>
        internal override void UpdateCurrentValue(int num)
        {
            int value = 0;

            // DatePicker always has exactly three spins, so indexes 0 to 2 are valid. For any
            // other index value stays 0 and the switch below writes nothing.
            if (currentSpinIndex < 3)
            {
                value = pickerPreset.SpinArray[currentSpinIndex].CurrentValue;
                // Same wrapping rule as BasicPicker: -1 steps down and anything else steps up. For
                // example, month 12 stepped up becomes 1 and year 1 stepped down becomes 9999.
                if (num == -1)
                {
                    if (value == pickerPreset.SpinArray[currentSpinIndex].MinValue)
                    {
                        value = pickerPreset.SpinArray[currentSpinIndex].MaxValue;
                    }
                    else
                    {
                        --value;
                    }
                }
                else
                {
                    if (value == pickerPreset.SpinArray[currentSpinIndex].MaxValue)
                    {
                        value = pickerPreset.SpinArray[currentSpinIndex].MinValue;
                    }
                    else
                    {
                        ++value;
                    }
                }
            }

            //Store the value in the field of the current spin
            switch (currentSpinIndex)
            {
                case 0://year
                    year = value;
                    break;
                case 1://month
                    month = value;
                    break;
                case 2://day
                    day = value;
                    break;
            }
            // Recomputes the day limit for the new year and month before pushing values to the
            // spins. For example, going from January 31 to February 2023 clamps the day to 28.
            ClampToDateRange();
            UpdateSpinControlsCurrentValue();
        }

        /// <summary>
        /// SpinValueChangedEvent
        /// Each item of Picker can exceed its range by changing the data.
        /// From this point, the dependency between items of Picker should be solved.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        internal override void SpinValueChangedEvent(object sender, SpinControlBase.ValueChangedArgs e)
        {
            SpinControlV spin = sender as SpinControlV;
            if (spin != null)
            {
                // The sender is matched by reference against the spin array, so only the three
                // spins made in Initialize update a field.
                if (spin == pickerPreset.SpinArray[0])//spin is year
                {
                    year = e.CurrentValue;
                }
                else if (spin == pickerPreset.SpinArray[1])//spin is month
                {
                    month = e.CurrentValue;
                }
                else if (spin == pickerPreset.SpinArray[2])//spin is day
                {
                    day = e.CurrentValue;
                }

                // The day range follows the month after every change. For example, February 2024
                // allows 29 days and February 2023 allows 28, and any larger day is reduced to
                // that limit.
                pickerPreset.SpinArray[2].MaxValue = DateTime.DaysInMonth(year, month);
                // Only the day field is clamped here; the day spin's CurrentValue is not set, so
                // the spin shows the clamped value only after the next
                // UpdateSpinControlsCurrentValue.
                day = Math.Min(day, pickerPreset.SpinArray[2].MaxValue);
            }
        }

        //Each type has different characteristics
        private void UpdateSpinControls()
        {
            // Width and visibility depend on the type. In MD the year spin and the first delimiter
            // are hidden and focus starts on month. In YM the day spin and the second delimiter
            // are hidden. Hidden fields still keep their values.
            switch (type)
            {
                case Types.YMD://Display YYYY MM DD
                    pickerWidth = Constant.PickerWidth[2];
                    pickerPreset.SpinArray[0].Show();
                    pickerPreset.SpinArray[1].Show();
                    pickerPreset.SpinArray[2].Show();
                    pickerPreset.DelimiterArray[0].Show();
                    pickerPreset.DelimiterArray[1].Show();

                    currentSpinIndex = 0;
                    break;
                case Types.MD://Display MM DD
                    pickerWidth = Constant.PickerWidth[1];
                    pickerPreset.SpinArray[0].Hide();
                    pickerPreset.SpinArray[1].Show();
                    pickerPreset.SpinArray[2].Show();
                    pickerPreset.DelimiterArray[0].Hide();
                    pickerPreset.DelimiterArray[1].Show();

                    currentSpinIndex = 1;
                    break;
                case Types.YM://Display YYYY MM
                    pickerWidth = Constant.PickerWidth[1];
                    pickerPreset.SpinArray[0].Show();
                    pickerPreset.SpinArray[1].Show();
                    pickerPreset.SpinArray[2].Hide();
                    pickerPreset.DelimiterArray[0].Show();
                    pickerPreset.DelimiterArray[1].Hide();

                    currentSpinIndex = 0;
                    break;
            }
        }

        private void UpdateSpinControlsCurrentValue()
        {
            // The day is clamped and given to the spin before its limit drops, as a looping spin
            // left above a lowered limit wraps to 1, such as 31 in April.
            pickerPreset.SpinArray[2].CurrentValue = day = Math.Min(day, DateTime.DaysInMonth(year, month));
            pickerPreset.SpinArray[2].MaxValue = DateTime.DaysInMonth(year, month);

            if (day > pickerPreset.SpinArray[2].MaxValue)
            {
                day = pickerPreset.SpinArray[2].MaxValue;
            }

            // Pushing all three values keeps the spins in line with the fields whichever one
            // changed.
            pickerPreset.SpinArray[0].CurrentValue = year;
            pickerPreset.SpinArray[1].CurrentValue = month;
            pickerPreset.SpinArray[2].CurrentValue = day;
        }

        private void ClampToDateRange()
        {
            day = Math.Min(day, DateTime.DaysInMonth(year, month));
            DateTime current = CurrentDateTime();
            if (current > maxDate)
            {
                current = maxDate.Date;
            }
            else if (current < minDate.Date)
            {
                current = minDate.Date;
            }
            year = current.Year;
            month = current.Month;
            day = current.Day;
        }

        /// <summary>
        /// Initialize
        /// Initialize DatePicker Type with "/"
        /// </summary>
        private void Initialize()
        {
            // The fixed order is year, month, day, and the index-based code throughout this class
            // depends on that order.
            CreatePicker(3, "/");
            pickerPreset.SpinArray[0].MaxValue = 9999;
            pickerPreset.SpinArray[0].MinValue = 1;
            pickerPreset.SpinArray[1].MaxValue = 12;
            pickerPreset.SpinArray[1].MinValue = 1;
            // Uses the current year and month so the day range is right from the start; the
            // MaxValue and MinValue settings come before CurrentValue so each value falls inside
            // its range.
            pickerPreset.SpinArray[2].MaxValue = DateTime.DaysInMonth(year, month);
            pickerPreset.SpinArray[2].MinValue = 1;
            pickerPreset.SpinArray[0].CurrentValue = year;
            pickerPreset.SpinArray[1].CurrentValue = month;
            pickerPreset.SpinArray[2].CurrentValue = day;
        }
    }
}
