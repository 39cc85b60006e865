/*
 * Implements a TV PIN entry control of one or two rows of four pin slots, each slot drawn as a
 * background image with an asterisk image inside it. The constructor builds the view tree and the
 * per-pin arrays, and OnUpdate copies incoming style attributes and pushes them onto those views.
 * Digit and BackSpace key presses write into inputtedPins and move focusedPinIndex. A shared
 * redraw step then updates images and plays animations, after which focus-change, per-pin and
 * completion events fire. A number-pad state read through Vconf picks the Selected or Focused look
 * for the current pin. The pad itself is launched through AppControl on a 200 ms focus timer, on
 * Return, or on the More key grabbed while focused, and Dispose undoes the grab, handlers and
 * Vconf subscription.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.Applications;
using Tizen.Applications.Exceptions;
using Vconf = Tizen.TV.System.Vconf;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// State is kept in parallel arrays indexed by pin position. For pin i, inputtedPins[i],
    /// pinBgImageArray[i], pinAsteriskImageArray[i] and the five animation-player arrays all
    /// describe the same slot. All of them are sized rows × pins per row in Initialize.
    /// </summary>
    public class PinField : Control
    {
        /// <summary>
        /// Working copy of the style that the Apply methods read. UpdateAttributes overwrites a
        /// field only when the incoming value is non-null, so a partial update keeps earlier
        /// values.
        /// </summary>
        private Attributes attributes = null;
        /// <summary>
        /// Holds -1 for an empty slot and 0–9 for an entered digit. GetInputtedPins and the
        /// completion event hand out this same array, so later edits or a ResetPins call change
        /// what earlier receivers hold.
        /// </summary>
        private int[] inputtedPins;
        private View containerView;
        private View pin1LineView;
        private View pin2LineView;
        /// <summary>
        /// Set once the last slot receives a digit. While true, OnKeyEvent returns false for every
        /// key-down without acting, and only ResetPins clears it.
        /// </summary>
        private bool isEventBlock = false;
        /// <summary>
        /// When true, the next SendFocusChangeEvent call swallows the event and clears the flag
        /// instead of notifying subscribers.
        /// </summary>
        private bool isFocusChangedEventProcessed = false;
        /// <summary>
        /// Vconf key read as an int. Only the value 1 is treated as "number pad shown"; any other
        /// value counts as hidden.
        /// </summary>
        private const string numberPadKeyValue = "memory/function-osd/number_pad_show";
        /// <summary>
        /// Set by the Up key just before this control requests focus, so OnFocusGained skips
        /// starting the auto-show timer for that one focus gain. OnFocusGained resets it
        /// afterwards.
        /// </summary>
        private bool isPinGainedFocusFromUpPress;
        /// <summary>
        /// Started on focus gain and stopped on focus loss or on its first tick, so the number pad
        /// opens only if focus stays here for the interval.
        /// </summary>
        private Timer timer;
        /// <summary>
        /// Passed as the launch_mode extra when the pad is reopened from the More key, letting the
        /// launched app tell that request apart from the automatic one.
        /// </summary>
        private const string MOREKEY = "more_key";

        /// <summary>
        /// Index that was focused before the latest key press. UpdatePinComponentStateByKeyInput
        /// compares it with focusedPinIndex to tell forward input from BackSpace and to choose
        /// which asterisk to animate.
        /// </summary>
        internal int previousFocusedIndex;
        /// <summary>
        /// Slot that the next digit is written into, kept within 0..pin count − 1. It stops at the
        /// last slot rather than moving past it.
        /// </summary>
        internal int focusedPinIndex;
        internal EventHandler<PinInputEventArgs> pinInputHandler;
        internal EventHandler<PinInputCompletedEventArgs> pinInputCompletedHandler;
        internal EventHandler<FocusChangedEventArgs> focusChangedHandler;
        /// <summary>
        /// Replaced by ApplyPin1TextAttrs on every OnUpdate, so a value set through
        /// Pin1LineTextProperty lasts only until the next style update.
        /// </summary>
        internal TextAttributes pin1LineProperty;
        internal TextAttributes pin2LineProperty;
        /// <summary>
        /// Either 1 or 2 for the supported styles, and it decides how many label and row views
        /// Initialize creates.
        /// </summary>
        internal int numberOfRow;
        internal int numberOfPinsPerRow;
        internal ImageView[] pinBgImageArray;
        internal ImageView[] pinAsteriskImageArray;
        /// <summary>
        /// One player per pin for each visual transition. Durations and scale targets are attached
        /// later in ApplyAnimationAttrs; Initialize only creates the players.
        /// </summary>
        internal AnimationPlayer[] selectedAniArray = null;
        internal AnimationPlayer[] normalAniArray = null;
        internal AnimationPlayer[] focusedAniArray = null;
        internal AnimationPlayer[] asteriskShowAniArray = null;
        internal AnimationPlayer[] asteriskHideAniArray = null;
        internal TextLabel pin1LineLabel;
        internal TextLabel pin2LineLabel;

        /// <summary>
        /// Creates an instance of PinField. <br />
        /// Sets the PinField style by using the style parameter. <br />
        /// The supported values are. <br />
        /// C_PINFIELD1Line_White. <br />
        /// C_PINFIELD2Line_White. <br />
        /// If the parameter is not one of the listed options, default will be applied.
        /// </summary>
        /// <param name="style">Control style</param>
        /// <param name="numberOfPinsPerRow">Number of pins per row</param>
        /// <exception cref="ArgumentException">Fails while style doesn't matched with any defined in spec yet</exception>
        public PinField(string style, int numberOfPinsPerRow = 4) : base(style, null)
        {
            // Each supported style builds rows of four pins, so style 1 yields 4 slots and style 2
            // yields 8. Those totals are the cases that the 4 and 8 branches in layout and
            // completion handling test.
            TNLog.D("style = " + style + ", numberOfPinsPerRow = " + numberOfPinsPerRow);
            // The working attribute set has to exist before any Apply method or UpdateAttributes
            // dereferences it.
            if (attributes == null)
            {
                attributes = new Attributes();
            }

            switch (style)
            {
                case "C_PINFIELD1Line_White":
                    Initialize(1, 4);
                    break;
                case "C_PINFIELD2Line_White":
                    Initialize(2, 4);
                    break;
                default:
                    // Any other style string is rejected before Initialize runs, so no views,
                    // timer or handlers are created for it.
                    throw new global::System.ArgumentException(style + "is not supported.");
            }
        }

        /// <summary>
        /// Event handler called when focus changed
        /// </summary>
        public event EventHandler<FocusChangedEventArgs> FocusChangedEvent
        {
            add
            {
                focusChangedHandler += value;
            }
            remove
            {
                focusChangedHandler -= value;
            }
        }

        /// <summary>
        /// Event handler called inputted pin one by one
        /// </summary>
        public event EventHandler<PinInputEventArgs> PinInputEvent
        {
            add
            {
                pinInputHandler += value;
            }
            remove
            {
                pinInputHandler -= value;
            }
        }

        /// <summary>
        /// Event handler called inputted pin completed
        /// </summary>
        public event EventHandler<PinInputCompletedEventArgs> PinInputCompletedEvent
        {
            add
            {
                pinInputCompletedHandler += value;
            }
            remove
            {
                pinInputCompletedHandler -= value;
            }
        }


        /// <summary>
        /// This is used to get pins inputted by use.
        /// </summary>
        /// <returns>The inputted pins.</returns>
        public int[] GetInputtedPins()
        {
            // Returns the live array rather than a copy, with -1 marking empty slots.
            return inputtedPins;
        }

        /// <summary>
        /// This is used to reset pins status.
        /// </summary>
        public void ResetPins()
        {
            // Returns the control to its first-slot state and clears isEventBlock so keys are
            // accepted again. Scales are set directly instead of animated. The first pin gets 1.1
            // when the pad is shown and 1.15 when hidden, matching the Selected and Focused
            // animation ratios. All other pins go back to 1.0.
            TNLog.D("reset pins");
            previousFocusedIndex = 0;
            focusedPinIndex = 0;

            isEventBlock = false;
            if (inputtedPins != null)
            {
                int inputtedPinsCount = inputtedPins.Length;
                for (int i = 0; i < inputtedPinsCount; i++)
                {
                    inputtedPins[i] = -1;
                }
            }

            // With focusedPinIndex at 0, this gives pin 0 its Selected or Focused image and the
            // rest Normal. The asterisk pass then hides every asterisk (scale 0), because no index
            // is below 0.
            ApplyPinBgImageAttrs();
            ApplyPinAsteriskImageAttrs();

            bool state = CheckNumberPadState();
            int pinBgImageArrayCount = pinBgImageArray.Length;
            for (int i = 0; i < pinBgImageArrayCount; i++)
            {
                if (i == 0)
                {
                    if (state == true)
                    {
                        pinBgImageArray[i].ScaleX = 1.1f;
                        pinBgImageArray[i].ScaleY = 1.1f;
                    }
                    else
                    {
                        pinBgImageArray[i].ScaleX = 1.15f;
                        pinBgImageArray[i].ScaleY = 1.15f;
                    }
                }
                else
                {
                    pinBgImageArray[i].ScaleX = 1.0f;
                    pinBgImageArray[i].ScaleY = 1.0f;
                }
            }
        }

        /// <summary>
        /// This is used to set first line text.
        /// </summary>
        /// <value>value is type of string.</value>
        public string Pin1LineText
        {
            // Setting the text re-runs layout, because the label height is re-measured from its
            // text and the rows are stacked below it.
            set
            {
                if (pin1LineLabel != null)
                {
                    pin1LineLabel.Text = value;
                }
                UpdateComponentsPosition();
            }
        }

        /// <summary>
        /// This is used to set second line text.
        /// </summary>
        /// <value>value is type of string.</value>
        public string Pin2LineText
        {
            set
            {
                if (pin2LineLabel != null)
                {
                    pin2LineLabel.Text = value;
                }
                UpdateComponentsPosition();
            }
        }

        /// <summary>
        /// This is used to set first line text property.
        /// </summary>
        /// <value>value is type of TextAttributes.</value>
        public TextAttributes Pin1LineTextProperty
        {
            get => pin1LineProperty;
            set
            {
                pin1LineProperty = value;
                // Pushes the new properties onto the label immediately. When no first-line label
                // exists, the value is only stored.
                ApplyAttributes(pin1LineLabel, pin1LineProperty);
            }
        }

        /// <summary>
        /// This is used to set second line text property.
        /// </summary>
        /// <value>value is type of TextAttributes.</value>
        public TextAttributes Pin2LineTextProperty
        {
            get => pin2LineProperty;
            set
            {
                pin2LineProperty = value;
                ApplyAttributes(pin2LineLabel, pin2LineProperty);
            }
        }

        /// <summary>
        /// See <see cref="Tizen.TV.NUI.Control.OnFocusGained"/>.
        /// </summary>
        public override void OnFocusGained()
        {
            // Gives the current slot the Focused image and plays its focus animation, then reports
            // the previous and current indices to listeners. The timer starts unless focus came
            // from an Up press. The More key is grabbed exclusively so the window-level handler
            // receives it while this control has focus.
            TNLog.I("on focus gained, isPinGainedFocusFromUpPress = " + isPinGainedFocusFromUpPress);

            UpdateFocusedPinBetweenNormalAndFocused(true);
            SendFocusChangeEvent();

            if (!isPinGainedFocusFromUpPress)
            {
                if (timer != null)
                {
                    timer.Start();
                }
            }
            isPinGainedFocusFromUpPress = false;

            TVWindow.GrabKey(Window.Instance, "XF86More", TVKeyGrabModes.Exclusive);
        }

        /// <summary>
        /// See <see cref="Tizen.TV.NUI.Control.OnFocusLost"/>.
        /// </summary>
        public override void OnFocusLost()
        {
            // Stopping the timer keeps the number pad from launching after focus has already moved
            // away. The pin images are not reverted here.
            TNLog.I("on focus lost");
            if (timer != null)
            {
                timer.Stop();
            }

            TVWindow.UnGrabKey(Window.Instance, "XF86More", TVKeyGrabModes.Exclusive);
        }

        /// <summary>
        /// See <see cref="Tizen.TV.NUI.Control.OnUpdate(Control.Attributes attrs)"/>.
        /// </summary>
        protected override void OnUpdate(Control.Attributes attrs)
        {
            // Only this control's own Attributes type is accepted. Any other Control.Attributes is
            // ignored, so no views change.
            Attributes dstAttrs = attrs as Attributes;

            if (dstAttrs != null)
            {
                UpdateAttributes(dstAttrs);
                ApplyComponents();
            }
        }

        /// <summary>
        /// See <see cref="Tizen.NUI.BaseComponents.View.Dispose(DisposeTypes type)"/>.
        /// </summary>
        protected override void Dispose(DisposeTypes type)
        {
            // Teardown order matters. The pad is hidden and the key grab released first. The timer
            // is unhooked and stopped before the views go, so a pending tick cannot relaunch the
            // pad. Animation players and images are then released child-first, and the Vconf
            // subscription is dropped last. Only an explicit dispose runs this cleanup; other
            // dispose types go straight to the base.
            if (disposed)
            {
                return;
            }

            if (type == DisposeTypes.Explicit)
            {
                HideNumberPad();
                TVWindow.UnGrabKey(Window.Instance, "XF86More", TVKeyGrabModes.Exclusive);

                Window.Instance.KeyEvent -= OnKeyEventFromWindow;

                if (timer != null)
                {
                    timer.Tick -= OnTimerTick;
                    timer.Stop();
                    timer.Dispose();
                    timer = null;
                }

                DisposeArray();
                DisposeOthers();

                KeyEvent -= OnKeyEvent;
                Vconf.IgnoreKeyChanged(numberPadKeyValue, NumberPadStateVConfCB);
            }

            base.Dispose(type);
        }

        private void DisposeArray()
        {
            DisposeArray1();
            DisposeArray2();
        }

        /// <summary>
        /// Each player is stopped with Cancel before disposal, and both entries and arrays are
        /// nulled, so a second call finds nothing to release.
        /// </summary>
        private void DisposeArray1()
        {
            if (normalAniArray != null)
            {
                int normalAniArrayCount = normalAniArray.Length;
                for (int i = 0; i < normalAniArrayCount; i++)
                {
                    if (normalAniArray[i] != null)
                    {
                        normalAniArray[i].Stop(AnimationPlayer.EndActions.Cancel);
                        normalAniArray[i].Dispose();
                        normalAniArray[i] = null;
                    }
                }
                normalAniArray = null;
            }

            if (focusedAniArray != null)
            {
                int focusedAniArrayCount = focusedAniArray.Length;
                for (int i = 0; i < focusedAniArrayCount; i++)
                {
                    if (focusedAniArray[i] != null)
                    {
                        focusedAniArray[i].Stop(AnimationPlayer.EndActions.Cancel);
                        focusedAniArray[i].Dispose();
                        focusedAniArray[i] = null;
                    }
                }
                focusedAniArray = null;
            }

            if (selectedAniArray != null)
            {
                int selectedAniArrayCount = selectedAniArray.Length;
                for (int i = 0; i < selectedAniArrayCount; i++)
                {
                    if (selectedAniArray[i] != null)
                    {
                        selectedAniArray[i].Stop(AnimationPlayer.EndActions.Cancel);
                        selectedAniArray[i].Dispose();
                        selectedAniArray[i] = null;
                    }
                }
                selectedAniArray = null;
            }
        }

        private void DisposeArray2()
        {
            if (asteriskShowAniArray != null)
            {
                int asteriskShowAniArrayCount = asteriskShowAniArray.Length;
                for (int i = 0; i < asteriskShowAniArrayCount; i++)
                {
                    if (asteriskShowAniArray[i] != null)
                    {
                        asteriskShowAniArray[i].Stop(AnimationPlayer.EndActions.Cancel);
                        asteriskShowAniArray[i].Dispose();
                        asteriskShowAniArray[i] = null;
                    }
                }
                asteriskShowAniArray = null;
            }

            if (asteriskHideAniArray != null)
            {
                int asteriskHideAniArrayCount = asteriskHideAniArray.Length;
                for (int i = 0; i < asteriskHideAniArrayCount; i++)
                {
                    if (asteriskHideAniArray[i] != null)
                    {
                        asteriskHideAniArray[i].Stop(AnimationPlayer.EndActions.Cancel);
                        asteriskHideAniArray[i].Dispose();
                        asteriskHideAniArray[i] = null;
                    }
                }
                asteriskHideAniArray = null;
            }

            // Asterisks are removed from their background images, so this block must run before
            // the background block below nulls pinBgImageArray.
            if (pinAsteriskImageArray != null)
            {
                int pinAsteriskImageArrayCount = pinAsteriskImageArray.Length;
                for (int i = 0; i < pinAsteriskImageArrayCount; i++)
                {
                    if (pinAsteriskImageArray[i] != null)
                    {
                        pinBgImageArray[i].Remove(pinAsteriskImageArray[i]);
                        pinAsteriskImageArray[i].Dispose();
                        pinAsteriskImageArray[i] = null;
                    }
                }
                pinAsteriskImageArray = null;
            }

            if (pinBgImageArray != null)
            {
                int pinBgImageArrayCount = pinBgImageArray.Length;
                for (int i = 0; i < pinBgImageArrayCount; i++)
                {
                    if (pinBgImageArray[i] != null)
                    {
                        containerView.Remove(pinBgImageArray[i]);
                        pinBgImageArray[i].Dispose();
                        pinBgImageArray[i] = null;
                    }
                }
                pinBgImageArray = null;
            }
        }

        /// <summary>
        /// Each label and row view is detached from its parent before disposal. containerView goes
        /// last because the row views and labels are its children.
        /// </summary>
        private void DisposeOthers()
        {
            if (pin1LineLabel != null)
            {
                pin1LineView.Remove(pin1LineLabel);
                pin1LineLabel.Dispose();
                pin1LineLabel = null;
            }

            if (pin1LineView != null)
            {
                containerView.Remove(pin1LineView);
                pin1LineView.Dispose();
                pin1LineView = null;
            }

            if (pin2LineLabel != null)
            {
                pin2LineView.Remove(pin2LineLabel);
                pin2LineLabel.Dispose();
                pin2LineLabel = null;
            }

            if (pin2LineView != null)
            {
                containerView.Remove(pin2LineView);
                pin2LineView.Dispose();
                pin2LineView = null;
            }

            if (containerView != null)
            {
                Remove(containerView);
                containerView.Dispose();
                containerView = null;
            }
        }

        /// <summary>
        /// Asks a separate application to show a numeric pad, passing NUM_PIN as the type and skip
        /// for tts. launch_mode is added only for the More-key path. A LaunchRejectedException is
        /// logged and swallowed; other exceptions from the launch propagate to the caller.
        /// </summary>
        private void ShowNumberPad(string keyName = "")
        {
            try
            {
                AppControl appControl = new AppControl();
                appControl.ApplicationId = "org.tizen.function-osd";
                if (appControl != null)
                {
                    appControl.ExtraData?.Add("type", "NUM_PIN");
                    appControl.ExtraData?.Add("tts", "skip");
                    if (keyName == MOREKEY)
                    {
                        TNLog.I("keyName = more_key");
                        appControl.ExtraData?.Add("launch_mode", keyName);
                    }
                    AppControl.SendLaunchRequest(appControl);
                }
                TNLog.I("show number pad");
            }
            catch (LaunchRejectedException e)
            {
                TNLog.E("Applications.Exceptions.LaunchRejectedException = " + e);
            }
        }

        /// <summary>
        /// Uses the same target application as ShowNumberPad but sends only a hide command.
        /// Rejection is logged and ignored, so Dispose continues even when the pad app refuses.
        /// </summary>
        private void HideNumberPad()
        {
            try
            {
                AppControl appControl = new AppControl();
                appControl.ApplicationId = "org.tizen.function-osd";
                if (appControl != null)
                {
                    appControl.ExtraData?.Add("cmd", "hide");

                    AppControl.SendLaunchRequest(appControl);
                }

                TNLog.I("hide number pad");
            }
            catch (LaunchRejectedException e)
            {
                TNLog.E("Applications.Exceptions.LaunchRejectedException = " + e);
            }
        }

        /// <summary>
        /// Builds the tree this → containerView (842 wide, centered) → one label plus one 842×120
        /// row view per row → one background image per pin → one asterisk image inside it. It also
        /// wires the timer, both key handlers and the Vconf callback.
        /// </summary>
        private void Initialize(int numberOfRow, int numberOfPinsPerRow)
        {
            TNLog.D("initial components, numberOfRow = " + numberOfRow + ", numberOfPinsPerRow = " + numberOfPinsPerRow);
            this.numberOfRow = numberOfRow;
            // A zero or negative per-row count falls back to 4.
            if (numberOfPinsPerRow <= 0)
            {
                numberOfPinsPerRow = 4;
            }
            this.numberOfPinsPerRow = numberOfPinsPerRow;
            previousFocusedIndex = 0;
            focusedPinIndex = 0;

            Focusable = true;
            isEventBlock = false;
            Name = "PinField";
            isPinGainedFocusFromUpPress = false;

            // The interval is in milliseconds, so focus must rest here for 200 ms before
            // OnTimerTick opens the pad.
            timer = new Timer(200);
            timer.Tick += OnTimerTick;

            containerView = new View()
            {
                SizeWidth = 842,
                PositionUsesPivotPoint = true,
                ParentOrigin = ParentOrigin.Center,
                PivotPoint = PivotPoint.Center,
            };
            // The control gets the same width as its container, so layout width and drawn width
            // agree.
            SizeWidth = 842;
            Add(containerView);
            containerView.RaiseToTop();

            if (numberOfRow == 1)
            {
                pin1LineLabel = new TextLabel()
                {
                    Position = new Position(0, 0, 0),
                    SizeWidth = 842,
                    PositionUsesPivotPoint = true,
                    ParentOrigin = ParentOrigin.TopCenter,
                    PivotPoint = PivotPoint.TopCenter,
                    MultiLine = true,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    MatchSystemLanguageDirection = true,
                };
                containerView.Add(pin1LineLabel);

                pin1LineView = new View()
                {
                    PositionUsesPivotPoint = true,
                    Size2D = new Size2D(842, 120),
                    ParentOrigin = ParentOrigin.TopCenter,
                    PivotPoint = PivotPoint.TopCenter,
                };
                containerView.Add(pin1LineView);
                pin1LineView.RaiseToTop();
            }
            else if (numberOfRow == 2)
            {
                pin1LineLabel = new TextLabel()
                {
                    Position = new Position(0, 0, 0),
                    SizeWidth = 842,
                    PositionUsesPivotPoint = true,
                    ParentOrigin = ParentOrigin.TopCenter,
                    PivotPoint = PivotPoint.TopCenter,
                    MultiLine = true,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    MatchSystemLanguageDirection = true,
                };
                containerView.Add(pin1LineLabel);

                pin1LineView = new View()
                {
                    PositionUsesPivotPoint = true,
                    Size2D = new Size2D(842, 120),
                    ParentOrigin = ParentOrigin.TopCenter,
                    PivotPoint = PivotPoint.TopCenter,
                };
                containerView.Add(pin1LineView);
                pin1LineView.RaiseToTop();

                pin2LineLabel = new TextLabel()
                {
                    Position = new Position(0, 0, 0),
                    SizeWidth = 842,
                    PositionUsesPivotPoint = true,
                    ParentOrigin = ParentOrigin.TopCenter,
                    PivotPoint = PivotPoint.TopCenter,
                    MultiLine = true,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    MatchSystemLanguageDirection = true,
                };
                containerView.Add(pin2LineLabel);

                pin2LineView = new View()
                {
                    PositionUsesPivotPoint = true,
                    Size2D = new Size2D(842, 120),
                    ParentOrigin = ParentOrigin.TopCenter,
                    PivotPoint = PivotPoint.TopCenter,
                };
                containerView.Add(pin2LineView);
                pin2LineView.RaiseToTop();
            }

            // For example, 2 rows × 4 pins gives 8 slots, and every parallel array is created with
            // that length.
            int pinBgImageArrayCount = this.numberOfRow * this.numberOfPinsPerRow;
            inputtedPins = new int[pinBgImageArrayCount];
            pinBgImageArray = new ImageView[pinBgImageArrayCount];
            pinAsteriskImageArray = new ImageView[pinBgImageArrayCount];
            normalAniArray = new AnimationPlayer[pinBgImageArrayCount];
            focusedAniArray = new AnimationPlayer[pinBgImageArrayCount];
            selectedAniArray = new AnimationPlayer[pinBgImageArrayCount];
            asteriskShowAniArray = new AnimationPlayer[pinBgImageArrayCount];
            asteriskHideAniArray = new AnimationPlayer[pinBgImageArrayCount];

            for (int i = 0; i < pinBgImageArrayCount; i++)
            {
                inputtedPins[i] = -1;

                pinBgImageArray[i] = new ImageView()
                {
                    PositionUsesPivotPoint = true,
                    ParentOrigin = ParentOrigin.Center,
                    PivotPoint = PivotPoint.Center,
                };
                // Slots 0–3 go into the first row view and slots 4 and above into the second. With
                // two rows of four, indices 4–7 form the second row.
                if (i < 4)
                {
                    pin1LineView.Add(pinBgImageArray[i]);
                }
                else
                {
                    pin2LineView.Add(pinBgImageArray[i]);
                }
                pinBgImageArray[i].RaiseToTop();

                pinAsteriskImageArray[i] = new ImageView()
                {
                    PositionUsesPivotPoint = true,
                    ParentOrigin = ParentOrigin.Center,
                    PivotPoint = PivotPoint.Center,
                };
                pinBgImageArray[i].Add(pinAsteriskImageArray[i]);
                pinAsteriskImageArray[i].RaiseToTop();

                normalAniArray[i] = new AnimationPlayer(AnimatorType.NUIAnimator);
                focusedAniArray[i] = new AnimationPlayer(AnimatorType.NUIAnimator);
                selectedAniArray[i] = new AnimationPlayer(AnimatorType.NUIAnimator);
                asteriskShowAniArray[i] = new AnimationPlayer(AnimatorType.NUIAnimator);
                asteriskHideAniArray[i] = new AnimationPlayer(AnimatorType.NUIAnimator);
            }

            // The initial line text properties follow the current system enlarge and high-contrast
            // settings. ApplyPin1TextAttrs and ApplyPin2TextAttrs replace them once styles arrive.
            bool enlargeState = SystemProperty.Instance.Enlarge;
            bool highContrastState = SystemProperty.Instance.HighContrast;
            pin1LineProperty = FontStyle.GetAttribute("R_BLACKTEXT_BODY1", "Normal", enlargeState, EnlargeType.TextOnly, highContrastState);
            pin2LineProperty = FontStyle.GetAttribute("R_BLACKTEXT_BODY1", "Normal", enlargeState, EnlargeType.TextOnly, highContrastState);

            // The window handler catches the More key, the control handler takes digits and
            // navigation, and the Vconf callback redraws when the pad shows or hides. Dispose
            // removes all three subscriptions.
            Window.Instance.KeyEvent += OnKeyEventFromWindow;
            KeyEvent += OnKeyEvent;

            Vconf.NotifyKeyChanged(numberPadKeyValue, NumberPadStateVConfCB, IntPtr.Zero);
        }

        /// <summary>
        /// Merges incoming attributes into the working copy, skipping null fields. Arrays are
        /// copied with Array.Clone, which is shallow, so the new array still shares its element
        /// objects with the caller.
        /// </summary>
        private void UpdateAttributes(Attributes attrs)
        {
            TNLog.D("update Attributes");
            if (attrs == null)
            {
                return;
            }

            if (attrs.PinBgImageAttrs != null)
            {
                attributes.PinBgImageAttrs = attrs.PinBgImageAttrs.Clone() as ImageAttributes[];
            }

            if (attrs.PinAsteriskImageAttrs != null)
            {
                attributes.PinAsteriskImageAttrs = attrs.PinAsteriskImageAttrs.Clone() as ImageAttributes[];
            }

            if (attrs.PinPosition != null)
            {
                attributes.PinPosition = attrs.PinPosition.Clone() as Position[];
            }

            if (attrs.Pin1LineTextAttrs != null)
            {
                attributes.Pin1LineTextAttrs = attrs.Pin1LineTextAttrs.Clone() as TextAttributes;
            }

            if (attrs.Pin2LineTextAttrs != null)
            {
                attributes.Pin2LineTextAttrs = attrs.Pin2LineTextAttrs.Clone() as TextAttributes;
            }

            if (attrs.containViewAttrs != null)
            {
                attributes.containViewAttrs = attrs.containViewAttrs.Clone();
            }

            if (attrs.pinHeight != null)
            {
                attributes.pinHeight = attrs.pinHeight;
            }

            if (attrs.pinAreaHeight != null)
            {
                attributes.pinAreaHeight = attrs.pinAreaHeight;
            }

            if (attrs.enlargeState != null)
            {
                attributes.enlargeState = attrs.enlargeState;
            }

            if (attrs.highContrastState != null)
            {
                attributes.highContrastState = attrs.highContrastState;
            }

            if (attrs.textStyle != null)
            {
                attributes.textStyle = attrs.textStyle;
            }

            // Animation settings are rebuilt on every update regardless of what the caller passed.
            // The scale targets are normal 1.0, focused 1.15, selected 1.1, asterisk show 1.0 and
            // asterisk hide 0.0. ResetPins sets the same values directly.
            attributes.AnimationAttrs = new AnimationAttributes()
            {
                NormalAniDuration = (uint)Constants.DURATION_20FRAME,
                NormalAniScaleRatio = 1.0f,
                FocusedAniDuration = (uint)Constants.DURATION_20FRAME,
                FocusedAniScaleRatio = 1.15f,
                SelectedAniDuration = (uint)Constants.DURATION_20FRAME,
                SelectedAniScaleRatio = 1.1f,
                ShowAsteriskAniDuration = (uint)Constants.DURATION_20FRAME,
                ShowAsteriskAniScaleRatio = 1.0f,
                HideAsteriskAniDuration = (uint)Constants.DURATION_20FRAME,
                HideAsteriskAniScaleRatio = 0.0f,
            };
        }

        /// <summary>
        /// Text attributes are applied before pin positions, because ApplyPinPositionAttrs ends
        /// with a layout pass that measures the labels. Images come next, and animations last.
        /// </summary>
        private void ApplyComponents()
        {
            TNLog.D("apply components");
            ApplyContainerViewAttrs();
            ApplyPin1TextAttrs();
            ApplyPin2TextAttrs();
            ApplyPinPositionAttrs();
            ApplyPinBgImageAttrs();
            ApplyPinAsteriskImageAttrs();
            ApplyAnimationAttrs();
        }

        /// <summary>
        /// Gives every pin's five players a duration and a single scale target. Background players
        /// animate the pin image and asterisk players animate the asterisk image. The focus
        /// animation uses an elastic curve, the normal animation an ease-out curve, and the rest a
        /// basic curve.
        /// </summary>
        private void ApplyAnimationAttrs()
        {
            if (attributes.AnimationAttrs == null)
            {
                return;
            }

            TNLog.D("apply animation");

            int pinBgImageArrayCount = pinBgImageArray.Length;
            for (int i = 0; i < pinBgImageArrayCount; i++)
            {
                if (attributes.AnimationAttrs.NormalAniDuration != null)
                {
                    int dur = (int)attributes.AnimationAttrs.NormalAniDuration;
                    normalAniArray[i].Duration = dur;
                }

                if (attributes.AnimationAttrs.NormalAniScaleRatio != null)
                {
                    float s = (float)attributes.AnimationAttrs.NormalAniScaleRatio;
                    normalAniArray[i].AnimateTo(pinBgImageArray[i], "Scale", new Vector3(s, s, 0), AnimationCurve.Out);
                }

                if (attributes.AnimationAttrs.FocusedAniDuration != null)
                {
                    int dur = (int)attributes.AnimationAttrs.FocusedAniDuration;
                    focusedAniArray[i].Duration = dur;
                }

                if (attributes.AnimationAttrs.FocusedAniScaleRatio != null)
                {
                    float s = (float)attributes.AnimationAttrs.FocusedAniScaleRatio;
                    focusedAniArray[i].AnimateTo(pinBgImageArray[i], "Scale", new Vector3(s, s, 0), AnimationCurve.Elastic);
                }

                if (attributes.AnimationAttrs.SelectedAniDuration != null)
                {
                    int dur = (int)attributes.AnimationAttrs.SelectedAniDuration;
                    selectedAniArray[i].Duration = dur;
                }

                if (attributes.AnimationAttrs.SelectedAniScaleRatio != null)
                {
                    float s = (float)attributes.AnimationAttrs.SelectedAniScaleRatio;
                    selectedAniArray[i].AnimateTo(pinBgImageArray[i], "Scale", new Vector3(s, s, 0), AnimationCurve.Basic);
                }

                if (attributes.AnimationAttrs.ShowAsteriskAniDuration != null)
                {
                    int dur = (int)attributes.AnimationAttrs.ShowAsteriskAniDuration;
                    asteriskShowAniArray[i].Duration = dur;
                }

                if (attributes.AnimationAttrs.ShowAsteriskAniScaleRatio != null)
                {
                    float s = (float)attributes.AnimationAttrs.ShowAsteriskAniScaleRatio;
                    asteriskShowAniArray[i].AnimateTo(pinAsteriskImageArray[i], "Scale", new Vector3(s, s, 0), AnimationCurve.Basic);
                }

                if (attributes.AnimationAttrs.HideAsteriskAniDuration != null)
                {
                    int dur = (int)attributes.AnimationAttrs.HideAsteriskAniDuration;
                    asteriskHideAniArray[i].Duration = dur;
                }

                if (attributes.AnimationAttrs.HideAsteriskAniScaleRatio != null)
                {
                    float s = (float)attributes.AnimationAttrs.HideAsteriskAniScaleRatio;
                    asteriskHideAniArray[i].AnimateTo(pinAsteriskImageArray[i], "Scale", new Vector3(s, s, 0), AnimationCurve.Basic);
                }
            }
        }

        /// <summary>
        /// Size is truncated to whole pixels. Only the vertical offset is written; horizontal
        /// placement comes from the centered parent origin and pivot set in Initialize.
        /// </summary>
        private void ApplyContainerViewAttrs()
        {
            if (attributes.containViewAttrs == null)
            {
                return;
            }

            TNLog.D("apply containerView");

            if (attributes.containViewAttrs.Size != null)
            {
                int width = (int)attributes.containViewAttrs.Size.Width;
                int height = (int)attributes.containViewAttrs.Size.Height;
                containerView.Size2D = new Size2D(width, height);
            }

            if (attributes.containViewAttrs.Position != null)
            {
                float x = attributes.containViewAttrs.Position.X;
                float y = attributes.containViewAttrs.Position.Y;
                containerView.PositionY = y;
            }
        }

        /// <summary>
        /// The focused slot shows the Selected look while the pad is shown (Vconf value 1) and the
        /// Focused look otherwise. Every other slot shows Normal. The Vconf key is read again on
        /// each call.
        /// </summary>
        private void ApplyPinBgImageAttrs()
        {
            if (attributes.PinBgImageAttrs == null || pinBgImageArray == null)
            {
                return;
            }

            bool state = CheckNumberPadState();
            int pinBgImageArrayCount = pinBgImageArray.Length;
            TNLog.D("apply pinBgImage, count = " + pinBgImageArrayCount);
            for (int i = 0; i < pinBgImageArrayCount; i++)
            {
                if (i == focusedPinIndex)
                {
                    if (state == true)
                    {
                        UpdatePinBgImageBetweenStates(i, StateType.Selected);
                    }
                    else
                    {
                        UpdatePinBgImageBetweenStates(i, StateType.Focused);
                    }
                }
                else
                {
                    UpdatePinBgImageBetweenStates(i, StateType.Normal);
                }
            }
        }

        /// <summary>
        /// Decides visibility from focusedPinIndex alone, using the normal asterisk image
        /// throughout. With 4 pins and focus at 2, asterisks 0 and 1 show and 2 and 3 stay hidden.
        /// With focus on the last slot (3), all four show.
        /// </summary>
        private void ApplyPinAsteriskImageAttrs()
        {
            if (attributes.PinAsteriskImageAttrs == null)
            {
                return;
            }

            int pinAsteriskImageArrayCount = pinAsteriskImageArray.Length;
            TNLog.D("apply pinAsterishImage, count = " + pinAsteriskImageArrayCount);
            for (int i = 0; i < pinAsteriskImageArrayCount; i++)
            {
                if (focusedPinIndex == (pinAsteriskImageArrayCount - 1))
                {
                    UpdatePinAsteriskImageBetweenNormalAndFocused(i, false, true);
                }
                else
                {
                    if (i < focusedPinIndex)
                    {
                        UpdatePinAsteriskImageBetweenNormalAndFocused(i, false, true);
                    }
                    else
                    {
                        UpdatePinAsteriskImageBetweenNormalAndFocused(i, false, false);
                    }
                }
            }
        }

        /// <summary>
        /// PinPosition is read by pin index and must have an entry for every slot. Null entries
        /// leave that pin where it is. The layout pass that follows resets every pin's Y to 0
        /// inside its row view, so only the X values keep effect.
        /// </summary>
        private void ApplyPinPositionAttrs()
        {
            if (attributes.PinPosition == null)
            {
                return;
            }

            int pinBgImageArrayCount = pinBgImageArray.Length;
            TNLog.D("count = " + pinBgImageArrayCount);
            for (int i = 0; i < pinBgImageArrayCount; i++)
            {
                if (attributes.PinPosition[i] != null)
                {
                    float x = attributes.PinPosition[i].X;
                    float y = attributes.PinPosition[i].Y;
                    pinBgImageArray[i].Position = new Position(x, y, 0);
                }
            }

            UpdateComponentsPosition();
        }

        /// <summary>
        /// Applies the configured position, then rebuilds the font properties from textStyle with
        /// the enlarge and high-contrast flags. Null flags count as false, and a null style is
        /// passed as string.Empty.
        /// </summary>
        private void ApplyPin1TextAttrs()
        {
            if (attributes.Pin1LineTextAttrs == null ||
                pin1LineLabel == null)
            {
                return;
            }

            if (attributes.Pin1LineTextAttrs.Size != null)
            {
                float width = attributes.Pin1LineTextAttrs.Size.Width;
            }

            if (attributes.Pin1LineTextAttrs.Position != null)
            {
                float x = attributes.Pin1LineTextAttrs.Position.X;
                float y = attributes.Pin1LineTextAttrs.Position.Y;
                pin1LineLabel.Position = new Position(x, y, 0);
            }

            bool enlargeState = false;
            if (attributes.enlargeState != null)
            {
                enlargeState = (bool)attributes.enlargeState;
            }
            bool highContrastState = false;
            if (attributes.highContrastState != null)
            {
                highContrastState = (bool)attributes.highContrastState;
            }
            string styleValue = string.Empty;
            if (attributes.textStyle != null)
            {
                styleValue = attributes.textStyle;
            }
            TNLog.I("style = " + styleValue + ", enlargeState = " + enlargeState + ", highContrastState = " + highContrastState);
            pin1LineProperty = FontStyle.GetAttribute(styleValue, "Normal", enlargeState, EnlargeType.TextOnly, highContrastState);
            ApplyAttributes(pin1LineLabel, pin1LineProperty);
        }

        /// <summary>
        /// Unlike the first line, no position is applied here; the second label's Y is computed by
        /// UpdateComponentsPositionFor2Line.
        /// </summary>
        private void ApplyPin2TextAttrs()
        {
            if (attributes.Pin2LineTextAttrs == null ||
                pin2LineLabel == null)
            {
                return;
            }

            bool enlargeState = false;
            if (attributes.enlargeState != null)
            {
                enlargeState = (bool)attributes.enlargeState;
            }
            bool highContrastState = false;
            if (attributes.highContrastState != null)
            {
                highContrastState = (bool)attributes.highContrastState;
            }
            string styleValue = string.Empty;
            if (attributes.textStyle != null)
            {
                styleValue = attributes.textStyle;
            }
            TNLog.I("style = " + styleValue + ", enlargeState = " + enlargeState + ", highContrastState = " + highContrastState);
            pin2LineProperty = FontStyle.GetAttribute(styleValue, "Normal", enlargeState, EnlargeType.TextOnly, highContrastState);
            ApplyAttributes(pin2LineLabel, pin2LineProperty);
        }

        /// <summary>
        /// OnKeyEvent has already cleared the slot at the current index. The index then steps back
        /// one and stays at 0 when already there. From 0 nothing changes position, so no asterisk
        /// animation plays, but backgrounds redraw and the focus animation plays again.
        /// </summary>
        private void UpdatePinByBackSpaceKeyInput()
        {
            TNLog.D("update pins, focusedPinIndex = " + focusedPinIndex);
            previousFocusedIndex = focusedPinIndex;
            if (focusedPinIndex > 0)
            {
                focusedPinIndex--;
            }

            UpdatePinComponentStateByKeyInput();
            SendFocusChangeEvent();
        }

        /// <summary>
        /// The per-pin event arguments capture the index and digit before the index advances.
        /// Events fire only after the redraw, in the order focus change, per-pin input, then
        /// completion.
        /// </summary>
        private void UpdatePinByNumberKeyInput()
        {
            if (attributes == null)
            {
                return;
            }

            TNLog.I("update pins, focusedPinIndex = " + focusedPinIndex);
            previousFocusedIndex = focusedPinIndex;

            PinInputEventArgs pinInputEventArgs = new PinInputEventArgs();
            pinInputEventArgs.NumberOfPins = pinBgImageArray.Length;
            pinInputEventArgs.NumberOfPinsPerRow = numberOfPinsPerRow;
            pinInputEventArgs.PinIndex = focusedPinIndex;
            pinInputEventArgs.PinNumber = inputtedPins[focusedPinIndex];

            PinInputCompletedEventArgs pinInputCompletedEventArgs = null;
            int pinBgImageArrayCount = pinBgImageArray.Length;
            // The index stops at the last slot, so the final digit leaves previous and current
            // both on the last pin. The redraw then takes its show-last-asterisk branch.
            if (focusedPinIndex < pinBgImageArrayCount - 1)
            {
                focusedPinIndex++;
            }
            else if (focusedPinIndex == pinBgImageArrayCount - 1)
            {
                // Blocking keys here freezes the entry until ResetPins. Completion arguments are
                // built only on this last-slot path.
                isEventBlock = true;
                pinInputCompletedEventArgs = new PinInputCompletedEventArgs();
                // A single row of 4 has nothing to compare against, so correctness is reported as
                // null.
                if (pinBgImageArrayCount == 4)
                {
                    pinInputCompletedEventArgs.numberOfRows = 1;
                    pinInputCompletedEventArgs.numberOftotalPins = pinBgImageArrayCount;
                    pinInputCompletedEventArgs.inputtedPins = GetInputtedPins();
                    pinInputCompletedEventArgs.AreInputtedPinsCorrect = null;
                }
                else if (pinBgImageArrayCount == 8)
                {
                    // With two rows, the first four digits are checked against the last four, as
                    // an entry-and-confirm pair. For example, 1234 then 1234 gives true, and 1234
                    // then 1235 gives false.
                    int[] firstPinArray = new int[4];
                    for (int i = 0; i < 4; i++)
                    {
                        firstPinArray[i] = inputtedPins[i];
                        TNLog.I("i = " + i + ", firstPins copied");
                    }
                    int[] secondPinArray = new int[4];
                    for (int i = 0; i < 4; i++)
                    {
                        secondPinArray[i] = inputtedPins[4 + i];
                        TNLog.I("i = " + i + ", secondPins copied");
                    }

                    pinInputCompletedEventArgs.numberOfRows = 2;
                    pinInputCompletedEventArgs.numberOftotalPins = pinBgImageArrayCount;
                    pinInputCompletedEventArgs.inputtedPins = GetInputtedPins();

                    if (IsSequenceEqual(firstPinArray, secondPinArray))
                    {
                        pinInputCompletedEventArgs.AreInputtedPinsCorrect = true;
                    }
                    else
                    {
                        pinInputCompletedEventArgs.AreInputtedPinsCorrect = false;
                    }
                }
            }

            UpdatePinComponentStateByKeyInput();

            SendFocusChangeEvent();
            OnPinInputEvent(this, pinInputEventArgs);
            if (pinInputCompletedEventArgs != null)
            {
                OnPinInputCompletedEvent(this, pinInputCompletedEventArgs);
            }
        }

        /// <summary>
        /// Redraws after a key press. Moving forward from 1 to 2, asterisk 1 is first set hidden
        /// and then its show animation grows it to 1.0. Moving back from 2 to 1, asterisks 0–1 are
        /// set shown and the hide animation shrinks asterisk 1 to 0. The new slot plays its
        /// Selected or Focused animation and the old slot plays Normal.
        /// </summary>
        private void UpdatePinComponentStateByKeyInput()
        {
            bool state = CheckNumberPadState();
            int pinBgImageArrayCount = pinBgImageArray.Length;
            if (pinBgImageArrayCount <= 0)
            {
                return;
            }

            // After the last digit, only that asterisk animates in; backgrounds and focus
            // animations are left as they are.
            if (previousFocusedIndex == pinBgImageArrayCount - 1 && focusedPinIndex == pinBgImageArrayCount - 1)
            {
                PlayShowAnimationOnAsteriskImage(focusedPinIndex);
            }
            else
            {
                for (int i = 0; i < pinBgImageArrayCount; i++)
                {
                    if (i == focusedPinIndex)
                    {
                        if (state == true)
                        {
                            UpdatePinBgImageBetweenStates(i, StateType.Selected);
                        }
                        else
                        {
                            UpdatePinBgImageBetweenStates(i, StateType.Focused);
                        }
                    }
                    else
                    {
                        UpdatePinBgImageBetweenStates(i, StateType.Normal);
                    }

                    if (previousFocusedIndex < focusedPinIndex)
                    {
                        if (i < previousFocusedIndex)
                        {
                            UpdatePinAsteriskImageBetweenNormalAndFocused(i, false, true);
                        }
                        else
                        {
                            UpdatePinAsteriskImageBetweenNormalAndFocused(i, false, false);
                        }
                    }
                    else if (previousFocusedIndex > focusedPinIndex)
                    {
                        if (i <= focusedPinIndex)
                        {
                            UpdatePinAsteriskImageBetweenNormalAndFocused(i, false, true);
                        }
                        else
                        {
                            UpdatePinAsteriskImageBetweenNormalAndFocused(i, false, false);
                        }
                    }
                }

                if (state)
                {
                    PlaySelectedAnimation();
                }
                else
                {
                    PlayFocusedAnimation();
                }

                if (previousFocusedIndex < focusedPinIndex)
                {
                    PlayShowAnimationOnAsteriskImage(previousFocusedIndex);
                }
                else if (previousFocusedIndex > focusedPinIndex)
                {
                    PlayHideAnimationOnAsteriskImage(focusedPinIndex);
                }
            }
        }

        /// <summary>
        /// Both indices must be valid pin indexes. The normal animation on the old slot is skipped
        /// when the index did not move, so a single slot does not get two competing scale
        /// animations.
        /// </summary>
        private void PlaySelectedAnimation()
        {
            TNLog.D("previousFocusedPinIndex = " + previousFocusedIndex + ", focusedPinIndex = " + focusedPinIndex);
            selectedAniArray[focusedPinIndex].Play();
            if (focusedPinIndex != previousFocusedIndex)
            {
                normalAniArray[previousFocusedIndex].Play();
            }
        }

        private void PlayFocusedAnimation()
        {
            TNLog.D("previousFocusedPinIndex = " + previousFocusedIndex + ", focusedPinIndex = " + focusedPinIndex);
            focusedAniArray[focusedPinIndex].Play();
            if (focusedPinIndex != previousFocusedIndex)
            {
                normalAniArray[previousFocusedIndex].Play();
            }
        }

        private void PlayShowAnimationOnAsteriskImage(int index)
        {
            TNLog.D("previousFocusedPinIndex = " + previousFocusedIndex + ", focusedPinIndex = " + focusedPinIndex + ", index = " + index);
            asteriskShowAniArray[index].Play();
        }

        private void PlayHideAnimationOnAsteriskImage(int index)
        {
            TNLog.D("previousFocusedPinIndex = " + previousFocusedIndex + ", focusedPinIndex = " + focusedPinIndex + ", index = " + index);
            asteriskHideAniArray[index].Play();
        }

        /// <summary>
        /// The StateType value indexes PinBgImageAttrs directly: Normal 0, Focused 1, Selected 2.
        /// An array without three entries therefore cannot supply the Selected look. Only non-null
        /// parts are applied, so an omitted size or image keeps whatever the previous state set.
        /// </summary>
        internal void UpdatePinBgImageBetweenStates(int index, StateType targetState)
        {
            if (attributes.PinBgImageAttrs == null || pinBgImageArray == null)
            {
                return;
            }

            int pinBgImageArrayCount = pinBgImageArray.Length;
            if (index < 0 || index > pinBgImageArrayCount - 1)
            {
                return;
            }

            if (pinBgImageArray[index] == null)
            {
                return;
            }

            if (attributes.PinBgImageAttrs[(int)targetState] != null)
            {
                if (attributes.PinBgImageAttrs[(int)targetState].Size != null)
                {
                    float width = attributes.PinBgImageAttrs[(int)targetState].Size.Width;
                    float height = attributes.PinBgImageAttrs[(int)targetState].Size.Height;
                    pinBgImageArray[index].Size2D = new Size2D((int)width, (int)height);
                }

                if (attributes.PinBgImageAttrs[(int)targetState].Border != null)
                {
                    // The Rectangle's X, Y, Width and Height fields carry the left, top, right and
                    // bottom border widths, not a position and size.
                    Rectangle rect = attributes.PinBgImageAttrs[(int)targetState].Border;
                    int left = rect.X;
                    int top = rect.Y;
                    int right = rect.Width;
                    int bottom = rect.Height;
                    pinBgImageArray[index].Border = new Rectangle(left, top, right, bottom);
                }

                if (attributes.PinBgImageAttrs[(int)targetState].ResourceURL != null)
                {
                    string url = attributes.PinBgImageAttrs[(int)targetState].ResourceURL;
                    pinBgImageArray[index].ResourceUrl = url;
                }
            }
        }

        /// <summary>
        /// Entry 0 of PinAsteriskImageAttrs is the normal image and entry 1 the focused one. A
        /// missing entry leaves size 0×0 and an empty resource URL. Visibility is set by jumping
        /// the scale to 1 or 0; any animation is started separately by the caller.
        /// </summary>
        private void UpdatePinAsteriskImageBetweenNormalAndFocused(int index, bool isFromNormalToFocused, bool isShow)
        {
            if (attributes.PinAsteriskImageAttrs == null || pinAsteriskImageArray == null)
            {
                return;
            }

            int pinAsteriskImageArrayCount = pinAsteriskImageArray.Length;
            if (index < 0 || index > pinAsteriskImageArrayCount - 1)
            {
                return;
            }

            if (pinAsteriskImageArray[index] == null)
            {
                return;
            }

            float width = 0;
            float height = 0;
            string url = string.Empty;
            if (isFromNormalToFocused)
            {
                if (attributes.PinAsteriskImageAttrs[1] != null)
                {
                    if (attributes.PinAsteriskImageAttrs[1].Size != null)
                    {
                        width = attributes.PinAsteriskImageAttrs[1].Size.Width;
                        height = attributes.PinAsteriskImageAttrs[1].Size.Height;
                    }

                    if (attributes.PinAsteriskImageAttrs[1].ResourceURL != null)
                    {
                        url = attributes.PinAsteriskImageAttrs[1].ResourceURL;
                    }
                }
            }
            else
            {
                if (attributes.PinAsteriskImageAttrs[0] != null)
                {
                    if (attributes.PinAsteriskImageAttrs[0].Size != null)
                    {
                        width = attributes.PinAsteriskImageAttrs[0].Size.Width;
                        height = attributes.PinAsteriskImageAttrs[0].Size.Height;
                    }

                    if (attributes.PinAsteriskImageAttrs[0].ResourceURL != null)
                    {
                        url = attributes.PinAsteriskImageAttrs[0].ResourceURL;
                    }
                }
            }

            pinAsteriskImageArray[index].Size2D = new Size2D((int)width, (int)height);
            pinAsteriskImageArray[index].ResourceUrl = url;

            if (isShow == true)
            {
                pinAsteriskImageArray[index].ScaleX = 1.0f;
                pinAsteriskImageArray[index].ScaleY = 1.0f;
            }
            else
            {
                pinAsteriskImageArray[index].ScaleX = 0.0f;
                pinAsteriskImageArray[index].ScaleY = 0.0f;
            }
        }

        private void OnPinInputEvent(object sender, PinInputEventArgs e)
        {
            TNLog.D("on pin input event");
            pinInputHandler?.Invoke(sender, e);
        }

        private void OnPinInputCompletedEvent(object sender, PinInputCompletedEventArgs e)
        {
            TNLog.D("on pin input complete event");
            pinInputCompletedHandler?.Invoke(sender, e);
        }

        /// <summary>
        /// Walks array1's length and indexes array2 the same way, so array2 must be at least as
        /// long. Both callers' arrays hold 4 digits.
        /// </summary>
        private bool IsSequenceEqual(int[] array1, int[] array2)
        {
            for (int i = 0; i < array1.Length; i++)
            {
                if (array1[i] != array2[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The member order is significant, because the values 0, 1 and 2 index PinBgImageAttrs.
        /// </summary>
        internal enum StateType
        {
            Normal,
            Focused,
            Selected,
        }

        /// <summary>
        /// Returns true only when the Vconf key reads exactly 1.
        /// </summary>
        private bool CheckNumberPadState()
        {
            bool state = false;
            int val = -1;
            Vconf.GetInt(numberPadKeyValue, out val);

            TNLog.D("NumberPad show/hide state. 1 indicate show; !1 indicate hide. value = " + val);
            if (val == 1)
            {
                state = true;
            }

            return state;
        }

        /// <summary>
        /// Runs when the pad shows or hides. The focused slot switches between Selected and
        /// Focused, and the matching animation moves it to scale 1.1 or 1.15. The guards cover
        /// calls arriving after disposal, when the arrays are null, or with an out-of-range focus
        /// index.
        /// </summary>
        private void NumberPadStateVConfCB(IntPtr nodePtr, IntPtr userData)
        {
            int val = -1;
            Vconf.GetInt(numberPadKeyValue, out val);

            TNLog.D("NumberPad show/hide state. 1 indicate show; !1 indicate hide. value = " + val);
            if (pinBgImageArray == null)
            {
                return;
            }

            int pinBgImageArrayCount = pinBgImageArray.Length;
            if (focusedPinIndex < 0 || focusedPinIndex > pinBgImageArrayCount - 1)
            {
                return;
            }

            for (int i = 0; i < pinBgImageArrayCount; i++)
            {
                if (i == focusedPinIndex)
                {
                    if (val == 1)
                    {
                        UpdatePinBgImageBetweenStates(i, StateType.Selected);
                    }
                    else
                    {
                        UpdatePinBgImageBetweenStates(i, StateType.Focused);
                    }
                }
                else
                {
                    UpdatePinBgImageBetweenStates(i, StateType.Normal);
                }
            }

            if (val == 1)
            {
                selectedAniArray[focusedPinIndex].Play();
            }
            else
            {
                focusedAniArray[focusedPinIndex].Play();
            }
        }

        /// <summary>
        /// Returning true consumes the key. Left and Right are swallowed so focus cannot leave
        /// sideways, BackSpace is consumed after editing, and Down plus digit keys return false so
        /// they keep propagating. BackSpace is not gated on IsFocused, while Return and digits are.
        /// </summary>
        private bool OnKeyEvent(object source, KeyEventArgs e)
        {
            TNLog.I("---, on key event, e.Key.State = " + e.Key.State);
            switch (e.Key.State)
            {
                case Key.StateType.Down:
                    {
                        if (isEventBlock)
                        {
                            return false;
                        }

                        if (e.Key.KeyPressedName == "Return")
                        {
                            if (IsFocused)
                            {
                                TNLog.D("---, this is focused, when receive return key, should show numberpad");
                                ShowNumberPad();
                            }
                        }
                        else if (e.Key.KeyPressedName == "Up")
                        {
                            // Setting the flag before requesting focus makes OnFocusGained skip
                            // the timer for this focus change.
                            isPinGainedFocusFromUpPress = true;
                            Tizen.NUI.FocusManager.Instance.SetCurrentFocusView(this);
                        }
                        else if (e.Key.KeyPressedName == "Down")
                        {
                            return false;
                        }
                        else if (e.Key.KeyPressedName == "Left")
                        {
                            return true;
                        }
                        else if (e.Key.KeyPressedName == "Right")
                        {
                            return true;
                        }
                        else if (e.Key.KeyPressedName == "BackSpace")
                        {
                            TNLog.D("---, receive BackSpace, focusedPinIndex = " + focusedPinIndex);
                            inputtedPins[focusedPinIndex] = -1;
                            UpdatePinByBackSpaceKeyInput();

                            return true;
                        }
                        else if (e.Key.KeyPressedName == "0" || e.Key.KeyPressedName == "1" || e.Key.KeyPressedName == "2" ||
                            e.Key.KeyPressedName == "3" || e.Key.KeyPressedName == "4" || e.Key.KeyPressedName == "5" ||
                            e.Key.KeyPressedName == "6" || e.Key.KeyPressedName == "7" || e.Key.KeyPressedName == "8" ||
                            e.Key.KeyPressedName == "9" || e.Key.KeyPressedName == "KP_0" || e.Key.KeyPressedName == "KP_1" ||
                            e.Key.KeyPressedName == "KP_2" || e.Key.KeyPressedName == "KP_3" || e.Key.KeyPressedName == "KP_4" ||
                            e.Key.KeyPressedName == "KP_5" || e.Key.KeyPressedName == "KP_6" || e.Key.KeyPressedName == "KP_7" ||
                            e.Key.KeyPressedName == "KP_8" || e.Key.KeyPressedName == "KP_9")
                        {
                            if (IsFocused)
                            {
                                int value = 0;
                                if (e.Key.KeyPressedName == "0" || e.Key.KeyPressedName == "1" || e.Key.KeyPressedName == "2" ||
                                    e.Key.KeyPressedName == "3" || e.Key.KeyPressedName == "4" || e.Key.KeyPressedName == "5" ||
                                    e.Key.KeyPressedName == "6" || e.Key.KeyPressedName == "7" || e.Key.KeyPressedName == "8" ||
                                    e.Key.KeyPressedName == "9")
                                {
                                    // Subtracting 48, the character code of '0', yields the digit
                                    // value; for "7", 55 − 48 = 7.
                                    value = (int)e.Key.KeyPressedName[0] - 48;
                                }
                                else if (e.Key.KeyPressedName == "KP_0" || e.Key.KeyPressedName == "KP_1" ||
                                    e.Key.KeyPressedName == "KP_2" || e.Key.KeyPressedName == "KP_3" || e.Key.KeyPressedName == "KP_4" ||
                                    e.Key.KeyPressedName == "KP_5" || e.Key.KeyPressedName == "KP_6" || e.Key.KeyPressedName == "KP_7" ||
                                    e.Key.KeyPressedName == "KP_8" || e.Key.KeyPressedName == "KP_9")
                                {
                                    // Keypad names have the digit at position 3, so "KP_7"[3] is
                                    // '7', which gives 7.
                                    value = (int)e.Key.KeyPressedName[3] - 48;
                                }

                                TNLog.I("---, focusedPinIndex = " + focusedPinIndex);
                                inputtedPins[focusedPinIndex] = value;

                                UpdatePinByNumberKeyInput();
                            }
                        }

                        break;
                    }
            }

            return false;
        }

        /// <summary>
        /// Uses the Focused look even while the number pad is shown. Callers must pass true to
        /// enter focus and false to leave it. A missing slot or player makes it skip work quietly.
        /// </summary>
        internal void UpdateFocusedPinBetweenNormalAndFocused(bool isFromNormalToFocused)
        {
            if (pinBgImageArray == null || focusedPinIndex < 0)
            {
                return;
            }

            int pinBgImageArrayCount = pinBgImageArray.Length;
            if (focusedPinIndex > pinBgImageArrayCount - 1)
            {
                return;
            }

            if (pinBgImageArray[focusedPinIndex] == null)
            {
                return;
            }

            if (isFromNormalToFocused)
            {
                UpdatePinBgImageBetweenStates(focusedPinIndex, StateType.Focused);
                if (focusedAniArray[focusedPinIndex] != null)
                {
                    TNLog.D("focusedPinIndex = " + focusedPinIndex + ", play normal to focused animation");
                    focusedAniArray[focusedPinIndex].Play();
                }
            }
            else
            {
                UpdatePinBgImageBetweenStates(focusedPinIndex, StateType.Normal);
                if (normalAniArray[focusedPinIndex] != null)
                {
                    TNLog.D("focusedPinIndex = " + focusedPinIndex + ", play focused to normal animation");
                    normalAniArray[focusedPinIndex].Play();
                }
            }


        }

        /// <summary>
        /// Arguments are built only when someone subscribed. On a plain focus gain, FromIndex and
        /// ToIndex can be equal, because previousFocusedIndex is updated only by key input and
        /// reset.
        /// </summary>
        private void SendFocusChangeEvent()
        {
            if (focusChangedHandler != null)
            {
                FocusChangedEventArgs args = new FocusChangedEventArgs();
                if (isFocusChangedEventProcessed)
                {
                    isFocusChangedEventProcessed = false;
                }
                else
                {
                    args.FromIndex = previousFocusedIndex;
                    args.ToIndex = focusedPinIndex;

                    focusChangedHandler.Invoke(this, args);
                }
            }
        }

        /// <summary>
        /// Only totals of 4 or 8 slots have a layout; any other count leaves positions untouched.
        /// </summary>
        internal void UpdateComponentsPosition()
        {
            if (pinBgImageArray == null)
            {
                return;
            }

            int pinBgImageArrayCount = pinBgImageArray.Length;
            if (pinBgImageArrayCount == 4)
            {
                UpdateComponentsPositionFor1Line();
            }
            else if (pinBgImageArrayCount == 8)
            {
                UpdateComponentsPositionFor2Line();
            }
        }

        /// <summary>
        /// The label is sized to the configured width and its text height for that width. The row
        /// view sits 30 below it. For example, a 60-high label puts the row at Y 90 and makes the
        /// container 60 + 120 + 30 = 210 high. The control height follows, with fixed layout specs
        /// set only when the height changed.
        /// </summary>
        private void UpdateComponentsPositionFor1Line()
        {
            if (attributes == null)
            {
                return;
            }

            float pin1LineLabelHeight = 0.0f;
            if (attributes.Pin1LineTextAttrs != null)
            {
                if (attributes.Pin1LineTextAttrs.Size != null)
                {
                    float width = attributes.Pin1LineTextAttrs.Size.Width;

                    if (pin1LineLabel != null)
                    {
                        pin1LineLabelHeight = pin1LineLabel.GetHeightForWidth(width);
                        pin1LineLabel.Size2D = new Size2D((int)width, (int)pin1LineLabelHeight);
                    }
                }
            }

            float pinBgImagePositionY = 0.0f;
            if (pinBgImageArray != null)
            {
                int pinBgImageArrayCount = pinBgImageArray.Length;
                for (int i = 0; i < pinBgImageArrayCount; i++)
                {
                    if (pinBgImageArray[i] != null)
                    {
                        pinBgImageArray[i].PositionY = pinBgImagePositionY;
                    }
                }
            }

            if (pin1LineLabel != null)
            {
                pin1LineView.PositionY = 30 + pin1LineLabel.SizeHeight;
                containerView.SizeHeight = pin1LineLabel.SizeHeight + pin1LineView.SizeHeight + 30;
            }

            if (SizeHeight != containerView.SizeHeight)
            {
                SizeHeight = containerView.SizeHeight;

                LayoutUtil.SetLayoutHeightSpecificationFixed(this, (int)SizeHeight);
                LayoutUtil.SetLayoutWidthSpecificationFixed(this, (int)SizeWidth);
            }
        }

        /// <summary>
        /// Slots below half the count form the first row, and each row's pins sit at Y 0 inside
        /// their row view. With labels 60 and 40 high, row 1 goes to 90, label 2 to 210 and row 2
        /// to 250. The container height is 60 + 120 + 10 + 40 + 120 + 30 = 380.
        /// </summary>
        private void UpdateComponentsPositionFor2Line()
        {
            if (attributes == null)
            {
                return;
            }

            float pin1LineLabelHeight = 0.0f;
            if (attributes.Pin1LineTextAttrs != null)
            {
                if (attributes.Pin1LineTextAttrs.Size != null)
                {
                    float width = attributes.Pin1LineTextAttrs.Size.Width;

                    if (pin1LineLabel != null)
                    {
                        pin1LineLabelHeight = pin1LineLabel.GetHeightForWidth(width);
                        pin1LineLabel.Size2D = new Size2D((int)width, (int)pin1LineLabelHeight);
                    }
                }
            }

            float pin2LineLabelHeight = 0.0f;
            if (attributes.Pin2LineTextAttrs != null)
            {
                if (attributes.Pin2LineTextAttrs.Size != null)
                {
                    float width = attributes.Pin2LineTextAttrs.Size.Width;

                    if (pin2LineLabel != null)
                    {
                        pin2LineLabelHeight = pin2LineLabel.GetHeightForWidth(width);
                        pin2LineLabel.Size2D = new Size2D((int)width, (int)pin2LineLabelHeight);
                    }
                }
            }

            float pinBgImageFirstLinePositionY = 0.0f;
            float pinBgImageSecondLinePositionY = 0.0f;
            if (pinBgImageArray != null)
            {
                int pinBgImageArrayCount = pinBgImageArray.Length;
                for (int i = 0; i < pinBgImageArrayCount; i++)
                {
                    if (pinBgImageArray[i] != null)
                    {
                        if (i < pinBgImageArrayCount / 2)
                        {
                            pinBgImageArray[i].PositionY = pinBgImageFirstLinePositionY;
                        }
                        else
                        {
                            pinBgImageArray[i].PositionY = pinBgImageSecondLinePositionY;
                        }
                    }
                }
            }

            if (pin1LineLabel != null && pin2LineLabel != null)
            {
                pin1LineView.PositionY = pin1LineLabel.SizeHeight + 30;
                pin2LineLabel.PositionY = pin1LineView.PositionY + pin1LineView.SizeHeight;
                pin2LineView.PositionY = pin2LineLabel.PositionY + pin2LineLabel.SizeHeight;
                containerView.SizeHeight = pin1LineLabel.SizeHeight + pin1LineView.SizeHeight + 10 + pin2LineLabel.SizeHeight + pin2LineView.SizeHeight + 30;
            }

            if (SizeHeight != containerView.SizeHeight)
            {
                SizeHeight = containerView.SizeHeight;

                LayoutUtil.SetLayoutHeightSpecificationFixed(this, (int)SizeHeight);
                LayoutUtil.SetLayoutWidthSpecificationFixed(this, (int)SizeWidth);
            }
        }

        /// <summary>
        /// Fires once after focus has rested here. Stopping the timer and returning false end it
        /// until the next focus gain starts it again.
        /// </summary>
        private bool OnTimerTick(object source, Timer.TickEventArgs e)
        {
            TNLog.I("Show NumberPad");
            ShowNumberPad();
            if (timer != null)
            {
                timer.Stop();
            }

            return false;
        }

        /// <summary>
        /// Subscribed on the window, so it runs for any key-down there. XF86More arrives only while
        /// OnFocusGained's grab is held. It relaunches the pad with the more_key launch mode.
        /// </summary>
        private void OnKeyEventFromWindow(object sender, Window.KeyEventArgs e)
        {
            if (e.Key.State == Key.StateType.Down)
            {
                TNLog.I("Show NumberPad again, KeyName: XF86More");
                if (e.Key.KeyPressedName == "XF86More")
                {
                    ShowNumberPad(MOREKEY);
                }
            }
        }

        /// <summary>
        /// Nullable fields let null mean "leave that player's setting alone" in
        /// ApplyAnimationAttrs. Copying from null yields an all-null set.
        /// </summary>
        internal class AnimationAttributes
        {
            public uint? NormalAniDuration = null;
            public float? NormalAniScaleRatio = null;
            public uint? FocusedAniDuration = null;
            public float? FocusedAniScaleRatio = null;
            public uint? SelectedAniDuration = null;
            public float? SelectedAniScaleRatio = null;
            public uint? ShowAsteriskAniDuration = null;
            public float? ShowAsteriskAniScaleRatio = null;
            public uint? HideAsteriskAniDuration = null;
            public float? HideAsteriskAniScaleRatio = null;

            public AnimationAttributes()
            {
            }

            public AnimationAttributes(AnimationAttributes attrs)
            {
                if (attrs == null)
                {
                    return;
                }

                NormalAniDuration = attrs.NormalAniDuration;
                NormalAniScaleRatio = attrs.NormalAniScaleRatio;
                FocusedAniDuration = attrs.FocusedAniDuration;
                FocusedAniScaleRatio = attrs.FocusedAniScaleRatio;
                SelectedAniDuration = attrs.SelectedAniDuration;
                SelectedAniScaleRatio = attrs.SelectedAniScaleRatio;
                ShowAsteriskAniDuration = attrs.ShowAsteriskAniDuration;
                ShowAsteriskAniScaleRatio = attrs.ShowAsteriskAniScaleRatio;
                HideAsteriskAniDuration = attrs.HideAsteriskAniDuration;
                HideAsteriskAniScaleRatio = attrs.HideAsteriskAniScaleRatio;
            }

            public virtual AnimationAttributes Clone()
            {
                return new AnimationAttributes(this);
            }
        }

        /// <summary>
        /// This class can style to change animation/PinImage/Pin1Line/Pin2Line at run time.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public class Attributes : Control.Attributes
        {
            /// <summary>
            /// Indexed by StateType: 0 normal, 1 focused, 2 selected.
            /// </summary>
            public ImageAttributes[] PinBgImageAttrs = null;

            /// <summary>
            /// Index 0 is the normal asterisk image and index 1 the focused one.
            /// </summary>
            public ImageAttributes[] PinAsteriskImageAttrs = null;

            /// <summary>
            /// One entry per pin slot. Only X survives layout, because the layout pass resets Y to
            /// 0.
            /// </summary>
            public Position[] PinPosition = null;

            public TextAttributes Pin1LineTextAttrs = null;

            public TextAttributes Pin2LineTextAttrs = null;

            /// <summary>
            /// Copied by the copy constructor, but UpdateAttributes replaces it with fixed values
            /// on every update.
            /// </summary>
            internal AnimationAttributes AnimationAttrs = null;

            internal ViewAttributes containViewAttrs = null;
            internal float? pinHeight = null;
            internal float? pinAreaHeight = null;
            /// <summary>
            /// A null value is treated as false when the line font properties are rebuilt.
            /// </summary>
            internal bool? enlargeState = null;
            internal bool? highContrastState = null;

            internal string textStyle = null;

            public Attributes()
            {
            }

            /// <summary>
            /// Arrays are cloned shallowly, so elements are shared with the source. A null source
            /// leaves every field null after the base copy.
            /// </summary>
            public Attributes(Attributes attrs) : base(attrs)
            {
                if (attrs == null)
                {
                    return;
                }

                if (attrs.PinBgImageAttrs != null)
                {
                    PinBgImageAttrs = attrs.PinBgImageAttrs.Clone() as ImageAttributes[];
                }

                if (attrs.PinAsteriskImageAttrs != null)
                {
                    PinAsteriskImageAttrs = attrs.PinAsteriskImageAttrs.Clone() as ImageAttributes[];
                }

                if (attrs.PinPosition != null)
                {
                    PinPosition = attrs.PinPosition.Clone() as Position[];
                }

                if (attrs.Pin1LineTextAttrs != null)
                {
                    Pin1LineTextAttrs = attrs.Pin1LineTextAttrs.Clone() as TextAttributes;
                }

                if (attrs.Pin2LineTextAttrs != null)
                {
                    Pin2LineTextAttrs = attrs.Pin2LineTextAttrs.Clone() as TextAttributes;
                }

                if (attrs.AnimationAttrs != null)
                {
                    AnimationAttrs = attrs.AnimationAttrs.Clone();
                }

                if (attrs.containViewAttrs != null)
                {
                    containViewAttrs = attrs.containViewAttrs.Clone();
                }

                if (attrs.pinHeight != null)
                {
                    pinHeight = attrs.pinHeight;
                }

                if (attrs.pinAreaHeight != null)
                {
                    pinAreaHeight = attrs.pinAreaHeight;
                }

                if (attrs.enlargeState != null)
                {
                    enlargeState = attrs.enlargeState;
                }

                if (attrs.highContrastState != null)
                {
                    highContrastState = attrs.highContrastState;
                }

                if (attrs.textStyle != null)
                {
                    textStyle = attrs.textStyle;
                }
            }

            /// <summary>
            /// Returns this derived type, so OnUpdate's cast to PinField.Attributes succeeds on a
            /// clone.
            /// </summary>
            public override Control.Attributes Clone()
            {
                TNLog.D("Clone Attributes;");
                return new Attributes(this);
            }
        }

        /// <summary>
        /// Both indices are slot positions counted from 0 across all rows.
        /// </summary>
        public class FocusChangedEventArgs : EventArgs
        {
            public int FromIndex;
            public int ToIndex;
        }

        public class PinInputEventArgs : EventArgs
        {
            public int PinIndex;
            /// <summary>
            /// The digit just written, 0–9, at PinIndex.
            /// </summary>
            public int PinNumber;
            public int NumberOfPinsPerRow;
            public int NumberOfPins;
        }

        public class PinInputCompletedEventArgs : EventArgs
        {
            /// <summary>
            /// Null for a single row, and true or false for two rows depending on whether both rows
            /// hold the same digits. inputtedPins is the control's live array, not a snapshot.
            /// </summary>
            public bool? AreInputtedPinsCorrect;
            public int numberOfRows;
            public int numberOftotalPins;
            public int[] inputtedPins;
        }
    }
}
