/*
 * Writes a tree of database entities to the debug log. PrintEntity_ logs an entity, logs each of
 * its elements through PrintElement, then recurses into its child entities one level deeper.
 * PrintElement logs the menu items linked to each element through PrintMenu___. Every lookup goes
 * through businessData with the same handler, and the depth turns into indentation through Space.
 */
namespace Tizen.Tv.App.CoBA.ViewDB {
    using System;
    using System.Collections.Generic;
    using Tizen.TV.Service.CoBA.BPI;
    using Tizen.TV.Service.CoBA.Common;


    // #####################################
    // DB

    internal partial class BusinessDB : Singleton<BusinessDB> {

        /// <summary>
        /// The walk is depth-first, and an entity's elements are logged before its children. A null
        /// element list returns early, so the child entities of that entity are never fetched or
        /// logged.
        /// </summary>
        private void PrintEntity_(ControlDBHandler handler, TableEntity entity, int depth) {
            string strDepth = Space(depth, "    ");
            FSLogger.DebugC("DDD %s1 * EntityUID(%d1), EntityID(%s2)", entity.UID, 9999999L, 9999999L, 9999999L, 9999999L, strDepth, entity.componentID);

            // 먼저 해당 엔터티에 붙어 있는 엘리먼트를 구한다.
            List<TableElement> elementList = businessData.GetElementListOfEntity(handler, entity.UID);
            if (elementList == null) {
                return;
            }

            foreach (TableElement element in elementList) {
                PrintElement(handler, entity.UID, element, depth);
            }

            // 해당 엔터티에 붙어 있는 자식 엔터티를 구한다.
            List<TableEntity> childEntityList = businessData.GetSiblingEntityListOfParent(handler, entity.UID);
            if (childEntityList == null) {
                return;
            }

            foreach (TableEntity childEntity in childEntityList) {
                // Each level adds one four-space unit, so a grandchild at depth 2 is indented by
                // eight spaces.
                PrintEntity_(handler, childEntity, depth + 1);
            }
        }

        private void PrintElement(ControlDBHandler handler, int entityUID, TableElement element, int depth) {
            // The "  - " marker sets element lines apart from entity lines at the same depth.
            String strDepth = Space(depth, "    ") + "  - ";
            FSLogger.DebugC("DDD %s1 " + " ElementUID(%d1) - UIJson(%s2)", element.UID, 9999999L, 9999999L, 9999999L, 9999999L, strDepth, element.UIJson);

            // 해당 엘리먼트에 링크된 메뉴 아이템을 구한다.
            List<TableMenuItem> retList = businessData.GetMenuItemListOfElement(handler, entityUID, element.UID);
            if (retList == null) {
                return;
            }

            foreach (TableMenuItem menuItemU in retList) {
                PrintMenu___(menuItemU, depth);
                // This runs once per menu item, so an element with no linked items never logs this
                // line.
                FSLogger.DebugC("DDD %s1 " + " ElementUID(%d1), EntityUID(%d2) ElementID(%s2)", element.UID, element.entityUID, 9999999L, 9999999L, 9999999L, strDepth, element.elementID);
            }
        }

        private void PrintMenu___(TableMenuItem menu, int depth) {
            String strDepth = Space(depth, "    ") + "    . ";
            FSLogger.DebugC("DDD  %s1 " + "MenuItemUID(%d1) - MenuItemTitle(%s2)", menu.UID, 9999999L, 9999999L, 9999999L, 9999999L, strDepth, menu.Title);
        }

        /// <summary>
        /// A tree node: Parent is null only for the root, and Children starts empty so callers can
        /// add to it without a null check.
        /// </summary>
        class ImplEntity {
            public ImplEntity Parent;               // Root는 parent가 없다.
            public Entity entity;
            public int UID;
            public List<ImplEntity> Children = new List<ImplEntity>();
        }
    }
}
