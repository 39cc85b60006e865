/*
 * Holds a fixed set of component class IDs that IsDisable reports as disabled in multiview. The
 * constructor fills the set once, and afterwards it is only read. Lookup is an exact,
 * case-sensitive string match through List.Contains, so an ID must equal an entry character for
 * character.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.System;
using Tizen.TV.System.Config;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.Types;


namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class CompSettingMultiviewVisible : Singleton<CompSettingMultiviewVisible>
    {
        /// <summary>
        /// Filled only by SetMultiViewDisableList in the constructor.
        /// </summary>
        List<string> multiViewDisableList = new List<string>();
        public CompSettingMultiviewVisible()
        {
            SetMultiViewDisableList();
        }

        void SetMultiViewDisableList()
        {
            // Added as a literal string instead of a CLASS_ID constant; it is matched by the same
            // exact comparison.
            multiViewDisableList.Add("s/setting.layer.aitech");
            multiViewDisableList.Add(CompSettingAudioLang.CLASS_ID);
            multiViewDisableList.Add(CompSettingCaption.CLASS_ID);
            multiViewDisableList.Add(CompSettingSubtitle.CLASS_ID);
            multiViewDisableList.Add(CompSettingGameMode.CLASS_ID);
            multiViewDisableList.Add(CompSettingPip.CLASS_ID);
            multiViewDisableList.Add(CompSettingSoundMode.CLASS_ID); //Sound Mode
            multiViewDisableList.Add(CompSettingSoundOutput.CLASS_ID); //Sound Output
            multiViewDisableList.Add(CompSettingColorTone.CLASS_ID);
            multiViewDisableList.Add(CompSettingAudioFormat.CLASS_ID);
            multiViewDisableList.Add(CompSettingAutoMotion.CLASS_ID);
            multiViewDisableList.Add(CompSettingColorSpace.CLASS_ID);
            multiViewDisableList.Add(CompSettingContrastEnhancer.CLASS_ID);
            multiViewDisableList.Add(CompSettingPictureSize.CLASS_ID);
            multiViewDisableList.Add(CompSettingStoreDemo.CLASS_ID);
            multiViewDisableList.Add(CompSettingBTDeviceList.CLASS_ID);
        }

        /// <summary>
        /// Returns true only when compID exactly equals one of the listed IDs; any other ID returns
        /// false.
        /// </summary>
        internal bool IsDisable(string compID)
        {
            if (multiViewDisableList != null)
            {
                if (multiViewDisableList.Contains(compID))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
