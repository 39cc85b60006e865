/*
 * Returns a fixed list of five component class IDs for the SDK emulator, in the order added, with
 * no prefix or postfix components and no condition checks.
 */
using System.Collections.Generic;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class LayerListCreatorEmulator : LayerListCreator
    {
        public override List<string> ComponentList()
        {
            List<string> list = new List<string>();

            list.Add(CompSettingSoundOutput.CLASS_ID);
            list.Add(CompSettingCaption.CLASS_ID);
            list.Add(CompSettingSleepTimer.CLASS_ID);
            list.Add(CompSettingAudioFormat.CLASS_ID);
            list.Add(CompSettingStoreDemo.CLASS_ID);

            return list;
        }
    }
}
