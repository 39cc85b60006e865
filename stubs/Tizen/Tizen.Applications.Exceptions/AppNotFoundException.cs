// Stand-in for the Tizen application framework's unknown-application error
// (Tizen.Applications.Exceptions.AppNotFoundException).
using System;

namespace Tizen.Applications.Exceptions
{
    public class AppNotFoundException : ArgumentException
    {
        public AppNotFoundException(string message) : base(message)
        {
        }
    }
}
