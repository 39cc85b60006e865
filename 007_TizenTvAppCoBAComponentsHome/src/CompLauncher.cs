using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Newtonsoft.Json.Linq;

namespace Tizen.Tv.App.CoBA.Components.Home
{
    /// <summary>
    ///  Launcher Layer Cache
    /// </summary>
    public class CompLauncherCache : ComponentCache
    {
        /// <summary>
        /// To get items.
        /// </summary>
        /// <param name="items">items</param>
        /// <returns>success/fail</returns>
        public override bool GetItems(out string[] items)
        {
            // Order matters: items are listed ad layer first, then app list, then edit and sign-in
            // layers, and CompEdit opens the menu on the last child.
            List<string> list = new List<string>();
            if (FSSystemProperty.IsAndroidTV)
            {
                // Android TV builds omit the edit layer, so no edit button is created there.
                list.Add("d/launcher.ad.layer");
                list.Add("d/launcher.layer");
            }
            else
            {
                list.Add("d/launcher.ad.layer");
                list.Add("d/launcher.layer");
                list.Add("d/launcher.edit.layer");
            }

            // The sign-in layer is appended last when sign-in is mandatory, which makes it the
            // last child and the target of the edit menu request.
            if (FSSystemProperty.IsAccoutSignInMandatory)
            {
                list.Add("d/launcher.login.layer");
            }
            items = list.ToArray();
            return true;
        }
    }

    /// <summary>
    /// Launcher Component 
    /// </summary>
    public class CompLauncher : Component
    {
        /// <summary>
        /// Launcher class id
        /// </summary>
        public static readonly string CLASS_ID = "d/launcher";
        /// <summary>
        /// Declared but not read by the code shown here.
        /// </summary>
        private static string COLD_START_DONE_FILE = "/tmp/home.media.done";

        /// <summary>
        /// Constructor using parent, instance id
        /// </summary>
        /// <param name="parent">Component's parent</param>
        /// <param name="instanceId">Component's instance id</param>
        public CompLauncher(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            FSLogger.DEBUG("Home Launcher");
            m_control = new ComponentControl(this, new CompLauncherCache());
            Elements   = new Element[] { new CompLauncherElement(this) };
            CurrentElement = Elements[0];
        }

        /// <summary>
        /// To allocate component's instances
        /// </summary>
        /// <param name="parent">Component's parent</param>
        /// <param name="instanceId">Component's instance id</param>
        /// <returns>instance of Component</returns>
        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompLauncher(parent, instanceId);
        }

        /// <summary>
        /// To run the component.
        /// </summary>
        /// <param name="syncCount">Component's sync count</param>
        public override void Run(int syncCount = 0)
        {
            // The caller's syncCount is ignored; the launcher always runs with a sync count of 2.
            base.Run(2);
        }

        /// <summary>
        /// detect focus
        /// </summary>
        /// <param name="type">event type</param>
        /// <param name="comp">event component</param>
        public override void OnChildEvent(ChildEvent type, Component comp)
        {
            base.OnChildEvent(type, comp);
            FSLogger.DEBUG("%s, %s", FSLogger.GetEnumName(type), comp.ID);
            switch (type)
            {
                case ChildEvent.FocusGained:
                {
                    // Only focus events are reported; every other child event is handled by the
                    // base class alone.
                    OnChildSelected(comp);
                    break;
                }
                default:
                    break;
            }
        }

        private void OnChildSelected(Component comp)
        {
            // KPI reporting runs off the calling thread so focus handling is not delayed by it.
            Task.Run(() =>
            {
                KPIManager.SendSelectLauncher(comp);
            });
        }

        /// <summary>
        /// To check the focus availability 
        /// </summary>
        /// <param name="priority">item's priority</param>
        public override bool WantToFocus(ref int priority)
        {
            // Always accepts focus, at launcher priority.
            priority = (int)Priority.Launcher;
            return true;
        }
    }

    /// <summary>
    /// Launcher Layer Element
    /// </summary>
    public class CompLauncherElement : Element
    {
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="json"></param>
        public CompLauncherElement(Entity parent, string json = null) : base(parent, json)
        { }

        /// <summary>
        /// To update data model
        /// </summary>
        public override void Update()
        {
            JObject content = new JObject();
            // The same launcher priority value used in WantToFocus is passed to the UI.
            content.Add("priority", (int)Priority.Launcher);

            JObject extension = new JObject();
            // These layer type and style values select the app-list layout in the UI.
            extension.Add("layer_type", "applist");
            extension.Add("layer_style", "applist01");
            content.Add("extension", extension);

            UIJson = content.ToString();
            FSLogger.DEBUG(UIJson);
        }
    }
}
