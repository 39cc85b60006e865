namespace Tizen.TV.NUI
{
#region [Enum]
    /// <summary>
    /// Enumeration for VoiceNavigation key.
    /// </summary>
    public enum VoiceNavigationKey
    {
        /// <summary>
        /// Move left among components in a container.
        /// </summary>
        Left,

        /// <summary>
        /// Move right among components in a container.
        /// </summary>
        Right,

        /// <summary>
        /// Move up among components in a container.
        /// </summary>
        Up,

        /// <summary>
        /// Move down among components in a container.
        /// </summary>
        Down,

        /// <summary>
        /// Move to previous component.
        /// </summary>
        Previous,

        /// <summary>
        /// Move to next component.
        /// </summary>
        Next,

        /// <summary>
        /// Move to first component from current position.
        /// </summary>
        MoveToFirst,

        /// <summary>
        /// Move to last component from current position.
        /// </summary>
        MoveToLast,

        /// <summary>
        /// Select focused control.
        /// </summary>
        Select,

        /// <summary>
        /// Focus N th control grammar.
        /// </summary>
        SelectNth,

        /// <summary>
        /// Move to the left divided layer.
        /// </summary>
        PageLeft,

        /// <summary>
        /// Move to the right divided layer.
        /// </summary>
        PageRight,

        /// <summary>
        /// Move to the up divided layer.
        /// </summary>
        PageUp,

        /// <summary>
        /// Move to the down divided layer.
        /// </summary>
        PageDown,

        /// <summary>
        /// Move to previous page.
        /// </summary>
        PreviousPage,

        /// <summary>
        /// Move to next page.
        /// </summary>
        NextPage,

        /// <summary>
        /// Move to left n position.
        /// </summary>
        MoveLeftByN,

        /// <summary>
        /// Move to right n position.
        /// </summary>
        MoveRightByN,

        /// <summary>
        /// Move to up n position.
        /// </summary>
        MoveUpByN,

        /// <summary>
        /// Move to down n position.
        /// </summary>
        MoveDownByN,

        /// <summary>
        /// Move to n position.
        /// </summary>
        MoveToNth,
    }

    /// <summary>
    /// Enumeration for Direction
    /// </summary>
    public enum Direction
    {
        /// <summary>
        /// Direction up
        /// </summary>
        Up,

        /// <summary>
        /// Direction down
        /// </summary>
        Down,

        /// <summary>
        /// Direction left
        /// </summary>
        Left,

        /// <summary>
        /// Direction right
        /// </summary>
        Right,
    }

    /// <summary>
    /// Enumeration for Orientation
    /// </summary>
    public enum Orientation
    {
        /// <summary>
        /// Orientation horizontal
        /// </summary>
        Hortizontal,

        /// <summary>
        /// Orientation vertical
        /// </summary>
        Vertical,
    }

    /// <summary>
    /// Enumeration for EnlargeType
    /// </summary>
    public enum EnlargeType
    {
        /// <summary>
        /// Scale up enlargement for the whole control include text in the control.
        /// </summary>
        All,

        /// <summary>
        /// Scale up enlargement for text in the control only.
        /// </summary>
        TextOnly,
    }

    /// <summary>
    /// Dock Enum.
    /// </summary>
    public enum Dock
    {
        /// <summary>
        /// Dock Left.
        /// </summary>
        Left, Top, Right, Bottom
    }
#endregion
    /// <summary>
    /// The numbers in the trailing comments match the implicit order. Adding a member anywhere but
    /// the end changes the later values.
    /// </summary>
    internal enum TVMotionType
    {
        FocusIn,        ///< 0 - Focus In motion
        FocusOut,       ///< 1 - Focus Out motion
        SelectIn,       ///< 2 - Select In motion
        SelectOut,      ///< 3 - Select Out motion 
        DimIn,          ///< 4 - Dim In motion 
        DimOut,         ///< 5 - Dim Out motion
        PressFeedback,  ///< 6 - Press Feedback motion
        Appear,         ///< 7 - Appear motion 
        Disappear,      ///< 8 - Disappear motion
        Show,           ///< 9 - Show motion
        Hide,           ///< 10 - Hide motion
        Scroll,         ///< 11 - Scroll motion
        UserDefine      ///< 12 - User defined TV Motion
    }

    /// <summary>
    /// The values follow declaration order, starting at 0.
    /// </summary>
    internal enum AnimatorType
    {
        NUIAnimator,            ///< 0 - Native Animation
        PhysicsAnimator         ///< 1 - Pyysic Animation
    }

    /// <summary>
    /// Touch is 0 and Key is 1 through implicit numbering.
    /// </summary>
    internal enum ClickType
    {
        Touch,           ///< 0 - Touch click
        Key              ///< 1 - Key click
    }
}
