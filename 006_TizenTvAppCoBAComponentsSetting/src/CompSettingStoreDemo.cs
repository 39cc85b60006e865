/*
 * Shows a settings accelerator entry whose visibility follows the integer store-mode config value;
 * it is visible whenever that value is nonzero. Without the cache, the constructor builds the
 * single StoreDemoElement, Run registers for config changes and OnExit unregisters. With the
 * cache, building the element and registering wait until UpdateByOnShow, which then clears
 * useCache so that the later OnExit unregisters. Config changes come in through OnChange, which
 * rereads the value and refreshes the item. Selecting the entry launches the menu app with type
 * "tools".
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Tizen.TV.Application;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Util;
using Tizen.TV.Service.Settings;
using Tizen.TV.System;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class CompSettingStoreDemo : CompSettingAcceleratorBase, IConfigIntListener
    {
        public static readonly string CLASS_ID = "s/setting.layer.storedemo";

        public CompSettingStoreDemo(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            // When the cache is in use, Elements stay unset here, and UpdateByOnShow builds them
            // on the first show.
            if (useCache == false)
            {
                Elements = new Element[] { new StoreDemoElement(this) };
                CurrentElement = Elements[0];
            }
            
            // Visibility is read from config in both cases, so the entry starts out hidden unless
            // store mode is already on.
            Visible = IsStoreMode();
        }

        ~CompSettingStoreDemo() { }

        public override void Run(int syncCount = 0)
        {
            base.Run(syncCount);
            if (useCache == false)
            {
                // Registration here pairs with UnregisterUpdateHandler in OnExit, and both use the
                // same flag, so listeners are never left registered twice.
                RegisterUpdateHandler();
            }
        }

        public override void OnExit()
        {
            base.OnExit();
            if (useCache == false)
            {
                UnregisterUpdateHandler();
            }
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompSettingStoreDemo(parent, instanceId);
        }
        public override string VoiceSelectCommandSid()
        {
            return "TV_SID_OOBE_RETAIL_MODE";
        }

        public override bool WantToMaintainLastFocus()
        {
            return CheckMenuReturnType("tools");
        }

        public override void OnSelected(Element element)
        {
            base.OnSelected(element);
            KPIManager.SendSelect(this);
            // The "tools" type matches the value that WantToMaintainLastFocus checks through
            // CheckMenuReturnType.
            var appLaunchData = new Dictionary<string, string>
            {
                { "type", "tools" },
                { "__K_EX_FORCE_BOOST", "enable" },
                { "__K_RELOCATE_BELOW", CompSettingCommon.GetProcessName() }
            };
            AppLauncher.LaunchApp("org.tizen.menu", appLaunchData);
        }

        public override string AcceleratorInfo()
        {
            return "SD";
        }

        private void RegisterUpdateHandler()
        {
            // Both keys send changes to OnChange. A change to the demo-launch key also makes the
            // code recheck store mode, even though IsStoreMode reads only the store-mode key.
            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.PROP_INT_TEST_STORE_MODE, this);

            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.PROP_INT_DEMO_LAUNCH_ONCE, this);
            
        }

        private void UnregisterUpdateHandler()
        {
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.PROP_INT_DEMO_LAUNCH_ONCE, this);
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.PROP_INT_TEST_STORE_MODE, this);
        }

        public void OnChange(FSConfigAdapter.IntKey key, int changedValue)
        {
            // changedValue is only logged; visibility is read again from config instead.
            FSLogger.DebugC("key: %s1 /changedValue: %d1", s1: FSLogger.GetEnumName(key), d1: changedValue);

            Visible = IsStoreMode();

            UpdateItem();


            
        }

        public override void UpdateByOnShow()
        {
            // On the first show with the cache, this does the work the constructor and Run
            // skipped. Clearing useCache afterwards keeps later shows from registering again and
            // lets OnExit unregister.
            if (useCache == true)
            {
                RegisterUpdateHandler();

                Elements = new Element[] { new StoreDemoElement(this) };
                CurrentElement = Elements[0];
                UpdateElements();
                UpdateItem();
            }
            useCache = false;
            base.UpdateByOnShow();
        }

        internal static bool IsStoreMode()
        {
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.PROP_INT_TEST_STORE_MODE, out int storeMode);
            FSLogger.DebugC("storeMode: %d1", storeMode);
            // For example, a storeMode of 0 gives false, and 1 or any other nonzero value gives
            // true.
            return storeMode != 0;
        }
    }

    internal sealed class StoreDemoElement : SettingAcceleratorElementBase
    {
        public StoreDemoElement(Entity parent) : base(parent)
        {

        }

        public override void Update()
        {
            // Each update also sets the parent's visibility again, so a refresh re-syncs the entry
            // with store mode.
            Parent.Visible= CompSettingStoreDemo.IsStoreMode();

            UIJson = ResourceStoreDemo.Data();

            base.Update();
        }
    }
}
