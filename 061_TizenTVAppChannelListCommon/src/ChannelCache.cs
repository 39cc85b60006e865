using System.Collections.Generic;
using System.Linq;
using Tizen.TV.Broadcast.TVService.Types;

namespace Tizen.TV.App.ChannelList.Common
{
	/// <summary>
	/// The static cache lives as long as the process and is never evicted, so entries may go stale.
	/// </summary>
	internal class ChannelCache
	{
		static Dictionary<ulong, ChannelItemData> channelItemCache =new Dictionary<ulong, ChannelItemData>();

		/// <summary>
		/// Returns ChannelItemData information for services.
		/// </summary>
		internal static List<ChannelItemData> GetChannelItemData(List<ulong> services)
		{
			Logger.Debug($"services={services}");
			List<ulong> notInCache = new List<ulong>();
			List<ChannelItemData> result = new List<ChannelItemData>();
			
			// 1. Returns items from cache if possible.
			//    Collect not cached services
			foreach(ulong sid in services) {
				if( channelItemCache.ContainsKey(sid) ) {
					result.Add( channelItemCache[sid] );
				} else {
					notInCache.Add(sid);
				}
			}

			// 2. Not all elements are in cache
			//    Parse all services to list
			//    Add parsed services to cache
			//    Re-run search to find all items
			if( notInCache.Count != 0 ) {
				Logger.Debug($"Not all items are in cache. Missing {notInCache.Count} items");
				// Parse
				List<ServiceData> parsed = ChannelUtils.GetServicesData(services);
				foreach(ServiceData sd in parsed)
				{
					// Cache
					ChannelItemData cid = new ChannelItemData(sd);
					channelItemCache[cid.ServiceId] = cid;
				}
				// Search
				result.Clear();
				foreach(ulong sid in services) {
					if( channelItemCache.ContainsKey(sid) ) {
						result.Add( channelItemCache[sid] );
					}
				}
			}

			// 3. Mark current
			foreach(ChannelItemData item in result) {
				item.IsSelected = false;
			}
			var cis = new ChannelItemDataSearch( TVSUtil.GetCurrentServiceId() );
			ChannelItemData current = result.Find( cis.ByServiceId );
			Logger.Debug($"current={current}");
			if(current == null) {
				Logger.Debug("No current channel in here.");
			}
			else
			{
				Logger.Debug("Selecting " + current.ChannelNumber);
				// The flag is cleared on all returned items above, so only the current one stays marked.
				current.IsSelected = true;
			}

			Logger.Debug($"service.Count={services.Count}, result.Count={result.Count}");
			return result;
		}

	}
}
