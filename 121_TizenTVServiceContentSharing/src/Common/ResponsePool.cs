/*
 * Holds response records keyed by request ID until each is fetched once or ages out. Add and
 * GetResponseInfo run on caller threads while a background thread started by the constructor
 * sweeps expired entries; all three lock on the pool instance to share the dictionary.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using System.Threading;

namespace Tizen.TV.Service.ContentSharing.Common 
{
 internal class
ResponsePool
 : Singleton<ResponsePool>
 {
   private static readonly int
MONITORING_PERIOD = 10000;
   private static readonly long
MAX_LIFETIME = 10000;

   private Dictionary<string, InternalResponseInfo>
requestList = null;
   private bool
working = false;

   private class InternalResponseInfo
   {
      public long Timestamp  { get; protected set; } = 0;
      public ResponseInfo Info { get; protected set; } = null;

      public
InternalResponseInfo(ResponseInfo info)
      {
         // The timestamp taken here is what the sweep ages; only the four listed fields are
         // carried into the new ResponseInfo.
         this.Timestamp = global::System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
         this.Info = new ResponseInfo()
                     {
                       RequestID = info.RequestID
                     , ErrorType = info.ErrorType
                     , ErrorCode = info.ErrorCode
                     , ErrorMessage = info.ErrorMessage
                     };
      }
   }

   private
ResponsePool()
   {
	requestList = new Dictionary<string, InternalResponseInfo>();
   
	working = true;

        new Thread(MonitorExpiredResponseInfo) { IsBackground = true }.Start();
   }

   ~
ResponsePool()
   {
   }

   public bool
Add(string requestID, ResponseInfo responseInfo)
   {
	lock(this)
	{
	  // A duplicate ID keeps the older entry and returns false.
	  if (requestList.ContainsKey(requestID))
	  {
	  	FSLogger.Error(
			"[CoSS] Already exist ResponseInfo: [" + requestID + "]");
	  }
	  else
	  {
		requestList.Add(requestID, new InternalResponseInfo(responseInfo));
		return true;
	  }
	}
	return false;
   }

   public bool
GetResponseInfo(string requestID
 , out ResponseInfo responseInfo)
   {
	lock(this)
	{
	  if (requestList.TryGetValue(requestID, out InternalResponseInfo info))
	  {
		responseInfo = info.Info;
		// Removal makes each response retrievable only once; a second call for the same ID returns
		// false with a null result.
		requestList.Remove(requestID);
		return true;
	  }
	  else
	  {
	  	FSLogger.Error(
			"[CoSS] Cannot Find ResponseInfo: [" + requestID + "]");
	  }
          responseInfo = null;
	}
	return false;
   }

  private void
MonitorExpiredResponseInfo() 
  {
        FSLogger.Info( "[CoSS]");
     while(working)
     {
        // An entry expires once older than 10000 ms at a sweep, and sweeps come every 10000 ms, so
        // one added 1 ms after a sweep is 9999 ms old at the next and is removed at the one after,
        // about 20 seconds in.
        Thread.Sleep(MONITORING_PERIOD);
        long currentTime = global::System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

        List<string> removeList = new List<string>();
	lock(this)
	{
           foreach(var pair in requestList)
           {
              long diff = currentTime - pair.Value.Timestamp;
              FSLogger.Info(
                 $"[CoSS] [{pair.Key}]: CT:[{currentTime}] - TS:[{pair.Value.Timestamp}] = Diff:[{diff}]"
                 );
              if (diff > MAX_LIFETIME)
              {
                 FSLogger.Info("[CoSS]  ==> Expired:[" + pair.Key + "]");
                 removeList.Add(pair.Key);
              }
           }

           // Keys are removed in a second pass because removing from a Dictionary while
           // enumerating it throws.
           foreach(string key in removeList)
           {
              FSLogger.Info("[CoSS] Remove RequestInfo: [" + key + "]");
              requestList.Remove(key);
           }
	}
    }

    FSLogger.Info("[CoSS] End of MonitorExpiredResponseInfo");
  }
}
}
