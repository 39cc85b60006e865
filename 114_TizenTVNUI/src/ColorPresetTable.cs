using System.Collections.Generic;
using System;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// Defines ColorPresetTable class
    /// </summary>
    public class ColorPresetTable
    {
        /// <summary>
        /// Maps a state key to a color token. There is one entry per key, so writing an existing
        /// key replaces its value.
        /// </summary>
        private Dictionary<string, string> ColorSet = new Dictionary<string, string>();

        /// <summary>
        /// Indexer to access colorset
        /// </summary>
        public string this[string state]
        {
            get
            {
                // An unknown state returns null instead of throwing. A null state still throws
                // ArgumentNullException from the dictionary.
                if (!ColorSet.ContainsKey(state))
                {
                    return null;
                }
                return ColorSet[state];
            }
            set
            {
                ColorSet[state] = value;
            }
        }

        /// <summary>
        /// Creates a copy of this table with the same colorset
        /// </summary>
        /// <returns>Created Object clone</returns>
        public ColorPresetTable Clone()
        {
            ColorPresetTable cloned = new ColorPresetTable();
            // The keys and values are immutable strings, so the copy can be edited without
            // affecting this table.
            foreach ( KeyValuePair<string, string> temp in ColorSet)
            {
                cloned[temp.Key] = temp.Value;
            }
            return cloned;
        }
    }
}
