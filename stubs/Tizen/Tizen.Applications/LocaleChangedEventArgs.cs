// Stand-in for the Tizen platform's locale event arguments (Tizen.Applications.LocaleChangedEventArgs).
using System;

namespace Tizen.Applications
{
    public class LocaleChangedEventArgs : EventArgs
    {
        public LocaleChangedEventArgs(string locale)
        {
            Locale = locale;
        }

        public string Locale { get; }
    }
}
