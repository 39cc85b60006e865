namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// What the pointer did on a mouse arrow item.
    /// </summary>
    public enum MouseArrowEventType
    {
        Click,
        Clicked,
        DoubleClick,
        DoubleClicked,
        LongPressStarted,
        LongPressFinished,
        _Prepare_,
        Hover,
        Press,
        Release,
    }
}
