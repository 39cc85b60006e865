using System;

namespace Tizen.TV.Broadcast.ItvsHybridInfo
{
/**
 * @brief Hybrid Cast Program Interface to get program details.
 * @since_tizen 4.0
 */
public interface IHCProgram
{
    /// <summary>
    /// Implementations read each value from native code on every call, so results are not cached.
    /// </summary>
    string Title();

    string ThumbnailUrl(int imageType);

    UInt64 StartTime();

    Int64 Duration();
}
}
