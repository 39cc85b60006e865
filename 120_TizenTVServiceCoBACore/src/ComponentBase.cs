namespace Tizen.TV.Service.CoBA.Core
{
    /// <summary>
    /// Holds the per-back-end steps for one Component. ComponentBaseCoBA1 and ComponentBaseCoBA2
    /// implement them for the two back-end generations.
    /// </summary>
    internal abstract class ComponentBase
    {
        /// <summary>
        /// BPI特有処理呼出
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        internal abstract bool AddItem(ref object node, bool force = false);


        /// <summary>
        /// BPI特有処理呼出
        /// </summary>
        /// <param name="prevComponent"></param>
        /// <param name="node"></param>
        /// <returns></returns>
        internal abstract bool InsertItem(Component prevComponent, out object node);


        /// <summary>
        /// BPI特有処理呼出 (to get compatiblitiy with CoBA_1, leave this method)
        /// </summary>
        /// <param name="old"></param>
        /// <param name="replace"></param>
        internal abstract void ReplaceItem(Component old, Component replace);


        /// <summary>
        /// Control.Load(), Add(), Event()
        /// </summary>
        internal abstract void RunToAddItem(int syncCount = 0);


        /// <summary>
        /// Control.InsertLoad(), Insert(), InsEvent()
        /// </summary>
        internal abstract void RunToInsertItem(Component prevComponent);


        /// <summary>
        /// Control.Update()
        /// </summary>
        internal abstract void UpdateItem();


        /// <summary>
        /// Control.ReloadChild()
        /// </summary>
        internal abstract void ReloadChild();


        /// <summary>
        /// Set once by the constructor; every step reads this Component's Parent, Node and
        /// m_control through it.
        /// </summary>
        protected Component m_component = null;


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="component">このインスタンスに対応するComponent</param>
        /// <returns></returns>
        public ComponentBase(Component component)
        {
            m_component = component;
        }


        /// <summary>
        /// 親Componentを辿り、ルートまでの階層数を数える
        /// </summary>
        /// <returns>親Componentの数</returns>
        internal int Depth()
        {
            // Counts ancestors, not the component itself, so a root is 0. For example, root, then
            // child, then grandchild gives the grandchild a depth of 2.
            int ret = 0;
            Component node = m_component.Parent;
            while (node != null)
            {
                ret++;
                node = node.Parent;
            }
            return ret;
        }
    }
}
