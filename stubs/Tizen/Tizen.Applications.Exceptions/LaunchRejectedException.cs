// Stand-in for the Tizen application framework's refused-launch error
// (Tizen.Applications.Exceptions.LaunchRejectedException).
using System;

namespace Tizen.Applications.Exceptions
{
    public class LaunchRejectedException : InvalidOperationException
    {
        public LaunchRejectedException(string message) : base(message)
        {
        }
    }
}
