/*
 * Declares the calls a page controller must answer: building itself from a list view model and
 * parent objects, focus, move and menu requests, show and hide, and notices for memory, contrast,
 * enlarge, rotation, move mode, dim state and teardown.
 */
using Tizen.TV.Service.ViewPlugin.Page;
using Tile = Tizen.TV.Service.ViewPlugin.Page.Tile;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    internal abstract class PageControllerBase
    {
        internal abstract void CreateController(ListViewModel vm, object parent, object secendParent);
        internal abstract bool AutoFocus(Tile focusTile = null, bool withAni = true);
        internal abstract void OnFocusTransition(FocusState oldFocus, FocusState newFocus, bool animate);
        internal abstract void OnShow(bool withAni = true, bool init = false);
        internal abstract void OnHide();
        internal abstract void LowMemory(bool lowMemory);
        internal abstract void OnHighContrastChanged();
        internal abstract void OnEnlargeChanged();
        internal abstract void OnAngleChanged();
        internal abstract void OnMoveModeChanged(bool start);
        /// <summary>
        /// The bool requests report whether the request was handled; SystemController returns false
        /// for them when it holds no page.
        /// </summary>
        internal abstract bool RequestMove(Tile focusTile = null, bool timeout = false);
        internal abstract bool RequestMenu(Tile tile);
        internal abstract bool CancelMoveMode();
        internal abstract void OnDestroy();
        internal abstract void OnDimStateChanged(bool isDim);
    }
}
