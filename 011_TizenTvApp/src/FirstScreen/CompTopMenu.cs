/*
 * Defines a component registered under "d/topmenu" with a control backed by CompTopMenuCache. Its
 * single element, a CompTopMenuElement, is set as the current element when the component is
 * constructed.
 */
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.FirstScreen
{
    public class CompTopMenu : Component
    {
        public static readonly string CLASS_ID = "d/topmenu";

        public CompTopMenu(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            m_control = new ComponentControl(this, new CompTopMenuCache());
            Elements = new Element[] {
                new CompTopMenuElement(this),
            };
            CurrentElement = Elements[0];
        }

        ~CompTopMenu()
        {
        }

        /// <summary>
        /// Static factory that wraps the constructor and returns the instance as a Component.
        /// </summary>
        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompTopMenu(parent, instanceId);
        }
    }
}
