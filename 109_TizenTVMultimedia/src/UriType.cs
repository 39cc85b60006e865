using System;

namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Tells the streaming kind of a player's URI source from its path: DASH (.mpd), HLS (.m3u8)
    /// or Smooth Streaming (/Manifest) are adaptive.
    /// </summary>
    internal class UriType
    {
        private readonly string _path;

        internal UriType(string uri)
        {
            // The query and fragment do not tell the kind: "a.mpd?token=1" is DASH.
            _path = uri.Split('?', '#')[0].TrimEnd('/');
        }

        internal bool isDashStreaming() => _path.EndsWith(".mpd", StringComparison.OrdinalIgnoreCase);

        internal bool isAdaptiveStream()
        {
            return isDashStreaming() ||
                _path.EndsWith(".m3u8", StringComparison.OrdinalIgnoreCase) ||
                _path.EndsWith("/manifest", StringComparison.OrdinalIgnoreCase);
        }
    }
}
