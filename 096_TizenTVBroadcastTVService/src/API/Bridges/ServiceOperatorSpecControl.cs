/*
 * Bridges service-operator specification queries to a remote TV service over a shared connection,
 * waiting in the constructor for the interface to be created. GetBroadcaster pushes a return slot,
 * the TV mode and a broadcaster output slot into a MarshalHelperProxy and runs it with a
 * FunctionCode index. Unlike the navigation bridge, it pushes no profile id or sub id.
 */
using System;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Broadcast.TVService.Core;
using System.Runtime.InteropServices;
using Tizen.TV.Security;

namespace Tizen.TV.Broadcast.TVService.API.Bridges
{
    internal class ServiceOperatorSpecControl : TVSDisposable, IServiceOperatorSpecControl
    {
        // Marshal Helper Specific
        private TVServiceAPIConnection tvsConnection = null;
        /// <summary>
        /// Name of the remote interface that each FunctionCode index below is resolved against; it
        /// is also the name the constructor waits on.
        /// </summary>
        private string interfaceName = "com.quavilor.ISOSpecControl";

        // Interface Function Index
        internal enum FunctionCode
        {
            /// <summary>
            /// These numbers are sent to Run as function indexes and must match the remote
            /// interface's order.
            /// </summary>
            ChangeDigitalServiceOperatorSpec = 0,
            ChangeDigitalServiceOperatorSpec2 = 1,
            ChangeDigitalServiceOperatorSpec3 = 2,
            ChangeAnalogServiceOperatorSpec = 3,
            ChangeAnalogServiceOperatorSpec_2 = 4,
            GetBroadcaster = 5,
            GetDefaultBroadcaster = 6,
            CheckBroadcasterSupported = 7,
            SetDefalutUserSettings = 8
        } //FunctionCode

        internal ServiceOperatorSpecControl(TVServiceAPIConnection pTVSConnection)
        {
            tvsConnection = pTVSConnection;

            tvsConnection.WaitForCreateInterface(interfaceName);

            Logger.Debug("ServiceOperatorSpecControl -> interface ready");
        }

        /// <summary>
        /// broadcaster is assigned only after a successful Run; on failure the caller's value is
        /// untouched and -1 is returned. The local starts as BroadCaster.Unknown until the remote
        /// side fills it.
        /// </summary>
        public unsafe int GetBroadcaster(TvMode tvMode, ref BroadCaster broadcaster)
        {
            int rtnValue = -1;
            MarshalHelperProxy marshalProxy = new MarshalHelperProxy();
            marshalProxy.PushOut(new ValueWrapper(&rtnValue, rtnValue.GetType()));
            marshalProxy.PushIn(tvMode);

            BroadCaster broadcasterPushed = BroadCaster.Unknown;
            marshalProxy.PushOut(new ValueWrapper(&broadcasterPushed, broadcasterPushed.GetType()));
            if (!marshalProxy.Run(tvsConnection, interfaceName, "GetBroadcaster", (int)FunctionCode.GetBroadcaster))
            {
                Logger.Error($"Fail: Run(tvMode=({tvMode.antennaMode},{tvMode.serviceMode})) rtn={rtnValue}");
                return -1;
            }

            broadcaster = broadcasterPushed;
            Logger.Info($"Run(tvMode=({tvMode.antennaMode},{tvMode.serviceMode})) returned: broadcaster={broadcaster}, rtn={rtnValue}");
            return rtnValue;
        }
    }//class: ServiceOperatorSpecControl
}//namespace: API.Bridges
