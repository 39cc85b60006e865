/*
 * Holds the selected page tile and the focused page tile as process-wide static state. Changing
 * the selected tile stores its ID under the selected-page config key and sends a PageChanged view
 * event carrying the tile's UI extension. Changing the focused tile only logs.
 */
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    public class CurrentStateManager
    {
        private static Tile selectedPageTile;
        public static Tile SelectedPageTile
        {
            get
            {
                return selectedPageTile;
            }
            set
            {
                if (selectedPageTile != value)
                {
                    // Only the log line differs for a first selection; the config write and the
                    // event follow either way.
                    if (selectedPageTile == null)
                    {
                        FSLogger.DebugC("PageChanged [sectectedPageTile is null] -> [%s1]", value.ID);
                    }
                    else
                    {
                        FSLogger.DebugC("PageChanged [%s1] -> [%s2]", selectedPageTile.ID, value.ID);
                    }

                    selectedPageTile = value;
                    FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.SELECTED_PAGE_TITLE, value.ID);
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.PageChanged, new ViewEventArgs(selectedPageTile.CurrentElement?.UiExtension,null));
                }
            }
        }

        private static Tile focusedPageTile;
        public static Tile FocusedPageTile
        {
            get
            {
                return focusedPageTile;
            }
            set
            {
                // An unchanged assignment does nothing, not even log.
                if (focusedPageTile != value)
                {
                    focusedPageTile = value;
                    FSLogger.DebugC("focusedPageTile : %s1", focusedPageTile.ID);
                }
            }
        }
    }
}
