/*
 * An eight-byte union in which every field starts at offset 0. As a result, l, c, s and ll view
 * the same bytes as ints, sbytes, shorts or one ulong.
 */
using System.Runtime.InteropServices;

namespace Tizen.TV.Broadcast.TVService.Types
{
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public unsafe struct SignalData
    {
        [FieldOffset(0)]
        public fixed int l[2];

        [FieldOffset(0)]
        public fixed sbyte c[8];

        [FieldOffset(0)]
        public fixed short s[4];

        [FieldOffset(0)]
        public ulong ll;
    }
}
