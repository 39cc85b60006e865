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
        /// Told when a virtual screen's state change ends.
        /// </summary>
        public delegate void StateChangeCallback(string previousStateName, string currentStateName, StateChangeResult result, IntPtr data);

        /// <summary>
        /// Told when a virtual screen's window (vsid) is resized.
        /// </summary>
        public delegate void WindowResizeCallback(int vsid, int pid, int resid, int width, int height, IntPtr data);

        // The native callbacks are kept here so that they live as long as they are set.
        private Interop.VirtualScreenLinker.StateChangeCallback nativeStateChangeCallback;
        private Interop.VirtualScreenLinker.WindowResizeCallback nativeWindowResizeCallback;
        private WindowResizeCallback windowResizeCallbacks;
        // Components add and remove their callbacks from the main thread and, when disposed by the
        // finalizer, from its thread.
        private readonly object resizeCallbackLock = new object();

        private static void Check(int ret, string what)
        {
            if (ret < 0)
            {
                throw new InvalidOperationException(string.Format("[{0}] failed to {1}", ret, what));
            }
        }

        public void SetVirtualScreenStateChangeCallback(StateChangeCallback callback, IntPtr data)
        {
            nativeStateChangeCallback = (previous, current, result, userData) => callback?.Invoke(previous, current, (StateChangeResult)result, userData);
            Check(Interop.VirtualScreenLinker.SetStateChangeCallback(nativeStateChangeCallback, data), "set the state change callback");
        }

        /// <summary>
        /// Adds a window resize callback (the native one is set with the first).
        /// </summary>
        public void SetVirtualScreenWindowResizeCallback(WindowResizeCallback callback)
        {
            lock (resizeCallbackLock)
            {
                windowResizeCallbacks += callback;
                if (nativeWindowResizeCallback == null)
                {
                    nativeWindowResizeCallback = (vsid, pid, resid, width, height, data) => windowResizeCallbacks?.Invoke(vsid, pid, resid, width, height, data);
                    Check(Interop.VirtualScreenLinker.SetWindowResizeCallback(nativeWindowResizeCallback, IntPtr.Zero), "set the window resize callback");
                }
            }
        }

        /// <summary>
        /// Removes a window resize callback (the native one is unset with the last).
        /// </summary>
        public void RemoveVirtualScreenWindowResizeCallback(WindowResizeCallback callback)
        {
            lock (resizeCallbackLock)
            {
                windowResizeCallbacks -= callback;
                if (windowResizeCallbacks == null && nativeWindowResizeCallback != null)
                {
                    nativeWindowResizeCallback = null;
                    Check(Interop.VirtualScreenLinker.UnsetWindowResizeCallback(), "unset the window resize callback");
                }
            }
        }

        private FluxResizeCB fluxResizeCallbacks;

        /// <summary>
        /// Adds a FLUX resize callback: it runs with the new size whenever this process's window is resized
        /// (another app's window in a virtual screen this app shows is not this app's to fit).
        /// </summary>
        public void SetVirtualScreenFluxResizeCallback(FluxResizeCB callback)
        {
            if (fluxResizeCallbacks == null)
            {
                SetVirtualScreenWindowResizeCallback(OnFluxWindowResize);
            }
            fluxResizeCallbacks += callback;
        }

        public void RemoveVirtualScreenFluxResizeCallback(FluxResizeCB callback)
        {
            fluxResizeCallbacks -= callback;
            if (fluxResizeCallbacks == null)
            {
                RemoveVirtualScreenWindowResizeCallback(OnFluxWindowResize);
            }
        }

        private void OnFluxWindowResize(int vsid, int pid, int resid, int width, int height, IntPtr data)
        {
            if (pid == Environment.ProcessId)
            {
                fluxResizeCallbacks?.Invoke(width, height, true);
            }
        }

        public void VirtualScreenScreenSaverOff(int id) => Check(Interop.VirtualScreenLinker.ScreenSaverOff(id), "turn the screen saver off");

        public void VirtualScreenScreenSaverOn(int id) => Check(Interop.VirtualScreenLinker.ScreenSaverOn(id), "turn the screen saver on");

        public void SetVirtualScreenFocus(int id) => Check(Interop.VirtualScreenLinker.SetFocus(id), "focus the virtual screen");

        public void SetVirtualScreenMoveResizeSyncOn(int id, int x, int y, int width, int height) => Check(Interop.VirtualScreenLinker.SetMoveResizeSyncOn(id, x, y, width, height), "turn move-resize sync on");

        public void SetVirtualScreenMoveResizeSyncOff(int id) => Check(Interop.VirtualScreenLinker.SetMoveResizeSyncOff(id), "turn move-resize sync off");

        public void DeleteVirtualScreen(int id) => Check(Interop.VirtualScreenLinker.Delete(id), "delete the virtual screen");

        public void RequestVirtualScreenStateChange(string stateName) => Check(Interop.VirtualScreenLinker.RequestStateChange(stateName), "request the state change");

        /// <summary>
        /// Gives the virtual screen its place in the state; rect points at a VirtualScreenRect.
        /// </summary>
        public void SetVirtualScreenGeometry(string stateName, int id, IntPtr rect) => Check(Interop.VirtualScreenLinker.SetGeometry(stateName, id, rect), "set the geometry");

        public void SetVirtualScreenDimAlpha(int id, int depth) => Check(Interop.VirtualScreenLinker.SetDimAlpha(id, depth), "set the dim alpha");

        public void EnableVirtualScreenDim(int id, int x, int y, int width, int height, int alpha) => Check(Interop.VirtualScreenLinker.EnableDim(id, x, y, width, height, alpha), "enable the dim");

        public void DisableVirtualScreenDim(int id) => Check(Interop.VirtualScreenLinker.DisableDim(id), "disable the dim");

        /// <summary>
        /// Makes process pid the parent of virtual screen id (the ViewPlugin Home tiles, 139).
        /// </summary>
        public void SetParentPID(int id, int pid) => Check(Interop.VirtualScreenLinker.SetParentPid(id, pid), "set the parent pid");

        /// <summary>
        /// Shows the output of process pid on virtual screen id; id -1 takes it off.
        /// </summary>
        public void VirtualScreenAssignPID(int pid, int id) => Check(Interop.VirtualScreenLinker.AssignPid(pid, id), "assign the pid");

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
