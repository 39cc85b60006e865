using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Application;
using Tizen.TV.DownloadableApplications;

namespace Tizen.Tv.App.CoBA.Components.Apps
{
    /// <summary>
    /// Implementation of CompSystemApps Cache.
    ///
    /// This is a skeleton for portal app's customizable component.
    /// </summary>
    public class CompSystemAppsCache : ComponentCache
    {
        /// <summary>
        /// This method gathers all children IDs of the component.\n
        /// In this code, any arguments should not be modified.\n
        /// Children IDs are as follows:
        /// - s/apps
        /// </summary>
        /// <param name="items">The list of child component IDs.</param>
        public override bool GetItems(out string[] items)
        {
            // This cache always yields the single child "s/apps" and always reports success.
            items = new string[] { "s/apps" };
            return true;
        }
    }


    /// <summary>
    /// The corresponding class of CompSystemApps Component
    /// </summary>
    /// <seealso cref="CompSystemAppsCache"/>
    public class CompSystemApps : Component
    {
        ///<summary>CompSystemApps class ID</summary>
        public static readonly string CLASS_ID = "s/systemapps";

        /// <summary>
        /// The Constructor of CompSystemApps.\n
        /// </summary>
        /// <param name="parent">A parent of the Component.</param>
        /// <param name="instanceId">An instance ID.</param>
        public CompSystemApps(Component parent, string instanceId)
                : base(parent, CLASS_ID, instanceId)
        {
            // The control and cache are created before the elements, so the component has its
            // child source from construction on.
            m_control = new ComponentControl(this, new CompSystemAppsCache());
            Elements = new Element[] { new CompSystemAppsElement(this, null) };
            // The first and only element starts as current; Elements must not be emptied or this
            // index fails.
            CurrentElement = Elements[0];
        }

        /// <summary>
        /// Allocate a new instance of CompSystemApps.
        /// </summary>
        /// <param name="parent">A parent of the Component.</param>
        /// <param name="instanceId">Instance ID of the Component.</param>
        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompSystemApps(parent, instanceId);
        }

        /// <summary>
        /// This method is called whenever CompSystemApps is loading to the screen.
        /// </summary>
        public override void OnShow()
        {
            base.OnShow();
        }

        /// <summary>
        /// This callback method is used for initializing resources that will be necessary
        /// to show or select when they are asked.
        /// </summary>
        public override void OnPrepare()
        {
            // Logs with an empty message; the preparation itself is left to the base class.
            FSLogger.DebugC("");
            base.OnPrepare();
        }

        /// <summary>
        /// This method is called whenever CompSystemApps is pressed.
        /// </summary>
        /// <param name="element">An element to call OnSelected.</param>
        public override void OnSelected(Element element)
        {
            // The base handling runs first; the log line only records which component was
            // selected.
            base.OnSelected(element);
            FSLogger.DebugC("%s1 Selected", ID);
        }
    }
}
