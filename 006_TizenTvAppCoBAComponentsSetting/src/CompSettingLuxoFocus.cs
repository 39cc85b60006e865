/*
 * Provides the focus accelerator layer, a component with a single LuxoFocusElement whose UI JSON
 * follows the autofocus vconf boolean. While the component runs, it listens for changes to that
 * key and refreshes the element and item on each change. Selecting the layer sends a KPI event and
 * opens the projector setting app at its focus page. When useCache is set, building the element
 * and subscribing are deferred to the first UpdateByOnShow. That call clears useCache, so Run and
 * OnExit manage the subscription from then on.
 */
using System;

using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    /**
	 * @class CompSettingLuxoFocus
	 * @brief Setting Luxo only(Focus)
	 */
    public sealed class CompSettingLuxoFocus : CompSettingAcceleratorBase
    {
        public static readonly string CLASS_ID = "s/setting.layer.luxo_focus";
        private const string AUTO_FOCUS_VCONF_KEY = "db/projector/menu/autofocus_mode";

        public CompSettingLuxoFocus(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            FSLogger.DebugC("CompSettingLuxoFocus");
            // With a cached layout the element is not built here; UpdateByOnShow builds it on
            // first show.
            if (useCache == false)
            {
                Elements = new Element[1] { new LuxoFocusElement(this) };
                CurrentElement = Elements[0];
            }
        }

        ~CompSettingLuxoFocus()
        {
            // Do nothing
        }

        public override void Run(int syncCount = 0)
        {
            base.Run(syncCount);
            if (useCache == false)
            {
                // Subscribes only for a non-cached layer; a cached one subscribes in
                // UpdateByOnShow instead, so the handler is added once.
                RegisterUpdateHandler();
            }
        }

        public override void OnExit()
        {
            FSLogger.DebugC("CompSettingLuxoKeystone OnExit");
            base.OnExit();
            // Unsubscribes under the same condition Run used to subscribe, so a layer that never
            // added the handler does not try to remove it.
            if (useCache == false)
            {
                UnregisterUpdateHandler();
            }
        }

        private void RegisterUpdateHandler()
        {
            Tizen.TV.System.Vconf.NotifyKeyChanged(AUTO_FOCUS_VCONF_KEY, OnVconfCallBack, IntPtr.Zero);
        }

        private void UnregisterUpdateHandler()
        {
            Tizen.TV.System.Vconf.IgnoreKeyChanged(AUTO_FOCUS_VCONF_KEY, OnVconfCallBack);
        }

        /// <summary>
        /// Called on each change of the autofocus key; refreshes the elements and then the item so
        /// the new mode is displayed.
        /// </summary>
        private void OnVconfCallBack(IntPtr node, IntPtr userData)
        {
            UpdateElements();
            UpdateItem();
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            FSLogger.DebugC("CompSettingLuxoFocus Alloc");
            return new CompSettingLuxoFocus(parent, instanceId);
        }

        public override string VoiceSelectCommandSid()
        {
            return "PJT_SID_CAMAR_FOCUS";
        }

        public override void OnSelected(Element element)
        {
            FSLogger.DebugC("CompSettingLuxoFocus OnSelected");
            base.OnSelected(element);
            // Selection handling is serialized on this instance, and any exception from KPI
            // logging or the app launch is logged instead of propagating.
            lock (this)
            {
                try
                {
                    //send KPILog for select accelerator menu
                    KPIManager.SendSelect(this);
                    ProjectorCommon.LaunchProjectorSetting("focus");
                }
                catch (Exception e)
                {
                    FSLogger.Error(e);
                }
            }
        }

        public override string AcceleratorInfo()
        {
            return "LX_FO";
        }

        public override bool WantToMaintainLastFocus()
        {
            // Keeps the last focus only when the caller app is the projector setting app, that is,
            // when returning from the page this layer opened.
            return ProjectorCommon.IsReturnFromProjectorSetting();
        }

        public override void UpdateByOnShow()
        {
            // First show of a cached layer: subscribe, build the single element and refresh it,
            // since the constructor skipped all of this.
            if (useCache == true)
            {
                RegisterUpdateHandler();
                Elements = new Element[1] { new LuxoFocusElement(this) };
                CurrentElement = Elements[0];
                UpdateElements();
                UpdateItem();
            }
            // Cleared after the block so later Run and OnExit calls register and unregister the
            // handler normally.
            useCache = false;
            base.UpdateByOnShow();
        }
    }

    /**
     * @class LuxoFocusElement
     * @brief value for setting Luxo only. Focus.
     */
    internal sealed class LuxoFocusElement : SettingAcceleratorElementBase
    {
        private const string AUTO_FOCUS_VCONF_KEY = "db/projector/menu/autofocus_mode";

        public LuxoFocusElement(Entity parent) : base(parent)
        {
            // Base Menu
            Menu = new System.Collections.Generic.List<MenuItem>()
            {
                new ProjectorSettingsMenuItem(this, true),
            };
        }

        public override void Update()
        {
            // GetBool fills autoFocusMode from the key, and that boolean alone selects the UI JSON
            // returned by ResourceLuxoFocus.
            bool autoFocusMode;
            Tizen.TV.System.Vconf.GetBool(AUTO_FOCUS_VCONF_KEY, out autoFocusMode);
            UIJson = ResourceLuxoFocus.Data(autoFocusMode);
            base.Update();
        }
    }
}
