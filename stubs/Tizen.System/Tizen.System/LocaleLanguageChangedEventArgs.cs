// Stand-in for the Tizen platform's event data of a menu language change (Tizen.System.LocaleLanguageChangedEventArgs).
using System;

namespace Tizen.System
{
    public class LocaleLanguageChangedEventArgs : EventArgs
    {
        internal LocaleLanguageChangedEventArgs(string value)
        {
            Value = value;
        }

        public string Value { get; }
    }
}
