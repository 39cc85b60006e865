/*
 * Event data with a single sign-in flag, read-only outside this assembly.
 */
using System;

namespace Quavilor.Tizen.SmartThings.Client
{
    public class SignInStatusEventArgs : EventArgs
    {
        internal SignInStatusEventArgs()
        {
        }

        public bool IsSignedIn { get; internal set; }
    }
}
