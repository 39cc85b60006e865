using System;
using System.ComponentModel;

namespace Tizen.TV.SPhysics
{
    /// <summary>
    /// Enumeration for defining default layout type.
    /// </summary>
    [Obsolete("SPhysicsGroup is deprecated because it is not used.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum SPhysicsLayoutType
    {
        /// <summary>
        /// Regular list type.
        /// </summary>
        RegularList = 0,
        /// <summary>
        /// How to change the layout: Currently, it only supports Edit-Mode layout.
        /// </summary>
        IrregularList,
        /// <summary>
        /// Editable list type.
        /// </summary>
        EditableList,
        /// <summary>
        /// 6 column tile type.
        /// </summary>
        RegularGrid,
        /// <summary>
        /// For avn EdenLauncher CP layout
        /// </summary>
        EdenLauncherCP,
        /// <summary>
        /// For avn EdenLauncher Sys layout
        /// </summary>
        EdenLauncherSystem,
    }
}
