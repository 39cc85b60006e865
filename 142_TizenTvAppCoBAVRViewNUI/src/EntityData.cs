using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    /// <summary>
    /// Class EntityData.
    /// </summary>
    public class EntityData
    {
        /// <summary>
        /// entity info
        /// </summary>
        public Entity entity;

        /// <summary>
        /// The current data
        /// </summary>
        public UIData currentData;

        /// <summary>
        /// The index in list of current data, taking global index as base
        /// </summary>
        public int currentIndex;

        /// <summary>
        /// The index in list of current subgroup, taking subgroup as base
        /// </summary>
        public int itemIndex;

        /// <summary>
        /// The index of current group
        /// </summary>
        public int groupIndex;

        /// <summary>
        /// Current entity position
        /// </summary>
        public int currentEntityIndex;

        /// <summary>
        /// The list to store UIData
        /// </summary>
        public List<UIData> UiDataList;
    }
}
