/*
 * Logs the stored view tree for debugging as an indented outline read through businessData.
 * PrintEntity_ prints an entity, then each of its elements, where PrintElement adds that element's
 * menu items through PrintMenu___. It then recurses into the entities returned for the entity's
 * UID one level deeper. Every line's prefix is built from depth, so nesting shows as indentation.
 */
using SQLite;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using static Tizen.TV.Service.CoBA.Common.FSLogger;

namespace Tizen.Tv.App.CoBA.ViewDB
{
    internal partial class ViewDB
    {
        #region Print DB
        private void PrintEntity_(ControlDBHandler handler, TableEntity entity, int depth)
        {
            if (true)
            {
                string space = Space(depth, "    ");
                const string dataFormat = "DDD %s1 * EntityUID(%d1), EntityID(%s2)";
                DebugC(dataFormat, entity.UID, space, entity.componentID);
            }

            // A null element list returns here, so that entity's child entities are not printed
            // either.
            List<TableElement> elementList = businessData.GetElementListOfEntity(handler, entity.UID);
            if (null == elementList)
            {
                return;
            }

            foreach (TableElement element in elementList)
            {
                PrintElement(handler, entity.UID, element, depth);
            }

            // Each child is printed with depth + 1, so the recursion stops only where this lookup
            // returns null or an empty list.
            List<TableEntity> sibilingEntityList = businessData.GetSiblingEntityListOfParent(handler, entity.UID);
            if (null == sibilingEntityList)
            {
                return;
            }

            foreach (TableEntity sibilingEntity in sibilingEntityList)
            {
                PrintEntity_(handler, sibilingEntity, depth + 1);
            }
        }

        private void PrintElement(ControlDBHandler handler, int entityUID, TableElement element, int depth)
        {
            string space = Space(depth, "    ") + "  - ";
            const string dataFormat = "DDD %s1  ElementUID(%d1) - UIJson(%s2)";
            DebugC(dataFormat, element.UID, space, element.UIJson);

            List<TableMenuItem> menuList = businessData.GetMenuItemListOfElement(handler, entityUID, element.UID);
            if (null == menuList)
            {
                return;
            }

            // Each menu item line is followed by a repeat of the element's UID, entity UID and
            // element ID, so an element with three items shows its IDs three times.
            foreach (TableMenuItem menu in menuList)
            {
                PrintMenu___(menu, depth);

                const string dataFormat2 = "DDD %s1  ElementUID(%d1), EntityUID(%d2) ElementID(%s2)";
                DebugC(dataFormat2, element.UID, element.entityUID, space, element.elementID);
            }
        }

        private void PrintMenu___(TableMenuItem menu, int depth)
        {
            // Adds a deeper marker than the element prefix, so a menu item at depth 1 appears
            // indented under its element.
            string space = Space(depth, "    ") + "    . ";
            const string dataFormat = "DDD  %s1 MenuItemUID(%d1) - MenuItemTitle(%s2)";
            DebugC(dataFormat, menu.UID, space, menu.Title);
        }
        #endregion
    }
}
