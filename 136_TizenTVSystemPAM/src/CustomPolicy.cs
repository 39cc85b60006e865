/*
 * Adjusts a resource priority list for the running product. It drops resources of 8K or higher
 * resolution and orders the rest by resolution, then overlay support, then sampling format, all
 * descending. It then applies chipset-specific overrides, using a chipset value read once from
 * system info at construction. GetClipResource picks the scaler used for video clips.
 */
using System.Collections.Generic;
using System.Linq;
using Tizen.TV.System.RscMgr;

namespace Tizen.TV.System.PAM
{
    internal class CustomPolicy
    {
        private readonly string chipset;

        public CustomPolicy()
        {
            chipset = Config.system_info.GetCustomString("com.quavilor/featureconf/product.chipset");
            Log.Info(Define.LogTag, chipset);

        }

        public void GetPriorityList(ref List<PAMResource> list)
        {
            List<PAMResource> removedItems = new List<PAMResource>();
            foreach (var resource in list)
            {
                if (ResourceChecker.GetResourceInfo(resource).resolution >= RmResolution.RmRes8K)
                    removedItems.Add(resource);
            }
            // RemoveAll changes the caller's original list before the sorted copy replaces it
            // through ref.
            list.RemoveAll(removedItems.Contains);
            // When resolutions tie, overlay-capable resources come first, because true orders
            // after false and the sort is descending.
            List<PAMResource> sortedList = list.OrderByDescending<PAMResource, RmResolution>(x=> ResourceChecker.GetResourceInfo(x).resolution).ThenByDescending<PAMResource, bool>(x => ResourceChecker.GetResourceInfo(x).overlay).ThenByDescending<PAMResource, RmSamplingFormat>(x => ResourceChecker.GetResourceInfo(x).format).ToList();
            list = sortedList;
            if (chipset.Equals("NIKEL") || chipset.Equals("KANTSU2E"))
            {
                list.Remove(PAMResource.MainScaler);
            }
            // This chipset discards the computed order and yields SubScaler1 then Graphics.
            if (chipset.Equals("OSCARP"))
            {
                list.Clear();
                list.Add(PAMResource.SubScaler1);
                list.Add(PAMResource.Graphics);
            }

            foreach (var resource in list)
            {
                Log.Info(Define.LogTag,
                    "[" + resource.ToString() + "]supportOverlay(" + ResourceChecker.GetResourceInfo(resource).overlay.ToString() +  ") resolution (" + ResourceChecker.GetResourceInfo(resource).resolution.ToString() + ")");
            }
        }

        public PAMResource GetClipResource(ref List<PAMResource> list)
        {
            // Returns None when SubScaler1 is not in the list, so there is no clip scaler.
            if(list.Contains(PAMResource.SubScaler1))
            {
                return PAMResource.SubScaler1;
            }
            return PAMResource.None;
        }
    }
}
