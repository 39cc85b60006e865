/*
 * Names the native C library used for thread-related platform calls.
 */
using System.Security;

namespace Tizen.TV.Application.Fiber.Interop
{
    internal static class Libraries
    {
        public const string PThread = "libc.so";
    }
}
