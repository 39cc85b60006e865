using System;
using System.ComponentModel;

namespace Tizen.TV.SPhysics
{
    /// <summary>
    /// Enumeration for defining the motion type of SPhysicsGroup.
    /// </summary>
    [Obsolete("SPhysicsGroup is deprecated because it is not used.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum SPhysicsGroupMotion
    {
        /// <summary>
        /// The item moves in the opposite direction.
        /// </summary>
        Move = 0,
        /// <summary>
        /// The item increases the opacity.
        /// </summary>
        Appear,
        /// <summary>
        /// The item decreases the opacity.
        /// </summary>
        Disappear,

        /// <summary>
        /// The item increases the opacity, change the size and move the position.
        /// </summary>
        FocusIn,
        /// <summary>
        /// The item decreases the opacity, change the size and move the position.
        /// </summary>
        FocusOut,
        /// <summary>
        /// The item changes the size and move the position(for up to down direction motion).
        /// </summary>
        Selected,
        /// <summary>
        /// The item changes the size and move the position as bounce back.
        /// </summary>
        Bounceback,
    
        /// <summary>
        /// The item changes the size and move the position(for down to up direction motion).
        /// </summary>
        Remove,
        /// <summary>
        /// The item changes the size and move the position(for down to up direction motion).
        /// </summary>
        Add,
        /// <summary>
        /// The item changes the size, opacity and move the position.
        /// </summary>
        ItemRemind,
        /// <summary>
        /// The item changes the opacity(for up to down direction motion).
        /// </summary>
        PressFeedback
    }
}
