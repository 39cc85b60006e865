using Tizen.TV.System.Avoc;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed partial class CompSettingColorSpace
    {
        /// <summary>
        /// The colour space the picture and sound settings daemon holds now.
        /// </summary>
        private ColorSpaceMode CurrentColorSpace()
        {
            return Avocd.AvocGetColorSpace(out LibavocEnum.AvocColorSpaceTypee value, LibavocEnum.AvocSaveTypee.Current) == LibavocEnum.AvocErrore.AvocExitSuccess ? (ColorSpaceMode)value : ColorSpaceMode.INVALID;
        }
    }
}
