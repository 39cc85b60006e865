using System;

namespace Tizen.TV.Application.Window
{
    using static Interop.VirtualKey;

    /// <summary>
    /// A virtual key input device: the keys sent through it reach the TV as if they came from a
    /// remote control.
    /// </summary>
    public class VirtualKey : IDisposable
    {
        private IntPtr handle;

        /// <summary>
        /// Opens a virtual key device.
        /// </summary>
        /// <param name="name">The name of the device.</param>
        /// <exception cref="ArgumentNullException"><paramref name="name"/> is null or empty.</exception>
        /// <exception cref="InvalidOperationException">The device could not be opened.</exception>
        public VirtualKey(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException(nameof(name));
            }
            handle = Create(name);
            if (handle == IntPtr.Zero)
            {
                throw new InvalidOperationException("failed to create virtual key device " + name);
            }
        }

        /// <summary>
        /// Sends a key; <see cref="ActionType.KeyPress"/> sends it down and then up.
        /// </summary>
        /// <param name="keyCode">The key code (<see cref="KeyCode"/>).</param>
        /// <param name="type">The action.</param>
        /// <exception cref="ObjectDisposedException">The device is closed.</exception>
        /// <exception cref="InvalidOperationException">The key could not be sent.</exception>
        public void Send(uint keyCode, ActionType type)
        {
            if (handle == IntPtr.Zero)
            {
                throw new ObjectDisposedException(nameof(VirtualKey));
            }
            if (type == ActionType.KeyPress)
            {
                Send(keyCode, ActionType.KeyDown);
                Send(keyCode, ActionType.KeyUp);
                return;
            }
            int ret = Interop.VirtualKey.Send(handle, keyCode, (int)type);
            if (ret < 0)
            {
                throw new InvalidOperationException(string.Format("[{0}] failed to send key {1}", ret, keyCode));
            }
        }

        /// <summary>
        /// Closes the device.
        /// </summary>
        public void Dispose()
        {
            if (handle != IntPtr.Zero)
            {
                Destroy(handle);
                handle = IntPtr.Zero;
            }
            GC.SuppressFinalize(this);
        }

        ~VirtualKey()
        {
            if (handle != IntPtr.Zero)
            {
                Destroy(handle);
            }
        }
    }
}
