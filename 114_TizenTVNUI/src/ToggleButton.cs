using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using System.Collections.Generic;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// ToggleButton is a button which switches between icons when it is clicked.
    /// </summary>
    public class ToggleButton : Control
    {
        /// <summary>
        /// This class contains ToggleButton attributes.
        /// </summary>
        public class Attributes : Control.Attributes
        {
            /// <summary>
            /// Background attributes array.
            /// In most cases, you can only update BackgroundAttrs because the style has specified the actual value.
            /// </summary>
            public ImageAttributes BackgroundAttrs;

            /// <summary>
            /// Tooltip attributes.
            /// </summary>
            public Tooltip.Attributes TooltipAttrs;

            /// <summary>
            /// Gap distance between ToggleButton and Tooltip.
            /// </summary>
            /// <since_tizen> 9 </since_tizen>
            public float? TooltipGapToButton = 24;

            /// <summary>
            /// One slot per state, indexed by the States value; StateAll is the count, so Normal
            /// through Clicked fit.
            /// </summary>
            internal ImageAttributes[] BackgroundAttrsArry = new ImageAttributes[(int)States.StateAll];

            /// <summary>
            /// Constructor of ToggleButton.Attributes.
            /// </summary>
            public Attributes() : base()
            {
            }

            /// <summary>
            /// Copy constructor of ToggleButton.Attributes
            /// </summary>
            /// <param name="attrs">The ToggleButton attributes.</param>
            public Attributes(ToggleButton.Attributes attrs) : base(attrs)
            {
                if (attrs == null)
                    return;

                if (attrs.BackgroundAttrs != null)
                {
                    this.BackgroundAttrs = attrs.BackgroundAttrs.Clone() as ImageAttributes;
                }
                if (attrs.BackgroundAttrsArry != null)
                {
                    // Clone makes a shallow copy: the new array holds the same ImageAttributes
                    // objects, so editing one entry affects both attribute sets.
                    this.BackgroundAttrsArry = attrs.BackgroundAttrsArry.Clone() as ImageAttributes[];
                }
                if (attrs.TooltipAttrs != null)
                {
                    this.TooltipAttrs = attrs.TooltipAttrs.Clone() as Tooltip.Attributes;
                }
                this.TooltipGapToButton = attrs.TooltipGapToButton;
            }

            /// <summary>
            /// The method to clone ToggleButton attributes.
            /// </summary>
            /// <returns>A clone object of current attributes.</returns>
            public override Control.Attributes Clone()
            {
                return new ToggleButton.Attributes(this);
            }
        }

        /// <summary>
        /// The event arguments passed through StateChange.
        /// </summary>
        public class StatesChangeEventArgs : EventArgs
        {
            /// <summary>
            /// previous state of ToggleButton.
            /// </summary>
            public States PreviousState;
            /// <summary>
            /// current state of ToggleButton.
            /// </summary>
            public States CurrentState;
        }

        /// <summary>
        /// The states of Toggle Button.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        public enum States
        {
            /// <summary>
            /// Normal state.
            /// </summary>
            /// <since_tizen> 9 </since_tizen>
            Normal = 0,
            /// <summary>
            /// Focused state.
            /// </summary>
            /// <since_tizen> 9 </since_tizen>
            Focused,
            /// <summary>
            /// Disable state.
            /// </summary>
            /// <since_tizen> 9 </since_tizen>
            Disabled,
            /// <summary>
            /// Dimmed state.
            /// </summary>
            /// <since_tizen> 9 </since_tizen>
            Dimmed,
            /// <summary>
            /// Clicked state.
            /// </summary>
            /// <since_tizen> 9 </since_tizen>
            Clicked,
            /// <summary>
            /// The total state count.
            /// </summary>
            /// <since_tizen> 9 </since_tizen>
            StateAll
        }

        /// <summary>
        ///It defines position which tooltip currently located with respect to Toggle Button
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        public enum TooltipPosition
        {
            /// <summary>
            ///tooltip currently located at TopCenter position with respect to Toggle Button
            /// </summary>
            /// <since_tizen> 9 </since_tizen>
            TopCenter,
            /// <summary>
            ///tooltip currently located at BottomCenter position with respect to Toggle Button
            /// </summary>
            /// <since_tizen> 9 </since_tizen>
            BottomCenter
        }

        private ImageAttributes[] backgroundAttrsArray = new ImageAttributes[(int)States.StateAll];

        private States currentState = States.Normal;

        private bool isEnable = true;

        private ImageView backgroundImage = null;
        private ImageView currentIconImage = null;
        private ImageView nextIconImage = null;

        private string[] iconURLs;
        private string[] toolTipTexts;

        // Tooltip of the button
        private Tooltip toolTip = null;

        // gap between Tooltip and button
        private float tooltipGapToBtn = 0;

        // tooltip Duration
        private uint tooltipDuration = 0;

        private int currenToolTipTextIndex;

        private int currentIconIndex;

        private TooltipPosition tooltipPosition = TooltipPosition.BottomCenter;

        #region events
        // EventHandler

        private EventHandler<Tizen.NUI.BaseComponents.View.KeyEventArgs> clickEventHandler;
        private EventHandler<StatesChangeEventArgs> stateChangeEventHandler;
        private EventHandler<int> iconChangedEventHandler;

        /// <summary>
        /// The Click event.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        public event EventHandler<Tizen.NUI.BaseComponents.View.KeyEventArgs> Click
        {
            add
            {
                clickEventHandler += value;
            }
            remove
            {
                clickEventHandler -= value;
            }
        }

        /// <summary>
        /// Occurs ToggleButton icon changed.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        public event EventHandler<int> IconChanged
        {
            add
            {
                iconChangedEventHandler += value;
            }
            remove
            {
                iconChangedEventHandler -= value;
            }
        }

        /// <summary>
        /// Occurs ToggleButton state changed.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        public event EventHandler<StatesChangeEventArgs> StateChange
        {
            add
            {
                stateChangeEventHandler += value;
            }
            remove
            {
                stateChangeEventHandler -= value;
            }
        }
        #endregion


        // To support animation
        private Dictionary<KeyValuePair<States, States>, Action> stateActionTable = null;
        private AnimationPlayer focusInAniPlayer = null;
        private AnimationPlayer focusOutAniPlayer = null;
        private AnimationPlayer changeIconAni = null;

        private TapGestureDetector tapGestureDetector;

        /// <summary>
        /// The constructor of ToggleButton.
        /// </summary>
        /// <param name="iconURLs">The circle icons file path array (size >= 2)</param> 
        /// <param name="attr">Toogle indicator attbute</param>
        /// <since_tizen> 9 </since_tizen>
        public ToggleButton(string[] iconURLs, Attributes attr = null)
        {
            Initialize(iconURLs);

            // The background is styled at once here, because this constructor does not go through
            // OnUpdate; the state is Normal at this point.
            if (attr != null)
            {
                SetAttributes(attr);

                ImageAttributes imgAttr = backgroundAttrsArray[(int)currentState];
                if (imgAttr != null)
                {
                    ApplyAttributes(backgroundImage, imgAttr);
                }
            }
        }

        /// <summary>
        /// The constructor of ToggleButton.
        /// </summary>
        /// <param name="iconURLs">The circle icons file path array (size >= 2)</param>
        /// <param name="style">The name of ToogleButton's style<para>For more information, refer to TVConfig.cs.</para></param>
        /// <since_tizen> 9 </since_tizen>
        public ToggleButton(string[] iconURLs, string style) : base(style)
        {
            this.style = style;
            Initialize(iconURLs);
        }

        /// <summary>
        /// The method to release all of resources used in ToggleButton
        /// </summary>
        protected override void Dispose(DisposeTypes type)
        {
            if (disposed)
            {
                return;
            }

            if (type == DisposeTypes.Explicit)
            {
                this.KeyEvent -= OnKey;

                this.FocusGained -= OnFocusGained;
                this.FocusLost -= OnFocusLost;

                // These objects are created in Initialize for every instance, so they are never
                // null on an explicit dispose.
                tapGestureDetector.Detected -= OnTapGestureDetected;
                tapGestureDetector.Detach(this);
                tapGestureDetector.Dispose();

                if (focusInAniPlayer != null)
                {
                    // Cancel stops the animation without applying its end values, since the views
                    // are released right after.
                    focusInAniPlayer.Stop(AnimationPlayer.EndActions.Cancel);
                    focusInAniPlayer.Clear();
                    focusInAniPlayer.Dispose();
                    focusInAniPlayer = null;
                }

                if (focusOutAniPlayer != null)
                {
                    focusOutAniPlayer.Stop(AnimationPlayer.EndActions.Cancel);
                    focusOutAniPlayer.Clear();
                    focusOutAniPlayer.Dispose();
                    focusOutAniPlayer = null;
                }

                if (changeIconAni != null)
                {
                    // The Finished handler is detached before Stop, so cancelling does not run the
                    // icon swap on views that are about to be disposed.
                    changeIconAni.Finished -= OnIconChangeMotion;
                    changeIconAni.Stop(AnimationPlayer.EndActions.Cancel);
                    changeIconAni.Clear();
                    changeIconAni.Dispose();
                    changeIconAni = null;
                }

                // Each view is removed from this control before being disposed, so the parent does
                // not keep a disposed child.
                this.Remove(backgroundImage);
                backgroundImage.Dispose();
                backgroundImage = null;

                this.Remove(currentIconImage);
                currentIconImage.Dispose();
                currentIconImage = null;

                this.Remove(nextIconImage);
                nextIconImage.Dispose();
                nextIconImage = null;
            }

            // Call dispose of parent control
            base.Dispose(type);
        }

        protected override void OnUpdate(Control.Attributes attrs)
        {
            // On the first update the attributes are stored and applied. Later, only a different
            // attributes object is re-applied.
            if (this.attrs == null)
            {
                this.attrs = attrs;
                SetAttributes(attrs as Attributes);
            }
            else
            {
                Attributes oriAttr = this.attrs as Attributes;
                Attributes newAttr = attrs as Attributes;
                if (newAttr != null && oriAttr != newAttr)
                {
                    SetAttributes(newAttr);
                }
            }

            // The current state is re-entered so the background picks up the new attributes; the
            // same-state pair has no motion except Clicked -> Clicked.
            UpdateState(currentState);
        }

        /// <summary>
        /// Hides the tooltip
        /// </summary>
        private void HideTooltip()
        {
            if (toolTip != null)
            {
                TNLog.D(" [------enter into toggle button HideTooltips ------]toolTip hide");
                toolTip.Hide(true);
            }
        }

        /// <summary>
        /// Disptach tool tip to make it visble
        /// </summary>
        private void ShowTooltip()
        {
            if (toolTip != null)
            {
                TNLog.D(" [------enter into toggle button ShowTooltips ------]toolTip Show");
                toolTip.Show(tooltipDuration);
            }
        }

        /// <summary>
        /// Gets/sets ToggleButton StateEnable.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        public bool StateEnable
        {
            get
            {
                return isEnable;
            }
            set
            {
                // The state follows current focus: focused buttons become Focused or Dimmed, and
                // unfocused ones become Normal or Disabled.
                if (value == true)
                {
                    isEnable = true;

                    // update state according to current ui focus
                    if (HasFocus() == true)
                    {
                        UpdateState(States.Focused);
                    }
                    else
                    {
                        UpdateState(States.Normal);
                    }
                }
                else
                {
                    isEnable = false;

                    // update state according to current ui focus
                    if (HasFocus() == true)
                    {
                        UpdateState(States.Dimmed);
                    }
                    else
                    {
                        UpdateState(States.Disabled);
                    }
                }
            }
        }

        /// <summary>
        /// Gets ToggleButton current state.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        public States CurrentState
        {
            get
            {
                return currentState;
            }
        }

        /// <summary>
        /// Gets/Sets ToggleButton tooltip text.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        public string[] TooltipTexts
        {
            get
            {
                // A copy is returned, so changing the returned array does not change the texts in
                // use.
                return toolTipTexts?.Clone() as string[];
            }

            set
            {
                if (value != null)
                {
                    //Check whether tooltip is creation or not with toggle Button initialization
                    if (toolTip == null)
                    {
                        // Initialize already creates the tooltip, so this branch runs only after
                        // the tooltip has been disposed.
                        CreateTooltip();
                        //hide tooltip before show
                        toolTip.Hide(true);
                        TNLog.D(" [------enter into toggle button TooltipsTexts  ------]");
                    }
                    toolTipTexts = value;
                    // A new text array always restarts at its first entry, whatever icon is
                    // currently shown, so the texts line up with icons only when both are assigned
                    // before any click.
                    currenToolTipTextIndex = 0;
                    // An empty array fails here with an index error, since index 0 is read
                    // unconditionally.
                    toolTip.Text = toolTipTexts[currenToolTipTextIndex];
                    toolTip.IsNaturalWidth = true;
                    TNLog.D("[------ enter into toggle button TooltipTexts ------]" + toolTip.Text);
                    //Once tooltip text is set to toggle button it needs to update its position with respect to toggle Button
                    SetTooltipPosition(tooltipPosition);
                }
            }
        }

        /// <summary>
        /// Gets/Sets ToggleButton tooltip position with respect to button.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        public TooltipPosition ToolTipPosition
        {
            get
            {
                return tooltipPosition;
            }

            set
            {
                tooltipPosition = value;
                TNLog.D("[------ enter into toggle button TooltipsPosition ------]" + tooltipPosition.ToString());
                //TooltipPosition will be updated only if tooltip created
                if (toolTip != null)
                {
                    // Until a tooltip exists, the stored value is applied later by the
                    // TooltipTexts setter.
                    SetTooltipPosition(tooltipPosition);
                }
            }
        }

        /// <summary>
        /// Gets/Sets ToggleButton tooltip visible duration.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        public uint TooltipDuration
        {
            get
            {
                return tooltipDuration;
            }

            set
            {
                //set duration to tooltip
                tooltipDuration = value;
                TNLog.D("[------ enter into toggle button TooltipDuration ------]" + tooltipDuration.ToString());
            }
        }

        private void Initialize(string[] iconURLs)
        {
            currentIconIndex = 0;
            this.iconURLs = iconURLs;

            ParentOrigin = ParentOrigin.TopLeft;
            PivotPoint = PivotPoint.TopLeft;

            // Initialize FSM (Finite State Machine)
            stateActionTable = new Dictionary<KeyValuePair<States, States>, Action>
            {
                { new KeyValuePair<States, States>(States.Normal, States.Focused), PlayFocusInMotion },
                { new KeyValuePair<States, States>(States.Focused, States.Normal), PlayFocusOutMotion },

                { new KeyValuePair<States, States>(States.Focused, States.Clicked), PlayClickMotion },
                { new KeyValuePair<States, States>(States.Clicked, States.Clicked), PlayClickMotion },
                { new KeyValuePair<States, States>(States.Clicked, States.Normal), PlayFocusOutMotion },
            };

            CreateImages();


            // Player length is 584, which matches the longest animator end time in
            // PlayClickMotion.
            changeIconAni = new AnimationPlayer(584, AnimatorType.NUIAnimator);
            changeIconAni.Finished += OnIconChangeMotion;


            // create focus in/out motion player
            focusInAniPlayer = new AnimationPlayer(this, TVMotionType.FocusIn, AnimatorType.NUIAnimator);
            focusOutAniPlayer = new AnimationPlayer(this, TVMotionType.FocusOut, AnimatorType.NUIAnimator);

            // Register events
            this.KeyEvent += OnKey;
            this.FocusGained += OnFocusGained;
            this.FocusLost += OnFocusLost;

            tapGestureDetector = new TapGestureDetector();
            tapGestureDetector.Attach(this);
            tapGestureDetector.Detected += OnTapGestureDetected;

            // The tooltip always exists from construction on and starts hidden, so focus and click
            // handlers can show it without creating it.
            CreateTooltip();
            toolTip.Hide(true);
        }

        private void CreateImages()
        {
            //create background Image
            backgroundImage = new ImageView() { Name = "toggle button background", PivotPoint = PivotPoint.Center, PositionUsesPivotPoint = true };

            //Create current icon image
            currentIconImage = new ImageView()
            {
                Name = "toggle button icon",
                Scale = new Vector3(1.0f, 1.0f, 1.0f),
                ParentOrigin = ParentOrigin.Center,
                PivotPoint = PivotPoint.Center,
                PositionUsesPivotPoint = true,
                ResourceUrl = iconURLs[0]
            };

            //Create next icon image
            nextIconImage = new ImageView()
            {
                Name = "toggle button next icon",
                Scale = new Vector3(0.0f, 0.0f, 0.0f),
                ParentOrigin = ParentOrigin.Center,
                PivotPoint = PivotPoint.Center,
                PositionUsesPivotPoint = true,
                ResourceUrl = iconURLs[1]
            };

            // The background is added last and the icons are raised afterwards, so both icons draw
            // over the background.
            this.Add(currentIconImage);
            this.Add(nextIconImage);
            this.Add(backgroundImage);

            //Raise current Icon to Top layer
            currentIconImage.RaiseToTop();
            //Raise next Icon to Top layer
            nextIconImage.RaiseToTop();
        }

        // Control background/icon state and possible animation to new state
        private void PlayMotion(States source, States target)
        {
            TNLog.D(string.Format("[play motion : {0} -> {1}]", source, target));

            KeyValuePair<States, States> trans = new KeyValuePair<States, States>(source, target);
            // Only the transitions listed in stateActionTable animate; any other pair, such as one
            // into Disabled or Dimmed, only changes the background attributes in UpdateState.
            if (stateActionTable.ContainsKey(trans) == true)
            {
                stateActionTable[trans]();
            }
        }

        // Key event of button object
        private bool OnKey(object sender, Tizen.NUI.BaseComponents.View.KeyEventArgs e)
        {
            // key pressed
            if (e.Key.State == Key.StateType.Down)
            {
                if (e.Key.KeyPressedName == "Return" && isEnable)
                {
                    //Play Select audio single effect
                    AudioFeedback.Instance.Play(AudioFeedback.Pattern.Select);

                    // The target is Clicked, so only Focused -> Clicked and Clicked -> Clicked
                    // play the click motion. A Return press while Normal, Disabled or Dimmed does
                    // nothing visible.
                    PlayMotion(currentState, States.Clicked);

                    // send click event
                    clickEventHandler?.Invoke(this, e);
                }
            }
            // Returning false leaves the key unconsumed, so other key handlers still receive
            // Return and navigation keys.
            return false;

        }

        // Event handle when focus lost
        private void OnFocusLost(object sender, EventArgs e)
        {
            // Losing focus while disabled goes to Disabled, so Dimmed is only ever a focused
            // state.
            if (isEnable)
            {
                UpdateState(States.Normal);
            }
            else
            {
                UpdateState(States.Disabled);
            }

            //Hide tooltip when button lost focus
            HideTooltip();
        }

        // Event handle when focus gain
        private void OnFocusGained(object sender, EventArgs e)
        {
            //Play audio when button focus gained
            AudioFeedback.Instance.Play(AudioFeedback.Pattern.MoveNavigation);

            // Disabled buttons still take focus, but show the Dimmed look instead of Focused and
            // play no focus-in motion.
            if (isEnable)
            {
                UpdateState(States.Focused);
            }
            else
            {
                UpdateState(States.Dimmed);
            }

            //Show tooltip when button gain focus
            ShowTooltip();
        }

        // Play focus in motion
        private void PlayFocusInMotion()
        {
            // if current motion is focus out, then need to stop it
            if (focusOutAniPlayer != null && focusOutAniPlayer.State == AnimationPlayer.States.Playing)
            {
                // A running focus-out is cancelled so two players never drive the same properties
                // at once.
                focusOutAniPlayer.Stop(AnimationPlayer.EndActions.Cancel);
            }

            focusInAniPlayer.Play();
        }

        // Play focus out motion
        private void PlayFocusOutMotion()
        {
            // if current motion is focus in, then need to stop it
            if (focusInAniPlayer != null && focusInAniPlayer.State == AnimationPlayer.States.Playing)
            {
                // A running focus-in is cancelled for the same reason as in PlayFocusInMotion.
                focusInAniPlayer.Stop(AnimationPlayer.EndActions.Cancel);
            }

            focusOutAniPlayer.Play();
        }

        // Play click motion
        private void PlayClickMotion()
        {
            //judge icon array count is less than 2
            if (iconURLs.Length < 2)
            {
                return;
            }

            // StopFinal jumps a running animation to its end values, so both icon scales are
            // settled (0 and 1) before the views are swapped and reused.
            if (changeIconAni.State == AnimationPlayer.States.Playing)
            {
                changeIconAni.Stop(AnimationPlayer.EndActions.StopFinal);
                // Finishing the interrupted animation by hand swaps the two icon views and
                // advances the index before the new animation is built, so a rapid second press
                // still moves on by one icon per press instead of restarting from a half-scaled
                // pair.
                OnIconChangeMotion(this, null);
            }

            // reset the animation
            changeIconAni.Clear();

            //Playing icon chage animation
            changeIconAni.AnimateTo(currentIconImage, "Scale", new Vector3(0.0f, 0.0f, 0.0f), 84, 334, AnimationCurve.Basic);
            changeIconAni.AnimateTo(nextIconImage, "Scale", new Vector3(1.0f, 1.0f, 1.0f), 168, 418, AnimationCurve.Basic);

            // play back animation
            changeIconAni.AnimateTo(backgroundImage, "Scale", new Vector3(0.9259259f, 0.9259259f, 1.0f), 0, 168, AnimationCurve.Basic);
            changeIconAni.AnimateTo(backgroundImage, "Scale", new Vector3(1.0f, 1.0f, 1.0f), 168, 584, AnimationCurve.Basic);

            //Once click button update tooltip text based on tooltip text array count
            if (toolTip != null && toolTipTexts != null && toolTipTexts.Length > 0)
            {
                //update tooltip index to update text
                currenToolTipTextIndex = (currenToolTipTextIndex + 1) % toolTipTexts.Length;
                toolTip.Text = toolTipTexts[currenToolTipTextIndex];
                ShowTooltip();
            }
            changeIconAni.Play();
        }

        // Event handle when icon change finish
        private void OnIconChangeMotion(object sender, EventArgs e)
        {
            // swap icon image (current <-> next)
            ImageView temp = currentIconImage;
            currentIconImage = nextIconImage;
            nextIconImage = temp;

            // update current icon index
            int preIndex = currentIconIndex;
            // The index wraps with modulo, so with three icons it goes 0 -> 1 -> 2 -> 0; an empty
            // array would divide by zero here, but PlayClickMotion returns early when there are
            // fewer than two icons.
            currentIconIndex = (currentIconIndex + 1) % iconURLs.Length;

            // The hidden view is preloaded with the icon after the one now shown. With three icons
            // and currentIconIndex 2, nextIndex is (2 + 1) % 3 = 0.
            int nextIndex = (currentIconIndex + 1) % iconURLs.Length;
            nextIconImage.ResourceUrl = iconURLs[nextIndex];  // next icon image
            // send notification
            iconChangedEventHandler?.Invoke(this, preIndex);
        }

        // Event handle when button state was changed
        private void OnStatesChange(object sender, StatesChangeEventArgs e)
        {
            //Only if there is event handler, it will be triggered
            if (stateChangeEventHandler != null)
            {
                // Handlers get this control as the sender together with the previous and current
                // states.
                TNLog.D("toggle button  StatesChangeHandler");
                stateChangeEventHandler(sender, e);
            }
        }

        // Update button state and also send event to view object
        private void UpdateState(States targetState)
        {
            // The old state is captured before overwriting, because both the motion lookup and the
            // StateChange arguments need the previous -> new pair.
            States preTargetState = currentState;

            // update state
            currentState = targetState;

            // Background attributes are applied only when a style was set; before SetAttributes
            // runs, every slot is null and the background keeps its current look.
            if (backgroundAttrsArray[(int)targetState] != null)
            {
                ImageAttributes imgAttr = backgroundAttrsArray[(int)targetState];
                if (imgAttr != null)
                {
                    ApplyAttributes(backgroundImage, imgAttr);
                }
            }

            // Play possible motion
            PlayMotion(preTargetState, targetState);

            // StateChanged event
            var stateArgs = new StatesChangeEventArgs()
            {
                PreviousState = preTargetState,
                CurrentState = targetState
            };
            OnStatesChange(this, stateArgs);
        }

        // Set button attributes
        /// <summary>
        /// The method to set toggle button attributes through style
        /// </summary>
        protected void SetAttributes(Attributes attrs)
        {
            if (attrs == null)
                return;

            // Every state slot is refilled: a per-state entry wins, otherwise the shared
            // BackgroundAttrs is used. That shared value may itself be null, which leaves the slot
            // null and the background unchanged for that state.
            for (int index = 0; index < (int)States.StateAll; index++)
            {
                backgroundAttrsArray[index] = new ImageAttributes();

                if (attrs.BackgroundAttrsArry[index] != null)
                {
                    //Set to array
                    backgroundAttrsArray[index] = attrs.BackgroundAttrsArry[index];
                }
                else
                {
                    backgroundAttrsArray[index] = attrs.BackgroundAttrs;
                }
            }

            // set tooltiop gap
            if (attrs != null && attrs.TooltipGapToButton.HasValue == true)
            {
                // Setting the gap after the tooltip exists needs the position recomputed, because
                // the gap is baked into Position only inside SetTooltipPosition.
                tooltipGapToBtn = attrs.TooltipGapToButton.Value;
                //Before set any visual then need to set tooltip position
                if (toolTip != null)
                {
                    SetTooltipPosition(tooltipPosition);
                }
            }

            // set tooltip attributes
            if (attrs != null && attrs.TooltipAttrs != null)
            {
                if (toolTip != null)
                {
                    toolTip.Update(attrs.TooltipAttrs);
                }
            }
        }

        void CreateTooltip()
        {
            //Judge if toggle button tooltip it is not present
            if (toolTip == null)
            {
                toolTip = new Tooltip() { Name = "toggle button tooltip" };
                // Creating a tooltip resets the gap to 24, overwriting any gap from earlier
                // attributes. SetAttributes after creation sets it again.
                tooltipGapToBtn = 24;

                TooltipStyle tooltipStyle = TooltipStyle.Instance;

                //creating Tooltip attribute object
                Tooltip.Attributes temp = new Tooltip.Attributes();

                //Assigning style to toltip and then apply onto controls
                temp = tooltipStyle.GetAttr("C_Tooltip_White", new Size(this.Size.Width, 116), false, EnlargeType, false) as Tooltip.Attributes;

                //If temp/style is empty then it will create a attribute object instead null object
                if (temp == null)
                {
                    // Falls back to default attributes so Update always receives a non-null
                    // object.
                    temp = new Tooltip.Attributes();
                }
                toolTip.IsNaturalWidth = true;
                toolTip.Update(temp);

                // set toolTip on visible aera
                this.Add(toolTip);
                // Raised so the tooltip draws above the background and icon views, which were
                // added earlier.
                toolTip.RaiseToTop();

                TNLog.D(" [------CreateTooltip end  ------]");
            }
        }

        // Dispose toolTip
        void DisposeTooltip()
        {
            if (toolTip != null)
            {
                this.Remove(toolTip);
                toolTip.Dispose();
                toolTip = null;
            }
        }

        /// <summary>
        ///Based on tooltip position set tooltip position with respect to ToggleButton
        /// </summary>
        /// <param name="tooltipPos">position where tooltip has to be placed with respect to toggle botton</param>
        void SetTooltipPosition(TooltipPosition tooltipPos)
        {
            switch (tooltipPos)
            {
                //When toggle button is placed at narrow area then tooltip needs to displayed at topcenter of button
                case TooltipPosition.TopCenter:
                    {
                        //Setting ArrAow image position 
                        toolTip.ArrowPosition = Tooltip.ArrowImagePosition.BottomCenter;

                        toolTip.PositionUsesPivotPoint = true;
                        toolTip.ParentOrigin = ParentOrigin.TopCenter;
                        toolTip.PivotPoint = PivotPoint.BottomCenter;
                        // The pivot is the tooltip's bottom edge at the button's top edge, so a
                        // negative Y lifts it above the button by the gap; 24 gives 24 units of
                        // space.
                        toolTip.Position = new Position(0, -tooltipGapToBtn, 0);
                        break;
                    }
                //When toggle button is placed at wide area then tooltip needs to displayed at BottomCenter of button
                //Default tooltip position will be BottomCenter
                case TooltipPosition.BottomCenter:
                    {
                        //Setting ArrAow image position 
                        toolTip.ArrowPosition = Tooltip.ArrowImagePosition.TopCenter;

                        toolTip.PositionUsesPivotPoint = true;
                        toolTip.ParentOrigin = ParentOrigin.BottomCenter;
                        toolTip.PivotPoint = PivotPoint.TopCenter;
                        // Mirror of TopCenter: the tooltip's top edge sits at the button's bottom
                        // edge and is pushed down by the gap.
                        toolTip.Position = new Position(0, tooltipGapToBtn, 0);
                        break;
                    }
            }
        }

        private void OnTapGestureDetected(object source, TapGestureDetector.DetectedEventArgs e)
        {
            // Disabled buttons ignore taps entirely, including focus change and sound.
            if (!StateEnable)
                return;
            TouchFocusManager.Instance.SetFocus(this, 0, 0);
            //Playing selct audio single effect when tapped
            AudioFeedback.Instance.Play(AudioFeedback.Pattern.Select);
            // Same click path as the Return key, but only for an enabled button. Focus is set
            // first so the state becomes Focused and the Focused -> Clicked transition can
            // animate.
            PlayMotion(currentState, States.Clicked);
            // Tap clicks pass null instead of key arguments, so Click handlers must accept a null
            // KeyEventArgs.
            clickEventHandler?.Invoke(this, null);
        }
    }
}
