/*
 * Maps the command names of voice navigation requests to VoiceNavigation values through a lookup
 * table built once in a static instance.
 */
using System;
using System.Collections.Generic;

namespace Tizen.TV.Service.VoiceInteraction
{
    internal class NavigationDictionary
    {
        private static readonly NavigationDictionary instance = new NavigationDictionary();
        private readonly Dictionary<string, VoiceNavigation> navigationDictionary;
        private NavigationDictionary()
        {
            navigationDictionary = new Dictionary<string, VoiceNavigation>
            {
                { "PreviousPageCommand", VoiceNavigation.NAV_PREVIOUS },
                { "NextPageCommand", VoiceNavigation.NAV_NEXT },
                { "MoveRightCommand", VoiceNavigation.NAV_RIGHT },
                { "MoveLeftCommand", VoiceNavigation.NAV_LEFT },
                { "MoveUpCommand", VoiceNavigation.NAV_UP },
                { "MoveDownCommand", VoiceNavigation.NAV_DOWN },
                { "ShowMore", VoiceNavigation.NAV_SHOW_MORE },
                { "ScrollDownCommand", VoiceNavigation.NAV_SCROLL_DOWN },
                { "ScrollUpCommand", VoiceNavigation.NAV_SCROLL_UP}
            };
        }
        /// <summary>
        /// Names compare case-sensitively. A name missing from the table, such as moveupcommand,
        /// returns the enum's default value. NAV_UNKNOWN is returned only when the lookup throws,
        /// as it does for a null name.
        /// </summary>
        public static VoiceNavigation GetVoiceNavigation(string vn)
        {
            VoiceNavigation vnr;
            try
            {
                instance.navigationDictionary.TryGetValue(vn, out vnr);
            }
            catch (Exception)
            {
                vnr = VoiceNavigation.NAV_UNKNOWN;
            }
            return vnr;
        }
    }
}
