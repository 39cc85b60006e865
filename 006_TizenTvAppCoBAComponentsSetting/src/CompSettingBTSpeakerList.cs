/*
 * Defines a settings component that, when selected, records a selection through KPIManager and
 * launches the org.tizen.btaudiolist app, along with the one element that supplies its UI. The
 * component owns a single-element array whose MAIN entry becomes current at construction.
 * WantToMaintainLastFocus compares a stored voice value against that same app id.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core.Util;

namespace Tizen.Tv.App.CoBA.Components.Setting
{

    public sealed class CompSettingBTSpeakerList : CompSettingAcceleratorBase
    {
        public static readonly string CLASS_ID = "s/setting.layer.bt_speaker";

        public CompSettingBTSpeakerList(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            FSLogger.Debug("CompSettingBTSpeakerList");
            Elements = new Element[] { new BTSpeakerListElement(this) };
            // CurrentElement is read from Elements, so it must be assigned after the array is
            // filled.
            CurrentElement = Elements[(int)Element.Index.MAIN];
        }

        ~CompSettingBTSpeakerList()
        {

        }

        public static Component Alloc(Component parent, string instanceId)
        {
            FSLogger.Debug("CompSettingBTSpeakerList Alloc");
            return new CompSettingBTSpeakerList(parent, instanceId);
        }

        public override string VoiceSelectCommandSid()
        {
            return "TV_SID_SPEAKER_LIST";
        }

        public override void OnSelected(Element element)
        {
            FSLogger.Debug("CompSettingBTSpeakerList OnSelected");
            // Base selection handling runs before the KPI report and the app launch.
            base.OnSelected(element);
            KPIManager.SendSelect(this);

            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("__K_RELOCATE_BELOW", DB.PACKAGE_NAME);
            dic.Add("__K_EX_ENABLE_HOME_RETURN", "true");
            AppLauncher.LaunchApp("org.tizen.btaudiolist", dic, false);
        }

        public override string AcceleratorInfo()
        {
            return "BS";
        }

        public override bool WantToMaintainLastFocus()
        {
            // Returns true only when the stored value equals the app id launched in OnSelected.
            // Null or any other value gives false.
            string callerAppId = Singleton<Vdb>.GetInstance().Data(Vdb.StringKey.EnumVoiceUserCommand);
            FSLogger.Debug("CallerAppId: " + callerAppId);
            if(callerAppId == "org.tizen.btaudiolist")
                return true;
            else
                return false;
        }
    }

    internal sealed class BTSpeakerListElement : SettingAcceleratorElementBase
    {
        public BTSpeakerListElement(Entity parent) : base(parent)
        {

        }

        public override void Update()
        {
            // UIJson is replaced with fresh resource data on every Update call.
            UIJson = ResourceBTSpeakerList.Data();
        }
    }

}
