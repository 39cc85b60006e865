using System;

namespace Tizen.TV.Application.Window
{
    /// <summary>
    /// Tells the application about the TV's mouse cursor: once EnableMouseInfo is on, each change
    /// of the pointer's state (0: the cursor is hidden, 1: it is shown) is raised as
    /// PointerStateChange.
    /// </summary>
    public class CursorMgrUtilExtension
    {
        /// <summary>
        /// Receives the pointer's new state.
        /// </summary>
        public delegate void PointerStateChangeCallback(int state);

        private static readonly CursorMgrUtilExtension instance = new CursorMgrUtilExtension();

        private CursorMgrUtilExtension()
        {
        }

        /// <summary>
        /// The one cursor manager of the process.
        /// </summary>
        public static CursorMgrUtilExtension Instance => instance;

        /// <summary>
        /// Whether pointer state changes are passed on.
        /// </summary>
        public bool EnableMouseInfo { get; set; }

        /// <summary>
        /// The pointer's last state.
        /// </summary>
        public int PointerState { get; private set; } = 1;

        public event PointerStateChangeCallback PointerStateChange;

        /// <summary>
        /// Takes a new pointer state from the platform; raises PointerStateChange when it changed
        /// and EnableMouseInfo is on.
        /// </summary>
        public void UpdatePointerState(int state)
        {
            if (state == PointerState)
            {
                return;
            }
            PointerState = state;
            if (EnableMouseInfo)
            {
                PointerStateChange?.Invoke(state);
            }
        }
    }
}
