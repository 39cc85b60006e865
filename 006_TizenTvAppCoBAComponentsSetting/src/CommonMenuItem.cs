/*
 * Defines three menu items that the projector setting elements share. Each constructor stores its
 * parent element and sets a fixed ID, the enabled flag and a select loading time of 20. Update
 * takes the title from ResourceProjector. On selection each item calls the base handler, then
 * sends a KPI menu-select event with the stored parent, then launches an app. Focus and
 * ScreenAdjustment open the projector setting app at a named page through ProjectorCommon.
 * ProjectorSettings instead launches the menu app directly with its own extra data.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Util;

using System.Collections.Generic;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class FocusMenuItem : CompSettingMenuBase
    {
        /// <summary>
        /// Owning element, kept only so it can be reported next to this item in the KPI menu-select
        /// event.
        /// </summary>
        Element parent;

        public FocusMenuItem(Element parent, bool enable)
        {
            this.parent = parent;

            ID = "Focus";
            Enable = enable;
            SelectLoadingTime = 20;
        }

        public override void Update()
        {
            Title = ResourceProjector.Text(ResourceProjector.TextType.Focus);
        }

        public override string VoiceMenuCommandSid()
        {
            return "PJT_SID_CAMAR_FOCUS";
        }

        public override void OnSelected()
        {
            base.OnSelected();
            KPIManager.SendMenuSelect(this, this.parent);
            // The string names the projector setting page to open and is passed as the MENUITEM
            // extra data by ProjectorCommon.
            ProjectorCommon.LaunchProjectorSetting("focus");
        }
    }

    public sealed class ProjectorSettingsMenuItem : CompSettingMenuBase
    {
        Element parent;

        public ProjectorSettingsMenuItem(Element parent, bool enable)
        {
            this.parent = parent;
            ID = "ProjectorSettings";
            Enable = enable;
            SelectLoadingTime = 20;
        }

        public override void Update()
        {
            Title = ResourceProjector.Text(ResourceProjector.TextType.ProjectorSettings);
        }

        public override string VoiceMenuCommandSid()
        {
            return "PJT_SID_CAAPR_PJT_SETTINGS";
        }

        public override void OnSelected()
        {
            base.OnSelected();
            KPIManager.SendMenuSelect(this, this.parent);
            // Extra data for the menu app: the keystone menu item, the same boost flag
            // ProjectorCommon sends, and the current process name under the relocate-below key.
            Dictionary<string, string> extraData = new Dictionary<string, string>();
            extraData.Add("menuitem", "keystone");
            extraData.Add("__K_EX_FORCE_BOOST", "enable");
            extraData.Add("__K_RELOCATE_BELOW", CompSettingCommon.GetProcessName());

            // Eden will relocate setting app process to launcherapp group forceddly.
            AppLauncher.LaunchApp("org.tizen.menu", extraData, false);
        }
    }

    public sealed class ScreenAdjustmentMenuItem : CompSettingMenuBase
    {
        Element parent;

        public ScreenAdjustmentMenuItem(Element parent, bool enable)
        {
            this.parent = parent;
            ID = "ScreenAdjustment";
            Enable = enable;
            SelectLoadingTime = 20;
        }

        public override void Update()
        {
            Title = ResourceProjector.Text(ResourceProjector.TextType.ScreenAdjustment);
        }

        public override string VoiceMenuCommandSid()
        {
            return "COM_SID_SCREEN_ADJUSTMENT";
        }

        public override void OnSelected()
        {
            base.OnSelected();
            KPIManager.SendMenuSelect(this, this.parent);
            // Opens the projector setting app at its screen-adjustment page, the same route the
            // focus item takes with a different page name.
            ProjectorCommon.LaunchProjectorSetting("screen-adjustment");
        }
    }
}
