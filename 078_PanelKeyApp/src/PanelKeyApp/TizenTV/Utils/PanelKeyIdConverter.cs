/*
 * Maps a physical panel button, given either by key name or by numeric key code, to a logical
 * PanelKeyId, turning the direction keys to match how the screen is rotated. Each TryConvert
 * overload first asks the system info manager whether the device is a game screen monitor or a
 * smart monitor. Only then does it read the rotation and pick one of four parallel tables; on any
 * other device it uses the unrotated table. The name tables and the code tables hold the same six
 * entries in the same arrangement, so both overloads give the same answer for the same button.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Application.Window;
using static PanelKeyApp.Core.Shared.PanelKeyId;
using PanelKeyApp.Core.Infrastructures;
using PanelKeyApp.Core.Shared;

namespace PanelKeyApp.TizenTV.Utils
{
    public class PanelKeyIdConverter
    {
        private static readonly Dictionary<string, PanelKeyId> PanelKeyNameToIdDictionary = new Dictionary<string, PanelKeyId>
        {
            { "XF86PanelDown", Down },
            { "XF86PanelUp", Up },
            { "XF86PanelMinus", Left },
            { "XF86PanelPlus", Right },
            { "XF86PanelEnter", Enter },
            { "XF86PanelExit", Exit }
        };
        /// <summary>
        /// The directions of the unrotated table turned a quarter step, so Down becomes Left and
        /// Minus becomes Up. Enter and Exit map to themselves in every table, so only the four
        /// direction keys change with rotation.
        /// </summary>
        private static readonly Dictionary<string, PanelKeyId> PanelKeyNameToIdDictionary90CW = new Dictionary<string, PanelKeyId>
        {
            { "XF86PanelDown", Left },
            { "XF86PanelUp", Right },
            { "XF86PanelMinus", Up },
            { "XF86PanelPlus", Down },
            { "XF86PanelEnter", Enter },
            { "XF86PanelExit", Exit }
        };
        /// <summary>
        /// Every direction is reversed here: Down gives Up and Plus gives Left.
        /// </summary>
        private static readonly Dictionary<string, PanelKeyId> PanelKeyNameToIdDictionary180CW = new Dictionary<string, PanelKeyId>
        {
            { "XF86PanelDown", Up },
            { "XF86PanelUp", Down },
            { "XF86PanelMinus", Right },
            { "XF86PanelPlus", Left },
            { "XF86PanelEnter", Enter },
            { "XF86PanelExit", Exit }
        };
        private static readonly Dictionary<string, PanelKeyId> PanelKeyNameToIdDictionary270CW = new Dictionary<string, PanelKeyId>
        {
            { "XF86PanelDown", Right },
            { "XF86PanelUp", Left },
            { "XF86PanelMinus", Down },
            { "XF86PanelPlus", Up },
            { "XF86PanelEnter", Enter },
            { "XF86PanelExit", Exit }
        };

        private static readonly Dictionary<uint, PanelKeyId> PanelKeyCodeToIdDictionary = new Dictionary<uint, PanelKeyId>
        {
            { KeyCode.KeyPanelDown, Down },
            { KeyCode.KeyPanelUp, Up },
            { KeyCode.KeyPanelMinus, Left },
            { KeyCode.KeyPanelPlus, Right },
            { KeyCode.KeyPanelEnter, Enter },
            { KeyCode.KeyPanelExit, Exit }
        };
        /// <summary>
        /// Code-keyed twin of the 90CW name table. The two must be edited together, or name and
        /// code lookups will disagree.
        /// </summary>
        private static readonly Dictionary<uint, PanelKeyId> PanelKeyCodeToIdDictionary90CW = new Dictionary<uint, PanelKeyId>
        {
            { KeyCode.KeyPanelDown, Left },
            { KeyCode.KeyPanelUp, Right },
            { KeyCode.KeyPanelMinus, Up },
            { KeyCode.KeyPanelPlus, Down },
            { KeyCode.KeyPanelEnter, Enter },
            { KeyCode.KeyPanelExit, Exit }
        };
        private static readonly Dictionary<uint, PanelKeyId> PanelKeyCodeToIdDictionary180CW = new Dictionary<uint, PanelKeyId>
        {
            { KeyCode.KeyPanelDown, Up },
            { KeyCode.KeyPanelUp, Down },
            { KeyCode.KeyPanelMinus, Right },
            { KeyCode.KeyPanelPlus, Left },
            { KeyCode.KeyPanelEnter, Enter },
            { KeyCode.KeyPanelExit, Exit }
        };
        private static readonly Dictionary<uint, PanelKeyId> PanelKeyCodeToIdDictionary270CW = new Dictionary<uint, PanelKeyId>
        {
            { KeyCode.KeyPanelDown, Right },
            { KeyCode.KeyPanelUp, Left },
            { KeyCode.KeyPanelMinus, Down },
            { KeyCode.KeyPanelPlus, Up },
            { KeyCode.KeyPanelEnter, Enter },
            { KeyCode.KeyPanelExit, Exit }
        };

        public PanelKeyIdConverter(ISystemInfoManager SysMgr)
        {
            _sysMgr = SysMgr;
        }

        /// <summary>
        /// Static, so every converter instance reads the manager passed to the constructor that ran
        /// last.
        /// </summary>
        static ISystemInfoManager _sysMgr;

        public bool TryConvert(string name, out PanelKeyId keyId)
        {
            // Only these two kinds of device look at rotation; any other device skips the rotation
            // query entirely.
            if(_sysMgr.IsGameScreenMonitor() == true || _sysMgr.IsSmartMonitor() == true)
            {
                var monitor = _sysMgr.GetScreenRotationDegree();
                
                // Left uses the unrotated table, Down uses 90CW, Right uses 180CW and Up uses
                // 270CW. For example, with rotation Down the name "XF86PanelMinus" is found in the
                // 90CW table, so the method yields Up and returns true.
                switch (monitor)
                {
                    case (ScreenRotationDegree.Left):
                        return PanelKeyNameToIdDictionary.TryGetValue(name, out keyId);
                    case (ScreenRotationDegree.Down):
                        return PanelKeyNameToIdDictionary90CW.TryGetValue(name, out keyId);
                    case (ScreenRotationDegree.Right):
                        return PanelKeyNameToIdDictionary180CW.TryGetValue(name, out keyId);
                    case (ScreenRotationDegree.Up):
                        return PanelKeyNameToIdDictionary270CW.TryGetValue(name, out keyId);
                    default:
                        // Any other rotation value throws instead of returning false, and the
                        // value's text becomes the exception's parameter name.
                        throw new ArgumentOutOfRangeException($"{monitor}");
                }
            }
            // A name missing from the table returns false and leaves keyId at the default
            // PanelKeyId.
            return PanelKeyNameToIdDictionary.TryGetValue(name, out keyId);
        }

        /// <summary>
        /// Same flow as the name overload, but keyed by the numeric codes from KeyCode.
        /// </summary>
        public bool TryConvert(uint keyCode, out PanelKeyId keyId)
        {
            // This device check matches the one in the name overload, and the two must change
            // together.
            if (_sysMgr.IsGameScreenMonitor() == true || _sysMgr.IsSmartMonitor() == true)
            {
                var monitor = _sysMgr.GetScreenRotationDegree();

                switch (monitor)
                {
                    case ScreenRotationDegree.Left:
                        return PanelKeyCodeToIdDictionary.TryGetValue(keyCode, out keyId);
                    case ScreenRotationDegree.Down:
                        return PanelKeyCodeToIdDictionary90CW.TryGetValue(keyCode, out keyId);
                    case ScreenRotationDegree.Right:
                        return PanelKeyCodeToIdDictionary180CW.TryGetValue(keyCode, out keyId);
                    case ScreenRotationDegree.Up:
                        return PanelKeyCodeToIdDictionary270CW.TryGetValue(keyCode, out keyId);
                    default:
                        throw new ArgumentOutOfRangeException($"{monitor}");
                }
            }
            return PanelKeyCodeToIdDictionary.TryGetValue(keyCode, out keyId);
        }
    }
}
