using System;

namespace Tizen.TV.Service.ContentSharing
{
    /// <summary>Something asked for (a content provider, a request) doesn't exist.</summary>
    public class NotExistException : Exception
    {
        public NotExistException() { }

        public NotExistException(string message) : base(message) { }
    }

    /// <summary>Something is set once only and was set already.</summary>
    public class AlreadySetException : Exception
    {
        public AlreadySetException() { }

        public AlreadySetException(string message) : base(message) { }
    }
}
