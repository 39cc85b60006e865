/*
 * Defines a home component with class id "d/multiscreenlauncher". It has one element and a control
 * backed by CompMultiScreenLauncherCache, and it sets ForceFullLoad. When the component is
 * selected, it runs the base selection handling and then invokes the "set_bg_image" service.
 * OnShow and OnPrepare only log before deferring to the base class.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Util;
namespace Tizen.Tv.App.CoBA.Components.Home
{
    public class CompMultiScreenLauncher : Component
    {
        public static readonly string CLASS_ID = "d/multiscreenlauncher";

        public CompMultiScreenLauncher(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            m_control = new ComponentControl(this, new CompMultiScreenLauncherCache());
            Elements = new Element[] {
                new CompMultiScreenLauncherElement(this),
            };
            CurrentElement = Elements[0];
            ForceFullLoad = true;
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompMultiScreenLauncher(parent, instanceId);
        }

        public override void OnShow()
        {
            FSLogger.Debug();
            base.OnShow();
        }

        public override void OnPrepare()
        {
            FSLogger.Debug();
            base.OnPrepare();
        }

        public override void OnSelected(Element element)
        {
            base.OnSelected(element);

            FSLogger.Debug(ID + " Selected");

            // The service receives a single "ImagePath" entry whose value is the empty string. The
            // call is made after base.OnSelected has finished.
            Dictionary<string, string> arg = new Dictionary<string, string>();
            arg.Add("ImagePath", "");
            Singleton<ServiceManager>.GetInstance().InvokeService("set_bg_image", arg);
        }
    }
}
