/*
 * Carries one blocked-menu change; the setters are internal, so only this assembly fills them.
 */
using System;

namespace Tizen.TV.Service.Settings
{
	public class SettingsBlockedMenuListEventArgs : System.EventArgs
	{
		public SettingsBlockedMenuListType Status
		{
			get;
			internal set;
		}
		public string[] MenuIDList
		{
			get;
			internal set;
		}
	}
}
