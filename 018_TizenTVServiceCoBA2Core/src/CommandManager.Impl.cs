/*
 * Carries out queued component create and destroy requests. CreateItem gets the component from
 * ComponentManager, or builds a CompDummy when none exists, then adds it at once when sync is true
 * or else posts AddItem to FSEventManager at HIGH or URGENT priority. AddItem checks for
 * cancellation again, runs the component, inserts it into its parent's child list at the slot
 * FindChildPosition reports, and sends an ADD notice to ComponentObserver. DestroyItem detaches a
 * child from its parent, calls OnExit and sends a DELETE notice.
 */
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;

using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA;
using Tizen.TV.Service.CoBA2.BPI;

namespace Tizen.TV.Service.CoBA2.Core
{
    internal partial class CommandManager : Singleton<CommandManager>
    {
        /// <summary>
        /// Set once a SemaphoreFullException has been logged with full job details, so that later
        /// overflows log only briefly; the next successful Release in RequestHandler clears it.
        /// </summary>
        private bool semaFull = false;
        /// <summary>
        /// Runs inside an FSParallelThread task for queued requests, or on the caller's thread when
        /// RequestHandler gets a sync create; a non-AddRequest is logged and ignored.
        /// </summary>
        private void CreateItem(Request req, bool sync = false)
        {
            try
            {
                AddRequest request = req as AddRequest;
                if(request == null)
                {
                    FSLogger.ErrorC($"AddRequest request = req as AddRequest is null");
                    return;
                }
                FSLogger.DebugC($"{request.id}");

                // The cancel check comes before the component is built, so a cancel recorded while
                // the request waited in the queue skips it entirely.
                if (cancelManager.CheckCancel(request.id, request.parent, sync))
                    return;

                // When ComponentManager has no component for the id, a CompDummy built from the
                // name and option parts of the id takes its place in the parent.
                Component comp = Singleton<ComponentManager>.GetInstance().Instance(request.id, request.parent);
                if (comp == null)
                {
                    FSLogger.InfoC("Create Dummy Component for %s1", request.id);
                    string name;
                    string option;
                    Component.SeperateComponentID(request.id, out name, out option);
                    comp = new CompDummy(request.parent, name, option);
                }

                // With sync the component is added on this thread; otherwise AddItem is posted as
                // an event, and the lambda captures comp.
                if (sync)
                {
                    AddItem(comp, true);
                    return;
                }
                else
                {
                    FSEventManager.Priority priority = FSEventManager.Priority.HIGH;
                    // Only CreateUrgent requests get URGENT event priority; a plain Create stays
                    // at HIGH.
                    if(req.type == RequestType.CreateUrgent)
                    {
                        priority = FSEventManager.Priority.URGENT;
                    }
                    FSEventManager.Send((FSEventManager.Object oo) => { AddItem(comp, false); }, null, priority);
                }
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        // Add 'bool sync' for Testing speed in no second thread.
        private bool AddItem(Component comp, bool sync)
        {
            FSLogger.DebugC(comp?.ID);
            // A second check is needed because a cancel can arrive after CreateItem posted this
            // event; a cancelled component is dropped without Run, and if it already has children
            // an exception is logged.
            if (cancelManager.CheckCancel(comp.ID, comp.Parent, sync))
            {
                if (comp.m_control?.listComponent.Count > 0)
                {
                    FSLogger.Exception(new Exception("Cancel:" + comp.ID + " Has Child"));
                }
                comp = null;
                return false;
            }
            comp.Run();
            FSLogger.DebugC("parent: %s1, parent - parent:%s2", comp.Parent?.ID, comp.Parent?.Parent?.ID);
            // Only components with a parent go through insertion; a root component skips straight
            // to comp.AddItem.
            if (comp.Parent != null)
            {
                bool addFailed = true;
                if (comp.Parent.m_control != null)
                {
                    // A negative position means the parent has no slot for this id; in that case,
                    // or when the parent has no m_control, the component gets OnExit and is not
                    // added.
                    int foundPosition = comp.Parent.m_control.FindChildPosition(comp.ID);
                    if (foundPosition >= 0)
                    {
                        comp.Parent.m_control.listComponent.Insert(foundPosition, comp);
                        addFailed = false;
                    }
                }
                if (addFailed)
                {
                    FSLogger.ErrorC("m_control of parent of %s1 is null", comp.ID);
                    comp.OnExit();
                    comp = null;
                    return false;
                }
            }
            comp.AddItem();

            // The component whose id is exactly "s/firstscreen" is registered as the root with
            // AppListManager.
            if (comp.ID == "s/firstscreen")
            {
                AppListManager.GetInstance().SetRootComponent(comp);
            }

            // Observers are told only after the component sits in its parent's list and has had
            // AddItem called.
            Singleton<ComponentObserver>.GetInstance().SetNotify(CompNotifyType.ADD, comp);

            return true;
        }

        /// <summary>
        /// Runs as an FSEventManager event posted by WorkingThread; it looks up the child by id
        /// under request.parent, and a null parent or a missing child only logs.
        /// </summary>
        private void DestroyItem(Request req)
        {
            DestroyRequest request = req as DestroyRequest;
            if(request == null)
            {
                FSLogger.ErrorC($"DestroyRequest request = req as DestroyRequest is null");
                return;
            }

            Component comp = null;
            comp = request.parent?.Child(request.id);

            FSLogger.DebugC("DestroyItem - %s1", request.id);
            FSLogger.DebugC("parent: %s1, parent - parent:%s2", request.parent?.ID, request.parent?.Parent?.ID);
            if (comp != null)
            {
                // The child leaves its parent's list before OnExit; any children it still has are
                // only logged, not destroyed.
                comp.Parent?.m_control.listComponent.Remove(comp);

                if (comp.m_control?.listComponent.Count > 0)
                {
                    FSLogger.ErrorC("Destroy:%s1 Has Child", request.id);
                }
                comp.OnExit();
                Singleton<ComponentObserver>.GetInstance().SetNotify(CompNotifyType.DELETE, comp);
                comp = null;
            }
            else
            {
                FSLogger.DebugC("Nothing to destroy: %s1", request.id);
            }
        }
    }
}
