/*
 * Wraps an NUI window and switches its window-skip auxiliary hint: Show writes 0, Hide writes 1,
 * and SaveState and RecoverState record and restore the value. The constructor adds the hints and
 * saves the starting value. If the hint ID comes back as 0, the hint is treated as unsupported and
 * every hint method does nothing.
 */
using Tizen.NUI;
using Tizen.TV.NUI;

namespace Tizen.TV.System.PAM
{
    internal class WindowController
    {
        /// <summary>
        /// The value captured by SaveState, which RecoverState writes back.
        /// </summary>
        private string skipState;

        private readonly Window window;

        /// <summary>
        /// Zero means unsupported; each method checks it before touching the hint.
        /// </summary>
        private readonly uint winSkipHintId;

        public WindowController(Window window)
        {
            this.window = window;

            window.AddAuxiliaryHint("wm.comp.win.always.selective.mode", "1");
            window.AddAuxiliaryHint("wm.hwc.window_skip", "1");
            winSkipHintId = window.GetAuxiliaryHintId("wm.hwc.window_skip");
            if (winSkipHintId == 0)
            {
                Log.Info(Define.LogTag, "win skip hint is not supported!");
            }
            else
            {
                Log.Info(Define.LogTag, "get win skip hint ID : " + winSkipHintId);
                this.SaveState();
            }
        }

        /// <summary>
        /// Returns the window given to the constructor; VideoImageEngine draws into it.
        /// </summary>
        public Window GetWindow()
        {
            return window;
        }

        public void Show()
        {
            if (winSkipHintId != 0)
            {
                window.SetAuxiliaryHintValue(winSkipHintId, "0");
                Log.Info(Define.LogTag, "set skip hint value to 0");
            }
        }

        public void Hide()
        {
            if (winSkipHintId != 0)
            {
                window.SetAuxiliaryHintValue(winSkipHintId, "1");
                Log.Info(Define.LogTag, "set skip hint value to 1");
            }
        }

        public void SaveState()
        {
            if (winSkipHintId != 0)
            {
                skipState = window.GetAuxiliaryHintValue(winSkipHintId);
                Log.Info(Define.LogTag, "save win skip state : " + skipState);
            }
        }

        public void RecoverState()
        {
            if (winSkipHintId != 0)
            {
                window.SetAuxiliaryHintValue(winSkipHintId, skipState);
                Log.Info(Define.LogTag, "recover skip hint value to " + skipState);
            }
        }
    }
}
