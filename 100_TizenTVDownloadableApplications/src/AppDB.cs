/*
 * Gives privileged platform apps access to the native WAS database of installed apps. Every public
 * method first checks a privilege flag computed once in the constructor. It then calls into
 * Interop.WASDBAPI and converts native results into managed enums, strings or DownloadableApp
 * objects. Most methods turn a nonzero native return code into a DownLoadableAppException, while
 * the Check methods map it to false instead. List queries get back a pointer to a packed native
 * array of AppInfoData plus a count, which MarshalAppInfoStructArrayToList walks into a List.
 * Change notifications go through the shared Bridge singleton, which stores the caller's delegate
 * under a uint index and hands its own handler and that index to native code.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Tizen.TV.DownloadableApplications
{
   /// <summary>
   /// 已安装应用数据库的访问接口
   /// </summary>
   public class AppDB
   {
      /// <summary>
      /// Log tag shared by every Log call in this class, so all output from this wrapper appears
      /// under one name.
      /// </summary>
      private const string Tag = "DownloadableApplications";

      /// <summary>
      /// Callback method declaration for factory reset type change
      /// </summary>
      public delegate void FactoryResetTypeChangeHandler(FactoryResetType type, IntPtr userData);

      /// <summary>
      /// Callback method declaration for appsync start status change
      /// </summary>
      public delegate void AppsyncStartChangeHandler(AppsyncStartStatus status, IntPtr userData);

      /// <summary>
      /// Callback method declaration for smarthub reset status change
      /// </summary>
      public delegate void SmarthubResetChangeHandler(SmarthubResetStatus status, IntPtr userData);

      /// <summary>
      /// Callback method declaration for installed app id change
      /// </summary>
      public delegate void InstalledAppIdChangeHandler(string app_id, IntPtr userData);

      /// <summary>
      /// Shared Bridge singleton holding the managed callback tables and the native-facing
      /// handlers. The registration methods store the caller's delegate here and give native code
      /// the Bridge's handler, never the caller's delegate itself.
      /// </summary>
      private Bridge bridge;

      /// <summary>
      /// Privilege result, set only in the constructor. Every public method throws
      /// DownLoadableAppException while it is false, and nothing recomputes it, so an instance
      /// built without the privilege stays unusable for its whole life.
      /// </summary>
      private bool AllowUse = false;

      /// <summary>
      /// Constructor
      /// </summary>
      public AppDB()
      {
         // The privilege check runs once here and its result is cached; none of the methods below
         // call it again.
         AllowUse = Application.Utility.PrivilegeUtil.IsAllowedStatic("http://developer.quavilor.com/privilege/was.platform");
         // Every AppDB instance gets the same Bridge. Callbacks registered through one instance
         // therefore share tables with those registered through any other instance.
         bridge = Bridge.Instance;
      }

      /// <summary>
      /// 获取WASDB SetupSync状态
      /// </summary>
      /// <param name="SyncState">返回WASDBSyncState表示系统的初始化同步状态</param>
      public void GetDBSyncStatus(out WASDBSyncState SyncState)
      {
         // Privilege guard placed before any native call, so an unprivileged caller gets the
         // exception without touching the database; the same guard opens every public method
         // below.
         if (AllowUse == false)
         {
            throw new DownLoadableAppException("Only allowed for platform level privileged app");
         }
         Log.Info(Tag, string.Format("Have privilege"));
         // Zero means WasTvSyncStatus holds a native enum value; any other code is treated as
         // failure, and the out value from native is then discarded.
         int ret = Interop.WASDBAPI.WASGetTVSyncStatus(out Interop.WASDBAPI.was_tv_sync_status_e WasTvSyncStatus);
         if (ret != 0)
         {
            // An out parameter writes straight to the caller's variable. The caller therefore sees
            // SETUP_UNKNOWN in it even though the method throws on the next lines.
            SyncState = WASDBSyncState.SETUP_UNKNOWN;
            Log.Info(Tag, string.Format("No sync state in WASDB, res {0}", ret));
            throw new DownLoadableAppException("No sync state in WASDB, ret is " + ret.ToString());
         }

         // Plain numeric cast, so WASDBSyncState must keep the same numbering as the native
         // was_tv_sync_status_e. A native value with no matching member passes through unchecked.
         SyncState = (WASDBSyncState)WasTvSyncStatus;
         Log.Info(Tag, string.Format("SyncState = {0} ", SyncState));
      }


      /// <summary>
      /// 获取应用是否需要授权
      /// </summary>
      /// <param name="storeid">应用的StoreID</param>
      /// <param name="apprating">接收授权的结果</param>
      public void GetAppRating(string storeid, out int apprating)
      {
         if (AllowUse == false)
         {
            throw new DownLoadableAppException("Only allowed for platform level privileged app");
         }
         // storeid is handed to native code without any validation in this method; every failure
         // comes back only as a nonzero return code.
         int ret = Interop.WASDBAPI.WASGetAppRating(storeid, out apprating);
         if (ret != 0)
         {
            // -1 is written into the caller's variable as a failure marker before the exception,
            // since out writes stay visible after a throw.
            apprating = -1;
            Log.Info(Tag, string.Format("{0} is not in WASDB, res {1}", storeid, ret));
            throw new DownLoadableAppException(storeid + " this app is not in WASDB, ret is " + ret.ToString());
         }
         Log.Info(Tag, string.Format("StoreId = {0} AppRating = {1} ", storeid, apprating));
      }


      /// <summary>
      /// 设置应用的授权状态
      /// </summary>
      /// <param name="storeid">应用的StoreID</param>
      /// <param name="appRating">授权的值</param>
      public void SetAppRating(string storeid, int appRating)
      {
         if (AllowUse == false)
         {
            throw new DownLoadableAppException("Only allowed for platform level privileged app");
         }
         // appRating is forwarded exactly as given; this method applies no range check, so the
         // caller owns the meaning of the value.
         int ret = Interop.WASDBAPI.WASSetAppRating(storeid, appRating);
         if (ret != 0)
         {
            Log.Error(Tag, string.Format("{0} set app rating fail, res {1}", storeid, ret));
            throw new DownLoadableAppException(storeid + " set app rating fail, ret is " + ret.ToString());
         }
         Log.Info(Tag, string.Format("StoreId = {0} AppRating = {1} ", storeid, appRating));
      }

      /// <summary>
      /// 获取Emanual的StoreId
      /// </summary>
      /// <param name="storeid">返回Emanual的StoreId</param>
      public void GetEmanualId(out string storeid)
      {
         if (AllowUse == false)
         {
            throw new DownLoadableAppException("Only allowed for platform level privileged app");
         }
         // On success native fills storeid with the store id string; on a nonzero code that value
         // is overwritten below.
         int ret = Interop.WASDBAPI.WASGetEmanualID(out storeid);
         if (ret != 0)
         {
            // Reset to string.Empty so the caller's variable does not keep whatever the failed
            // native call produced when the exception propagates.
            storeid = string.Empty;
            Log.Error(Tag, string.Format("Emanual is not installed in WASDB, res {0}", ret));
            throw new DownLoadableAppException("Emanual is not installed in WASDB, ret is " + ret.ToString());
         }
         Log.Info(Tag, string.Format("GetEmanualId: {0}", storeid));
      }

      /// <summary>
      /// 从native得到结果进行封装
      /// </summary>
      /// <param name="app_list">返回一个结构体数组IntPtr</param>
      /// <param name="listCount">返回结构体数里大小</param>
      private List<DownloadableApp> MarshalAppInfoStructArrayToList(IntPtr app_list, int listCount)
      {
         // The result starts empty. A listCount of zero or less, or a null array pointer,
         // therefore yields an empty list rather than an exception.
         List<DownloadableApp> downloadableApps = new List<DownloadableApp>();
         // Stride between array elements is the marshalled size of AppInfoData. Its managed layout
         // must match the native struct exactly, or every element after the first is read from the
         // wrong offset.
         long sizeOfAppStruct = Marshal.SizeOf<Interop.AppInfoData>();
         Log.Info(Tag, string.Format("size {0} listCount {1}", sizeOfAppStruct, listCount));
         for (int i = 0; i < listCount; i++)
         {
            // Only the first iteration can see IntPtr.Zero, because later addresses are produced
            // by adding a positive stride. A null array with a nonzero count thus breaks out at
            // once with an empty list.
            if (IntPtr.Zero != app_list)
            {
               // Copies one element out of native memory into a managed struct; the
               // DownloadableApp is then built from that copy, not from the native memory.
               Interop.AppInfoData t = Marshal.PtrToStructure<Interop.AppInfoData>(app_list);
               downloadableApps.Add(new DownloadableApp(t));
               // Moves to the next element by adding the stride to the address as a 64-bit value.
               // For example, with a 400-byte struct and listCount 3, elements are read at base,
               // base+400 and base+800.
               app_list = new IntPtr(app_list.ToInt64() + sizeOfAppStruct);
            }
            else
            {
               Log.Error(Tag, "app_list is NULL,db list count " + listCount.ToString());
               break;
            }
         }
         // The count of the returned list equals listCount unless the loop broke on a null
         // pointer, in which case it is zero.
         return downloadableApps;
      }


      /// <summary>
      /// 根据不同的过滤方式,返回已安装应用的列表
      /// </summary>
      /// <param name="Feature">应用的featured类型</param>
      /// <param name="ViewMode">排列方式</param>
      /// <returns>返回DownloadableApp列表</returns>
      public List<DownloadableApp> GetAppList(APPFeature Feature = APPFeature.FEATURED_ALL, APPViewMode ViewMode = APPViewMode.CUSTOM)
      {
         if (AllowUse == false)
         {
            throw new DownLoadableAppException("Only allowed for platform level privileged app");
         }
         int ret;
         int listCount = 0;
         int i = 0;
         // Filter struct passed to native; app_featured carries the numeric value of Feature, so
         // APPFeature must share numbering with the native featured codes.
         Interop.WASDBAPI.was_app_filter_s filter = new Interop.WASDBAPI.was_app_filter_s();
         filter.app_featured = (int)Feature;
         // Both the premium-game and app-type fields are set to ushort.MaxValue (65535) instead of
         // a specific value, and callers cannot change them; how the native query reads that value
         // is up to native code.
         filter.is_premium_game = ushort.MaxValue;
         filter.app_type = ushort.MaxValue;
         // offset and limit are fixed at 0 and not exposed as parameters, so every call sends the
         // same paging values to native.
         int offset = 0;
         int limit = 0;
         // Numeric cast of the public view mode onto the native enum; APPViewMode must line up
         // value for value with was_app_viewmode_e.
         Interop.WASDBAPI.was_app_viewmode_e viewmode = (Interop.WASDBAPI.was_app_viewmode_e)ViewMode;
         IntPtr app_list=new IntPtr();
         // On success app_list points to listCount packed AppInfoData records. On failure neither
         // out value is used, because the method throws first.
         ret = Interop.WASDBAPI.WASGetAppList(filter, viewmode, offset, limit, out app_list, out listCount);
         if (ret != 0)
         {
            // Every nonzero code, whatever its cause, is reported with the same no-apps-installed
            // message and exception text.
            Log.Error(Tag, string.Format("NO app is installed in WASDB, res {0}", ret));
            throw new DownLoadableAppException("NO app is installed in WASDB, ret is " + ret.ToString());
         }
         // Converts the native array into managed DownloadableApp objects; everything after this
         // line works only on the managed copies.
         List<DownloadableApp> downloadableApps = MarshalAppInfoStructArrayToList(app_list, listCount);
         Log.Info(Tag, downloadableApps.Count.ToString());
         // Diagnostic loop only: it writes two log lines per app and leaves the list unchanged.
         for (i = 0; i < downloadableApps.Count; i++)
         {
            Log.Info(Tag, string.Format("StoreId={0}, AppId={1}, Title={2}, Version={3}, IsLocked={4}, InstalledPath={5}\r\nIconPath={6}, AppsPanelIconPath={7}, InstallDate={8}, PackageName={9}, WidgetCategory={10}, Runtitle={11}, Type={12}, IconColorPick={13},\r\nTitleFontColorPick={14},FirstscreenIconPath={15}, Gamepad={16}, FirstscreenIconDir={17}, Size={18}, UseCount={19}, AppIndex={20}, Featured={21},\r\nAppType={22},InstallState={23}, IsHidden={24}", downloadableApps[i].StoreId, downloadableApps[i].AppId, downloadableApps[i].Title, downloadableApps[i].Version, downloadableApps[i].IsLocked, downloadableApps[i].InstalledPath, downloadableApps[i].IconPath, downloadableApps[i].AppsPanelIconPath, downloadableApps[i].InstallDate, downloadableApps[i].PackageName, downloadableApps[i].WidgetCategory, downloadableApps[i].Runtitle, downloadableApps[i].Type, downloadableApps[i].IconColorPick, downloadableApps[i].TitleFontColorPick, downloadableApps[i].FirstscreenIconPath, downloadableApps[i].Gamepad, downloadableApps[i].FirstscreenIconDir, downloadableApps[i].Size, downloadableApps[i].UseCount, downloadableApps[i].AppIndex, downloadableApps[i].Featured, downloadableApps[i].AppType, downloadableApps[i].InstallState, downloadableApps[i].IsHidden));
            // Second log line covers the capability, rating and launch fields. Both lines start
            // with StoreId so the two entries for one app can be paired up in the log.
            Log.Info(Tag, string.Format("StoreId={0},IsSupportVoice={1}, IsSupportGesture={2}, IsNetwork={3}, IsRemovable={4}, IsDisplay={5},\r\nIsMultiScreen={6},Rating={7}, IsPremiumGame={8}, IsNeedLogin={9}, IsNeedUpdate={10}, InstalledSourceType={11}, IsUpdated={12}, IsTicker={13},\r\nIsMultiScreen2={14},IsMultiTasking={15}, IsUSBApp={16}, IsAgeAuth={17}, AgeLimit={18}, IsNeedUninstall={19}, AmbientScreenSupport={20},\r\nIsIconMultilangSupport={21}, AmbientIconPath={22}, LaunchType={23}, HbbTV={24}, NativeID={25}, WaitingScreenType={26}, LaunchUserData={27},\r\nIsTransparentSupport={28}, IsPartialOverlaySupport={29}, IsWebsdiSupport={30}, IsDiskCache={31}, IsForceLaunchSupport={32},ContentID = {33}", downloadableApps[i].StoreId, downloadableApps[i].IsSupportVoice, downloadableApps[i].IsSupportGesture, downloadableApps[i].IsNetwork, downloadableApps[i].IsRemovable, downloadableApps[i].IsDisplay, downloadableApps[i].IsMultiScreen, downloadableApps[i].Rating, downloadableApps[i].IsPremiumGame, downloadableApps[i].IsNeedLogin, downloadableApps[i].IsNeedUpdate, downloadableApps[i].InstalledSourceType, downloadableApps[i].IsUpdated, downloadableApps[i].IsTicker, downloadableApps[i].IsMultiScreen2, downloadableApps[i].IsMultiTasking, downloadableApps[i].IsUSBApp, downloadableApps[i].IsAgeAuth, downloadableApps[i].AgeLimit, downloadableApps[i].IsNeedUninstall, downloadableApps[i].AmbientScreenSupport, downloadableApps[i].IsIconMultilangSupport, downloadableApps[i].AmbientIconPath, downloadableApps[i].LaunchType, downloadableApps[i].HbbTV, downloadableApps[i].NativeID, downloadableApps[i].WaitingScreenType, downloadableApps[i].LaunchUserData, downloadableApps[i].IsTransparentSupport, downloadableApps[i].IsPartialOverlaySupport, downloadableApps[i].IsWebsdiSupport, downloadableApps[i].IsDiskCache, downloadableApps[i].IsForceLaunchSupport, downloadableApps[i].ContentID));
         }
         return downloadableApps;
      }

      /// <summary>
      /// 返回全部已安装的应用
      /// </summary>
      /// <returns>返回DownloadableApp列表</returns>
      public List<DownloadableApp> GetAllAppList()
      {
         if (AllowUse == false)
         {
            throw new DownLoadableAppException("Only allowed for platform level privileged app");
         }
         int ret;
         int listCount = 0;
         int i = 0;
         IntPtr appList = new IntPtr();
         // Unlike GetAppList, no filter, view mode, offset or limit is sent. The result uses the
         // same packed array layout, so the same marshalling helper applies.
         ret = Interop.WASDBAPI.WASGetAllAppList(out appList, out listCount);
         if (ret != 0)
         {
            Log.Error(Tag, string.Format("NO app is installed in WASDB, res {0}", ret));
            throw new DownLoadableAppException("NO app is installed in WASDB, ret is " + ret.ToString());
         }
         List<DownloadableApp> downloadableApps = MarshalAppInfoStructArrayToList(appList, listCount);
         Log.Info(Tag, downloadableApps.Count.ToString());
         // Logs only the first group of fields per app, not the capability fields that GetAppList
         // and GetRecentlyUsedAppList also write.
         for (i = 0; i < downloadableApps.Count; i++)
         {
            Log.Info(Tag, string.Format("StoreId={0}, AppId={1}, Title={2}, Version={3}, IsLocked={4}, InstalledPath={5}\r\nIconPath={6}, AppsPanelIconPath={7}, InstallDate={8}, PackageName={9}, WidgetCategory={10}, Runtitle={11}, Type={12}, IconColorPick={13},\r\nTitleFontColorPick={14},FirstscreenIconPath={15}, Gamepad={16}, FirstscreenIconDir={17}, Size={18}, UseCount={19}, AppIndex={20}, Featured={21},\r\nAppType={22},InstallState={23}, IsHidden={24}", downloadableApps[i].StoreId, downloadableApps[i].AppId, downloadableApps[i].Title, downloadableApps[i].Version, downloadableApps[i].IsLocked, downloadableApps[i].InstalledPath, downloadableApps[i].IconPath, downloadableApps[i].AppsPanelIconPath, downloadableApps[i].InstallDate, downloadableApps[i].PackageName, downloadableApps[i].WidgetCategory, downloadableApps[i].Runtitle, downloadableApps[i].Type, downloadableApps[i].IconColorPick, downloadableApps[i].TitleFontColorPick, downloadableApps[i].FirstscreenIconPath, downloadableApps[i].Gamepad, downloadableApps[i].FirstscreenIconDir, downloadableApps[i].Size, downloadableApps[i].UseCount, downloadableApps[i].AppIndex, downloadableApps[i].Featured, downloadableApps[i].AppType, downloadableApps[i].InstallState, downloadableApps[i].IsHidden));
         }
         return downloadableApps;
      }

      /// <summary>
      /// 获取指定StoreId应用的AppId
      /// </summary>
      /// <param name="storeid">应用的storeId</param>
      /// <returns>返回应用的AppId</returns>
      public string GetAppId(string storeid)
      {
         if (AllowUse == false)
         {
            throw new DownLoadableAppException("Only allowed for platform level privileged app");
         }
         // Goes through GetDownloadableApp, which repeats the privilege check and throws on any
         // nonzero native code. This method therefore never returns for an id the database
         // rejects, and keeps only AppId from the full record.
         DownloadableApp downloadableApp = GetDownloadableApp(storeid);
         Log.Info(Tag, string.Format("storeId {0} AppId {1}", storeid, downloadableApp.AppId));
         return downloadableApp.AppId;
      }


      /// <summary>
      /// 获取指定StoreId安装应用的信息
      /// </summary>
      /// <param name="id">应用的storeId</param>
      /// <returns>应用的DownloadableApp信息</returns>
      public DownloadableApp GetDownloadableApp(string id)
      {
         if (AllowUse == false)
         {
            throw new DownLoadableAppException("Only allowed for platform level privileged app");
         }
         Interop.AppInfoData appinfo;

         // Single-record lookup: native fills one AppInfoData directly through the out parameter,
         // so no pointer walking or count is involved, unlike the list methods.
         int ret = Interop.WASDBAPI.WASGetAppInfo(id, out appinfo);
         if (ret != 0)
         {
            Log.Info(Tag, string.Format("{0} dose not exist in WASDB, res {1}", id, ret));
            // The message names the requested id so a failed lookup can be traced to its caller's
            // input.
            throw new DownLoadableAppException(id + " this app dose not exist in WASDB, ret is " + ret.ToString());
         }
         // Wraps the marshalled struct in a DownloadableApp, the same conversion the list methods
         // apply per element.
         return new DownloadableApp(appinfo);
      }


      /// <summary>
      /// 根据runtitle获取应用的StoreId
      /// </summary>
      /// <param name="runtitle">应用的runtitle</param>
      /// <param name="storeid">返回应用的StoreId</param>
      public void GetStoreIdByRuntitle(string runtitle, out string storeid)
      {
         if (AllowUse == false)
         {
            throw new DownLoadableAppException("Only allowed for platform level privileged app");
         }
         Log.Info(Tag, "GetStoreIdByRuntitle in");
         // The native call's string result is returned to the caller as storeid; runtitle is
         // forwarded without validation.
         int ret = Interop.WASDBAPI.WASGetAppidByRuntitle(runtitle, out storeid);
         if (ret != 0)
         {
            // Cleared to string.Empty so the caller's variable holds no partial result after the
            // exception below.
            storeid = string.Empty;
            Log.Info(Tag, string.Format("runtitle: {0} dose not exist in WASDB res {1}", runtitle, ret));
            throw new DownLoadableAppException(runtitle + " this app dose not exist in WASDB, ret is " + ret.ToString());
         }
         Log.Info(Tag, string.Format("runtitle: {0} storeid {1}", runtitle, storeid));
      }


      /// <summary>
      /// 设置应用是否加锁
      /// </summary>
      /// <param name="storeid">应用的storeId</param>
      /// <param name="isLock">加锁的状态</param>
      public void SetAppLock(string storeid, AppLock isLock)
      {
         if (AllowUse == false)
         {
            throw new DownLoadableAppException("Only allowed for platform level privileged app");
         }
         Log.Info(Tag, string.Format("SetAppLock in {0} setlock {1}", storeid, isLock));
         // The AppLock value goes to native as its integer value, so the members of AppLock must
         // match the lock codes native code expects.
         int ret = Interop.WASDBAPI.WASSetAppLock(storeid, (int)isLock);
         if (ret != 0)
         {
            Log.Error(Tag, string.Format("{0} set app lock fail , res {1}", storeid, ret));
            throw new DownLoadableAppException(storeid + " set app lock fail, ret is " + ret.ToString());
         }
         Log.Info(Tag, string.Format("SetAppLock out {0} setlock {1}", storeid, isLock));

      }


      /// <summary>
      /// 获取最近使用的应用
      /// </summary>
      /// <param name="count">获取最近应用的个数</param>
      /// <returns>返回获取到的DownloadableApp列表</returns>
      public List<DownloadableApp> GetRecentlyUsedAppList(int count)
      {
         if (AllowUse == false)
         {
            throw new DownLoadableAppException("Only allowed for platform level privileged app");
         }
         int listCount = 0;
         IntPtr appList = new IntPtr();
         // count is forwarded without checking. The listCount returned by native, not count,
         // decides how many records the marshaller reads.
         int ret = Interop.WASDBAPI.WASGetRecentlyUsedAppList(count, out appList, out listCount);
         if (ret != 0)
         {
            // As in the other list methods, any nonzero code becomes an exception, so callers must
            // catch it to treat "nothing recent" as an empty result.
            Log.Error(Tag, string.Format("NO app is launched recently in WASDB, res {0}", ret));
            throw new DownLoadableAppException("NO app is launched recently in WASDB, ret is " + ret.ToString());
         }
         List<DownloadableApp> downloadableApps = MarshalAppInfoStructArrayToList(appList, listCount);
         Log.Info(Tag, downloadableApps.Count.ToString());
         for (int i = 0; i < downloadableApps.Count; i++)
         {
            Log.Info(Tag, string.Format("StoreId={0}, AppId={1}, Title={2}, Version={3}, IsLocked={4}, InstalledPath={5}\r\nIconPath={6}, AppsPanelIconPath={7}, InstallDate={8}, PackageName={9}, WidgetCategory={10}, Runtitle={11}, Type={12}, IconColorPick={13},\r\nTitleFontColorPick={14},FirstscreenIconPath={15}, Gamepad={16}, FirstscreenIconDir={17}, Size={18}, UseCount={19}, AppIndex={20}, Featured={21},\r\nAppType={22},InstallState={23}, IsHidden={24}", downloadableApps[i].StoreId, downloadableApps[i].AppId, downloadableApps[i].Title, downloadableApps[i].Version, downloadableApps[i].IsLocked, downloadableApps[i].InstalledPath, downloadableApps[i].IconPath, downloadableApps[i].AppsPanelIconPath, downloadableApps[i].InstallDate, downloadableApps[i].PackageName, downloadableApps[i].WidgetCategory, downloadableApps[i].Runtitle, downloadableApps[i].Type, downloadableApps[i].IconColorPick, downloadableApps[i].TitleFontColorPick, downloadableApps[i].FirstscreenIconPath, downloadableApps[i].Gamepad, downloadableApps[i].FirstscreenIconDir, downloadableApps[i].Size, downloadableApps[i].UseCount, downloadableApps[i].AppIndex, downloadableApps[i].Featured, downloadableApps[i].AppType, downloadableApps[i].InstallState, downloadableApps[i].IsHidden));
            Log.Info(Tag, string.Format("StoreId={0},IsSupportVoice={1}, IsSupportGesture={2}, IsNetwork={3}, IsRemovable={4}, IsDisplay={5},\r\nIsMultiScreen={6},Rating={7}, IsPremiumGame={8}, IsNeedLogin={9}, IsNeedUpdate={10}, InstalledSourceType={11}, IsUpdated={12}, IsTicker={13},\r\nIsMultiScreen2={14},IsMultiTasking={15}, IsUSBApp={16}, IsAgeAuth={17}, AgeLimit={18}, IsNeedUninstall={19}, AmbientScreenSupport={20},\r\nIsIconMultilangSupport={21}, AmbientIconPath={22}, LaunchType={23}, HbbTV={24}, NativeID={25}, WaitingScreenType={26}, LaunchUserData={27},\r\nIsTransparentSupport={28}, IsPartialOverlaySupport={29}, IsWebsdiSupport={30}, IsDiskCache={31}, IsForceLaunchSupport={32},ContentID = {33}", downloadableApps[i].StoreId, downloadableApps[i].IsSupportVoice, downloadableApps[i].IsSupportGesture, downloadableApps[i].IsNetwork, downloadableApps[i].IsRemovable, downloadableApps[i].IsDisplay, downloadableApps[i].IsMultiScreen, downloadableApps[i].Rating, downloadableApps[i].IsPremiumGame, downloadableApps[i].IsNeedLogin, downloadableApps[i].IsNeedUpdate, downloadableApps[i].InstalledSourceType, downloadableApps[i].IsUpdated, downloadableApps[i].IsTicker, downloadableApps[i].IsMultiScreen2, downloadableApps[i].IsMultiTasking, downloadableApps[i].IsUSBApp, downloadableApps[i].IsAgeAuth, downloadableApps[i].AgeLimit, downloadableApps[i].IsNeedUninstall, downloadableApps[i].AmbientScreenSupport, downloadableApps[i].IsIconMultilangSupport, downloadableApps[i].AmbientIconPath, downloadableApps[i].LaunchType, downloadableApps[i].HbbTV, downloadableApps[i].NativeID, downloadableApps[i].WaitingScreenType, downloadableApps[i].LaunchUserData, downloadableApps[i].IsTransparentSupport, downloadableApps[i].IsPartialOverlaySupport, downloadableApps[i].IsWebsdiSupport, downloadableApps[i].IsDiskCache, downloadableApps[i].IsForceLaunchSupport, downloadableApps[i].ContentID));
         }
         return downloadableApps;
      }

      /// <summary>
      /// 查看某个storeid是否是isp应用
      /// </summary>
      /// <param name="storeid">应用的storeId</param>
      /// <returns>是isp应用返回true</returns>
      public bool CheckAppIsISP(string storeid)
      {
         if (AllowUse == false)
         {
            throw new DownLoadableAppException("Only allowed for platform level privileged app");
         }
         // Starts true and flips to false on any nonzero native code. A native error is therefore
         // indistinguishable from a plain "not ISP" answer.
         bool isISP = true;
         Log.Info(Tag, string.Format("CheckAppIsISP in storeid {0} ", storeid));
         // Native returns a status code, not a boolean: 0 is read as yes and every other value as
         // no.
         int ret = Interop.WASDBAPI.WASIsISPApp(storeid);
         if (ret != 0)
         {
            Log.Info(Tag, string.Format("{0} is not isp app, res {1}", storeid, ret));
            isISP = false;
         }
         Log.Info(Tag, string.Format("CheckAppIsISP out storeid {0} is {1} ", storeid, isISP));
         return isISP;
      }


      /// <summary>
      /// 查看某个storeid是否是hybrid应用
      /// </summary>
      /// <param name="storeid">应用的storeId</param>
      /// <returns>是hybrid应用返回true</returns>
      public bool CheckAppIsHybrid(string storeid)
      {
         if (AllowUse == false)
         {
            throw new DownLoadableAppException("Only allowed for platform level privileged app");
         }
         // Same pattern as CheckAppIsISP: true only when the native call returns exactly 0.
         bool isHybrid = true;
         Log.Info(Tag, string.Format("CheckAppIsHybrid in storeid {0} ", storeid));
         // Any nonzero code, error or genuine no, is logged and reported as false.
         int ret = Interop.WASDBAPI.WASIsHybridApp(storeid);
         if (ret != 0)
         {
            Log.Info(Tag, string.Format("{0} is not hybrid app, res {1}", storeid, ret));
            isHybrid = false;
         }
         Log.Info(Tag, string.Format("CheckAppIsHybrid out storeid {0} is {1} ", storeid, isHybrid));
         return isHybrid;
      }


      /// <summary>
      /// 查看某个storeid是否正在安装
      /// </summary>
      /// <param name="storeid">应用的storeId</param>
      /// <returns>正在安装返回true</returns>
      public bool CheckAppIsInstalling(string storeid)
      {
         if (AllowUse == false)
         {
            throw new DownLoadableAppException("Only allowed for platform level privileged app");
         }
         // True only when the native check returns 0; every other code, including failures, yields
         // false.
         bool isInstalling = true;
         Log.Info(Tag, string.Format("CheckAppIsInstalling in storeid {0} ", storeid));
         // Nonzero results are only logged here, never thrown, so a caller cannot tell a failed
         // query from an app that is not installing.
         int ret = Interop.WASDBAPI.WASCheckingIsInstalling(storeid);
         if (ret != 0)
         {
            Log.Info(Tag, string.Format("{0} is not installing app, res {1}", storeid, ret));
            isInstalling = false;
         }
         Log.Info(Tag, string.Format("CheckAppIsInstalling out storeid {0} is {1} ", storeid, isInstalling));
         return isInstalling;
      }

      /// <summary>
      /// 查看应用是否需要显示更新弹窗
      /// </summary>
      /// <param name="id">应用的storeId</param>
      /// <returns>需要显示返回true</returns>
      public bool CheckUpdatePopup(string id)
      {
         if (AllowUse == false)
         {
            throw new DownLoadableAppException("Only allowed for platform level privileged app");
         }
         // True only when the native call returns 0. Unlike most getters here, a nonzero code is
         // not an exception but simply means no popup.
         bool popup = true;
         // id is forwarded unchanged; the log line below calls it a store id.
         int ret = Interop.WASDBAPI.WASCheckUpdatePopup(id);
         if (ret != 0)
         {
            Log.Info(Tag, string.Format("Id = {0} call check update popup, res = {1}", id, ret));
            popup = false;
         }
         Log.Info(Tag, string.Format("CheckUpdatePopup storeid {0} is {1} ", id, popup));
         return popup;
      }

      /// <summary>
      /// 获取FactoryResetType状态值
      /// </summary>
      /// <param name="factoryResetType">返回None(0)/FactoryReset(1)/ServiceReset(2)是FactoryResetType表示系统工厂重置的状态是什么状态</param>
      public void GetFactoryResetType(out FactoryResetType factoryResetType)
      {
         if (AllowUse == false)
         {
            throw new DownLoadableAppException("Only allowed for platform level privileged app");
         }
         int ret = 0;
         Interop.WASDBAPI.was_factory_reset_type_e FactoryResetTypeStatus;
         // Unlike GetDBSyncStatus, no default is written to the out value before throwing on
         // failure.
         ret = Interop.WASDBAPI.WASGetFactoryResetType(out FactoryResetTypeStatus);
         if (ret != 0)
         {
            Log.Error(Tag, string.Format("Get factory reset type failure, res {0}", ret));
            throw new DownLoadableAppException("Get factory reset type failure, res is " + ret.ToString());
         }

         // Numeric cast, so FactoryResetType must share numbering with was_factory_reset_type_e
         // for the result to mean the right state.
         factoryResetType = (FactoryResetType)FactoryResetTypeStatus;
         Log.Info(Tag, string.Format("Factory reset type = {0} ", factoryResetType));
      }

      /// <summary>
      /// 获取AppsyncStartStatus状态值
      /// </summary>
      /// <param name="appsyncStartStatus">返回AppsyncNotStart(0)/AppsyncStart(1)/AppsyncCompleted(2)表示appsync启动状态</param>
      public void GetAppsyncStartStatus(out AppsyncStartStatus appsyncStartStatus)
      {
         if (AllowUse == false)
         {
            throw new DownLoadableAppException("Only allowed for platform level privileged app");
         }
         int ret = 0;
         Interop.WASDBAPI.was_appsync_start_status_e appsyncStartStatusStatus;
         // Same query pattern as GetFactoryResetType: a status-code return plus an out native enum
         // value.
         ret = Interop.WASDBAPI.WASGetAppsyncStartStatus(out appsyncStartStatusStatus);
         if (ret != 0)
         {
            Log.Error(Tag, string.Format("Get appsync start status failure, res {0}", ret));
            throw new DownLoadableAppException("Get appsync start status failure, res is " + ret.ToString());
         }

         // Numeric cast onto AppsyncStartStatus; a native value outside 0 to 2 passes through as
         // an unnamed enum value.
         appsyncStartStatus = (AppsyncStartStatus)appsyncStartStatusStatus;
         Log.Info(Tag, string.Format("Appsync start status = {0} ", appsyncStartStatus));
      }

      /// <summary>
      /// 获取SmarthubResetStatus状态值
      /// </summary>
      /// <param name="smarthubResetStatus">返回SmarthubResetStart(0)/SmarthubResetComplete(1)表示smarthub重置状态</param>
      public void GetSmarthubResetStatus(out SmarthubResetStatus smarthubResetStatus)
      {
         if (AllowUse == false)
         {
            throw new DownLoadableAppException("Only allowed for platform level privileged app");
         }
         int ret = 0;
         Interop.WASDBAPI.was_smarthub_reset_status_e smarthubResetStatusStatus;
         // A nonzero code throws; zero means the out value holds a native reset status.
         ret = Interop.WASDBAPI.WASGetSmarthubResetStatus(out smarthubResetStatusStatus);
         if (ret != 0)
         {
            Log.Error(Tag, string.Format("Get smarthub reset status failure, res {0}", ret));
            throw new DownLoadableAppException("Get smarthub reset status failure, res is " + ret.ToString());
         }

         // Numeric cast onto SmarthubResetStatus, which defines only 0 and 1, so a native value of
         // 2 or more passes through without a name.
         smarthubResetStatus = (SmarthubResetStatus)smarthubResetStatusStatus;
         Log.Info(Tag, string.Format("Smarthub reset status = {0} ", smarthubResetStatus));
      }

      /// <summary>
      /// 获取BootStatus状态值
      /// </summary>
      /// <param name="bootStatus">返回BootInit(0)/BootPreinstallStart(1)/BootPreinstallComplete(2)/BootAppsyncStart(3)/BootAppsyncComplete(4)/BootIconUpdateStart(5)/BootIconUpdateComplete(6)/BootAutoUpdateStart(7)/BootAutoUpdateComplete(8)表示was启动状态</param>
      public void GetWasBootStatus(out BootStatus bootStatus)
      {
         if (AllowUse == false)
         {
            throw new DownLoadableAppException("Only allowed for platform level privileged app");
         }
         int ret = 0;
         Interop.WASDBAPI.was_boot_status_e wasBootStatus;
         // Nonzero means failure and throws before the cast below.
         ret = Interop.WASDBAPI.WASGetWasBootStatus(out wasBootStatus);
         if (ret != 0)
         {
            Log.Error(Tag, string.Format("Get was boot status failure, res {0}", ret));
            throw new DownLoadableAppException("Get was boot status failure, res is " + ret.ToString());
         }

         // Numeric cast onto BootStatus; its nine members must stay in the same order as
         // was_boot_status_e.
         bootStatus = (BootStatus)wasBootStatus;
         Log.Info(Tag, string.Format("Was boot status = {0} ", bootStatus));
      }

      /// <summary>
      /// 获取已安装App id
      /// </summary>
      /// <param name="appId">返回已安装App id</param>
      public void GetInstalledAppId(out string appId)
      {
         if (AllowUse == false)
         {
            throw new DownLoadableAppException("Only allowed for platform level privileged app");
         }
         int ret = 0;
         // Native fills appId on success; on failure the method throws without resetting it.
         ret = Interop.WASDBAPI.WASGetInstalledAppId(out appId);
         if (ret != 0)
         {
            Log.Error(Tag, string.Format("Get installed appId failure, res {0}", ret));
            throw new DownLoadableAppException("Get installed appId failure, res is " + ret.ToString());
         }

         Log.Info(Tag, string.Format("Installed appId = {0} ", appId));
      }

      /// <summary>
      /// 注册工厂重置类型修改通知
      /// </summary>
      /// <param name="FactoryResetTypeChangeEventNotify">通知函数对象</param>
      /// <param name="userData">用户信息</param>
      public void RegisterFactoryResetTypeChangedCB(FactoryResetTypeChangeHandler FactoryResetTypeChangeEventNotify, IntPtr userData)
      {
         if (AllowUse == false)
         {
            throw new DownLoadableAppException("Only allowed for platform level privileged app");
         }
         Log.Info(Tag, "FactoryResetTypeChanged");
         // Stays 0 if the Bridge rejects the delegate with ArgumentException. The native
         // registration below still runs in that case, with 0 as its user data.
         uint FactoryResetTypeCbIndex = 0;
         try
         {
            // The Bridge keeps the caller's delegate and userData under a new uint index. That
            // index, not the caller's userData, is what is handed to the native registration.
            FactoryResetTypeCbIndex = bridge.StoreFactoryResetTypeChangeCallBack(FactoryResetTypeChangeEventNotify, userData);
            Log.Info(Tag, string.Format("StoreFactoryResetTypeChangeCallBack, Index = {0}", FactoryResetTypeCbIndex));
         }
         catch (ArgumentException)
         {
            //In case of same callback is registered multiple times
            Log.Info(Tag, string.Format("callback was already registered with same callback"));
         }
         // Native code receives the Bridge's handler and the index, cast to a pointer-sized value.
         // Because the handler lives in a Bridge field, the delegate stays referenced and is not
         // garbage collected while native code holds it.
         int res = Interop.WASDBAPI.WASRegisterFactoryResetTypeChangedCB(bridge.factoryResetTypeChangehandler, (IntPtr)FactoryResetTypeCbIndex);
         Log.Info(Tag, res.ToString());
         // If native registration fails, the delegate has already been stored in the Bridge by the
         // step above and remains there when this throws.
         if (res != 0)
         {
            Log.Error(Tag, string.Format("Call factory reset type change fail, res {0}", res));
            throw new DownLoadableAppException("Send factory reset type change to webappservice module fail, res = " + res.ToString());
         }
         Log.Info(Tag, string.Format("Call factory reset type change api ok "));
      }

      /// <summary>
      /// 注册appsync启动修改通知
      /// </summary>
      /// <param name="AppsyncStartChangeEventNotify">通知函数对象</param>
      /// <param name="userData">用户信息</param>
      public void RegisterAppsyncStartChangedCB(AppsyncStartChangeHandler AppsyncStartChangeEventNotify, IntPtr userData)
      {
         if (AllowUse == false)
         {
            throw new DownLoadableAppException("Only allowed for platform level privileged app");
         }
         Log.Info(Tag, "AppsyncStartChanged");
         // Same store-then-register order as RegisterFactoryResetTypeChangedCB; this index stays 0
         // when the Bridge throws ArgumentException.
         uint AppsyncStartChangeCbIndex = 0;
         try
         {
            // Stores the delegate and userData in the Bridge's appsync table and returns the index
            // sent to native below.
            AppsyncStartChangeCbIndex = bridge.StoreAppsyncStartChangeCallBack(AppsyncStartChangeEventNotify, userData);
            Log.Info(Tag, string.Format("StoreAppsyncStartChangeCallBack, Index = {0}", AppsyncStartChangeCbIndex));
         }
         catch (ArgumentException)
         {
            //In case of same callback is registered multiple times
            Log.Info(Tag, string.Format("callback was already registered with same callback"));
         }
         // Registers the Bridge's appsync handler rather than the caller's delegate, with the
         // stored index as user data.
         int res = Interop.WASDBAPI.WASRegisterAppsyncStartChangedCB(bridge.appsyncStartChangehandler, (IntPtr)AppsyncStartChangeCbIndex);
         Log.Info(Tag, res.ToString());
         if (res != 0)
         {
            Log.Error(Tag, string.Format("Call appsync start change api fail, res {0}", res));
            throw new DownLoadableAppException("Send appsync start change to webappservice module fail, res = " + res.ToString());
         }
         Log.Info(Tag, string.Format("Call appsync start change api ok "));
      }

      /// <summary>
      /// 注册smarthub重置修改通知
      /// </summary>
      /// <param name="SmarthubResetChangeEventNotify">通知函数对象</param>
      /// <param name="userData">用户信息</param>
      public void RegisterSmarthubResetChangedCB(SmarthubResetChangeHandler SmarthubResetChangeEventNotify, IntPtr userData)
      {
         if (AllowUse == false)
         {
            throw new DownLoadableAppException("Only allowed for platform level privileged app");
         }
         Log.Info(Tag, "SmarthubResetChanged");
         // Index stays 0 unless the Bridge accepts the delegate; the native call below runs either
         // way.
         uint SmarthubResetChangeCbIndex = 0;
         try
         {
            // The Bridge records the caller's delegate and userData for smarthub reset changes and
            // returns their index.
            SmarthubResetChangeCbIndex = bridge.StoreSmarthubResetChangeCallBack(SmarthubResetChangeEventNotify, userData);
            Log.Info(Tag, string.Format("StoreSmarthubResetChangeCallBack, Index = {0}", SmarthubResetChangeCbIndex));
         }
         catch (ArgumentException)
         {
            //In case of same callback is registered multiple times
            Log.Info(Tag, string.Format("callback was already registered with same callback"));
         }
         // The Bridge's smarthub handler is what native code calls back; the caller's delegate is
         // reached only through the Bridge.
         int res = Interop.WASDBAPI.WASRegisterSmarthubResetStatusChangedCB(bridge.smarthubResetChangehandler, (IntPtr)SmarthubResetChangeCbIndex);
         Log.Info(Tag, res.ToString());
         if (res != 0)
         {
            Log.Error(Tag, string.Format("Call smarthub reset change api fail, res {0}", res));
            throw new DownLoadableAppException("Send smarthub reset change to webappservice module fail, res = " + res.ToString());
         }
         Log.Info(Tag, string.Format("Call smarthub reset change api ok "));
      }

      /// <summary>
      /// 注册installed appId修改通知
      /// </summary>
      /// <param name="InstalledAppIdChangeEventNotify">通知函数对象</param>
      /// <param name="userData">用户信息</param>
      public void RegisterInstalledAppIdChangedCB(InstalledAppIdChangeHandler InstalledAppIdChangeEventNotify, IntPtr userData)
      {
         if (AllowUse == false)
         {
            throw new DownLoadableAppException("Only allowed for platform level privileged app");
         }
         Log.Info(Tag, "InstalledAppIdChange");
         // Index stays 0 when the Bridge rejects the delegate, yet native registration still
         // proceeds with that 0.
         uint InstalledAppIdChangeCbIndex = 0;
         try
         {
            // Stores the caller's app-id delegate and userData in the Bridge and returns the index
            // used as native user data.
            InstalledAppIdChangeCbIndex = bridge.StoreInstalledAppIdChangeCallBack(InstalledAppIdChangeEventNotify, userData);
            Log.Info(Tag, string.Format("StoreInstalledAppIdChangeCallBack, Index = {0}", InstalledAppIdChangeCbIndex));
         }
         catch (ArgumentException)
         {
            //In case of same callback is registered multiple times
            Log.Info(Tag, string.Format("callback was already registered with same callback"));
         }
         // The Bridge's handler for installed app id changes is the one registered with native;
         // its string argument reaches the caller through the Bridge.
         int res = Interop.WASDBAPI.WASRegisterInstalledAppIdChangedCB(bridge.installedAppIdChangehandler, (IntPtr)InstalledAppIdChangeCbIndex);
         Log.Info(Tag, res.ToString());
         if (res != 0)
         {
            Log.Error(Tag, string.Format("Call installed appId change api fail, res {0}", res));
            throw new DownLoadableAppException("Send installed appId change to webappservice module fail, res = " + res.ToString());
         }
         Log.Info(Tag, string.Format("Call installed appId change api ok "));
      }

      /// <summary>
      /// 去掉注册工厂重置类型修改通知
      /// </summary>
      /// <param name="FactoryResetTypeChangeEventNotify">通知函数对象</param>
      public void UnRegisterFactoryResetTypeChangedCB(FactoryResetTypeChangeHandler FactoryResetTypeChangeEventNotify)
      {
         if (AllowUse == false)
         {
            throw new DownLoadableAppException("Only allowed for platform level privileged app");
         }
         Log.Info(Tag, "UnRegisterFactoryResetTypeChangedCB invoked.");

         // The delegate is removed from the Bridge first. An ArgumentException from the Bridge is
         // only logged and does not stop the native unregister that follows.
         try
         {
            bridge.RemoveFactoryResetTypeChangeCallBack(FactoryResetTypeChangeEventNotify);
         }
         catch (ArgumentException)
         {
            Log.Info(Tag, string.Format("callback was already unRegistered"));
         }

         // Native unregistration names only the Bridge handler, with no index, so it does not
         // depend on which caller delegate was removed above.
         int res = Interop.WASDBAPI.WASUnRegisterFactoryResetTypeChangedCB(bridge.factoryResetTypeChangehandler);
         Log.Info(Tag, res.ToString());
         if (res != 0)
         {
            Log.Error(Tag, string.Format("Call builtin app service reset api fail, res {0}", res));
            throw new DownLoadableAppException("Send unregister factory reset type change callback to Webappservice module fail, res = " + res.ToString());
         }
         Log.Info(Tag, string.Format("Call unregister factory reset type change api ok "));
      }

      /// <summary>
      /// 去掉注册appsync start 状态修改通知
      /// </summary>
      /// <param name="AppsyncStartChangeEventNotify">通知函数对象</param>
      public void UnRegisterAppsyncStartChangedCB(AppsyncStartChangeHandler AppsyncStartChangeEventNotify)
      {
         if (AllowUse == false)
         {
            throw new DownLoadableAppException("Only allowed for platform level privileged app");
         }
         Log.Info(Tag, "UnRegisterAppsyncStartChangedCB invoked.");

         // Removes the caller's delegate from the Bridge before the native step; an
         // ArgumentException is logged and ignored.
         try
         {
            bridge.RemoveAppsyncStartStatusChangeCallBack(AppsyncStartChangeEventNotify);
         }
         catch (ArgumentException)
         {
            Log.Info(Tag, string.Format("callback was already unRegistered"));
         }

         // Only the Bridge's appsync handler is passed, so the native side is told to drop that
         // handler as a whole.
         int res = Interop.WASDBAPI.WASUnRegisterAppsyncStartChangedCB(bridge.appsyncStartChangehandler);
         Log.Info(Tag, res.ToString());
         if (res != 0)
         {
            Log.Error(Tag, string.Format("Call builtin app service reset api fail, res is {0}", res));
            throw new DownLoadableAppException("Send unregister appsync start status change callback to Webappservice module fail, res = " + res.ToString());
         }
         Log.Info(Tag, string.Format("Call unregister appsync start status api ok "));
      }

      /// <summary>
      /// 去掉注册smarthub reset 修改通知
      /// </summary>
      /// <param name="SmarthubResetChangeEventNotify">通知函数对象</param>
      public void UnRegisterSmarthubResetChangedCB(SmarthubResetChangeHandler SmarthubResetChangeEventNotify)
      {
         if (AllowUse == false)
         {
            throw new DownLoadableAppException("Only allowed for platform level privileged app");
         }
         Log.Info(Tag, "UnRegisterSmarthubResetChangedCB invoked.");

         // Bridge removal comes first; if it throws ArgumentException the method still goes on to
         // unregister natively.
         try
         {
            bridge.RemoveSmarthubResetStatusChangeCallBack(SmarthubResetChangeEventNotify);
         }
         catch (ArgumentException)
         {
            Log.Info(Tag, string.Format("callback was already unRegistered"));
         }

         // Passes the Bridge's smarthub handler alone, with no index, to the native unregister
         // call.
         int res = Interop.WASDBAPI.WASUnRegisterSmarthubResetStatusChangedCB(bridge.smarthubResetChangehandler);
         Log.Info(Tag, res.ToString());
         if (res != 0)
         {
            Log.Error(Tag, string.Format("Call builtin app service reset api fail, res is {0}", res));
            throw new DownLoadableAppException("Send unregister smarthub reset status change callback to Webappservice module fail, res = " + res.ToString());
         }
         Log.Info(Tag, string.Format("Call unregister smarthub reset status api ok "));
      }

      /// <summary>
      /// 去掉注册installed appId修改通知
      /// </summary>
      /// <param name="InstalledAppIdChangeEventNotify">通知函数对象</param>
      public void UnRegisterInstalledAppIdChangedCB(InstalledAppIdChangeHandler InstalledAppIdChangeEventNotify)
      {
         if (AllowUse == false)
         {
            throw new DownLoadableAppException("Only allowed for platform level privileged app");
         }
         Log.Info(Tag, "UnRegisterInstalledAppIdChangedCB invoked.");

         // The caller's delegate is taken out of the Bridge table first; a missing entry surfaces
         // as an ArgumentException that is logged only.
         try
         {
            bridge.RemoveInstalledAppIdChangeCallBack(InstalledAppIdChangeEventNotify);
         }
         catch (ArgumentException)
         {
            Log.Info(Tag, string.Format("callback was already unRegistered"));
         }

         // Native code is asked to drop the Bridge's installed-app-id handler; a nonzero code
         // throws after the Bridge entry is already gone.
         int res = Interop.WASDBAPI.WASUnRegisterInstalledAppIdChangedCB(bridge.installedAppIdChangehandler);
         Log.Info(Tag, res.ToString());
         if (res != 0)
         {
            Log.Error(Tag, string.Format("Call installed appId change api fail, res is {0}", res));
            throw new DownLoadableAppException("Send unregister installed appId change callback to Webappservice module fail, res = " + res.ToString());
         }
         Log.Info(Tag, string.Format("Call unregister installed appId api ok "));
      }

      /// <summary>
      /// 获取指定id downloadableapp结构体信息
      /// </summary>
      /// <param name="id">指定的id</param>
	 /// <returns>downloadableapp结构体信息的json</returns>
      public string GetDownloadableAppJson(string id)
      {
         if (AllowUse == false)
         {
            throw new DownLoadableAppException("Only allowed for platform level privileged app");
         }

         // Same lookup as GetDownloadableApp, but native returns the record as a JSON string, so
         // no struct marshalling happens here.
         int ret = Interop.WASDBAPI.WASGetAppInfoJson(id, out string appInfoJson);
         if (ret != 0)
         {
            Log.Info(Tag, string.Format("{0} dose not exist in WASDB, res {1}", id, ret));
            throw new DownLoadableAppException(id + " this app dose not exist in WASDB, ret is " + ret.ToString());
         }

         return appInfoJson;

      }

      /// <summary>
      /// 获取AppList的json格式
      /// </summary>
      /// <param name="appControl">用户配置信息</param>
      /// <returns>指定信息的DownloadableApp列表</returns>
      public string GetAppListJson(Tizen.Applications.AppControl appControl)
      {
         if (AllowUse == false)
         {
            throw new DownLoadableAppException("Only allowed for platform level privileged app");
         }

         // The query criteria come from the native handle of appControl, which is passed straight
         // to native code. A null appControl fails with NullReferenceException before any native
         // call.
         int ret = Interop.WASDBAPI.WASGetAppListJson(appControl.SafeAppControlHandle, out string AppListJson);

         if (ret != 0)
         {
            Log.Info(Tag, string.Format("can not get applist, res {0}", ret));
            throw new DownLoadableAppException("can not get applist, ret is " + ret.ToString());
         }

         // The JSON text is returned exactly as native produced it; this method neither parses nor
         // checks it.
         return AppListJson;

      }

      /// <summary>
      /// appsync启动状态
      /// </summary>
      public enum AppsyncStartStatus : uint
      {
         /// <summary>
         /// GetAppsyncStartStatus casts the native value numerically onto this enum, so these
         /// numbers must stay in step with was_appsync_start_status_e.
         /// </summary>
         AppsyncNotStart = 0,
         AppsyncStart = 1,
         AppsyncCompleted = 2,
      }

      /// <summary>
      /// was启动状态
      /// </summary>
      public enum BootStatus : uint
      {
         /// <summary>
         /// Values run 0 to 8 in order. GetWasBootStatus casts numerically, so inserting or
         /// reordering a member would shift the meaning of every later value.
         /// </summary>
         BootInit = 0,
         BootPreinstallStart = 1,
         BootPreinstallComplete = 2,
         BootAppsyncStart = 3,
         BootAppsyncComplete = 4,
         BootIconUpdateStart = 5,
         BootIconUpdateComplete = 6,
         BootAutoUpdateStart = 7,
         BootAutoUpdateComplete = 8,
      }

      /// <summary>
      /// 工厂重置类型
      /// </summary>
      public enum FactoryResetType : uint
      {
         /// <summary>
         /// GetFactoryResetType and the registered change callback both deliver values on this
         /// numbering, so members must keep these exact numbers.
         /// </summary>
         None = 0,
         FactoryReset = 1,
         ServiceReset = 2,
      }

      /// <summary>
      /// smarthub重置状态
      /// </summary>
      public enum SmarthubResetStatus : uint
      {
         /// <summary>
         /// Only two states exist here. GetSmarthubResetStatus casts numerically, so any other
         /// native value appears as an unnamed enum value.
         /// </summary>
         SmarthubResetStart = 0,
         SmarthubResetComplete = 1,
      }

   }

}
