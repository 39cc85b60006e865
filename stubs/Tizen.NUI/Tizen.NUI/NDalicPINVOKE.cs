// Stand-in for NUI's native call layer (Tizen.NUI.NDalicPINVOKE): the native side here raises no
// exceptions, so none is ever pending.
using System;

namespace Tizen.NUI
{
    internal static class NDalicPINVOKE
    {
        internal static class SWIGPendingException
        {
            internal static bool Pending => false;

            internal static Exception Retrieve() => null;
        }
    }
}
