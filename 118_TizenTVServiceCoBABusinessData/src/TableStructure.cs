using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.TV.Service.CoBA.BusinessData
{
    /// <summary>
    /// Structure class of Element
    /// </summary>
    [Serializable]
    public class ElementData
    {
        public TableElement elementData { get; set; }
        /// <summary>
        /// Never initialized here, so it stays null until a caller assigns it; check before
        /// iterating.
        /// </summary>
        public List<TableMenuItem> menuItemDataList;
    }

    /// <summary>
    /// Structure class of Entity
    /// </summary>
    [Serializable]
    public class EntityData
    {
        public TableEntity entityData { get; set; }
        /// <summary>
        /// Also starts null until assigned.
        /// </summary>
        public List<ElementData> elementDataList;
    }
}
