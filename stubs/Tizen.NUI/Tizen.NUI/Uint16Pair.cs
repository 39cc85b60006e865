// Stand-in for NUI's pair of 16-bit numbers (Tizen.NUI.Uint16Pair), such as an image's load size.
using System;
using System.Runtime.InteropServices;

namespace Tizen.NUI
{
    public class Uint16Pair
    {
        private readonly ushort width;
        private readonly ushort height;

        public Uint16Pair(uint width, uint height)
        {
            this.width = (ushort)width;
            this.height = (ushort)height;
        }

        public ushort GetWidth() => width;

        public ushort GetHeight() => height;

        public static HandleRef getCPtr(Uint16Pair obj) => new HandleRef(obj, IntPtr.Zero);
    }
}
