/*
 * Registers the media, menu and setting page plugins into a version manager, each as a
 * ViewPluginAgent that pairs its allocation delegate with one shared version. A failed add is only
 * logged, and GetViewPlugin still returns true. ContentView builds an auto-scrolling view and
 * background on the background frame before the base setup runs.
 */
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.FLUX.Component;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    public sealed class Factory : IViewPluginFactory
    {
        /// <summary>
        /// Add the plugin. Then, CsfsMgr can get the plugin.
        /// #You must decleare this method as published-interface
        /// </summary>
        public bool GetViewPlugin(ref ViewPluginPageVersionManager vvm)
        {
            FSLogger.DebugC("Add Edenview ViewPlugin Pages");

            AddViewPlugin(ref vvm, VPMediaPage.CLASS_ID, null, VPMediaPage.Alloc);
            AddViewPlugin(ref vvm, VPMenuPage.CLASS_ID, null, VPMenuPage.Alloc);
            AddViewPlugin(ref vvm, VPSettingPage.CLASS_ID, null, VPSettingPage.Alloc);
            return true;
        }

        /// <summary>
        /// Add the plugin. 
        /// </summary>
        private void AddViewPlugin(ref ViewPluginPageVersionManager vvm, string classID, string doxygen, DelegateFork function)
        {
            if (!vvm.Add(classID, new ViewPluginAgent(function, version), doxygen))
            {
                FSLogger.ErrorC("Add %s1 failed", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, classID);
            }
        }

        /// <summary>
        /// Shared by every agent this factory registers, so all three pages carry the same version.
        /// </summary>
        private static readonly int version = 20;
    }

    class ContentView : HomeFullPageViewBase
    {
        public ContentView(MultiViewModel vm) : base(vm)
        {
        }

        protected override void CreateScrollView()
        {
            // The frame comes first, then scrollView on that frame, then background on scrollView,
            // so each step needs the one before it.
            Layout frame = backgroundView.GetBGFrame();
            scrollView = new AutoScrollView(frame);
            background = new AutoScrollBackground(scrollView);
            base.CreateScrollView();
        }
    }
}
