using System.Collections.Generic;

namespace Tizen.TV.Service.CoBA.Common
{
    /// <summary>
    /// The TV's power state for CoBA: one state for the process, set through SetPowerState and
    /// told to every listener as (current, previous).
    /// </summary>
    public class FSPowerManager
    {
        /// <summary>
        /// PowerManager.State casts to this: On = 0, Standby = 1, Off = 2.
        /// </summary>
        public enum State
        {
            POWER_ON = 0,
            STANDBY = 1,
            POWER_OFF = 2,
            INSTANT_OFF = 3,
            // The name the engine's TV-service cache uses for the on state.
            Active = POWER_ON,
            // Names the Setting package (006) uses.
            StandBy = STANDBY,
            // Names the ViewPlugin page part (128) uses.
            ON = POWER_ON,
            // Name the home Sidebar service (070) uses.
            ACTIVE = POWER_ON,
            OFF = POWER_OFF,
            // Names the home presentation (072 with 011's src/CoBA) uses.
            On = POWER_ON,
            Standby = STANDBY,
            DEEP_STANDBY = STANDBY,
            ACTIVE_STANDBY = INSTANT_OFF,
            // Names the ViewPlugin Home tiles (139) use.
            RUNNING = POWER_ON, POWERSTATUS_ON = POWER_ON, POWERSTATUS_STANDBY = STANDBY,
            // Names the ViewPlugin page (140) uses.
            PowerOff = POWER_OFF, Passive = STANDBY,
        }

        /// <summary>
        /// The state the source manager's countdown needs to keep running.
        /// </summary>
        public static class PowerStateType
        {
            public const State NORMAL_POWER_STATE = State.POWER_ON;
        }

        public interface IListener
        {
            void OnPowerChange(State current, State previous);
        }

        private static State current = State.POWER_ON;
        private static readonly List<IListener> listListener = new List<IListener>();

        public FSPowerManager()
        {
            FSPrivilegeUtil.PrivilegeChecker();
        }

        public State PowerState()
        {
            return current;
        }

        public void SetPowerState(State state)
        {
            State previous = current;
            current = state;
            if (previous == state)
            {
                return;
            }
            List<IListener> list;
            lock (listListener)
            {
                list = new List<IListener>(listListener);
            }
            foreach (var listener in list)
            {
                listener.OnPowerChange(state, previous);
            }
        }

        public void SetListener(IListener listener)
        {
            lock (listListener)
            {
                listListener.Add(listener);
            }
        }

        public void RemoveListener(IListener listener)
        {
            lock (listListener)
            {
                listListener.Remove(listener);
            }
        }
    }
}
