using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// This CHeader01 represents the HeaderPreset for C_Header_01.
    /// </summary>
    public class CHeader01 : HeaderPreset
    {
        /// <summary>
        /// Initializes a new instance of the CHeader01 class.
        /// </summary>
        public CHeader01()
        {
            // Height 16 matches the main header row alone, since this preset adds no sub-header.
            UnitSize = new UnitSize(0, 16);
        }
    }
}
