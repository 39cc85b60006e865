/*
 * Builds a display model for one installed package. SetAppInfo copies the id, version, label and
 * path-derived area from the Tizen package. It takes API, info-link and description from XmlUtils
 * and the AOT type from ComUtils, then matches the id against ServerAdapter.Instance.AppInfoList
 * for the server version and background-update mode. Install state comes from the file system: a
 * background-install marker file wins, then the installing and uninstalling info files, otherwise
 * Installed. The parameterless constructor leaves package null, so UpdateAppInfo or the package
 * constructor must run before SetAppInfo or the Update methods.
 */
using System.IO;
using Tizen;

namespace AppInfoViewer
{
    public class DotNetApp
    {
        private Tizen.Applications.Package package;

        public string AppID {get; set;}
        public string AppVersion {get; set;}
        public string Title {get; set;}
        public string RunTitle {get; set;}
        public string ServerVersion {get; set;}
        public string InfoLinkVersion { get; set; }
        public string ApiVersion {get; set;}
        public string InstallArea {get; set;}
        public InstallStates InstallState {get; set;}
        public string AppType {get; set;}
        public AOTTypes AOTType {get; set;}
        public string Description {get; set;}
        public bool IsWASApp {get; set;}
        public bool IsTPKApp {get; set;}
        public string StoreID {get; set;}
        public bool IsNeedUpdate {get; set;}
        public bool IsUpdateCandidate {get; set;}
        public string BgUpdateMode {get; set;}

        private static readonly string APP_TYPE_DOTNET_INHOUSE = "dotnet-inhouse";

        public DotNetApp(Tizen.Applications.Package package)
        {
            this.package = package;
            SetAppInfo();
        }

        public DotNetApp() {}

        /// <summary>
        /// Each call resets the WAS, TPK and update-candidate flags and RunTitle, so callers must
        /// set them again after any refresh. A caller-supplied state other than Unknown is kept
        /// unless the background-install marker exists.
        /// </summary>
        public void SetAppInfo(InstallStates installState = InstallStates.Unknown)
        {
            AppID = package.Id;
            AppVersion = package.Version;
            Title = package.Label;
            InstallArea = GetInstallArea(package.RootPath);
            AppType = GetAppType();
            XmlUtils.ParseXmlApiInfo(package, out string apiVersion, out string infoLink, out string description);
            ApiVersion = apiVersion;
            InfoLinkVersion = infoLink;
            Description = description;
            IsWASApp = false;
            IsTPKApp = false;
            IsUpdateCandidate = false;
            RunTitle = "";
            AOTType = ComUtils.GetAOTType(package.Id);
            if (installState == InstallStates.Unknown) {
                InstallState = GetInstallState();
            } else {
                InstallState = GetInstallState(installState);
            }

            UpdateServerVersion();
            UpdateBgUpdateMode();
        }

        public void SetWASApp()
        {
            IsWASApp = true;
        }

        public void UpdateBgUpdateMode()
        {
            // Find returns null when no server record has this package id. The mode then becomes
            // the empty string, which the view treats as nothing to append.
            ServerData serverApp = ServerAdapter.Instance.AppInfoList.Find(x => x.PackageId == package.Id);
            if (serverApp == null) {
                this.BgUpdateMode = "";
                return;
            }
            this.BgUpdateMode = serverApp.BgUpdateMode;
        }

        public void UpdateServerVersion()
        {
            ServerData serverApp = ServerAdapter.Instance.AppInfoList.Find(x => x.PackageId == package.Id);
            // Unlike BgUpdateMode, ServerVersion is left unchanged when the server has no record,
            // so an earlier value survives a refresh.
            if (serverApp == null) {
                return;
            }
            bool needTag = !string.IsNullOrEmpty(serverApp.TargetGroupTag);
            // A non-empty target group tag appends '@': version 1.2.0 with a tag becomes '1.2.0@',
            // and without one stays '1.2.0'.
            this.ServerVersion = serverApp.Version + (needTag? "@": "");
        }

        public void UpdateAppInfo(Tizen.Applications.Package package, InstallStates installState)
        {
            this.package = package;
            SetAppInfo(installState);
        }

        /// <summary>
        /// With the default argument this sets the state to Unknown; it does not recompute it.
        /// </summary>
        public void UpdateInstallState(InstallStates installState = InstallStates.Unknown)
        {
            InstallState = installState;
        }

        /// <summary>
        /// Checks in priority order: the background-install marker beats the installing file, which
        /// beats the uninstalling file. If none matches, the result is Installed.
        /// </summary>
        public InstallStates GetInstallState()
        {
            if (IsBackgroundInstalled(AppID)) {
                return InstallStates.BGInstalled;
            }
            else if (IsInstalling(AppID)) {
                return InstallStates.Installing;
            }
            else if (IsUninstalling(AppID)) {
                return InstallStates.Uninstalling;
            }
            return InstallStates.Installed;
        }

        // Update Install State When app update is completed
        public InstallStates GetInstallState(InstallStates installState)
        {
            if (IsBackgroundInstalled(AppID)) {
                return InstallStates.BGInstalled;
            }

            return installState;
        }

        private string GetInstallArea(string rootPath)
        {
            // Both results carry a leading space (' RW' or ' RO'). A null root path counts as RO.
            if (rootPath != null && rootPath.StartsWith(ComDef.RW_APP_PATH)) {
                return " RW";
            }
            return " RO";
        }

        private bool IsBackgroundInstalled(string appID)
        {
            // With a null AppID there is no marker name to look for, so the result is false.
            if (AppID == null) {
                return false;
            }

            bool isBackgroundInstalled = false;
            DirectoryInfo d = new DirectoryInfo(ComDef.RW_APP_PATH);

            // Scans only the top level of the RW app directory for a file named by the prefix plus
            // the id. GetFiles throws if that directory does not exist.
            foreach (FileInfo file in d.GetFiles())
            {
                if (file.Name == ComDef.BACKGROUND_INSTALL_PREFIX + appID)
                {
                    isBackgroundInstalled = true;
                    break;
                }
            }
            return isBackgroundInstalled;
        }

        private bool IsInstalling(string appID)
        {
            if (!File.Exists(ComDef.INSTALLING_INFO_PATH))
            {
                return false;
            }
            string installingItem = File.ReadAllText(ComDef.INSTALLING_INFO_PATH);
            Log.Info(ComDef.LOG_TAG,"Installing : " + installingItem);
            // This compares the whole file, so it must hold exactly the id. A trailing newline or
            // a second id makes the result false.
            if (installingItem == appID)
            {
                return true;
            }
            return false;
        }

        private bool IsUninstalling(string appID)
        {
            if (!File.Exists(ComDef.UNINSTALLING_INFO_PATH))
            {
                return false;
            }
            string installingItem = File.ReadAllText(ComDef.UNINSTALLING_INFO_PATH);
            Log.Info(ComDef.LOG_TAG,"Uninstalling : " + installingItem);
            if (installingItem == appID)
            {
                return true;
            }
            return false;
        }

        private string GetAppType()
        {
            string getValue = "unknown";

            // Only the first application in the package sets the type, and 'dotnet-inhouse' is
            // shown as 'dotnet (*)'. A package with no applications stays 'unknown'.
            foreach (Tizen.Applications.ApplicationInfo app in package.GetApplications())
            {
                getValue = app.ApplicationType;
                if (getValue.Equals(APP_TYPE_DOTNET_INHOUSE))
                {
                    getValue = "dotnet (*)";
                }
                return getValue;
            }

            return getValue;
        }
    }
}
