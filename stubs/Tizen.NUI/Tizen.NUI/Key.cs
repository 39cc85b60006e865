// Stand-in for NUI's key event (Tizen.NUI.Key): the key's name and whether it went down or up; a
// key of the TV's keymap that a program compares by code (the front panel's keys) carries its code.
using System.Collections.Generic;

namespace Tizen.NUI
{
    public class Key : BaseHandle
    {
        private static readonly Dictionary<string, int> codes = new Dictionary<string, int>
        {
            { "XF86PanelUp", 610 }, { "XF86PanelDown", 611 }, { "XF86PanelPlus", 612 },
            { "XF86PanelMinus", 613 }, { "XF86PanelEnter", 614 }, { "XF86PanelExit", 615 },
        };

        public enum StateType
        {
            Down,
            Up,
            Unknown,
        }

        public Key()
        {
        }

        public Key(string keyName, StateType state)
        {
            KeyPressedName = keyName;
            LogicalKey = keyName;
            KeyPressed = keyName.Length == 1 ? keyName : "";
            State = state;
            KeyCode = codes.TryGetValue(keyName, out int code) ? code : 0;
        }

        public string KeyPressedName { get; set; } = "";

        public string LogicalKey { get; set; } = "";

        public string KeyPressed { get; set; } = "";

        public int KeyCode { get; set; }

        public int KeyModifier { get; set; }

        public uint Time { get; set; }

        public StateType State { get; set; } = StateType.Unknown;

        public string DeviceName { get; set; } = "";

        public DeviceClassType DeviceClass { get; set; } = DeviceClassType.Keyboard;

        public bool IsShiftModifier() => false;

        public bool IsCtrlModifier() => false;

        public bool IsAltModifier() => false;
    }
}
