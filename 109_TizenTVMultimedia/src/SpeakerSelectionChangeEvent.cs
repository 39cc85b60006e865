using System;

namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// The new speaker selection that Audio.speakerChanged reports.
    /// </summary>
    public class SpeakerSelectionChangeEvent : EventArgs
    {
        public SpeakerSelectionChangeEvent(SoundTvOutputRoute route)
        {
            Route = route;
        }

        public SoundTvOutputRoute Route { get; }
    }
}
