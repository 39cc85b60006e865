/*
 * Gives the values 0 to 8 two sets of names, Region0 to Region8 and named zones, with Max at 9
 * after both sets.
 */
using System;

namespace Tizen.TV.Broadcast.TVService.Types
{
    public enum TimeZone
    {
        Region0 = 0x00,
        Region1 = 0x01,
        Region2 = 0x02,
        Region3 = 0x03,
        Region4 = 0x04,
        Region5 = 0x05,
        Region6 = 0x06,
        Region7 = 0x07,
        Region8 = 0x08,

        /// <summary>
        /// Each named zone equals the region of the same number, so Eastern and Region2 compare
        /// equal.
        /// </summary>
        Newfoundland = 0x00,
        Atlantic = 0x01,
        Eastern = 0x02,
        Central = 0x03,
        Mountain = 0x04,
        Pacific = 0x05,
        Alaska = 0x06,
        Hawaii = 0x07,
        Seoul = 0x08,

        Max = 0x9
    }
}
