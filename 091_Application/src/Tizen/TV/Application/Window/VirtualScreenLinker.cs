using System;

namespace Tizen.TV.Application.Window
{
    /// <summary>
    /// Links the application's window to the TV's virtual screens.
    /// </summary>
    public class VirtualScreenLinker
    {
        private static VirtualScreenLinker instance;
        private static readonly object instanceLock = new object();

        private VirtualScreenLinker()
        {
        }

        /// <summary>
        /// The one linker of the process.
        /// </summary>
        public static VirtualScreenLinker Instance()
        {
            lock (instanceLock)
            {
                if (instance == null)
                {
                    instance = new VirtualScreenLinker();
                }
                return instance;
            }
        }

        /// <summary>
        /// Lets the window manager remove a virtual screen when another window is restacked above it.
        /// </summary>
        /// <exception cref="InvalidOperationException">The request failed.</exception>
        public void EnableAutoRemoveByRestack()
        {
            int ret = Interop.VirtualScreenLinker.EnableAutoRemoveByRestack();
            if (ret < 0)
            {
                throw new InvalidOperationException(string.Format("[{0}] failed to enable auto remove by restack", ret));
            }
        }
    }
}
