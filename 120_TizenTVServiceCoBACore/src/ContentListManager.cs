/*
 * Keeps the launcher's component list, which lives under one "terra layer" component that is
 * looked up from AppListManager and cached in compTerraLayer. Each public method takes autolock
 * and calls GetTerraLayer first, so after ClearTerraLayer drops the cache the next call looks the
 * layer up again. When no layer is found, InsertComponent returns null, GetComponents returns an
 * empty list and CheckComponents returns false. InsertComponent and RemoveComponent also assert
 * that they run on the BPI main thread.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    public class ContentListManager : Singleton<ContentListManager> {
        /// <summary>
        /// Cached layer component; null means it has not been looked up yet or was cleared, and
        /// GetTerraLayer then tries the lookup again.
        /// </summary>
        Component compTerraLayer = null;
        private object autolock = new object();

        private ContentListManager() {
            GetTerraLayer();
        }

        private void GetTerraLayer() {
            if (compTerraLayer == null) {
                List<Component> listTerraLayer = new List<Component>();
                // Only the first match is kept; the two trailing 1 arguments are passed through as
                // they stand.
                AppListManager.GetInstance().GetComponents("s/terra.layer", ref listTerraLayer, 1, 1);
                compTerraLayer = listTerraLayer.FirstOrDefault();
            }
        }

        private void CheckMainThread()
        {
            // A thread mismatch is only reported through FSLogger.Assert; the caller carries on.
            FSLogger.Assert(Thread.CurrentThread.ManagedThreadId == BPIFactory.GetInstance().MainThreadID());
        }

        internal void ClearTerraLayer()
        {
            FSLogger.Debug("ClearTerraLayer");
            compTerraLayer = null;
        }

        public Component InsertComponent(string previous, String id) {
            using (new CheckTime("InsertComponent " + id + " / prev = " + previous, "InsertComponent"))
            {
                CheckMainThread();

                lock (autolock) {
                    GetTerraLayer();

                    Component component = null;
                    if (compTerraLayer != null) {
                        // A null instance means the id is unknown to ComponentManager, and the
                        // method throws before anything is inserted.
                        component = Singleton<ComponentManager>.GetInstance().Instance(id, compTerraLayer);
                        Component previousComponent = null;
                        if (component == null) {
                            throw new Exception(id + " component is not exist in ComponentManager");
                        }

                        // The insert position is 0 (the front) when no previous id is given,
                        // otherwise one past the previous component; for example, with [A, B, C]
                        // and previous "B", FindIndex gives 1 and the new component goes in at 2,
                        // giving [A, B, new, C].
                        int previousIndex = 0;
                        if (!string.IsNullOrEmpty(previous)) {
                            previousIndex = compTerraLayer.m_control.listComponent.FindIndex(_comp => _comp.ID == previous);
                            FSLogger.Debug("previousIndex:%d", previousIndex);

                            if (previousIndex == -1)
                            {
                                throw new Exception("previousIndex should not -1");
                            }

                            previousComponent = compTerraLayer.m_control.listComponent[previousIndex];
                            previousIndex++;
                        }

                        // The component runs with its predecessor, which is null at the front,
                        // before it is inserted; its elements and item are updated only after it
                        // is in the list.
                        component.Run(previousComponent);
                        compTerraLayer.m_control.listComponent.Insert(previousIndex, component);
                        component.UpdateElements();
                        component.UpdateItem();
                    }
                    return component;
                }
            }
        }

        public void RemoveComponent(String id) {

            using (new CheckTime("RemoveComponent " + id, "RemoveComponent"))
            {

                CheckMainThread();

                lock (autolock) {
                    GetTerraLayer();

                    if (compTerraLayer != null) {
                        // When no child has this id, the ?. skips RemoveChild.
                        Component remComponent = compTerraLayer.Child(id);
                        remComponent?.Parent.RemoveChild(remComponent);
                        BPIFactory.GetInstance().RemoveItem(remComponent?.Node);
                    }
                }
            }
        }

        public List<Component> GetComponents() {
            lock (autolock) {
                GetTerraLayer();

                // A copy is returned, so callers can change it without touching the layer's
                // children.
                return new List<Component>(compTerraLayer?.ChildAll() ?? Enumerable.Empty<Component>());
            }
        }

        public bool CheckComponents(String id) {
            lock (autolock) {
                GetTerraLayer();

                Component component = compTerraLayer?.Child(id);
                return component != null;
            }
        }
    }
}
