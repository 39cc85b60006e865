using Tizen.TV.System.Avoc;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed partial class CompSettingColorTone
    {
        /// <summary>
        /// The colour tone the picture and sound settings daemon holds now.
        /// </summary>
        private ColorToneMode CurrentColorTone()
        {
            Avocd.AvocGetColorToneMode(out LibavocEnum.AvocColorToneModee value, LibavocEnum.AvocSaveTypee.Current);
            return (ColorToneMode)value;
        }
    }
}
