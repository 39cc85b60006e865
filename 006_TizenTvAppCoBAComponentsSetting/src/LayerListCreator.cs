/*
 * Subclasses build a region's list in ComponentList by calling the protected Add helpers in
 * display order. Each helper appends class ids to the list passed in and returns nothing. Some
 * helpers always append. Others first check a condition: picture mode support, a projector,
 * Bluetooth support, energy regulation, or a config bool read through AddIfSupported.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    /// <summary>
    /// A region's quick-settings list (the children of the settings layer, in the order shown); the
    /// Add helpers add an entry only where the set supports it.
    /// </summary>
    public abstract class LayerListCreator
    {
        // Entries that other packages register.
        protected static readonly string NETWORK_CLASS_ID = "s/setting.layer.network";
        protected static readonly string AITECH_CLASS_ID = "s/setting.layer.aitech";

        public abstract List<string> ComponentList();

        protected void AddPrefixComponent(List<string> list)
        {
            // Appends only CompSettingMore, so it has to be called on an empty list for that entry
            // to come first.
            list.Add(CompSettingMore.CLASS_ID);
        }

        protected void AddPostfixComponent(List<string> list)
        {
            // Appends five fixed entries in this order; they end up last only when this is the
            // final call, as it is in LayerListCreatorCn.
            list.Add(CompSettingSoundOutput.CLASS_ID);
            list.Add(CompSettingInputDevice.CLASS_ID);
            list.Add(CompSettingMV.CLASS_ID);
            list.Add(CompSettingStoreDemo.CLASS_ID);
            list.Add(CompSettingSupport.CLASS_ID);
        }

        protected void AddPictureMode(List<string> list)
        {
            if (PictureModeCommon.FlagSupportPictureMode())
            {
                list.Add(CompSettingPictureMode.CLASS_ID);
            }
        }

        /// <summary>
        /// The projector's entries; withFocus adds its focus entry too.
        /// </summary>
        protected void AddLuxo(List<string> list, bool withFocus)
        {
            if (!FSSystemProperty.IsProjector)
            {
                return;
            }
            // On a projector the entries come as keystone, then focus when withFocus is true, then
            // scale move. For example, withFocus false adds two entries and true adds three.
            list.Add(CompSettingLuxoKeystone.CLASS_ID);
            if (withFocus)
            {
                list.Add(CompSettingLuxoFocus.CLASS_ID);
            }
            list.Add(CompSettingLuxoScaleMove.CLASS_ID);
        }

        protected void AddPictureSetup(List<string> list)
        {
            list.Add(CompSettingPictureSetup.CLASS_ID);
        }

        protected void AddBTDevice(List<string> list)
        {
            if (SoundOutputCommon.FlagSupportBt())
            {
                list.Add(CompSettingBTDeviceList.CLASS_ID);
            }
        }

        protected void AddGameMode(List<string> list)
        {
            list.Add(CompSettingGameMode.CLASS_ID);
        }

        protected void AddEnergySaving(List<string> list)
        {
            // Energy saving is listed only under energy regulation; the Chinese list instead adds
            // CompSettingEnergySavingSolution directly.
            if (CompSettingCommon.FlagEnergyRegulation)
            {
                list.Add(CompSettingEnergySaving.CLASS_ID);
            }
        }

        protected void AddAutoMotion(List<string> list)
        {
            AddIfSupported(list, FSConfigAdapter.BoolKey.AutoMotionPlusSupport, CompSettingAutoMotion.CLASS_ID);
        }

        protected void AddContrastEnhancer(List<string> list)
        {
            list.Add(CompSettingContrastEnhancer.CLASS_ID);
        }

        protected void AddPip(List<string> list)
        {
            list.Add(CompSettingPip.CLASS_ID);
        }

        protected void AddColorSpace(List<string> list)
        {
            AddIfSupported(list, FSConfigAdapter.BoolKey.ColorSpaceSupport, CompSettingColorSpace.CLASS_ID);
        }

        private void AddIfSupported(List<string> list, FSConfigAdapter.BoolKey key, string classId)
        {
            // The out value support is set by the call, and the entry is added only when it is
            // true.
            FSConfigAdapter.GetInstance().GetConfigBool(key, out bool support);
            if (support)
            {
                list.Add(classId);
            }
        }
    }
}
