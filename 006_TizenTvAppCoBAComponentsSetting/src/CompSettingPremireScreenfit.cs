/*
 * Provides the screenfit accelerator layer, a component with a single PremireScreenfitElement. The
 * element's UI JSON comes from PremireScreenfit. Its base menu offers projector settings, screen
 * adjustment and focus. Unlike the other accelerator layers, it watches no vconf key, so its
 * content only refreshes when it is built. Selection sends a KPI event and opens the projector
 * setting app at its visual-guide page. With useCache set, the element is created on the first
 * UpdateByOnShow, which then clears the flag.
 */
using System;

using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    /**
     * @class CompSettingPremireScreenfit
     * @brief Setting Premire only. Screenfit
     */
    public sealed class CompSettingPremireScreenfit : CompSettingAcceleratorBase
    {
        public static readonly string CLASS_ID = "s/setting.layer.premire_screenfit";

        public CompSettingPremireScreenfit(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            FSLogger.DebugC("CompSettingPremireScreenfit");
            // For a cached layer the element is built in UpdateByOnShow instead.
            if (useCache == false)
            {
                Elements = new Element[1] { new PremireScreenfitElement(this) };
                CurrentElement = Elements[0];
            }
        }

        ~CompSettingPremireScreenfit()
        {
            // Do nothing
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            FSLogger.DebugC("CompSettingPremireScreenfit Alloc");
            return new CompSettingPremireScreenfit(parent, instanceId);
        }

        public override string VoiceSelectCommandSid()
        {
            return "COM_SID_SCREEN_FIT";
        }

        public override void OnSelected(Element element)
        {
            FSLogger.DebugC("CompSettingPremireScreenfit OnSelected");
            base.OnSelected(element);
            // Selection is serialized on this instance; a KPI or launch exception is logged and
            // not propagated.
            lock (this)
            {
                try
                {
                    //send KPILog for select accelerator menu
                    KPIManager.SendSelect(this);
                    // Screenfit selection opens the visual-guide page of the projector setting
                    // app.
                    ProjectorCommon.LaunchProjectorSetting("visual-guide");
                }
                catch (Exception e)
                {
                    FSLogger.Error(e);
                }
            }
        }

        public override string AcceleratorInfo()
        {
            return "PR";
        }

        public override bool WantToMaintainLastFocus()
        {
            // Focus is kept only when returning from the projector setting app.
            return ProjectorCommon.IsReturnFromProjectorSetting();
        }

        public override void UpdateByOnShow()
        {
            // First show of a cached layer builds and refreshes the element; no subscription is
            // made because this layer has no vconf key.
            if (useCache == true)
            {
                Elements = new Element[1] { new PremireScreenfitElement(this) };
                CurrentElement = Elements[0];
                UpdateElements();
                UpdateItem();
            }
            // Cleared so later shows skip the rebuild.
            useCache = false;
            base.UpdateByOnShow();
        }
    }

    /**
     * @class PremireScreenfitElement
     * @brief value for setting Premire only. Screenfit
     */
    internal sealed class PremireScreenfitElement : SettingAcceleratorElementBase
    {
        public PremireScreenfitElement(Entity parent) : base(parent)
        {
            // Base Menu
            Menu = new System.Collections.Generic.List<MenuItem>()
            {
                new ProjectorSettingsMenuItem(this, true),
                new ScreenAdjustmentMenuItem(this, true),
                new FocusMenuItem(this, true),
            };
        }

        public override void Update()
        {
            // Content does not depend on any read setting; the JSON is taken from PremireScreenfit
            // each time Update runs.
            UIJson = PremireScreenfit.Data();
            base.Update();
        }
    }
}
