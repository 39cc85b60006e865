using Tizen.TV.System.Avoc;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed partial class CompSettingAudioFormat
    {
        /// <summary>
        /// The audio format the picture and sound settings daemon holds now.
        /// </summary>
        private AudioFormatMode CurrentAudioFormat()
        {
            Avocd.AvocGetAudioFormat(out LibavocEnum.AvocAudioFormate value);
            return (AudioFormatMode)value;
        }
    }
}
