/*
 * Shows a date or time as text in a TextLabel child that fills the control, and sizes the control
 * to fit that text. The Style, Type and DateTime setters each store their value and call
 * UpdateDateTime, which picks the time source, formats it through TimeUtil, writes the label and
 * resizes. Text look comes from two layers. Attributes arriving through OnUpdate are merged field
 * by field into the stored Attributes, while values given to the TextAttrs setter go into a
 * separate override set. ApplyAttributes lets override fields win and fills the rest from the
 * stored layer, and every update method returns early while the label is null.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.Application.Utility;
using System;

namespace Tizen.TV.NUI
{
    public class DateTimeInfo : Control
    {
        /// <summary>
        /// Stored style layer that UpdateAttributes merges into; the constructors make it non-null
        /// so the TextAttrs getter and ApplyAttributes can read its TextAttrs member.
        /// </summary>
        private Attributes attributes = null;
        /// <summary>
        /// Child label holding the formatted string; it is null before Initialize and after
        /// explicit disposal, which turns ApplyAttributes, UpdateDateTime and UpdateTextAttributes
        /// into no-ops.
        /// </summary>
        private TextLabel text = null;

        /// <summary>
        /// Builds a control with default attributes through the optional-parameter constructor.
        /// </summary>
        private static DateTimeInfo CreateInstance()
        {
            TNLog.I("static CreateInstance", "CreateInstance");
            return new DateTimeInfo();
        }

        static DateTimeInfo()
        {
        }

        public DateTimeInfo(string style) : base(style, "DateTimeInfo")
        {
            TNLog.I("Constructor, style = " + style, "DateTimeInfo");
            if (attributes == null)
            {
                attributes = new Attributes();
            }
            // The constructors only build the label, so it has no text until a setter or an
            // OnUpdate call reaches UpdateDateTime.
            Initialize();
        }

        public DateTimeInfo(Attributes attrs = null) : base(attrs, "DateTimeInfo")
        {
            TNLog.I("Constructor with attrs", "DateTimeInfo");
            // The attrs argument goes only to the base constructor; this field starts as an empty
            // Attributes and is filled by later OnUpdate merges.
            if (attributes == null)
            {
                attributes = new Attributes();
            }
            Initialize();
        }

        /// <summary>
        /// Selects where UpdateDateTime takes its time from: Current reads TimeUtil.CurrentTime,
        /// Utc and Local pass that reading through TimeUtil's conversion, and Customed uses the
        /// value stored by the DateTime property.
        /// </summary>
        public enum DataStyle
        {
            Current,
            Utc,
            Local,
            Customed,
        };

        /// <summary>
        /// Shown only in Customed style; stays default(DateTime) until the DateTime setter runs.
        /// </summary>
        DateTime customedDateTime;
        private DataStyle dataStyle = DataStyle.Current;
        /// <summary>
        /// Changing the source re-renders at once; the text reflects the time read at the most
        /// recent UpdateDateTime call.
        /// </summary>
        public DataStyle Style
        {
            get
            {
                return dataStyle;
            }
            set
            {
                dataStyle = value;
                TNLog.I("dataStyle = " + dataStyle.ToString(), "Style");
                UpdateDateTime();
            }
        }

        /// <summary>
        /// Members are cast by numeric value to TimeUtil.TimeStringFormatType in UpdateDateTime, so
        /// their order must line up with that enum; MonthDayHourMinAMPM is the one member not cast
        /// but built from two TimeUtil strings.
        /// </summary>
        public enum FormatType
        {
            YearMonthDay,
            MonthDayWeekday,
            HourMinAMPM,
            YearMonthDayHourMinAPPM,
            MonthDayWeekdayHourMinAMPM,
            MonthDay,
            MonthDayHourMinAMPM,
        };

        private FormatType dataType = FormatType.YearMonthDay;
        public FormatType Type
        {
            get
            {
                return dataType;
            }
            set
            {
                dataType = value;
                TNLog.I("dataType = " + dataType.ToString(), "Type");
                UpdateDateTime();
            }
        }

        /// <summary>
        /// The getter returns the stored custom value in every style, not the time being shown;
        /// setting it re-renders even when Style is not Customed.
        /// </summary>
        public DateTime DateTime
        {
            get
            {
                return customedDateTime;
            }
            set
            {
                customedDateTime = value;
                TNLog.I("dateTime = " + customedDateTime.ToString(), "DateTime");
                UpdateDateTime();
            }
        }

        private TextAttributes textAttrs = null;
        /// <summary>
        /// Reads the override set once any field has been set through this property, otherwise the
        /// stored layer's TextAttrs, which may be null. Setting null is ignored, so an override
        /// cannot be cleared here, and a non-null value is merged field by field rather than
        /// assigned.
        /// </summary>
        public TextAttributes TextAttrs
        {
            get
            {
                if (textAttrs != null)
                {
                    return textAttrs;
                }
                else
                {
                    return attributes.TextAttrs;
                }
            }
            set
            {
                TNLog.I("set TextAttributes", "TextAttrs");
                if (value == null)
                {
                    TNLog.I("value is null, return", "TextAttrs");
                    return;
                }

                UpdateTextAttributes(value);
            }
        }

        protected override void Dispose(DisposeTypes type)
        {
            // A repeated disposal returns at once.
            if (disposed)
            {
                return;
            }

            // Only explicit disposal detaches and frees the label; nulling it makes any later
            // ApplyAttributes or UpdateDateTime call return early.
            if(type == DisposeTypes.Explicit)
            {
                if(text != null)
                {
                    this.Remove(text);
                    text.Dispose();
                    text = null;
                }
            }

            base.Dispose(type);
        }


        protected override void OnUpdate(Control.Attributes attrs)
        {
            TNLog.I("receive OnUpdate callback", "OnUpdate");
            // This local shadows the field: it is the incoming update cast to this class's
            // Attributes, and updates of any other attribute type are ignored.
            var attributes = attrs as Attributes;
            if(attributes != null)
            {
                UpdateAttributes(attributes);
                // Order matters: merge first, then push to the label, then re-render so the resize
                // measures the text with the new font settings.
                ApplyAttributes();
                UpdateDateTime();
            }
        }

        private void Initialize()
        {
            TNLog.I("create components", "Initialize");
            // The label fills the control and is centered, so when UpdateDateTime resizes the
            // control to the text's natural size, the label follows it.
            text = new TextLabel()
            {
                WidthResizePolicy = ResizePolicyType.SizeRelativeToParent,
                HeightResizePolicy = ResizePolicyType.SizeRelativeToParent,
                PositionUsesPivotPoint = true,
                ParentOrigin = ParentOrigin.Center,
                PivotPoint = PivotPoint.Center,
                MatchSystemLanguageDirection = true,
            };
            Add(text);
        }

        private void UpdateAttributes(Attributes attrs)
        {
            if (attrs == null)
            {
                return;
            }
            TNLog.I("Update attributes", "UpdateAttributes");
            // Only non-null fields of the incoming TextAttrs overwrite stored ones, so a partial
            // update keeps earlier values; an update carrying only PointSize 20 leaves a stored
            // FontFamily untouched.
            if (attrs.TextAttrs != null)
            {
                if (attributes.TextAttrs == null)
                {
                    attributes.TextAttrs = new TextAttributes();
                }
                if (attrs.TextAttrs.FontFamily != null)
                {
                    attributes.TextAttrs.FontFamily = attrs.TextAttrs.FontFamily;
                }
                if (attrs.TextAttrs.PointSize != null)
                {
                    attributes.TextAttrs.PointSize = attrs.TextAttrs.PointSize;
                }
                if (attrs.TextAttrs.TextColor != null)
                {
                    attributes.TextAttrs.TextColor = attrs.TextAttrs.TextColor;
                }
                if (attrs.TextAttrs.BackgroundColor != null)
                {
                    attributes.TextAttrs.BackgroundColor = attrs.TextAttrs.BackgroundColor;
                }
            }
        }


        private void ApplyAttributes()
        {
            if (text == null)
            {
                return;
            }

            TNLog.I("Apply Text attributes", "ApplyAttributes");
            // Each flag records that the override set supplied a field, so the stored-layer pass
            // below skips it. Example: override PointSize 30 with stored PointSize 20 and
            // FontFamily F gives the label size 30 and family F.
            bool needSetFontFamily = false;
            bool needSetPointSize = false;
            bool needSetTextColor = false;
            bool needSetBackgroundColor = false;

            if (textAttrs != null)
            {
                if (textAttrs.FontFamily != null)
                {
                    needSetFontFamily = true;
                    var fontFamily = textAttrs.FontFamily;
                    TNLog.I("textAttrs.FontFamily = " + fontFamily, "ApplyAttributes");
                    text.FontFamily = fontFamily;
                }

                if (textAttrs.PointSize != null)
                {
                    needSetPointSize = true;
                    float pointSize = textAttrs.PointSize.Value;
                    TNLog.I("textAttrs.PointSize = " + pointSize.ToString(), "ApplyAttributes");
                    text.PointSize = pointSize;
                }

                if (textAttrs.TextColor != null)
                {
                    needSetTextColor = true;
                    float r = textAttrs.TextColor.R;
                    float g = textAttrs.TextColor.G;
                    float b = textAttrs.TextColor.B;
                    float a = textAttrs.TextColor.A;
                    TNLog.I("textAttrs.TextColor, r = " + r.ToString() + ", g = " + g.ToString() + ", b = " + b.ToString() + ", a = " + a.ToString(), "ApplyAttributes");
                    // A new Color is built from the components rather than assigning the stored
                    // object to the label.
                    text.TextColor = new Tizen.NUI.Color(r, g, b, a);
                }

                if (textAttrs.BackgroundColor != null)
                {
                    needSetBackgroundColor = true;
                    float r = textAttrs.BackgroundColor.R;
                    float g = textAttrs.BackgroundColor.G;
                    float b = textAttrs.BackgroundColor.B;
                    float a = textAttrs.BackgroundColor.A;
                    TNLog.I("textAttrs.BackgroundColor, r = " + r.ToString() + ", g = " + g.ToString() + ", b = " + b.ToString() + ", a = " + a.ToString(), "ApplyAttributes");
                    text.BackgroundColor = new Tizen.NUI.Color(r, g, b, a);
                }
            }

            // Fills only fields the override left null; if the stored layer has no TextAttrs,
            // nothing more is set.
            if (attributes.TextAttrs != null)
            {
                if (!needSetFontFamily)
                {
                    if (attributes.TextAttrs.FontFamily != null)
                    {
                        var fontFamily = attributes.TextAttrs.FontFamily;
                        TNLog.I("attributes.TextAttrs.FontFamily = " + fontFamily, "ApplyAttributes");
                        text.FontFamily = fontFamily;
                    }
                }

                if (!needSetPointSize)
                {
                    if (attributes.TextAttrs.PointSize != null)
                    {
                        float pointSize = attributes.TextAttrs.PointSize.Value;
                        TNLog.I("PointSize = " + pointSize.ToString(), "ApplyAttributes");
                        text.PointSize = pointSize;
                    }
                }

                if (!needSetTextColor)
                {
                    if (attributes.TextAttrs.TextColor != null)
                    {
                        float r = attributes.TextAttrs.TextColor.R;
                        float g = attributes.TextAttrs.TextColor.G;
                        float b = attributes.TextAttrs.TextColor.B;
                        float a = attributes.TextAttrs.TextColor.A;
                        TNLog.I("TextColor, r = " + r.ToString() + ", g = " + g.ToString() + ", b = " + b.ToString() + ", a = " + a.ToString(), "ApplyAttributes");
                        text.TextColor = new Tizen.NUI.Color(r, g, b, a);
                    }
                }

                if (!needSetBackgroundColor)
                {
                    if (attributes.TextAttrs.BackgroundColor != null)
                    {
                        float r = attributes.TextAttrs.BackgroundColor.R;
                        float g = attributes.TextAttrs.BackgroundColor.G;
                        float b = attributes.TextAttrs.BackgroundColor.B;
                        float a = attributes.TextAttrs.BackgroundColor.A;
                        TNLog.I("BackgroundColor, r = " + r.ToString() + ", g = " + g.ToString() + ", b = " + b.ToString() + ", a = " + a.ToString(), "ApplyAttributes");
                        text.BackgroundColor = new Tizen.NUI.Color(r, g, b, a);
                    }
                }
            }
        }

        private void UpdateDateTime()
        {
            if (text == null)
            {
                return;
            }

            TNLog.I("Update DateTime", "UpdateDateTime");
            // Starts as default(DateTime); if a TimeUtil call below throws, the error is logged
            // and this default value is what gets formatted.
            DateTime tmpDateTime = new DateTime();

            if (dataStyle == DataStyle.Current)
            {
                try
                {
                    tmpDateTime = TimeUtil.CurrentTime;
                }
                catch(Exception e)
                {
                    TNLog.E("Exception message: " + e.Message, "UpdateDateTime");
                }
            }
            else if (dataStyle == DataStyle.Utc)
            {
                try
                {
                    DateTime currentTime = TimeUtil.CurrentTime;
                    tmpDateTime = TimeUtil.ConvertToUtcTime(currentTime);
                }
                catch (Exception e)
                {
                    TNLog.E("Exception message: " + e.Message, "UpdateDateTime");
                }
            }
            else if (dataStyle == DataStyle.Local)
            {
                try
                {
                    DateTime currentTime = TimeUtil.CurrentTime;
                    tmpDateTime = TimeUtil.ConvertToLocalTime(currentTime);
                }
                catch (Exception e)
                {
                    TNLog.E("Exception message: " + e.Message, "UpdateDateTime");
                }
            }
            else if (dataStyle == DataStyle.Customed)
            {
                // No TimeUtil call here, so this branch cannot fail and shows whatever the
                // DateTime setter last stored.
                tmpDateTime = customedDateTime;
            }

            string dateTimeString = string.Empty;


            // Every other type goes straight to TimeUtil through the numeric cast, with the same
            // trailing true argument as the two calls below.
            if (FormatType.MonthDayHourMinAMPM != dataType)
            {
                dateTimeString = TimeUtil.ConvertToDateTimeString(tmpDateTime, (TimeUtil.TimeStringFormatType)dataType, true);
            }
            else
            {
                // from tts guide line, MonthDayHourMinAMPM text should like 
                // Jul,12 1:50PM

                string monthDayString = TimeUtil.ConvertToDateTimeString(tmpDateTime, TimeUtil.TimeStringFormatType.MonthDayAbbreviation, true);// should be MonthDayAbbreviation like Jul,12
                string timeString = TimeUtil.ConvertToDateTimeString(tmpDateTime, TimeUtil.TimeStringFormatType.HourMinAP, true);// time should be HourMinAP like 1:50PM

                // The date part and time part are joined with a comma and a space into one string.
                dateTimeString = monthDayString + ", " + timeString;
            }
            TNLog.I("dataType = " + dataType.ToString() + ", dateTimeString = " + dateTimeString, "UpdateDateTime");

            text.Text = dateTimeString;

            // for resize
            int width = text.NaturalSize2D.Width;
            int height = text.NaturalSize2D.Height;
            TNLog.I("width = " + width.ToString() + ", height = " + height.ToString(), "UpdateDateTime");
            Size2D newSize = new Size2D(width, height);
            // The control takes the label's natural size so its layout footprint matches the text,
            // and an equal size is not re-assigned, avoiding a needless resize; since the label
            // sizes relative to its parent, it ends up at this size too.
            if (!(this.Size2D.EqualTo(newSize)))
            {
                TNLog.I("reSize", "UpdateDateTime");
                this.Size2D = newSize;
            }
        }

        private void UpdateTextAttributes(TextAttributes attrs)
        {
            // Before Initialize the override is not stored at all, so a value set then is lost.
            if (text == null)
            {
                return;
            }

            // The override set is created lazily, so the TextAttrs getter keeps returning the
            // stored layer until the first non-null set.
            if (textAttrs == null)
            {
                textAttrs = new TextAttributes();
            }

            if (attrs.FontFamily != null)
            {
                var fontFamily = attrs.FontFamily;
                TNLog.I("fontFamily = " + fontFamily, "UpdateTextAttributes");
                textAttrs.FontFamily = fontFamily;
            }

            if (attrs.PointSize != null)
            {
                float pointSize = attrs.PointSize.Value;
                TNLog.I("pointSize = " + pointSize.ToString(), "UpdateTextAttributes");
                textAttrs.PointSize = pointSize;
            }

            if (attrs.TextColor != null)
            {
                TNLog.I("textColor, r = " + attrs.TextColor.R.ToString() + ", g = " + attrs.TextColor.G.ToString() + ", b = " +
                    attrs.TextColor.B.ToString() + ", a = " + attrs.TextColor.A.ToString(), "UpdateTextAttributes");
                textAttrs.TextColor = attrs.TextColor;
            }

            if (attrs.BackgroundColor != null)
            {
                TNLog.I("backgroundColor, r = " + attrs.BackgroundColor.R.ToString() + ", g = " + attrs.BackgroundColor.G.ToString() + ", b = " +
                    attrs.BackgroundColor.B.ToString() + ", a = " + attrs.BackgroundColor.A.ToString(), "UpdateTextAttributes");
                textAttrs.BackgroundColor = attrs.BackgroundColor;
            }

            // Apply before re-rendering so the resize in UpdateDateTime measures with the new font
            // and point size.
            ApplyAttributes();
            UpdateDateTime();
        }


        /// <summary>
        /// Attribute bag for this control, carrying one TextAttributes on top of the base Control
        /// attributes; OnUpdate only acts on this type.
        /// </summary>
        public class Attributes : Control.Attributes
        {
            public TextAttributes TextAttrs = null;

            public Attributes() : base()
            {

            }

            /// <summary>
            /// Copy constructor used by Clone; the nested TextAttrs is replaced by its own Clone()
            /// result, which becomes null if that result is not a TextAttributes.
            /// </summary>
            public Attributes(Attributes attrs) : base(attrs)
            {
                TNLog.I("Constructor with attrs", "Attributes");
                if (attrs == null)
                {
                    return;
                }
                
                if(attrs.TextAttrs != null)
                {
                    if(TextAttrs == null)
                    {
                        TextAttrs = new TextAttributes();
                    }
                    TextAttrs = attrs.TextAttrs.Clone() as TextAttributes;
                }
            }

            public override Control.Attributes Clone()
            {
                TNLog.I("Clone Attributes", "Clone");
                // Goes through the copy constructor so the nested TextAttrs is cloned along with
                // the base attributes.
                return new Attributes(this);
            }
        }
    }
}
