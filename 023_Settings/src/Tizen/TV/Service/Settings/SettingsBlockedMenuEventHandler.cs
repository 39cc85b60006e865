/*
 * Turns native blocked-menu notifications for a fixed set of menu IDs into a .NET event. While
 * subscribed, each instance has one native callback. It casts the raw status to
 * SettingsBlockedMenuListType, parses the JSON menu list into a string array, and raises
 * BlockedMenuListChanged. The subscription starts in the constructor. It stops when the last
 * handler is removed or the object is finalized, and restarts when a handler is added while none
 * is active.
 */
using System;
using System.Text.Json;

namespace Tizen.TV.Service.Settings
{
    public class SettingsBlockedMenuEventHandler
    {
    	private const String logTag = "dotnet-settings-api";

        /// <summary>
        /// Kept so the same IDs can be sent again whenever the subscription restarts.
        /// </summary>
        private string[] menuList;
        /// <summary>
        /// Holds the delegate native code calls, keeping it reachable while subscribed; null means
        /// no native subscription is active.
        /// </summary>
        private BlockedMenuListChangedCallback BlockedMenuListChangedEventListener;

        /// <summary>
        /// A new instance has no handlers yet, so this null check always passes and the constructor
        /// subscribes at once. A null menuList throws when its Length is read during that
        /// subscription.
        /// </summary>
        public SettingsBlockedMenuEventHandler(string[] menuList)
        {
            this.menuList = menuList;

            if (BlockedMenuListChangedHandlers == null)
            {
                Log.Info(logTag, "BlockedMenuListChangedHandlers is null");
                StartBlockedMenuListChangedOnEventListener();
            }
        }

        /// <summary>
        /// Runs on the finalizer thread. It unsubscribes only if a listener is still set; once the
        /// last handler has been removed, the field is null and nothing happens.
        /// </summary>
        ~SettingsBlockedMenuEventHandler()
        {
            Log.Error(logTag, "Destructor");

            if (BlockedMenuListChangedEventListener != null)
            {
                Log.Info(logTag, "BlockedMenuListChangedHandlers isn't null");
                StopBlockedMenuListChangedOnEventListener();
            }
        }

        private event EventHandler<SettingsBlockedMenuListEventArgs> BlockedMenuListChangedHandlers;
        /// <summary>
        /// Both accessors check the privilege before touching the handler list.
        /// </summary>
        public event EventHandler<SettingsBlockedMenuListEventArgs> BlockedMenuListChanged
        {
            add
            {
                if (!SettingsPrivilegeCheckUtil.IsAllowedStatic())
                {
                    throw new UnauthorizedAccessException("Required permission was not declared");
                }
                BlockedMenuListChangedHandlers += value;
                // Restarts the native subscription only when it was stopped, so further handlers
                // share the one callback.
                if (BlockedMenuListChangedEventListener == null)
                {
                    StartBlockedMenuListChangedOnEventListener();
                }
            }
            remove
            {
                if (!SettingsPrivilegeCheckUtil.IsAllowedStatic())
                {
                    throw new UnauthorizedAccessException("Required permission was not declared");
                }
                BlockedMenuListChangedHandlers -= value;

                // Removing the last handler ends the native subscription; adding a handler
                // afterwards starts it again.
                if (BlockedMenuListChangedHandlers == null)
                {
                    StopBlockedMenuListChangedOnEventListener();
                    BlockedMenuListChangedEventListener = null;
                }
            }
        }

        private void StartBlockedMenuListChangedOnEventListener()
        {
            Log.Info(logTag, "StartBlockedMenuListChangedOnEventListener :");
            // A new delegate is created on each start, so the field always holds the one native
            // code currently knows.
            BlockedMenuListChangedEventListener = (status, menuIDList) =>
            {
                // The int status maps to the enum by value: 0 is BLOCKED_MENU_ITEM_DISABLE and 1
                // is BLOCKED_MENU_ITEM_ENABLE. Parse errors from GetMenuIDList propagate out of
                // this callback.
                SettingsBlockedMenuListEventArgs e = new SettingsBlockedMenuListEventArgs
                {
                    Status = (SettingsBlockedMenuListType)status,
                    MenuIDList = GetMenuIDList(menuIDList)
                };
                // Handlers receive a null sender and run on the thread native code calls back on;
                // if no handlers remain, nothing is raised.
                BlockedMenuListChangedHandlers?.Invoke(null, e);
            };

            Log.Info(logTag, "StartBlockedMenuListChangedOnEventListener22 :");
            // Passes the stored ID list and its length together with the new delegate; the int
            // result is not checked.
            Interop.SettingsAPI.CSharpSubscribeBlockedMenuListCallback(menuList, menuList.Length, BlockedMenuListChangedEventListener, IntPtr.Zero);
            Log.Info(logTag, "StartBlockedMenuListChangedOnEventListener33 :");
        }

        private void StopBlockedMenuListChangedOnEventListener()
        {
            // Passes the current field value so native code gets the same delegate that was
            // subscribed.
            Interop.SettingsAPI.CSharpUnsubscribeBlockedMenuListCallback(BlockedMenuListChangedEventListener);
        }

        /// <summary>
        /// Expects JSON with a "menuIDList" property holding an array and returns its elements
        /// as strings. Example: ["a","b"] gives "a" and "b"; an empty array gives an empty
        /// array. A missing property throws KeyNotFoundException.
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
            // GetArrayLength throws InvalidOperationException if "menuIDList" is not an array.
            String[] menuIDList = new String[proData.GetArrayLength()];
            int idx = 0;
            foreach (JsonElement item in proData.EnumerateArray())
            {
                menuIDList[idx++] = item.ToString();
            }
            Log.Info(logTag, "Length : " + menuIDList.Length);

            for (int i = 0; i < menuIDList.Length; i++)
            {
                Log.Info(logTag, "menuIDList : " + menuIDList[i]);
            }

            // Releases the document's pooled buffers; the strings already copied into menuIDList
            // stay valid.
            document.Dispose();
            return menuIDList;
        }
	}
}
