/*
 * Loads a per-app setup preview plug-in and forwards calls to it by reflection. The constructor
 * looks up the installed app by store ID or app ID, and records the package root path only when
 * the app's metadata flag is "true". LoadSetupPreview then loads SetupPreview.dll from the
 * package's shared/res folder, creates its SetupPreview type and indexes the instance's public
 * methods by name. Each of the four public calls looks up one name from methodNames and invokes it
 * on that instance. If loading or the call fails, it logs the error and returns a fallback instead
 * of throwing.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    /// <summary>
    /// Class for providing SetupPreview APIs.
    /// This class provides APIs for a specific app.
    /// The app that wants to show SetupPreview should have the setup preview metadata.
    /// </summary>
    sealed internal class SetupPreviewHandler : ISetupPreview
    {
        /// <summary>
        /// The metadata check sets this to true, and the constructor then overwrites it with the
        /// result of LoadSetupPreview, so after construction it means the plug-in actually loaded.
        /// </summary>
        public bool HasSetupPreview { get; private set; } = false;

        private string storeId = null;
        private string metadataValue = null;
        private string setupPreviewPkgRootPath = null;

        private readonly string SETUP_PREVIEW_METADATA_KEY = @"http://developer.quavilor.com/tizen/metadata/support-fs-setup-preview";
        private readonly string SETUP_PREVIEW_TYPE = @"SetupPreview";

        /// <summary>
        /// The calls below index this list by position: 0 NeedToShowSetupPreview, 1 UIData, 2
        /// ActionData, 3 SetRefreshCallback. Reordering the list changes which plug-in method each
        /// call runs.
        /// </summary>
        private readonly List<string> methodNames = new List<string>() {"NeedToShowSetupPreview", "UIData", "ActionData", "SetRefreshCallback"};
        private Dictionary<string, MethodInfo> methods = null;
        private object realObject = null;

        /// <summary>
        /// Constructor of SetupPreviewHandler Class.
        /// </summary>
        /// <param name="id">represents the storeId of a designated Application</param>
        public SetupPreviewHandler(string id, WebAppSetup.WebAppType type)
        {
            using (CheckTime ct = new CheckTime(@"SetupPreviewHandler:" + id))
            {
                storeId = id;
                // The id is stored in storeId whichever type is given. With an unrecognised type
                // nothing is looked up, so HasSetupPreview stays false and loading is skipped.
                if(type == WebAppSetup.WebAppType.StoreId)
                {
                    CheckSetupPreviewMetadata(storeId);
                }
                else if ( type == WebAppSetup.WebAppType.AppId)
                {
                    CheckSetupPreviewMetadataByAppId(storeId);
                }
                else
                {
                    FSLogger.Exception( new Exception("Unknown type"));
                }
                // Runs after the metadata check because it depends on the metadataValue and root
                // path that the check sets.
                HasSetupPreview = LoadSetupPreview();
            }
        }

        // Release resource
        ~SetupPreviewHandler()
        {
            methods = null;
            realObject = null;
        }
        private void CheckSetupPreviewMetadataByAppId(string appid)
        {
            try
            {
                ApplicationInfo appInfo = Singleton<WebAppCommon>.GetInstance().GetInstalledApplication(appid);
                // Only the exact string "true" enables the preview. A missing app leaves
                // metadataValue null, and any exception from the lookup is logged and swallowed,
                // so the handler ends up without a preview.
                metadataValue = appInfo?.Metadata[SETUP_PREVIEW_METADATA_KEY];
                if (metadataValue == "true")
                {
                    HasSetupPreview = true;
                    FSLogger.DebugC(@"[%s1] includes [%s2]", appid, metadataValue);
                    setupPreviewPkgRootPath = PackageManagerAgent.GetInstance().Path(appInfo.PackageId);
                    FSLogger.DebugC(@"ROOT path: %s1", setupPreviewPkgRootPath);
                }
            }
            catch (Exception e)
            {
                FSLogger.DebugC(@"no data this service %s1: %s2", appid, e.Message);
            }
        }
        /// <summary>
        /// Check whether a designated app has the setup preview metadata
        /// </summary>
        /// <returns>bool</returns>
        private bool CheckSetupPreviewMetadata(string storeId)
        {
            try
            {
                ApplicationInfo appInfo = Singleton<WebAppCommon>.GetInstance().GetInstalledApplicationByStoreId(storeId);
                metadataValue = appInfo?.Metadata[SETUP_PREVIEW_METADATA_KEY];
                // Follows the same rules as the app ID lookup, and also returns true only when the
                // flag is set.
                if (metadataValue == "true")
                {
                    HasSetupPreview = true;
                    FSLogger.DebugC("[%s1] includes [%s2]", storeId, metadataValue);
                    setupPreviewPkgRootPath = PackageManagerAgent.GetInstance().Path(appInfo.PackageId);
                    FSLogger.DebugC("ROOT path: %s1", setupPreviewPkgRootPath);
                    return true;
                }
            }
            catch (Exception e)
            {
                FSLogger.DebugC("no data this service %s1: %s2", storeId, e.Message);
            }
            return false;
        }

        private bool LoadSetupPreview()
        {
            // All three must be set; the path check covers a package path lookup that returned
            // null or empty.
            if (!HasSetupPreview || string.IsNullOrEmpty(metadataValue) || string.IsNullOrEmpty(setupPreviewPkgRootPath))
            {
                FSLogger.DebugC("%s1 Invalid SetupPreview data, %s2, %s3, %s4", storeId, HasSetupPreview ? "T" : "F", metadataValue, setupPreviewPkgRootPath);
                return false;
            }

            try
            {
                string fullDLLPath = setupPreviewPkgRootPath + @"/shared/res/SetupPreview.dll";
                methods = new Dictionary<string, MethodInfo>();

                // Create new instance and Run Code directly
                realObject = AssemblyLoader.CreateByName(fullDLLPath, SETUP_PREVIEW_TYPE);

                // GetMethods returns public methods, including inherited ones, and they are keyed
                // here by plain name. Two methods with the same name make Add throw, and the catch
                // turns that into a failed load with no methods.
                foreach (MethodInfo methodInfo in realObject.GetType().GetMethods())
                {
                    methods.Add(methodInfo.Name, methodInfo);
                }
                return true;

            }
            catch (Exception e)
            {
                // Clearing both fields sends every later call into the methods == null branch.
                FSLogger.ErrorC("Exception  %s1: %s2", storeId, e.Message);
                methods = null;
                realObject = null;
            }
            return false;
        }

        public bool NeedToShowSetupPreview()
        {
            bool ret = false;
            try
            {
                // Throwing here routes the not-loaded case into the same catch, so the result
                // stays false.
                if (methods == null)
                {
                    throw new NullReferenceException("  " + storeId + " no method info");
                }
                FSLogger.DebugC("%s1", methodNames[0]);
                ret = (bool)methods[methodNames[0]].Invoke(realObject, null);
                FSLogger.DebugC("Result: %s1  [%s2]", storeId, ret ? "T" : "F");
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("MESSAGE  %s1:%s2", storeId, e.Message);
            }
            return ret;
        }


        public void UIData(out Dictionary<string, string> uiData)
        {
            try
            {
                if (methods == null)
                {
                    throw new NullReferenceException("no method info");
                }
                // The plug-in method takes one out parameter, and reflection writes its value back
                // into @params[0], which is read after the call. On failure the caller receives an
                // empty dictionary rather than null.
                object[] @params = new object[1];
                methods[methodNames[1]].Invoke(realObject, @params);
                uiData = (Dictionary<string, string>)@params[0];
                foreach (KeyValuePair<string, string> item in uiData)
                {
                    FSLogger.DebugC("  [%s1 : %s2]", item.Key, item.Value);
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
                uiData = new Dictionary<string, string>();
            }
        }

        public void ActionData(out string actionType, out string application, out Dictionary<string, string> payload)
        {
            try
            {
                if (methods == null)
                {
                    throw new NullReferenceException("no method info");
                }
                // The plug-in fills three out slots in order: action type, application to launch
                // and payload. Unlike UIData, a failure yields null for all three.
                object[] @params = new object[3];
                methods[methodNames[2]].Invoke(realObject, @params);

                actionType = (string)@params[0];
                application = (string)@params[1];
                payload = (Dictionary<string, string>)@params[2];

                FSLogger.DebugC("  ActionType: [%s1]", actionType);
                FSLogger.DebugC("  Application to Launch: [%s1]", application);
                foreach (KeyValuePair<string, string> item in payload)
                {
                    FSLogger.DebugC("  [%s1 : %s2]", item.Key, item.Value);
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
                actionType = null;
                application = null;
                payload = null;
            }
        }

        public void SetRefreshCallback(Action callback)
        {
            try
            {
                if (methods == null)
                {
                    throw new NullReferenceException("no method info");
                }
                FSLogger.DebugC("");
                // The host callback is handed to the plug-in as its single argument. Failures are
                // only logged, so the caller cannot tell whether the callback was registered.
                object[] @params = new object[]
                {
                    callback
                };
                methods[methodNames[3]].Invoke(realObject, @params);
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
        }
    }
}
