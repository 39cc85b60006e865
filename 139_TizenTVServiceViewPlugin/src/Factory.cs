/*
 * Fills a ViewPluginVersionManager that the caller passes by reference with one entry per view
 * plugin class. GetViewPlugin calls AddViewPlugin once for each view type, giving its class ID,
 * documentation text and Alloc delegate. AddViewPlugin wraps the delegate in a ViewPluginAgent
 * stamped with the shared version number and passes it to vvm.Add. A refused Add is only logged,
 * so registration carries on with the next type, and GetViewPlugin reports success whatever the
 * individual results were.
 */
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ViewPlugin
{
    /// <summary>
    /// Definition of ViewPlugin factory
    /// </summary>
    public sealed class Factory : IViewPluginFactory
    {
        /// <summary>
        /// Every ViewPluginAgent built by this factory is stamped with this one value, so all
        /// registered view plugins report the same version.
        /// </summary>
        private static readonly int version = 13;

        /// <summary>
        /// Adds entries to vvm in place through the ref parameter; the manager's own Add decides
        /// whether a given class ID is accepted.
        /// </summary>
        public bool GetViewPlugin(ref ViewPluginVersionManager vvm)
        {
            FSLogger.DebugC("Add Full Edenview ViewPlugin");


            // Each call registers one view type, and the calls run in the order written. To add a
            // view, add a call with its CLASS_ID, DOXYGEN and Alloc; to remove one, delete its
            // line.
            AddViewPlugin(ref vvm, VPLauncherImageView.CLASS_ID, VPLauncherImageView.DOXYGEN, VPLauncherImageView.Alloc);
            AddViewPlugin(ref vvm, VPLauncherContentView.CLASS_ID, VPLauncherContentView.DOXYGEN, VPLauncherContentView.Alloc);
            AddViewPlugin(ref vvm, VPSystemEditView.CLASS_ID, VPSystemEditView.DOXYGEN, VPSystemEditView.Alloc);
            AddViewPlugin(ref vvm, VPSetupPreview.CLASS_ID, VPSetupPreview.DOXYGEN, VPSetupPreview.Alloc);
            AddViewPlugin(ref vvm, VPTopBannerImageView.CLASS_ID, VPTopBannerImageView.DOXYGEN, VPTopBannerImageView.Alloc);
            AddViewPlugin(ref vvm, VPHomeImageTextView.CLASS_ID, VPHomeImageTextView.DOXYGEN, VPHomeImageTextView.Alloc);
            AddViewPlugin(ref vvm, VPHomeImageTitleView.CLASS_ID, VPHomeImageTitleView.DOXYGEN, VPHomeImageTitleView.Alloc);
            AddViewPlugin(ref vvm, VPHomeImageView.CLASS_ID, VPHomeImageView.DOXYGEN, VPHomeImageView.Alloc);
            AddViewPlugin(ref vvm, VPHomeInternetImageView.CLASS_ID, VPHomeInternetImageView.DOXYGEN, VPHomeInternetImageView.Alloc);
            AddViewPlugin(ref vvm, VPLiveTVRecommendedChPreview.CLASS_ID, VPLiveTVRecommendedChPreview.DOXYGEN, VPLiveTVRecommendedChPreview.Alloc);
            AddViewPlugin(ref vvm, VPLauncherIconTitleView.CLASS_ID, VPLauncherIconTitleView.DOXYGEN, VPLauncherIconTitleView.Alloc);
            AddViewPlugin(ref vvm, VPHomeSettingIconView.CLASS_ID, VPHomeSettingIconView.DOXYGEN, VPHomeSettingIconView.Alloc);
            AddViewPlugin(ref vvm, VPHomeSettingRoundIconView.CLASS_ID, VPHomeSettingRoundIconView.DOXYGEN, VPHomeSettingRoundIconView.Alloc);
            AddViewPlugin(ref vvm, VPHomeSourceIconView.CLASS_ID, VPHomeSourceIconView.DOXYGEN, VPHomeSourceIconView.Alloc);
            AddViewPlugin(ref vvm, VPLauncherIconView.CLASS_ID, VPLauncherIconView.DOXYGEN, VPLauncherIconView.Alloc);
            AddViewPlugin(ref vvm, VPHomeLiveTVDefaultChView.CLASS_ID, VPHomeLiveTVDefaultChView.DOXYGEN, VPHomeLiveTVDefaultChView.Alloc);
            AddViewPlugin(ref vvm, VPHomeFunctionIconView.CLASS_ID, VPHomeFunctionIconView.DOXYGEN, VPHomeFunctionIconView.Alloc);
            AddViewPlugin(ref vvm, VPButtonView.CLASS_ID, VPButtonView.DOXYGEN, VPButtonView.Alloc);
            AddViewPlugin(ref vvm, VPLauncherEditView.CLASS_ID, VPLauncherEditView.DOXYGEN, VPLauncherEditView.Alloc);
            AddViewPlugin(ref vvm, VPLauncherADView.CLASS_ID, VPLauncherADView.DOXYGEN, VPLauncherADView.Alloc);
            AddViewPlugin(ref vvm, VPPreferenceSetupView.CLASS_ID, VPPreferenceSetupView.DOXYGEN, VPPreferenceSetupView.Alloc);
            AddViewPlugin(ref vvm, VPOnNowSetupView.CLASS_ID, VPOnNowSetupView.DOXYGEN, VPOnNowSetupView.Alloc);
            AddViewPlugin(ref vvm, VPHomeBookMarkView.CLASS_ID, VPHomeBookMarkView.DOXYGEN, VPHomeBookMarkView.Alloc);
            AddViewPlugin(ref vvm, VPLauncherMovableView.CLASS_ID, VPLauncherMovableView.DOXYGEN, VPLauncherMovableView.Alloc);
            AddViewPlugin(ref vvm, VPHomeVideoView.CLASS_ID, VPHomeVideoView.DOXYGEN, VPHomeVideoView.Alloc);
            AddViewPlugin(ref vvm, VPTopBannerSetupView.CLASS_ID, VPTopBannerSetupView.DOXYGEN, VPTopBannerSetupView.Alloc);
            AddViewPlugin(ref vvm, VPTopBannerVideoView.CLASS_ID, VPTopBannerVideoView.DOXYGEN, VPTopBannerVideoView.Alloc);
            AddViewPlugin(ref vvm, VPHomeSystemCardView.CLASS_ID, VPHomeSystemCardView.DOXYGEN, VPHomeSystemCardView.Alloc);
            AddViewPlugin(ref vvm, VPMenuTopPreview.CLASS_ID, VPMenuTopPreview.DOXYGEN, VPMenuTopPreview.Alloc);
            AddViewPlugin(ref vvm, VPVirtualScreenView.CLASS_ID, VPVirtualScreenView.DOXYGEN, VPVirtualScreenView.Alloc);
            AddViewPlugin(ref vvm, VPTopBannerAccountView.CLASS_ID, VPTopBannerAccountView.DOXYGEN, VPTopBannerAccountView.Alloc);
            AddViewPlugin(ref vvm, VPLauncherAccountMessageView.CLASS_ID, VPLauncherAccountMessageView.DOXYGEN, VPLauncherAccountMessageView.Alloc);

            // Always true, because a failed Add for any class ID is only logged and never stops
            // the loop of registrations or changes the result.
            return true;
        }

        /// <summary>
        /// A method to add ViewPlugins.
        /// </summary>
        private void AddViewPlugin(ref ViewPluginVersionManager vvm, string classID, string doxygen, DelegateFork function)
        {
            // The agent keeps only the Alloc delegate and the version, while the class ID and
            // doxygen text go straight to vvm.Add alongside it. Add returning false means this
            // class ID was not registered.
            if (!vvm.Add(classID, new ViewPluginAgent(function, version), doxygen))
            {
                // Logging is the only response to a refused registration; nothing is retried and
                // no error reaches the caller.
                FSLogger.ErrorC("Add %s1 failed", s1: classID);
            }

            FSLogger.ErrorC("Add :%s1, version :%d1 Pass", s1: classID, d1: version);
        }
    }
}
