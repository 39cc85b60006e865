/*
 * Builds the ordered list of setting component class IDs for the emerging-market layout from
 * direct adds and helpers inherited from LayerListCreator, opening with the prefix component and
 * closing with the postfix one. It also holds a chain of checks for whether the audio language
 * component belongs in a list: the broadcast standard, RF tuner support from system info, and the
 * DTV and ATV counts from the config adapter. IsTunerSupport is public and static, so it can be
 * called without an instance.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.System.Config;


namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class LayerListCreatorEmerging : LayerListCreator
    {
        public override List<string> ComponentList()
        {
            FSLogger.DebugC("LayerListCreatorEmerging start");

            List<string> list = new List<string>();

            AddPrefixComponent(list);    // This component always be first

            list.Add(CompSettingSleepTimer.CLASS_ID);
            AddPictureMode(list);
            // The second argument is false here, as it is in every regional creator in this
            // document.
            AddLuxo(list, false);
            AddPictureSetup(list);
            AddBTDevice(list);

            list.Add(CompSettingSoundMode.CLASS_ID);
            list.Add(NETWORK_CLASS_ID);
            list.Add(AITECH_CLASS_ID);
            AddGameMode(list);

            list.Add(CompSettingSubtitle.CLASS_ID);
            list.Add(CompSettingAudioLang.CLASS_ID);

            list.Add(CompSettingCaption.CLASS_ID);
            AddPip(list);
            list.Add(CompSettingEnergySavingSolution.CLASS_ID);

            AddPostfixComponent(list);

            return list;
        }

        /// <summary>
        /// Returns without adding in three cases, checked in this order: ATSC region, no RF tuner,
        /// or an ATV-only setup; the ID is appended only when all three pass.
        /// </summary>
        private void AddAudioLanguage(List<string> componentList)
        {
            if (CompSettingCommon.FlagATSC())
            {
                FSLogger.DebugC("ATSC region do not add audio language component");
                return;
            }

            if (!IsTunerSupport())
            {
                return;
            }

            if (FlagATVOnly())
            {
                FSLogger.DebugC("ATV Only do not add audio language component");
                return;
            }

            componentList.Add(CompSettingAudioLang.CLASS_ID);
        }

        /// <summary>
        /// return True if TV is ATV only.
        /// </summary>
        private bool FlagATVOnly()
        {
            int numOfDtv = -1;
            int numOfAtv;

            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.KEY_NUM_OF_DTV, out numOfDtv);            
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.KEY_NUM_OF_ATV, out numOfAtv);
            FSLogger.DebugC("KEY_NUM_OF_DTV: %d1 /KEY_NUM_OF_ATV: %d2", numOfDtv, numOfAtv);

            // Worked example: DTV 0 and ATV 2 returns true, while DTV 1 and ATV 2, or DTV 0 and
            // ATV 0, returns false.
            if (numOfDtv == 0 && numOfAtv != 0) 
            {
                return true;    //ATV only condition
            }

            return false;
        }

        ///check if tuner(dtv or atv tuner) is supported
        public static bool IsTunerSupport()
        {
            // Starts as true, and the catch sets it back to true, so a failed system info lookup
            // counts as having a tuner.
            bool isTuneSupport = true;
            try
            {
                isTuneSupport = system_info.GetCustomBoolean("com.quavilor/featureconf/product.connectivity.rf_tuner_support");
                FSLogger.DebugC("[rf_tuner_support|%s1]", isTuneSupport ? "T" : "F");
            }
            catch (System.Exception e)
            {
                FSLogger.ErrorC("Exception:[IsTunerSupport] - %s1", e.Message);
                isTuneSupport = true;
            }
            return isTuneSupport;
        }
    }
}
