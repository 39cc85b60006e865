// Part of the NUI stand-in: raises an event whose handlers answer whether they consumed it (a key,
// touch or wheel event of a view or window): every handler runs, each with its own event data; true
// when one consumed it.
using System;

namespace Tizen.NUI
{
    internal static class ReturnEvents
    {
        internal static bool EmitAll<TArgs>(EventHandlerWithReturnType<object, TArgs, bool> handlers, object sender, Func<TArgs> args)
        {
            bool consumed = false;
            if (handlers != null)
            {
                foreach (EventHandlerWithReturnType<object, TArgs, bool> handler in handlers.GetInvocationList())
                {
                    consumed |= handler(sender, args());
                }
            }
            return consumed;
        }
    }
}
