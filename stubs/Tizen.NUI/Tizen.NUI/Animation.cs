// Stand-in for NUI's animation (Tizen.NUI.Animation): keeps its animators (view, property, target
// value, time span); Play ticks from the main loop (MainLoop) and, when its duration has passed,
// sets each property to its target value and raises Finished. Stop(StopFinal) sets the targets at
// once, Stop(Cancel) leaves the values where they are. Drawing nothing, it has no in-between values.
using System;
using System.Collections.Generic;
using System.Reflection;
using Tizen.Applications;

namespace Tizen.NUI
{
    public class Animation : BaseHandle
    {
        public enum States
        {
            Stopped,
            Playing,
            Paused,
        }

        public enum EndActions
        {
            Cancel,
            Discard,
            StopFinal,
        }

        private class Animator
        {
            public object Target;
            public string Property;
            public object Value;
            public bool Relative;
            public int EndTime;
        }

        private readonly List<Animator> animators = new List<Animator>();
        private int timerId;
        private int progressTimerId;
        private long startedAt;

        public Animation()
        {
        }

        public Animation(int durationMilliSeconds)
        {
            Duration = durationMilliSeconds;
        }

        public event EventHandler Finished;

        public event EventHandler ProgressReached;

        public int Duration { get; set; }

        public AlphaFunction DefaultAlphaFunction { get; set; }

        public EndActions EndAction { get; set; } = EndActions.StopFinal;

        public float ProgressNotification { get; set; }

        /// <summary>
        /// A looping animation starts again each time it ends (Finished is not raised).
        /// </summary>
        public bool Looping { get; set; }

        public States State { get; private set; } = States.Stopped;

        /// <summary>
        /// The part of the duration that has passed while playing (0..1).
        /// </summary>
        public float CurrentProgress
        {
            get
            {
                int length = Length;
                // While paused, this stub reports 0 because startedAt marks only the last Play;
                // NUI keeps the progress reached when paused.
                if (State != States.Playing || length <= 0)
                {
                    return 0;
                }
                return Math.Min(1f, (Environment.TickCount64 - startedAt) / (float)length);
            }
        }

        private int Length
        {
            get
            {
                int length = Duration;
                foreach (Animator a in animators)
                {
                    length = Math.Max(length, a.EndTime);
                }
                return length;
            }
        }

        public void AnimateTo(object target, string property, object destinationValue, AlphaFunction alphaFunction = null)
            => animators.Add(new Animator { Target = target, Property = property, Value = destinationValue, EndTime = Duration });

        /// <summary>
        /// In this stub startTime and alphaFunction are ignored, and ApplyTargets sets every target
        /// in one step when the whole animation ends; NUI moves the value from startTime to endTime
        /// along the curve.
        /// </summary>
        public void AnimateTo(object target, string property, object destinationValue, int startTime, int endTime, AlphaFunction alphaFunction = null)
            => animators.Add(new Animator { Target = target, Property = property, Value = destinationValue, EndTime = endTime });

        public void AnimateBy(object target, string property, object relativeValue, AlphaFunction alphaFunction = null)
            => animators.Add(new Animator { Target = target, Property = property, Value = relativeValue, Relative = true, EndTime = Duration });

        /// <summary>
        /// As with AnimateTo, startTime and alphaFunction are ignored here, while NUI spreads the
        /// change over that period along the curve.
        /// </summary>
        public void AnimateBy(object target, string property, object relativeValue, int startTime, int endTime, AlphaFunction alphaFunction = null)
            => animators.Add(new Animator { Target = target, Property = property, Value = relativeValue, Relative = true, EndTime = endTime });

        public void Clear() => animators.Clear();

        /// <summary>
        /// In this stub, Play after Pause starts over with a fresh startedAt and a timer for the
        /// full Length; NUI resumes from where it paused.
        /// </summary>
        public void Play()
        {
            StopTimers();
            State = States.Playing;
            startedAt = Environment.TickCount64;
            int length = Length;
            timerId = MainLoop.AddTimer((uint)length, () =>
            {
                timerId = 0;
                Finish();
                return false;
            });
            if (ProgressNotification > 0 && ProgressReached != null)
            {
                progressTimerId = MainLoop.AddTimer((uint)(length * ProgressNotification), () =>
                {
                    progressTimerId = 0;
                    ProgressReached?.Invoke(this, EventArgs.Empty);
                    return false;
                });
            }
        }

        public void Pause()
        {
            if (State == States.Playing)
            {
                StopTimers();
                State = States.Paused;
            }
        }

        public void Stop() => Stop(EndAction);

        public void Stop(EndActions action)
        {
            if (State == States.Stopped)
            {
                return;
            }
            StopTimers();
            State = States.Stopped;
            if (action == EndActions.StopFinal)
            {
                ApplyTargets();
            }
        }

        private void Finish()
        {
            StopTimers();
            State = States.Stopped;
            if (EndAction != EndActions.Discard)
            {
                ApplyTargets();
            }
            if (Looping)
            {
                Play();
                return;
            }
            Finished?.Invoke(this, EventArgs.Empty);
        }

        private void StopTimers()
        {
            if (timerId != 0)
            {
                MainLoop.RemoveTimer(timerId);
                timerId = 0;
            }
            if (progressTimerId != 0)
            {
                MainLoop.RemoveTimer(progressTimerId);
                progressTimerId = 0;
            }
        }

        private void ApplyTargets()
        {
            foreach (Animator a in animators.ToArray())
            {
                PropertyInfo property = a.Target?.GetType().GetProperty(a.Property, BindingFlags.Public | BindingFlags.Instance);
                if (property == null || !property.CanWrite)
                {
                    continue;
                }
                object value = a.Value;
                if (a.Relative && value is IConvertible && property.PropertyType.IsPrimitive)
                {
                    value = Convert.ToDouble(property.GetValue(a.Target)) + Convert.ToDouble(value);
                }
                if (value is IConvertible && property.PropertyType.IsPrimitive)
                {
                    value = Convert.ChangeType(value, property.PropertyType);
                }
                if (value == null || property.PropertyType.IsInstanceOfType(value))
                {
                    property.SetValue(a.Target, value);
                }
            }
        }

        protected override void Dispose(DisposeTypes type)
        {
            StopTimers();
            State = States.Stopped;
        }
    }
}
