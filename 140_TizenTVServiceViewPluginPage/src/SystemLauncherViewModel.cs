/*
 * Shows a single system-launcher group backed by a dummy tile, holding only the root's visible
 * children of type "HomeMenuView". GenerateGroupsAndItems always returns exactly one group.
 * KeepEmptyGroups is set, so the group stays even when nothing matches. The total child count is
 * the number of items in that single group.
 */
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using System.Collections.Generic;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    internal class SystemLauncherViewModel : MultiLayerViewModel
    {
        private TileViewModel systemLauncherGroup = null;

        public SystemLauncherViewModel(NewPageModel model) : base(model)
        {
            KeepEmptyGroups = true;
            systemLauncherGroup = new TileViewModel(CreateDummyTile("systemLauncherGroup"));
        }

        /// <summary>
        /// Builds a visible, dummy tile with an empty element, used only as the synthetic group's
        /// identity.
        /// </summary>
        private Tile CreateDummyTile(string id)
        {
            return new Tile(null)
            {
                Visible = true,
                LoadError = false,
                NoImage = false,
                ID = id,
                Dummy = true,
                CurrentElement = new TileElement(null, null)
            };
        }

        public override int GetTotalChildCount()
        {
            // Counts only the first sub-list, since this model produces just one group; with no
            // items it returns 0.
            return items.Count > 0 ? items[0]?.Count ?? 0 : 0;
        }

        protected override (List<TileViewModel>, List<List<TileViewModel>>) GenerateGroupsAndItems()
        {
            var groupList = GetVisibleChildren(root, true);
            var subItems = new List<List<TileViewModel>>();
            var groups = new List<TileViewModel>();

            FSLogger.DebugC("%s1 after = %s2", LogTag, TileUtils.Describe(base.groups));

            var list = new List<TileViewModel>();
            // Keeps only "HomeMenuView" children, in their original order, as the items of the
            // single group.
            for (int i = 0; i < groupList.Count; i++)
            {
                if(groupList[i].Type == "HomeMenuView")
                {
                    list.Add(groupList[i]);
                }
            }
            GenerateItems(systemLauncherGroup.Tile.ID, list, ref subItems);
            // Added even when the filtered list is empty.
            groups.Add(systemLauncherGroup);

            FSLogger.DebugC("%s1 after = %s2", LogTag, TileUtils.Describe(items));
            return (groups, subItems);
        }
    }
}
