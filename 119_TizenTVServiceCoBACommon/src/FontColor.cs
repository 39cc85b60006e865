/*
 * Holds ANSI escape sequences that set the terminal text foreground color.
 */
using System;
namespace Tizen.TV.Service.CoBA.Common
{
    public class FontColor
    {
        /// <summary>
        /// ESC[0m clears all text attributes, so write it after colored text to restore the
        /// default.
        /// </summary>
        public const String RESET = "\u001B[0m";
        public const String RED = "\u001B[031m";
        public const String GREEN = "\u001B[032m";
        public const String YELLOW = "\u001B[033m";
        public const String BLUE = "\u001B[034m";
        public const String PURPLE = "\u001B[035m";
        public const String CYAN = "\u001B[036m";
        public const String GRAY = "\u001B[037m";
    }
}
