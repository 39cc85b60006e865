/*
 * Defines the in-memory model of the UI, in which entities own elements and elements own menu
 * items. It also defines serializable table rows that store the same tree, using integer UIDs as
 * links and child lists as strings. Assigning an element's menu goes through EntityObserver, which
 * can veto the change before it happens and is told after it does.
 */
using System.Collections.Generic;

using Tizen.NUI;
using Tizen.NUI.BaseComponents;

using Tizen.TV.Service.CoBA.BPI.Extension;
using Tizen.TV.Service.CoBA.Common;

using static Tizen.TV.Service.CoBA.BPI.MenuItem;

namespace Tizen.TV.Service.CoBA.BPI
{
    [System.Serializable]
    public class TableElement : TableBase
    {
        public int entityUID { get; set; }
        public string elementID { get; set; }

        public string UIJson { get; set; }
        public bool elementFocusable { get; set; }
        public int menuItemCount { get; set; }
        public string childMenuItemList { get; set; }
    }

    [System.Serializable]
    public class TableEntity : TableBase
    {
        public string componentID { get; set; }
        /// <summary>
        /// Links a row to its parent entity row by UID, in the same way entityUID and elementUID
        /// link the element and menu item tables.
        /// </summary>
        public int parentUID { get; set; }
        public bool visible { get; set; }
        /// <summary>
        /// Child lists are kept as a single string per row rather than as collections.
        /// </summary>
        public string childEntityList { get; set; }
        public string childElementList { get; set; }
        public int elementCount { get; set; }
        public int elementIndex { get; set; }
        public string elementID { get; set; }

        public string UIJson { get; set; }
        public bool elementFocusable { get; set; }
        public int menuItemCount { get; set; }
        public string childMenuItemList { get; set; }
    }

    [System.Serializable]
    public class TableMenuItem : TableBase
    {
        public int entityUID { get; set; }
        public int elementUID { get; set; }
        public string menuItemID { get; set; }

        public MenuTitleType TitleType { get; set; }
        public string Title { get; set; }
        public string TitleImage { get; set; }
        public bool enable { get; set; }
        public bool visible { get; set; }
        public VoiceMenuType VoiceType { get; set; }
    }

    public abstract class Element
    {
        /// <summary>
        /// Indexes of a component's elements (MAIN: its first).
        /// </summary>
        public enum Index
        {
            MAIN = 0,
        }

        public class Attribute
        {
            public Entity Parent;
            public string ElementId;
            public string Json;
        }

        public string ElementID { get; set; }

        public Entity Parent { get; private set; }

        public string UIJson { get; set; }

        private List<MenuItem> menu = null;

        public List<MenuItem> Menu
        {
            get
            {
                return menu;
            }

            // If any listener's pre-condition returns true, the old menu stays and no
            // post-condition is sent. Otherwise the new list, which may be null, is stored and
            // then announced.
            set
            {
                if (EntityObserver.GetInstance().CheckPreCondition(EntityEventType.MenuSet, this))
                    return;

                menu = value;
                EntityObserver.GetInstance().SetPostCondition(EntityEventType.MenuSet, this);
            }
        }
        /// <summary>
        /// Defaults to true, so an element takes focus unless its creator clears this.
        /// </summary>
        public bool Focusable { get; set; } = true;

        /// <summary>
        /// Sets the element's ID to its parent entity's ClassID, so several elements built this way
        /// on one entity share an ID. The parent must not be null, because its ClassID is read.
        /// </summary>
        public Element(Entity parent, string json = null)
        {
            Parent = parent;
            UIJson = json;
            ElementID = parent.ClassID;
        }

        public Element(Attribute attr)
        {
            Parent = attr.Parent;
            UIJson = attr.Json;
            ElementID = attr.ElementId;
        }

        public abstract void Update();
    }

    public abstract class Entity
    {
        /// <summary>
        /// Joins the class and instance IDs with @ when an instance ID is set. For example, ClassID
        /// tile and InstanceID 3 give tile@3. A null or empty instance ID yields the ClassID alone.
        /// </summary>
        public string ID
        {
            get
            {
                if(InstanceID != null && InstanceID.Length > 0)
                    return ClassID + "@" + InstanceID;

                return ClassID;
            }
        }
        public string ClassID { get; protected set; }
        public string InstanceID { get; protected set; }
        public bool Visible { get; set; } = true;

        public Element CurrentElement { get; protected set; }
        public Element[] Elements { get; protected set; }
        public virtual void OnFocused(Element element) { }
        public virtual void OnUnfocused(Element element) { }
        public virtual void OnSelected(Element element) { }
        public virtual void OnPrepare() { System.Console.WriteLine("OnPrepare"); }
        public virtual void OnShow() { System.Console.WriteLine("OnShow"); }
        public virtual void OnHide() { System.Console.WriteLine("OnHide"); }
        public virtual void OnMove(int from, int to) { }
        public virtual void OnRemove(Entity entity) { }

        /// <summary>
        /// Changes only InstanceID, and ID reflects the new value the next time it is read.
        /// </summary>
        public virtual void SetID(string instanceID)
        {
            InstanceID = instanceID;
        }
    }
}
