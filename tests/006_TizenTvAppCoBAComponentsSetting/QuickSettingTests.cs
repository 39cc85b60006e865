/*
 * Tests the quick-settings component package through the shared P120 engine. Setting installs a
 * TreePresentation, waits until the manager knows "s/setting", creates and runs it three levels
 * deep and checks it came from CompSetting. Tests reach tiles as children of the row, select or
 * move them, and poll the device settings (Avoc picture, sound and motion modes, the saved sleep
 * timer, the quicksetting list in Vconf) with Until until the change shows. The engine and these
 * settings are process-wide, hence the "P120 engine" collection.
 */
using System;
using System.Linq;
using System.Threading;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.System;
using Tizen.TV.System.Avoc;
using static Tizen.TV.System.Avoc.LibavocEnum;
using Tests.P120;
using Xunit;

namespace Tests.P006
{
    // The setting package (CompSetting.dll with its ResourceEdenSetting.dll and TextResourceSetting.dll), loaded by
    // the engine from its shared/res as the registry lists it.
    [Collection("P120 engine")]
    public class QuickSettingTests
    {
        /// <summary>
        /// Taking the collection's Engine makes it ready before any test runs; the instance itself
        /// is not kept.
        /// </summary>
        public QuickSettingTests(Engine engine)
        {
        }

        /// <summary>
        /// Polls at most 250 times at 20 ms, about 5 s, and returns quietly on timeout, so callers
        /// follow with an assert on the same condition.
        /// </summary>
        private static void Until(Func<bool> done)
        {
            for (int i = 0; i < 250 && !done(); i++)
            {
                Thread.Sleep(20);
            }
        }

        // The quick-settings tile as the system layer runs it: the settings row under it, the edit layer last in the row.
        private static Component Setting()
        {
            // The presentation is set before the component is made, so its views go to a
            // TreePresentation.
            BPIFactory.SetInstance(new TreePresentation());
            ComponentManager manager = ComponentManager.GetInstance();
            // Instance is called only once the class id is available or the 5 s wait has run out.
            Until(() => manager.AvailableClassID("s/setting"));
            Component setting = manager.Instance("s/setting");
            // Depth 3 builds the setting, the layer row under it and the tiles under the row.
            setting.LoadDepth = 3;
            setting.Run(3);
            Assert.Equal("CompSetting", setting.GetType().Assembly.GetName().Name);
            return setting;
        }

        [Fact]
        public void TheRowReadsAndChangesPictureSoundAndSleepTimer()
        {
            // The picture daemon's current mode, as the TV has one set.
            Avocd.AvocSetPictureMode(AvocPictureModee.AvocPictureModeStandard, AvocSaveTypee.AVOC_USER_CHANGE);
            // The sleep timer off (the saved index 0), as the TV starts.
            FSConfigAdapter.GetInstance().SetConfigInt(FSConfigAdapter.IntKey.KEY_SLEEPTIMER_SAVETIME, 0);
            // The tiles are fetched once; each one's CurrentElement is what OnSelected is given.
            Component row = Setting().Child("s/setting.layer");
            Component picture = row.Child("s/setting.layer.picturemode");
            Component sound = row.Child("s/setting.layer.soundmode");
            Component timer = row.Child("s/setting.layer.sleeptimer");

            Avocd.AvocGetPictureMode(out AvocPictureModee pictureBefore, AvocSaveTypee.AVOC_USER_CHANGE);
            // Selecting the current element changes the mode; Until waits for a successful read
            // (0) that shows a different mode, which is then read once more for the assert.
            picture.OnSelected(picture.CurrentElement);
            Until(() => Avocd.AvocGetPictureMode(out AvocPictureModee now, AvocSaveTypee.AVOC_USER_CHANGE) == 0 && now != pictureBefore);
            Avocd.AvocGetPictureMode(out AvocPictureModee pictureAfter, AvocSaveTypee.AVOC_USER_CHANGE);
            Assert.NotEqual(pictureBefore, pictureAfter);

            Avocd.AvocGetSoundMode(out AvocAudioSoundModee soundBefore, AvocSaveTypee.AVOC_SAVE_TYPEE_CUR);
            sound.OnSelected(sound.CurrentElement);
            Until(() => Avocd.AvocGetSoundMode(out AvocAudioSoundModee now, AvocSaveTypee.AVOC_SAVE_TYPEE_CUR) == 0 && now != soundBefore);
            Avocd.AvocGetSoundMode(out AvocAudioSoundModee soundAfter, AvocSaveTypee.AVOC_SAVE_TYPEE_CUR);
            Assert.NotEqual(soundBefore, soundAfter);

            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.KEY_SLEEPTIMER_SAVETIME, out int timerBefore);
            timer.OnSelected(timer.CurrentElement);
            // The config read returns true on success; the saved timer index must move off 0.
            Until(() => FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.KEY_SLEEPTIMER_SAVETIME, out int now) && now != timerBefore);
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.KEY_SLEEPTIMER_SAVETIME, out int timerAfter);
            Assert.NotEqual(timerBefore, timerAfter);
        }

        [Fact]
        public void ATileShowsNoElementAsCurrentWhenTheTvsModeIsNoneOfItsModes()
        {
            // The current values are saved so the finally block can put them back for later tests.
            Avocd.AvocGetAutoMotionPlus(out AvocAutoMotionPluse motion, AvocSaveTypee.Current);
            Avocd.AvocGetAudioFormat(out AvocAudioFormate format);
            // Auto motion "Clear" and an unknown audio format: modes that the tiles don't list.
            Avocd.AvocSetAutoMotionPlus(AvocAutoMotionPluse.AvocAutoMotionPlusClear, AvocSaveTypee.AvocSaveTypeBm);
            Avocd.AvocSetAudioFormat(AvocAudioFormate.AvocAudioFormatUnknown);
            try
            {
                Setting();
                // New instance ids, so no tile comes from the settings cache.
                ComponentManager manager = ComponentManager.GetInstance();
                // A Guid suffix makes a new instance each time, so CurrentElement reflects the
                // modes set above; null means no element matches.
                Assert.Null(manager.Instance("s/setting.layer.automotion@" + Guid.NewGuid()).CurrentElement);
                Assert.Null(manager.Instance("s/setting.layer.audioformat@" + Guid.NewGuid()).CurrentElement);
            }
            finally
            {
                Avocd.AvocSetAutoMotionPlus(motion, AvocSaveTypee.AvocSaveTypeBm);
                Avocd.AvocSetAudioFormat(format);
            }
        }

        [Fact]
        public void AMoveInTheRowIsSavedAndTheRowReloadsInTheNewOrder()
        {
            Component row = Setting().Child("s/setting.layer");
            // Before the move, the edit layer holds only its edit tile.
            Assert.Equal(new[] { "s/setting.layer.edit" }, row.Child("s/setting.layer.editlayer").ChildAll().Select(c => c.ID));
            string[] before = row.ChildAll().Select(c => c.ID).ToArray();

            // Moves the first tile to index 2: a row A,B,C,D,edit becomes B,C,A,D,edit.
            row.OnMove(0, 2);

            // The edit layer stays last and is not saved.
            string[] expected = new[] { before[1], before[2], before[0] }.Concat(before.Skip(3)).ToArray();
            // The saved value is "0," then the ids without the last one, the edit layer:
            // "0,B,C,A,D" for the row above.
            Assert.Equal("0," + string.Join(",", expected.SkipLast(1)), Vconf.GetString("db/quicksetting/list"));
            // The row reloads on its own time, so the test waits until its children match before
            // asserting.
            Until(() => row.ChildAll().Select(c => c.ID).SequenceEqual(expected));
            Assert.Equal(expected, row.ChildAll().Select(c => c.ID));
        }
    }
}
