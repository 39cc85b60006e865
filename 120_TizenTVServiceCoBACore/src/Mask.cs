/*
 * Bit flags for ComponentObserver subscription masks, where each constant is a single bit whose
 * index is the observer slot it selects. Event flags use bits 1 to 10 and notify flags use bits 11
 * to 14, so they can be combined with OR. For example, Focused | Show is 2 + 512 = 514, which
 * selects slots 1 and 9.
 */
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    public class Mask
    {
        public Mask() { }

        public class EventType
        {
            public EventType() { }

            public static readonly uint Focused = (0b1 << 1);
            public static readonly uint Unfocused = (0b1 << 2);
            public static readonly uint Selected = (0b1 << 3);
            public static readonly uint Run = (0b1 << 4);
            public static readonly uint MenuSet = (0b1 << 5);
            public static readonly uint AddItem = (0b1 << 6);
            public static readonly uint UpdateItem = (0b1 << 7);
            public static readonly uint InsertItem = (0b1 << 8);
            public static readonly uint Show = (0b1 << 9);
            public static readonly uint Hide = (0b1 << 10);
            
        }
        public class NotifyType
        {
            public NotifyType() { }

            public static readonly uint Run = (0b1 << 11);
            public static readonly uint Exit = (0b1 << 12);
            public static readonly uint MenuSelected = (0b1 << 13);
            public static readonly uint Create = (0b1 << 14);
        }
    }
}
