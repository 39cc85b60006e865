// Stand-in for NUI's key event (Tizen.NUI.Key): the key's name and whether it went down or up.
namespace Tizen.NUI
{
    public class Key : BaseHandle
    {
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
