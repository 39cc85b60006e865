using System;

namespace Tizen.TV.DownloadableApplications
{
    /// <summary>
    /// DownloadableAppManager callback return value type. this struct include download app manage's information
    /// </summary>
    public class MgrAppInfo
    {
        private const string Tag = "DownloadableApplications";

        /// <summary>
        /// app_id
        /// </summary>
        public string StoreId { get; internal set; }

        /// <summary>
        /// app_icon
        /// </summary>
        public string AppIcon { get; internal set; }

        /// <summary>
        /// panel_icon
        /// </summary>
        public string AppPanelIcon { get; internal set; }

        /// <summary>
        /// firstscreen_icon
        /// </summary>
        public string FirstScreenIcon { get; internal set; }

        /// <summary>
        /// app_title
        /// </summary>
        public string Title { get; internal set; }

        /// <summary>
        /// app_version
        /// </summary>
        public string Version { get; internal set; }

        /// <summary>
        /// updated_date
        /// </summary>
        public string UpdateDate { get; set; }

        /// <summary>
        /// app_size
        /// </summary>
        public int Size { get; set; }

        /// <summary>
        /// app_featured
        /// </summary>
        public int Featured { get; set; }

        /// <summary>
        /// app_state
        /// </summary>
        public int State { get; set; }

        /// <summary>
        /// icon_colorpick
        /// </summary>
        public string IconClorPick { get; internal set; }

        /// <summary>
        /// font_colorpick
        /// </summary>
        public string FontClorPick { get; internal set; }

        /// <summary>
        /// display (type:integer, 1 : yes, 2: no)
        /// </summary>
        public int IsDisplay { get; set; }

        /// <summary>
        /// firstscreen_icon_dir
        /// </summary>
        public string FirstScreenIconDir { get; internal set; }

        /// <summary>
        /// hidden installed flag
        /// </summary>
        public bool IsHiddenInstall { get; internal set; }

        internal MgrAppInfo()
        {
            // The parameterless constructor enforces the privilege; the overload that copies
            // AppSyncListData does not check it.
            if (!Tizen.TV.Application.Utility.PrivilegeUtil.IsAllowedStatic("http://developer.quavilor.com/privilege/was.platform")) {
                throw new DownLoadableAppException("Only allowed for platform level privileged app");
            }
        }

        internal MgrAppInfo(global::Interop.AppSyncListData data)
        {
            // This marks each conversion from sync-list data in the debug log, which helps trace
            // how many entries were built.
            Log.Debug(Tag, "MgrAppInfo in");
            this.StoreId = data.app_id;
            this.AppIcon = data.app_icon;
            this.AppPanelIcon = data.panel_icon;
            this.FirstScreenIcon = data.firstscreen_icon;
            this.Title = data.app_title;
            this.Version = data.app_version;
            this.UpdateDate = data.updated_date;
            this.Size = data.app_size;
            this.Featured = data.app_featured;
            this.State = data.app_state;
            this.IconClorPick = data.icon_colorpick;
            this.FontClorPick = data.font_colorpick;
            // IsDisplay keeps the raw integer, with 1 for yes and 2 for no as stated above, so it
            // must not be tested as a zero or non-zero boolean.
            this.IsDisplay = data.display;
            this.FirstScreenIconDir = data.firstscreen_icon_dir;
            // Any non-zero native value counts as a hidden install.
            this.IsHiddenInstall = Convert.ToBoolean(data.is_hidden_install);
        }
    }
}
