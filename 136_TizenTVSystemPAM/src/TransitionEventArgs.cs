/*
 * Event data carrying a type string, a URL and a byte buffer.
 */
using System;
namespace Tizen.TV.System.PAM
{
    internal class TransitionEventArgs : EventArgs
    {
        public string Type { get; set; }
        public string Url { get; set; }
        public byte[] Buffers { get; set; }
    }
}
