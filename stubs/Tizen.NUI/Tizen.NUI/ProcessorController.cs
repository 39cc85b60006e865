// Stand-in for NUI's processor controller (Tizen.NUI.ProcessorController): ProcessorOnceEvent's
// handlers run once, on the main loop after the current work (when the next frame would be made),
// then are dropped.
using System;

namespace Tizen.NUI
{
    internal class ProcessorController
    {
        private EventHandler once;
        private bool scheduled;

        internal static ProcessorController Instance { get; } = new ProcessorController();

        internal event EventHandler ProcessorOnceEvent
        {
            add
            {
                once += value;
                if (!scheduled)
                {
                    scheduled = true;
                    Tizen.Applications.MainLoop.AddTimer(0, Process);
                }
            }
            remove => once -= value;
        }

        private bool Process()
        {
            EventHandler handlers = once;
            once = null;
            scheduled = false;
            handlers?.Invoke(this, EventArgs.Empty);
            return false;
        }
    }
}
