// Stand-in for the Tizen application framework's refused-permission error
// (Tizen.Applications.Exceptions.PermissionDeniedException).
using System;

namespace Tizen.Applications.Exceptions
{
    public class PermissionDeniedException : UnauthorizedAccessException
    {
        public PermissionDeniedException(string message) : base(message)
        {
        }
    }
}
