/*
 * Names the native shared libraries that P/Invoke declarations bind to, such as libtvs-api.so used
 * by MessageBuffer.
 */
namespace Tizen.TV.Broadcast.TVService.Library
{
    class Library
    {
        private const string postfix = ".so";
        public const string TVSlibTVSFile = "libtvs-api.so";
        public const string TVSlibTVSLiteFile = "libtvs-api-lite.so";
        public const string dloglib = "libdlog.so.0.0.0";
    } /* End of Library */
} /* End of namespace */
