/*
 * Grabs and releases a fixed set of media playback key names on the NUI Window.Instance at top
 * grab position, and tells callers whether a key name is one of them. One lazily created instance
 * holds the grab flag. Because of that flag, repeated grab or release calls do nothing until the
 * state changes.
 */
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.TV.FLUX;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    internal class PlayBackKeyManager
    {
        private static PlayBackKeyManager instance;
        internal static PlayBackKeyManager GetInstance()
        {
            if (instance == null)
            {
                instance = new PlayBackKeyManager();
            }

            return instance;
        }

        private readonly List<string> playbackKeyNameList = new List<string>()
        {
            "XF86PlayBack",
            "XF86AudioPlay",
            "XF86AudioPause",
            "XF86AudioStop",
            "XF86AudioRewind",
            "XF86AudioNext"
        };

        /// <summary>
        /// Rebuilt from the name list on each grab and release, so both calls pass the same keys
        /// with the same mode.
        /// </summary>
        private List<KeyValuePair<string, TVKeyGrabModes>> playbackKeys = new List<KeyValuePair<string, TVKeyGrabModes>>();

        private List<KeyValuePair<string, TVKeyGrabModes>> GetPlaybackKeyList()
        {
            playbackKeys.Clear();
            playbackKeyNameList.ForEach(key => playbackKeys.Add(new KeyValuePair<string, TVKeyGrabModes>(key, TVKeyGrabModes.TVKEY_GRAB_TOP_POSITION)));
            return playbackKeys;
        }

        private bool grab = false;
        internal void GrabPlaybackKeyList()
        {
            if (!grab)
            {
                using (new CheckTime("GrabPlaybackKeyList"))
                {
                    TVWindow.GrabKeyList(Window.Instance, GetPlaybackKeyList());
                    grab = true;
                }
            }
        }

        internal void UnGrabPlaybackKeyList()
        {
            if (grab)
            {                using (new CheckTime("UnGrabPlaybackKeyList"))
                {
                    TVWindow.UnGrabKeyList(Window.Instance, GetPlaybackKeyList());
                    grab = false;
                }
            }
        }

        /// <summary>
        /// Exact, case-sensitive match against the name list, regardless of whether the keys are
        /// currently grabbed.
        /// </summary>
        internal bool IsPlayBackKey(string key)
        {
            return playbackKeyNameList.Contains(key);
        }
    }
}
