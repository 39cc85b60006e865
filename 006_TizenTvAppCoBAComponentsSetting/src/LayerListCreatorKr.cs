/*
 * Builds the component ID list for the KR layout between the prefix and postfix components.
 * Picture mode and the Bluetooth device come before the sleep timer, and picture size sits just
 * before the energy saving solution.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class LayerListCreatorKr : LayerListCreator
    {
        public override List<string> ComponentList()
        {
            FSLogger.DebugC("LayerListCreatorKr start");
	
            List<string> list = new List<string>();

            AddPrefixComponent(list);    // This component always be first

            AddPictureMode(list);
            AddBTDevice(list);
            AddLuxo(list, false);
            list.Add(CompSettingSleepTimer.CLASS_ID);
            AddPictureSetup(list);
            list.Add(CompSettingSoundMode.CLASS_ID);
            // AI tech comes before network here, which is the reverse of the other regional
            // layouts.
            list.Add(AITECH_CLASS_ID);
            list.Add(NETWORK_CLASS_ID);
            AddGameMode(list);
            list.Add(CompSettingPictureSize.CLASS_ID);
            list.Add(CompSettingEnergySavingSolution.CLASS_ID);
            AddPostfixComponent(list);

            return list;
        }
    }
}
