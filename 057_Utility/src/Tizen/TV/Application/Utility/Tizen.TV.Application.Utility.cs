/*
 * Day-of-week bit flags that can be OR-ed together, with Once as zero.
 */
namespace Tizen.TV.Application.Utility
{
    public enum WeekFlag
    {
        Once = 0,
        Sunday = 1,
        Monday = 2,
        Tuesday = 4,
        Wednesday = 8,
        Thurday = 16,
        Friday = 32,
        Saturday = 64,
        /// <summary>
        /// All seven day bits set: 1+2+4+8+16+32+64 = 127.
        /// </summary>
        Everyday = 127,
    }
}
