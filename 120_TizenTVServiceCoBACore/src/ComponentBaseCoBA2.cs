/*
 * Drives the component life cycle on the second back end, whose BPIFactory2 calls take components
 * and lists of child IDs rather than node objects. AddItem hands the component, its parent and the
 * control's cached child IDs to BPIFactory2, and removes duplicate IDs in debug mode. ReloadChild
 * sends a non-virtual component's child list to BPIFactory2 and then reloads each child that is
 * still listed. For a virtual component it reconciles the control's listComponent against the
 * cached IDs: it exits absent children, creates and runs new ones, reloads existing ones and
 * reorders the list. RunToAddItem only refreshes elements, and the insert paths do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA2.BPI;

namespace Tizen.TV.Service.CoBA.Core
{
    internal class ComponentBaseCoBA2 : ComponentBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="comp">このインスタンスに対応するComponent</param>
        /// <returns></returns>
        public ComponentBaseCoBA2(Component comp)
            : base(comp)
        {
        }


        /// <summary>
        /// BPI特有処理呼出
        /// </summary>
        /// <param name="node"></param>
        /// <param name="force"></param>
        /// <returns></returns>
        internal override bool AddItem(ref object node, bool force = false)
        {
            // A true result from the observer vetoes the add, and false is returned.
            if (Singleton<ComponentObserver>.GetInstance().CheckPreCondition(CompEventType.AddItem, m_component))
            {
                return false;
            }

            using (CheckTime checkTime = new CheckTime("AddItem ID:" + m_component.ID))
            {
                // The ID list is null when the component has no control.
                List<string> childList = m_component.m_control?.CacheList();

                // Duplicates are checked only in debug mode. For example, ["a","b","a"] has 3
                // entries but 2 distinct ones, so the full list is logged as an exception and
                // BPIFactory2 receives ["a","b"]. Outside debug mode the list is passed on as is.
                if (FSSystemProperty.IsDebugMode && (childList != null))
                {
                    var distinctChildList = childList.Distinct();
                    if (childList.Count != distinctChildList.Count())
                    {
                        string text = "";
                        foreach (var t in childList)
                            text += t + ", ";
                        FSLogger.Exception(new Exception(m_component.ID + " has duplicated child : " + text));
                    }
                    BPIFactory2.GetInstance().AddItem(m_component.Parent, m_component, distinctChildList.ToList(), force);
                }
                else
                {
                    BPIFactory2.GetInstance().AddItem(m_component.Parent, m_component, childList, force);
                }

                string strDepth = new string(' ', m_component.Depth() * 4);  // to show show the hierarchy
                FSLogger.DebugC("AddItem : {0}{1},      Parent {2}", strDepth, m_component.ID, (m_component.Parent?.Node != null) ? "exist" : "null");

                Singleton<ComponentObserver>.GetInstance().SetPostCondition(CompEventType.AddItem, this);
            }

            return true;
        }


        /// <summary>
        /// BPI特有処理呼出
        /// </summary>
        /// <param name="prevComponent"></param>
        /// <param name="node"></param>
        /// <returns></returns>
        internal override bool InsertItem(Component prevComponent, out object node)
        {
            // Insertion is not done on this back end: node is always null and the result is always
            // false.
            node = null;
            return false;
        }


        /// <summary>
        /// BPI特有処理呼出 (to get compatiblitiy with CoBA_1, leave this method)
        /// </summary>
        /// <param name="old"></param>
        /// <param name="replace"></param>
        internal override void ReplaceItem(Component old, Component replace)
        {
            // A replacement becomes a BPIFactory2 update that receives both the old and the
            // replacing component.
            BPIFactory2.GetInstance().UpdateItem(old, replace);
        }


        /// <summary>
        /// Control.Load(), Add(), Event()
        /// </summary>
        internal override void RunToAddItem(int syncCount = 0)
        {
            // Only the elements are refreshed here. No item is added and no children are loaded on
            // this path.
            using (CheckTime checkTime = new CheckTime(string.Format("CompRun:{0}, Depth:{1}, syncCount : {2}", m_component.ID, m_component.Depth(), syncCount)))
            {
                m_component.UpdateElements();
            }
        }

        /// <summary>
        /// Appends the component to its parent's child list before asking the component to add its
        /// item.
        /// </summary>
        private void InvokeAddItem()
        {
            AddToParent();
            m_component.AddItem();
        }

        /// <summary>
        /// Control.InsertLoad(), Insert(), InsEvent()
        /// </summary>
        internal override void RunToInsertItem(Component prevComponent)
        {
        }


        /// <summary>
        /// Control.Update()
        /// </summary>
        internal override void UpdateItem()
        {
            // A virtual component has no BPI item, so the update is skipped.
            if (m_component.IsVirtual)
            {
                return;
            }

            using (new CheckDeadlock("UpdateItem : " + m_component.ID + " - " + m_component.Parent?.ID))
            {
                // Passing null as the second component updates the item in place, whereas
                // ReplaceItem passes a replacement.
                BPIFactory2.GetInstance().UpdateItem(m_component, null);

                Singleton<ComponentObserver>.GetInstance().SetPostCondition(CompEventType.UpdateItem, m_component);
            }
        }


        /// <summary>
        /// Control.ReloadChild()
        /// </summary>
        internal override void ReloadChild()
        {
            if (m_component.m_control == null)
            {
                FSLogger.DebugC("m_control of {0} is null", m_component.ID);
                return;
            }

            if (m_component.IsVirtual)
            {
                using (new CheckTime("ReloadChildForMobile ID:" + m_component.ID))
                {
                    ReloadVirtualComponent();
                }
            }
            else
            {
                var childList = m_component.m_control?.CacheList();
                // With no child components yet, only the ID list is sent and nothing is reloaded
                // recursively.
                if (m_component.m_control.listComponent.Count == 0)
                {
                    BPIFactory2.GetInstance().UpdateChild(m_component, childList);
                }
                else
                {
                    m_component.m_control.SortChild();
                    BPIFactory2.GetInstance().UpdateChild(m_component, childList);
                    // The loop runs over a copy, so it is unaffected if a child's reload changes
                    // listComponent.
                    var t = new List<Component>(m_component.m_control.listComponent);
                    if (childList == null)
                        return;
                    // Only children whose ID is still in the cached list are reloaded, each at
                    // most once because of the break. For example, children a, b and c with list
                    // [c, a] reload a and c but not b.
                    foreach (var u in t)
                    {
                        foreach (var childId in childList)
                        {
                            if (u.ID.Equals(childId))
                            {
                                u.ReloadChild();
                                break;
                            }
                        }
                    }
                }
            }
        }

        private void ReloadVirtualComponent()
        {
            // Removals come before additions so that only current IDs are matched, and the final
            // reorder sees the complete set.
            var childList = m_component.m_control.CacheList();

            OrganizeRemovedComponents(childList);
            OrganizeAddComponents(childList);

            // Each component is sorted by the index of its ID in childList. For example,
            // components [a, b] with list [b, a] get keys 1 and 0 and become [b, a]. If childList
            // is null, every key is null and the stable OrderBy keeps the existing order.
            m_component.m_control.listComponent = m_component.m_control.listComponent.OrderBy(component => childList?.FindIndex(id => component.ID.Equals(id))).ToList();
        }

        private void OrganizeRemovedComponents(List<string> childList)
        {
            List<Component> removeComponents = new List<Component>();

            // The flag is set when the old child's ID still appears in childList. Unmatched
            // children, or all children when childList is null, are collected for removal.
            foreach (var old in m_component.m_control.listComponent)
            {
                bool bREmove = false;
                if (childList != null)
                {
                    foreach (var newChild in childList)
                    {
                        if (old.ID.Equals(newChild))
                        {
                            bREmove = true;
                            break;
                        }
                    }
                }
                if (bREmove == false)
                {
                    removeComponents.Add(old);
                }
            }

            // Removal happens after the scan because removing from listComponent while enumerating
            // it would invalidate the enumerator.
            try
            {
                foreach (var removeItem in removeComponents)
                {
                    Component oldComponent = m_component.m_control.listComponent.Find(item => item.ID.Equals(removeItem.ID));
                    // OnExit runs before the component leaves the list.
                    oldComponent.OnExit();
                    m_component.m_control.listComponent.Remove(oldComponent);
                    oldComponent = null;
                }

                removeComponents.Clear();
            }
            catch (Exception ex)
            {
                // The exception is logged and then rethrown to the caller.
                FSLogger.Exception(ex);
                throw ex;
            }

            // Logs the IDs that remain after removal.
            foreach (var a in m_component.m_control.listComponent)
            {
                FSLogger.DebugC("QQQQQ1 : {0}", a.ID);
            }
        }

        private async void OrganizeAddComponents(List<string> ids)
        {
            // A null list adds and reloads nothing.
            if (ids == null) return;
            foreach (var id in ids)
            {
                // Contains no await, so the whole loop finishes before ReloadVirtualComponent
                // reorders the list.
                var component = m_component.m_control.listComponent.Find(item => item.ID.Equals(id));
                if (component == null)
                {
                    // New components are created by ComponentManager with this component as
                    // parent. When none can be created, an error is logged and that ID is skipped.
                    component = Singleton<ComponentManager>.GetInstance().Instance(id, m_component);

                    if (component == null)
                    {
                        FSLogger.ErrorC("Can not alloc id : {0}", id);
                        continue;
                    }

                    FSLogger.DebugC("new : {0}", id);
                    // A new component is run with sync count 0 and appended at the end, and the
                    // later reorder moves it to its listed position.
                    component.Run(0);
                    m_component.m_control.listComponent.Add(component);
                }
                else
                {
                    // A component that already exists is reloaded rather than recreated.
                    component.ReloadChild();
                }
            }
        }
        /// <summary>
        /// With no parent nothing is added; otherwise the component is appended to the parent
        /// control's listComponent.
        /// </summary>
        private void AddToParent()
        {
            m_component.Parent?.m_control.listComponent.Add(m_component);
        }
    }
}
