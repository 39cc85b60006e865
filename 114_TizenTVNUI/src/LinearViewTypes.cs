namespace Tizen.TV.NUI
{
    /// <summary>
    /// The events a list (LinearView and the views built on it) sends to its listeners.
    /// </summary>
    public enum ListEventType
    {
        FocusChange,
        ItemFocusChanged,
        ItemFocusInStart,
        ItemFocusInEnd,
        ItemFocusOutStart,
        ItemFocusOutEnd,
        ItemClicked,
        ItemSelected,
        ItemMoved,
        MoveModeFinished,
        MoveModeCanceled,
        ListFocusOut,
        FocusMoveOut,
        ListScrolled,
        ListStateChanged,
        PageMoveSuccess,
        PageToEnd,
        AppearFinished,
    }

    /// <summary>
    /// The parallax motion a list plays on its items.
    /// </summary>
    public enum ParallaxMotionType
    {
        Appear,
        Disappear,
    }

    /// <summary>
    /// How a list's group titles animate.
    /// </summary>
    public enum TitleAnimationType
    {
        None,
        Opacity,
    }

    /// <summary>
    /// How a list's focus moves.
    /// </summary>
    public enum FocusAnimationType
    {
        Basic,
        Elastic,
    }

    /// <summary>
    /// How a list appears.
    /// </summary>
    public enum AppearAnimationType
    {
        Default,
        Parallax,
        Ambient,
        FirstScreen,
    }

    public partial class LinearView
    {
        /// <summary>
        /// The states of a list.
        /// </summary>
        public enum States
        {
            Idle,
            Normal,
            Focused,
            Select,
            Selected,
            Moving,
            Playing,
        }
    }
}
