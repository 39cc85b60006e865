/*
 * Keeps one shared registry of wizard pages keyed by name and forwards lifecycle and query calls
 * to the page registered under a given name. Register adds pages and immediately runs OnCreate on
 * each new one. Later calls such as Prepare, Show, Hide, PagePassed and Destroy look the page up
 * through Instance and pass their arguments on. For a missing or unregistered name, the void
 * forwarders return without effect, the bool queries return false and GetPageLayout returns null.
 * Each forwarder wraps its work in a CheckTime that is disposed on every exit path, including
 * early returns.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.Wizard.Core
{
    sealed class WizardPageManager : CoBA.Common.Singleton<WizardPageManager>
    {
        private Dictionary<string, IWizardProdPage> pagelist = new Dictionary<string, IWizardProdPage>();

        /// <summary>
        /// Returns the live dictionary rather than a copy, so adding or removing entries through it
        /// changes what every other method here sees.
        /// </summary>
        public Dictionary<string, IWizardProdPage> GetPageList()
        {
            return pagelist;
        }

        /// <summary>
        /// Returns null both for a null or empty name and for a name with no entry, so callers
        /// cannot tell the two apart from the result; a registered null value also comes back as
        /// null.
        /// </summary>
        public IWizardProdPage Instance(string pagename)
        {
            using (var time = new CheckTime("pagename:" + pagename))
            {
                IWizardProdPage page = null;

                if (String.IsNullOrEmpty(pagename))
                {
                    FSLogger.Info("page name is Null");
                    return null;
                }

                pagelist.TryGetValue(pagename, out page);

                return page;
            }
        }

        /// <summary>
        /// The first registration of a name wins: a later entry with the same key is logged and
        /// ignored, and its page never gets OnCreate. Values are not checked, so a null page can be
        /// stored; Create then finds null and skips OnCreate for it.
        /// </summary>
        public void Register(Dictionary<string, IWizardProdPage> pages)
        {
            if (pages == null)
            {
                FSLogger.Error("list is null");
                return;
            }
            foreach (KeyValuePair<string, IWizardProdPage> page in pages)
            {
                if (pagelist.ContainsKey(page.Key))
                {
                    FSLogger.Info("already contained :" + page.Key);
                    continue;
                }

                FSLogger.Info(string.Format("key:{0}, value:{1}", page.Key, page.Value));

                pagelist.Add(page.Key, page.Value);
                // Create runs after Add because it resolves the page through Instance, which only
                // finds registered names.
                Create(page.Key);
            }
        }

        public void Create(string pagename)
        {
            using (var time = new CheckTime("OnCreate:" + pagename))
            {
                IWizardProdPage page = Instance(pagename);

                if (page == null)
                {
                    return;
                }
                page.OnCreate();
            }
        }
        public void Destroy(string pagename)
        {
            using (var time = new CheckTime("OnDestroy:" + pagename))
            {
                IWizardProdPage page = Instance(pagename);

                if (page == null)
                {
                    return;
                }
                page.OnDestroy();
            }
        }

        public void Prepare(string pagename, PageMovingDirections direction)
        {
            using (var time = new CheckTime("OnPrepare:" + pagename))
            {
                IWizardProdPage page = Instance(pagename);

                if (page == null)
                {
                    return;
                }
                page.OnPrepare(direction);
            }
        }

        public void Show(string pagename, PageMovingDirections direction)
        {
            using (var time = new CheckTime("OnShow:" + pagename))
            {
                IWizardProdPage page = Instance(pagename);

                if (page == null)
                {
                    return;
                }
                page.OnShow(direction);
            }
        }
        public void Hide(string pagename, PageMovingDirections direction)
        {
            using (var time = new CheckTime("OnHide:" + pagename))
            {
                IWizardProdPage page = Instance(pagename);

                if (page == null)
                {
                    return;
                }
                page.OnHide(direction);
            }
        }


        /// <summary>
        /// False here means either that the page reported false or that no page is registered under
        /// the name.
        /// </summary>
        public bool Activity(string pagename)
        {
            using (var time = new CheckTime("WhetherActivity:" + pagename))
            {
                IWizardProdPage page = Instance(pagename);

                if (page == null)
                {
                    return false;
                }

                return page.WhetherActivity();
            }
        }
        public bool Skip(string pagename)
        {
            using (var time = new CheckTime("WhetherSkip:" + pagename))
            {
                IWizardProdPage page = Instance(pagename);

                if (page == null)
                {
                    return false;
                }

                return page.WhetherSkip();
            }
        }

        public void WizardObjectClick(string pagename, Components obj)
        {
            using (var time = new CheckTime("OnWizardObjectClick:" + pagename))
            {
                IWizardProdPage page = Instance(pagename);

                if (page == null)
                {
                    return;
                }
                page.OnWizardObjectClick(obj);
            }
        }

        /// <summary>
        /// reply is passed by reference to the page, which may set it; for an unknown name it keeps
        /// the value the caller supplied.
        /// </summary>
        public void PageMessage(string pagename, string from, string message, ref string reply)
        {
            using (var time = new CheckTime("OnPageMessage:" + pagename))
            {
                IWizardProdPage page = Instance(pagename);

                if (page == null)
                {
                    return;
                }
                page.OnPageMessage(from, message, ref reply);
            }
        }

        /// <summary>
        /// As with PageMessage, info keeps its incoming value when no page is registered under the
        /// name.
        /// </summary>
        public void DeveloperInfo(string pagename, ref DeveloperInfos info)
        {
            using (var time = new CheckTime("DeveloperInfo:" + pagename))
            {
                IWizardProdPage page = Instance(pagename);

                if (page == null)
                {
                    return;
                }
                page.DeveloperInfo(ref info);
            }
        }

        /// <summary>
        /// Broadcasts to every registered page, not only curPage and prePage, and skips null
        /// entries; it does not go through Instance, so the two names need not be registered.
        /// </summary>
        public void PageChangedAll(string curPage, string prePage)
        {
            using (var time = new CheckTime("OnPageChangedAll"))
            {
                foreach (var item in pagelist)
                {
                    if (item.Value == null) continue;

                    item.Value.OnPageChanged(curPage, prePage);
                }
            }
        }

        public void PagePassed(string pagename,List<string> passedpage, PageMovingDirections direction)
        {
            using (var time = new CheckTime("OnPagePassed:" + pagename))
            {
                IWizardProdPage page = Instance(pagename);

                if (page == null)
                {
                    return;
                }
                page.OnPagePassed(passedpage, direction);
            }
        }

        /// <summary>
        /// Unlike the other forwarders, a missing page is logged as an error before null is
        /// returned.
        /// </summary>
        public Tizen.TV.FLUX.Component.Layout GetPageLayout(string pagename)
        {
            using (var time = new CheckTime("GetPageLayout:" + pagename))
            {
                IWizardProdPage page = Instance(pagename);

                if (page == null)
                {
                    FSLogger.Error("page is null : " + pagename);
                    return null;
                }

                return page.PageLayout;
            }
        }
    }
}
