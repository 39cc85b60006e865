// Stand-in for the Tizen platform's Tizen.Multimedia.MediaUriSource (a player source given by URI or path).
using System;

namespace Tizen.Multimedia
{
    public sealed class MediaUriSource : MediaSource
    {
        public MediaUriSource(string uri)
        {
            Uri = uri ?? throw new ArgumentNullException(nameof(uri));
        }

        public string Uri { get; }
    }
}
