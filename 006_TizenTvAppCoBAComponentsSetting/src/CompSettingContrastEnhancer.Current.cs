using Tizen.TV.System.Avoc;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed partial class CompSettingContrastEnhancer
    {
        /// <summary>
        /// The contrast enhancer mode the picture and sound settings daemon holds now.
        /// </summary>
        private ContrastEnhancerMode CurrentContrastEnhancer()
        {
            return Avocd.AvocGetDynamicContrast(out LibavocEnum.AvocDynamicContrastTypee value, LibavocEnum.AvocSaveTypee.Current) == LibavocEnum.AvocErrore.AvocExitSuccess ? (ContrastEnhancerMode)value : ContrastEnhancerMode.INVALID;
        }
    }
}
