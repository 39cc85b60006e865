/*
 * Implements a spin control that steps an integer value, or an index into a list of strings,
 * through a range and shows it in one of two alternating text boxes supplied by a
 * SpinControlPresetBase. Bindable properties pass into private setters, which store the new bound
 * or value in a field and call UpdateCurrentValue. UpdateCurrentValue clamps or wraps the value,
 * writes the visible text, and raises ValueChangedEvent when the value differs from the last one
 * reported. Arrow keys, wheel events (rewritten as arrow keys) and the two indicator touch areas
 * change CurrentValue; the key path first runs PlayAnimation, which swaps the two text boxes so
 * that the following UpdateCurrentValue writes into the incoming box. Digit keys build a candidate
 * number, and Enter or a tap can launch an external number pad whose lifetime is tied to a window
 * touch interceptor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Lazy 하게(사용자의 입력이 없으면 렌더링이 이루어지지 않도록) Value를 변경시키기 위한 버튼을 제공합니다.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class SpinControlBase : Component
    {
        /// <summary>
        /// SpinControle의 Value가 바뀔때 이벤트가 발생합니다.
        /// </summary>
        public event EventHandler<ValueChangedArgs> ValueChangedEvent
        {
            // Handlers are kept in the private delegate so that UpdateCurrentValue can invoke them
            // with this control as the sender.
            add
            {
                valueChangedHandler += value;
            }
            remove
            {
                valueChangedHandler -= value;
            }
        }

        /// <summary>
        /// Null until a handler is added; it is invoked with ?. so a value change with no
        /// subscribers raises nothing.
        /// </summary>
        private EventHandler<ValueChangedArgs> valueChangedHandler;

        /// <summary>
        /// Backing state for AutoProcessNumberKeyEnabled; the bindable property's default value
        /// creator reads it, so a fresh control reports false.
        /// </summary>
        private bool privateAutoProcessNumberKeyEnabled { get; set; } = false;

        private bool privateAutoLaunchNumberKeyPadEnabled { get; set; } = false;

        /// <summary>
        /// Working range used by UpdateCurrentValue and the animation checks; when a text list is
        /// present, both are overwritten with 0 and Count - 1.
        /// </summary>
        private int maxValue = 100;
        private int minValue = 0;
        /// <summary>
        /// The value actually shown, after UpdateCurrentValue has clamped or wrapped it, so it can
        /// differ from what was last assigned to CurrentValue.
        /// </summary>
        private int currentValue = 0;
        /// <summary>
        /// Last value reported through ValueChangedEvent; starting at -1 makes the first in-range
        /// value, including 0, raise the event.
        /// </summary>
        private int preValue = -1;

        /// <summary>
        /// Digits typed so far in direct number entry: pressing 1 then 2 gives 12, BackSpace
        /// divides by 10, and losing focus resets it to 0.
        /// </summary>
        private int candidateValue = 0;

        /// <summary>
        /// The control's own copy of the strings set through TextStringList; when it is non-empty,
        /// the value is an index into it rather than a displayed number.
        /// </summary>
        private List<string> textStringList = new List<string>();

        private FluxAnimationPlayer fadeInAnimationPlayer = null;       // 사라지는 컴포넌트를 최종상태 -> 완전히 사라진 상태로 움직임
        private FluxAnimationPlayer fadeOutAnimationPlayer = null;      // 나타나는 컴포넌트를 완전히 사라진 상태-> 최종 상태로 움직임

        private FluxAnimationPlayer posInAnimation = null;      // fadeOut 컴포넌트 direction 으로 사라짐
        private FluxAnimationPlayer posOutAnimation = null;     // fadeIn 컴포넌트 direction에서 나타남

        /// <summary>
        /// Set in InitializeComponent and cleared at the end of Dispose; many methods below
        /// dereference it without a null check, so they rely on InitializeComponent having run.
        /// </summary>
        private SpinControlPresetBase spinControlPreset = null;

        internal int AnimationDuration = 200;      // 0.2 sec
        internal int AnimationDelay = 33;          // 0.033 sec

        /// <summary>
        /// curIndex and nextIndex are swapped on every scroll animation, so with the starting
        /// values 1 and 0 the two boxes take turns being the visible one.
        /// </summary>
        private int curIndex = 1;       // spinControPreset.TextArray의 목록중 현재 표시되고 있는 TextBox의 인덱스
        private int nextIndex = 0;      // spinControlPreset.TextArray의 목록중 FadeIn 될 TextBox의 인덱스

        /// <summary>
        /// When true, stepping past either end wraps to the other end; when false, the value clamps
        /// and no scroll animation plays at the boundary.
        /// </summary>
        private bool valueAutoLoop = false;

        /// <summary>
        /// The window whose InterceptTouchEvent has OnWindowInterceptTouchEvent attached while the
        /// number pad is up; null otherwise.
        /// </summary>
        private Window currentWindow = null;

        /// <summary>
        /// SpinControlBase를 생성합니다.
        /// </summary>
        /// <param name="preset">preset 이름</param>
        public SpinControlBase(string preset) : base(preset, null)
        {
            // Hooks the key, wheel and background execute handlers; the indicator handlers need
            // the preset and are attached in InitializeComponent instead.
            Initialize();
        }

        /// <summary>
        /// SpinControlBase의 MinValue 변경시 자신 또는 상속받은 컴포넌트에서 override 해야할 bindable property를 제공합니다.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty MinValueProperty = BindableProperty.Create(
            "MinValue",typeof(int), typeof(SpinControlBase), typeof(int).IsValueType ? Activator.CreateInstance(typeof(int)) : null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                // Each bindable property forwards the new value to a private setter, which for the
                // value and range properties refreshes the text and may raise ValueChangedEvent.
                SpinControlBase spinControl = (SpinControlBase)bindable;
                spinControl.privateMinValue = (int)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                // The default value creator reads the backing field, so an unset MinValue reports
                // minValue; the declared default is 0 because typeof(int).IsValueType is true.
                SpinControlBase spinControl = (SpinControlBase)bindable;
                return spinControl.privateMinValue;
            });

        /// <summary>
        /// SpinControlBase의 MaxValue 변경시 자신 또는 상속받은 컴포넌트에서 override 해야할 bindable property를 제공합니다.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty MaxValueProperty = BindableProperty.Create(
            "MaxValue", typeof(int), typeof(SpinControlBase), typeof(int).IsValueType ? Activator.CreateInstance(typeof(int)) : null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                SpinControlBase spinControl = (SpinControlBase)bindable;
                spinControl.privateMaxValue = (int)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                // Reports maxValue, which starts at 100 and is replaced by Count - 1 once a
                // non-empty text list is set.
                SpinControlBase spinControl = (SpinControlBase)bindable;
                return spinControl.privateMaxValue;
            });

        /// <summary>
        /// SpinControlBase의 CurrentValue 변경시 자신 또는 상속받은 컴포넌트에서 override 해햐할 bindable property를 제공합니다.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty CurrentValueProperty = BindableProperty.Create(
            "CurrentValue", typeof(int), typeof(SpinControlBase), typeof(int).IsValueType ? Activator.CreateInstance(typeof(int)) : null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                SpinControlBase spinControl = (SpinControlBase)bindable;
                // The field receives the raw value; UpdateCurrentValue may then clamp or wrap
                // currentValue, while the bound value keeps what was assigned.
                spinControl.privateCurrentValue = (int)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                SpinControlBase spinControl = (SpinControlBase)bindable;
                return spinControl.privateCurrentValue;
            });

        /// <summary>
        /// SpinControlBase의 TextStringList 변경시 자신 또는 상속받은 컴포넌트에서 override 해야할 bindable property를 제공합니다.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TextStringListProperty = BindableProperty.Create(
            "TextStringList", typeof(List<string>), typeof(SpinControlBase), typeof(List<string>).IsValueType ? Activator.CreateInstance(typeof(List<string>)) : null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                // The declared default is null because List<string> is a reference type; the
                // private setter copies the items rather than keeping the given list.
                SpinControlBase spinControl = (SpinControlBase)bindable;
                spinControl.privateTextStringList = (List<string>)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                SpinControlBase spinControl = (SpinControlBase)bindable;
                return spinControl.privateTextStringList;
            });

        /// <summary>
        /// SpinControlBase의 ValueAlignment 변경시 자신 또는 상속받은 컴포넌트에서 override 해야할 bindable property를 제공합니다.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty ValueAlignmentProperty = BindableProperty.Create(
            "ValueAlignment", typeof(Aligns), typeof(SpinControlBase), typeof(Aligns).IsValueType ? Activator.CreateInstance(typeof(Aligns)) : null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                // There is no default value creator here, and the public property has only a
                // setter, so the alignment is pushed to the layout but never read back.
                SpinControlBase spinControl = (SpinControlBase)bindable;
                spinControl.privateValueAlignment = (Aligns)newValue;
            }
            );

        /// <summary>
        /// SpinControlBase의 TextFormat 변경시 자신 또는 상속받은 컴포넌트에서 override 해야할 bindable property를 제공합니다.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty TextFormatProperty = BindableProperty.Create(
            "TextFormat", typeof(string), typeof(SpinControlBase), typeof(string).IsValueType ? Activator.CreateInstance(typeof(string)) : null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                SpinControlBase spinControl = (SpinControlBase)bindable;
                // Used as the format string for every int.ToString call that renders a numeric
                // value; a null format gives the default integer formatting.
                spinControl.privateTextFormat = (string)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                SpinControlBase spinControl = (SpinControlBase)bindable;
                return spinControl.privateTextFormat;
            }
            );

        /// <summary>
        /// SpinControlBase의 AutoProcessNumberKeyEnabled 변경시 자신 또는 상속받은 컴포넌트에서 override 해야할 bindable property를 제공합니다.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty AutoProcessNumberKeyEnabledProperty = BindableProperty.Create(
            "AutoProcessNumberKeyEnabled", typeof(bool), typeof(SpinControlBase), typeof(bool).IsValueType ? Activator.CreateInstance(typeof(bool)) : null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                SpinControlBase spinControl = (SpinControlBase)bindable;
                // OnKeyEvent reads this before it treats digit and BackSpace keys as number entry.
                spinControl.privateAutoProcessNumberKeyEnabled = (bool)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                SpinControlBase spinControl = (SpinControlBase)bindable;
                return spinControl.privateAutoProcessNumberKeyEnabled;
            }
            );

        /// <summary>
        /// SpinControlBase의 AutoLaunchNumberKeyPadEnabled 변경시 자신 또는 상속받은 컴포넌트에서 override 해야할 bindable property를 제공합니다.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly BindableProperty AutoLaunchNumberKeyPadEnabledProperty = BindableProperty.Create(
            "AutoLaunchNumberKeyPadEnabled", typeof(bool), typeof(SpinControlBase), typeof(bool).IsValueType ? Activator.CreateInstance(typeof(bool)) : null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                SpinControlBase spinControl = (SpinControlBase)bindable;
                // OnKeyEvent, OnBackgroundExecute and the window touch interceptor read this to
                // decide whether to launch the number pad or keep it open.
                spinControl.privateAutoLaunchNumberKeyPadEnabled = (bool)newValue;
            },
            defaultValueCreator: (bindable) =>
            {
                SpinControlBase spinControl = (SpinControlBase)bindable;
                return spinControl.privateAutoLaunchNumberKeyPadEnabled;
            }
            );

        /// <summary>
        /// SpinControl의 MinValue Property
        /// </summary>
        public int MinValue 
        {
            get
            {
                return (int)GetValue(MinValueProperty);
            }
            set
            {
                SetValue(MinValueProperty, value);
            }
        }

        /// <summary>
        /// Spin Control의 MaxValue Property
        /// </summary>
        public int MaxValue 
        {
            get
            {
                return (int)GetValue(MaxValueProperty);
            }
            set
            {
                SetValue(MaxValueProperty, value);
            }

        }

        /// <summary>
        /// Spin Control의 CurrentValue Property
        /// </summary>
        public int CurrentValue 
        {
            get
            {
                return (int)GetValue(CurrentValueProperty);
            }
            set
            {
                SetValue(CurrentValueProperty, value);
            }
        }

        /// <summary>
        /// Spin Control의 TextStringList Property
        /// </summary>
        public List<string> TextStringList 
        {
            get
            {
                return (List<string>)GetValue(TextStringListProperty);
            }
            set
            {
                SetValue(TextStringListProperty, value);
            }
        }

        /// <summary>
        /// Spin Control의 ValueAlignment Property
        /// </summary>
        public Aligns ValueAlignment 
        {
            // Write-only: the value flows to privateValueAlignment, and there is no getter.
            set { SetValue(ValueAlignmentProperty, value); } 
        }
    
        /// <summary>
        /// Spin Control의 TextFormatProperty       
        /// </summary>
        public string TextFormat 
        {
            get
            {
                return (string)GetValue(TextFormatProperty);
            }
            set
            {
                SetValue(TextFormatProperty, value);
            }
        }

        /// <summary>
        /// Spin Control의 AutoProcessNumberKeyEnabledProperty. 숫자를 통해 직접 값을 입력받는 기능을 켜고 끄는 옵션. 
        /// 모든 동작이 끝난뒤 컬러키 입력에 응답하므로 값을 입력하다가 바로 다른 행동으로 넘어가지 않도록 주의해야 한다.
        /// </summary>
        public bool AutoProcessNumberKeyEnabled 
        {
            get
            {
                return (bool)GetValue(AutoProcessNumberKeyEnabledProperty);
            }
            set
            {
                SetValue(AutoProcessNumberKeyEnabledProperty, value);
            }
        }

        /// <summary>
        /// Spin Control의 AutoLaunchNumberKeyPadEnabled. SPIN_CONTROL상태에서 Enter키 입력시 숫자 입력을 가능하게 하게 해 주는 on/off Property. 
        /// 숫자 입력이 가능해지면 값의 변동에 따른 콜백과 포커스의 이동이 없게 된다. Enter키를 한번 더 누르거나 숫자 입력폼 바깥 영역에 대하여 터치 입력을 받으면 숫자 입력 모드가 종료되고 입력에 따른 값 변동에 대한 콜백과 포커스 이동이 가능해진다
        /// Enter(숫자 입력 모드 진입/종료) + 숫자키(직접 입력) + BackSpace(지우기) 만 사용하도록 권장한다
        /// </summary>
        public bool AutoLaunchNumberKeyPadEnabled 
        {
            get
            {
                return (bool)GetValue(AutoLaunchNumberKeyPadEnabledProperty);
            }
            set
            {
                SetValue(AutoLaunchNumberKeyPadEnabledProperty, value);
            }
        }

        private int privateMinValue
        {
            get { return minValue; }
            set
            {
                minValue = value;
                // Setting an explicit bound drops any text list and switches back to numeric
                // display before the range is rechecked.
                textStringList.Clear();
                UpdateCurrentValue();
            }
        }

        private int privateMaxValue
        {
            get { return maxValue; }
            set
            {
                maxValue = value;
                // Emptying the list here keeps UpdateCurrentValue from immediately overwriting the
                // new maxValue with Count - 1.
                textStringList.Clear();
                UpdateCurrentValue();
            }

        }

        private int privateCurrentValue
        {
            get { return currentValue; }
            set
            {
                // The value is stored unclamped first; UpdateCurrentValue then corrects it against
                // the current range.
                currentValue = value;
                UpdateCurrentValue();
            }
        }

        private List<string> privateTextStringList
        {
            get { return textStringList; }
            set
            {
                // The list is refilled in place rather than replaced, so the caller's list object
                // is not shared; a null value just leaves it empty.
                textStringList?.Clear();
                value?.ForEach(s => { textStringList.Add(s); });
                UpdateCurrentValue();
            }
        }

        private Aligns privateValueAlignment
        {
            set
            {
                // Applies only when the preset has an element named "Value" that is a Layout;
                // otherwise the alignment is dropped.
                var layout = GetElement("Value") as Layout;
                if(layout != null) 
                {
                    layout.LayoutParam.Align = value;
                }
            }
        }

        private string privateTextFormat { get; set; } 

        /// <summary>
        /// Requires a SpinControlPresetBase because the text boxes and indicators all come from it;
        /// any other preset type throws here.
        /// </summary>
        internal override void InitializeComponent(PresetBase preset)
        {
            base.InitializeComponent(preset);

            spinControlPreset = preset as SpinControlPresetBase;
            if (spinControlPreset == null)
            {
                throw new ArgumentNullException(string.Format("preset was wrong : {0}", preset));
            }

            DefaultFocusMotionEnabled = true;
            spinControlPreset.IndicatorPrev.Execute += OnIndicatorPrevTouchAreaExecute;
            spinControlPreset.IndicatorNext.Execute += OnIndicatorNextTouchAreaExecute;
        }

        internal override bool CanBeChanged(string key)
        {
            // The property names this control accepts. TextStringList is not listed, so whether it
            // can be changed is left to the base class.
            string[] key_arry = { "MinValue" , "MaxValue", "CurrentValue", "ValueAlignment", "TextFormat", "AutoProcessNumberKeyEnabled", "AutoLaunchNumberKeyPadEnabled"};
            foreach(string data in key_arry)
            {
                if(key == data)
                {
                    return true;
                }
            }

            return base.CanBeChanged(key);
        }

        /// <summary>
        /// 포커스를 가져왔을 때 일어나는 이벤트
        /// </summary>
        public override void OnFocusGained()
        {
        }

        /// <summary>
        /// 포커스를 잃었을 때 일어나는 이벤트
        /// </summary>
        public override void OnFocusLost()
        {
            // Applies only in numeric mode. Number entry can leave a partial, out-of-range number
            // on screen, so the visible box is reset to the committed CurrentValue formatted with
            // TextFormat.
            if (textStringList.Count == 0 && spinControlPreset.TextArray[curIndex].Text != CurrentValue.ToString(TextFormat)) 
            {
                spinControlPreset.TextArray[curIndex].Text = CurrentValue.ToString(TextFormat);
            }
            // Drops any partial digits, so number entry after refocusing starts from scratch.
            candidateValue = 0;
        }

        /// <summary>
        /// 레이아웃을 계산합니다.
        /// </summary>
        public override void UpdateLayout()
        {
            base.UpdateLayout();
        }

        protected override void Dispose(DisposeTypes type)
        {
            // Guards against a second Dispose; everything below assumes the preset is still
            // attached.
            if (disposed)
            {
                return;
            }

            // Handlers, animation players and the number pad are released only on explicit
            // disposal; the preset reference is cleared in both cases.
            if (type == DisposeTypes.Explicit)
            {
                textStringList?.Clear();
                textStringList = null;

                this.KeyEvent -= OnKeyEvent;
                this.WheelEvent -= OnWheelEvent;
                Execute -= OnBackgroundExecute;

                spinControlPreset.IndicatorPrev.Execute -= OnIndicatorPrevTouchAreaExecute;
                spinControlPreset.IndicatorNext.Execute -= OnIndicatorNextTouchAreaExecute;

                DestroyUtility.DestroyFluxAnimationPlayer<FluxAnimationPlayer>(ref fadeOutAnimationPlayer);
                DestroyUtility.DestroyFluxAnimationPlayer<FluxAnimationPlayer>(ref fadeInAnimationPlayer);
                DestroyUtility.DestroyFluxAnimationPlayer<FluxAnimationPlayer>(ref posOutAnimation);
                DestroyUtility.DestroyFluxAnimationPlayer<FluxAnimationPlayer>(ref posInAnimation);

                StopIndicatorAnimation();
                // Sends a hide request and detaches the window interceptor whether or not the pad
                // was shown.
                HideNumberPad();
            }

            base.Dispose(type);

            spinControlPreset = null;
        }

        /// <summary>
        /// Tapping the control body focuses it and, if the option is on, opens the number pad; it
        /// does not change the value.
        /// </summary>
        private void OnBackgroundExecute(object sender, ExecuteEventArgs e)
        {
            if (Focused == false)
            {
                FocusManager.Instance.SetCurrentFocusView(this);
            }
            if (AutoLaunchNumberKeyPadEnabled)
            {
                ShowNumberPad();
            }
        }

        /// <summary>
        /// A touch on the next indicator steps the value without PlayAnimation, so the text changes
        /// in place with no scroll motion; UpdateCurrentValue still clamps or wraps it.
        /// </summary>
        private void OnIndicatorNextTouchAreaExecute(object sender, ExecuteEventArgs e)
        {
            if (Focused == false)
            {
                FocusManager.Instance.SetCurrentFocusView(this);
            }
            CurrentValue++;
        }

        /// <summary>
        /// Mirror of the next-indicator handler, stepping down.
        /// </summary>
        private void OnIndicatorPrevTouchAreaExecute(object sender, ExecuteEventArgs e)
        {
            if (Focused == false)
            {
                FocusManager.Instance.SetCurrentFocusView(this);
            }
            CurrentValue--;
        }

        /// <summary>
        /// Returns null when the preset or its background is missing, for example after Dispose has
        /// cleared the preset.
        /// </summary>
        internal override Color GetPlaneColor()
        {
            return this.spinControlPreset?.Background?.PlaneColorInternal;
        }

        internal override void SetPlaneColor(Color color)
        {
            if (this.spinControlPreset?.Background != null)
            {
                this.spinControlPreset.Background.PlaneColorInternal = color;
            }
        }

        private void Initialize()
        {
            InputEnabler["Touch"] = true;
            InputEnabler["Tap"] = true;
            Execute += OnBackgroundExecute;
            this.KeyEvent += OnKeyEvent;
            this.WheelEvent += OnWheelEvent;
        }

        /// <summary>
        /// Returns true only for keys it consumed; key releases, and any key while the control is
        /// disabled, pass through.
        /// </summary>
        private bool OnKeyEvent(object source, View.KeyEventArgs e)
        {
            if (Disabled == true)
            {
                return false;
            }

            if (e.Key.State != Key.StateType.Down)
            {
                return false;
            }

            // Orientation comes from the preset name rather than a property; a preset containing
            // neither marker handles no arrow keys, though number and Enter keys still work.
            bool isHorizontalControl = presetName.Contains("SpinControlH");
            bool isVerticalControl = presetName.Contains("SpinControlV");
            string keyPressedName = e.Key.KeyPressedName;

            if (isVerticalControl)
            {
                // Vertical controls map the physical key through TVKeyExtension before the Up/Down
                // comparisons below.
                keyPressedName = TVKeyExtension.KeyPressedNameInVerticalDirection(e.Key);
            }

            if ((isHorizontalControl && keyPressedName == "Left") || (isVerticalControl && keyPressedName == "Down"))
            {
                // PlayAnimation must run before the decrement. It reads the old currentValue to
                // choose the incoming text and swaps curIndex, so the UpdateCurrentValue triggered
                // by the decrement writes into the incoming box.
                PlayAnimation(true);
                CurrentValue--;
                return true;
            }
            else if ((isHorizontalControl && keyPressedName == "Right") || (isVerticalControl && keyPressedName == "Up"))
            {
                // The same ordering applies going forward: from 5, the incoming box shows 6 before
                // CurrentValue becomes 6.
                PlayAnimation(false);
                CurrentValue++;
                return true;
            }
            else if (AutoProcessNumberKeyEnabled && CheckNumberKey(keyPressedName))
            {
                // Digit and BackSpace keys are consumed even when they leave CurrentValue
                // unchanged.
                UpdateCurrentValueByPressedNumberKey(keyPressedName);
                return true;
            }
            else if(keyPressedName == "Return" && AutoLaunchNumberKeyPadEnabled)
            {
                // Enter opens the pad and is consumed; with the option off, Return falls through
                // and the method returns false.
                ShowNumberPad();
                return true;
            }

            return false;
        }

        private bool OnWheelEvent(object source, View.WheelEventArgs e)
        {
            // The wheel is turned into a synthetic key press, so the range, animation and
            // number-entry rules live only in OnKeyEvent.
            bool isHorizontalControl = presetName.Contains("SpinControlH");
            bool isVerticalControl = presetName.Contains("SpinControlV");
            string keyPressedName = null;
            if (isHorizontalControl)
            {
                keyPressedName = GestureDetector.Instance.ConvertWheelEventToHorizontal(e, true);
            }
            else if (isVerticalControl)
            {
                keyPressedName = GestureDetector.Instance.ConvertWheelEventToVertical(e);
            }

            // A null name, which also results when the preset is neither horizontal nor vertical,
            // ends handling with false.
            if (keyPressedName == null)
            {
                return false;
            }
            // State is set to Down because OnKeyEvent ignores every other key state.
            Key key = new Key
            {
                KeyPressedName = keyPressedName,
                State = Key.StateType.Down,
            };
            View.KeyEventArgs args = new View.KeyEventArgs
            {
                Key = key,
            };

            return OnKeyEvent(source, args);
        }

        private void UpdateCurrentValue()
        {
            // Nothing happens until the preset provides TextArray, including no range check and no
            // event.
            if (CheckTextArrayValid() == false) return;

            if (textStringList.Count > 0)
            {
                // In text mode the range is forced to list indices: three strings give 0..2
                // regardless of MinValue and MaxValue.
                maxValue = textStringList.Count - 1;
                minValue = 0;
            }
            else
            {
                // An empty or inverted numeric range, such as min 5 and max 5, leaves both the
                // value and the text as they are.
                if (minValue >= maxValue) return;
            }

            // With a range of 0..100, the value 101 becomes 0 when looping; otherwise it is
            // clamped to 100 and the method returns at once, so neither the text nor the event is
            // touched on that path.
            if(currentValue > maxValue)
            {
                if (valueAutoLoop)
                {
                    currentValue = minValue;
                }
                else
                {
                    currentValue = maxValue;
                    return;
                }
            }
            // The low end mirrors this: -1 becomes maxValue when looping, or minValue with an
            // early return otherwise.
            if (currentValue < minValue)
            {
                if (valueAutoLoop)
                {
                    currentValue = maxValue;
                }
                else
                {
                    currentValue = minValue;
                    return;
                }
            }

            // 텍스트 변경
            // 자릿수 맞추기
            spinControlPreset.TextArray[curIndex].Text = (textStringList.Count > 0)? textStringList[currentValue] : currentValue.ToString(TextFormat);


            // value가 변한 경우 value에 대한 callback을 트리거해줌
            if (currentValue != preValue)
            {
                // Recorded before the handlers run, so a handler that sets CurrentValue again is
                // compared against this new value.
                preValue = currentValue;
                ValueChangedArgs args = new ValueChangedArgs
                {
                    CurrentValue = currentValue
                };
                this.valueChangedHandler?.Invoke(this, args);
            }
        }

        /// <summary>
        /// isMovedToPreviousItem : true <- 이전항목으로 이동하는 모션, false <- 다음항목으로 이동하는 모션
        /// Move the SpinControl (Left/Right) item for playing animation.
        /// </summary>
        /// <param name="isMovedToPreviousItem">Flag for moving to Previous(true)/Next(false)</param>
        internal void PlayAnimation(bool isMovedToPreviousItem)
        {
            // The animation is skipped at a non-looping boundary or in an invalid range, but the
            // caller still changes CurrentValue afterwards.
            if (ShouldPlayAnimation(isMovedToPreviousItem) == false)
            {
                return;
            }
            PlayIndicatorAnimation(isMovedToPreviousItem);
            PlayItemScrollAnimation(isMovedToPreviousItem);
        }

        /// <summary>
        /// Changing this does not re-run UpdateCurrentValue, so it takes effect on the next step.
        /// </summary>
        internal bool ValueAutoLoop
        {
            get
            {
                return valueAutoLoop;
            }
            set
            {
                valueAutoLoop = value;
            }
        }

        private bool CheckTextArrayValid()
        {
            if(spinControlPreset.TextArray == null)
            {
                return false;
            }
            return true;
        }

        private bool ShouldPlayAnimation(bool isMovedToPreviousItem)
        {
            if(CheckTextArrayValid() == false)
            {
                return false;
            }

            // A single-value or inverted range has nothing to scroll to.
            if (minValue >= maxValue)
            {
                return false;
            }

            // For example, at maxValue 100 with looping off, a forward step would be clamped, so
            // no scroll is shown.
            if (isMovedToPreviousItem == false && currentValue + 1 > maxValue && valueAutoLoop == false)
            {
                return false;
            }
            if (isMovedToPreviousItem == true && currentValue - 1 < minValue && valueAutoLoop == false)
            {
                return false;
            }

            return true;
        }

        private void PlayIndicatorAnimation(bool isMovedToPreviousItem)
        {
            // Both indicators are stopped at their final frame first, so a quick reversal never
            // leaves the other indicator mid-play.
            StopIndicatorAnimation();
            if (isMovedToPreviousItem)
            {
                spinControlPreset.IndicatorPrev.Play();
            }
            else
            {
                spinControlPreset.IndicatorNext.Play();
            }
        }

        private void StopIndicatorAnimation()
        {
            spinControlPreset.IndicatorPrev.Stop(FrameImageBox.EndActions.StopFinal);
            spinControlPreset.IndicatorNext.Stop(FrameImageBox.EndActions.StopFinal);
        }

        private void PlayItemScrollAnimation(bool isMovedToPreviousItem)
        {
            // The order matters here: item data and the index swap come first, then each motion is
            // prepared with its start position, then both boxes play together.
            TextBox fadeInItem = null;          //FadeIn 모션이 진행되는 컴포넌트
            TextBox fadeOutItem = null;         //FadeOut 모션이 진행되는 컴포넌트

            string property;
            int offsetUnit = 0;
            UpdateAnimationRelatedData(isMovedToPreviousItem, ref fadeInItem, ref fadeOutItem, out property, out offsetUnit);

            PrepareFadeOutAnimation(ref fadeOutItem, property, offsetUnit);
            PrepareFadeInAppearAnimation(ref fadeInItem, property, offsetUnit);

            PlayFadeOutAnimation(ref fadeOutItem);
            PlayFadeInAnimation(ref fadeInItem);
        }

        private void UpdateAnimationRelatedData(bool isMovedToPreviousItem, ref TextBox fadeInItem, ref TextBox fadeOutItem, out string property, out int offsetUnit)
        {
            // These are taken before the swap below, so fadeOutItem is the box now on screen and
            // fadeInItem is the idle one.
            fadeOutItem = spinControlPreset.TextArray[curIndex];            // 현재 표시되고 있는 TextBox가 Fade Out 되도록 함
            fadeInItem = spinControlPreset.TextArray[nextIndex];            // 선택되고 있는 항목이 Fade In 되도록 함
            fadeInItem.Opacity = 0;                                         // 선택 대기중인 TextBox를 보이지 않게 설정 -> 투명도를 설정하므로 droppable하도록 layout setSize를 추가로 하면 문제가 생김

            // After the swap, curIndex names the incoming box, which is where UpdateCurrentValue
            // and number entry write their text.
            ExchangeFadeInOutItemIndex();
            // The preset decides which position property is animated and by how many units.
            spinControlPreset.GetAnimationProperty(isMovedToPreviousItem, out property, out offsetUnit);

            // 애니메이션 되는 항목의 현재 값
            int nextValueIndex = GetNextValueIndex(isMovedToPreviousItem);
            // For example, with the text list ["A","B","C"] at index 2, moving forward with
            // looping gives index 0, so the incoming box shows "A".
            fadeInItem.Text = (textStringList.Count > 0) ? textStringList[nextValueIndex] : (nextValueIndex).ToString(TextFormat);
        }

        private void ExchangeFadeInOutItemIndex()
        {
            int indexTemp = curIndex;
            curIndex = nextIndex;
            nextIndex = indexTemp;
        }

        /// <summary>
        /// Returns the value one step away, wrapping only when looping; at a boundary without
        /// looping it returns 0, a case that ShouldPlayAnimation keeps from reaching here.
        /// </summary>
        private int GetNextValueIndex(bool isMovedToPreviousItem)
        {
            int nextValueIndex = 0;
            if (isMovedToPreviousItem)
            {
                if (currentValue > minValue)
                {
                    nextValueIndex = currentValue - 1;
                }
                else if (valueAutoLoop)
                {
                    nextValueIndex = maxValue;
                }
            }
            else
            {
                if (currentValue < maxValue)
                {
                    nextValueIndex = currentValue + 1;
                }
                else if (valueAutoLoop)
                {
                    nextValueIndex = minValue;
                }
            }
            return nextValueIndex;
        }

        private void PrepareFadeOutAnimation(ref TextBox fadeOutItem, string property, int offsetUnit)
        {
            // Players are created once and reused; each is Reset with StopFinal before a new
            // target is set.
            if (fadeOutAnimationPlayer == null)
            {
                fadeOutAnimationPlayer = new FluxAnimationPlayer(MotionTypes.FadeOut_02);       // rubber band 20150316
            }

            if (posOutAnimation == null)
            {
                posOutAnimation = new FluxAnimationPlayer(MotionTypes.Basic_01);                  // basic sine 2015-03-17
            }
            posOutAnimation.Reset(FluxAnimationPlayer.EndActions.StopFinal);
            // The outgoing box moves from 0 to minus the offset, converted from units to pixels,
            // while the incoming box moves from plus the offset to 0, so both travel in the same
            // direction.
            posOutAnimation.AnimateTo(fadeOutItem, property, DisplayMetrics.Instance.UnitToPixel(-offsetUnit));

            ResetFadeOutItemPosition(ref fadeOutItem, property);
        }

        private void PrepareFadeInAppearAnimation(ref TextBox fadeInItem, string property, int offsetUnit)
        {
            if (fadeInAnimationPlayer == null)
            {
                fadeInAnimationPlayer = new FluxAnimationPlayer(MotionTypes.FadeIn_02);         // rubber band 20150316
            }
            if (posInAnimation == null)
            {
                posInAnimation = new FluxAnimationPlayer(MotionTypes.Basic_01);                   // basic sine 2015-03-17
            }
            posInAnimation.Reset(FluxAnimationPlayer.EndActions.StopFinal);
            // The incoming motion targets 0 with AnimationDelay and AnimationDuration +
            // AnimationDelay as timing arguments, 33 and 233 by default, while the outgoing motion
            // gets no such arguments.
            posInAnimation.AnimateTo(fadeInItem, property, 0, AnimationDelay, AnimationDuration + AnimationDelay);

            ResetFadeInItemPosition(ref fadeInItem, property, offsetUnit);
        }

        private void ResetFadeOutItemPosition(ref TextBox fadeOutItem, string property)
        {
            // Sets the start point of the outgoing motion; any property other than PositionX is
            // treated as vertical.
            if(property == "PositionX")
            {
                fadeOutItem.UnitPositionX = 0;
            }
            else
            {
                fadeOutItem.UnitPositionY = 0;
            }
        }

        private void ResetFadeInItemPosition(ref TextBox fadeInItem, string property, int offsetUnit)
        {
            if (property == "PositionX")
            {
                // The incoming box starts one offset away, on the opposite side from where the
                // outgoing box ends.
                fadeInItem.UnitPositionX = offsetUnit;
            }
            else
            {
                fadeInItem.UnitPositionY = offsetUnit;
            }
        }

        private void PlayFadeOutAnimation(ref TextBox fadeOutItem)
        {
            // The opacity and position players for each box are started together.
            fadeOutAnimationPlayer.Play(fadeOutItem);
            posOutAnimation.Play();
        }

        private void PlayFadeInAnimation(ref TextBox fadeInItem)
        {
            fadeInAnimationPlayer.Play(fadeInItem);
            posInAnimation.Play();
        }

        private bool CheckNumberKey(string keyPressedName)
        {
            // BackSpace counts as a number key here, so it reaches the entry handler.
            if(keyPressedName == "BackSpace"||
                keyPressedName == "0" ||
                keyPressedName == "1" ||
                keyPressedName == "2" ||
                keyPressedName == "3" ||
                keyPressedName == "4" ||
                keyPressedName == "5" ||
                keyPressedName == "6" ||
                keyPressedName == "7" ||
                keyPressedName == "8" ||
                keyPressedName == "9" ||
                keyPressedName == "KP_0"||
                keyPressedName == "KP_1"||
                keyPressedName == "KP_2"||
                keyPressedName == "KP_3"||
                keyPressedName == "KP_4"||
                keyPressedName == "KP_5"||
                keyPressedName == "KP_6"||
                keyPressedName == "KP_7"||
                keyPressedName == "KP_8"||
                keyPressedName == "KP_9")
            {
                return true;
            }

            return false;
        }

        internal void UpdateCurrentValueByPressedNumberKey(string keyPressedName)
        {
            // -1 marks "no digit", which is the BackSpace case; digits are appended only when a
            // real digit was decoded.
            int newValue = -1;

            // devel-tools에서 숫자를 입력했을때 잘못 인식되는 문제가 생김. 통상 KP의 키가 들어와서 일단 포트에 반영하기 위해 수정
            if(  keyPressedName == "0" ||
                        keyPressedName == "1" ||
                        keyPressedName == "2" ||
                        keyPressedName == "3" ||
                        keyPressedName == "4" ||
                        keyPressedName == "5" ||
                        keyPressedName == "6" ||
                        keyPressedName == "7" ||
                        keyPressedName == "8" ||
                        keyPressedName == "9")
            {
                // Both key families reduce to a digit by character arithmetic: "7" has its digit
                // at index 0, and "KP_7" at index 3.
                newValue = keyPressedName[0] - '0';
            }
            else if (keyPressedName == "KP_0"||
                keyPressedName == "KP_1"||
                keyPressedName == "KP_2"||
                keyPressedName == "KP_3"||
                keyPressedName == "KP_4"||
                keyPressedName == "KP_5"||
                keyPressedName == "KP_6"||
                keyPressedName == "KP_7"||
                keyPressedName == "KP_8"||
                keyPressedName == "KP_9")
            {
                newValue = keyPressedName[3] - '0';
            }
            else if(keyPressedName == "BackSpace")
            {
                // For example, 12 becomes 1 and 1 becomes 0; at 0, BackSpace does nothing more.
                if(candidateValue > 0)
                {
                    candidateValue /= 10;
                }
            }

            if(newValue > -1)
            {
                // With MaxValue 100 and 12 typed, a 5 would make 125, so entry restarts at 5
                // instead.
                int candidateResult = (candidateValue* 10) + newValue;
                if (candidateResult > MaxValue)
                {
                    candidateValue = newValue;
                }
                else
                {
                    candidateValue = candidateResult;
                }
            }

            // An in-range candidate goes through CurrentValue, so clamping, text updates and
            // events apply as usual. With MinValue 10, typing 5 is only displayed until more
            // digits follow.
            if (candidateValue >= MinValue && candidateValue <= MaxValue)
            {
                CurrentValue = candidateValue;
            }
            else
            {
                // In text mode, nothing is shown for an out-of-range candidate.
                if(textStringList.Count == 0)
                {
                    spinControlPreset.TextArray[curIndex].Text = candidateValue.ToString(TextFormat);
                }
            }
        }

        private void ShowNumberPad()
        {
            // Launch failures are logged rather than thrown, and in that case the touch
            // interceptor is not registered.
            try
            {
                AppControl ac = new AppControl();
                ac.ApplicationId = "org.tizen.function-osd";
                // ExtraData is added to with ?., so a null bundle sends the request without the
                // pad type.
                ac.ExtraData?.Add("type", "NUM_PIN");
                AppControl.SendLaunchRequest(ac);
                RegisterInterceptTouchEvent();
                FluxLogger.InfoP("show number pad");
            }
            catch (Exception e)
            {
                FluxLogger.FatalP("Applications.Exception = %s1", e.Message);
            }
        }

        private void HideNumberPad()
        {
            try
            {
                AppControl ac = new AppControl();
                ac.ApplicationId = "org.tizen.function-osd";
                // The hide command goes out as a launch request to the same application, with an
                // extra flag alongside it.
                ac.ExtraData?.Add("cmd", "hide");
                ac.ExtraData?.Add("__NO_RAISE_WINDOW", "enable");
                AppControl.SendLaunchRequest(ac);
                UnregisterInterceptTouchEvent();
                FluxLogger.InfoP("hide number pad");
            }
            catch (Exception e)
            {
                FluxLogger.FatalP("Applications.Exception = %s1", e.Message);
            }
        }

        private void RegisterInterceptTouchEvent()
        {
            // Detaches from any earlier window first, so repeated ShowNumberPad calls never stack
            // two handlers.
            if (currentWindow != null)
            {
                currentWindow.InterceptTouchEvent -= OnWindowInterceptTouchEvent;
            }
            // The window is looked up from this control on every registration.
            currentWindow = Window.Get(this);
            if (currentWindow != null)
            {
                currentWindow.InterceptTouchEvent += OnWindowInterceptTouchEvent;
            }
        }

        private void UnregisterInterceptTouchEvent()
        {
            if (currentWindow != null)
            {
                currentWindow.InterceptTouchEvent -= OnWindowInterceptTouchEvent;
                currentWindow = null;
            }
        }

        private bool OnWindowInterceptTouchEvent(object source, Window.TouchEventArgs e)
        {
            // Only a primary-button press on the first touch point is examined; moves, releases
            // and other buttons pass through with false.
            if (e.Touch.GetMouseButton((uint)0) == MouseButton.Primary &&
                e.Touch.GetState((uint)0) == PointStateType.Down)
            {
                var hitView = e.Touch.GetHitView(0);
                // Any SpinControlBase counts here, not only this one.
                var spinControl = hitView as SpinControlBase;
                if (spinControl != null)
                {
                    // A spin control without the pad option closes the pad, just as a tap
                    // elsewhere does.
                    if (spinControl.AutoLaunchNumberKeyPadEnabled == false)
                    {
                        HideNumberPad();
                        return false;
                    }
                    // Returning true intercepts the touch, so the pad stays open while the user
                    // taps a spin control that allows it.
                    return true;
                }

                // A tap anywhere else closes the pad and lets the touch continue to its target.
                HideNumberPad();
                return false;
            }

            return false;
        }

        /// <summary>
        /// SpinControlBase 의 Event 인수를 정의합니다.
        /// </summary>
        public class ValueChangedArgs : EventArgs
        {
            /// <summary>
            /// 항목 위치가 바뀐 인덱스
            /// </summary>
            public int CurrentValue;
        }
    }
}
