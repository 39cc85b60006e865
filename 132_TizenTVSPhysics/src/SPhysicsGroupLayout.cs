using System;
using System.ComponentModel;

namespace Tizen.TV.SPhysics
{
    /// <summary>
    /// This struct defines attributes of SPhysicsGroup layout.
    /// It can classify layout properties for SPhysicsGroup.
    /// </summary>
    [Description("@So : /lib/libSPMotion.so@Function : get_size_of_SPhysicsGroupLayout")]
    [Obsolete("SPhysicsGroup is deprecated because it is not used.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public struct SPhysicsGroupLayout
    {
        /// <summary>
        /// Defines orientation of items. If it is true, the items are vertical to the moving direction.
        /// </summary>
        public bool IsVertical;
        /// <summary>
        /// Distance between items.
        /// </summary>
        public int Offset;
        /// <summary>
        /// Distance between items when it is focused.
        /// </summary>
        public int FocusedOffset;
        /// <summary>
        /// Distance between items when edit mode.
        /// </summary>
        public int EditMoveOffset;      //for edit mode
        /// <summary>
        /// The number of visible items.
        /// </summary>
        public int Number;

        /// <summary>
        /// The property of the item. It will be a property that has not been applied.
        /// </summary>
        public SPhysicsProperty TileProperty;
        /// <summary>
        /// The property of the list item.
        /// </summary>
        public SPhysicsProperty ListProperty;

        /// <summary>
        /// Specifies the layout type.
        /// </summary>
        public SPhysicsLayoutType LayoutType;
    }
}
