/*
 * Builds the preview UI for one recommended app inside a CompAppsRecommend entity. The constructor
 * requires that parent and registers this element with WebAppCommon and AppsRecommendManager,
 * keyed by the parent's InstanceID; the finalizer unregisters it with the same key. Update asks
 * AppsRecommendManager for the data under that ID and turns it into UIJson. It shows or hides the
 * parent depending on whether the needed icon files exist. Lock changes and app-update
 * notifications both lead to parent.UpdateAll, which refreshes the component.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Application;

namespace Tizen.Tv.App.CoBA.Components.Apps
{
    internal class CompAppsRecommendElement : Element, IChangedWebAppListener, IAppUpdate
    {
        /// <summary>
        /// The parent
        /// </summary>
        private CompAppsRecommend parent = null;
        /// <summary>
        /// Last title read from the recommend data; stays empty until AcceleratorUIData succeeds,
        /// and CompAppsRecommendTitle returns it.
        /// </summary>
        private string title = "";

        /// <summary>
        /// Initializes a new instance of the <see cref="CompAppsRecommendElement"/> class.
        /// </summary>
        public CompAppsRecommendElement(Entity entity, string instanceId, string childID) : base(entity)
        {
            FSLogger.DebugC("instanceId:%s1 childID:%s2", instanceId, childID);
            parent = entity as CompAppsRecommend;

            // Every other member dereferences parent, so an entity of any other type fails here.
            if (parent == null)
            {
                throw new Exception("CompAppsRecommend should not be null.");
            }

            if (parent.IsOriginalComponent())
            {
                FSLogger.DebugC("CompAppsRecmommendElement check menu");
                Menu = new List<MenuItem>();

                AddToHomeMenuItem menu = new AddToHomeMenuItem(childID);
                Menu.Add(menu);
                // On The Wall devices the menu still exists, but all its items are hidden.
                if (FSSystemProperty.IsTheWall)
                {
                    foreach (MenuItem m in Menu)
                    {
                        m.Visible = false;
                    }
                }
            }
            // Both registrations pass the parent's InstanceID as the key, which
            // CompAppsRecommendStoreId also reports as the store ID.
            Singleton<WebAppCommon>.Instance.RegisterListenerByStoreId(parent.InstanceID, this);

            Singleton<AppsRecommendManager>.Instance.RegisterAppUpdateListner(parent.InstanceID, this);
        }

        ~CompAppsRecommendElement()
        {
            // Unregisters with the same InstanceID key used in the constructor.
            Singleton<WebAppCommon>.Instance.UnregisterListenerByStoreId(parent.InstanceID, this);

            Singleton<AppsRecommendManager>.Instance.UnRegisterAppUpdateListener(parent.InstanceID, this);
        }

        /// <summary>
        /// Update the Layer.
        /// </summary>
        public override void Update()
        {
            FSLogger.DebugC("CompAppsRecommendElement Update()");
            // A failure while building the data is logged and swallowed, so UIJson keeps its
            // previous value.
            try
            {
                UIJson = AcceleratorUIData();
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        private string AcceleratorUIData()
        {
            AppsData appsRecommendData = Singleton<AppsRecommendManager>.Instance.AppsDataById(parent.InstanceID);

            // With no data or missing icon files, the whole parent is hidden and UIJson becomes
            // null.
            if (!IconImageExist(appsRecommendData))
            {
                FSLogger.DebugC("Visible False! %s1", parent.InstanceID);
                parent.Visible = false;
                return null;
            }

            FSLogger.DebugC("title(%s1) storeId:%s2 appsRecommendData.acceleratorIcon:%s3",
                appsRecommendData.title,
                appsRecommendData.storeId,
                appsRecommendData.acceleratorIcon);

            title = appsRecommendData.title;
            parent.Visible = true;
            ResourcePreview extension = new ResourcePreview();
            // Lock status is looked up by the data's storeId, not by the parent's InstanceID.
            extension.extension.is_lock = Singleton<WebAppCommon>.Instance.LockStatus(appsRecommendData.storeId);
            extension.title = title;
            extension.focused_icon = appsRecommendData.acceleratorIcon;
            extension.type = "ImagePreview";

            return ResourceApps.Data(ResourceApps.UIType.PREVIEW, extension);
        }

        private bool IconImageExist(AppsData appsRecommendData)
        {
            if (appsRecommendData == null)
                return false;

            // The accelerator icon must exist as a file. Then at least one of the normal or
            // focused icons must exist. For example, accelerator present, normal missing and
            // focused present gives true.
            if (string.IsNullOrEmpty(appsRecommendData.acceleratorIcon) ||
                !File.Exists(appsRecommendData.acceleratorIcon))
            {
                return false;
            }

            if ((string.IsNullOrEmpty(appsRecommendData.normalIcon) ||
                 !File.Exists(appsRecommendData.normalIcon)) &&
                (string.IsNullOrEmpty(appsRecommendData.focusedIcon) ||
                  !File.Exists(appsRecommendData.focusedIcon)))
            {
                return false;
            }

            return true;
        }

        public string CompAppsRecommendTitle()
        {
            return title;
        }

        public void OnUpdateApp()
        {
            FSLogger.DebugC("OnUpdateApp");
            // UpdateAll runs through FSEventManager.Send here, while OnChangedLockApp calls it
            // directly.
            FSEventManager.Send((FSEventManager.Object o) =>
            {
                parent.UpdateAll();
            }, null);
        }

        public string CompAppsRecommendStoreId()
        {
            return parent.InstanceID;
        }

        public void OnChangedLockApp(string storeId, bool islocked)
        {
            FSLogger.DebugC("storeId:%s1, islocked:%s2", storeId, islocked ? "TRUE" : "FALSE");

            // Refreshes the parent for any lock change without checking storeId.
            parent.UpdateAll();
        }

        /// <summary>
        /// USB, setup-preview and icon-update notifications trigger no refresh.
        /// </summary>
        public void OnChangedUSBApp(string storeId, bool isExist)
        {
        }

        public void OnChangedSetupPreview(string storeId)
        {
        }

        public void OnWASIconUpdated()
        {
        }
    }
}
