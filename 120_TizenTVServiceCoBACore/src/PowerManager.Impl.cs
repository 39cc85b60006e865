/*
 * Adapts the obsolete PowerManager API onto FSPowerManager through a single shared PowerManagerST.
 * Every PowerManager instance forwards calls to that shared object. Under a lock, the first
 * constructor runs the privilege check and creates it, and a count of live instances lets the last
 * finalizer drop it. PowerManagerST registers itself with its own FSPowerManager and passes each
 * power change on to its listeners. States are cast between the two enums by numeric value.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    [global::System.Obsolete("PowerManager is deprecated, please use FSPowerManager(Tizen.TV.Service.CoBA.Common) instead.")]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    public sealed class PowerManager
    {
        /// <summary>
        /// Shared by all instances, so listeners added through any instance are notified together.
        /// </summary>
        private static PowerManagerST st = null;
        /// <summary>
        /// Counts live instances. It is decremented only in the finalizer, so the shared object
        /// stays alive until the last instance is collected.
        /// </summary>
        private static int stCnt = 0;
        private static readonly object autolock = new object();

        [global::System.Obsolete("PowerManager is deprecated, please use FSPowerManager(Tizen.TV.Service.CoBA.Common) instead.")]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public PowerManager()
        {
            // Makes the zero check and the increment atomic, so concurrent constructors create
            // only one shared object.
            lock (autolock)
            {
                if (stCnt == 0)
                {
                    FSPrivilegeUtil.PrivilegeChecker();
                    st = new PowerManagerST();
                }
                ++stCnt;
            }
        }

        ~PowerManager()
        {
            lock (autolock)
            {
                // Running under the same lock keeps the count consistent with the constructor.
                --stCnt;
                if (stCnt == 0)
                    st = null;
            }
        }

        [global::System.Obsolete("SetListener of PowerManager is deprecated, please use SetListener of FSPowerManager(Tizen.TV.Service.CoBA.Common) instead.")]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public void SetListener(IListener listener)
        {
            st.AddListener(listener);
        }

        [global::System.Obsolete("RemoveListener of PowerManager is deprecated, please use RemoveListener of FSPowerManager(Tizen.TV.Service.CoBA.Common) instead.")]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public void RemoveListener(IListener listener)
        {
            st.RemoveListener(listener);
        }

        [global::System.Obsolete("SetPowerState of PowerManager is deprecated, please use SetPowerState of FSPowerManager(Tizen.TV.Service.CoBA.Common) instead.")]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public void SetPowerState(State state)
        {
            // The cast keeps the numeric value, so On, Standby and Off line up with
            // FSPowerManager.State only by their 0, 1 and 2.
            st.SetPowerState(state);
        }

        [global::System.Obsolete("PowerState of PowerManager is deprecated, please use PowerState of FSPowerManager(Tizen.TV.Service.CoBA.Common) instead.")]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public State PowerState()
        {
            return st.PowerState();
        }

        protected internal class PowerManagerST : FSPowerManager.IListener
        {
            /// <summary>
            /// Each shared object owns its own FSPowerManager and registers with it in the
            /// constructor.
            /// </summary>
            private FSPowerManager pm = new FSPowerManager();
            private List<IListener> listListener = new List<IListener>();

            public PowerManagerST()
            {
                pm.SetListener(this);
            }
            /// <summary>
            /// Detaches from FSPowerManager and clears the listener list when collected.
            /// </summary>
            ~PowerManagerST()
            {
                pm.RemoveListener(this);
                lock (listListener)
                {
                    listListener.Clear();
                }
            }

            public void SetPowerState(State s)
            {
                pm.SetPowerState((FSPowerManager.State)s);
            }
            public State PowerState()
            {
                return (State)pm.PowerState();
            }
            /// <summary>
            /// Duplicates are not checked, so a listener added twice is notified twice per change.
            /// </summary>
            public void AddListener(IListener listener)
            {
                FSLogger.DebugC("AddListener");
                lock (listListener)
                {
                    listListener.Add(listener);
                }
            }
            public void RemoveListener(IListener listener)
            {
                FSLogger.DebugC("RemoveListener");
                lock (listListener)
                {
                    listListener.Remove(listener);
                }
            }

            /// <summary>
            /// Copies the list under the lock, then calls listeners outside it. A callback may
            /// therefore add or remove listeners without breaking the loop, and each change reaches
            /// only the listeners present at copy time, in registration order.
            /// </summary>
            public void OnPowerChange(FSPowerManager.State current, FSPowerManager.State previous)
            {
                List<IListener> list = null;
                lock (listListener)
                {
                    list = new List<IListener>(listListener);
                }
                if (list != null)
                {
                    foreach (IListener listener in list)
                    {
                        FSLogger.ErrorC("listener:BEGIN:%s1", listener.GetType().Name);
                        listener.OnPowerChange((State)current, (State)previous);
                        FSLogger.ErrorC("listener:END:%s1", listener.GetType().Name);
                    }
                }
            }
        }

        [global::System.Obsolete("IListener of PowerManager is deprecated, please use IListener of FSPowerManager(Tizen.TV.Service.CoBA.Common) instead.")]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public interface IListener
        {
            /// <summary>
            /// Receives the new and previous states, converted from FSPowerManager.State.
            /// </summary>
            void OnPowerChange(State current, State previous);
        }

        [global::System.Obsolete("State of PowerManager is deprecated, please use State of FSPowerManager(Tizen.TV.Service.CoBA.Common) instead.")]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public enum State
        {
            /// <summary>
            /// The numeric values must match FSPowerManager.State because conversion is a plain
            /// cast.
            /// </summary>
            On = 0,
            Standby = 1,
            Off = 2,
        }
    }
}
