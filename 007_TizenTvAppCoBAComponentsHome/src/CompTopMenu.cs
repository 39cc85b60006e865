/*
 * Defines a top-menu component that identifies itself to its Component base under the class ID
 * "d/topmenu". The constructor sets up a ComponentControl backed by a CompTopMenuCache and a
 * single CompTopMenuElement, then makes that element current. The static Alloc factory builds
 * instances through that same constructor.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Home
{
    /// <summary>
    /// <para>HToKの部品CompTopMenuです。</para>
    /// </summary>
    public class CompTopMenu : Component
    {
        /// <summary>
        /// <para>HToKの部品CompTopMenuのクラスIDです。</para>
        /// </summary>
        public static readonly string CLASS_ID = "d/topmenu";

        /// <summary>
        /// <para>HToKの部品CompTopMenuのコンストラクタです。</para>
        /// </summary>
        #region CompTopMenu(Component parent, string instanceId)
        /// <param name="parent">親部品</param>
        /// <param name="instanceId">インスタンスID</param>
        /// <summary>
        /// <para>HToKの部品CompTopMenuのコンストラクタです。</para>
        /// </summary>
        public CompTopMenu(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            // GENERATOR -> 
            m_control = new ComponentControl(this, new CompTopMenuCache());
            // The array holds exactly one element, created with this component as its first
            // argument and null as its second.
            Elements = new Element[] {
                new CompTopMenuElement(this, null)
            };
            // Elements[0] is the only element, so it becomes the current one; this must follow the
            // Elements assignment because it reads from that array.
            CurrentElement = Elements[0];
            // <- GENERATOR
        }
        #endregion

        /// <summary>
        /// <para>HToKの部品CompTopMenuのデストラクタです。</para>
        /// </summary>
        #region ~CompTopMenu()
        /// <summary>
        /// <para>HToKの部品CompTopMenuのデストラクタです。</para>
        /// </summary>
        ~CompTopMenu()
        {
            // GENERATOR -> 
            // <- GENERATOR
        }
        #endregion

        /// <summary>
        /// <para>HToKの部品CompTopMenuのAllocです。</para>
        /// <para>ComponentManagerからComponentのアロケートが失敗したときに呼び出される。</para>
        /// <returns>CompTopMenu</returns>
        /// </summary>
        #region static Component Alloc(Component parent, string instanceId)
        /// <param name="parent">親部品</param>
        /// <param name="instanceId">インスタンスID</param>
        /// <summary>
        /// <para>HToKの部品CompTopMenuのAllocです。</para>
        /// <para>ComponentManagerからComponentのアロケートが失敗したときに呼び出される。</para>
        /// </summary>
        /// <returns>CompTopMenu</returns>
        /// <returns>CompTopMenuクラスのインスタンス</returns>
        public static Component Alloc(Component parent, string instanceId)
        {
            // Each call runs the full constructor, so every instance gets its own control, cache
            // and element, and is returned typed as the base Component.
            return new CompTopMenu(parent, instanceId);
        }
        #endregion
    }
}
