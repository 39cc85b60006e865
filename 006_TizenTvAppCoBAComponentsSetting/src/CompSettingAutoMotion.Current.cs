using Tizen.TV.System.Avoc;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed partial class CompSettingAutoMotion
    {
        /// <summary>
        /// The auto motion mode the picture and sound settings daemon holds now.
        /// </summary>
        private AutoMotionMode CurrentAutoMotion()
        {
            return Avocd.AvocGetAutoMotionPlus(out LibavocEnum.AvocAutoMotionPluse value, LibavocEnum.AvocSaveTypee.Current) == LibavocEnum.AvocErrore.AvocExitSuccess ? (AutoMotionMode)value : AutoMotionMode.INVALID;
        }
    }
}
