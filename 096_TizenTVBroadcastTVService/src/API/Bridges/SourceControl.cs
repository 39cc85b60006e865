/*
 * Turns source-control requests into remote calls over a TVServiceAPIConnection: switching and
 * deactivating the input source, preview sources, source state and status queries,
 * picture-by-picture layout, count, order and focus, and multi-screen order. Every method builds a
 * fresh MarshalHelperProxy in a fixed sequence: an output slot aimed at a local int result, then
 * the profile id and sub id from the shared tvsHandle, then its own inputs and output slots. It
 * then calls Run with the interface name, a method name and a FunctionCode number. A false result
 * from Run becomes -1; otherwise the method returns the int written into the result slot, and only
 * then copies outputs into the caller's ref parameters.
 */
using System.Collections.Generic;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.TVService.Core;
using Tizen.TV.Broadcast.TVService.Types;

namespace Tizen.TV.Broadcast.TVService.API.Bridges
{
    /// <summary>
    /// One instance keeps a single connection and handle for its whole life, and every public
    /// method reuses both, so calls made through it all carry the same profile and sub id.
    /// </summary>
    internal class SourceControl : TVSDisposable, ISourceControl
    {
        /// <summary>
        /// Members take implicit values from their declaration order, starting at 0: SetSource is
        /// 0, SetSource2 is 1, GetCurrentSourceInfo is 4 and GetMultiScreenOrder is 47. Calls send
        /// these numbers, so inserting or reordering a member shifts the code sent by every call
        /// that uses a later member.
        /// </summary>
        internal enum FunctionCode
        {
            SetSource,
            SetSource2,
            SetSHMSingAttribute,
            DeactivateSource,
            GetCurrentSourceInfo,
            GetPreviousSourceInfo,
            TVServiceStop,
            GetSourceState,
            CheckEXTSourcePlugged,
            SourceLockStatus,
            ResetCurrentSourceInfo,
            LiveTVShowReady,
            LiveTVShowClose,
            IsActive,
            GetAvailablSources,
            CheckSourceStatus,
            StartSourceMonitoring,
            StopSourceMonitoring,
            StartHDMIAnalysis,
            StopHDMIAnalysis,
            PrepareLFDSoundOnVideoCall,
            SetAVMode,
            EnableSignLanguageZoom,
            DisableSignLanguageZoom,
            GetWeakSignalHistory,
            GetHDMIInfoPacket,
            SetPBPLayout,
            GetPBPLayout,
            SetPBPSourceCount,
            GetPBPSourceCount,
            SetPBPSourceOrder,
            GetPBPSourceOrder,
            SetPBPFocus,
            GetPBPFocus,
            SetSourceAndsize,
            SetSourceAnd_2,
            SetSourceAndTemporarySize,
            SetSourceAndTemporarySize_2,
            SetSourceWithDefaultSize,
            SetSourceWithDefaultSize_2,
            SetSourceWithoutChangingSourceInfo,
            SetSourceWithoutChangingSourceInfo_2,
            SetPreviewSource,
            SetPreviewSource_2,
            GetCurrentSourceInfoBeforePreview,
            StopPreviewSource,
            SetMultiScreenOrder,
            GetMultiScreenOrder
        }
        /// <summary>
        /// Set once in the constructor and passed to every Run call.
        /// </summary>
        private TVServiceAPIConnection tvsConnection = null;

        /// <summary>
        /// Used both when waiting for the interface in the constructor and as the target of every
        /// Run call, so all calls address the same interface.
        /// </summary>
        private string interfaceName = "com.quavilor.ISourceControl";

        /// <summary>
        /// The profileId and subId fields are filled by the constructor and pushed on every call by
        /// AddInterfaceProfiling.
        /// </summary>
        private TVSHandle tvsHandle = new TVSHandle();

        /// <summary>
        /// Stores the connection and identity first, then waits on the connection for this
        /// interface, so later method calls go to an interface the connection has been asked to
        /// create.
        /// </summary>
        internal SourceControl(TVServiceAPIConnection pTVSConnection, Profile profileId, ushort subId)
        {
            tvsConnection = pTVSConnection;
            tvsHandle.profileId = profileId;
            tvsHandle.subId = subId;
            tvsConnection.WaitForCreateInterface(interfaceName);
            Logger.Debug("SourceControl -> interface ready");
        }

        /// <summary>
        /// Every method calls this immediately after pushing its result slot, so the profile id and
        /// sub id always sit second and third in the push order, ahead of the method's own
        /// arguments.
        /// </summary>
        private void AddInterfaceProfiling(MarshalHelperProxy helper)
        {
            //Profiling
            helper.PushIn(tvsHandle.profileId);
            // subId is a ushort widened to int before pushing, so a sub id of 5 goes out as the
            // int 5.
            helper.PushIn(((int)tvsHandle.subId));
        }

        /// <summary>
        /// Result flow shared by the non-preview methods: ret starts at -1, the remote side may
        /// overwrite it through the pointer slot, and a failed Run returns -1 directly without
        /// touching any outputs.
        /// </summary>
        public unsafe int SetSource(Source sourcetype, string appID = "NoAppId")
        {
            Logger.Info("SetSource(Source sourcetype, string appID)");
            int ret = -1;
            var helper = new MarshalHelperProxy();
            // The wrapper holds the address of the stack local ret, which is why the method is
            // unsafe. The value is read only after Run returns, while the local is still alive.
            helper.PushOut(new ValueWrapper(&ret, ret.GetType()));
            AddInterfaceProfiling(helper);
            helper.PushIn(sourcetype);
            // Both branches push the same text: the default appID produces the literal NoAppId,
            // and any other value is wrapped unchanged.
            if (appID == "NoAppId")
            {
                var appIDStr = new MarshalableStringUTF8("NoAppId");
                helper.PushIn(appIDStr);
            }
            else
            {
                var appIDStr = new MarshalableStringUTF8(appID);
                helper.PushIn(appIDStr);
            }

            // Sends remote name SetSource with code 0. The overload below uses the same remote
            // name with a different code.
            if (!helper.Run(tvsConnection, interfaceName, "SetSource", (int)FunctionCode.SetSource, false))
            {
                Logger.Error($"Fail: Run(sourceType={sourcetype}, appId={appID}) rtn={ret}");
                return -1;
            }

            Logger.Info($"Run(sourceType={sourcetype}, appId={appID}) rtn={ret}");
            return ret;
        }


        /// <summary>
        /// Same push order as the single-source overload, with serviceid inserted between the
        /// source and appID. It is sent under the remote name SetSource but with
        /// FunctionCode.SetSource2, which is 1.
        /// </summary>
        public unsafe int SetSource(Source sourcetype, ulong serviceid, string appID = "NoAppId")
        {
            Logger.Info("SetSource(Source sourcetype, ulong serviceid, string appID)");
            int ret = -1;
            var helper = new MarshalHelperProxy();
            helper.PushOut(new ValueWrapper(&ret, ret.GetType()));
            AddInterfaceProfiling(helper);
            helper.PushIn(sourcetype);
            helper.PushIn(serviceid);
            if (appID == "NoAppId")
            {
                var appIDStr = new MarshalableStringUTF8("NoAppId");
                helper.PushIn(appIDStr);
            }
            else
            {
                var appIDStr = new MarshalableStringUTF8(appID);
                helper.PushIn(appIDStr);
            }

            if (!helper.Run(tvsConnection, interfaceName, "SetSource", (int)FunctionCode.SetSource2, false))
            {
                Logger.Error($"Fail: Run(sourcetype={sourcetype}, serviceid={serviceid}, appID={appID}) rtn={ret}");
                return -1;
            }

            Logger.Info($"Run(sourcetype={sourcetype}, serviceid={serviceid}, appID={appID}) returned: rtn={ret}");
            return ret;
        }


        /// <summary>
        /// Reads the active source through an output slot; the caller's source is assigned only
        /// when Run succeeds.
        /// </summary>
        public unsafe int GetCurrentSourceInfo(ref Source source)
        {
            int ret = -1;
            var helper = new MarshalHelperProxy();
            helper.PushOut(new ValueWrapper(&ret, ret.GetType()));
            AddInterfaceProfiling(helper);
            // Source.Undefined is the starting value of the output slot and is what gets copied if
            // the remote side writes nothing into it.
            Source currentSource = Source.Undefined;
            helper.PushOut(new ValueWrapper(&currentSource, currentSource.GetType()));

            if (!helper.Run(tvsConnection, interfaceName, "GetCurrentSourceInfo", (int)FunctionCode.GetCurrentSourceInfo, false))
            {
                Logger.Error($"Fail: Run() rtn={ret}");
                return -1;
            }

            // Reached only after a successful Run. On failure the caller's ref argument keeps
            // whatever it held before the call.
            source = currentSource;
            Logger.Info($"Run() returned: source={source}, rtn={ret}");
            return ret;
        }

        /// <summary>
        /// Same output-slot pattern as GetCurrentSourceInfo, starting from SourceState.None. The
        /// caller's sourceState changes only on success.
        /// </summary>
        public unsafe int GetSourceState(ref SourceState sourceState)
        {
            int ret = -1;
            var helper = new MarshalHelperProxy();
            helper.PushOut(new ValueWrapper(&ret, ret.GetType()));
            AddInterfaceProfiling(helper);

            SourceState outSourceState = SourceState.None;
            helper.PushOut(new ValueWrapper(&outSourceState, outSourceState.GetType()));

            if (!helper.Run(tvsConnection, interfaceName, "GetSourceState", (int)FunctionCode.GetSourceState, false))
            {
                Logger.Error($"Fail: Run() rtn={ret}");
                return -1;
            }

            sourceState = outSourceState;
            Logger.Info($"Run() returned: sourceState={sourceState}, rtn={ret}");
            return ret;
        }


        /// <summary>
        /// sources.Count is read for logging before anything is marshaled, so a null list throws
        /// here rather than reaching the remote call.
        /// </summary>
        public unsafe int CheckSourceStatus(List<Source> sources, ref SortedDictionary<Source, SourceStatus> status)
        {
            Logger.Info($"sources.Count={sources.Count}");
            int ret = -1;
            var helper = new MarshalHelperProxy();
            helper.PushOut(new ValueWrapper(&ret, ret.GetType()));
            AddInterfaceProfiling(helper);

            helper.PushIn(sources);
            // The caller's dictionary object itself is pushed as an output, not a local copy, so
            // any results are written into that instance; the ref is never reassigned. The
            // copy-on-success rule of the other getters does not apply here.
            helper.PushOut(status);

            if (!helper.Run(tvsConnection, interfaceName, "CheckSourceStatus", (int)FunctionCode.CheckSourceStatus, false))
            {
                Logger.Error($"Fail: Run() rtn={ret}");
                return -1;
            }

            Logger.Info($"Run() returned: rtn={ret}");

            return ret;
        }

        /// <summary>
        /// Pushes only the result slot and the profiling pair, because the remote operation takes
        /// no arguments of its own.
        /// </summary>
        public unsafe int DeactivateSource()
        {
            Logger.Info("SetSource(Source sourcetype, string appID)");
            int ret = -1;
            var helper = new MarshalHelperProxy();
            helper.PushOut(new ValueWrapper(&ret, ret.GetType()));
            AddInterfaceProfiling(helper);

            if (!helper.Run(tvsConnection, interfaceName, "DeactivateSource", (int)FunctionCode.DeactivateSource, false))
            {
                Logger.Error($"Fail: Run() rtn={ret}");
                return -1;
            }

            Logger.Info($"Run() returned: rtn={ret}");
            return ret;
        }


        /// <summary>
        /// The layout string is wrapped in MarshalableStringUTF8 and pushed as the only input after
        /// the profiling pair.
        /// </summary>
        public unsafe int SetPBPLayout(string layout)
        {
            Logger.Info($"SetPBPLayout(string layout)");
            int ret = -1;
            var helper = new MarshalHelperProxy();
            helper.PushOut(new ValueWrapper(&ret, ret.GetType()));
            AddInterfaceProfiling(helper);
            var layoutStr = new MarshalableStringUTF8(layout);
            helper.PushIn(layoutStr);

            if (!helper.Run(tvsConnection, interfaceName, "SetPBPLayout", (int)FunctionCode.SetPBPLayout, false))
            {
                Logger.Error($"Fail: Run(layout={layout}) returned: rtn={ret}");
                return -1;
            }

            Logger.Info($"Run(layout={layout}) returned: rtn={ret}");
            return ret;
        }

        /// <summary>
        /// An empty MarshalableStringUTF8 is pushed as the output slot, and its Str is read only
        /// after Run succeeds.
        /// </summary>
        public unsafe int GetPBPLayout(ref string layout)
        {
            Logger.Info($"GetPBPLayout(string layout)");
            int ret = -1;
            var helper = new MarshalHelperProxy();
            helper.PushOut(new ValueWrapper(&ret, ret.GetType()));
            AddInterfaceProfiling(helper);
            var layoutStr = new MarshalableStringUTF8();
            helper.PushOut(layoutStr);

            if (!helper.Run(tvsConnection, interfaceName, "GetPBPLayout", (int)FunctionCode.GetPBPLayout, false))
            {
                Logger.Error($"Fail: Run() returned: layout={layout}, rtn={ret}");
                return -1;
            }

            // On success the caller's layout is replaced by the text the remote side wrote into
            // layoutStr.
            layout = (layoutStr.Str);
            Logger.Info($"Run() returned: layout={layout}, rtn={ret}");
            return ret;
        }

        /// <summary>
        /// Pushes the uint count as its only input and returns the remote result, or -1 if Run
        /// fails.
        /// </summary>
        public unsafe int SetPBPSourceCount(uint sourceCount)
        {
            Logger.Info($"SetPBPSourceCount(uint sourceCount)");
            int ret = -1;
            var helper = new MarshalHelperProxy();
            helper.PushOut(new ValueWrapper(&ret, ret.GetType()));
            AddInterfaceProfiling(helper);
            helper.PushIn(sourceCount);

            if (!helper.Run(tvsConnection, interfaceName, "SetPBPSourceCount", (int)FunctionCode.SetPBPSourceCount, false))
            {
                Logger.Error($"Fail: Run(sourceCount={sourceCount}) returned: rtn={ret}");
                return -1;
            }

            Logger.Info($"Run(sourceCount={sourceCount}) returned: rtn={ret}");
            return ret;
        }

        /// <summary>
        /// Example: if the caller passes 3 and Run fails, the caller still holds 3 and gets -1. If
        /// Run succeeds and writes 2 into outSourceCount, the caller gets 2 along with the remote
        /// result.
        /// </summary>
        public unsafe int GetPBPSourceCount(ref uint sourceCount)
        {
            Logger.Info($"GetPBPSourceCount(ref uint sourceCount)");
            int ret = -1;
            var helper = new MarshalHelperProxy();
            helper.PushOut(new ValueWrapper(&ret, ret.GetType()));
            AddInterfaceProfiling(helper);
            uint outSourceCount = 0;
            helper.PushOut(new ValueWrapper(&outSourceCount, outSourceCount.GetType()));

            if (!helper.Run(tvsConnection, interfaceName, "GetPBPSourceCount", (int)FunctionCode.GetPBPSourceCount, false))
            {
                Logger.Error($"Fail: Run() returned: sourceCount={sourceCount}, rtn={ret}");
                return -1;
            }

            sourceCount = outSourceCount;
            Logger.Info($"Run() returned: sourceCount={sourceCount}, rtn={ret}");
            return ret;
        }

        /// <summary>
        /// Setter counterpart of GetPBPSourceOrder: a single uint input after the profiling pair.
        /// </summary>
        public unsafe int SetPBPSourceOrder(uint sourceOrder)
        {
            Logger.Info($"SetPBPSourceOrder(uint  sourceOrder)");
            int ret = -1;
            var helper = new MarshalHelperProxy();
            helper.PushOut(new ValueWrapper(&ret, ret.GetType()));
            AddInterfaceProfiling(helper);
            helper.PushIn(sourceOrder);

            if (!helper.Run(tvsConnection, interfaceName, "SetPBPSourceOrder", (int)FunctionCode.SetPBPSourceOrder, false))
            {
                Logger.Error($"Fail: Run(sourceOrder={sourceOrder}) returned: rtn={ret}");
                return -1;
            }

            Logger.Info($"Run(sourceOrder={sourceOrder}) returned: rtn={ret}");
            return ret;
        }

        /// <summary>
        /// Reads the order into a local uint that starts at 0, and copies it to sourceOrder only on
        /// success.
        /// </summary>
        public unsafe int GetPBPSourceOrder(ref uint sourceOrder)
        {
            Logger.Info($"GetPBPSourceOrder(ref uint sourceOrder)");
            int ret = -1;
            var helper = new MarshalHelperProxy();
            helper.PushOut(new ValueWrapper(&ret, ret.GetType()));
            AddInterfaceProfiling(helper);
            uint outSourceOrder = 0;
            helper.PushOut(new ValueWrapper(&outSourceOrder, outSourceOrder.GetType()));

            if (!helper.Run(tvsConnection, interfaceName, "GetPBPSourceOrder", (int)FunctionCode.GetPBPSourceOrder, false))
            {
                Logger.Error($"Run() returned: sourceOrder={sourceOrder}, rtn={ret}");
                return -1;
            }

            sourceOrder = outSourceOrder;
            Logger.Info($"Run() returned: sourceOrder={sourceOrder}, rtn={ret}");
            return ret;
        }

        /// <summary>
        /// Pushes focus and then focusType, in that order, after the profiling pair.
        /// </summary>
        public unsafe int SetPBPFocus(uint focus, FocusType focusType)
        {
            Logger.Info($"SetPBPFocus(uint focus)");
            int ret = -1;
            var helper = new MarshalHelperProxy();
            helper.PushOut(new ValueWrapper(&ret, ret.GetType()));
            AddInterfaceProfiling(helper);
            helper.PushIn(focus);
            helper.PushIn(focusType);

            if (!helper.Run(tvsConnection, interfaceName, "SetPBPFocus", (int)FunctionCode.SetPBPFocus, false))
            {
                Logger.Error($"Run(focus={focus}, focusType={focusType}) returned: rtn={ret}");
                return -1;
            }

            Logger.Info($"Run(focus={focus}, focusType={focusType}) returned: rtn={ret}");
            return ret;
        }

        /// <summary>
        /// focusType is an input here, not an output, and only focus is returned through ref.
        /// </summary>
        public unsafe int GetPBPFocus(ref uint focus, FocusType focusType)
        {
            Logger.Info($"GetPBPFocus(ref uint focus)");
            int ret = -1;
            var helper = new MarshalHelperProxy();
            helper.PushOut(new ValueWrapper(&ret, ret.GetType()));
            AddInterfaceProfiling(helper);
            uint outFocus = 0;
            helper.PushOut(new ValueWrapper(&outFocus, outFocus.GetType()));
            // The output slot for focus is pushed before focusType, so the push order differs from
            // SetPBPFocus, where focus comes first as an input.
            helper.PushIn(focusType);

            if (!helper.Run(tvsConnection, interfaceName, "GetPBPFocus", (int)FunctionCode.GetPBPFocus, false))
            {
                Logger.Error($"Fail: Run(focusType={focusType}) returned: focus={focus}, rtn={ret}");
                return -1;
            }

            focus = outFocus;
            Logger.Info($"Run(focusType={focusType}) returned: focus={focus}, rtn={ret}");
            return ret;
        }

        /// <summary>
        /// From here on, every method joins the success and failure paths: a failed Run forces ret
        /// to -1 and falls through, so helper.Destroy runs in both cases before returning.
        /// </summary>
        public unsafe int SetPreviewSource(Source sourceType, string appID = "NoAppId")
        {
            int ret = -1;
            var helper = new MarshalHelperProxy();
            helper.PushOut(new ValueWrapper(&ret, ret.GetType()));
            AddInterfaceProfiling(helper);
            helper.PushIn(sourceType);
            // As in SetSource, either branch pushes the appID text unchanged, with the default
            // yielding NoAppId.
            if (appID == "NoAppId")
            {
                var appIDStr = new MarshalableStringUTF8("NoAppId");
                helper.PushIn(appIDStr);
            }
            else
            {
                var appIDStr = new MarshalableStringUTF8(appID);
                helper.PushIn(appIDStr);
            }

            if (!helper.Run(tvsConnection, interfaceName, "SetPreviewSource", (int)FunctionCode.SetPreviewSource, false))
            {
                Logger.Error($"Fail: Run(sourcetype={sourceType}, appID={appID}) rtn={ret}");
                ret = -1;
            }
            else
            {
                Logger.Info($"Run(sourcetype={sourceType}, appID={appID}) returned: rtn={ret}");
            }

            // Runs after both the success and the failure branch, so the helper is destroyed
            // exactly once per call.
            helper.Destroy();
            return ret;
        }

        /// <summary>
        /// Sent under the distinct remote name SetPreviewSource_2 with
        /// FunctionCode.SetPreviewSource_2, which is 43, with serviceId pushed between the source
        /// and appID.
        /// </summary>
        public unsafe int SetPreviewSource(Source sourceType, ulong serviceId, string appID = "NoAppId")
        {
            Logger.Info("SetSource(Source sourcetype, ulong serviceid, string appID)");
            int ret = -1;
            var helper = new MarshalHelperProxy();
            helper.PushOut(new ValueWrapper(&ret, ret.GetType()));
            AddInterfaceProfiling(helper);
            helper.PushIn(sourceType);
            helper.PushIn(serviceId);
            if (appID == "NoAppId")
            {
                var appIDStr = new MarshalableStringUTF8("NoAppId");
                helper.PushIn(appIDStr);
            }
            else
            {
                var appIDStr = new MarshalableStringUTF8(appID);
                helper.PushIn(appIDStr);
            }

            if (!helper.Run(tvsConnection, interfaceName, "SetPreviewSource_2", (int)FunctionCode.SetPreviewSource_2, false))
            {
                Logger.Error($"Fail: Run(sourcetype={sourceType}, serviceid={serviceId}, appID={appID}) rtn={ret}");
                ret = -1;
            }
            else
            {
                Logger.Info($"Run(sourcetype={sourceType}, serviceid={serviceId}, appID={appID}) returned: rtn={ret}");
            }

            helper.Destroy();
            return ret;
        }

        /// <summary>
        /// Same shape as GetCurrentSourceInfo, but it uses the joined success and failure flow with
        /// Destroy. The caller's source is assigned only in the success branch.
        /// </summary>
        public unsafe int GetCurrentSourceInfoBeforePreview(ref Source source)
        {
            int ret = -1;
            var helper = new MarshalHelperProxy();
            helper.PushOut(new ValueWrapper(&ret, ret.GetType()));
            AddInterfaceProfiling(helper);

            Source currentSource = Source.Undefined;
            helper.PushOut(new ValueWrapper(&currentSource, currentSource.GetType()));

            if (!helper.Run(tvsConnection, interfaceName, "GetCurrentSourceInfoBeforePreview", (int)FunctionCode.GetCurrentSourceInfoBeforePreview, false))
            {
                Logger.Error($"Fail: Run() rtn={ret}");
                ret = -1;
            }
            else
            {
                source = currentSource;
                Logger.Info($"Run() returned: source={source}, rtn={ret}");
            }

            helper.Destroy();
            return ret;
        }

        /// <summary>
        /// Takes no arguments beyond the profiling pair, and returns the remote result or -1,
        /// destroying the helper either way.
        /// </summary>
        public unsafe int StopPreviewSource()
        {
            Logger.Info("StopPreviewSource()");
            int ret = -1;
            var helper = new MarshalHelperProxy();
            helper.PushOut(new ValueWrapper(&ret, ret.GetType()));
            AddInterfaceProfiling(helper);

            if (!helper.Run(tvsConnection, interfaceName, "StopPreviewSource", (int)FunctionCode.StopPreviewSource, false))
            {
                Logger.Error($"Fail: Run() rtn={ret}");
                ret = -1;
            }
            else
            {
                Logger.Info($"Run() returned: rtn={ret}");
            }

            helper.Destroy();
            return ret;
        }

        /// <summary>
        /// The order string is wrapped and pushed as the only input. The result is -1 on a failed
        /// Run, otherwise the remote value.
        /// </summary>
        public unsafe int SetMultiScreenOrder(string order)
        {
            int ret = -1;
            var helper = new MarshalHelperProxy();
            helper.PushOut(new ValueWrapper(&ret, ret.GetType()));
            AddInterfaceProfiling(helper);
            var orderStr = new MarshalableStringUTF8(order);
            helper.PushIn(orderStr);

            if (!helper.Run(tvsConnection, interfaceName, "SetMultiScreenOrder", (int)FunctionCode.SetMultiScreenOrder, false))
            {
                Logger.Error($"Fail: Run(order={order}) rtn={ret}");
                ret = -1;
            }
            else
            {
                Logger.Info($"Run(order={order}) returned: rtn={ret}");
            }

            helper.Destroy();
            return ret;
        }

        /// <summary>
        /// An empty MarshalableStringUTF8 serves as the output slot. The caller's order is
        /// overwritten with its Str only when Run succeeds, so on failure the original string is
        /// kept.
        /// </summary>
        public unsafe int GetMultiScreenOrder(ref string order)
        {
            int ret = -1;
            var helper = new MarshalHelperProxy();
            helper.PushOut(new ValueWrapper(&ret, ret.GetType()));
            AddInterfaceProfiling(helper);
            var orderStr = new MarshalableStringUTF8();
            helper.PushOut(orderStr);

            if (!helper.Run(tvsConnection, interfaceName, "GetMultiScreenOrder", (int)FunctionCode.GetMultiScreenOrder, false))
            {
                Logger.Error($"Fail: Run() rtn={ret}");
                ret = -1;
            }
            else
            {
                order = orderStr.Str;
                Logger.Info($"Run() returned: order={order}, rtn={ret}");
            }

            helper.Destroy();
            return ret;
        }
    }
}
