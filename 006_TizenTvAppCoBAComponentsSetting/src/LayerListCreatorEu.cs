/*
 * Builds the component ID list for the EU layout, with the prefix component first and the postfix
 * component last. The sleep timer and the energy saving solution are placed near the top, and the
 * rest is a mix of direct adds and helpers inherited from LayerListCreator.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class LayerListCreatorEu : LayerListCreator
    {
        public override List<string> ComponentList()
        {
            FSLogger.DebugC("LayerListCreatorEu start");

            List<string> list = new List<string>();

            AddPrefixComponent(list);    // This component always be first
            list.Add(CompSettingSleepTimer.CLASS_ID);
            list.Add(CompSettingEnergySavingSolution.CLASS_ID);
            AddPictureMode(list);
            AddLuxo(list, false);
            AddPictureSetup(list);
            AddBTDevice(list);

            list.Add(CompSettingSoundMode.CLASS_ID);
            list.Add(NETWORK_CLASS_ID);
            list.Add(AITECH_CLASS_ID);
            AddGameMode(list);
            // This is a separate call from the energy saving solution ID that is added directly
            // near the top.
            AddEnergySaving(list);

            list.Add(CompSettingSubtitle.CLASS_ID);
            AddAutoMotion(list);
            list.Add(CompSettingAudioLang.CLASS_ID);
            list.Add(CompSettingAudioFormat.CLASS_ID);            
            
            AddContrastEnhancer(list);
            // Color tone and picture size are added directly, unlike the contrast enhancer before
            // them, which goes through a helper.
            list.Add(CompSettingColorTone.CLASS_ID);
            list.Add(CompSettingPictureSize.CLASS_ID);

            AddPip(list);
            AddColorSpace(list);
            
            AddPostfixComponent(list);

            return list;
        }
    }
}
