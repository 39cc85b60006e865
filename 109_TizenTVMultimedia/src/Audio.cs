using System;

namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// The TV's sound manager: the speaker selection (the TV speaker until one is chosen) and the master mute.
    /// A change of speaker is reported through speakerChanged.
    /// </summary>
    public static class Audio
    {
        private static SoundTvOutputRoute speaker = SoundTvOutputRoute.TV_SPEAKER;

        private static bool masterMute;

        public static event EventHandler<SpeakerSelectionChangeEvent> speakerChanged;

        public static int SoundManagerGetSpeakerSelection(ref SoundTvOutputRoute route)
        {
            route = speaker;
            return 0;
        }

        public static int SoundManagerSetSpeakerSelection(SoundTvOutputRoute route)
        {
            if (route != speaker)
            {
                speaker = route;
                speakerChanged?.Invoke(null, new SpeakerSelectionChangeEvent(route));
            }
            return 0;
        }

        public static int SoundManagerSetMasterMute(bool mute)
        {
            masterMute = mute;
            return 0;
        }
    }
}
