/*
 * Holds a scroll view and its background layout, which subclasses create, and forwards show, hide,
 * layout refresh and scroll-into-view requests to them. The root layout is only stored here.
 * UpdateLayout picks which of the two to refresh from the Type value.
 */
using Tizen.NUI;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.ViewPlugin;
using System;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.Tv.App.CoBA.Edenview.ResourceGUI;


namespace Tizen.TV.Service.ViewPlugin.Page
{
    using Tizen.TV.Service.CoBA.Common;
    public class BaseScrollView
    {
        protected Layout rootLayout = null;
        protected ScrollView scrollView = null;
        protected Layout bgLayout = null;

        public BaseScrollView(Layout rootLayout)
        {
            this.rootLayout = rootLayout;
        }

        /// <summary>
        /// Frees only the scroll view. AutoScrollView frees its background layout before calling
        /// this.
        /// </summary>
        public virtual void Destroy()
        {
            EraseUtil.DisposeAndEraseComponent(ref scrollView);
        }

        public ScrollView GetScrollView()
        {
            return scrollView;
        }

        public Layout GetBGLayout()
        {
            return bgLayout;
        }

        /// <summary>
        /// Show, Hide and UpdateLayout use the fields without null checks, so they need the views
        /// created and not yet destroyed.
        /// </summary>
        public void Show()
        {
            scrollView.Show();
        }
        public void Hide()
        {
            scrollView.Hide();
        }
        public virtual void RequestChildOnScreen(Layout bg, bool withAnimation)
        {
            scrollView?.RequestChildOnScreen(bg, withAnimation);
        }

        /// <summary>
        /// With Type.All, the background layout is refreshed before the scroll view that contains
        /// it.
        /// </summary>
        public void UpdateLayout(Type type)
        {
            switch(type)
            {
                case Type.All:
                    bgLayout.UpdateLayout();
                    scrollView.UpdateLayout();
                    break;
                case Type.ScrollView:
                    scrollView.UpdateLayout();
                    break;
                case Type.Bglayout:
                    bgLayout.UpdateLayout();
                    break;
            }
        }
        
        public enum Type
        {
            ScrollView = 0,
            Bglayout = 1,
            All = 2
        }
    }
}
