// Stand-in for the Tizen platform's event data of a system font size change (Tizen.System.FontSizeChangedEventArgs).
using System;

namespace Tizen.System
{
    public class FontSizeChangedEventArgs : EventArgs
    {
        internal FontSizeChangedEventArgs(SystemSettingsFontSize value)
        {
            Value = value;
        }

        public SystemSettingsFontSize Value { get; }
    }
}
