namespace Tizen.TV.Service.ViewPlugin.Page
{
    /// <summary>
    /// Events delivered to IViewListener.OnViewEvent.
    /// </summary>
    public enum ViewEvent
    {
        Show,
        Hide,
        FocusToSideBar,
        FocusToPage,
        PopFocus,
        UpdateMoveMode,
        FocusGained,
        ChangeOpacity,
        ShowLoading,
        HideLoading,
        PageChanged,
        PopupVisibleChange,
        SwitchPage,
        OnStateChanged,
        FocusToSystem,
        OnKeyEvent,
        Preloading,
        FocusToPartialUI,
    }
}
