/*
 * Represents one recommended app as a component with a single element. It asks for focus while the
 * store app is in the foreground, and on selection opens that app's download page. The instance id
 * ties everything together: it is passed to the element, used to look up accelerator data in
 * AppsRecommendManager, and handed to the launcher.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Util;

namespace Tizen.Tv.App.CoBA.Components.Apps
{
    public class CompAppsRecommend : Component
    {
        public static readonly string CLASS_ID = "s/apps.layer.recommend";

        public CompAppsRecommend(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            FSLogger.DebugC("CompAppsRecommend Start");
            // The element receives the same instance id and this component's ID; CurrentElement
            // reads Elements[0], so Elements must be filled first.
            Elements = new Element[] { new CompAppsRecommendElement(this, instanceId, ID) };
            CurrentElement = Elements[0];
        }

        // Destructor
        ~CompAppsRecommend()
        {
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompAppsRecommend(parent, instanceId);
        }

        public override bool WantToFocus(ref int priority)
        {
            // Claims focus with priority 100 only while the store app is in the foreground;
            // otherwise the base class decides.
            if (CommonApp.IsForeground("com.quavilor.tv.store"))
            {
                FSLogger.DebugC("WantToFocus !!");
                priority = 100;
                return true;
            }
            return base.WantToFocus(ref priority);
        }

        public override void OnSelected(Element element)
        {
            FSLogger.DebugC("CompAppsRecommend OnSelected");
            base.OnSelected(element);
            // base.OnSelected always runs first. When Valsalin.ShowPopup returns true, the store page
            // is not opened for this selection.
            if (Valsalin.ShowPopup())
                return;
            try
            {
                FSLogger.DebugC("InstanceID:%s1", InstanceID);
                // A null or empty instance id skips the launch without any message, and an
                // exception from the launch is logged rather than rethrown.
                if (!string.IsNullOrEmpty(InstanceID))
                {
                    AppLauncher.LaunchDownloadApps(InstanceID);
                }
            }
            catch (global::System.Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        public override string AcceleratorInfo()
        {
            var appsData = Singleton<AppsRecommendManager>.GetInstance().AppsDataById(InstanceID);
            // If no data exists for this id, the method returns an empty string rather than null.
            if (appsData == null)
            {
                return "";
            }

            var title = appsData.title;
            var storeId = appsData.storeId;
            FSLogger.DebugC("title:%s1, storeID:%s2, InstanceID:%s3", title, storeId, InstanceID);
            // For example, title "News" and storeId "123" give "News,123"; a comma inside the
            // title is not escaped.
            var acceleratorData = title + "," + storeId;
            return acceleratorData;
        }

        public override string AcceleratorType()
        {
            return "apps";
        }

        public override string AcceleratorSectionInfo()
        {
            return "Recommended Apps";
        }

        public override string ContentType()
        {
            return "apps";
        }

        public override string ContentInfo()
        {
            return "com.quavilor.tv.store";
        }

        public bool IsOriginalComponent()
        {
            // The constructor accepts any parent, so this is true only when the parent is a
            // CompAppsRecommendLayer.
            return Parent is CompAppsRecommendLayer;
        }
    }
}
