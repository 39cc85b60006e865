using System.Collections.Generic;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Class that has state - color pairs
    /// Locate the view state as the key and the specified string value as the value.
    /// Indexer of this table can be added and found by state key.
    /// </summary>
    public class ColorPresetTable
    {
        /// <summary>
        /// ColorSet is a table of state - color pair.
        /// Dictionary of C#is used to store the pair with the state as the key.
        /// </summary>
        private Dictionary<string, string> ColorSet = new Dictionary<string, string>();

        /// <summary>
        /// Indexer of ColorSet.
        /// If the specified value does not exist in ColorSet, null is returned.
        /// </summary>
        /// <param name="state">Key to the value to find. However, key is a constant string value defined by Flux. Constants specify the functions and can be used by linking to StateUtility.cs.</param>
        public string this[string state]
        {
            // A null state throws ArgumentNullException from the dictionary, so callers must pass
            // one of the state constants.
            get
            {
                // A missing state yields null rather than an exception, so callers must handle
                // null as "no color for this state".
                if (ColorSet.TryGetValue(state, out string value))
                {
                    return value;
                }
                return null;
            }
            // Assigning an existing state overwrites its color, so the last assignment for a state
            // wins.
            set => ColorSet[state] = value;
        }


        /// <summary>
        /// Copy value of ColorPresetTable
        /// </summary>
        /// <returns>New and replicated color preset table</returns>
        public ColorPresetTable Clone()
        {
            // The copy gets its own dictionary, so later changes to either table do not affect the
            // other.
            ColorPresetTable colorPreset = new ColorPresetTable();
            // Entries go through the indexer, so the copy has exactly the same state keys as this
            // table.
            foreach (var KeyValue in this.ColorSet)
            {
                colorPreset[KeyValue.Key] = KeyValue.Value;
            }

            return colorPreset;
        }
    }
}
