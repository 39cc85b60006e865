using System;
using System.ComponentModel;

namespace Tizen.TV.SPhysics
{
    /// <summary>
    /// Enumeration for defining the mode of SPhysicsGroup.
    /// </summary>
    [Obsolete("SPhysicsGroup is deprecated because it is not used.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum SPhysicsGroupMode
    {
        /// <summary>
        /// In case of normal mode which is not edit mode.
        /// </summary>
        Navigation = 0,
        /// <summary>
        /// In case of edit mode which the item position is moved when edit mode is true.
        /// </summary>
        Edit
    }
}
