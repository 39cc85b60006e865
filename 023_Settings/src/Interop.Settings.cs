/*
 * Declares the P/Invoke entry points into the native settings library that Settings and
 * SettingsBlockedMenuEventHandler call. Each method binds by EntryPoint to a native export of the
 * same name and uses default marshaling. Native code may call back later through the delegate
 * parameters. The marshaled function pointer is only valid while the managed delegate stays
 * reachable, so callers must keep each delegate referenced until native code stops using it.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

using Tizen.TV.Service.Settings;

internal static class Interop
{
    internal static class Libraries
    {
        /// <summary>
        /// Shared library name that every import below resolves against; changing it redirects all
        /// entry points at once.
        /// </summary>
        public const string SettingsAPI = "libsettings-api.so";
    }

    internal static class SettingsAPI
    {
        /// <summary>
        /// Registers cb for changes to the listed menu IDs. size is passed separately from the
        /// array; the caller passes menuIDList.Length. data is handed to native code as is, and the
        /// caller here passes IntPtr.Zero.
        /// </summary>
        [DllImport(Libraries.SettingsAPI, EntryPoint = "CSharpSubscribeBlockedMenuListCallback")]
        internal static extern int CSharpSubscribeBlockedMenuListCallback(string[] menuIDList, int size, BlockedMenuListChangedCallback cb, IntPtr data);

        /// <summary>
        /// Takes the same delegate instance that was subscribed, so the caller must keep and pass
        /// back that exact object.
        /// </summary>
        [DllImport(Libraries.SettingsAPI, EntryPoint = "CSharpUnsubscribeBlockedMenuListCallback")]
        internal static extern int CSharpUnsubscribeBlockedMenuListCallback(BlockedMenuListChangedCallback cb);
		
        /// <summary>
        /// Returns right after handing the request to native code; the answer arrives through cb.
        /// That is why the caller keeps cb referenced until it runs.
        /// </summary>
        [DllImport(Libraries.SettingsAPI, EntryPoint = "CSharpGetItemVisibleAsync")]
        internal static extern bool CSharpGetItemVisibleAsync(string menuID, OnCompleteGetItemVisibleAsync cb, IntPtr data);

        [DllImport(Libraries.SettingsAPI, EntryPoint = "CSharpGetItemPathEnableAsync")]
        internal static extern bool CSharpGetItemPathEnableAsync(string menuID, OnCompleteGetItemPathEnableAsync cb, IntPtr data);

        /// <summary>
        /// Native code writes into the builder's buffer, bounded by the capacity the caller gives
        /// it, and the marshaler copies the text back into itemList.
        /// </summary>
        [DllImport(Libraries.SettingsAPI, EntryPoint = "CSharpGetItemDataList")]
        internal static extern bool CSharpGetItemDataList(string menuID, StringBuilder itemList);

        /// <summary>
        /// The returned bool and the out bool are separate: one is the call's result, the other the
        /// queried state.
        /// </summary>
        [DllImport(Libraries.SettingsAPI, EntryPoint = "CSharpGetItemDataListEnable")]
        internal static extern bool CSharpGetItemDataListEnable(string menuID, string value, out bool bEnable);

        [DllImport(Libraries.SettingsAPI, EntryPoint = "CSharpGetItemDataListVisible")]
        internal static extern bool CSharpGetItemDataListVisible(string menuID, string value, out bool bVisible);

        [DllImport(Libraries.SettingsAPI, EntryPoint = "CSharpSetItemValue")]
        internal static extern bool CSharpSetItemValue(string menuID, string value);

        /// <summary>
        /// Both out strings are produced by the default marshaler from native string pointers.
        /// </summary>
        [DllImport(Libraries.SettingsAPI, EntryPoint = "CSharpGetItemValue")]
        internal static extern bool CSharpGetItemValue(string menuID, out string valueName,out string value);
		
		
        [DllImport(Libraries.SettingsAPI, EntryPoint = "CSharpDisableItem")]
        internal static extern void CSharpDisableItem(string menuID, string appName);

        [DllImport(Libraries.SettingsAPI, EntryPoint = "CSharpEnableItem")]
        internal static extern void CSharpEnableItem(string menuID, string appName);

        /// <summary>
        /// nLenght is sent alongside the array as its count; the caller forwards its own count
        /// unchanged.
        /// </summary>
        [DllImport(Libraries.SettingsAPI, EntryPoint = "CSharpDisableItemsByList")]
        internal static extern void CSharpDisableItemsByList(string[] menuID, int nLenght, string appName);

        [DllImport(Libraries.SettingsAPI, EntryPoint = "CSharpRemoveDisabledItemsByAppname")]
        internal static extern void CSharpRemoveDisabledItemsByAppname(string appName);

        /// <summary>
        /// Fills itemList the same way as CSharpGetItemDataList but returns nothing, so the caller
        /// gets no success flag.
        /// </summary>
        [DllImport(Libraries.SettingsAPI, EntryPoint = "CSharpGetDisabledItemsList")]
        internal static extern void CSharpGetDisabledItemsList(StringBuilder itemList);


        [DllImport(Libraries.SettingsAPI, EntryPoint = "CSharpIsItemEnabled")]
        internal static extern bool CSharpIsItemEnabled(string menuID);

        [DllImport(Libraries.SettingsAPI, EntryPoint = "CSharpGetItemEnable")]
        internal static extern bool CSharpGetItemEnable(string menuID, out bool bItemEnable);

        [DllImport(Libraries.SettingsAPI, EntryPoint = "CSharpGetItemPathEnable")]
        internal static extern bool CSharpGetItemPathEnable(string menuID, out bool bItemEnable);

        [DllImport(Libraries.SettingsAPI, EntryPoint = "CSharpGetItemVisible")]
        internal static extern bool CSharpGetItemVisible(string menuID, out bool bItemVisible);

        [DllImport(Libraries.SettingsAPI, EntryPoint = "CSharpGetItemPathVisible")]
        internal static extern bool CSharpGetItemPathVisible(string menuID, out bool bItemVisible);


        /// <summary>
        /// Takes no arguments; its bool result is passed back to the caller unchanged.
        /// </summary>
        [DllImport(Libraries.SettingsAPI, EntryPoint = "CSharpFlagServiceReady")]
        internal static extern bool CSharpFlagServiceReady();

    }
}
