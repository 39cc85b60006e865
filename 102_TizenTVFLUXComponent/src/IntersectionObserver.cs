/*
 * Tracks which registered views intersect the root view's rectangle, adjusted by an offset, and
 * raises an event listing views that became visible and views that stopped being visible since the
 * last check. Each view is stored by ID with its last known visibility, and CheckIntersections
 * compares a fresh intersection ratio against that stored state, reporting only changes. Optional
 * debounce and throttle timers are created the first time their interval properties are set: a
 * running throttle skips checks, and a debounce tick runs one more check that ignores the
 * throttle. Views are unregistered when removed from the window, and Dispose detaches the timers
 * and handlers.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using System;
using System.Collections.Generic;

namespace Tizen.TV.FLUX.Component
{
    internal class IntersectionObserver
    {
        // Sets only through the constructor
        private UnitOffset DetectingAreaOffset = null;

        /// <summary>
        /// The first list holds views that became visible and the second holds views that stopped
        /// being visible, both in dictionary enumeration order.
        /// </summary>
        internal delegate void IntersectionObserverEventHandler(IList<View> incoming, IList<View> outgoing);

        /// <summary>
        /// Becomes true after any check that records visibility and false again only through
        /// ClearVisibilityHistory.
        /// </summary>
        public bool HasVisibilityHistory { get; private set; } = false;
        /// <summary>
        /// Keyed by View.ID, so registering the same view twice keeps one entry and one handler.
        /// </summary>
        private Dictionary<uint, Entry> observeEntries = new Dictionary<uint, Entry>();
        /// <summary>
        /// Reused buffer that GetRectangle refills on every check before the offset is applied.
        /// </summary>
        private Rectangle rootRect = new Rectangle();
        private Timer debounce = null;
        private Timer throttle = null;
        private uint debounceInterval = 0;
        private uint throttleInterval = 0;

        public IntersectionObserver(View root, UnitOffset detectingAreaOffset)
        {
            if (root == null)
            {
                throw new System.ArgumentNullException("the param 'root' cannot be null");
            }

            Root = root;
            DetectingAreaOffset = detectingAreaOffset;
        }

        // Event Interface
        public event IntersectionObserverEventHandler Intersect;
        // Properties
        private View Root { get; }
        public uint DebounceInterval
        {
            get
            {
                return debounceInterval;
            }
            set
            {
                debounceInterval = value;
                // The first set creates the timer and subscribes its tick handler, and later sets
                // only change the interval.
                ConfigureTimer(ref debounce, OnDebounceTimerTick, value);
            }
        }
        public uint ThrottleInterval
        {
            get
            {
                return throttleInterval;
            }
            set
            {
                throttleInterval = value;
                ConfigureTimer(ref throttle, OnThrottleTimerTick, value);
            }
        }

        /// <summary>
        /// The dictionary is set to null at the end, so Register, Unregister and the checks must
        /// not be called afterwards.
        /// </summary>
        public void Dispose()
        {
            if (debounce != null)
            {
                debounce.Tick -= OnDebounceTimerTick;
                debounce.Dispose();
                debounce = null;
            }

            if (throttle != null)
            {
                throttle.Tick -= OnThrottleTimerTick;
                throttle.Dispose();
                throttle = null;
            }

            foreach (var entry in observeEntries.Values)
            {
                entry.Target.RemovedFromWindow -= OnViewDisconnectedFromStage;
            }

            observeEntries.Clear();
            observeEntries = null;
        }

        public void Register(View view)
        {
            if (view == null)
            {
                return;
            }

            if (!observeEntries.ContainsKey(view.ID))
            {
                observeEntries.Add(view.ID, new Entry(view));
                view.RemovedFromWindow += OnViewDisconnectedFromStage;
            }
        }

        public void Unregister(View view)
        {
            if (view == null)
            {
                return;
            }

            if (observeEntries.ContainsKey(view.ID))
            {
                observeEntries.Remove(view.ID);
                view.RemovedFromWindow -= OnViewDisconnectedFromStage;
            }
        }

        /// <summary>
        /// Records a baseline without raising Intersect, so the next CheckIntersections reports
        /// only later changes; it ignores scroll offsets and both timers.
        /// </summary>
        public void CheckIntersectionsWithoutNotification()
        {
            RectUtil.GetRectangle(Root, ref rootRect);
            RectUtil.ApplyMargin(rootRect, DetectingAreaOffset);

            foreach (var entry in observeEntries.Values)
            {
                entry.Visibility = RectUtil.GetIntersectionRatio(entry.Target, rootRect, null) > 0;
            }

            HasVisibilityHistory = true;
        }

        /// <summary>
        /// Marks every view invisible, so the next CheckIntersections reports each intersecting
        /// view as incoming.
        /// </summary>
        public void ClearVisibilityHistory()
        {
            foreach (var entry in observeEntries.Values)
            {
                entry.Visibility = false;
            }

            HasVisibilityHistory = false;
        }

        public void CheckIntersections(Vector2 scrollAmount = null, bool ignoreThrottle = false, Dictionary<uint, float> layoutAnimationDiffs = null)
        {
            if (observeEntries.Count == 0)
            {
                return;
            }

            // While a debounce window is open, each check calls Start on the debounce timer again,
            // so its tick runs a check after the calls stop.
            if (debounce?.IsRunning() == true)
            {
                StartDebounceTimer();
            }
            // A running throttle drops this check, unless the caller passes ignoreThrottle as the
            // debounce tick does.
            if (throttle?.IsRunning() == true && !ignoreThrottle)
            {
                return;
            }

            var incomings = new List<View>();
            var outgoings = new List<View>();

            RectUtil.GetRectangle(Root, ref rootRect);
            RectUtil.ApplyMargin(rootRect, DetectingAreaOffset);

            // Stays null when no scroll amount or animation diffs are given, and
            // GetIntersectionRatio then gets no offset.
            Vector2 cumulatedOffset = null;
            float parentScrollAmountY = 0;
            if (scrollAmount != null)
            {
                parentScrollAmountY = scrollAmount.Y;
                cumulatedOffset = new Vector2(scrollAmount.X, scrollAmount.Y);
            }

            foreach (var entry in observeEntries.Values)
            {
                // The one offset vector is changed for each entry: Y becomes scroll Y plus that
                // view's animation diff, and X keeps the scroll X or 0. For example, scroll Y 100
                // and diff -20 give an offset Y of 80, and a view with no diff gets 100.
                if (layoutAnimationDiffs != null)
                {
                    float anmiationDiffY;
                    if (layoutAnimationDiffs.ContainsKey(entry.Target.ID))
                    {
                        anmiationDiffY = layoutAnimationDiffs[entry.Target.ID];
                    }
                    else
                    {
                        anmiationDiffY = 0;
                    }

                    if (cumulatedOffset == null)
                    {
                        cumulatedOffset = new Vector2();
                    }
                    cumulatedOffset.Y = parentScrollAmountY + anmiationDiffY;
                }

                // If the returned value is greater than 0, the view intersected
                var elementVisibility = RectUtil.GetIntersectionRatio(entry.Target, rootRect, cumulatedOffset) > 0;
                // Views whose visibility did not change are left out of both lists.
                if (entry.Visibility == elementVisibility)
                {
                    continue;
                }

                if (elementVisibility)
                {
                    incomings.Add(entry.Target);
                }
                else
                {
                    outgoings.Add(entry.Target);
                }
                entry.Visibility = elementVisibility;
            }

            HasVisibilityHistory = true;

            // The event is raised only when at least one view changed.
            if (incomings.Count > 0 || outgoings.Count > 0)
            {
                Intersect?.Invoke(incomings.ToArray(), outgoings.ToArray());
            }

            // The throttle window opens after every completed check, even one that found no
            // changes.
            StartThrottleTimer();
        }

        public void StartDebounceTimer()
        {
            if (debounce == null)
            {
                return;
            }

            debounce.Start();
        }

        public void StartThrottleTimer()
        {
            if (throttle == null)
            {
                return;
            }

            throttle.Start();
        }

        /// <summary>
        /// Takes the field by ref so the timer it creates is stored in the caller's debounce or
        /// throttle field.
        /// </summary>
        private void ConfigureTimer(ref Timer timer, EventHandlerWithReturnType<object, Timer.TickEventArgs, bool> callback, uint interval)
        {
            if (timer == null)
            {
                timer = new Timer(interval);
                timer.Tick += callback;
            }
            else
            {
                timer.SetInterval(interval);
            }
        }

        /// <summary>
        /// Returning false stops the timer after one tick, so the throttle only marks a time window
        /// in which IsRunning is true.
        /// </summary>
        private bool OnThrottleTimerTick(object source, Timer.TickEventArgs e)
        {
            return false;
        }

        /// <summary>
        /// Runs the delayed check even if a throttle window is open, then stops the timer.
        /// </summary>
        private bool OnDebounceTimerTick(object source, Timer.TickEventArgs e)
        {
            CheckIntersections(ignoreThrottle: true);
            return false;
        }

        /// <summary>
        /// Called when a registered view leaves the window, which removes its entry and detaches
        /// this handler.
        /// </summary>
        private void OnViewDisconnectedFromStage(object sender, EventArgs e)
        {
            var view = sender as View;
            if (view != null)
            {
                Unregister(view);
            }
        }

        /// <summary>
        /// Holds a view with the visibility recorded at the last check, which starts as false.
        /// </summary>
        private class Entry
        {
            public Entry(View target)
            {
                Target = target;
            }

            public View Target { get; }
            public bool Visibility { get; set; } = false;
        }
    }
}
