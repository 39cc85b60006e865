using System;
using System.Diagnostics;
using System.IO;
using Tizen.TV.Broadcast.TVService.API.Bridges;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.TVService.Core;
using Tizen.TV.Broadcast.TVService.Tizen.TV.Broadcast.TVService.Core;
using Tizen.TV.Broadcast.TVService.Types;

namespace Tizen.TV.Broadcast.TVService
{
    /// <summary>
    /// Provides APIs that offers all functionality regarding ServiceNavigation, ServiceGuide, SourceControl, Service, VideoControl.
    /// </summary>
    public class TVServiceAPI
    {
        /// <summary>
        /// Nested holder class: the static field is initialized only when Instance() first touches
        /// it, and the runtime runs that initializer once.
        /// </summary>
        private static class Nested
        {
            internal static readonly TVServiceAPI instance = new TVServiceAPI();
        }

        private TVServiceAPIConnection pTVSConnection;
        private bool isDebugImage = false;

        private SessionControlBridge sessionControl = new SessionControlBridge();

        /// <summary>
        /// Internal, so outside callers get the single shared object through Instance().
        /// </summary>
        internal TVServiceAPI()
        {
            Privilege privilege = new Privilege();
            // The privilege check runs before the connection is created, so a failed check leaves
            // no native connection open.
            privilege.Check();

            privilege.CynaraFinish();

            const String interfaceName = "com.quavilor.TVService.SignalIFace";
            const String objectName = "/com/quavilor/TVService/SignalObject";

            // true asks the native side to set up the connection with a main loop; every helper
            // created below shares this one connection.
            pTVSConnection = new TVServiceAPIConnection(interfaceName, objectName, true);

            // Detailed session tracing is enabled only when /etc/debug exists, and the check is
            // made once per instance.
            isDebugImage = File.Exists("/etc/debug");
        }

        /// <summary>
        /// A destructor of TVServiceAPI
        /// </summary>
        ~TVServiceAPI()
        {
            // Signal callbacks are removed before the connection is destroyed, because the
            // subscriber was given this connection.
            SignalSubscriber.UnsetCallback();

            if (pTVSConnection != null)
            {
                Logger.Info("pTVSConnection.Destroy(), release the connection");
                pTVSConnection.Destroy();
                pTVSConnection = null;
            }

            if (sessionControl != null)
            {
                sessionControl = null;
            }
        }

        /// <summary>
        /// Gets the instance of the TVServiceAPI class.
        /// </summary>
        /// <returns> The instance of TVServiceAPI.</returns>
        public static TVServiceAPI Instance()
        {
            return Nested.instance;
        }

        /// <summary>
        /// Create instance of ServiceNavigation.
        /// </summary>
        /// <param name="profileId">The profileId of ServiceNavigation instance.</param>
        /// <param name="subId">The subId of ServiceNavigation instance.</param>
        /// <returns> instance of ServiceNavigation.</returns>
        public IServiceNavigation CreateServiceNavigation(Profile profileId = Profile.Main, ushort subId = 0)
        {
            Logger.Debug("Create ServiceNavigation profileId=" + profileId + ", subid=" + subId);

            ServiceNavigation serviceNavigation = new ServiceNavigation(pTVSConnection, profileId, subId);

            return serviceNavigation;
        }

        /// <summary>
        /// Create instance of ServiceGuide.
        /// </summary>
        /// <returns> instance of ServiceGuide.</returns>
        public IServiceGuide CreateServiceGuide()
        {
            Logger.Debug("Create ServiceGuide");

            ServiceGuide serviceGuide = new ServiceGuide(pTVSConnection);

            return serviceGuide;
        }

        /// <summary>
        /// Create instance of SourceControl.
        /// </summary>
        /// <param name="profileId">The profileId of SourceControl instance.</param>
        /// <param name="subId">The subId of SourceControl instance.</param>
        /// <returns> instance of SourceControl.</returns>
        public ISourceControl CreateSourceControl(Profile profileId = Profile.Main, ushort subId = 0)
        {
            Logger.Debug("Create SourceControl profileId=" + profileId + ", subid=" + subId);

            SourceControl sourceControl = new SourceControl(pTVSConnection, profileId, subId);

            return sourceControl;
        }

        /// <summary>
        /// Create instance of Service.
        /// </summary>
        /// <returns> instance of Service.</returns>
        public IService CreateService()
        {
            Logger.Debug("Create Service");

            Service service = new Service(pTVSConnection);

            return service;
        }

        /// <summary>
        /// Create instance of Util.
        /// </summary>
        /// <returns> instance of Util.</returns>
        public IUtil CreateUtil()
        {
            Logger.Debug("Create Util");

            Util util = new Util(pTVSConnection);

            return util;
        }

        /// <summary>
        /// Create instance of SignalSubscriber.
        /// </summary>
        /// <returns> instance of SignalSubscriber.</returns>
        public ISignalSubscriber CreateSignalSubscriber(SignalCallbackObject callbackobj)
        {
            Logger.Debug("Create SignalSubscriber");

            SignalSubscriber.InitTVSConnection(pTVSConnection);
            // SignalSubscriber is static state: each call re-points it at this connection,
            // replaces the callback object and returns the same shared instance.
            SignalSubscriber.SetCallback(callbackobj);

            return SignalSubscriber.Instance();
        }

        /// <summary>
        /// Create instance of VideoControl.
        /// </summary>
        /// <returns> instance of VideoControl.</returns>
        public IVideoControl CreateVideoControl(Profile profileId = Profile.Main, ushort screenId = 0)
        {
            Logger.Debug("Create VideoControl profileId=" + profileId + ", screenId=" + screenId);

            VideoControl videoControl = new VideoControl(pTVSConnection, profileId, screenId);

            return videoControl;
        }

        /// <summary>
        /// Create instance of ReferenceCount.
        /// </summary>
        /// <returns> instance of ReferenceCount.</returns>
        public IReferenceCount CreateReferenceCount(Profile profileId, ushort screenId)
        {
            Logger.Debug("Create ReferenceCount profileId=" + profileId + ", screenId=" + screenId);

            ReferenceCount referenceCount = new ReferenceCount(pTVSConnection, profileId, screenId);

            return referenceCount;
        }

        /// <summary>
        /// Create instance of AVControl.
        /// </summary>
        /// <returns> instance of AVControl.</returns>
        public IAVControl CreateAVControl(Profile profileId = Profile.Main, ushort screenId = 0)
        {
            Logger.Debug("Create AVControl profileId=" + profileId + ", screenId=" + screenId);

            AVControl avControl = new AVControl(pTVSConnection, profileId, screenId);

            return avControl;
        }

        /// <summary>
        /// Gets an instance of DataControl.
        /// </summary>
        /// <param name="profileId">[in]The profile ID.</param>
        /// <param name="screenId">[in]The screen ID.</param>
        /// <returns> The data control instance.</returns>
        public IDataControl CreateDataControl(Profile profileId, ushort screenId)
        {
            Logger.Debug("Create DataControl profileId=" + profileId + ", screenId=" + screenId);

            DataControl dataControl = new DataControl(pTVSConnection, profileId, screenId);

            return dataControl;
        }

        /// <summary>
        /// Creates instance of ServiceOperatorSpecControl.
        /// </summary>
        /// <returns> instance of ServiceOperatorSpecControl.</returns>
        public IServiceOperatorSpecControl CreateServiceOperatorSpecControl()
        {
            Logger.Debug("Create ServiceOperatorSpecControl");

            ServiceOperatorSpecControl serviceOperatorSpecControl = new ServiceOperatorSpecControl(pTVSConnection);

            return serviceOperatorSpecControl;
        }

        /// <summary>
        /// Gets an instance of ServiceDataAux.
        /// </summary>
        /// <param name="profileId">[in]The profile ID.</param>
        /// <param name="screenId">[in]The screen ID.</param>
        /// <returns> The ServiceDataAux instance.</returns>
        public IServiceDataAux CreateServiceDataAux(Profile profileId, ushort screenId)
        {
            Logger.Debug("Create ServiceDataAux profileId=" + profileId + ", screenId=" + screenId);

            ServiceDataAux serviceDataAux = new ServiceDataAux(pTVSConnection, profileId, screenId);

            return serviceDataAux;
        }

        /// <summary>
        /// Gets an instance of ServiceDataUtility.
        /// </summary>
        /// <param name="profileId">[in]The profile ID.</param>
        /// <param name="screenId">[in]The screen ID.</param>
        /// <returns>An instance of ServiceDataUtility.</returns>
        public IServiceDataUtility CreateServiceDataUtility(Profile profileId = Profile.Main, ushort screenId = 0)
        {
            Logger.Debug("Create ServiceDataUtility profileId=" + profileId + ", screenId=" + screenId);

            // profileId and screenId are only logged; the utility is created without the
            // connection or these IDs.
            ServiceDataUtility serviceDataUtility = new ServiceDataUtility();

            return serviceDataUtility;
        }

        /// <summary>
        /// Gets an instance of ServiceUtility.
        /// </summary>
        /// <returns>An instance of ServiceUtility.</returns>
        public IServiceUtility CreateServiceUtility()
        {
            Logger.Debug("Create ServiceUtility");

            // Returns the shared ServiceUtility instance rather than creating a new one on each
            // call.
            return ServiceUtility.Instance();
        }

        /// <summary>
        /// Gets an instance of RatingUtil.
        /// </summary>
        /// <param name="profileId">[in]The profile ID.</param>
        /// <param name="screenId">[in]The screen ID.</param>
        /// <returns> The rating util instance.</returns>
        public IRatingUtil CreateRatingUtil(Profile profileId = Profile.Main, ushort screenId = 0)
        {
            Logger.Debug("Create RatingUtil profileId=" + profileId + ", screenId=" + screenId);

            RatingUtil ratingUtil = new RatingUtil(pTVSConnection, profileId, screenId);

            return ratingUtil;
        }

        /// <summary>
        /// Called when a disposable is created: on debug images the trace is opened first, under
        /// the object's traceId, then the session count is opened.
        /// </summary>
        internal void AddTVSDisposable(TVSDisposable tvsDisposable)
        {
            if (isDebugImage)
            {
                Logger.Debug("Getting debug data");
                String stacktrace = "";

                // false skips file and line info, giving just the call chain that created the
                // object.
                stacktrace = new System.Diagnostics.StackTrace(false).ToString();

                // The Process object is disposed after its name and ID are read.
                using (Process proc = System.Diagnostics.Process.GetCurrentProcess())
                {
                    String processName = proc.ProcessName;
                    String processId = proc.Id.ToString();

                    Logger.Debug("processName=" + processName + ", processId=" + processId);
                    Logger.Debug("stacktrace=" + stacktrace);

                    Logger.Debug("UpdateSession -> OpenDebugTrace");
                    sessionControl.OpenDebugTrace(tvsDisposable.traceId, processName, processId, stacktrace);
                }
            }
            Logger.Debug("Open Session");
            sessionControl.Open();
        }

        /// <summary>
        /// Undoes AddTVSDisposable in reverse order: the session is closed first and the debug
        /// trace after, using the same traceId.
        /// </summary>
        internal void RemoveTVSDisposable(TVSDisposable tvsDisposable)
        {
            Logger.Debug("CloseSession");
            sessionControl.Close();

            if (isDebugImage)
            {
                Logger.Debug("UpdateSession -> CloseDebugTrace");
                sessionControl.CloseDebugTrace(tvsDisposable.traceId);
            }
        }
    }
}
