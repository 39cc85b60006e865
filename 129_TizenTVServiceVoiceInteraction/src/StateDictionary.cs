/*
 * Converts between VoiceApplicationState values and their display names in both directions, using
 * one table held by a static instance.
 */
using System;
using System.Collections.Generic;

namespace Tizen.TV.Service.VoiceInteraction
{
    internal class StateDictionary
    {
        private static StateDictionary instance = new StateDictionary();
        private readonly Dictionary<VoiceApplicationState, string> stateDictionary;
        private StateDictionary()
        {
            stateDictionary = new Dictionary<VoiceApplicationState, string>
            {
                { VoiceApplicationState.STATE_NONE, "None" },
                { VoiceApplicationState.STATE_HOME, "Home" },
                { VoiceApplicationState.STATE_LIST, "List" },
                { VoiceApplicationState.STATE_PLAYER, "Player" },
                { VoiceApplicationState.STATE_SETTING, "Setting" },
                { VoiceApplicationState.STATE_SEARCH, "Search" },
                { VoiceApplicationState.STATE_CONTENT_DETAILS, "Details" },
                { VoiceApplicationState.STATE_UNKNOWN, "Unknown" },
            };
        }
        /// <summary>
        /// A state missing from the table returns null.
        /// </summary>
        internal static string GetStateString(VoiceApplicationState state)
        {
            string ss;
            try
            {
                instance.stateDictionary.TryGetValue(state, out ss);
            }
            catch (Exception)
            {
                ss = string.Empty;
            }

            return ss;
        }
        /// <summary>
        /// Reverse lookup that scans every enum value and compares its name from GetStateString,
        /// case-sensitively. A match stops the loop and returns that value, so Details gives
        /// STATE_CONTENT_DETAILS. With no match the loop runs to the end and returns the last value
        /// Enum.GetValues produced.
        /// </summary>
        internal static VoiceApplicationState GetVoiceApplicationState(string state)
        {
            int sint = 0;
            foreach (int value in Enum.GetValues(typeof(VoiceApplicationState)))
            {
                sint = value;
                if (GetStateString((VoiceApplicationState)sint) == state)
                {
                    break;
                }
            }
            return (VoiceApplicationState)sint;
        }
    }
}
