/*
 * Tracks the TV power state as On, Standby or Off and tells registered listeners when it changes.
 * Every PowerManager instance shares one static PowerManagerST, which the first constructor
 * creates and which is dropped when the finalizer count reaches zero, so state and listeners are
 * common to all instances. The shared object reads the initial state from deviced. On each PmState
 * config change it posts a low-priority EventManager job that reads deviced again and notifies
 * listeners only if the mapped state differs from the cached one.
 */
using System;
using Tizen.Tv.App.FirstScreen.Common.Wrapper.Config;
using System.Collections.Generic;
using Tizen.TV.System.Manager;

namespace Tizen.Tv.App.FirstScreen.Common.Manager
{
    public class PowerManager
    {
        private static PowerManagerST st = null;
        /// <summary>
        /// Number of live PowerManager instances; autolock guards it together with st.
        /// </summary>
        private static int stCnt = 0;

        public PowerManager()
        {
            lock (autolock)
            {
                if (stCnt == 0)
                {
                    st = new PowerManagerST();
                }
                stCnt += 1;
            }
        }

        /// <summary>
        /// Runs at garbage collection, so st can stay alive well after the last instance becomes
        /// unreachable.
        /// </summary>
        ~PowerManager()
        {
            lock (autolock)
            {
                stCnt -= 1;
                if (stCnt == 0)
                {
                    st = null;
                }
            }
        }

        public interface IListener
        {
            void OnPowerChange(State state);
        }

        protected class PowerManagerST : IConfigIntListener
        {
            private State state;
            private List<IListener> listListener = new List<IListener>();

            public PowerManagerST()
            {
                state = State.On;

                using (new CheckTime("GetPowerState"))
                {
                    // PM_NORMAL maps to On, PM_SCREEN_DIM maps to Standby, and every other deviced
                    // state maps to Off.
                    switch (Deviced.DevicePowerGetState())
                    {
                        case global::Tizen.TV.System.Manager.PowerState.PM_NORMAL: state = State.On; break;
                        case global::Tizen.TV.System.Manager.PowerState.PM_SCREEN_DIM: state = State.Standby; break;
                        default: state = State.Off; break;
                    }
                }

                ConfigAdapter.GetInstance().RegisterConfigIntChanged(ConfigAdapter.EIntKey.PmState, this);
            }

            ~PowerManagerST()
            {
                ConfigAdapter.GetInstance().UnregisterConfigIntChanged(ConfigAdapter.EIntKey.PmState, this);
                listListener.Clear();  // do not use RemoveListener
            }

            public void OnChange(ConfigAdapter.EIntKey key, int changedValue)
            {
                if (key != ConfigAdapter.EIntKey.PmState) { return; }

                Logger.Error($"PmState {changedValue}");
                // changedValue is only logged; the real state is read from deviced later, inside
                // the EventManager job.
                EventManager.Send(new EventManager.FunctionCallback<EventManager.Object>(InvokePowerStateEvent), new EventManager.Object(null), EventManager.Priority.Low);
            }

            private void InvokePowerStateEvent(EventManager.Object obj)
            {
                State tmpState = State.On;
                var devicedPowerState = Deviced.DevicePowerGetState();
                switch (devicedPowerState)
                {
                    case global::Tizen.TV.System.Manager.PowerState.PM_NORMAL: tmpState = State.On; break;
                    case global::Tizen.TV.System.Manager.PowerState.PM_SCREEN_DIM: tmpState = State.Standby; break;
                    default: tmpState = State.Off; break;
                }

                Logger.Error($"devicedPowerState {devicedPowerState} => PowerManager {state} -> {tmpState}");
                // Listeners fire only on a real change, in the order they were added, from within
                // the EventManager job.
                if (state != tmpState)
                {
                    state = tmpState;
                    foreach (var listener in listListener)
                    {
                        Logger.Error("listener:BEGIN:" + listener.GetType().Name);
                        listener.OnPowerChange(state);
                        Logger.Error("listener:END:" + listener.GetType().Name);
                    }
                }
            }

            /// <summary>
            /// Overwrites the cache without notifying anyone; after SetPowerState(Off), a later
            /// deviced report that maps to Off matches the cache and triggers no callbacks.
            /// </summary>
            public void SetPowerState(State s)
            {
                state = s;
            }

            public State PowerState()
            {
                return state;
            }

            public void AddListener(IListener listener)
            {
                Logger.Debug("AddListener");

                // Duplicates are not filtered, so a listener added twice is called twice for each
                // change.
                listListener.Add(listener);
            }

            public void RemoveListener(IListener listener)
            {
                Logger.Debug("RemoveListener");

                listListener.Remove(listener);
            }
        };

        public void SetListener(IListener listener)
        {
            // st is shared, so a listener added here is notified on every change no matter which
            // instance added it.
            st.AddListener(listener);
        }

        public void RemoveListener(IListener listener)
        {
            st.RemoveListener(listener);
        }

        public enum State
        {
            On = 0,
            Standby = 1,
            Off = 2
        };

        public void SetPowerState(State state)
        {
            st.SetPowerState(state);
        }

        public State PowerState()
        {
            return st.PowerState();
        }

        private static readonly System.Object autolock = new System.Object();
    }
}
