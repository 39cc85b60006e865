/*
 * A TV date or time picker built from three spin controls laid out in a row, with separator images
 * and a background image taken from a Picker.Attributes style. The constructors split a DateTime
 * into year, month and day, plus a 12-hour hour with an am/pm flag and a minute. The Format value
 * then picks the date or the time layout, which sets the index fields that tie each field to a
 * spin position. Fields outside the layout keep index -1, and their properties throw
 * InvalidOperationException. Left and Right move focusIndex between the spins, and Back commits
 * through Finish and raises PickerReturned. Selecting the year spin (date) or the minute spin
 * (time) commits and raises PickerClicked.
 */
using System;
using System.Collections.Generic;
using Tizen.System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// The picker component
    /// </summary>
    public class Picker : Control
    {
        /// <summary>
        /// Background view built by CreateBgImage from PickerBgAttr and added as a child; an
        /// explicit Dispose removes and disposes it.
        /// </summary>
        private Tizen.NUI.BaseComponents.ImageView bgImage = null;

        /// <summary>
        /// Separator views placed between spins: the date layout adds two and the time layout adds
        /// one. An explicit Dispose removes and disposes them.
        /// </summary>
        private List<Tizen.NUI.BaseComponents.ImageView> slashes = new List<Tizen.NUI.BaseComponents.ImageView>();

        /// <summary>
        /// The three spins in left-to-right order; the index fields and focusIndex are positions in
        /// this list.
        /// </summary>
        private List<SpinControl> spins = new List<SpinControl>();

        /// <summary>
        /// Spin position of each field, or -1 when the format does not show that field. Date
        /// formats set month, day and year; time formats set pm, hour and minute. Each property
        /// getter and setter checks its index before touching the field or spins[index].
        /// </summary>
        private int monthIndex = -1;
        private int dayIndex = -1;
        private int yearIndex = -1;
        private int pmIndex = -1;
        private int hourIndex = -1;
        private int minuteIndex = -1;

        /// <summary>
        /// Committed values. They can differ from the spins' CurrentValue until Finish, key
        /// navigation or a selection copies the spin values back. hour is 1 to 12 and pmam is 0 for
        /// am or 1 for pm.
        /// </summary>
        private int month;
        private int day;
        private int year;
        private int pmam;
        private int hour;
        private int minute;

        /// <summary>
        /// Position in spins of the spin that takes focus. Both layouts start it at 0, and
        /// Left/Right keep it within 0 to 2.
        /// </summary>
        private int focusIndex;

        /// <summary>
        /// Created on the first Show and reused by later calls.
        /// </summary>
        private AnimationPlayer appearAnimationPlayer;

        /// <summary>
        /// Class Format
        /// </summary>
        public enum Format
        {
            /// <summary>
            /// Mounth day year format
            /// </summary>
            MonthDayYear = 0,
            /// <summary>
            /// Day month year format
            /// </summary>
            DayMonthYear = 1,
            /// <summary>
            /// Year month day format
            /// </summary>
            YearMonthDay = 2,
            /// <summary>
            /// pm hour minute format
            /// </summary>
            PmHourMinute = 3,
            /// <summary>
            /// hour minute pm format
            /// </summary>
            HourMinutePm = 4
        }

        #region Attribute
        /// <summary>
        /// Class Attribute
        /// </summary>
        public new class Attributes : Control.Attributes
        {
            /// <summary>
            /// PickerBgAttr
            /// </summary>
            public ImageAttributes PickerBgAttr;
            /// <summary>
            /// SlashAttr
            /// </summary>
            public ImageAttributes SlashAttr;
            /// <summary>
            /// MarginX
            /// </summary>
            public int? MarginX;
            /// <summary>
            /// MarginY
            /// </summary>
            public int? MarginY;
            /// <summary>
            /// SpinGap
            /// </summary>
            public int? SpinGap;
            /// <summary>
            /// SpinSize
            /// </summary>
            public Size SpinSize;
            /// <summary>
            /// StringArray
            /// </summary>
            public string[] StringArray;
            /// <summary>
            /// SpinAttributes
            /// </summary>
            public SpinControl.Attributes SpinAttributes;

            /// <summary>
            /// Attributes constructor
            /// </summary>
            public Attributes() : base()
            {
            }

            /// <summary>
            /// Attributes constructor
            /// </summary>
            /// <param name="attrs">attrs</param>
            public Attributes(Picker.Attributes attrs) : base(attrs as Control.Attributes)
            {
                // A null source leaves every Picker member unset.
                if (attrs == null)
                {
                    return;
                }
                // Each member is copied only when the source has it set, so unset members stay
                // null in the copy. Image and spin attributes go through their own Clone, and
                // SpinSize and StringArray get new instances.
                if (attrs.PickerBgAttr != null)
                {
                    this.PickerBgAttr = attrs.PickerBgAttr.Clone() as ImageAttributes;
                }
                if (attrs.SlashAttr != null)
                {
                    this.SlashAttr = attrs.SlashAttr.Clone() as ImageAttributes;
                }
                if (attrs.MarginX.HasValue)
                {
                    this.MarginX = attrs.MarginX;
                }
                if (attrs.MarginY.HasValue)
                {
                    this.MarginY = attrs.MarginY;
                }
                if (attrs.SpinGap.HasValue)
                {
                    this.SpinGap = attrs.SpinGap;
                }
                if (attrs.SpinSize != null)
                {
                    this.SpinSize= new Size(attrs.SpinSize.Width, attrs.SpinSize.Height, attrs.SpinSize.Depth);
                }
                if (attrs.StringArray != null)
                {
                    // Copies the string references into a new array, so replacing an element in
                    // one array does not affect the other.
                    this.StringArray = new string[attrs.StringArray.Length];
                    Array.Copy(attrs.StringArray, this.StringArray, this.StringArray.Length);
                }
                if (attrs.SpinAttributes != null)
                {
                    this.SpinAttributes = attrs.SpinAttributes.Clone() as SpinControl.Attributes;
                }
            }

            /// <summary>
            /// Clone Method
            /// </summary>
            /// <returns>Attributes</returns>
            public override Control.Attributes Clone()
            {
                // Clone goes through the copy constructor above, so it copies the same members
                // under the same null checks.
                return new Picker.Attributes(this);
            }
        }
        #endregion Attribute

        /// <summary>
        /// The picker's own attributes. The layout code reads margins, sizes and image URLs from
        /// them. CreateBgImage reads PickerBgAttr without a null check, so it must be set; the
        /// layout also needs SpinSize, SlashAttr and SpinAttributes.
        /// </summary>
        private Picker.Attributes pickerAttr;

        /// <summary>
        /// Picker Constructor
        /// </summary>
        /// <param name="style">Path Of Style</param>
        /// <param name="time">DateTime</param>
        /// <param name="format">Format</param>
        public Picker(string style, DateTime time, Format format) : base(style)
        {
            // The cast gives null when the style's registered attribute is not a
            // Picker.Attributes.
            this.pickerAttr = StyleSet.GetAttribute(style) as Picker.Attributes;

            // With no Picker attributes, construction stops here with no background image, no
            // spins and every index at -1.
            if (this.pickerAttr == null)
            {
                return;
            }

            // The background is created first, so it is the first child added, before any spin or
            // separator.
            CreateBgImage();
            this.year = time.Year;
            this.month = time.Month;
            this.day = time.Day;
            // Hours 12 to 23 give pmam 1 and hours 0 to 11 give pmam 0. Hours 0 and 12 show as 12,
            // the rest as 1 to 11. For example, 15:40 gives hour 3, pmam 1 and minute 40.
            if (time.Hour >= 12)
            {
                this.pmam = 1;
                this.hour = time.Hour == 12 ? 12 : time.Hour - 12;
            }
            else
            {
                this.pmam = 0;
                this.hour = time.Hour == 0 ? 12 : time.Hour;
            }
            this.minute = time.Minute;
            // The format must be stored before the switch, because InitDateSpin and InitTimeSpin
            // switch on pickerFormat to assign the indexes.
            this.pickerFormat = format;

            // A value outside the enum matches no case, so no spins are built and every index
            // stays -1.
            switch (format)
            {
                case Format.MonthDayYear:
                case Format.DayMonthYear:
                case Format.YearMonthDay:
                    {
                        InitDateSpin();
                        break;
                    }
                case Format.PmHourMinute:
                case Format.HourMinutePm:
                    {
                        InitTimeSpin();
                        break;
                    }
            }
        }

        /// <summary>
        /// Picker Constructor
        /// </summary>
        /// <param name="attr">Attribute of picker</param>
        /// <param name="time">DateTime</param>
        /// <param name="format">Format</param>
        public Picker(Picker.Attributes attr, DateTime time, Format format) : base(attr)
        {
            if (attr == null)
            {
                return;
            }
            // The caller's attributes are cloned, so later edits to attr do not reach the picker's
            // layout values.
            this.pickerAttr = attr.Clone() as Picker.Attributes;
            CreateBgImage();
            this.year = time.Year;
            this.month = time.Month;
            this.day = time.Day;
            // Same 24-hour to 12-hour split as the style constructor: 0:05 gives hour 12, pmam 0
            // and minute 5.
            if (time.Hour >= 12)
            {
                this.pmam = 1;
                this.hour = time.Hour == 12 ? 12 : time.Hour - 12;
            }
            else
            {
                this.pmam = 0;
                this.hour = time.Hour == 0 ? 12 : time.Hour;
            }
            this.minute = time.Minute;
            this.pickerFormat = format;

            switch (format)
            {
                case Format.DayMonthYear:
                case Format.MonthDayYear:
                case Format.YearMonthDay:
                    {
                        InitDateSpin();
                        break;
                    }
                case Format.PmHourMinute:
                case Format.HourMinutePm:
                    {
                        InitTimeSpin();
                        break;
                    }
            }
        }

        /// <summary>
        /// Year
        /// </summary>
        public int Year
        {
            get
            {
                // Every field property uses the same guard: it throws unless the current format
                // built a spin for the field.
                if (this.yearIndex != -1)
                {
                    return this.year;
                }
                else
                {
                    throw new InvalidOperationException("Time Format not support get year");
                }
            }
            set
            {
                if (this.yearIndex != -1)
                {
                    // The field is assigned before GetValidDay runs, because that method reads
                    // this.year and this.month.
                    this.year = value;
                    spins[yearIndex].CurrentValue = value;
                    // Changing the year can change February's length. Example: month 2 and day 29,
                    // year set to 2023. GetValidDay gives 28, the day spin maximum becomes 28, and
                    // because 29 > 28 the day goes to 1, not 28.
                    int validDay = GetValidDay();
                    // dayIndex is valid here because every format that sets yearIndex also sets
                    // dayIndex.
                    spins[dayIndex].MaxValue = validDay;
                    if (this.day > validDay)
                    {
                        spins[dayIndex].CurrentValue = 1;
                        this.day = 1;
                    }
                }
                else
                {
                    throw new InvalidOperationException("Time Format not support set year");
                }
            }
        }

        /// <summary>
        /// Month
        /// </summary>
        public int Month
        {
            get
            {
                if (this.monthIndex != -1)
                {
                    return this.month;
                }
                else
                {
                    throw new InvalidOperationException("Time Format not support get month");
                }
            }
            set
            {
                if (this.monthIndex != -1)
                {
                    // The backing field, the month spin and the day spin change here.
                    this.month = value;
                    // Example: month 1 and day 31, month set to 4. GetValidDay gives 30 and the
                    // day resets to 1. A month outside 1 to 12 makes DateTime.DaysInMonth throw
                    // ArgumentOutOfRangeException after the field and spin have already changed.
                    spins[monthIndex].CurrentValue = value;
                    int validDay = GetValidDay();
                    spins[dayIndex].MaxValue = validDay;
                    if (this.day > validDay)
                    {
                        spins[dayIndex].CurrentValue = 1;
                        this.day = 1;
                    }
                }
                else
                {
                    throw new InvalidOperationException("Time Format not support set month");
                }
            }
        }

        /// <summary>
        /// Day
        /// </summary>
        public int Day
        {
            get
            {
                if (this.dayIndex != -1)
                {
                    return this.day;
                }
                else
                {
                    throw new InvalidOperationException("Time Format not support get day");
                }
            }
            set
            {
                if (this.dayIndex != -1)
                {
                    // The value is stored as given, without a range check against the month's
                    // length or an update of the day spin.
                    this.day = value;
                }
                else
                {
                    throw new InvalidOperationException("Time Format not support set day");
                }
            }
        }

        /// <summary>
        /// PmAm
        /// </summary>
        public int PmAm
        {
            get
            {
                if (this.pmIndex != -1)
                {
                    return this.pmam;
                }
                else
                {
                    throw new InvalidOperationException("Date Format not support get pmam");
                }
            }
            set
            {
                if (this.pmIndex != -1)
                {
                    // Stored as given. The am/pm spin is updated only by the user, and Finish
                    // reads its value back.
                    this.pmam = value;
                }
                else
                {
                    throw new InvalidOperationException("Date Format not support set pmam");
                }
            }
        }

         /// <summary>
        /// Hour
        /// </summary>
        public int Hour
        {
            get
            {
                if (this.hourIndex != -1)
                {
                    return this.hour;
                }
                else
                {
                    throw new InvalidOperationException("Date Format not support get hour");
                }
            }
            set
            {
                if (this.hourIndex != -1)
                {
                    // Stored as given, with no 1 to 12 check and no spin update.
                    this.hour = value;
                }
                else
                {
                    throw new InvalidOperationException("Date Format not support set hour");
                }
            }
        }

        /// <summary>
        /// Minute
        /// </summary>
        public int Minute
        {
            get
            {
                if (this.minuteIndex != -1)
                {
                    return this.minute;
                }
                else
                {
                    throw new InvalidOperationException("Date fomart not support get Minute");
                }
            }
            set
            {
                if (this.minuteIndex != -1)
                {
                    // Stored as given, with no 0 to 59 check and no spin update.
                    this.minute = value;
                }
                else
                {
                    throw new InvalidOperationException("Date fomart not support set Minute");
                }
            }
        }

        private Format pickerFormat;

        private event EventHandler<PickerEventArgs> pickerEventCallBacks;
        /// <summary>
        /// Class PickerEvent
        /// </summary>
        public event EventHandler<PickerEventArgs> PickerEvent
        {
            // The public event wraps a private delegate field, so the raising code can test
            // pickerEventCallBacks for null before invoking it.
            add
            {
                pickerEventCallBacks += value;
            }

            remove
            {
                pickerEventCallBacks -= value;
            }
        }

        /// <summary>
        /// Class EventType
        /// </summary>
        public enum EventType{
            /// <summary>
            /// Picker clicked
            /// </summary>
            PickerClicked = 0,

            /// <summary>
            /// Picker returned
            /// </summary>
            PickerReturned = 1,
        };

        /// <summary>
        /// Class PickerEventArgs
        /// </summary>
        public class PickerEventArgs : EventArgs
        {
            /// <summary>
            /// Class PickerEventType
            /// </summary>
            public EventType PickerEventType;
        };

        /// <summary>
        /// OnFocusGained
        /// </summary>
        public override void OnFocusGained()
        {
            // Focus goes back to the spin at focusIndex, so returning to the picker resumes on the
            // last spin used.
            AudioFeedback.Instance.Play(AudioFeedback.Pattern.MoveNavigation);
            FocusedControl = spins[focusIndex];
        }

        /// <summary>
        /// OnFocusLost
        /// </summary>
        public override void OnFocusLost()
        {
            // Clearing FocusedControl makes OnKey skip the Back branch and stop forwarding keys to
            // a spin.
            FocusedControl = null;
        }

        /// <summary>
        /// Method override
        /// </summary>
        public new void Show()
        {
            Console.WriteLine("DatePicker shown");

            // The scale is reset to the appear start value on every Show, so each appear animation
            // starts from the same state.
            this.Scale = new Vector3(Constants.SCALE_APPEAR, Constants.SCALE_APPEAR, Constants.SCALE_APPEAR);

            if (appearAnimationPlayer == null)
            {
                // Initialize Animation
                appearAnimationPlayer = new AnimationPlayer(this, TVMotionType.Appear, AnimatorType.NUIAnimator);
            }
            // The player is created once and replayed on later Show calls.
            appearAnimationPlayer.Play();

            base.Show();
        }

        /// <summary>
        /// Picker returns true if key is handled and consumed by DALI or its actors. Otherwise returns false.
        /// </summary>
        /// <param name="key">the key event</param>
        /// <return>true if key is handled and consumed by DALI or its actors, or false.</return>
        /// <since_tizen> 5 </since_tizen>
        public override bool OnKey(Key key)
        {
            // Only key-down events are handled; key-up events fall through to return false.
            if (key.State == Key.StateType.Down)
            {
                if(key.KeyPressedName == "Right")
                {
                    // Right moves only while focusIndex is below 2. On the last spin the key is
                    // still consumed, but focus stays put.
                    if(focusIndex < 2)
                    {
                        // In date formats the three spin values are committed before focus moves.
                        // Day is read after the Year and Month setters run, so it picks up any
                        // reset to 1 those setters made. Time values are not committed here;
                        // Finish commits them.
                        if(pickerFormat == Format.DayMonthYear || pickerFormat == Format.YearMonthDay || pickerFormat == Format.MonthDayYear)
                        {
                            this.Year = (int)this.spins[this.yearIndex].CurrentValue;
                            this.Month = (int)this.spins[this.monthIndex].CurrentValue;
                            this.Day = (int)this.spins[this.dayIndex].CurrentValue;
                        }
                        focusIndex++;
                        FocusedControl = spins[focusIndex];
                    }
                    return true;
                }
                else if(key.KeyPressedName == "Left")
                {
                    // Mirror of Right: the move stops at position 0, but the key is still
                    // consumed.
                    if(focusIndex > 0)
                    {
                        if(pickerFormat == Format.DayMonthYear || pickerFormat == Format.YearMonthDay || pickerFormat == Format.MonthDayYear)
                        {
                            this.Year = (int)this.spins[this.yearIndex].CurrentValue;
                            this.Month = (int)this.spins[this.monthIndex].CurrentValue;
                            this.Day = (int)this.spins[this.dayIndex].CurrentValue;
                        }
                        focusIndex--;
                        FocusedControl = spins[focusIndex];
                    }
                    return true;
                }
                else if ((key.KeyPressedName == "BackSpace" ||  key.KeyPressedName == "XF86Back") )
                {

                    // Back is handled only while a spin holds focus; otherwise it reaches return
                    // false.
                    if(FocusedControl)
                    {
                        // Values are committed before PickerReturned is raised, so handlers can
                        // read them through the properties.
                        Finish();

                        if (pickerEventCallBacks != null)
                        {
                            PickerEventArgs e = new PickerEventArgs();
                            e.PickerEventType = EventType.PickerReturned;
                            pickerEventCallBacks(this, e);
                        }

                        return true;
                    }
                }
                else if(FocusedControl != null)
                {
                    // All other keys, such as Up, Down or Enter, go to the focused spin, and its
                    // result is returned as this control's result.
                    return FocusedControl.OnKey(key);
                }
            }
            // Reached for key-up events, for Back with no focused spin, and for other keys with no
            // focused spin.
            return false;
        }

        /// <summary>
        /// Dispose Method override
        /// </summary>
        /// <param name="type">DisposeTypes</param>
        protected override void Dispose(DisposeTypes type)
        {
            Console.WriteLine("Picker Dispose++++++++++++++disposed {0} type {1}",disposed, type);
            // A second Dispose call returns here without touching the children again.
            if (disposed)
            {
                return;
            }

            // Child views and the animation player are released only on explicit disposal; an
            // implicit disposal goes straight to the base.
            if (type == DisposeTypes.Explicit)
            {
                if (bgImage)
                {
                    this.Remove(bgImage);
                    bgImage.Dispose();
                    bgImage = null;
                }

                // Each child is removed from this view before it is disposed. The lists are then
                // cleared so no disposed view stays reachable through them.
                foreach( var item in slashes)
                {
                    if(item != null)
                    {
                        this.Remove(item);
                        item.Dispose();
                    }
                }
                slashes.Clear();
                foreach( var item in spins)
                {
                    if(item != null)
                    {
                        this.Remove(item);
                        item.Dispose();
                    }
                }
                spins.Clear();

                if (appearAnimationPlayer != null)
                {
                    // The animation is cancelled before its data is cleared and the player is
                    // disposed.
                    appearAnimationPlayer.Stop(AnimationPlayer.EndActions.Cancel);
                    appearAnimationPlayer.Clear();
                    appearAnimationPlayer.Dispose();
                    appearAnimationPlayer = null;
                }
            }
            // The base dispose runs last, after all picker children are detached.
            base.Dispose(type);
        }

        /// <summary>
        /// OnUpdate Method override
        /// </summary>
        /// <param name="attrs">Attributes</param>
        protected override void OnUpdate(Control.Attributes attrs)
        {
            Console.WriteLine("Picker on update Call ");
            // Attributes that are not Picker.Attributes are ignored.
            Picker.Attributes attributes = attrs as Picker.Attributes;
            if (attributes == null)
            {
                return;
            }

            // Same reference as the stored attributes: nothing to compare.
            if (attributes == this.pickerAttr)
            {
                return;
            }

            // Comparisons are by reference. A differing background or separator attribute only
            // writes a console line; the views keep their current settings.
            if (attributes.PickerBgAttr != null && this.pickerAttr.PickerBgAttr != attributes.PickerBgAttr)
            {
                Console.WriteLine("picker update bg");
            }
            if (attributes.SlashAttr != null && this.pickerAttr.SlashAttr != attributes.SlashAttr)
            {
                Console.WriteLine("picker update slashs");
            }
        }

        private void CreateBgImage()
        {
            // Any earlier background view is disposed before a new one is built.
            if (bgImage != null)
            {
                bgImage.Dispose();
                bgImage = null;
            }
            // Size and border come from PickerBgAttr. A null PickerBgAttr throws
            // NullReferenceException here.
            this.bgImage = new Tizen.NUI.BaseComponents.ImageView
            {
                Size = this.pickerAttr.PickerBgAttr.Size,
                Border =  this.pickerAttr.PickerBgAttr.Border,
            };
            Console.WriteLine("pickerAttr.PickerBgAttr.ResourceURL " + pickerAttr.PickerBgAttr.ResourceURL);
            this.bgImage.ResourceUrl = this.pickerAttr.PickerBgAttr.ResourceURL;
            this.Add(bgImage);
        }

        private void InitDateSpin()
        {
            // These assignments fix the on-screen order. For example, DayMonthYear puts day at
            // position 0 and year at position 2.
            switch (pickerFormat)
            {
                case Format.DayMonthYear:
                    {
                        dayIndex = 0;
                        monthIndex = 1;
                        yearIndex = 2;
                        break;
                    }
                case Format.MonthDayYear:
                    {
                        monthIndex = 0;
                        dayIndex = 1;
                        yearIndex = 2;
                        break;
                    }
                case Format.YearMonthDay:
                    {
                        yearIndex = 0;
                        monthIndex = 1;
                        dayIndex = 2;
                        break;
                    }
            }
            Console.WriteLine("DatePicker initialize");

            // Each spin is placed at posX. The step then adds SpinSize.Width + SpinGap to place a
            // separator, then SpinGap + SlashAttr.Size.Width. With MarginX 10, width 200, gap 20
            // and slash 13, spins sit at 10, 263 and 516, and separators at 230 and 483.
            float posX = this.pickerAttr.MarginX.GetValueOrDefault();
            for (int i = 0; i < 3; i++)
            {
                var spin = new SpinControl(this.pickerAttr.SpinAttributes)
                {
                    PositionUsesPivotPoint = false,
                    PivotPoint = PivotPoint.Center,
                    Size = this.pickerAttr.SpinSize,
                    Position = new Position(posX, this.pickerAttr.MarginY.GetValueOrDefault(), 0.0f)
                };

                this.Add(spin);
                this.spins.Add(spin);
                if (i < 2)
                {
                    posX += this.pickerAttr.SpinSize.Width;
                    posX += this.pickerAttr.SpinGap.GetValueOrDefault();
                    // The separator is drawn at a fixed 13 by 84 size, while the spacing after it
                    // uses SlashAttr.Size.Width.
                    var slashImg = new Tizen.NUI.BaseComponents.ImageView
                    {
                        Size = new Size(13.0f, 84.0f, 0.0f),
                        Position = new Position(posX, this.pickerAttr.MarginY.GetValueOrDefault(), 0.0f),
                        ResourceUrl = this.pickerAttr.SlashAttr.ResourceURL
                    };
                    this.Add(slashImg);
                    this.slashes.Add(slashImg);
                    posX += this.pickerAttr.SpinGap.GetValueOrDefault();
                    posX += this.pickerAttr.SlashAttr.Size.Width;
                }
            }

            // Spins get their role after they are created, so one placement loop serves all three
            // date orders.
            SpinControl monthSpin = this.spins[monthIndex];
            monthSpin.SpinType = SpinControl.SpinTypes.Number;
            monthSpin.MinValue = 1;
            monthSpin.MaxValue = 12;
            // The spins start from the values the constructor split out of the DateTime.
            monthSpin.CurrentValue = month;
            monthSpin.Step = 1;
            monthSpin.Focusable = true;
            monthSpin.StateEnable = true;
            monthSpin.AutoJumpEnable = true;
            monthSpin.StateChangedEvent += this.DateStateChangeEventHandler;
            monthSpin.TextFormat = "D2";

            SpinControl daySpin = this.spins[dayIndex];
            daySpin.SpinType = SpinControl.SpinTypes.Number;
            daySpin.MinValue = 1;
            // The day maximum starts at 31 whatever the month. Only the Year and Month setters
            // narrow it through GetValidDay.
            daySpin.MaxValue = 31;
            daySpin.CurrentValue = day;
            daySpin.Step = 1;
            daySpin.Focusable = true;
            daySpin.StateEnable = true;
            daySpin.AutoJumpEnable = true;
            daySpin.StateChangedEvent += this.DateStateChangeEventHandler;
            // D2 pads to two digits, so day 5 shows as 05; the year uses D4.
            daySpin.TextFormat = "D2";

            SpinControl yearSpin = this.spins[yearIndex];
            yearSpin.SpinType = SpinControl.SpinTypes.Number;
            yearSpin.MinValue = 2000;
            // The year spin spans 2000 to 2099, but CurrentValue is still set from the DateTime's
            // year.
            yearSpin.MaxValue = 2099;
            yearSpin.CurrentValue = year;
            yearSpin.Step = 1;
            yearSpin.Focusable = true;
            yearSpin.StateEnable = true;
            yearSpin.StateChangedEvent += this.DateStateChangeEventHandler;
            yearSpin.TextFormat = "D4";
            // Focus starts on the leftmost spin, whichever field it holds.
            this.focusIndex = 0;
        }

        private void InitTimeSpin()
        {
            Console.WriteLine("DatePicker initialize");
            // PmHourMinute puts am/pm at position 0; HourMinutePm puts it at position 2.
            switch (pickerFormat)
            {
                case Format.PmHourMinute:
                    {
                        pmIndex = 0;
                        hourIndex = 1;
                        minuteIndex = 2;
                        break;
                    }
                case Format.HourMinutePm:
                    {
                        hourIndex = 0;
                        minuteIndex = 1;
                        pmIndex = 2;
                        break;
                    }
            }

            // Each step adds SpinSize.Width, two SpinGaps and SlashAttr.Size.Width, the same step
            // as the date layout, but no separators are placed here. With the date example's
            // numbers, the spins sit at 10, 263 and 516.
            float posX = this.pickerAttr.MarginX.GetValueOrDefault();
            for (int i = 0; i < 3; i++)
            {
                var spin = new SpinControl(this.pickerAttr.SpinAttributes)
                {
                    PositionUsesPivotPoint = false,
                    PivotPoint = PivotPoint.Center,
                    Size = this.pickerAttr.SpinSize,
                    Position = new Position(posX, this.pickerAttr.MarginY.GetValueOrDefault(), 0.0f)
                };

                this.Add(spin);
                this.spins.Add(spin);
                if (i < 2)
                {
                    posX += this.pickerAttr.SpinSize.Width;
                    posX += this.pickerAttr.SpinGap.GetValueOrDefault();
                    posX += this.pickerAttr.SpinGap.GetValueOrDefault();
                    posX += this.pickerAttr.SlashAttr.Size.Width;
                }
            }

            SpinControl pmSpin = this.spins[pmIndex];
            pmSpin.SpinType = SpinControl.SpinTypes.Text;
            // The am/pm spin shows text from StringArray instead of numbers; its CurrentValue is
            // set to pmam, 0 or 1.
            pmSpin.TextArray = this.pickerAttr.StringArray;
            pmSpin.CurrentValue = pmam;
            pmSpin.Step = 1;
            pmSpin.Focusable = true;
            pmSpin.StateEnable = true;
            pmSpin.StateChangedEvent += this.TimeStateChangeEventHandler;

            SpinControl hourSpin = this.spins[hourIndex];
            hourSpin.SpinType = SpinControl.SpinTypes.Number;
            hourSpin.MinValue = 1;
            // The 1 to 12 range matches the 12-hour values the constructors produce.
            hourSpin.MaxValue = 12;
            hourSpin.CurrentValue = hour;
            hourSpin.Step = 1;
            hourSpin.Focusable = true;
            hourSpin.StateEnable = true;
            hourSpin.AutoJumpEnable = true;
            hourSpin.StateChangedEvent += this.TimeStateChangeEventHandler;
            hourSpin.TextFormat = "D2";

            SpinControl minSpin = this.spins[minuteIndex];
            minSpin.SpinType = SpinControl.SpinTypes.Number;
            minSpin.MinValue = 0;
            minSpin.MaxValue = 59;
            minSpin.CurrentValue = minute;
            minSpin.Step = 1;
            minSpin.Focusable = true;
            minSpin.StateEnable = true;
            minSpin.StateChangedEvent += this.TimeStateChangeEventHandler;
            minSpin.TextFormat = "D2";

            // The single separator goes between hour and minute. For HourMinutePm, hour is the
            // first spin: 10 + 200 + 20 = 230. For PmHourMinute, hour is the second spin, so one
            // more step is added: 230 + 20 + 13 + 200 + 20 = 483.
            posX = this.pickerAttr.MarginX.GetValueOrDefault();
            posX += this.pickerAttr.SpinSize.Width;
            posX += this.pickerAttr.SpinGap.GetValueOrDefault();
            if(this.pickerFormat == Format.PmHourMinute)
            {
                posX += this.pickerAttr.SpinGap.GetValueOrDefault();
                posX += this.pickerAttr.SlashAttr.Size.Width;
                posX += this.pickerAttr.SpinSize.Width;
                posX += this.pickerAttr.SpinGap.GetValueOrDefault();
            }
            var slashImg2 = new Tizen.NUI.BaseComponents.ImageView
            {
                Size = new Size(13.0f, 84.0f, 0.0f),
                Position = new Position(posX, this.pickerAttr.MarginY.GetValueOrDefault(), 0.0f),
                ResourceUrl = this.pickerAttr.SlashAttr.ResourceURL
            };
            this.Add(slashImg2);
            this.slashes.Add(slashImg2);

            this.focusIndex = 0;
        }

        private void Finish()
        {
            // VerifyData runs on the focused spin before any spin value is read back.
            spins[focusIndex].VerifyData();
            // Each field is read only when its index exists, so one method serves both layouts.
            // Year and Month come before Day, so the day limit is recalculated before Day is
            // stored.
            if(this.yearIndex != -1)
            {
                this.Year = (int)spins[yearIndex].CurrentValue;
            }
            if(this.monthIndex != -1)
            {
                this.Month = (int)spins[monthIndex].CurrentValue;
            }
            if(this.dayIndex != -1)
            {
                this.Day = (int)spins[dayIndex].CurrentValue;
            }

            if(this.pmIndex != -1)
            {
                this.PmAm = (int)spins[pmIndex].CurrentValue;
            }
            if(this.hourIndex != -1)
            {
                this.Hour = (int)spins[hourIndex].CurrentValue;
            }
            if(this.minuteIndex != -1)
            {
                this.Minute = (int)spins[minuteIndex].CurrentValue;
            }
        }

        /// <summary>
        /// Only InitDateSpin subscribes this handler, so the month, day and year indexes are all
        /// valid here. Selection moves month to day to year whatever the screen order; selecting
        /// the year commits and raises PickerClicked.
        /// </summary>
        private void DateStateChangeEventHandler(object o, Button.StatesChangeEventArgs e)
        {
            // Only the Selected state acts; other state changes are ignored.
            if (e.CurrentState == Button.States.Selected && o == spins[yearIndex])
            {
                Finish();
                if (pickerEventCallBacks != null)
                {
                    PickerEventArgs args = new PickerEventArgs();
                    args.PickerEventType = EventType.PickerClicked;
                    pickerEventCallBacks(this, args);
                }

            }
            else if (e.CurrentState == Button.States.Selected && o == spins[monthIndex])
            {
               // The Month setter narrows the day spin's maximum before the day spin gets focus.
               this.Month = (int)spins[monthIndex].CurrentValue;

                // focusIndex is set to the day spin's position.
                FocusedControl = spins[dayIndex];
                focusIndex = dayIndex;
            }
            else if (e.CurrentState == Button.States.Selected && o == spins[dayIndex])
            {
                this.Day = (int)spins[dayIndex].CurrentValue;

                // The year spin gets focus next, and focusIndex follows it so that Left/Right
                // continue from the year's position.
                FocusedControl = spins[yearIndex];
                focusIndex = yearIndex;
            }
        }

        /// <summary>
        /// Selecting am/pm moves to hour, and hour moves to minute. Selecting minute commits all
        /// fields and raises PickerClicked. In these steps focusIndex follows FocusedControl.
        /// </summary>
        private void TimeStateChangeEventHandler(object o, Button.StatesChangeEventArgs e)
        {
            // Only InitTimeSpin subscribes this handler, so pmIndex, hourIndex and minuteIndex are
            // valid here.
            if (e.CurrentState == Button.States.Selected && o == spins[pmIndex])
            {
                FocusedControl = spins[hourIndex];
                focusIndex = hourIndex;
            }
            else if (e.CurrentState == Button.States.Selected && o == spins[hourIndex])
            {
                FocusedControl = spins[minuteIndex];
                focusIndex = minuteIndex;
            }
            else if (e.CurrentState == Button.States.Selected && o == spins[minuteIndex])
            {
                Finish();
                if (pickerEventCallBacks != null)
                {
                    PickerEventArgs args = new PickerEventArgs();
                    args.PickerEventType = EventType.PickerClicked;
                    pickerEventCallBacks(this, args);
                }
            }
        }

        private int GetValidDay()
        {
            // Uses the stored fields, not the spins. For example, 2024 and 2 give 29, and 2023 and
            // 2 give 28. A month outside 1 to 12 or a year outside 1 to 9999 throws
            // ArgumentOutOfRangeException.
            int maxDay = DateTime.DaysInMonth(year, month);
            Console.WriteLine("GetValidDay year {0} month {1} has {2} days ", this.year, this.month, maxDay);
            return maxDay;
        }
    }
}
