/*
 * Provides the scale-and-move accelerator layer, a component with a single LuxoScaleMoveElement.
 * The element's UI JSON is built from a comma-separated vconf string holding a limit and a current
 * scale value. While running, the component listens for changes to that key and refreshes the
 * element and item on each change. Selection sends a KPI event and opens the projector setting app
 * at its scale-move page. As in the other accelerator layers, useCache defers element creation and
 * subscription to the first UpdateByOnShow. That call then clears the flag.
 */
using System;

using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    /**
	 * @class CompSettingLuxoScaleMove
	 * @brief Setting Luxo only(Scale and Move)
	 */
    public sealed class CompSettingLuxoScaleMove : CompSettingAcceleratorBase
    {
        public static readonly string CLASS_ID = "s/setting.layer.luxo_scalemove";
        private const string SCALE_LIMIT_KEY = "db/projector/menu/screen_scale_limit_reached";

        public CompSettingLuxoScaleMove(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            FSLogger.DebugC("CompSettingLuxoScaleMove");
            // A cached layer gets its element later, in UpdateByOnShow, not here.
            if (useCache == false)
            {
                Elements = new Element[1] { new LuxoScaleMoveElement(this) };
                CurrentElement = Elements[0];
            }
        }

        ~CompSettingLuxoScaleMove()
        {
            // Do nothing
        }

        public override void Run(int syncCount = 0)
        {
            base.Run(syncCount);
            if (useCache == false)
            {
                // Only a non-cached layer subscribes here; a cached one subscribes when first
                // shown.
                RegisterUpdateHandler();
            }
        }

        public override void OnExit()
        {
            FSLogger.DebugC("CompSettingLuxoScaleMove OnExit");
            base.OnExit();
            if (useCache == false)
            {
                // Same condition as Run, so removal matches an earlier registration.
                UnregisterUpdateHandler();
            }
        }

        private void RegisterUpdateHandler()
        {
            Tizen.TV.System.Vconf.NotifyKeyChanged(SCALE_LIMIT_KEY, OnVconfCallBack, IntPtr.Zero);
        }

        private void UnregisterUpdateHandler()
        {
            Tizen.TV.System.Vconf.IgnoreKeyChanged(SCALE_LIMIT_KEY, OnVconfCallBack);
        }

        /// <summary>
        /// Runs on each change of the scale-limit key, refreshing the elements and then the item so
        /// the new value is shown.
        /// </summary>
        private void OnVconfCallBack(IntPtr node, IntPtr userData)
        {
            UpdateElements();
            UpdateItem();
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            FSLogger.DebugC("CompSettingLuxoScaleMove Alloc");
            return new CompSettingLuxoScaleMove(parent, instanceId);
        }

        public override string VoiceSelectCommandSid()
        {
            return "PJT_SID_CBMAY_SCAME_MOVE_SCREEN";
        }

        public override void OnSelected(Element element)
        {
            FSLogger.DebugC("CompSettingLuxoScaleMove OnSelected");
            base.OnSelected(element);
            // Selection is serialized on this instance, and exceptions from KPI logging or the
            // launch are logged, not rethrown.
            lock (this)
            {
                try
                {
                    //send KPILog for select accelerator menu
                    KPIManager.SendSelect(this);
                    ProjectorCommon.LaunchProjectorSetting("scale-move");
                }
                catch (Exception e)
                {
                    FSLogger.Error(e);
                }
            }
        }

        public override string AcceleratorInfo()
        {
            return "LX_SM";
        }

        public override bool WantToMaintainLastFocus()
        {
            // Focus is kept only when the caller app is the projector setting app.
            return ProjectorCommon.IsReturnFromProjectorSetting();
        }

        public override void UpdateByOnShow()
        {
            // First show of a cached layer: subscribe, build and refresh the single element, which
            // the constructor skipped.
            if (useCache == true)
            {
                RegisterUpdateHandler();
                Elements = new Element[1] { new LuxoScaleMoveElement(this) };
                CurrentElement = Elements[0];
                UpdateElements();
                UpdateItem();
            }
            // Cleared so Run and OnExit handle the subscription on later cycles.
            useCache = false;
            base.UpdateByOnShow();
        }
    }

    /**
     * @class LuxoScaleMoveElement
     * @brief value for setting Luxo only. Scale and Move.
     */
    internal sealed class LuxoScaleMoveElement : SettingAcceleratorElementBase
    {
        private const string SCALE_LIMIT_KEY = "db/projector/menu/screen_scale_limit_reached";

        public LuxoScaleMoveElement(Entity parent) : base(parent)
        {
            // Base Menu
            Menu = new System.Collections.Generic.List<MenuItem>()
            {
                new ProjectorSettingsMenuItem(this, true),
            };
        }

        public override void Update()
        {
            // The UI JSON is built from currentValue as parsed by ScaleLimitValue.
            ScaleLimitValue(out int limit, out int currentValue);
            UIJson = ResourceLuxoScaleMove.Data(currentValue);
            base.Update();
        }

        /// <summary>
        /// Parses the scale-limit string as comma-separated fields: the first goes into limit and
        /// the second into currentValue, with invariant culture and any number style. For "3,85"
        /// this gives limit 3 and currentValue 85. A field that fails to parse becomes 0, since
        /// TryParse sets its out value to 0 on failure. With fewer than two fields, such as "85",
        /// it logs an error and falls back to limit 1 and currentValue 100. Fields after the second
        /// are ignored.
        /// </summary>
        private void ScaleLimitValue(out int limit, out int currentValue)
        {
            string value = Tizen.TV.System.Vconf.GetString(SCALE_LIMIT_KEY);
            string[] splitValue = value.Split(',');
            if (splitValue.Length < 2)
            {
                FSLogger.ErrorC("Wrong data: {0}", value);
                limit = 1;
                currentValue = 100;
                return;
            }

            int.TryParse(splitValue[0], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out limit);
            int.TryParse(splitValue[1], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out currentValue);
            FSLogger.InfoC("verticalLimit: {2}, leftRightLimit: {0}, currentValue: {1}", limit, currentValue, value);
        }
    }
}
