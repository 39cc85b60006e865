using System;
using System.Text.Json;

namespace Tizen.TV.Service.Settings
{
    /// <summary>
    /// Subscribes to blocked-menu changes for the given menu IDs and relays them as a .NET event.
    /// </summary>
    public class SettingsBlockedMenuEventHandler
    {
    	private const String logTag = "dotnet-settings-api";

        private string[] menuList;
        private BlockedMenuListChangedCallback BlockedMenuListChangedEventListener;

        public SettingsBlockedMenuEventHandler(string[] menuList)
        {
            // The list is handed to native code at subscription time; changing the array later has
            // no effect on the subscription.
            this.menuList = menuList;

            // Always true in a fresh instance, so every new handler subscribes with the native
            // service in its constructor.
            if (BlockedMenuListChangedHandlers == null)
            {
                Log.Info(logTag, "BlockedMenuListChangedHandlers is null");
                StartBlockedMenuListChangedOnEventListener();
            }
        }

        ~SettingsBlockedMenuEventHandler()
        {
            Log.Error(logTag, "Destructor");

            // The finalizer unsubscribes only if a native listener was ever created.
            if (BlockedMenuListChangedEventListener != null)
            {
                Log.Info(logTag, "BlockedMenuListChangedHandlers isn't null");
                StopBlockedMenuListChangedOnEventListener();
            }
        }

        private event EventHandler<SettingsBlockedMenuListEventArgs> BlockedMenuListChangedHandlers;
        public event EventHandler<SettingsBlockedMenuListEventArgs> BlockedMenuListChanged
        {
            add
            {
                if (!SettingsPrivilegeCheckUtil.IsAllowedStatic())
                {
                    throw new UnauthorizedAccessException("Required permission was not declared");
                }
                BlockedMenuListChangedHandlers += value;
            }
            remove
            {
                if (!SettingsPrivilegeCheckUtil.IsAllowedStatic())
                {
                    throw new UnauthorizedAccessException("Required permission was not declared");
                }
                BlockedMenuListChangedHandlers -= value;

                // Removing the last handler ends the native subscription; adding a handler
                // afterwards does not start it again.
                if (BlockedMenuListChangedHandlers == null)
                {
                    StopBlockedMenuListChangedOnEventListener();
                }
            }
        }

        private void StartBlockedMenuListChangedOnEventListener()
        {
            Log.Info(logTag, "StartBlockedMenuListChangedOnEventListener :");
            // The delegate is kept in a field so the garbage collector does not collect it while
            // native code holds it.
            BlockedMenuListChangedEventListener = (status, menuIDList) =>
            {
                SettingsBlockedMenuListEventArgs e = new SettingsBlockedMenuListEventArgs
                {
                    Status = (SettingsBlockedMenuListType)status,
                    MenuIDList = GetMenuIDList(menuIDList)
                };
                // Events are raised with a null sender.
                BlockedMenuListChangedHandlers?.Invoke(null, e);
            };

            Log.Info(logTag, "StartBlockedMenuListChangedOnEventListener22 :");
            Interop.SettingsAPI.CSharpSubscribeBlockedMenuListCallback(menuList, menuList.Length, BlockedMenuListChangedEventListener, IntPtr.Zero);
            Log.Info(logTag, "StartBlockedMenuListChangedOnEventListener33 :");
        }

        private void StopBlockedMenuListChangedOnEventListener()
        {
            Interop.SettingsAPI.CSharpUnsubscribeBlockedMenuListCallback(BlockedMenuListChangedEventListener);
        }

        /// <summary>
        /// Expects JSON with a "menuIDList" property and strips one '[' and one ']' from its text
        /// before splitting on ','. Example: ["a","b"] gives "a" and "b" with their quotes still
        /// on; an empty array gives one empty string. A missing property throws
        /// KeyNotFoundException.
        /// </summary>
        private string[] GetMenuIDList(string menuIDListJson)
        {

            Log.Info(logTag, "json : " + menuIDListJson);
            JsonDocument document = JsonDocument.Parse(menuIDListJson);
            JsonElement eleData = document.RootElement;
            Log.Info(logTag, "eleData : " + eleData.ToString());

            JsonElement proData = eleData.GetProperty("menuIDList");
            Log.Info(logTag, "proData : " + proData.ToString());
            Log.Info(logTag, "proData111: " + proData.ValueKind.ToString());
            string strmenuID = proData.ToString();
            Log.Info(logTag, "strmenuID : " + strmenuID);
            String strmenuID1 = strmenuID.Remove(strmenuID.LastIndexOf('['), 1);
            Log.Info(logTag, "strmenuID11 : " + strmenuID1);
            String strmenuID2 = strmenuID1.Remove(strmenuID1.LastIndexOf(']'), 1);
            Log.Info(logTag, "strmenuID22 : " + strmenuID2);
            String[] menuIDList = strmenuID2.Split(',');
            Log.Info(logTag, "Length : " + menuIDList.Length);

            for (int i = 0; i < menuIDList.Length; i++)
            {
                Log.Info(logTag, "menuIDList : " + menuIDList[i]);
            }

            document.Dispose();
            return menuIDList;
        }
	}
}
