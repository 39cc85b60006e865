using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component {
    /// <summary>
    /// Passes the "CheckBox" name with the preset to the Selection base; all behavior comes from
    /// there.
    /// </summary>
    public class CheckBox : Selection{
        /// <summary>
        /// Create CheckBox with preset.
        /// </summary>
        /// <param name="preset"></param>
        public CheckBox(string preset = "C_CheckBox_01") : base(preset, "CheckBox"){
        }

        /// <summary>
        /// Create CheckBox with preset and visibility.
        /// </summary>
        /// <param name="preset"></param>
        /// <param name="visibility"></param>
        public CheckBox(string preset, bool visibility) : base(preset, visibility, "CheckBox"){ 
        }
    }
}
