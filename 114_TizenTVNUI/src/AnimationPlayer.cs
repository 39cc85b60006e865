/*
 * Wraps either a NUI Animation or a PhysicsAnimation, chosen once by AnimatorType, behind one API
 * that queues property animations and plays, pauses, stops and clears them. Construction creates
 * the animation object. For motion types found in AnimationStyle.TVMotionCuveTable, it also fills
 * defaultParam with a preset property, target and curve, sets Duration and queues the preset, so a
 * later Play runs it. The other members switch on Animator and forward to the matching object,
 * doing nothing when it does not exist. defaultParam is shared state: AnimateTo borrows its curve,
 * and EnlargeUpdate rewrites its target and queues it again.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.NUI
{
    internal class AnimationPlayer : NUIDisposable
    {
        /// <summary>
        /// Only the object matching Animator is ever created; the other field stays null.
        /// </summary>
        private Tizen.NUI.Animation NUIAni = null;
        /// <summary>
        /// Used only when Animator is PhysicsAnimator.
        /// </summary>
        private PhysicsAnimation PhysicsAni = null;              
        private int duration;
        /// <summary>
        /// Template used by Initialize and EnlargeUpdate; it starts with an empty view list that
        /// the view-taking constructors fill or replace.
        /// </summary>
        private AnimationParameter defaultParam = new AnimationParameter();
        /// <summary>
        /// Fallback curve for the view-and-property AnimateTo overloads only; the
        /// AnimationParameter overloads fall back on defaultParam.CurveType instead.
        /// </summary>
        private AnimationCurve defaultAnimationCurve;
        /// <summary>
        /// Stays null only when a view-taking constructor got null and returned early; then no
        /// switch case matches, and every forwarding call does nothing.
        /// </summary>
        private AnimatorType? Animator = null;

        /// <summary>
        /// Local mirror of the end actions. EndAction and the Stop overload taking a NUI value
        /// convert by member name, while Stop(EndActions) casts by numeric value.
        /// </summary>
        public enum EndActions
        {
            Cancel,
            Discard,
            StopFinal
        };
        /// <summary>
        /// Reported by State, which matches it by name to the underlying animation's state.
        /// </summary>
        public enum States
        {
            Stopped,
            Playing,
            Paused
        };

        /// <summary>
        /// On null it returns before Animator is set and before any animation object is created, so
        /// the player stays inert. Otherwise the view becomes the only entry in defaultParam's list
        /// before Initialize queues any preset.
        /// </summary>
        public AnimationPlayer(Tizen.NUI.BaseComponents.View animatee, TVMotionType motionType, AnimatorType type = AnimatorType.NUIAnimator)
        {
            if (animatee == null)
            {
                return;
            }
            if (defaultParam != null)
            {
                defaultParam.Animatees.Add(animatee);
                defaultParam.CurveType = AnimationCurve.Basic;
                defaultAnimationCurve = AnimationCurve.Basic;
            }      
            this.MotionType = motionType;
            this.Animator = type;
            Initialize();
        }

        /// <summary>
        /// Copies the list, so later changes to the caller's list do not change which views the
        /// preset or EnlargeUpdate animate.
        /// </summary>
        public AnimationPlayer(List<Tizen.NUI.BaseComponents.View> animatees, TVMotionType motionType, AnimatorType type = AnimatorType.NUIAnimator)
        {
            if (animatees == null)
            {
                return;
            }
            if (defaultParam != null)
            {
                defaultParam.Animatees = new List<Tizen.NUI.BaseComponents.View>(animatees);
                defaultParam.CurveType = AnimationCurve.Basic;
                defaultAnimationCurve = AnimationCurve.Basic;
            }
            this.MotionType = motionType;
            this.Animator = type;
            Initialize();
        }

        /// <summary>
        /// Initialize queues nothing here: even if a preset applied, AnimateTo skips a parameter
        /// with no views, so callers queue their own animations.
        /// </summary>
        public AnimationPlayer(AnimatorType type = AnimatorType.NUIAnimator)
        {
            this.MotionType = TVMotionType.UserDefine;
            this.Animator = type;
            Initialize();
        }
        /// <summary>
        /// Duration is set after Initialize has created the animation object, so the value reaches
        /// that object and replaces any preset duration.
        /// </summary>
        public AnimationPlayer(int duration, AnimatorType type = AnimatorType.NUIAnimator)
        {
            this.MotionType = TVMotionType.UserDefine;
            this.Animator = type;
            Initialize();
            this.Duration = duration;
        }

        /// <summary>
        /// Creation has to come first, because the Duration setter and AnimateTo calls below
        /// forward only to an existing animation object. Motion types missing from
        /// TVMotionCuveTable get no preset at all. That includes Appear and Disappear, even though
        /// they choose their curves themselves.
        /// </summary>
        private void Initialize()
        {
            // Preset animation according to motionType
            switch (Animator)
            {
                case AnimatorType.NUIAnimator:
                    if (NUIAni == null)
                    {
                        NUIAni = new Tizen.NUI.Animation();
                    }
                    break;
                case AnimatorType.PhysicsAnimator:
                    if (PhysicsAni == null)
                    {
                        PhysicsAni = new PhysicsAnimation();
                    }
                    break;
            }
            // This check runs before the switch, so the table lookups in the cases cannot throw
            // KeyNotFoundException.
            if (AnimationStyle.TVMotionCuveTable.ContainsKey(this.MotionType) == false)
            {
                return;
            }
            // Each case sets property, target, curve and Duration on defaultParam and queues it
            // with AnimateTo; nothing plays until Play is called.
            switch (this.MotionType)
            {
                case TVMotionType.FocusIn:
                    defaultParam.CurveType = AnimationStyle.TVMotionCuveTable[this.MotionType];
                    defaultParam.Property = "Scale";
                    // Scales x and y to the focus size and keeps z at the original scale.
                    defaultParam.DestinationValue = new Vector3(Constants.SCALE_FOCUS_IN, Constants.SCALE_FOCUS_IN, Constants.SCALE_ORIGINAL);
                    this.Duration = Constants.DURATION_FOCUS_IN;
                    this.AnimateTo(defaultParam);
                    break;
                case TVMotionType.FocusOut:
                    defaultParam.CurveType = AnimationStyle.TVMotionCuveTable[this.MotionType];
                    defaultParam.Property = "Scale";
                    defaultParam.DestinationValue = new Vector3(Constants.SCALE_ORIGINAL, Constants.SCALE_ORIGINAL, Constants.SCALE_ORIGINAL);
                    this.Duration = Constants.DURATION_FOCUS_OUT;
                    this.AnimateTo(defaultParam);
                    break;
                case TVMotionType.DimIn:
                    defaultParam.CurveType = AnimationStyle.TVMotionCuveTable[this.MotionType];
                    defaultParam.Property = "Opacity";
                    defaultParam.DestinationValue = Constants.OPACITY_DIM;
                    this.Duration = Constants.DURATION_DIM_IN;
                    this.AnimateTo(defaultParam);
                    break;
                case TVMotionType.DimOut:
                    defaultParam.CurveType = AnimationStyle.TVMotionCuveTable[this.MotionType];
                    defaultParam.Property = "Opacity";
                    defaultParam.DestinationValue = Constants.OPACITY_ORIGINAL;
                    this.Duration = Constants.DURATION_DIM_IN;
                    this.AnimateTo(defaultParam);
                    break;
                case TVMotionType.SelectIn:
                    defaultParam.CurveType = AnimationStyle.TVMotionCuveTable[this.MotionType];
                    defaultParam.Property = "Scale";
                    defaultParam.DestinationValue = new Vector3(Constants.SCALE_ORIGINAL, Constants.SCALE_ORIGINAL, Constants.SCALE_ORIGINAL);
                    this.Duration = Constants.DURATION_SELECT_IN;
                    this.AnimateTo(defaultParam);
                    break;
                case TVMotionType.SelectOut:
                    defaultParam.CurveType = AnimationStyle.TVMotionCuveTable[this.MotionType];
                    defaultParam.Property = "Scale";
                    defaultParam.DestinationValue = new Vector3(Constants.SCALE_FOCUS_IN, Constants.SCALE_FOCUS_IN, Constants.SCALE_ORIGINAL);
                    this.Duration = Constants.DURATION_SELECT_OUT;
                    this.AnimateTo(defaultParam);
                    break;
                // Queues two back-to-back segments in one animation. From 0 to DURATION_PRESS the
                // views scale to the original size. From DURATION_PRESS to DURATION_PRESS +
                // DURATION_RELEASE they scale back to the focus size. Duration is that same sum,
                // so the second segment ends exactly when the animation does.
                case TVMotionType.PressFeedback:
                     defaultParam.CurveType = AnimationStyle.TVMotionCuveTable[this.MotionType];
                    defaultParam.Property = "Scale";
                    defaultParam.DestinationValue = new Vector3(Constants.SCALE_ORIGINAL, Constants.SCALE_ORIGINAL, Constants.SCALE_ORIGINAL);
                    defaultParam.StartTime = 0;
                    defaultParam.EndTime = Constants.DURATION_PRESS;
                    this.Duration = Constants.DURATION_PRESS + Constants.DURATION_RELEASE;
                    this.AnimateTo(defaultParam);
                    // The clone owns a separate view list, so the Dispose below does not empty
                    // defaultParam's views. defaultParam itself keeps StartTime 0 and EndTime
                    // DURATION_PRESS afterwards.
                    AnimationParameter tmpParam = defaultParam.Clone();
                    tmpParam.DestinationValue = new Vector3(Constants.SCALE_FOCUS_IN, Constants.SCALE_FOCUS_IN, Constants.SCALE_ORIGINAL);
                    tmpParam.StartTime = Constants.DURATION_PRESS;
                    tmpParam.EndTime = Constants.DURATION_PRESS + Constants.DURATION_RELEASE;
                    this.AnimateTo(tmpParam);
                    tmpParam.Dispose();
                    tmpParam = null;
                    break;
                // Scale and opacity run in parallel from time 0, with separate end times and
                // curves. defaultParam keeps the Elastic curve afterwards, so later
                // AnimateTo(AnimationParameter) calls without a curve take Elastic.
                case TVMotionType.Appear:
                    this.Duration = Constants.DURATION_APPEAR_SCALE;
                    defaultParam.Property = "Scale";
                    defaultParam.DestinationValue = new Vector3(Constants.SCALE_ORIGINAL, Constants.SCALE_ORIGINAL, Constants.SCALE_ORIGINAL);
                    defaultParam.StartTime = 0;
                    defaultParam.EndTime = Constants.DURATION_APPEAR_SCALE;
                    defaultParam.CurveType = AnimationCurve.Elastic;
                    this.AnimateTo(defaultParam);

                    // Cloned after the first AnimateTo so it inherits the views, then given its
                    // own property, target, window and curve.
                    AnimationParameter tmpParam1 = defaultParam.Clone();
                    tmpParam1.Property = "Opacity";
                    tmpParam1.DestinationValue = Constants.OPACITY_ORIGINAL;
                    tmpParam1.StartTime = 0;
                    tmpParam1.EndTime = Constants.DURATION_APPEAR_OPACITY;
                    tmpParam1.CurveType = AnimationCurve.Basic;
                    
                    this.AnimateTo(tmpParam1);
                    tmpParam1.Dispose();
                    tmpParam1 = null;
                    break;
                // Follows the Appear pattern: scale toward SCALE_APPEAR with the Out curve and
                // opacity toward OPACITY_HIDE with Basic, both starting at time 0.
                case TVMotionType.Disappear:
                    this.Duration = Constants.DURATION_DISAPPEAR;
                    defaultParam.Property = "Scale";
                    defaultParam.DestinationValue = new Vector3(Constants.SCALE_APPEAR, Constants.SCALE_APPEAR, Constants.SCALE_APPEAR);
                    defaultParam.StartTime = 0;
                    defaultParam.EndTime = Constants.DURATION_APPEAR_SCALE;
                    defaultParam.CurveType = AnimationCurve.Out;

                    this.AnimateTo(defaultParam);

                    AnimationParameter tmpParam2 = defaultParam.Clone();
                    tmpParam2.Property = "Opacity";
                    tmpParam2.DestinationValue = Constants.OPACITY_HIDE;
                    tmpParam2.StartTime = 0;
                    tmpParam2.EndTime = Constants.DURATION_APPEAR_OPACITY;
                    tmpParam2.CurveType = AnimationCurve.Basic;
                    this.AnimateTo(tmpParam2);
                    tmpParam2.Dispose();
                    tmpParam2 = null;
                    break;
                case TVMotionType.Show:
                    defaultParam.CurveType = AnimationStyle.TVMotionCuveTable[this.MotionType];
                    defaultParam.Property = "Opacity";
                    defaultParam.DestinationValue = Constants.OPACITY_ORIGINAL;
                    this.Duration = Constants.DURATION_HIDE;
                    this.AnimateTo(defaultParam);
                    break;
                case TVMotionType.Hide:
                    defaultParam.CurveType = AnimationStyle.TVMotionCuveTable[this.MotionType];
                    defaultParam.Property = "Opacity";
                    defaultParam.DestinationValue = Constants.OPACITY_HIDE;
                    this.Duration = Constants.DURATION_HIDE;
                    this.AnimateTo(defaultParam);
                    break;
                // Queues nothing; it only sets the curve that later AnimateTo(AnimationParameter)
                // calls without their own curve will take.
                case TVMotionType.Scroll:
                    defaultParam.CurveType = AnimationStyle.TVMotionCuveTable[this.MotionType];
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the focus animation for a new enlarge state. A playing animation is first
        /// stopped with StopFinal, then Clear drops the queued animators so the new queue does not
        /// stack on the old one. Only FocusIn and FocusOut get a new target, with x and y
        /// multiplied by SCALE_ENLARGE and z kept at SCALE_ORIGINAL. Other motion types just queue
        /// defaultParam again unchanged. Nothing is played here.
        /// </summary>
        public void EnlargeUpdate(bool bEnlarge)
        {
            if (this.State == States.Playing)
                this.Stop(EndActions.StopFinal);

            this.Clear();

            switch (MotionType)
            {
                case TVMotionType.FocusIn:
                    if (bEnlarge == false)
                        defaultParam.DestinationValue = new Vector3(Constants.SCALE_FOCUS_IN, Constants.SCALE_FOCUS_IN, Constants.SCALE_ORIGINAL);
                    else
                        defaultParam.DestinationValue = new Vector3(Constants.SCALE_FOCUS_IN * Constants.SCALE_ENLARGE, Constants.SCALE_FOCUS_IN * Constants.SCALE_ENLARGE, Constants.SCALE_ORIGINAL);

                    break;
                case TVMotionType.FocusOut:
                    if (bEnlarge == false)
                        defaultParam.DestinationValue = new Vector3(Constants.SCALE_ORIGINAL, Constants.SCALE_ORIGINAL, Constants.SCALE_ORIGINAL);
                    else
                        defaultParam.DestinationValue = new Vector3(Constants.SCALE_ORIGINAL * Constants.SCALE_ENLARGE, Constants.SCALE_ORIGINAL * Constants.SCALE_ENLARGE, Constants.SCALE_ORIGINAL);

                    break;
            }
            this.AnimateTo(defaultParam);
        }

        /// <summary>
        /// Handlers go straight to the active animation object's Finished event. With no such
        /// object they are dropped, and a removal only works through the same object.
        /// </summary>
        public event EventHandler Finished
        {
            add
            {
                switch (Animator)
                {
                    case AnimatorType.NUIAnimator:
                        if (NUIAni != null)
                        {
                            NUIAni.Finished += value;
                        }
                        break;
                    case AnimatorType.PhysicsAnimator:
                        if (PhysicsAni != null)
                        {
                            PhysicsAni.Finished += value;
                        }
                        break;
                }
            }
            remove
            {
                switch (Animator)
                {
                    case AnimatorType.NUIAnimator:
                        if (NUIAni != null)
                        {
                            NUIAni.Finished -= value;
                        }
                        break;
                    case AnimatorType.PhysicsAnimator:
                        if (PhysicsAni != null)
                        {
                            PhysicsAni.Finished -= value;
                        }
                        break;
                }
            }
        }

        public TVMotionType MotionType
        {
            get;
            set;
        }

        /// <summary>
        /// Read only by the view-and-property AnimateTo overloads; setting it leaves
        /// defaultParam.CurveType unchanged.
        /// </summary>
        public AnimationCurve DefaultAnimationCurve
        {
            get
            {
                return defaultAnimationCurve;
            }
            set
            {
                defaultAnimationCurve = value;
            }
        }

        /// <summary>
        /// Only the NUI animation supports looping; with any other animator the getter returns
        /// false and the setter is ignored.
        /// </summary>
        public bool Looping
        {
            get
            {
                if (Animator == AnimatorType.NUIAnimator)
                { 
                    return NUIAni.Looping;
                }
                return false;
            }
            set
            {
                if (Animator == AnimatorType.NUIAnimator)
                {
                    NUIAni.Looping = value;
                }
            }
        }

        /// <summary>
        /// Converts between the two enums by member name, ignoring case, and Enum.Parse throws
        /// ArgumentException for a name with no match. Animators other than NUI report Cancel and
        /// ignore the setter.
        /// </summary>
        public EndActions EndAction
        {
            get
            {
                if (Animator == AnimatorType.NUIAnimator)
                {
                        return (EndActions)Enum.Parse(typeof(EndActions), NUIAni.EndAction.ToString(), true);
                }
                return EndActions.Cancel;
            }
            set
            {
                if (Animator == AnimatorType.NUIAnimator)
                {
                        NUIAni.EndAction = (Tizen.NUI.Animation.EndActions)Enum.Parse(typeof(Tizen.NUI.Animation.EndActions), value.ToString(), true);
                }
            }
        }

        /// <summary>
        /// The getter returns the live object, so edits to it change later EnlargeUpdate calls and
        /// AnimateTo curve fallbacks. The setter stores a clone, so later edits to the passed
        /// object have no effect; a null value throws NullReferenceException.
        /// </summary>
        public AnimationParameter DefaultParam
        {
            get
            {
                return defaultParam;
            }
            set
            {
                defaultParam = value.Clone();
            }
        }

        /// <summary>
        /// Stores the value and forwards it to the active animation object; the stored value stays
        /// even when no object exists.
        /// </summary>
        public int Duration
        {
            get
            {
                return duration;
            }
            set
            {
                if (duration < 0)
                {
                    throw new ArgumentException("Duration must be non-negative");
                }
                duration = value;

                switch (Animator)
                {
                    case AnimatorType.NUIAnimator:
                        if (NUIAni != null)
                        {
                            NUIAni.Duration = duration;
                        }
                        break;
                    case AnimatorType.PhysicsAnimator:
                        if (PhysicsAni != null)
                        {
                            PhysicsAni.Duration = duration;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Reports Stopped when there is no animation object; otherwise it matches the object's
        /// state to States by name, ignoring case.
        /// </summary>
        public States State
        {
                get
                {
                    States state = States.Stopped;
                    switch (Animator)
                    {
                        case AnimatorType.NUIAnimator:
                            if (NUIAni != null)
                            {
                                state = (States)Enum.Parse(typeof(States), NUIAni.State.ToString(), true);
                            }
                            break;
                        case AnimatorType.PhysicsAnimator:
                            if (PhysicsAni != null)
                            {
                                state = (States)Enum.Parse(typeof(States), PhysicsAni.State.ToString(), true);
                            }
                            break;
                    }
                    return state;
                }
        }

        /// <summary>
        /// Works on a clone, so filling in the curve never changes the caller's parameter. It
        /// returns without queuing anything when there are no views, no property or no target. Each
        /// view gets its own AnimateTo call on the active object.
        /// </summary>
        public void AnimateTo(AnimationParameter animationParam)
        {
            AnimationParameter animateParam = animationParam.Clone();
            if (animateParam.Animatees == null || animateParam.Animatees.Count == 0 || animateParam.Property == null || animateParam.DestinationValue == null)
            {
                return;
            }
            
            // A parameter without a curve takes defaultParam's, which the view-taking constructors
            // set to Basic and Initialize may replace.
            if (animateParam.CurveType == null)
            {
                animateParam.CurveType = defaultParam.CurveType;
            }
            switch (Animator)
            {
                case AnimatorType.NUIAnimator:
                    if (NUIAni == null)
                    {
                        break;
                    }
                    // The time window applies only when both bounds are set; with one bound or
                    // none, each view is animated over the whole duration.
                    if (animateParam.StartTime != null && animateParam.EndTime != null)
                    {
                        foreach (Tizen.NUI.BaseComponents.View item in animateParam.Animatees)
                        {
                            NUIAni.AnimateTo(item, animateParam.Property, animateParam.DestinationValue, (int)animateParam.StartTime, (int)animateParam.EndTime, AnimationStyle.NUIAlphaFunction[(AnimationCurve)animateParam.CurveType]);
                        }
                    }
                    else
                    {
                        foreach (Tizen.NUI.BaseComponents.View item in animateParam.Animatees)
                        {
                            NUIAni.AnimateTo(item, animateParam.Property, animateParam.DestinationValue, AnimationStyle.NUIAlphaFunction[(AnimationCurve)animateParam.CurveType]);
                        }
                    }
                    break;
                case AnimatorType.PhysicsAnimator:
                    if (PhysicsAni == null)
                    {
                        break;
                    }
                    if (animateParam.StartTime != null && animateParam.EndTime != null)
                    {
                        foreach (Tizen.NUI.BaseComponents.View item in animateParam.Animatees)
                        {
                            PhysicsAni.AnimateTo(item, animateParam.Property, animateParam.DestinationValue, (int)animateParam.StartTime, (int)animateParam.EndTime, AnimationStyle.PhysicsAlphaFunction[(AnimationCurve)animateParam.CurveType]);
                        }
                    }
                    else
                    {
                        foreach (Tizen.NUI.BaseComponents.View item in animateParam.Animatees)
                        {
                            PhysicsAni.AnimateTo(item, animateParam.Property, animateParam.DestinationValue, AnimationStyle.PhysicsAlphaFunction[(AnimationCurve)animateParam.CurveType]);
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Queues each parameter in order through the single-parameter overload, so each one is
        /// cloned and checked on its own.
        /// </summary>
        public void AnimateTo(List<AnimationParameter> animationParams)
        {
            foreach (AnimationParameter animPara in animationParams)
            {
                AnimateTo(animPara);
            }
        }

        /// <summary>
        /// Single-view form that skips the parameter checks and animates over the whole duration.
        /// </summary>
        public void AnimateTo(Tizen.NUI.BaseComponents.View target, string property, Object destinationValue, AnimationCurve? curveType = null)
        {
            // An empty nullable boxes to null, so ReferenceEquals picks defaultAnimationCurve
            // exactly when no curve is passed.
            AnimationCurve? actualCurveType = Object.ReferenceEquals(curveType, null) ? defaultAnimationCurve : curveType;
            switch (Animator)
            {
                case AnimatorType.NUIAnimator:
                    if (NUIAni == null)
                    {
                        break;
                    }
                    NUIAni.AnimateTo(target, property, destinationValue, AnimationStyle.NUIAlphaFunction[(AnimationCurve)actualCurveType]);
                    break;
                case AnimatorType.PhysicsAnimator:
                    if (PhysicsAni == null)
                    {
                        break;
                    }
                    PhysicsAni.AnimateTo(target, property, destinationValue, AnimationStyle.PhysicsAlphaFunction[(AnimationCurve)actualCurveType]);
                    break;
            }
        }

        /// <summary>
        /// Same as the overload above, but limited to the window from startTime to endTime.
        /// </summary>
        public void AnimateTo(Tizen.NUI.BaseComponents.View target, string property, Object destinationValue, int startTime, int endTime, AnimationCurve? curveType = null)
        {
            AnimationCurve? actualCurveType = Object.ReferenceEquals(curveType, null) ? defaultAnimationCurve : curveType;
            switch (Animator)
            {
                case AnimatorType.NUIAnimator:
                    if (NUIAni == null)
                    {
                        break;
                    }
                    NUIAni.AnimateTo(target, property, destinationValue, startTime, endTime, AnimationStyle.NUIAlphaFunction[(AnimationCurve)actualCurveType]);
                    break;
                case AnimatorType.PhysicsAnimator:
                    if (PhysicsAni == null)
                    {
                        break;
                    }
                    PhysicsAni.AnimateTo(target, property, destinationValue, startTime, endTime, AnimationStyle.PhysicsAlphaFunction[(AnimationCurve)actualCurveType]);
                    break;
            }
        }

        /// <summary>
        /// Plays whatever has been queued, including any preset from Initialize.
        /// </summary>
        public void Play()
        {
            switch (Animator)
            {
                case AnimatorType.NUIAnimator:
                    if (NUIAni != null)
                    {
                        NUIAni.Play();
                    }
                    break;
                case AnimatorType.PhysicsAnimator:
                    if (PhysicsAni != null)
                    {
                        PhysicsAni.Play();
                    }
                    break;
            }
        }

        /// <summary>
        /// Stops with a NUI end action, taken by name as the EndAction property takes it.
        /// </summary>
        public void Stop(Tizen.NUI.Animation.EndActions endAction)
        {
            // Enum.Parse throws ArgumentException if the name has no counterpart among Cancel,
            // Discard and StopFinal.
            Stop((EndActions)Enum.Parse(typeof(EndActions), endAction.ToString(), true));
        }

        /// <summary>
        /// Casts by numeric value rather than by name, so each local member maps to the member with
        /// the same underlying value; the default, Cancel, is 0.
        /// </summary>
        public void Stop(EndActions endAction = EndActions.Cancel)
        {
            switch (Animator)
            {
                case AnimatorType.NUIAnimator:
                    if (NUIAni != null)
                    {
                        NUIAni.Stop((Tizen.NUI.Animation.EndActions)endAction);
                    }
                    break;
                case AnimatorType.PhysicsAnimator:
                    if (PhysicsAni != null)
                    {
                        PhysicsAni.Stop((PhysicsAnimation.EndActions)endAction);
                    }
                    break;
            }
        }

        public void Pause()
        {
            switch (Animator)
            {
                case AnimatorType.NUIAnimator:
                    if (NUIAni != null)
                    {
                        NUIAni.Pause();
                    }
                    break;
                case AnimatorType.PhysicsAnimator:
                    if (PhysicsAni != null)
                    {
                        PhysicsAni.Pause();
                    }
                    break;
            }
        }

        /// <summary>
        /// Removes the queued animations; EnlargeUpdate calls this before queuing its new target.
        /// </summary>
        public void Clear()
        {
            switch (Animator)
            {
                case AnimatorType.NUIAnimator:
                    if (NUIAni != null)
                    {
                        NUIAni.Clear();
                    }
                    break;
                case AnimatorType.PhysicsAnimator:
                    if (PhysicsAni != null)
                    {
                        PhysicsAni.Clear();
                    }
                    break;
            }
        }

        /// <summary>
        /// Explicit disposal stops, clears and disposes the active animation object, then nulls the
        /// field; other disposal types leave that object alone. In both cases defaultParam's view
        /// list is cleared and the field is set to null.
        /// </summary>
        protected override void Dispose(DisposeTypes type)
        {
            if (disposed)
            {
                return;
            }

            if (type == Tizen.NUI.DisposeTypes.Explicit)
            {
                switch (Animator)
                {
                    case AnimatorType.NUIAnimator:
                        if (NUIAni != null)
                        {
                            NUIAni.Stop();
                            NUIAni.Clear();
                            NUIAni.Dispose();
                            NUIAni = null;
                        }
                        break;
                    case AnimatorType.PhysicsAnimator:
                        if (PhysicsAni != null)
                        {
                            PhysicsAni.Stop();
                            PhysicsAni.Clear();
                            PhysicsAni.Dispose();
                            PhysicsAni = null;
                        }
                        break;
                }
            }

            if (defaultParam != null)
            {
                defaultParam.Dispose();
                defaultParam = null;
            }
        }

    }
}
