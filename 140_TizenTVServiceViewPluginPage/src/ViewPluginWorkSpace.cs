/*
 * Declares shared enums for the view plugin pages: page commands with fixed int codes, focus
 * placement kinds, and system layer types.
 */
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;


namespace Tizen.TV.Service.ViewPlugin.Page
{
    internal enum Command : int {
        UnSubscribeKeyEvent = 0,
        OnShow = 1,
        OnHide = 2,
        OnRelayout = 3,
        OnReloadLayer = 4,
        OnHideAfterAnimation = 5,
        OnEnlargeChanged = 6,
        OnHighContrastChanged = 7,
        CheckVisibility = 8,
        Destroy = 9,
        PaddingChanged = 10,
        RequestCancel = 11,
        SetDim = 12,
        NeedUpdateLayout = 13,
        Stop = 14,
        Start = 15,
        ScrollStarted = 16,
        ScrollFinished = 17,
        UnbindingInvisibleLayer = 18,
    }

    public enum SetFocusType : int
    {
        InitFocus = 0,
        FirstItem = 1,
        LastItem = 2,
        AutoFocus = 3,
        // Names the layer views use.
        Default = InitFocus, Down,
    }

	/// <summary>
	/// With no explicit values, topmenu is 0, preview is 1 and none is 2.
	/// </summary>
	public enum SystemLayerType {
		topmenu,
		preview,
		none
	}
}
