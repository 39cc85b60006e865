/*
 * Drives the component life cycle on the first back end. The run paths refresh the component's
 * elements, have the component add or insert its item through BPIFactory, mark it Valid, load its
 * children through its control, and then send a Run notification to ComponentObserver. AddItem,
 * InsertItem and UpdateItem first pass the observer's precondition check and skip BPI work for
 * virtual components. After the BPI call they record a postcondition. Because UpdateItem acts only
 * on Valid components, an update that arrives before a run path has completed is dropped with a
 * log line.
 */
using System;

using System.Threading;

using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.TV.Service.CoBA.Core
{
    internal class ComponentBaseCoBA1 : ComponentBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="comp">このインスタンスに対応するComponent</param>
        /// <returns></returns>
        public ComponentBaseCoBA1(Component comp)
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
            // A true result from the observer vetoes the add. Returning false tells the caller
            // that no node was produced, and node is left as it was.
            if (Singleton<ComponentObserver>.GetInstance().CheckPreCondition(CompEventType.AddItem, m_component))
            {
                return false;
            }

            // A virtual component gets no BPI node but still counts as added, so true is returned
            // with node untouched.
            if (m_component.IsVirtual)
            {
                FSLogger.DebugC("AddItem:{0} is virtual component", m_component.ID);
                return true;
            }

            using (CheckTime checkTime = new CheckTime("AddItem ID:" + m_component.ID))
            {
                // A root has no parent node, so null is passed as the parent. Any other
                // component's node is created under its parent's existing node.
                if (m_component.Parent == null)  // Root
                {
                    node = BPIFactory.GetInstance().AddItem(null, m_component);
                }
                else // Others
                {
                    node = BPIFactory.GetInstance().AddItem(m_component.Parent.Node, m_component);
                }

                // Indentation is four spaces per ancestor; for example, a component with two
                // parents is logged with eight leading spaces.
                string strDepth = new string(' ', m_component.Depth() * 4);  // to show show the hierarchy
                FSLogger.DebugC("AddItem : {0}{1},      Parent {2}", strDepth, m_component.ID, (m_component.Parent?.Node != null) ? "exist" : "null");

                // The postcondition is recorded only after BPIFactory has returned the node.
                Singleton<ComponentObserver>.GetInstance().SetPostCondition(CompEventType.AddItem, m_component);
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
            // An out parameter must be assigned before any return, so the vetoed and virtual cases
            // yield a null node.
            node = null;

            if (Singleton<ComponentObserver>.GetInstance().CheckPreCondition(CompEventType.InsertItem, m_component))
            {
                return false;
            }

            if (m_component.IsVirtual)
            {
                FSLogger.DebugC("InsertItem:{0} is virtual component", m_component.ID);
                return true;
            }

            // A root has no sibling to be placed after, so it falls back to a plain add with no
            // parent.
            if (m_component.Parent == null)  // Root
            {
                node = BPIFactory.GetInstance().AddItem(null, m_component);
            }
            else // Others
            {
                // prevComponent?.Node passes null when no previous component is given.
                node = BPIFactory.GetInstance().InsertItem(m_component.Parent.Node, prevComponent?.Node, m_component);
            }
            string strDepth = new string(' ', Depth() * 4);  // to show show the hierarchy
            FSLogger.DebugC("InsItem : {0}{1}", strDepth, m_component.ID);

            Singleton<ComponentObserver>.GetInstance().SetPostCondition(CompEventType.InsertItem, m_component);

            return true;
        }


        /// <summary>
        /// BPI特有処理呼出 (to get compatiblitiy with CoBA_1, leave this method)
        /// </summary>
        /// <param name="old"></param>
        /// <param name="replace"></param>
        internal override void ReplaceItem(Component old, Component replace)
        {
            // Does nothing beyond logging; replacement is handled only by the second back end.
            FSLogger.DebugC("This is only for CoBA_2");
        }


        /// <summary>
        /// Control.Load(), Add(), Event()
        /// </summary>
        internal override void RunToAddItem(int syncCount = 0)
        {
            // A virtual component may run from any thread. A non-virtual one runs only on the main
            // thread and otherwise returns without loading anything.
            if (!m_component.IsVirtual && !CheckMainThread())
            {
                return;
            }

            using (CheckTime checkTime = new CheckTime(string.Format("CompRun:{0}, Depth:{1}, LoadDepth:{2}", m_component.ID, m_component.Depth(), m_component.LoadDepth)))
            {
                // Elements are refreshed before the item is added, so the node is built from
                // current data. Valid is set only after the add, which is what lets UpdateItem
                // act.
                m_component.UpdateElements();

                m_component.AddItem();
                m_component.Valid = true;

                // A leaf component has no control, so no children are loaded; otherwise syncCount
                // is passed on to the control's Load.
                if (m_component.m_control == null)
                {
                    FSLogger.DebugC("m_control is null. leaf comp: {0}", m_component);
                }
                else
                {
                    checkTime.Check();
                    m_component.m_control.Load(syncCount);
                }
            }

            // The Run notification is sent whether or not children were loaded.
            Singleton<ComponentObserver>.GetInstance().SetNotify(CompNotifyType.Run, m_component);
        }


        /// <summary>
        /// Control.Load()
        /// </summary>
        internal override void RunToInsertItem(Component prevComponent)
        {
            // Unlike RunToAddItem, this check applies to virtual components too.
            if (!CheckMainThread())
            {
                return;
            }

            using (CheckTime checkTime = new CheckTime(string.Format("CompRun:{0}, Depth:{1}, LoadDepth:{2}", m_component.ID, m_component.Depth(), m_component.LoadDepth)))
            {
                m_component.UpdateElements();

                m_component.InsertItem(prevComponent);
                m_component.Valid = true;

                if (m_component.m_control == null)
                {
                    FSLogger.DebugC("m_control is null. leaf comp: {0}", m_component);
                }
                else
                {
                    checkTime.Check();
                    // The insert path always loads children with a sync count of 0.
                    m_component.m_control.Load(0);
                }
            }

            Singleton<ComponentObserver>.GetInstance().SetNotify(CompNotifyType.Run, m_component);
        }


        /// <summary>
        /// Control.Update()
        /// </summary>
        internal override void UpdateItem()
        {
            // The whole update, including the early returns, runs inside a deadlock check labelled
            // with the component ID.
            using (new CheckDeadlock("UpdateItem : " + m_component.ID))
            {
                // Valid is false until a run path has added or inserted the item, so such updates
                // are ignored.
                if (!m_component.Valid)
                {
                    FSLogger.DebugC("{0} : already removed or not created yet", m_component.ID);
                    return;
                }

                if (Singleton<ComponentObserver>.GetInstance().CheckPreCondition(CompEventType.UpdateItem, m_component))
                {
                    return;
                }

                if (m_component.IsVirtual)
                {
                    FSLogger.DebugC("UpdateItem:{0} is virtual component", m_component.ID);
                    return;
                }

                // Pushes the component's current data to its existing node.
                BPIFactory.GetInstance().UpdateItem(m_component.Node, m_component);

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

            // Children are loaded only once this component's node exists, or when it is virtual
            // and has no node; otherwise the request is skipped.
            if (m_component.Node != null || m_component.IsVirtual)
            {
                m_component.m_control.Load(0);
            }
            else
            {
                FSLogger.DebugC("GUI Node isn't created yet. Skip this request.");
            }
        }


        /// <summary>
        /// メインスレッドからの呼出であるか否かを確認する
        /// 開発者向けヘルプに「メインスレッドから呼び出すこと」と記述されているが周知がうまく行き渡っていないので、ここでチェックしておく
        /// </summary>
        /// <param name="exception">想定外の呼出（全ルール違反）とみなされる場合に例外を送出するか否か</param>
        /// <returns>メインスレッドからの呼出であるか否か</returns>
        private bool CheckMainThread(bool exception = true)
        {
            // Compares managed thread IDs. On a mismatch the call is reported to
            // FSLogger.Exception when exception is true, and the result is false.
            int mainThreadId = BPIFactory.GetInstance().MainThreadID();
            int currentThreadId = global::System.Threading.Thread.CurrentThread.ManagedThreadId;
            if (mainThreadId != currentThreadId)
            {
                if (exception)
                {
                    FSLogger.Exception(new Exception(string.Format("Run() has been called by ThreadID[{0}]  (Main:[{1}])", currentThreadId, mainThreadId)));
                }
                return false;
            }
            return true;
        }
    }
}
