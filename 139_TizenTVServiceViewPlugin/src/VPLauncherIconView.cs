/*
 * Shows the same icon-and-title card as VPLauncherIconTitleView, listed under its own class ID;
 * all layout, update, focus and teardown code is inherited, and only the allocator and the
 * description text differ.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.UIFW.UIConfig;
using static Tizen.TV.FLUX.FluxView;
using FSLogger = Tizen.TV.Service.CoBA.Common.FSLogger;


namespace Tizen.TV.Service.ViewPlugin {
    /// <summary>
    /// This ViewPlugin is used to display preview for source Launcher Icon.
    /// @Required Item : focused_icon, Unfosuced_icon, title
    /// </summary>
    internal class VPLauncherIconView : VPLauncherIconTitleView {
        public static readonly string CLASS_ID = "SourceLauncherIcon";
        public static readonly string DOXYGEN = "This ViewPlugin is used to display preview for source Launcher Icon.\n@Required Item : focused_icon, Unfosuced_icon, title";

        public VPLauncherIconView(ViewPluginBase parent, string classId, string instanceId)
            : base(parent, classId, instanceId) {
            FSLogger.DebugC("");
        }

        /// <summary>
        /// Declared new to hide the inherited static Alloc, so allocating through this type builds
        /// this class with its own CLASS_ID.
        /// </summary>
        public static new ViewPluginBase Alloc(ViewPluginBase parent, string instanceId) {
            FSLogger.DebugC("Alloc : %s1 %s2", s1: instanceId, s2: CLASS_ID);
            return new VPLauncherIconView(parent, CLASS_ID, instanceId);
        }
        /// <summary>
        /// Returns this class's own description string in place of the parent's.
        /// </summary>
        public override string Doxygen() {
            return DOXYGEN;
        }
    }
}
