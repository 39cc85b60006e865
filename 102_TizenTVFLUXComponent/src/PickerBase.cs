/*
 * A picker made of a row of vertical spin controls separated by delimiter texts, all owned by a
 * PickerPresetBase. Bindable properties pass lists and values to private setters, which apply them
 * to the spins or delimiters by index. Key presses on the picker either move focus between spins
 * (Left, Right, Return) or step the focused spin's value (Up, Down) through the virtual
 * UpdateCurrentValue, which subclasses fill in. After a step or a focus move, SpinControlEvent is
 * raised. The shared state is currentSpinIndex, which is kept by ChangeFocused and
 * SpinFocusGained, and almost every member dereferences pickerPreset, so InitializeComponent must
 * have set it first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Tizen.NUI;
using Tizen.NUI.Binding;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary> 
    /// <para> This is the PickerBase</para>
    /// <para> Use this if you want to use Vertical SpinControl</para>
    /// <para> Normally use PickerHour PickerMinute PickerMonth, etc by inheriting this class</para>
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class PickerBase : Component
    {
        /// <summary>
        /// Step values that OnKeyEvent passes to UpdateCurrentValue: PLUS for the Up key and MINUS
        /// for the Down key.
        /// </summary>
        internal const int PLUS = 1, MINUS = -1;

        /// <summary>
        /// Set by CreatePicker from Constant.PickerWidth, indexed by spin count; UpdateLayout
        /// copies it into UnitSize.Width, so it stays 0 until CreatePicker has run.
        /// </summary>
        internal int pickerWidth = 0;
        /// <summary>
        /// Holds SpinArray, DelimiterArray and RootLayout; assigned in InitializeComponent and
        /// cleared at the end of Dispose.
        /// </summary>
        internal PickerPresetBase pickerPreset = null;
        /// <summary>
        /// Index into SpinArray of the spin that has focus, or had it last, within this picker;
        /// focus moves and key handling both act on this spin.
        /// </summary>
        internal int currentSpinIndex = 0;

        private EventHandler<SpinControlEventArgs> spinControlEventHandler = null;
        /// <summary>
        /// Value returned by the private getter, which the defaultValueCreator of
        /// AutoLaunchNumberKeyPadEnabledProperty reads.
        /// </summary>
        private readonly bool autoLaunchNumberKeyPadEnabled = false;
        /// <summary>
        /// Backing store for the delimiter colour chip, so the bindable property's default value
        /// creator can return the last applied chip.
        /// </summary>
        private string themeDelimiterColorChip;

        /// <summary>
        /// Write-only bindable list; its change callback forwards the new list to
        /// privateSpinProperty, which applies it spin by spin.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SpinPropertyProperty = BindableProperty.Create(nameof(SpinProperty), typeof(List<KeyValueOfProperty>), typeof(PickerBase), null, BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var picker = (PickerBase)bindable;
            picker.privateSpinProperty = (List<KeyValueOfProperty>)newValue;
        });

        /// <summary>
        /// Its change callback hands each entry's map to the indexed spin as its
        /// CurrentValuePropertyMap.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty SpinCurrentValuePropertyMapsProperty = BindableProperty.Create(nameof(SpinCurrentValuePropertyMaps), typeof(List<KeyValueOfProperty>), typeof(PickerBase), null, BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var picker = (PickerBase)bindable;
            picker.privateSpinCurrentValuePropertyMaps = (List<KeyValueOfProperty>)newValue;
        });

        /// <summary>
        /// Same forwarding as SpinPropertyProperty, but targets DelimiterArray entries.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty DelimiterPropertyProperty = BindableProperty.Create(nameof(DelimiterProperty), typeof(List<KeyValueOfProperty>), typeof(PickerBase), null, BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var picker = (PickerBase)bindable;
            picker.privateDelimiterProperty = (List<KeyValueOfProperty>)newValue;
        });

        /// <summary>
        /// The defaultValueCreator reads the backing field, so GetValue before any set returns the
        /// stored chip rather than a fixed default.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ThemeDelimiterColorChipProperty = BindableProperty.Create(nameof(ThemeDelimiterColorChip), typeof(string), typeof(PickerBase), null, BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var picker = (PickerBase)bindable;
            picker.privateThemeDelimiterColorChip = (string)newValue;
        },
        defaultValueCreator: (bindable) =>
        {
            var picker = (PickerBase)bindable;
            return picker.privateThemeDelimiterColorChip;
        });

        /// <summary>
        /// The change callback pushes the flag to every spin; the default comes from the private
        /// getter.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty AutoLaunchNumberKeyPadEnabledProperty = BindableProperty.Create(nameof(AutoLaunchNumberKeyPadEnabled), typeof(bool), typeof(PickerBase), false, BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var picker = (PickerBase)bindable;
            picker.privateAutoLaunchNumberKeyPadEnabled = (bool)newValue;
        },
        defaultValueCreator: (bindable) =>
        {
            var picker = (PickerBase)bindable;
            return picker.privateAutoLaunchNumberKeyPadEnabled;
        });

        /// <summary>
        /// Forwards the padding to the preset's RootLayout when one exists.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty RootLayoutPaddingProperty = BindableProperty.Create(nameof(RootLayoutPadding), typeof(Padding), typeof(PickerBase), default(Padding), BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var picker = (PickerBase)bindable;
            picker.privateRootLayoutPadding = (Padding)newValue;
        });

        /// <summary> 
        /// Constructor of PickerBase
        /// </summary>
        /// <param name="preset">preset name</param>
        public PickerBase(string preset) : base(preset, null)
        {
            // Hooks key handling onto the picker itself; spin events are hooked later in
            // CreatePicker.
            Initialize();
        }
        /// <summary> This is FocusGained callback function.</summary>
        /// <post> focus is set by itself</post>
        public override void OnFocusGained()
        {
            // When the picker regains focus, focus returns to the remembered spin, and a
            // FocusChanged event is raised.
            if (currentSpinIndex < pickerPreset.SpinArray.Count())
            {
                SetFocusToSpinner();
            }
        }

        /// <summary> This is FocusLost callback function.</summary>
        /// <post> focus flag of spincontrol is reset</post>
        /// <remarks> If parent component reset, it should be checked</remarks>
        public override void OnFocusLost()
        {
            // Only the remembered spin's focus flag is cleared; the other spins already had theirs
            // cleared when focus moved.
            if (currentSpinIndex < pickerPreset.SpinArray.Count())
            {
                pickerPreset.SpinArray[currentSpinIndex].Focused = false;
            }
        }

        /// <summary>
        /// Update the size and position of the Layout itself from the size of the picker preset and the size of the component itself.
        /// </summary>
        public override void UpdateLayout()
        {
            // The width comes from the spin count and the height is a fixed constant; both are set
            // before base.UpdateLayout, which works from UnitSize.
            UnitSize.Width = pickerWidth;
            UnitSize.Height = Constant.PickerHeight;
            base.UpdateLayout();
        }

        ///<summary> Change delimiter text</summary>
        ///<param name="index">delimiter index</param>
        ///<param name="text">string to be displayed</param>
        ///<remarks> delimiter index must be less than Delimiter count</remarks>
        public void ChangeDelimiterText(int index, string text)
        {
            // An index at or past the delimiter count is ignored without logging.
            if (index < pickerPreset.DelimiterArray.Count())
            {
                pickerPreset.DelimiterArray[index].Text = text;
            }
        }

        ///<summary> Change property of spin as List of KeyValueOfProperty</summary>
        public List<KeyValueOfProperty> SpinProperty
        {
            set
            {
                SetValue(SpinPropertyProperty, value);
            }
        }

        /// <summary>To change the current value of spin at once of Spin index you set. The list is in KeyValueOfProperty</summary>
        public List<KeyValueOfProperty> SpinCurrentValuePropertyMaps
        {
            set
            {
                SetValue(SpinCurrentValuePropertyMapsProperty, value);
            }
        }

        ///<summary> Change property of delimiter as List of KeyValueOfProperty</summary>
        public List<KeyValueOfProperty> DelimiterProperty
        {
            set
            {
                SetValue(DelimiterPropertyProperty, value);
            }
        }

        /// <summary> Sets or gets the Text color chip of Delimiter</summary>
        /// <value>Color chip name. green, yellow, blue, red, white, grey1, grey2, black</value>
        public string ThemeDelimiterColorChip
        {
            get => (string)GetValue(ThemeDelimiterColorChipProperty);
            set
            {
                SetValue(ThemeDelimiterColorChipProperty, value);
            }
        }

        /// <summary> This event triggered when the user changes the onFocus Control or the current value</summary>
        /// <value>EventArgs as SpinControlEventArgs</value>
        public event EventHandler<SpinControlEventArgs> SpinControlEvent
        {
            add
            {
                spinControlEventHandler += value;
            }

            remove
            {
                spinControlEventHandler -= value;
            }
        }

        /// <summary> Sets or gets autoLaunchNumberKeyPadEnabled </summary>
        /// <value>bool</value>
        public virtual bool AutoLaunchNumberKeyPadEnabled
        {
            get => (bool)GetValue(AutoLaunchNumberKeyPadEnabledProperty);
            set
            {
                SetValue(AutoLaunchNumberKeyPadEnabledProperty, value);
            }
        }

        /// <summary> Set layout padding of picker</summary>
        /// <value>Paddding</value>
        public Padding RootLayoutPadding
        {
            set
            {
                SetValue(RootLayoutPaddingProperty, value);
            }
        }

        private List<KeyValueOfProperty> privateSpinProperty
        {
            set
            {
                // A null list is ignored. Entries are applied in order, and the first out-of-range
                // index logs and stops the whole loop. For example, indexes [0, 5, 1] with three
                // spins apply 0, log 5 and skip 1.
                if (value == null) return;
                foreach (var spinProperty in value)
                {
                    var index = spinProperty.Index;
                    if (index < 0 || index >= pickerPreset.SpinArray.Count())
                    {
                        FluxLogger.ErrorP("Out of index :%d1", index);
                        return;
                    }

                    // Narrows the entry's own PropertyMap to the keys the target spin's
                    // CanBeChanged accepts, so SetProperty only gets keys it allows.
                    foreach (var property in spinProperty.PropertyMap)
                    {
                        if (!pickerPreset.SpinArray[index].CanBeChanged(property.Key))
                        {
                            spinProperty.PropertyMap.Remove(property.Key);
                        }
                    };

                    pickerPreset.SpinArray[index].SetProperty(spinProperty.PropertyMap);
                }
            }
        }

        private List<KeyValueOfProperty> privateSpinCurrentValuePropertyMaps
        {
            set
            {
                if (value == null) return;
                foreach (var spinProperty in value)
                {
                    var index = spinProperty.Index;
                    if (index < 0 || index >= pickerPreset.SpinArray.Count())
                    {
                        FluxLogger.ErrorP("Out of index :%d1", index);
                        return;
                    }

                    // Unlike the spin property setter, the map is assigned as a whole with no key
                    // filtering.
                    pickerPreset.SpinArray[index].CurrentValuePropertyMap = spinProperty.PropertyMap;
                }
            }
        }

        private List<KeyValueOfProperty> privateDelimiterProperty
        {
            set
            {
                if (value == null) return;
                foreach (var delimiterProperty in value)
                {
                    var index = delimiterProperty.Index;
                    // Same stop-at-first-bad-index rule as for spins, checked against the
                    // delimiter count.
                    if (index < 0 || index >= pickerPreset.DelimiterArray.Count())
                    {
                        FluxLogger.ErrorP("Out of index :%d1", index);
                        return;
                    }

                    foreach (var property in delimiterProperty.PropertyMap)
                    {
                        if (!pickerPreset.DelimiterArray[index].CanBeChanged(property.Key))
                        {
                            delimiterProperty.PropertyMap.Remove(property.Key);
                        }
                    };

                    pickerPreset.DelimiterArray[index].SetProperty(delimiterProperty.PropertyMap);
                }
            }
        }

        private string privateThemeDelimiterColorChip
        {
            get => themeDelimiterColorChip;
            set
            {
                // Stored before it is pushed out, so the getter and the default value creator
                // report it; every delimiter then gets the same chip.
                themeDelimiterColorChip = value;
                foreach (var delimiter in pickerPreset.DelimiterArray)
                {
                    delimiter.ThemeTextColorChip = themeDelimiterColorChip;
                }
            }
        }

        private bool privateAutoLaunchNumberKeyPadEnabled
        {
            get => autoLaunchNumberKeyPadEnabled;
            set
            {
                // Sets both auto keypad launch and auto number-key processing on each non-null
                // spin; the second flag makes OnKeyEvent route digit keys to the spin.
                foreach (var spin in pickerPreset.SpinArray)
                {
                    if (spin != null)
                    {
                        spin.AutoLaunchNumberKeyPadEnabled = value;
                        spin.AutoProcessNumberKeyEnabled = value;
                    }
                }
            }
        }

        private Padding privateRootLayoutPadding
        {
            set
            {
                // Padding set while the preset has no RootLayout is dropped and not kept for
                // later.
                if (pickerPreset.RootLayout != null)
                {
                    pickerPreset.RootLayout.LayoutParam.Padding = value;
                }
            }
        }

        ///<summary>This function was overrided virtually.</summary>
        ///<param name="type">Dispose type.</param>
        protected override void Dispose(DisposeTypes type)
        {
            // A second Dispose call returns at once.
            if (disposed)
            {
                return;
            }

            if (type == DisposeTypes.Explicit)
            {
                // Only explicit disposal unhooks the handlers added by Initialize and
                // CreatePicker; this runs before base.Dispose and while pickerPreset is still set.
                KeyEvent -= OnKeyEvent;

                foreach (var spin in pickerPreset.SpinArray)
                {
                    if (spin != null)
                    {
                        spin.FocusGained -= SpinFocusGained;
                        spin.ValueChangedEvent -= SpinValueChangedEvent;
                    }
                }
            }
            base.Dispose(type);

            // Cleared after the base dispose, so the member calls above still work during
            // disposal.
            pickerPreset = null;
        }

        /// <summary> Return the current time</summary>
        protected virtual DateTime CurrentDateTime()
        {
            // Virtual so subclasses can supply another time; each SpinControlEvent is stamped with
            // this value.
            return DateTime.Now;
        }

        /// <summary> Update current date by number, PLUS or MINUS</summary>
        protected virtual void UpdateDate(int num) { }

        /// <summary>
        /// Called with the preset object; anything that is not a PickerPresetBase throws an
        /// ArgumentNullException that carries the preset in its message.
        /// </summary>
        internal override void InitializeComponent(PresetBase preset)
        {
            pickerPreset = preset as PickerPresetBase;
            if (pickerPreset == null)
            {
                throw new ArgumentNullException($"preset was wrong : {preset}");
            }
        }

        /// <summary>
        /// Does nothing here; OnKeyEvent calls it with PLUS or MINUS after playing the spin
        /// animation.
        /// </summary>
        internal virtual void UpdateCurrentValue(int num) { }
        /// <summary>
        /// Hooked to each spin's ValueChangedEvent in CreatePicker; does nothing unless overridden.
        /// </summary>
        internal virtual void SpinValueChangedEvent(object sender, SpinControlBase.ValueChangedArgs e) { }

        /// <summary>
        /// Returns true only when focus moved to another spin. It steps the index tentatively and
        /// undoes the step if the result is out of range or points at a hidden spin. For example,
        /// with three spins at index 2, Right in a left-to-right layout tries 3, goes back to 2 and
        /// returns false, so the key is reported as not handled.
        /// </summary>
        private bool ChangeFocused(bool isLeft)
        {
            if (pickerPreset.SpinArray == null || currentSpinIndex > pickerPreset.SpinArray.Count() || currentSpinIndex < 0)
            {
                return false;
            }

            // Because && binds tighter than ||, this selects "step back" for Left in a
            // left-to-right layout and for Right in a right-to-left layout.
            if (isLeft && UIDirection != UIDirection.Rtl || !isLeft && UIDirection == UIDirection.Rtl)
            {
                currentSpinIndex--;

                if (currentSpinIndex < 0 || pickerPreset.SpinArray[currentSpinIndex].Visibility == false)
                {
                    currentSpinIndex++;
                    return false;
                }

                // Clears the flag on the spin just left (one step forward) before
                // SetFocusToSpinner focuses the new one.
                pickerPreset.SpinArray[currentSpinIndex + 1].Focused = false;
            }
            else
            {
                currentSpinIndex++;

                if (currentSpinIndex >= pickerPreset.SpinArray.Length || pickerPreset.SpinArray[currentSpinIndex].Visibility == false)
                {
                    currentSpinIndex--;
                    return false;
                }

                // Clears the flag on the spin just left (one step back) before the new one is
                // focused.
                pickerPreset.SpinArray[currentSpinIndex - 1].Focused = false;
            }

            SetFocusToSpinner();
            return true;
        }

        private bool OnKeyEvent(object source, View.KeyEventArgs e)
        {
            bool ret = false;

            // With no valid current spin, every key is reported as not handled.
            if (!(currentSpinIndex >= 0 && currentSpinIndex < pickerPreset.SpinArray.Count()) 
                || pickerPreset.SpinArray[currentSpinIndex] == null)
            {
                return ret;
            }

            // Only key-down is processed; key-up events return false.
            if (e.Key.State == Key.StateType.Down)
            {

                // TVKeyExtension maps the raw key to a name for vertical-direction handling; the
                // name drives the switch below.
                string keyPressedName = TVKeyExtension.KeyPressedNameInVerticalDirection(e.Key);

                // When the focused spin has number-key processing on, digit and BackSpace keys are
                // handled by the spin and consumed before any navigation is checked.
                if (pickerPreset.SpinArray[currentSpinIndex].AutoProcessNumberKeyEnabled && CheckNumberKey(keyPressedName))
                {
                    pickerPreset.SpinArray[currentSpinIndex].UpdateCurrentValueByPressedNumberKey(keyPressedName);
                    return true;
                }
                
                switch (keyPressedName)
                {
                    case "Left":
                        ret = ChangeFocused(true);
                        break;
                    case "Right":
                        ret = ChangeFocused(false);
                        break;
                    // Return moves forward, just as Right does.
                    case "Return":
                        ret = ChangeFocused(false);
                        break;
                    case "Up":
                        // A disabled spin leaves Up unconsumed. An enabled one plays its up
                        // animation (false), lets the subclass step the value by PLUS, then
                        // reports ValueChanged.
                        if (!pickerPreset.SpinArray[currentSpinIndex].Disabled)
                        {
                            pickerPreset.SpinArray[currentSpinIndex].PlayAnimation(false);
                            UpdateCurrentValue(PLUS);
                            AddSpinControlEvent(EventTypes.ValueChanged, currentSpinIndex);
                            ret = true;
                        }
                        break;
                    case "Down":
                        // Mirror of Up: the animation flag is true and the step is MINUS.
                        if (!pickerPreset.SpinArray[currentSpinIndex].Disabled)
                        {
                            pickerPreset.SpinArray[currentSpinIndex].PlayAnimation(true);
                            UpdateCurrentValue(MINUS);
                            AddSpinControlEvent(EventTypes.ValueChanged, currentSpinIndex);
                            ret = true;
                        }
                        break;
                    default:
                        break;

                }
            }
            return ret;
        }

        /// <summary>
        /// Accepts BackSpace, the digits 0 to 9 and the keypad names KP_0 to KP_9; any other key
        /// name returns false.
        /// </summary>
        private bool CheckNumberKey(string keyPressedName)
        {
            if (keyPressedName == "BackSpace" || keyPressedName == "0" || keyPressedName == "1"
               || keyPressedName == "2" || keyPressedName == "3" || keyPressedName == "4"
               || keyPressedName == "5" || keyPressedName == "6" || keyPressedName == "7"
               || keyPressedName == "8" || keyPressedName == "9" || keyPressedName == "KP_0"
               || keyPressedName == "KP_1" || keyPressedName == "KP_2" || keyPressedName == "KP_3"
               || keyPressedName == "KP_4" || keyPressedName == "KP_5" || keyPressedName == "KP_6"
               || keyPressedName == "KP_7" || keyPressedName == "KP_8" || keyPressedName == "KP_9")
            {
                return true;
            }
            return false;
        }

        private void Initialize()
        {
            // Turns off state propagation for this component, and the picker itself receives key
            // events.
            EnablePropagateState = false;
            KeyEvent += OnKeyEvent;
        }

        /// <summary>
        /// The preset builds spinCount spins and spinCount - 1 delimiters. The width comes from
        /// index spinCount - 1, so spinCount must be at least 1 and within the table; for example,
        /// 3 uses PickerWidth[2], with 3 spins and 2 delimiters.
        /// </summary>
        internal void CreatePicker(int spinCount, string delimiter)
        {
            pickerPreset.CreatePicker(spinCount, delimiter);
            pickerWidth = Constant.PickerWidth[spinCount - 1];

            // Any mismatch in counts throws; DelimiterArray must exist even for a single spin,
            // where it should be empty.
            if (pickerPreset.DelimiterArray == null 
                || pickerPreset.SpinArray == null || pickerPreset.SpinArray.Count() != spinCount
                || (spinCount > 1 && pickerPreset.DelimiterArray == null)
                || (pickerPreset.DelimiterArray != null && pickerPreset.DelimiterArray.Count() != spinCount - 1))
            {
                throw new ArgumentNullException("SpinArray create fail");
            }

            // A null delimiter entry also counts as a failed creation.
            foreach (var delimiterText in pickerPreset.DelimiterArray)
            {
                if (delimiterText == null)
                {
                    throw new ArgumentNullException("DelimiterArray create fail");
                }
            }

            foreach (var spincontrol in pickerPreset.SpinArray)
            {
                if (spincontrol == null)
                {
                    throw new ArgumentNullException("SpinArray create fail");
                }
                // Each spin reports focus and value changes back to the picker; Dispose removes
                // these handlers.
                spincontrol.FocusGained += SpinFocusGained;
                spincontrol.ValueChangedEvent += SpinValueChangedEvent;
            }
        }

        /// <summary>
        /// When a spin gains focus by itself, its index is recorded and every other spin's flag is
        /// cleared. If the picker already has focus, the spin is refocused and the event raised;
        /// otherwise framework focus moves to the picker.
        /// </summary>
        private void SpinFocusGained(object sender, EventArgs e)
        {
            SpinControlV spinControl = sender as SpinControlV;
            if (spinControl != null)
            {
                for(int i=0; i< pickerPreset.SpinArray.Count(); i++)
                {
                    // Spins are matched by reference, so the index found is the position of this
                    // exact instance in SpinArray.
                    if (spinControl == pickerPreset.SpinArray[i])
                    {
                        currentSpinIndex = i;
                    }
                    else
                    {
                        pickerPreset.SpinArray[i].Focused = false;
                    }
                }

                if (Focused)
                {
                    SetFocusToSpinner();
                }
                else
                {
                    FocusManager.Instance.SetCurrentFocusView(this);
                }
            }
        }

        private void AddSpinControlEvent(EventTypes eventType, int index)
        {
            // The event arguments, including the time from CurrentDateTime, are only built when
            // someone is subscribed.
            if (spinControlEventHandler != null)
            {
                var ev = new SpinControlEventArgs(this)
                {
                    EventType = eventType,
                    SpinControlIndex = index,
                    CurrentDateTime = CurrentDateTime()
                };
                spinControlEventHandler(this, ev);
            }
        }

        /// <summary>
        /// Does not check currentSpinIndex; callers either test it against the spin count or have
        /// just set it to a valid position.
        /// </summary>
        private void SetFocusToSpinner()
        {
            pickerPreset.SpinArray[currentSpinIndex].Focused = true;
            AddSpinControlEvent(EventTypes.FocusChanged, currentSpinIndex);
        }
    }
}
