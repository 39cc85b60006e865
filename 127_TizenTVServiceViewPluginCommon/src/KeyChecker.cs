/*
 * Tells whether a directional key is pending. CheckNotArrivedKeyEvent asks TVWindow for a key that
 * has not yet been delivered and returns true when its code is one of the four arrow codes, or
 * when the window's last key event is Left or Right in the Down state. The four timestamp and
 * keycode fields are passed by reference on each call, so values written by TVWindow stay in them
 * for the next check. One shared instance is exposed through GetInstance.
 */
using Tizen.NUI;
using Tizen.NUI.Accessibility;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.TV.Service.ViewPlugin.Common
{
    public class KeyChecker
    {
        private static readonly KeyChecker instance = new KeyChecker();

        public static KeyChecker GetInstance()
        {
            return instance;
        }

        private uint currentKeyTimeStamp = 0;
        private int currentKeyCode = 0;
        private uint newKeyTimeStamp = 0;
        private int newKeyCode = 0;
        public RemoteType LastInputRemoteType { get; set; } = RemoteType.None;

        /// <summary>
        /// Only these four codes count as direct keys; any other pending key gives false unless the
        /// Left/Right check succeeds.
        /// </summary>
        readonly int KEYCODE_UP    = 111;
        readonly int KEYCODE_LEFT  = 113;
        readonly int KEYCODE_RIGHT = 114;
        readonly int KEYCODE_DOWN  = 116;

        public KeyChecker()
        {
        }

        /* key buffer handling */
        public bool CheckNotArrivedKeyEvent()
        {
            bool ret = TVWindow.CheckNotArrivedKeyEvent(Window.Instance, ref currentKeyTimeStamp, ref currentKeyCode, ref newKeyTimeStamp, ref newKeyCode);

            /* Check Left, Right Key event. Because these events are not arrived through  TVWindow.CheckNotArrivedKeyEvent API. */
            bool isLeftAndRightKeyPressed = CheckLeftAndRightKeyPressed();

            FSLogger.DebugC("[%s1] IsDirectKey[%s2] currentKeyCode[%d1] newKeyCode[%d2] repeatKey[%s3]",
                                                            currentKeyCode, newKeyCode, 9999999L, 9999999L, 9999999L, ret? "true":"false", (IsDirectKey(newKeyCode)?"true":"false"));
            if( (ret && IsDirectKey( newKeyCode ))  || isLeftAndRightKeyPressed)
            {
                return true;
            }

            return false;
        }

        private bool CheckLeftAndRightKeyPressed()
        {
            try
            {
                // A null window or a null event gives false, and any exception from reading the
                // last key event is logged and also treated as no key pressed.
                Key key = Window.Instance?.GetLastKeyEvent();
                if(key == null)
                {
                    return false;
                }
                FSLogger.DebugC("Key[%s1], State[%s2]", key.KeyPressedName, FSLogger.GetEnumName(key.State));
                if(IsLeftAndRightKey(key.KeyPressedName) && (key.State == Key.StateType.Down))
                {
                    return true;
                }
            }
            catch
            {
                FSLogger.ErrorC("Fail to GetLastKeyEvent()");
            }
            return false;
        }
        private bool IsDirectKey(int keyCode)
        {
            if ( keyCode == KEYCODE_UP ||
                keyCode == KEYCODE_LEFT  ||
                keyCode == KEYCODE_RIGHT ||
                keyCode == KEYCODE_DOWN ) {
                return true;
            }

            return false;
        }

        private bool IsLeftAndRightKey(string keyName)
        {
            // The name must match exactly, with case, and a Left or Right event in the Up state
            // does not count.
            return (keyName == "Left" || keyName == "Right");
        }
    }
} //namespace Tizen.TV.Service.ViewPlugin.Common
