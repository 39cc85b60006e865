/*
 * Declares the native callback signatures and the status values reported for blocked-menu changes.
 */
namespace Tizen.TV.Service.Settings
{
	public enum SettingsBlockedMenuListType
	{
		BLOCKED_MENU_ITEM_DISABLE,
		BLOCKED_MENU_ITEM_ENABLE
	}

	public delegate void BlockedMenuListChangedCallback(int status, string menuIDList);
	public delegate void OnCompleteGetItemVisibleAsync(bool result, string menuID);
	public delegate void OnCompleteGetItemPathEnableAsync(bool result, string menuID);


}
