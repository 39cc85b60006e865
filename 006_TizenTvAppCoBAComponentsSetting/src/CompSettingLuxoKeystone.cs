/*
 * Provides the keystone accelerator layer, a component with a single LuxoKeystoneElement whose UI
 * JSON follows the vertical auto-keystone vconf boolean. The component subscribes to that key in
 * Run and unsubscribes in OnExit. Every change refreshes the elements and the item. Selection
 * sends a KPI event and opens the projector setting app at its keystone page. A layer created with
 * useCache set builds its element and subscribes on its first UpdateByOnShow instead. That call
 * then clears the flag so the normal Run and OnExit path takes over.
 */
using System;

using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    /**
     * @class CompSettingLuxoKeystone
     * @brief Setting Luxo only(Keystone)
     */
    public sealed class CompSettingLuxoKeystone : CompSettingAcceleratorBase
    {
        public static readonly string CLASS_ID = "s/setting.layer.luxo_keystone";
        private const string AUTO_KEYSTONE_VCONF_KEY = "db/projector/menu/vertical_auto_keystone_mode";

        public CompSettingLuxoKeystone(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            FSLogger.DebugC("CompSettingLuxoKeystone");
            // Element creation is skipped for a cached layer and done later in UpdateByOnShow.
            if (useCache == false)
            {
                Elements = new Element[1] { new LuxoKeystoneElement(this) };
                CurrentElement = Elements[0];
            }
        }

        ~CompSettingLuxoKeystone()
        {
            // Do nothing
        }

        public override void Run(int syncCount = 0)
        {
            base.Run(syncCount);
            if (useCache == false)
            {
                // Registration waits until Run for a non-cached layer; with useCache set it is
                // left to UpdateByOnShow to avoid subscribing twice.
                RegisterUpdateHandler();
            }
        }

        public override void OnExit()
        {
            FSLogger.DebugC("CompSettingLuxoKeystone OnExit");
            base.OnExit();
            if (useCache == false)
            {
                // Mirrors the condition in Run so the handler is removed only when it was added
                // there or after UpdateByOnShow cleared useCache.
                UnregisterUpdateHandler();
            }
        }

        private void RegisterUpdateHandler()
        {
            Tizen.TV.System.Vconf.NotifyKeyChanged(AUTO_KEYSTONE_VCONF_KEY, OnVconfCallBack, IntPtr.Zero);
        }

        private void UnregisterUpdateHandler()
        {
            Tizen.TV.System.Vconf.IgnoreKeyChanged(AUTO_KEYSTONE_VCONF_KEY, OnVconfCallBack);
        }

        /// <summary>
        /// Invoked for every change of the auto-keystone key; the elements are refreshed before the
        /// item so the item shows the new state.
        /// </summary>
        private void OnVconfCallBack(IntPtr node, IntPtr userData)
        {
            UpdateElements();
            UpdateItem();
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            FSLogger.DebugC("CompSettingLuxoKeystone Alloc");
            return new CompSettingLuxoKeystone(parent, instanceId);
        }

        public override string VoiceSelectCommandSid()
        {
            return "TV_SID_KEYSTONE";
        }

        public override void OnSelected(Element element)
        {
            FSLogger.DebugC("CompSettingLuxoKeystone OnSelected");
            base.OnSelected(element);
            // The lock serializes selection on this instance; a failure in KPI logging or the
            // launch is logged and swallowed, so selection never throws from here.
            lock (this)
            {
                try
                {
                    //send KPILog for select accelerator menu
                    KPIManager.SendSelect(this);
                    ProjectorCommon.LaunchProjectorSetting("keystone");
                }
                catch (Exception e)
                {
                    FSLogger.Error(e);
                }
            }
        }

        public override string AcceleratorInfo()
        {
            return "LX_KS";
        }

        public override bool WantToMaintainLastFocus()
        {
            // True only when the caller app is the projector setting app, so focus is kept after
            // returning from the keystone page.
            return ProjectorCommon.IsReturnFromProjectorSetting();
        }

        public override void UpdateByOnShow()
        {
            // Deferred setup for a cached layer: subscribe, create the single element, then
            // refresh elements and item in that order.
            if (useCache == true)
            {
                RegisterUpdateHandler();
                Elements = new Element[1] { new LuxoKeystoneElement(this) };
                CurrentElement = Elements[0];
                UpdateElements();
                UpdateItem();
            }
            // Reset unconditionally so every later show and exit follows the non-cached path.
            useCache = false;
            base.UpdateByOnShow();
        }
    }

    /**
     * @class LuxoKeystoneElement
     * @brief value for setting Luxo only. Keystone.
     */
    internal sealed class LuxoKeystoneElement : SettingAcceleratorElementBase
    {
        private const string AUTO_KEYSTONE_VCONF_KEY = "db/projector/menu/vertical_auto_keystone_mode";

        public LuxoKeystoneElement(Entity parent) : base(parent)
        {
            // Base Menu
            Menu = new System.Collections.Generic.List<MenuItem>()
            {
                new ProjectorSettingsMenuItem(this, true),
            };
        }

        public override void Update()
        {
            bool autoKeystoneMode;
            // Reads the auto-keystone boolean into autoKeystoneMode, and ResourceLuxoKeystone
            // turns that boolean into the element's UI JSON.
            Tizen.TV.System.Vconf.GetBool(AUTO_KEYSTONE_VCONF_KEY, out autoKeystoneMode);
            UIJson = ResourceLuxoKeystone.Data(autoKeystoneMode);
            base.Update();
        }
    }
}
