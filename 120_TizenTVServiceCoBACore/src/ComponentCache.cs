/*
 * Child-ID cache tied to an optional component. GetItems yields null and false, and SetItems
 * stores nothing and returns false. The parameterless constructor runs the privilege check.
 */
using System.Runtime.CompilerServices;

using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    public class ComponentCache
    {
        protected Component m_component = null;

        public ComponentCache()
        {
            FSPrivilegeUtil.PrivilegeChecker();
        }

        public ComponentCache(Component component)
        {
            m_component = component;
        }


        public virtual bool GetItems(out string[] items)
        {
            items = null;
            return false;
        }


        public bool SetItems(string[] items)
        {
            return false;
        }

    }
}
