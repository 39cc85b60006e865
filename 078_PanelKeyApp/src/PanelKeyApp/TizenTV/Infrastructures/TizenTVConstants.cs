namespace PanelKeyApp.TizenTV.Infrastructures
{
	/// <summary>
	/// Panel key command names and the key names they match; each Cmd constant and its unprefixed
	/// twin share the same string.
	/// </summary>
	public static class TizenTVConstants
	{
		public const string AppName = "PanelKeyApp";
        /// <summary>
        /// Launch command sent on power-on.
        /// </summary>
        public const string CmdStart = "start";         // start to power on
        /// <summary>
        /// Launch command for a panel key event.
        /// </summary>
        public const string CmdDefault = "default";     // pannel key event
        public const string CmdXF86PanelEnter = "XF86PanelEnter";   // Select button
        public const string CmdXF86PanelExit = "XF86PanelExit";     // Source button(exit TTS)
        public const string CmdXF86PanelUp = "XF86PanelUp";         // Up button
        public const string CmdXF86PanelDown = "XF86PanelDown";     // Down button
        public const string CmdXF86PanelMinus = "XF86PanelMinus";   // Minus button
        public const string CmdXF86PanelPlus = "XF86PanelPlus";     // Plus button
        public const string XF86PanelEnter = "XF86PanelEnter";      // Select button
        public const string XF86PanelExit = "XF86PanelExit";        // Source button(exit TTS)
        public const string XF86PanelUp = "XF86PanelUp";            // Up button
        public const string XF86PanelDown = "XF86PanelDown";        // Down button
        public const string XF86PanelMinus = "XF86PanelMinus";      // Minus button
        public const string XF86PanelPlus = "XF86PanelPlus";        // Plus button
	}
}
