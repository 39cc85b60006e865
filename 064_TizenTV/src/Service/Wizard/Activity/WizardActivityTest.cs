/*
 * Registers the MBR hotplug page with the wizard framework. Alloc returns a single shared
 * activity: it creates it on the first call and on every call logs the wizard's page count and
 * start page. When the framework calls OnCreate, the base class is set up first, then a new
 * MBRHotplugPage is initialised and added to both the product and mobile page lists under its page
 * name. The remaining lifecycle overrides forward unchanged to the base class.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using Tizen.TV.Service.CoBA.Common;
using FS = Tizen.TV.FLUX.Component;

namespace Tizen.TV.Service.Wizard.Activity
{
    internal class WizardActivityTest : WizardActivity
    {
        public static readonly string ACTIVITY_ID = "com.quavilor.tv.wizard.hotplug";
        public static readonly string DOXYGEN = "com.quavilor.tv.wizard.hotplug";
        /// <summary>
        /// Set on the first Alloc and reused afterwards, so later calls return the same activity
        /// without constructing another.
        /// </summary>
        private static WizardActivityTest instance = null;

        public WizardActivityTest(string activityId) : base(activityId)
        {
            FSLogger.Info(string.Format("WizardType:{0}", WizardData.GetWizardType()));
        }

        public static WizardActivityTest Alloc()
        {
            FSLogger.Info();
            if (null == instance)
            {
                instance = new WizardActivityTest(ACTIVITY_ID);
            }
            WizardData.GetPageList(out Dictionary<string, IWizardProdPage> pageList);
            FSLogger.Info(string.Format("GetPageList count:{0}", pageList.Count));
            string startPage = WizardData.GetStartPageParameter();
            FSLogger.Info("startPage:" + startPage);
            return instance;
        }

        public override void OnCreate(Layer contentlayer)
        {
            // Set base context instance
            base.OnCreate(contentlayer);

            FSLogger.Info(string.Format("Create:{0}", contentlayer));

            // Each OnCreate builds a new page and calls Init before it is registered.
            MBRHotplugPage HotplugPage = new MBRHotplugPage(contentlayer);
            HotplugPage.Init();
            // The null-conditional calls skip registration when a list is null.
            ProdPageList?.Add(HotplugPage.PageName, HotplugPage);
            MobilePageList?.Add(HotplugPage.PageName, HotplugPage);
        }

        public override void OnDestory()
        {
            base.OnDestory();
        }

        public override void OnAppControlReceived(AppControlReceivedEventArgs e)
        {
            base.OnAppControlReceived(e);
        }

        public override void OnPause()
        {
            base.OnPause();
        }

        public override void OnResume()
        {
            base.OnResume();
        }

        public override bool OnMessageReceived(string from, string message, ref string reply)
        {
            return base.OnMessageReceived(from, message, ref reply);
        }

    }
}
