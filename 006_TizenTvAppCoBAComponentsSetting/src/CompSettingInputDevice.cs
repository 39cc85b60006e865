/*
 * Places a single input-device entry in the setting layer. When the entry is picked, it reports
 * the selection and opens the settings app at its device-manager page. The entry's one element is
 * built in the constructor, or, when useCache is set, on the first UpdateByOnShow, which then
 * clears useCache so later shows keep the same element.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class CompSettingInputDevice : CompSettingAcceleratorBase
    {
        public CompSettingInputDevice(Component parent, string instanceId)
            : base(parent, CLASS_ID, instanceId)
        {
            FSLogger.DebugC("CompSettingInputDevice");

            // While the cache is in use, no element is set here; UpdateByOnShow builds it on the
            // first show.
            if (!useCache)
            {
                Elements = new Element[] {
                    new InputDeviceElement(this)
                };
                CurrentElement = Elements[0];
            }
        }

        ~CompSettingInputDevice()
        {
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            FSLogger.DebugC("CompSettingInputDevice Alloc");
            return new CompSettingInputDevice(parent, instanceId);
        }

        public override string VoiceSelectCommandSid()
        {
            return "COM_TV_SID_MENU_INPUT_DEVICE_MANAGER";
        }

        public override void OnSelected(Element element)
        {
            FSLogger.DebugC("CompSettingInputDevice OnSelected");
            base.OnSelected(element);

            KPIManager.SendSelect(this);

            CompSettingCommon.LaunchSettingApp( "device-manager", CompSettingCommon.RelocateType.None );
        }

        public override string AcceleratorInfo()
        {
            return "ID";
        }

        public override bool WantToMaintainLastFocus()
        {
            string callerAppId = Singleton<Vdb>.GetInstance().Data(Vdb.StringKey.CallerAppID);
            FSLogger.DebugC($"CallerAppId: {callerAppId}");
            // Focus is kept only for that exact caller id; a null or any other id returns false.
            if (callerAppId == "org.tizen.menu")
            {
                return true;
            }
            return false;
        }

        public override void UpdateByOnShow()
        {
            // Elements and CurrentElement are set before UpdateElements and UpdateItem so that
            // those refreshes see the new element.
            if (useCache)
            {
                Elements = new Element[] {
                    new InputDeviceElement(this)
                };
                CurrentElement = Elements[0];

                UpdateElements();
                UpdateItem();
            }

            // Cleared on every call, so the rebuild above happens at most once per instance.
            useCache = false;

            base.UpdateByOnShow();
        }

        public static readonly string CLASS_ID = "s/setting.layer.input_device";
    }
}
