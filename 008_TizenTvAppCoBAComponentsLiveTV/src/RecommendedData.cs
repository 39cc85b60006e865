/*
 * Keeps a time-filtered cache of the recommended tiles under one preview section and turns it into
 * the component IDs to draw. UpdateCache reads each child tile of the section through
 * PreviewManager and parses its display_from/display_until window. It drops tiles whose data or
 * window could not be used and stores the rest under cachedListLock. GetComponentIDList rebuilds
 * the cache only while preUpdated is false, re-checks each cached tile against the current time,
 * and returns the IDs of those showing now, or one dummy PIG ID when none are. CheckNewTiles tells
 * a caller when a scheduled tile has entered its window.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    public class RecommendedData
    {
        private string sectionID = "";
        private string categoryID = "";

        private List<string> backup = new List<string>();
        /// <summary>
        /// Guards recommendedCacheList and the status fields of its items, which
        /// CheckExpireTimeIsNow rewrites.
        /// </summary>
        private object cachedListLock = new object();
        private List<Recommended> recommendedCacheList = new List<Recommended>();
        /// <summary>
        /// True once an UpdateCache run cached at least one tile showing now. While it is true,
        /// GetComponentIDList reuses the cache instead of reading PreviewManager again, and only
        /// the next UpdateCache call resets it.
        /// </summary>
        private bool preUpdated = false;

        public RecommendedData(string sectionID, string categoryID)
        {
            this.sectionID = sectionID;
            this.categoryID = categoryID;
        }

        /// <summary>
        /// Each cached item is re-evaluated against one timestamp, so a tile that was ToBeNow when
        /// cached is included once its from time has passed.
        /// </summary>
        public string[] GetComponentIDList()
        {
            long currentTime = LiveTVUtil.GetCurrentTimeStamp(true);
            FSLogger.InfoC($"currentTime: {currentTime}, preUpdated: { (preUpdated==true ? "T" : "F")}");
            //예정된 프로그램도 컴포넌트를 갖도록 수정. 그러므로 현재 시간과 다르더라도 체크해 줘야 한다.
            if (preUpdated == false)
            {
                //현재 현재 리스트가 업데이트 되지 않았으면 갱신
                UpdateCache(currentTime);
            }

            List<string> list = new List<string>();
            //현재 시간을 기준으로, Icon 컴포넌트를 그리지 않은 타일을 고른다.
            lock (this.cachedListLock)
            {
                if (recommendedCacheList.Count > 0)
                {
                    //아직 컴포넌트가 생성되지 않은, 표출 가능 시간이 된 것들만 모은다.
                    foreach (Recommended item in recommendedCacheList)
                    {
                        // This call also stores the new status, so tiles whose window has closed
                        // are marked Expired here and left out.
                        if (item.CheckExpireTimeIsNow(currentTime))
                        {
                            FSLogger.InfoC($"    [Add  Child] {item.tileID} (title: {item.title}, display_from: {item.utcFrom}, display_until: {item.utcUntil}, remain: {item.utcUntil - currentTime})");
                            list.Add(item.GetInstanceID());
                        }
                    }
                }
            }
            
            if (list.Count > 0)
            {
                FSLogger.InfoC($"[Add Children] {list.Count} of {sectionID}");
            }
            else
            {
                // When no tile is showing now, the section still gets exactly one child, the dummy
                // PIG ID.
                list.Clear();
                list.Add("s/livetv.dummy_pig");
                FSLogger.ErrorC($"[No Children] All Content Expired for {sectionID}");
            }
            return 0 < list.Count ? list.ToArray() : null;
        }

        /// <summary>
        /// The default of -1 means the clock is read here; GetComponentIDList passes its own
        /// reading so the whole pass uses one instant.
        /// </summary>
        public void UpdateCache(long curUTCTime = -1)
        {
            List<Recommended> newList = new List<Recommended>();

            //preupdated 는 리스팅을 미리 한다는 의미. 예약 상태의 것도 보여줘야 하는 것을 반영하기 위함.
            preUpdated = false;
            curUTCTime = curUTCTime==-1 ? LiveTVUtil.GetCurrentTimeStamp(true) : curUTCTime;
            FSLogger.InfoC($"[Check children by Time] Current UTC Time : {curUTCTime}");
            // A timestamp of 0 means no clock value was available. The cache is emptied and
            // preUpdated stays false, so the next GetComponentIDList tries again.
            if(0 == curUTCTime)
            {
                FSLogger.InfoC($"[Skip] Timeutil & Network time 0");
                lock (this.cachedListLock)
                {
                    recommendedCacheList.Clear();
                }
                return;
            }

            PreviewManager previewManager = new PreviewManager();
            
            string[] childs = previewManager.Childs(this.sectionID);
            FSLogger.DebugC($"# of children on {this.sectionID}: {(childs != null ? childs.Length : -1)}");
            // A null child list leaves newList empty, so the cache is cleared below.
            if (null != childs)
            {
                foreach (string tileID in childs)
                {
                    //여기서는 active 되기 전 것이라도 새로운 리스트에 넣어서 다음번 체크에 대비한다.
                    Recommended item = ParseRecommendedData(tileID, curUTCTime);
                    // Tiles with missing, unparsable or inconsistent data keep status None and are
                    // dropped. Expired and ToBeNow tiles are kept, the latter so CheckNewTiles can
                    // detect them later.
                    if(item.status != ExpireTime.None)
                    {
                        newList.Add(item);
                    }
                }
            }

            //현재 시간을 기준으로 Lazy-Draw할 리스트를 추린다.
            lock (this.cachedListLock)
            {
                // This is true when at least one tile is Now. A cache holding only ToBeNow or
                // Expired tiles leaves preUpdated false, so GetComponentIDList rebuilds the cache
                // on every call.
                if (newList.Count > 0 && newList.Where(item => item.status == ExpireTime.Now)?.FirstOrDefault() is { } )
                {
                    preUpdated = true;
                }

                // The list is replaced as a whole under the lock, so readers never see a partly
                // built cache.
                this.recommendedCacheList = new List<Recommended>(newList);
                FSLogger.DebugC($"[Cache] Cached recommended on {this.sectionID}: {this.recommendedCacheList.FindAll(item=>item.status == ExpireTime.Now).Count}/{this.recommendedCacheList.Count}");
            }
        }

        /// <summary>
        /// Returns true at the first ToBeNow tile whose window has opened by currentUCTime; items
        /// after it are not re-checked in this call.
        /// </summary>
        public bool CheckNewTiles(long currentUCTime)
        {
            lock (cachedListLock)
            {
                foreach(Recommended item in recommendedCacheList)
                {
                    if(item.UpdateToNow(currentUCTime) == true)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        internal enum ExpireTime
        {
            None,
            Expired,
            Now,
            ToBeNow
        };

        internal class Recommended
        {
            public string tileID = "";
            public string title = "";
            public ExpireTime status = ExpireTime.None;
            public long utcFrom = 0;
            public long utcUntil = 0;

            public string GetInstanceID()
            {
                // Builds the ID from the recommended-PIG type string and the tile ID, passing an
                // empty string when tileID is null.
                return Component.ComponentID("s/livetv.recommended_pig", this.tileID ?? "");
            }

            /// <summary>
            /// Only ToBeNow items can report true, so a tile already Now does not trigger again. A
            /// ToBeNow tile whose whole window has already passed is updated to Expired and returns
            /// false.
            /// </summary>
            public bool UpdateToNow(long currentTime)
            {
                if (status == ExpireTime.ToBeNow)
                {
                    if (CheckExpireTimeIsNow(currentTime))
                        return true;
                    else
                        return false;
                }
                return false;
            }

            public bool CheckExpireTimeIsNow(long currentTime)
            {
                ExpireTime curStatus = ExpireTime.None;
                // With utcFrom 1000 and utcUntil 2000, time 500 gives ToBeNow, 1500 gives Now and
                // 2500 gives Expired. An inverted window such as from 2000 and until 1000 at time
                // 1500 falls through to None.
                if (currentTime < utcFrom && currentTime < utcUntil)
                {
                    curStatus = ExpireTime.ToBeNow;
                }
                else if ((utcFrom <= currentTime && currentTime <= utcUntil) || (utcUntil == 0)) //until이 없는 것도 허용.
                {
                    curStatus = ExpireTime.Now;
                }
                else if (utcFrom < currentTime && utcUntil < currentTime)
                {
                    curStatus = ExpireTime.Expired;
                }
                else
                {
                    curStatus = ExpireTime.None;
                }

                // A status is stored and logged only when it changes, so repeated checks at the
                // same status stay silent.
                if (status != curStatus)
                {
                    FSLogger.InfoC($"    [Updated {FSLogger.GetEnumName(status)} -> {FSLogger.GetEnumName(curStatus)}] {tileID} (title: {title},  display_from: {utcFrom}, display_until: {utcUntil}, currentTime: {currentTime})");
                    status = curStatus;
                }

                return status == ExpireTime.Now;
            }
        }

        /// <summary>
        /// Returns a Recommended with status None when the data is empty, cannot be deserialized,
        /// or throws while being parsed; UpdateCache then drops it.
        /// </summary>
        private Recommended ParseRecommendedData(string tileID, long currentTime)
        {
            Recommended recommended = new Recommended();
            recommended.tileID = tileID;

            try
            {
                PreviewManager previewManager = new PreviewManager();
                String previewData = previewManager.Data(tileID);
                if (string.IsNullOrEmpty(previewData))
                {
                    FSLogger.ErrorC($"{tileID} has no data");
                    return recommended;
                }
                UIDataPIGCh data = LiveTVUtil.DeserializeJson<UIDataPIGCh>(previewData);
                if (null == data)
                {
                    FSLogger.ErrorC($"{tileID} fail to deserialize");
                    return recommended;
                }
                recommended.title = data.title;
                // A missing extension or field reads as "0". The invariant culture keeps parsing
                // independent of the device locale, and a non-numeric value throws into the catch
                // below, leaving status None.
                long from = recommended.utcFrom = long.Parse(data.extension?.display_from ?? "0", NumberStyles.Any, CultureInfo.InvariantCulture);
                long until = recommended.utcUntil = long.Parse(data.extension?.display_until ?? "0", NumberStyles.Any, CultureInfo.InvariantCulture);

                // Uses the same classification as CheckExpireTimeIsNow, but assigns the status
                // directly without the change log.
                if (currentTime < from && currentTime < until)
                {
                    recommended.status = ExpireTime.ToBeNow;
                }
                else if ((from <= currentTime && currentTime <= until) || (until == 0)) //until이 없는 것도 허용.
                {
                    recommended.status = ExpireTime.Now;
                }
                else if (from < currentTime && until < currentTime)
                {
                    recommended.status = ExpireTime.Expired;
                }
                else
                {
                    recommended.status = ExpireTime.None;
                }
                FSLogger.InfoC($"    [{FSLogger.GetEnumName(recommended.status)}] {tileID} (title: {recommended.title}, action_play_url: {data.action_play_url} ");
                FSLogger.InfoC($", display_from: {data.extension?.display_from}, display_until: {data.extension?.display_until}, remain: {until - currentTime})");
            }
            catch (Exception exception)
            {
                FSLogger.Exception(exception);
            }

            return recommended;
        }
    }

    /// <summary>
    /// The members take the implicit values 0 to 3 in declaration order.
    /// </summary>
    public enum HotelMode
    {
        HotelModeGenerlTV,
        HotelModeBasic,
        HotelModeStandAlone,
        HotelModeInteractive
    }
}
