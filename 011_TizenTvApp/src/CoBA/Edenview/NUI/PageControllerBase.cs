/*
 * Abstract base for page controllers. It declares the lifecycle, focus, display-setting and
 * move-mode hooks that a concrete controller such as SystemController implements, so a caller can
 * drive any page through one type.
 */
namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    using Tizen.TV.Service.ViewPlugin.Page;
    internal abstract class PageControllerBase
    {
        /// <summary>
        /// Sets up the controller from a view model and up to two parent objects. SystemController
        /// expects a FullViewModel and a Layout here, and returns early if it gets anything else.
        /// </summary>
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

        internal abstract bool RequestMove(Tile focusTile = null, bool timeout = false);

        internal abstract bool RequestMenu(Tile tile);

        internal abstract bool CancelMoveMode();

        internal abstract void OnDestroy();

        internal abstract void OnDimStateChanged(bool isDim);

        protected PageControllerBase()
        { }
    }
}
