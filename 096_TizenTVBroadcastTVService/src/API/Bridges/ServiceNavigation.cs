/*
 * Bridges service-navigation requests to a remote TV service. Each public method builds a
 * MarshalHelperProxy and pushes, in order, a return-value slot, the profile id and sub id held in
 * tvsHandle, and then its own inputs and output slots. It runs the proxy over the shared
 * tvsConnection under interfaceName with a FunctionCode index, then destroys the proxy. Scalar
 * outputs are written into stack locals through pointers and copied to ref parameters or passed
 * objects only when Run succeeds. A failed Run always gives -1; otherwise the remote return value
 * is passed back.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.TVService.Core;
using Tizen.TV.Broadcast.TVService.Types;

namespace Tizen.TV.Broadcast.TVService.API.Bridges
{
    internal class ServiceNavigation : TVSDisposable, IServiceNavigation
    {   // Marshal Helper Specific
        /// <summary>
        /// Shared connection every call runs over; it is set once by the constructor.
        /// </summary>
        private TVServiceAPIConnection tvsConnection = null;
        /// <summary>
        /// Interface name sent with every Run call and waited on in the constructor; FunctionCode
        /// indexes are looked up within this interface.
        /// </summary>
        private string interfaceName = "com.quavilor.IServiceNavigation";
        /// <summary>
        /// Holds the profile id and sub id that _AddInterfaceProfiling pushes right after the
        /// return slot on every call; the constructor sets them and nothing here changes them
        /// later.
        /// </summary>
        private TVSHandle tvsHandle = new TVSHandle();

        // Interface function Codes
        internal enum FunctionCode
        {
            /// <summary>
            /// The integer value, not the name, is what Run sends, so each number must keep
            /// matching the remote interface's function index; renumbering an entry would call a
            /// different remote function. Several methods use a numbered variant, e.g.
            /// GetLatestTvPlusService sends GetLatestTVPlusService2 (47).
            /// </summary>
            SetService = 0,
            SetQuietService = 1,
            TuneAlone = 2,
            TuneForFeedingSI = 3,
            GetTVMode2 = 4,
            SetTVMode = 5,
            SetTVModeInfo = 6,
            ResetCurrentTVModeInfo = 7,
            ResetCurrentServiceInfo = 8,
            ResetPreviousServiceInfo = 9,
            ResetServiceInfo = 10,
            GetCurrentServiceInfo = 11,
            SetPreviousServiceInfo = 12,
            GetPreviousServiceInfo = 13,
            CheckService = 14,
            SetServiceWithoutChangingServiceInfo = 15,
            SetServiceWithoutChangingPreviousServiceInfo = 16,
            GetNextService2 = 17,
            GetPreviousService3 = 18,
            GetOptimumService = 19,
            GetDefaultServiceInfo = 20,
            SetServiceNonDestructive = 21,
            SetDTVMode = 22,
            SetVideoPID = 23,
            SetAudioPID = 24,
            StartSatelliteSetting = 25,
            StopSatelliteSetting = 26,
            GetDynamicSIState = 27,
            SetDynamicSIState = 28,
            SetQuietServiceNonDestructive = 29,
            GetStartService = 30,
            GetServiceList = 31,
            GetQuietServiceInfo = 32,
            GetServiceCount = 33,
            SetCurrentServiceInfo = 34,
            NonDestructiveTuneAllowed = 35,
            GetCurrentServiceInfo2 = 36,
            TuneBarkerChannel = 37,
            SetNextService = 38,
            SetPreviousService = 39,
            SetOptimumService = 40,
            SetNextService2 = 41,
            SetPreviousService3 = 42,
            SetOptimumService2 = 43,
            GetAvailableTVModes = 44,
            GetLatestTVPlusService = 45,
            SetDynamicLinkageService = 46,
            GetLatestTVPlusService2 = 47,
            SetLatestTVPlusService = 48,
            GetLatestRFService = 49,
            SetServiceBG = 50,
            GetDRMErrorCode = 51,
            NotifyTVPlusTuneCompleted = 52,
            ResetLatestTVPlusService = 53,
            SetTVMode2 = 54,
            SetServiceWithoutChangingServiceInfo2 = 55,
            SetServiceWithoutChangingPreviousServiceInfo2 = 56
        }//ServiceNavigation.FunctionCode

        /// <summary>
        /// The constructor returns only after WaitForCreateInterface has been called for
        /// interfaceName, so no method can run on this object before that point.
        /// </summary>
        internal ServiceNavigation(TVServiceAPIConnection pTVSConnection, Profile profileId, ushort subId)
        {
            tvsHandle.profileId = profileId;
            tvsHandle.subId = subId;
            tvsConnection = pTVSConnection;

            tvsConnection.WaitForCreateInterface(interfaceName);

            Logger.Debug("ServiceNavigation -> interface ready");
        }
        /// <summary>
        /// Pushes the profile id and then the sub id, widened from ushort to int (e.g. 3 is sent as
        /// int 3). Every method calls this right after pushing the return slot, so these two always
        /// precede the method's own arguments.
        /// </summary>
        private void _AddInterfaceProfiling(MarshalHelperProxy helper)
        {
            helper.PushIn(tvsHandle.profileId);
            helper.PushIn((int)tvsHandle.subId);
        }

        /// <summary>
        /// Both halves of the mode are output slots, and the remote side fills them; the Air/ATSC
        /// initial values are only what the locals hold before Run. The results are copied into
        /// tvMode's fields only on success.
        /// </summary>
        public unsafe int GetTvMode(TvMode tvMode)
        {
            int rtnValue = -1;
            MarshalHelperProxy marshalProxy = new MarshalHelperProxy();
            // The wrapper holds a pointer to the stack local rtnValue, so Run writes the remote
            // result straight into it; that is why the method is unsafe and why the local is read
            // only after Run.
            marshalProxy.PushOut(new ValueWrapper(&rtnValue, rtnValue.GetType()));

            _AddInterfaceProfiling(marshalProxy);

            AntennaMode antennaMode = AntennaMode.Air;
            ServiceMode serviceMode = ServiceMode.ATSC;

            marshalProxy.PushOut(new ValueWrapper(&antennaMode, antennaMode.GetType()));
            marshalProxy.PushOut(new ValueWrapper(&serviceMode, serviceMode.GetType()));

            // The method-name string and the FunctionCode (GetTVMode2, 4) are sent together; the
            // code selects the remote function.
            if (!marshalProxy.Run(tvsConnection, interfaceName, "GetTvMode", (int)FunctionCode.GetTVMode2))
            {
                Logger.Error($"Fail: Run() rtn={rtnValue}");
                // Any value written into rtnValue before the failure is discarded, so callers see
                // exactly -1.
                rtnValue = -1;
            }
            else
            {
                tvMode.antennaMode = antennaMode;
                tvMode.serviceMode = serviceMode;
                Logger.Info($"Run() returned: tvMode=({tvMode.antennaMode},{tvMode.serviceMode}), rtn={rtnValue}");
            }
            marshalProxy.Destroy();
            return rtnValue;
        }

        /// <summary>
        /// Sends the antenna mode, the service mode and an app id as a UTF-8 string; the default
        /// "NoAppId" is sent as-is when no app id is given.
        /// </summary>
        public unsafe int SetTvMode(TvMode tvMode, string appID = "NoAppId")
        {
            int rtnValue = -1;
            MarshalHelperProxy marshalProxy = new MarshalHelperProxy();
            marshalProxy.PushOut(new ValueWrapper(&rtnValue, rtnValue.GetType()));
            _AddInterfaceProfiling(marshalProxy);
            marshalProxy.PushIn(tvMode.antennaMode);
            marshalProxy.PushIn(tvMode.serviceMode);

            // Both branches push a MarshalableStringUTF8 holding the same text as appID, so the
            // default and any other id are sent the same way.
            if (appID == "NoAppId")
            {
                MarshalableStringUTF8 marshalableAppId = new MarshalableStringUTF8("NoAppId");
                marshalProxy.PushIn(marshalableAppId);
            }
            else
            {
                MarshalableStringUTF8 marshalableAppId = new MarshalableStringUTF8(appID);
                marshalProxy.PushIn(marshalableAppId);
            }

            if (!marshalProxy.Run(tvsConnection, interfaceName, "SetTvMode", (int)FunctionCode.SetTVMode))
            {
                Logger.Error($"Fail: Run(tvMode=({tvMode.antennaMode},{tvMode.serviceMode}), appId={appID}) rtn={rtnValue}");
                // This path destroys the proxy before returning, like GetTvMode.
                marshalProxy.Destroy();
                return -1;
            }

            Logger.Info($"Run(tvMode=({tvMode.antennaMode},{tvMode.serviceMode}), appId={appID}) rtn={rtnValue}");
            marshalProxy.Destroy();
            return rtnValue;
        }

        /// <summary>
        /// Like SetTvMode, but with a cacheOnly flag pushed after the two mode fields in place of
        /// the app id.
        /// </summary>
        public unsafe int SetTvModeInfo(TvMode tvMode, bool cacheOnly)
        {
            int rtnValue = -1;
            MarshalHelperProxy marshalProxy = new MarshalHelperProxy();
            marshalProxy.PushOut(new ValueWrapper(&rtnValue, rtnValue.GetType()));
            _AddInterfaceProfiling(marshalProxy);

            marshalProxy.PushIn(tvMode.antennaMode);
            marshalProxy.PushIn(tvMode.serviceMode);
            marshalProxy.PushIn(cacheOnly);

            if (!marshalProxy.Run(tvsConnection, interfaceName, "SetTvModeInfo", (int)FunctionCode.SetTVModeInfo))
            {
                Logger.Error($"Fail: Run(tvMode=({tvMode.antennaMode},{tvMode.serviceMode}), cacheOnly={cacheOnly}) rtn={rtnValue}");
                marshalProxy.Destroy();
                return -1;
            }

            Logger.Info($"Run(tvMode=({tvMode.antennaMode},{tvMode.serviceMode}), cacheOnly={cacheOnly}) returned: rtn={rtnValue}");
            marshalProxy.Destroy();
            return rtnValue;
        }

        /// <summary>
        /// service is pushed as an output object that Run fills in place; tvMode selects which
        /// mode's current service is read, using function code GetCurrentServiceInfo (11).
        /// </summary>
        public unsafe int GetCurrentServiceInfo(TvMode tvMode, CriteriaHelper fetchCriteria, ServiceData service)
        {
            int rtnValue = -1;

            MarshalHelperProxy marshalProxy = new MarshalHelperProxy();
            marshalProxy.PushOut(new ValueWrapper(&rtnValue, rtnValue.GetType()));
            _AddInterfaceProfiling(marshalProxy);

            marshalProxy.PushIn(tvMode.antennaMode);
            marshalProxy.PushIn(tvMode.serviceMode);
            marshalProxy.PushIn(fetchCriteria);
            marshalProxy.PushOut(service);

            if (!marshalProxy.Run(tvsConnection, interfaceName, "GetCurrentServiceInfo", (int)FunctionCode.GetCurrentServiceInfo))
            {
                Logger.Error($"Fail: Run(tvMode=({tvMode.antennaMode},{tvMode.serviceMode})) rtn={rtnValue}");
                // Execution carries on after a failure, so the Info line below is also logged,
                // with rtn=-1, before the proxy is destroyed.
                rtnValue = -1;
            }

            Logger.Info($"Run(tvMode=({tvMode.antennaMode},{tvMode.serviceMode})) returned: rtn={rtnValue}");
            marshalProxy.Destroy();
            return rtnValue;
        }

        /// <summary>
        /// Shares the remote method name with the overload above but sends no TV mode, and it uses
        /// function code GetCurrentServiceInfo2 (36) so the remote side can tell the two apart.
        /// </summary>
        public unsafe int GetCurrentServiceInfo(CriteriaHelper fetchCriteria, ServiceData service)
        {
            int rtnValue = -1;

            MarshalHelperProxy marshalProxy = new MarshalHelperProxy();
            marshalProxy.PushOut(new ValueWrapper(&rtnValue, rtnValue.GetType()));
            _AddInterfaceProfiling(marshalProxy);

            marshalProxy.PushIn(fetchCriteria);
            marshalProxy.PushOut(service);

            if (!marshalProxy.Run(tvsConnection, interfaceName, "GetCurrentServiceInfo", (int)FunctionCode.GetCurrentServiceInfo2))
            {
                Logger.Error($"Fail: Run() rtn={rtnValue}");
                marshalProxy.Destroy();
                return -1;
            }

            Logger.Info($"Run() returned: rtn={rtnValue}");
            marshalProxy.Destroy();
            return rtnValue;

        }

        /// <summary>
        /// The services list is pushed as an output between criteria and the mode arguments; the
        /// push order must match the argument order of the remote function, so inserting a push
        /// elsewhere would shift every later argument.
        /// </summary>
        public unsafe int GetServiceList(CriteriaHelper criteria, List<ServiceData> services, TvMode tvMode,
                                         ServiceListType serviceListType, bool includeDefaultCurrent)
        {
            int rtnValue = -1;

            MarshalHelperProxy marshalProxy = new MarshalHelperProxy();
            marshalProxy.PushOut(new ValueWrapper(&rtnValue, rtnValue.GetType()));
            _AddInterfaceProfiling(marshalProxy);

            marshalProxy.PushIn(criteria);
            marshalProxy.PushOut(services);
            marshalProxy.PushIn(tvMode.antennaMode);
            marshalProxy.PushIn(tvMode.serviceMode);
            marshalProxy.PushIn(serviceListType);
            marshalProxy.PushIn(includeDefaultCurrent);

            if (!marshalProxy.Run(tvsConnection, interfaceName, "GetServiceList", (int)FunctionCode.GetServiceList))
            {
                Logger.Error($"Fail: Run(tvMode=({tvMode.antennaMode},{tvMode.serviceMode}), serviceListType={serviceListType}, includeDefaultCurrent={includeDefaultCurrent}) rtn={rtnValue}");
                marshalProxy.Destroy();
                return -1;
            }

            Logger.Info($"Run(tvMode=({tvMode.antennaMode},{tvMode.serviceMode}) serviceListType={serviceListType}, includeDefaultCurrent={includeDefaultCurrent}) returned: rtn={rtnValue}");
            marshalProxy.Destroy();
            return rtnValue;
        }

        /// <summary>
        /// Uses a new TvMode(), the Displayable list type and no default current service.
        /// </summary>
        public int GetServiceList(CriteriaHelper criteria, List<ServiceData> services)
        {
            return GetServiceList(criteria, services, new TvMode(), ServiceListType.Displayable, false);
        }

        /// <summary>
        /// count is written only after a successful Run, so on failure the caller's variable keeps
        /// its old value. Unlike GetServiceList, the whole TvMode is pushed as one argument rather
        /// than as its two fields.
        /// </summary>
        public unsafe int GetServiceCount(CriteriaHelper criteria, ref int count,
                                          TvMode tvMode, ServiceListType serviceListType)
        {
            int rtnValue = -1;

            MarshalHelperProxy marshalProxy = new MarshalHelperProxy();
            marshalProxy.PushOut(new ValueWrapper(&rtnValue, rtnValue.GetType()));
            _AddInterfaceProfiling(marshalProxy);

            marshalProxy.PushIn(criteria);
            int countPushed = 0;
            // The count slot is wrapped with rtnValue's type, int, which is also the type of
            // countPushed.
            marshalProxy.PushOut(new ValueWrapper(&countPushed, rtnValue.GetType()));
            marshalProxy.PushIn(tvMode);
            marshalProxy.PushIn(serviceListType);

            if (!marshalProxy.Run(tvsConnection, interfaceName, "GetServiceCount", (int)FunctionCode.GetServiceCount))
            {
                Logger.Error($"Fail: Run(tvMode=({tvMode.antennaMode},{tvMode.serviceMode})) rtn={rtnValue}");
                marshalProxy.Destroy();
                return -1;
            }

            count = countPushed;
            Logger.Info($"Run(tvMode=({tvMode.antennaMode},{tvMode.serviceMode}) returned: count={count}, rtn={rtnValue}");
            marshalProxy.Destroy();
            return rtnValue;
        }

        /// <summary>
        /// Counts with the same defaults that the short GetServiceList overload uses: new TvMode()
        /// and the Displayable type.
        /// </summary>
        public int GetServiceCount(CriteriaHelper criteria, ref int count)
        {
            return GetServiceCount(criteria, ref count, new TvMode(), ServiceListType.Displayable);
        }

        /// <summary>
        /// serviceId is assigned only after a successful Run; on failure it keeps the caller's
        /// value and -1 is returned.
        /// </summary>
        public unsafe int GetLatestRFService(ref ulong serviceId, TvMode tvMode)
        {
            int rtnValue = -1;
            MarshalHelperProxy marshalProxy = new MarshalHelperProxy();
            marshalProxy.PushOut(new ValueWrapper(&rtnValue, rtnValue.GetType()));
            _AddInterfaceProfiling(marshalProxy);

            ulong serviceIdPushed = 0;
            marshalProxy.PushOut(new ValueWrapper(&serviceIdPushed, serviceIdPushed.GetType()));
            marshalProxy.PushIn(tvMode);
            if (!marshalProxy.Run(tvsConnection, interfaceName, "GetLatestRFService", (int)FunctionCode.GetLatestRFService))
            {
                Logger.Error($"Fail: Run(tvMode=({tvMode.antennaMode},{tvMode.serviceMode})) rtn={rtnValue}");
                marshalProxy.Destroy();
                return -1;
            }

            serviceId = serviceIdPushed;
            Logger.Info($"Run(tvMode=({tvMode.antennaMode},{tvMode.serviceMode})) returned: serviceId={serviceId}, rtn={rtnValue}");
            marshalProxy.Destroy();
            return rtnValue;
        }

        /// <summary>
        /// Same layout as GetLatestRFService, but sent with function code GetLatestTVPlusService2
        /// (47) while using the method name "GetLatestTvPlusService".
        /// </summary>
        public unsafe int GetLatestTvPlusService(ref ulong serviceId, TvMode tvMode)
        {
            int rtnValue = -1;
            MarshalHelperProxy marshalProxy = new MarshalHelperProxy();
            marshalProxy.PushOut(new ValueWrapper(&rtnValue, rtnValue.GetType()));
            _AddInterfaceProfiling(marshalProxy);

            ulong serviceIdPushed = 0;
            marshalProxy.PushOut(new ValueWrapper(&serviceIdPushed, serviceIdPushed.GetType()));
            marshalProxy.PushIn(tvMode);
            if (!marshalProxy.Run(tvsConnection, interfaceName, "GetLatestTvPlusService", (int)FunctionCode.GetLatestTVPlusService2))
            {
                Logger.Error($"Fail: Run(tvMode=({tvMode.antennaMode},{tvMode.serviceMode})) rtn={rtnValue}");
                marshalProxy.Destroy();
                return -1;
            }

            serviceId = serviceIdPushed;
            Logger.Info($"Run(tvMode=({tvMode.antennaMode},{tvMode.serviceMode})) returned: serviceId={serviceId}, rtn={rtnValue}");
            marshalProxy.Destroy();
            return rtnValue;
        }


        /// <summary>
        /// Pushes serviceId, changeDirection, cacheOnly and then the app id string in that order;
        /// with all defaults, a call sends None, false and "NoAppId".
        /// </summary>
        public unsafe int SetService(ulong serviceId, ServiceChangeDirection changeDirection = ServiceChangeDirection.None, bool cacheOnly = false, string appID = "NoAppId")
        {
            int rtnValue = -1;
            MarshalHelperProxy marshalProxy = new MarshalHelperProxy();
            marshalProxy.PushOut(new ValueWrapper(&rtnValue, rtnValue.GetType()));
            _AddInterfaceProfiling(marshalProxy);
            marshalProxy.PushIn(serviceId);
            marshalProxy.PushIn(changeDirection);
            marshalProxy.PushIn(cacheOnly);

            if (appID == "NoAppId")
            {
                MarshalableStringUTF8 marshalableAppId = new MarshalableStringUTF8("NoAppId");
                marshalProxy.PushIn(marshalableAppId);
            }
            else
            {
                MarshalableStringUTF8 marshalableAppId = new MarshalableStringUTF8(appID);
                marshalProxy.PushIn(marshalableAppId);
            }

            if (!marshalProxy.Run(tvsConnection, interfaceName, "SetService", (int)FunctionCode.SetService))
            {
                Logger.Error($"Fail: Run(serviceId={serviceId}, changeDirection={changeDirection}, cacheOnly={cacheOnly}, appID={appID}) rtn={rtnValue}");
                marshalProxy.Destroy();
                return -1;
            }

            Logger.Info($"Run(serviceId={serviceId}, changeDirection={changeDirection}, cacheOnly={cacheOnly}, appID={appID}) returned: rtn={rtnValue}");
            marshalProxy.Destroy();
            return rtnValue;
        }

        /// <summary>
        /// Sent with the second variant of the function code, SetServiceWithoutChangingServiceInfo2
        /// (55), not the first one (15).
        /// </summary>
        public unsafe int SetServiceWithoutChangingServiceInfo(ulong serviceId, bool retainUnlocked)
        {
            int rtnValue = -1;
            MarshalHelperProxy marshalProxy = new MarshalHelperProxy();
            marshalProxy.PushOut(new ValueWrapper(&rtnValue, rtnValue.GetType()));
            _AddInterfaceProfiling(marshalProxy);
            marshalProxy.PushIn(serviceId);
            marshalProxy.PushIn(retainUnlocked);

            if (!marshalProxy.Run(tvsConnection, interfaceName, "SetServiceWithoutChangingServiceInfo", (int)FunctionCode.SetServiceWithoutChangingServiceInfo2))
            {
                Logger.Error($"Fail: Run(serviceId={serviceId}, retaunUnlocked={retainUnlocked}) rtn={rtnValue}");
                rtnValue = -1;
            }
            else
            {
                Logger.Info($"Run(serviceId={serviceId}, retaunUnlocked={retainUnlocked}) returned: rtn={rtnValue}");
            }

            marshalProxy.Destroy();
            return rtnValue;
        }

        /// <summary>
        /// Both outputs start as 0 and Source.Undefined, and the error log prints whatever the
        /// slots hold after the failed Run. The ref parameters are assigned only in the success
        /// branch.
        /// </summary>
        public unsafe int GetStartService(ref ulong serviceId, ref Source source)
        {
            int rtnValue = -1;
            MarshalHelperProxy marshalProxy = new MarshalHelperProxy();
            marshalProxy.PushOut(new ValueWrapper(&rtnValue, rtnValue.GetType()));
            _AddInterfaceProfiling(marshalProxy);

            ulong serviceIdPushed = 0;
            Source sourcePushed = Source.Undefined;

            marshalProxy.PushOut(new ValueWrapper(&serviceIdPushed, serviceIdPushed.GetType()));
            marshalProxy.PushOut(new ValueWrapper(&sourcePushed, sourcePushed.GetType()));
            if (!marshalProxy.Run(tvsConnection, interfaceName, "GetStartService", (int)FunctionCode.GetStartService))
            {
                Logger.Error($"Fail: Run() returned: serviceId={serviceIdPushed}, srouce={sourcePushed}, rtn={rtnValue}");
                rtnValue = -1;
            }
            else
            {
                Logger.Info($"Run() returned: serviceId={serviceIdPushed}, srouce={sourcePushed}, rtn={rtnValue}");

                serviceId = serviceIdPushed;
                source = sourcePushed;
            }

            marshalProxy.Destroy();
            return rtnValue;
        }
    }//class :ServiceNavigation
}//namespace: API.Bridges
