/*
 * Turns named button and panel key events into virtual key presses and releases. One lazily
 * created instance owns a single VirtualKey. Initialize fills three name-to-key-code tables. Each
 * Handle method looks its name up in one table and, on a match, passes the code to SendKey with a
 * press or release flag. Initialize has to run before any Handle call, because the tables start
 * out null.
 */
using Tizen.TV.Application.Window;
using System.Collections.Generic;
using PanelKeyApp;


namespace Com.Quavilor.TV.PanelKeyApp
{
    class KeyProcess
    {
        static KeyProcess instance = null;

        public static KeyProcess Instance
        {
            get
            {
                // The object is created only on first access, so every later caller shares the
                // same VirtualKey and tables.
                if (instance == null)
                {
                    instance = new KeyProcess();
                }
                return instance;
            }
        }

        VirtualKey vk = null;
        /// <summary>
        /// btnKeyMap is keyed by button names. defaultKeyMap and osdKeyMap share the same panel key
        /// names but map them to different codes.
        /// </summary>
        Dictionary<string, uint> btnKeyMap = null;
        Dictionary<string, uint> defaultKeyMap = null;
        Dictionary<string, uint> osdKeyMap = null;

        private KeyProcess()
        {
            Logger.Info("KeyProcess construct");
            if (vk == null)
            {
                // The VirtualKey is made once per instance and used by every SendKey call.
                vk = new VirtualKey("panelKeyApp");
            }
        }

        ~KeyProcess()
        {
            Logger.Info("KeyProcess destruct");
            if (vk != null)
            {
                vk.Dispose();
                vk = null;
            }
        }

        public void Initialize()
        {
            // Each table is built only while it is still null, so calling Initialize again keeps
            // the existing tables.
            if (btnKeyMap == null)
            {
                btnKeyMap = new Dictionary<string, uint>
                {
                    {"power", KeyCode.KeyPower},
                    {"channelUp", KeyCode.KeyChannelUp},
                    {"channelDown", KeyCode.KeyChannelDown},
                    {"volumeUp", KeyCode.KeyVolumeUp},
                    {"volumeDown", KeyCode.KeyVolumeDown},
                    {"home", KeyCode.KeyHome},
                    {"settings", KeyCode.KeyMenu},
                    {"source", KeyCode.KeySource}
                };
            }

            if (defaultKeyMap == null)
            {
                defaultKeyMap = new Dictionary<string, uint>
                {
                    { "XF86PanelUp", KeyCode.KeyChannelUp },
                    { "XF86PanelDown", KeyCode.KeyChannelDown },
                    { "XF86PanelMinus", KeyCode.KeyVolumeDown },
                    { "XF86PanelPlus", KeyCode.KeyVolumeUp }
                };
            }

            if (osdKeyMap == null)
            {
                // Here the same panel keys drive navigation: XF86PanelPlus gives KeyRight in this
                // table but KeyVolumeUp in defaultKeyMap. Enter and Exit appear only in this
                // table, so the default handlers ignore them.
                osdKeyMap = new Dictionary<string, uint>
                {
                    { "XF86PanelUp", KeyCode.KeyUp },
                    { "XF86PanelDown", KeyCode.KeyDown },
                    { "XF86PanelMinus", KeyCode.KeyLeft },
                    { "XF86PanelPlus", KeyCode.KeyRight },
                    { "XF86PanelEnter", KeyCode.KeyOK },
                    { "XF86PanelExit", KeyCode.KeyExit }
                };
            }
        }

        public void HandleBtnPressed(string BtnName)
        {
            // A name missing from the table is ignored without logging, so an unknown button sends
            // nothing.
            if (btnKeyMap.ContainsKey(BtnName))
            {
                uint keycode = btnKeyMap[BtnName];
                SendKey(keycode, true);
            }
        }

        public void HandleBtnReleased(string BtnName)
        {
            if (btnKeyMap.ContainsKey(BtnName))
            {
                uint keycode = btnKeyMap[BtnName];
                SendKey(keycode, false);
            }
        }

        /// <summary>
        /// The Pressed and Released variants look up the same table, so a press and its release
        /// send the same code.
        /// </summary>
        public void HandleDefaultPressed(string BtnName)
        {
            if (defaultKeyMap.ContainsKey(BtnName))
            {
                uint keycode = defaultKeyMap[BtnName];
                SendKey(keycode, true);
            }
        }

        public void HandleDefaultReleased(string BtnName)
        {
            if (defaultKeyMap.ContainsKey(BtnName))
            {
                uint keycode = defaultKeyMap[BtnName];
                SendKey(keycode, false);
            }
        }

        public void HandleOSDPressed(string BtnName)
        {
            if (osdKeyMap.ContainsKey(BtnName))
            {
                uint keycode = osdKeyMap[BtnName];
                SendKey(keycode, true);
            }
        }

        public void HandleOSDReleased(string BtnName)
        {
            if (osdKeyMap.ContainsKey(BtnName))
            {
                uint keycode = osdKeyMap[BtnName];
                SendKey(keycode, false);
            }
        }

        /// <summary>
        /// Logs the code with its direction, then sends it as a Press or Release through the shared
        /// VirtualKey.
        /// </summary>
        public void SendKey(uint keyCode, bool IsDown)
        {
            Logger.Info("send Key code " + keyCode + "," + (IsDown ? "pressed" : "released"));
            vk.Send(keyCode, IsDown ? ActionType.Press : ActionType.Release);
        }
    }
}
