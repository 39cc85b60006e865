/*
 * Keeps setup-preview state for each web app, keyed by instance id or store id, with each entry
 * holding a SetupPreviewHandler plus cached UI and action data. WebAppSetupByInstanceID creates an
 * entry and handler on first use, registers a refresh callback that forwards to
 * WebAppCommon.OnChangedSetupPreivew, and returns whether the preview should show.
 * WebAppSetupPreviewData then fetches the UI data and, when there is a button text, the action
 * data, caching both in the entry. WebAppSetupActionData only reads that cache, so it returns
 * values only after preview data has been fetched. When a Tpk package finishes installing or
 * updating, a fresh handler is built under its store id, and all access to the shared map is
 * serialized by one lock.
 */
using System;
using System.Collections.Generic;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    internal class WebAppSetup : Singleton<WebAppSetup>
    {
        private WebAppSetup()
        {
            // One delegate instance is kept in a field and attached to both events, so the
            // finalizer can detach that same instance.
            packageEventHandler = new EventHandler<PackageManagerEventArgs>(sm_CbProgessChanged);
            PackageManager.InstallProgressChanged += packageEventHandler;
            PackageManager.UpdateProgressChanged += packageEventHandler;
        }

        /// <summary>
        /// Detaches the shared handler from both static PackageManager events.
        /// </summary>
        ~WebAppSetup()
        {
            PackageManager.InstallProgressChanged -= packageEventHandler;
            PackageManager.UpdateProgressChanged -= packageEventHandler;
            packageEventHandler = null;
        }

        public enum WebAppType
        {
            StoreId,
            AppId,
        }

        /// <summary>
        /// Cached state for one app: needToShow is re-read from the handler on each query, and
        /// uiData and the three action fields are filled by WebAppSetupPreviewData.
        /// </summary>
        private class WebAppSetupInfo
        {
            public bool needToShow = false;
            public Dictionary<string, string> uiData = null;
            public string actionType = null;
            public string application = null;
            public Dictionary<string, string> payload = null;

            public SetupPreviewHandler handler = null;
        }

        private EventHandler<PackageManagerEventArgs> packageEventHandler = null;

        /// <summary>
        /// Instance ids from WebAppSetupByInstanceID and store ids from package events share this
        /// one map.
        /// </summary>
        private Dictionary<string, WebAppSetupInfo> info = new Dictionary<string, WebAppSetupInfo>();

        /// <summary>
        /// Guards every read and write of info, which is reached from callers and from package
        /// event callbacks.
        /// </summary>
        private readonly object autolock = new object();

        /// <summary>
        /// Asks the handler again on each call instead of using the cached needToShow; an id with
        /// no entry gives false.
        /// </summary>
        public bool NeedToShowSetupPreviewByInstanceId(string instanceId)
        {
            lock (autolock)
            {
                if (info.ContainsKey(instanceId))
                {
                    info[instanceId].needToShow = info[instanceId].handler.NeedToShowSetupPreview();
                    if (info[instanceId].needToShow)
                    {
                        FSLogger.DebugC("instanceId:%s1 true", instanceId);
                        return true;
                    }
                    else
                    {
                        FSLogger.DebugC("instanceId:%s1 false", instanceId);
                        return false;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Returns false for a null or empty id. For a known id it asks the handler again only when
        /// the handler exists and has a setup preview, otherwise it returns false without
        /// rebuilding the entry.
        /// </summary>
        public bool WebAppSetupByInstanceID(string instanceId, WebAppType type)
        {
            if (string.IsNullOrEmpty(instanceId))
            {
                return false;
            }

            FSLogger.DebugC("SetupPreviewHandler:%s1", instanceId);

            lock (autolock)
            {
                if (info.ContainsKey(instanceId))
                {
                    FSLogger.DebugC("contains key");
                    if (info[instanceId].handler != null && info[instanceId].handler.HasSetupPreview)
                    {
                        info[instanceId].needToShow = info[instanceId].handler.NeedToShowSetupPreview();
                        FSLogger.DebugC("showSetupPreivew:%s1", info[instanceId].needToShow ? "T" : "F");
                        return info[instanceId].needToShow;
                    }

                    return false;
                }

                FSLogger.DebugC("Add Info");

                // The entry is stored before HasSetupPreview is checked, so an app without a
                // preview stays remembered and later calls take the known-id branch and return
                // false.
                info[instanceId] = new WebAppSetupInfo();
                info[instanceId].handler = new SetupPreviewHandler(instanceId, type);

                FSLogger.DebugC("InstanceID:%s1, HasSetuppreview:%s2", instanceId, info[instanceId].handler.HasSetupPreview ?"T" : "F");

                if (!info[instanceId].handler.HasSetupPreview)
                {
                    return false;
                }
                // The lambda captures instanceId, so each change notification names the app whose
                // handler raised it.
                info[instanceId].handler.SetRefreshCallback(() =>
                {
                    FSLogger.DebugC("Refresh Callback is called!!!! (%s1)", instanceId);
                    Singleton<WebAppCommon>.GetInstance().OnChangedSetupPreivew(instanceId);
                });
                info[instanceId].needToShow = info[instanceId].handler.NeedToShowSetupPreview();
                FSLogger.DebugC("needToShowSetupPreivew:%s1", info[instanceId].needToShow ? "T" : "F");

                return info[instanceId].needToShow;
            }
        }

        /// <summary>
        /// Returns null for an empty id, an unknown id, or any exception from the handler, and
        /// otherwise returns a new map built from the handler's UI data.
        /// </summary>
        public Dictionary<string, string> WebAppSetupPreviewData(string instanceId)
        {
            lock (autolock)
            {
                FSLogger.DebugC("instanceId:%s1", instanceId);

                if (string.IsNullOrEmpty(instanceId))
                {
                    FSLogger.DebugC("instanceId is null");
                    return null;
                }
                if (info.ContainsKey(instanceId))
                {
                    try
                    {
                        // Overwrites the entry's cached uiData, which WebAppSetupActionData later
                        // checks for BUTTON_TEXT.
                        info[instanceId].handler.UIData(out info[instanceId].uiData);
                        if (info[instanceId].uiData == null)
                        {
                            // Thrown only to reach the catch below, so a null result from the
                            // handler ends in a null return.
                            throw new Exception("dll uidata is null!!");
                        }
                        string title;
                        info[instanceId].uiData.TryGetValue("TITLE", out title);
                        string subtitle;
                        info[instanceId].uiData.TryGetValue("SUBTITLE", out subtitle);
                        string buttonText;
                        info[instanceId].uiData.TryGetValue("BUTTON_TEXT", out buttonText);
                        string iconPath;
                        info[instanceId].uiData.TryGetValue("ICON_PATH", out iconPath);

                        FSLogger.DebugC("TITLE        : %s1", title);
                        FSLogger.DebugC("SUBTITLE     : %s1", subtitle);
                        FSLogger.DebugC("BUTTON_TEXT  : %s1", buttonText);
                        FSLogger.DebugC("ICON_PATH    : %s1", iconPath);

                        Dictionary<string, string> Data = new Dictionary<string, string>();
                        // Title and subtitle are always added, with null values when their keys
                        // are missing, while the button and icon keys are added only when
                        // non-empty.
                        Data.Add("title", title);
                        Data.Add("subtitle", subtitle);
                        // Action data is fetched and cached only when there is a button; for
                        // example, UI data {TITLE: A, BUTTON_TEXT: Go} yields {title: A, subtitle:
                        // null, btn_text: Go} and fills the action fields.
                        if (!string.IsNullOrEmpty(buttonText))
                        {
                            info[instanceId].handler.ActionData(out info[instanceId].actionType, out info[instanceId].application, out info[instanceId].payload);
                            Data.Add("btn_text", buttonText);
                        }
                        if (!string.IsNullOrEmpty(iconPath))
                        {
                            Data.Add("bg_icon", iconPath);
                        }

                        return Data;
                    }
                    catch (Exception e)
                    {
                        FSLogger.DebugC("Exception :%s1", e.Message);
                    }
                    return null;
                }
                return null;
            }
        }

        /// <summary>
        /// The outputs stay "", "" and null for an empty id, an unknown id, or cached UI data
        /// without BUTTON_TEXT, which is the case before WebAppSetupPreviewData has run.
        /// </summary>
        public void WebAppSetupActionData(string instanceId, out string actionType, out string application, out Dictionary<string, string> payload)
        {
            actionType = "";
            application = "";
            payload = null;

            if (string.IsNullOrEmpty(instanceId))
            {
                return;
            }

            lock (autolock)
            {

                if (info.ContainsKey(instanceId))
                {
                    if (info[instanceId].uiData == null || !info[instanceId].uiData.ContainsKey("BUTTON_TEXT"))
                    {
                        return;
                    }
                    actionType = info[instanceId].actionType;
                    application = info[instanceId].application;
                    payload = info[instanceId].payload;
                    FSLogger.DebugC("actionType:%s1, application:%s2, payload:%s3", actionType, application, payload?.ToString());
                }
            }
        }

        /// <summary>
        /// Serves both install and update progress; only Tpk packages that reach the Completed
        /// state are acted on.
        /// </summary>
        private void sm_CbProgessChanged(object sender, PackageManagerEventArgs e)
        {
            try
            {

                if (e.PackageType != PackageType.Tpk)
                {
                    return;
                }

                if (e.State == PackageEventState.Completed)
                {
                    FSLogger.DebugC("%s1 installed", e.PackageId);

                    string storeId = "";
                    // Maps the package id to a store id; an empty result means no store id was
                    // found and nothing is changed.
                    Singleton<WebAppCommon>.GetInstance().GetStoredId(e.PackageId, ref storeId);

                    FSLogger.DebugC("%s1 - storeId : [%s2]", e.PackageId, storeId);
                    if (!string.IsNullOrEmpty(storeId))
                    {
                        lock (autolock)
                        {
                            // An existing entry is kept, so its cached UI and action data survive
                            // while its handler is replaced with a new one keyed by store id.
                            if (!info.ContainsKey(storeId))
                            {
                                info[storeId] = new WebAppSetupInfo();
                            }
                            info[storeId].handler = new SetupPreviewHandler(storeId, WebAppType.StoreId);
                            info[storeId].handler.SetRefreshCallback(() =>
                            {
                                FSLogger.DebugC("Refresh Callback is called!!!! (%s1)", storeId);
                                Singleton<WebAppCommon>.GetInstance().OnChangedSetupPreivew(storeId);
                            });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so a failure here does not leave the
                // package event callback.
                FSLogger.Error(ex);
            }
        }
    }
}
