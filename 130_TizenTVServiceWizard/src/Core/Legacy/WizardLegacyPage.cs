/*
 * Wraps a legacy page so the wizard can drive it through both the TV page interface and the mobile
 * page interface. Its only real state is a root layout. OnPrepare builds that layout on the
 * content layer given to the constructor, and OnHide disposes it and clears the field, so every
 * prepare after a hide builds a fresh layout. Every other callback only writes a log line, apart
 * from the Whether* queries, which return fixed answers.
 */
using System.Collections.Generic;
using Tizen.NUI.BaseComponents;

using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Logger;

namespace Tizen.TV.Service.Wizard.Core.Legacy
{
    internal class WizardLegacyPage : IWizardProdPage, IWizardMobilePage
    {
        private string activityid;
        public string ActivityId { get { return activityid; } }
        private string pagename;
        public string PageName { get { return pagename; } }

        /// <summary>
        /// Stays null until the first OnPrepare assigns the root layout to it.
        /// </summary>
        public FLUX.Component.Layout PageLayout { get { return pagelayout;}}

        public bool CallNative { get; set; } = false;
        private FLUX.Component.Layout pagelayout = null;
        /// <summary>
        /// This is the layer the root layout is attached to when OnPrepare builds it; it is kept
        /// from construction until then.
        /// </summary>
        private Tizen.NUI.Layer contentLayer = null;
        /// <summary>
        /// Non-null only between an OnPrepare and the next OnHide; OnPrepare and OnHide both test
        /// it to decide whether to build or dispose.
        /// </summary>
        private FLUX.Component.RootLayout root = null;

        public WizardLegacyPage(string activityId, string pageName, Tizen.NUI.Layer contentlayer)
        {
            contentLayer = contentlayer;
            activityid = activityId;
            pagename = pageName;
        }

        public void OnCreate()
        {
            FSLogger.Info("OnCreate");
        }

        public void OnDestroy()
        {
            FSLogger.Info("OnDestroy");
        }

        public void OnPrepare(PageMovingDirections direction)
        {
            // Builds the layout only when none exists, so a second OnPrepare without an OnHide in
            // between reuses the same root instead of stacking another one on the layer.
            if (root == null)
            {
                FSLogger.Info(string.Format("content view = {0}", contentLayer));
                root = new FLUX.Component.RootLayout(contentLayer);
                // The root has no gap between items and no background of its own.
                root.LayoutParam.ItemGap = 0;
                root.BackgroundEnabled = false;
                root.Name = "LegacyPage";
                this.pagelayout = root;
            }
            FSLogger.Info("OnPrepare");
        }

        public void OnShow(PageMovingDirections direction)
        {
            FSLogger.Info("OnShow");
        }

        public void OnHide(PageMovingDirections direction)
        {
            FSLogger.Info("OnHide");
            // The null check lets OnHide run before any OnPrepare, or twice in a row, without
            // touching a disposed object. Clearing the field makes the next OnPrepare build a new
            // root.
            if (root != null)
            {
                root.Dispose();
                root = null;
            }
        }

        public bool WhetherActivity()
        {
            FSLogger.Info("WhetherActivity");
            // Returns true on every call, so this page never reports itself as skipped.
            return true;
        }

        public bool WhetherSkip()
        {
            FSLogger.Info("WhetherSkip");
            // Returns false on every call, so the wizard is never asked to skip this page.
            return false;
        }

        public void OnWizardObjectClick(Components obj)
        {
            FSLogger.Info("OnWizardObjectClick");
        }

        public void OnPageChanged(string curPage, string prePage)
        {
            FSLogger.Info("OnPageChanged");
            FSLogger.Info("curPage:" + curPage + " prePage:" + prePage);
        }

        public void OnPagePassed(List<string> passedpage, PageMovingDirections direction)
        {
            FSLogger.Info("OnPagePassed");
        }

        public void DeveloperInfo(ref DeveloperInfos info)
        {
            FSLogger.Info("DeveloperInfo");
        }

        public void OnPageMessage(string from, string message, ref string reply)
        {
            FSLogger.Info("OnPageMessage");
        }

        // Mobile
        public void OnStepChangedForMobile(string curStep, string preStep, PageMovingDirections direction)
        {
            FSLogger.Info("OnStepChangedForMobile");
        }

        public void OnMobileConnected(MobileConnectionStatuses status)
        {
            FSLogger.Info("OnMobileConnected");
        }

        public void OnMobileUnConnected(string mobileName, MobileUnConntionReasons reason = MobileUnConntionReasons.None)
        {
            FSLogger.Info("OnMobileUnConnected");
        }

        public void OnMobileDelaying(string mobileName)
        {
            FSLogger.Info("OnMobileDelaying");
        }

        public bool WhetherActivityForMobile()
        {
            FSLogger.Info("WhetherActivityForMobile");
            // Gives the same fixed answer as WhetherActivity for the mobile flow.
            return true;
        }

        public bool WhetherSkipForMobile(PageMovingDirections direction)
        {
            FSLogger.Info("WhetherSkipForMobile");
            // Ignores the direction and never asks for a skip on mobile.
            return false;
        }

        public void OnMessageFromMobile(string message)
        {
            FSLogger.Info("OnMessageFromMobile");
        }
    }
}
