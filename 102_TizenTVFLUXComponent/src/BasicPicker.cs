using System;
using System.Linq;
using System.ComponentModel;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// A BasicPicker in User Interface framework is a view for selecting a specific number of values.
    /// @privlevel partner
    /// </summary>
    public class BasicPicker : PickerBase
    {
        private string themeDelimiterColorChip;
        private string delimiter;
        private bool privateDelimiterTextStrokeEnabled { get; set; } = false;

        /// <summary>
        /// Delimiter BindableProperty.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty DelimiterPropertyAlone = BindableProperty.Create(
            "Delimiter", typeof(string), typeof(BasicPicker), default(string), propertyChanged: (bindable, oldValue, newValue) =>
            {
                BasicPicker picker = (BasicPicker)bindable;
                picker.privateDelimiter = (string)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                BasicPicker picker = (BasicPicker)bindable;
                return picker.privateDelimiter;
            });

        /// <summary>
        /// Bindable property to indicate whether the text stroke is visible or not.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty DelimiterTextStrokeEnabledProperty = BindableProperty.Create(
            "DelimiterTextStrokeEnabled",
            typeof(bool),
            typeof(BasicPicker),
            default(bool),
             propertyChanged: (bindable, oldValue, newValue) =>
            {
                BasicPicker picker = (BasicPicker)bindable;
                picker.privateDelimiterTextStrokeEnabled = (bool)newValue;
            },
             defaultValueCreator: (bindable) =>
             {
                 BasicPicker picker = (BasicPicker)bindable;
                 return picker.privateDelimiterTextStrokeEnabled;
             });

        /// <summary>
        /// Basic Picker Create.
        /// @privlevel partner
        /// </summary>
        /// <param name="preset">name of picker preset (standard, alert)</param>
        /// <param name="number">Total number of input value</param>
        /// <param name="delimiter">delimiter of picker like "/",".",":"...etc</param>

        public BasicPicker(string preset, int number, string delimiter) : base(preset)
        {
            // Zero is accepted here, giving a picker with no spin fields; the upper bound is
            // Constant.SPINCONTROL_MAX_COUNT, although the message text always reports 5.
            if (number < 0 || number > Constant.SPINCONTROL_MAX_COUNT)
            {
                throw new ArgumentOutOfRangeException($"Out of spincontrol Max count : 5 , but You enter {number}");
            }

            Initialize(number, delimiter);
        }

        /// <summary>
        /// Return <see cref="Component.SpinControlV"/> of specific index
        /// </summary>
        /// <param name="index"><see cref="Component.SpinControlV"/>'s index you want to get</param>
        /// <returns>Returns <see cref="Component.SpinControlV"/> as return value.</returns>
        public SpinControlV GetSpinControl(int index)
        {
            // An index outside the spin array returns null instead of throwing, so callers must
            // check the result before using it.
            if (index >= 0 && index < pickerPreset.SpinArray.Count())
            {
                return pickerPreset.SpinArray[index];
            }
            else
            {
                Tizen.Log.Error("TV.FLUX.Component", $"Out of index :{index}");
                return null;
            }
        }

        /// <summary>
        /// change color chip of delimiter text according to index
        /// </summary>
        /// <param name="index">index value of delimiter
        /// (ex : "2023.10.02", delimiter is index 0 = ".", index 1 = ".")
        /// </param>
        /// <param name="colorChip">color chip wants to modify</param>
        public void ChangeDelimiterColorChip(int index, string colorChip)
        {
            // Indexes past the last existing delimiter but below the maximum count pass this check
            // and are ignored without a log entry.
            if (index < 0 || index > Constant.SPINCONTROL_MAX_COUNT - 1)
            {
                FluxLogger.ErrorP("Out of index :%d1", index);
            }
            else if (index < pickerPreset.DelimiterArray.Count())
            {
                pickerPreset.DelimiterArray[index].ThemeTextColorChip = colorChip;
            }
        }

        /// <summary>
        /// change text of delimiter according to index
        /// </summary>
        /// <param name="index">index value of delimiter
        /// (ex : "2023.10.02", delimiter index 0 = ".", delimiter index 1 = ".")
        /// </param>
        /// <param name="text">char type of text(ex: "-",".",":","/")</param>
        [Obsolete("Deprecated Deprecated since Tizen6.5  User don't need to inherit this APIs.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ChangeDelimiterText(int index, string text)
        {
            // The index may equal the delimiter count here, but the inner check below still skips
            // it, so that case neither changes anything nor logs.
            if (index >= 0 && index <= Constant.SPINCONTROL_MAX_COUNT - 1 && index <= pickerPreset.DelimiterArray.Count())
            {
                if (index < pickerPreset.DelimiterArray.Count())
                {
                    pickerPreset.DelimiterArray[index].Text = text;
                }
            }
            else
            {
                FluxLogger.ErrorP("Out of index : %d1", index);
            }
        }
        /// <summary>
        /// Get or set the Delimiter of BasicPicker.
        /// </summary>
        /// <param name="value">delimiter char</param>
        /// <since_tizen> 6.0 </since_tizen>
        /// <code>
        /// BasicPicker basicPicker = new BasicPicker("P_Picker_01", 3, "/");
        /// basicPicker.Delimiter = "-";
        /// rootView.Add(basicPicker);
        /// </code>
        public string Delimiter
        {
            get => (string)GetValue(DelimiterPropertyAlone);
            set => SetValue(DelimiterPropertyAlone, value);
        }

        /// <summary>
        /// Gets or sets whether the Delimiter text stroke is enabled.
        /// </summary>
        /// <since_tizen> 6.0 </since_tizen>
        public bool DelimiterTextStrokeEnabled
        {
            get => (bool)GetValue(DelimiterTextStrokeEnabledProperty);
            set => SetValue(DelimiterTextStrokeEnabledProperty, value);
        }

        /// <summary>
        /// Setting this rewrites every delimiter with the same text, so any per-index text set
        /// through ChangeDelimiterText is overwritten.
        /// </summary>
        private string privateDelimiter
        {
            get => delimiter;
            set
            {
                delimiter = value;

                foreach (var item in pickerPreset.DelimiterArray)
                {
                    item.Text = delimiter;
                }
            }
        }
        /// <summary>
        /// Delimiter TextColorchip,you can change delimiter as used like "ColorDepth200" which are useful in light or bold style
        /// </summary>
        /// <since_tizen> 6.0 </since_tizen>
        /// <remarks>
        /// Typically, we divide Basic colors into levels like 00, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100, 150, 200, 250, 300, 350, 400, 450, and 500 according to the shade of the color, and these levels are called ColorDepth.
        /// In many cases, the number 10 is used as the standard for the degree of saturation to distinguish the shade of a desired color.
        /// </remarks>
        /// <code>
        /// BasicPicker basicPicker = new BasicPicker("P_Picker_01", 3, "/");
        /// basicPicker.ThemeDelimiterColorChip = Theme.CP4T;
        /// rootView.Add(basicPicker);
        /// </code>
        [Obsolete("Deprecated Deprecated since Tizen6.5  User don't need to inherit this APIs.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string ThemeDelimiterColorChip
        {
            get => themeDelimiterColorChip;
            set
            {
                themeDelimiterColorChip = value;

                // Applies the same colour chip to every delimiter, replacing any per-index chip
                // set through ChangeDelimiterColorChip.
                foreach (var item in pickerPreset.DelimiterArray)
                {
                    item.ThemeTextColorChip = themeDelimiterColorChip;
                }
            }
        }

        /// <summary>
        /// Basic Picker <see cref="Dispose(DisposeTypes)"/> 
        /// </summary>
        /// <param name="type"></param>
        protected override void Dispose(DisposeTypes type)
        {
            // Dispose may be called more than once; the guard makes repeated calls return without
            // reaching the base class again.
            if (disposed)
            {
                return;
            }

            base.Dispose(type);
        }

        /// <summary>
        /// UpdateCurrentValue <see cref="PickerBase.CurrentValue"/> 
        /// </summary>
        /// <param name="num"></param>
        internal override void UpdateCurrentValue(int num)
        {
            // Steps the focused spin by one. A num of -1 moves down and any other value moves up,
            // and both directions wrap: below MinValue goes to MaxValue and above MaxValue goes
            // back to MinValue.
            int value = 0;

            // If the focus index is outside the spin array, nothing changes.
            if (currentSpinIndex < pickerPreset.SpinArray.Length)
            {
                value = pickerPreset.SpinArray[currentSpinIndex].CurrentValue;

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
                // Writing back through CurrentValue lets the spin control refresh its display with
                // the new value.
                pickerPreset.SpinArray[currentSpinIndex].CurrentValue = value;
            }
        }

        private void Initialize(int number, string delimiter)
        {
            CreatePicker(number, delimiter);
        }
    }
}
