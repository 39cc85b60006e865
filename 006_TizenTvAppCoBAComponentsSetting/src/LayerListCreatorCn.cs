/*
 * Builds one region's quick settings list by calling the base helpers in display order, between
 * the prefix entry and the postfix entries, and logs when it starts.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    /// <summary>
    /// Chinese layout: no subtitle, caption or audio language entries.
    /// </summary>
    public sealed class LayerListCreatorCn : LayerListCreator
    {
        public override List<string> ComponentList()
        {
            FSLogger.DebugC("LayerListCreatorCn start");

            List<string> list = new List<string>();

            AddPrefixComponent(list);    // This component always be first

            AddPictureMode(list);
            list.Add(CompSettingSleepTimer.CLASS_ID);
            // withFocus is false here, so a projector gets keystone and scale move but no focus
            // entry.
            AddLuxo(list, false);
            AddBTDevice(list);
            AddPictureSetup(list);
            list.Add(CompSettingSoundMode.CLASS_ID);
            // NETWORK_CLASS_ID is added unconditionally, by the id held in the base class.
            list.Add(NETWORK_CLASS_ID);
            AddGameMode(list);
            list.Add(CompSettingPictureSize.CLASS_ID);
            list.Add(CompSettingEnergySavingSolution.CLASS_ID);

            AddPostfixComponent(list);

            return list;
        }
    }
}
