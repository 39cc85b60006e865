/*
 * Builds the component ID list for the US layout between the prefix and postfix components. It
 * uses caption where other layouts have subtitle and audio language, and it calls the energy
 * saving helper just before the postfix.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class LayerListCreatorUs : LayerListCreator
    {
        public override List<string> ComponentList()
        {
            FSLogger.DebugC("LayerListCreatorUs start");

            List<string> list = new List<string>();

            AddPrefixComponent(list);    // This component always be first

            AddPictureMode(list);
            list.Add(CompSettingSleepTimer.CLASS_ID);
            AddLuxo(list, false);
            AddBTDevice(list);
            AddPictureSetup(list);
            // Network is placed before sound mode here, whereas the EU, KR and emerging layouts
            // put sound mode first.
            list.Add(NETWORK_CLASS_ID);
            list.Add(CompSettingSoundMode.CLASS_ID);
            list.Add(AITECH_CLASS_ID);
            AddGameMode(list);

            list.Add(CompSettingCaption.CLASS_ID);
            list.Add(CompSettingAudioFormat.CLASS_ID);

            AddAutoMotion(list);
            list.Add(CompSettingColorTone.CLASS_ID);
            list.Add(CompSettingEnergySavingSolution.CLASS_ID);

            AddEnergySaving(list);
            AddPostfixComponent(list);

            return list;
        }
    }
}
