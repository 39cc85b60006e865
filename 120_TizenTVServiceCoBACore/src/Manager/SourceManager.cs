using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.System;
using Tizen.TV.Service.SourceList;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.ContentService;
using Tizen.TV.Logger;
using Tizen.TV.Service.Bnr;
using Tizen.TV.Application;
using System.Linq;
using static Tizen.TV.Service.CoBA.Common.FSEventManager;

namespace Tizen.TV.Service.CoBA.Core.Manager
{
    public sealed partial class SourceManager : IConfigStrListener, FSPowerManager.IListener
    {
        #region PRIVATE METHODS

        private static void _PrintSourceInfo(SourceInfo sourceInfo, bool internalCall = false)
        {
            if (sourceInfo == null)
            {
                throw new NullReferenceException("sourceInfo is null");
            }

            List<string> tmpList = new List<string>();

            var editIconPath = !string.IsNullOrEmpty(sourceInfo.EditName) && sourceInfo.EditIconPath.ContainsKey(sourceInfo.EditName) ? sourceInfo.EditIconPath[sourceInfo.EditName] : "-";

            string tmpExInfo = (sourceInfo.SourceType == SourceType.USB) ? "usb => [" + sourceInfo.UsbCalledApp + " | D:" + sourceInfo.UsbDeviceType + " | D:" + sourceInfo.UsbDeviceName + " | Ven:" + sourceInfo.UsbVendorName + " | Vol:" + sourceInfo.UsbVolumeName + " | M:" + sourceInfo.UsbDevicePath + "]" : "";

            tmpList.Add("PSI - Internal:[" + internalCall.ToString() + "]");
            tmpList.Add("PSI  [S:" + sourceInfo.SourceType.ToString() + " | I:" + sourceInfo.MbrActivityIndex.ToString() + "], [E:" + sourceInfo.EditName + " | D:" + sourceInfo.DetectedName + "]");
            tmpList.Add("PSI      [CI:" + sourceInfo.IconPath + " | OI:" + sourceInfo.OrgIconPath + "]");
            tmpList.Add("PSI        [EI:" + editIconPath + "]");
            tmpList.Add("PSI      [LFI:" + sourceInfo.LauncherFocusedIconPath + " | LUFI:" + sourceInfo.LauncherUnfocusedIconPath + "]");
            tmpList.Add("PSI      [U:" + sourceInfo.UniqueKey + "], [C:" + sourceInfo.ConnectionState.ToString() + " | P:" + sourceInfo.PowerState.ToString() + "], [" + sourceInfo.Conditions.ToString() + "], [SC:" + sourceInfo.SourceCategory.ToString() + "], [EDT:" + sourceInfo.EditDeviceType + "], [AM:" + sourceInfo.MbrActivityMode.ToString() + "], [SM:" + sourceInfo.SettingMethod.ToString() + "]");
            tmpList.Add("PSI      " + tmpExInfo);

            foreach (var line in tmpList)
            {
                FSLogger.DebugC(line);
            }
        }

        private static void _PrintSourceInfoList(Dictionary<string, SourceInfo> sourceInfoList, bool internalCall = false)
        {
            if (sourceInfoList == null)
            {
                throw new NullReferenceException("sourceInfoList is null");
            }

            FSLogger.DebugC("SourceInfoList Count : %d1", sourceInfoList.Count);
            try
            {
                foreach (var node in sourceInfoList)
                {
                    FSLogger.DebugC("SourceID : %s1", node.Key);
                    _PrintSourceInfo(node.Value, internalCall);
                }
            }
            catch (Exception e)
            {
                FSLogger.DebugC("Exception: %s1", e.Message);
            }
        }

        private void PrintSourceListChangedEventArgs(SourceListChangedEventArgs args)
        {
            FSLogger.DebugC("PrintSourceListChangedEventArgs");
            _PrintSourceInfoList(args.sourceInfoList, true);
            try
            {
                FSLogger.DebugC("  AddedList : %d1", args.addedList.Count);
                foreach (var name in args.addedList)
                {
                    FSLogger.DebugC("    SourceID : %s1", name);
                }
                FSLogger.DebugC("  RemovedList : %d1", args.removedList.Count);
                foreach (var name in args.removedList)
                {
                    FSLogger.DebugC("    SourceID : %s1", name);
                }
                FSLogger.DebugC("  ModifiedList : %d1", args.modifiedList.Count);
                foreach (var name in args.modifiedList)
                {
                    FSLogger.DebugC("    SourceID : %s1", name);
                }
            }
            catch (Exception e)
            {
                FSLogger.DebugC("Exception: %s1", e.Message);
            }
        }

        private static void DelegateSourceListChanged(SourceChangedEventType eventType, IntPtr userData)
        {
            try
            {
                FSLogger.DebugC("SourceChangedEventType : %s1", FSLogger.GetEnumName(eventType));
                if (eventType == SourceChangedEventType.Unknown)
                {
                    return;
                }
                if (CheckSourceManagerIsFinished())
                {
                    FSLogger.ErrorC("Finshed ==> Do not update SourceList!!!");
                    return;
                }
                if (GetInstance().IsPowerOn() == false)
                {
                    FSLogger.ErrorC("POWER OFF ==> Cannot update SourceList!!!");
                    return;
                }
                FSParallelThread.Task((o) =>
                {
                    OnSourceChangeEvent(new FSEventManager.Object(GetInstance(), new object[] { SourceChangeEventType.SourceList }), FSEventManager.Priority.Low);
                    return null;
                }, null, false, 5000);
            }
            catch (global::System.Threading.ThreadInterruptedException e)
            {
                FSLogger.DebugC(e.Message);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        private static void OnSourceChangeEvent(FSEventManager.Object context, FSEventManager.Priority priority = FSEventManager.Priority.Low)
        {
            if (CheckSourceManagerIsFinished())
            {
                FSLogger.ErrorC("Finished ==> Do not update SourceList!!!");
                return;
            }
            if (GetInstance().IsPowerOn() == false)
            {
                FSLogger.ErrorC("POWER OFF ==> Cannot update SourceList!!!");
                return;
            }

            if (global::System.Threading.Monitor.TryEnter(lockForOnSourceChangeEvent, TimeSpan.FromMilliseconds(500)))
            {
                try
                {
                    using (new CheckTime("OnSourceChangeEvent"))
                    {
                        var eventType = (SourceChangeEventType)((object[])context.param)[0];
                        bool internalCall = ((object[])context.param).Count() == 3 ? (bool)((object[])context.param)[2] : false;
                        FSLogger.InfoC("ESourceChangeEvent from : %s1 [%s2]", FSLogger.GetEnumName(eventType), internalCall ? "T" : "F");

                        SourceManager thiz = (SourceManager)context.userdata;

                        SourceListChangedEventArgs args = null;
                        bool needNotify = false;
                        bool needUpdateCurrentSource = false;

                        switch (eventType)
                        {
                            case SourceChangeEventType.Cache:
                                {
                                    Dictionary<string, SourceInfo> cachedSourceInfoList = (Dictionary<string, SourceInfo>)(((object[])context.param)[1]);

                                    foreach (var item in cachedSourceInfoList)
                                    {
                                        if (item.Value.SourceType == SourceType.DLNA)
                                        {
                                            item.Value.IconPath = null;
                                        }
                                    }

                                    thiz.MakeSourceListChangedEventArgs(cachedSourceInfoList, out args);
                                    SourceListHelper.BuildCachedMountedList(args.sourceInfoList);
                                }
                                break;
                            case SourceChangeEventType.SourceList:
                                Dictionary<string, SourceInfo> sourceInfoListNow;
                                thiz.GetLatestSourceInfoList(out sourceInfoListNow, internalCall);
                                if (sourceInfoListNow == null)
                                    break;
                                // SourceListChangedEventArgs
                                thiz.MakeSourceListChangedEventArgs(sourceInfoListNow, out args);

                                needNotify = true;
                                needUpdateCurrentSource = true;
                                break;
                            case SourceChangeEventType.USBTest:
                                args = (SourceListChangedEventArgs)((object[])context.param)[1];
                                needNotify = true;
                                break;
                        }

                        var argsShouldBeSend = false;
                        if (args != null)
                        {
                            thiz.PrintSourceListChangedEventArgs(args);
                            argsShouldBeSend = ((args.addedList.Count > 0 || args.removedList.Count > 0 || args.modifiedList.Count > 0) || args.mbrChangedList.Count > 0);
                        }

                        if (argsShouldBeSend)
                        {
                            FSLogger.ErrorC("Need to Send [A:%d1|R:%d2|M:%d3|MC:%d4]", args.addedList.Count, args.removedList.Count, args.modifiedList.Count, args.mbrChangedList.Count);
                            thiz.SaveSourceCache(eventType);

                            // SourceListChangedEvent
                            if (needNotify)
                            {
                                thiz.SendSourceListChangedEvent(args, priority);
                            }
                            if (needUpdateCurrentSource)
                            {
                                thiz.TryToUpdateCurrentSource();
                            }
#if !DISABLE_APPFW_SOURCELIST
                            thiz.TryToPreloadMyContents(eventType, args != null ? args.sourceInfoList : null);
#endif
                        }
                        else
                        {
                            FSLogger.ErrorC("No Change - Do NOT Send");
                        }

                        if (retryOnSourceChangeEvent)
                        {
                            thiz._TryToUpdateSourceList(false);
                            retryOnSourceChangeEvent = false;
                        }
                    }
                }
                catch (Exception e)
                {
                    FSLogger.Error(e);
                }
                finally
                {
                    global::System.Threading.Monitor.Exit(lockForOnSourceChangeEvent);
                }
            }
            else
            {
                FSLogger.ErrorC("Already processing... SKIP");
                retryOnSourceChangeEvent = true;
            }
        }
        #endregion
    }
}
