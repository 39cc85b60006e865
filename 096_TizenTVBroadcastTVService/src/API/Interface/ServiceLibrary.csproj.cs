using System;
using System.Collections.Generic;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.TVService.Types;

namespace Tizen.TV.Broadcast.TVService.API.Interface
{
    /// <summary>
    /// ServiceUtility Interface for accessing utility APIs of ServiceLibrary.
    /// </summary>
    public interface IServiceUtility
    {
        /// <summary>
        /// Reports through the ref argument and returns nothing, so the caller must set a starting
        /// value and cannot see a failure code.
        /// </summary>
        void IsTvsTerminated(ref bool isTerminated);
    }
    /// <summary>
    /// ISignalSubscriber interface for subscribing various types of signal
    /// </summary>
    public interface ISignalSubscriber
    {
        /// <summary>
        /// Register and run global function as asynchronous fashion.
        /// </summary>
        /// <param name="type">signal data is being subscribed.</param>
        /// <param name="pUserData">user data to deliver.</param>
        /// <param name="profileid">profile ID of the listener. 0 by default.</param>
        /// <param name="screenid">screen ID of the listener. 0 by default.</param>
        /// <returns>TvsError type value.</returns>
        /// <privilege>http://tizen.org/privilege/tv.broadcast</privilege>
        int Subscribe(SignalType type, object pUserData, Profile profileid = Profile.Main, ushort screenid = 0);
        /// <summary>
        /// Overload without user data, profile or screen; the other overload defaults those to
        /// Profile.Main and screen 0.
        /// </summary>
        int Subscribe(SignalType type);
    }
    /// <summary>
    /// IReferenceCount interface for accessing reference count related functions
    /// </summary>
    public interface IReferenceCount : IDisposable
    {
        /// <summary>
        /// Gets the the current reference count.
        /// </summary>
        /// <param name="value">return the current reference count value.</param>
        /// <returns>About TvsError type please check <see cref="Types.TvsError"/> in Type section.</returns>
        /// <since_tizen> 6 </since_tizen>
        int GetReferenceCount(ref int value);
    }

    /// <summary>
    /// IServiceGuide nterface for accessing service guide org DB functions of ServiceLibrary.
    /// </summary>
    public interface IServiceGuide : IDisposable
    {
        /// <summary>
        /// Gets the subscribed program that's playing on the current service channel.
        /// You can call this method when watching channel with tuned service or playing a local recording file.
        /// You can SKIP calling this method and directly call IServiceDataUtility's GetCRIDList() correspondingly.
        /// </summary>
        /// <param name="serviceId">service id of the current service</param>
        /// <param name="program">program instance containing program information of subscribed and currently playing program</param>
        /// <returns></returns>
        int GetPresentProgram(ulong serviceId, ProgramData program);
    }
    /// <summary>
    /// IAVControl interface for accessing AV control functions of ServiceLibrary.
    /// </summary>
    public interface IAVControl : IDisposable
    {
        /// <summary>
        /// Writes the language and index of the audio currently playing into the ref arguments; the
        /// return value is the error code.
        /// </summary>
        int GetCurrentAudioInfo(ref LanguageCode langCode, ref int index);

        /// <summary>
        /// The index comes back through the ref argument while the details are written into the
        /// caller-created audio object, so pass a non-null instance.
        /// </summary>
        int GetPreferredAudio(ref uint index, AudioInformation audio);

        /// <summary>
        /// Fills both the resolution value and the caller-supplied information object in one call.
        /// </summary>
        int GetResolution(ref Resolution resolution, ResolutionInformation resolutionInformation);

        /// <summary>
        /// Mute or unmute video without GUIs such as MUTE icon and mute text.
        /// </summary>
        ///
        /// <remarks>
        /// Even if the video is muted, the audio will be out through speaker.
        /// If both video and audio are muted, the screen will be black and there will be no sound.
        /// Video cannot be muted in the "Pause" status when mute argument value is "ON".
        /// Video cannot be muted in the "mute" status caused from rating/password block.
        /// </remarks>
        ///
        /// <param name="onoff">on/off value. {0, off}, {1, on}</param>
        /// <since_tizen> 6 </since_tizen>
        int MuteVideo(int onoff);

        /// <summary>
        /// Mute or unmute audio without muted icon or muted text.
        /// </summary>
        /// 
        /// <remarks>
        /// Even if audio is muted ON, the video will be displayed on screen.
        /// If both video and audio are muted then the screen will be black and there will be no sound.
        /// Audio cannot be muted in the pause state as mute argument value equals to(ON).
        /// Audio cannot be muted in the "mute" state caused by rating/password block.
        /// </remarks>
        /// 
        /// <param name="onoff">on/off value. 0 = off, 1 = on</param>
        /// <since_tizen> 5.5 </since_tizen>
        int MuteAudio(int onoff);

        /// <summary>
        /// Mute or unmute video by various mute sources without GUIs such as MUTE icons and mute texts.
        /// </summary>
        /// 
        /// <remarks>
        /// Even if video is muted, audio will be output through speaker.
        /// If both video and audio are muted, the screen will be black and there will be no sound.
        /// Video cannot be muted in the "Pause" status when the mute argument value is "ON".
        /// Video cannot be muted in the "mute" statue caused from rating/password block.
        /// </remarks>
        ///
        /// <param name="onoff">on/off value. {0: off}, {1: on}</param>
        /// <param name="muteMode">the source of mute command</param>
        /// <since_tizen> 6 </since_tizen>
        int MuteVideo(int onoff, MuteMode muteMode);

        /// <summary>
        /// Mute or unmute audio by various mute-source without muted GUI
        /// </summary>
        ///
        /// <remarks>
        /// MuteAudio with on/of UX
        /// Even if audio is muted, the video will be displayed on screen
        /// If both video and audio are muted then the screen will be black and there will be no sound.
        /// Audio cannot be muted in the pause state as mute argument value equals to(ON).
        /// Audio cannot be muted in the "mute" state caused by rating/password block.
        /// </remarks>
        /// 
        /// <param name="onoff">on/off value. 0 = off, 1 = on</param>
        /// <param name="muteMode">the source of mute command mode</param>
        /// <since_tizen> 6 </since_tizen>
        int MuteAudio(int onoff, MuteMode muteMode);

        /// <summary>
        /// Sets the audio codec to output to the current service
        /// </summary>
        /// <param name="index">the audio codec index to output</param>
        /// <returns>TVService error code</returns>
        int SetCurrentAudioByIndex(int index);

        /// <summary>
        /// Like the other getters here, the state comes back through the ref flag and the int
        /// result is the error code.
        /// </summary>
        int GetRatingLockState(ref bool lockState);

        int GetATSC3ServiceCertWatchStatus(ref bool isLocked);

        int GetATSC3CertificateIgnoreFlag(ref bool isIgnored);

        /// <summary>
        /// The status is one of the AVStatus values and says whether the service is scrambled,
        /// data-only or not available.
        /// </summary>
        int GetAVStatus(ref AVStatus avStatus);

        /// <summary>
        /// Reapplies the current resolution
        /// </summary>
        ///
        /// <remarks>
        /// If video stop happens in specific resolution, then you can reapply the resolution.
        /// </remarks>
        ///
        /// <returns>TVService error code</returns>
        /// <since_tizen> 3.0 </since_tizen>
        int ReapplyResolution();

        /// <summary>
        /// Sets the notification of exclusive AV session
        /// </summary>
        /// <remarks>
        /// According to invoking below public API in TVS, Broadcast HAL will notices this state to other modules.
        /// </remarks>
        /// 
        /// <returns>TVService error code</returns>
        /// <since_tizen> 6 </since_tizen>
        int StartExclusiveAVSession();

        /// <summary>
        /// Resets the notification of exclusive AV session
        /// </summary>
        /// 
        /// <remarks>
        /// If this API is called in exclusive AV session status, Broadcast HAL notices that AV session has been finished to other modules.
        /// </remarks>
        ///
        /// <returns>TVService error code</returns>
        /// <since_tizen> 6 </since_tizen>
        int EndExclusiveAVSession();
    }

    /// <summary>
    /// IVideoControl interface for accessing Video control functions of ServiceLibrary.
    /// </summary>
    public interface IVideoControl : IDisposable
    {
        /// <summary>
        /// By default the new picture size is also saved; pass false to apply it without storing
        /// it.
        /// </summary>
        int SetPictureSize(PictureSizeType pictureSize, bool save = true);
        int GetPictureSize(ref PictureSizeType pictureSize);
        /// <summary>
        /// Writes to result whether the given size can be applied, without applying it.
        /// </summary>
        int CheckPictureSize(PictureSizeType pictureSize, ref bool result);
        /// <summary>
        /// The arguments come in x, y, height, width order, not x, y, width, height; GetSize uses
        /// the same order.
        /// </summary>
        int SetSize(int x, int y, int h, int w);
        int GetSize(ref int x, ref int y, ref int h, ref int w);

        /// <summary>
        /// Sets the specified window for resizing video.
        /// </summary>
        ///
        /// <param name="windowId">An external window ID</param>
        int SetXWindow(uint windowId);

        /// <summary>
        /// Sets to default size.
        /// </summary>
        ///
        int SetDefaultSize();

        /// <summary>
        /// Sets the picture orientation of a display screen
        /// </summary>
        ///
        /// <param name="rotate">Defines the Rotation.</param>
        int SetRotation(Rotation rotate);

        /// <summary>
        /// The new window's id is written to zoomWindowId; the source and destination rectangles
        /// also use x, y, height, width order.
        /// </summary>
        int CreateGameBarZoomWindow(ref int zoomWindowId, int xSRC, int ySRC, int hSRC, int wSRC, int xDST, int yDST, int hDST, int wDST);
        int DeleteGameBarZoomWindow(int zoomWindowId);
        int DeleteAllGameBarZoomWindows();

        /// <summary>
        /// Rectangle form of the call; the created window is returned as an index rather than an
        /// id, and the main window rectangle is passed alongside the zoom rectangles.
        /// </summary>
        int CreateGameBarZoomWindow(ref int zoomWindowIndex,
                                    RectangleInformation mainWindowRect,
                                    RectangleInformation srcZoomRect,
                                    RectangleInformation dstZoomRect);
        /// <summary>
        /// Needs the same main window rectangle used when the window was created.
        /// </summary>
        int DeleteGameBarZoomWindow(int zoomWindowIndex, RectangleInformation mainWindowRect);
        int DeleteAllGameBarZoomWindows(RectangleInformation mainWindowRect);
        /// <summary>
        /// Turns one zoom window on or off without deleting it; SetAllGameBarZoomWindows does the
        /// same for every window.
        /// </summary>
        int SetGameBarZoomWindow(int zoomWindowId, bool onOff);
        int SetAllGameBarZoomWindows(bool onOff);

        int GetNumberOfGameBarZoomWindows(ref int numberOfWindows);
        /// <summary>
        /// Writes into isStarted whether the given zoom window is running.
        /// </summary>
        int IsGameBarZoomWindowStarted(int zoomWindowId, ref bool isStarted);

        /// <summary>
        /// Replaces both rectangles of an existing window at once; the single-rectangle methods
        /// below change only one side.
        /// </summary>
        int SetGameBarZoomWindowSrcDst(int zoomWindowId, int xSRC, int ySRC, int hSRC, int wSRC, int xDST, int yDST, int hDST, int wDST);
        int SetGameBarZoomWindowSrcDst(int zoomWindowId,
                                    RectangleInformation mainWindowRect,
                                    RectangleInformation srcZoomRect,
                                    RectangleInformation dstZoomRect);
        int SetGameBarZoomWindowSrc(int zoomWindowId, int xSRC, int ySRC, int hSRC, int wSRC);
        int SetGameBarZoomWindowDst(int zoomWindowId, int xDST, int yDST, int hDST, int wDST);
        int SetGameBarZoomWindowDst(int zoomWindowId,
                                    RectangleInformation mainWindowRect,
                                    RectangleInformation dstZoomRect);

        /// <summary>
        /// Each out value uses the same height-before-width order as the setters.
        /// </summary>
        int GetGameBarZoomWindowSrcDst(int zoomWindowId, ref int xSRC, ref int ySRC, ref int hSRC, ref int wSRC, ref int xDST, ref int yDST, ref int hDST, ref int wDST);
        int GetGameBarZoomWindowSrc(int zoomWindowId, ref int xSRC, ref int ySRC, ref int hSRC, ref int wSRC);
        int GetGameBarZoomWindowDst(int zoomWindowId, ref int xDST, ref int yDST, ref int hDST, ref int wDST);
        /// <summary>
        /// Check this before creating zoom windows to find out whether zoom can be used at all.
        /// </summary>
        int IsGameBarZoomAvailable(ref bool isAvailable);

        int GetSRCSize(ref int xSRC, ref int ySRC, ref int hSRC, ref int wSRC);

        /// <summary>
        /// The zoom setters do not say they persist anything, so call this when the settings should
        /// be kept.
        /// </summary>
        int SaveGameBarSettings();

        /// <summary>
        /// Returns the id of the window created most recently.
        /// </summary>
        int GetLastWindowId(ref int zoomWindowId);
        /// <summary>
        /// Looks up stored zoom data for a given source and resolution rather than for a window id.
        /// </summary>
        int GetGameBarZoomData(Source source, Resolution resolution, ref bool isStarted,
                                ref int xSRC, ref int ySRC, ref int hSRC, ref int wSRC, ref int xDST, ref int yDST, ref int hDST, ref int wDST);

        /// <summary>
        /// Sets the video output area to specified window for resizing video.
        /// </summary>
        /// 
        /// <param name="windowId">An external window ID</param>
        /// <param name="x">x coordinate of video, to set, on the window: {0, 0}</param>
        /// <param name="y">y coordinate of video, to set, on the window: {0, 0}</param>
        /// <param name="h">height to resize, in pixels: {CURRENT_VIDEO_RESOLUTION_HEIGHT, CURRENT_VIDEO_ RESOLUTION_HEIGHT}</param>
        /// <param name="w">width to resize in pixels: {CURRENT_VIDEO_RESOLUTION_ WIDTH, CURRENT_VIDEO_ RESOLUTION_WIDTH}</param>
        /// <returns>TVService error code</returns>
        int SetXWindowSize(uint windowId, int x, int y, int h, int w);

        /// <summary>
        /// Stops current source. instead shows default image
        /// Selected profile / screen this operation will be run
        /// </summary>
        ///
        /// <param name="onOff">
        /// on/off value. 0 = off, 1 = on
        /// </param>
        /// <returns>TVService error code</returns>
        /// <since_tizen> 3.0 </since_tizen>
        int SetStill(bool onOff);

        /// <summary>
        /// Gets whether still-mode is set or not.
        /// .
        /// </summary>
        ///
        /// <param name="onOff">
        /// on/off value. 0 = off, 1 = on
        /// </param>
        /// <returns>TVService error code</returns>
        /// <since_tizen> 3.0 </since_tizen>
        int GetStill(ref bool onOff);
    }

    /// <summary>
    /// IDataControl interface for accessing Data control functions of ServiceLibrary.
    /// </summary>
    public interface IDataControl : IDisposable
    {
        /// <summary>
        /// The mode is one of the CaptionDataMode values: Digital, Analog or Invalid.
        /// </summary>
        int GetCaptionDataMode(ref CaptionDataMode mode);
        /// <summary>
        /// The index selects one of the hybrid subtitle tracks counted by
        /// IServiceDataAux.SizeOfHybridSBT.
        /// </summary>
        int SetCurrentHybridSBT(uint index);
        int GetCurrentHybridSBT(ref LanguageCode language, ref uint index);
    }

    /// <summary>
    /// ISource interface for accessing source control functions of ServiceLibrary.
    /// </summary>
    ///
    /// <remarks>
    /// You should privilege of http://tizen.org/privilege/tv.broadcast to use CheckSourceStatus.
    /// </remarks>
    public interface ISourceControl : IDisposable
    {
        /// <summary>
        /// Sets the current input source
        /// </summary>
        /// <param name="sourcetype">The input source type, see enum Source</param>
        /// <param name="appID">The ID of application uses this source type</param>
        /// <returns>TVService error code</returns>
        int SetSource(Source sourcetype, string appID = "");

        /// <summary>
        /// Sets the current input source with specific service id
        /// </summary>
        /// <param name="sourcetype">The input source type, see enum Source</param>
        /// <param name="serviceid">The service id to perform set source with</param>
        /// <param name="appID">The ID of application uses this source type</param>
        /// <returns>TVService error code</returns>
        int SetSource(Source sourcetype, ulong serviceid, string appID = "");

        /// <summary>
        /// Gets information about the specific current source
        /// </summary>
        /// <param name="source">The input source type, see enum of Source</param>
        /// <returns>TVService error code</returns>
        int GetCurrentSourceInfo(ref Source source);

        /// <summary>
        /// Unlike GetCurrentSourceInfo, this reports the state of the source, not which source is
        /// selected.
        /// </summary>
        int GetSourceState(ref SourceState sourceState);

        /// <summary>
        /// Checks the source status from sources equipped in the TV
        /// </summary>
        /// <param name="sources">The source list to examine the status of source are connected.
        /// TV will examine the all sources equipped in the current TV model if sources are not provided</param>
        /// <param name="status">The status of source queried from TV</param>
        /// <returns>TV error code</returns>
        int CheckSourceStatus(List<Source> sources, ref SortedDictionary<Source, SourceStatus> status);

        /// <summary>
        /// De-activates the current source.
        /// </summary>
        int DeactivateSource();

        /// <summary>
        /// Layout, count, order and focus together set up the picture-by-picture screen; each
        /// setter has a matching getter.
        /// </summary>
        int SetPBPLayout(string layout);

        int GetPBPLayout(ref string layout);

        int SetPBPSourceCount(uint sourceCount);

        int GetPBPSourceCount(ref uint sourceCount);

        int SetPBPSourceOrder(uint sourceOrder);

        int GetPBPSourceOrder(ref uint sourceOrder);

        /// <summary>
        /// Focus defaults to the audio path; pass FocusType.IRPath to move the remote control focus
        /// instead.
        /// </summary>
        int SetPBPFocus(uint focus, FocusType focusType = FocusType.Audio);

        int GetPBPFocus(ref uint focus, FocusType focusType = FocusType.Audio);

        /// <summary>
        /// Sets the current input source on the preview screen
        /// </summary>
        ///
        /// <param name="sourceType">The input source type</param>
        ///
        /// <param name="appID">The ID of application uses this source type</param>
        ///
        /// <returns>TVService error code</returns>
        /// <since_tizen> 5.5 </since_tizen>
        int SetPreviewSource(Source sourceType, string appID = "");

        /// <summary>
        /// Sets the current input source with specific service id on the preview screen
        /// </summary>
        ///
        /// <param name="sourceType">The input source type</param>
        ///
        /// <param name="serviceId">The service id to perform set source with</param>
        ///
        /// <param name="appID">The ID of application uses this source type</param>
        ///
        /// <returns>TVService error code</returns>
        /// <since_tizen> 5.5 </since_tizen>
        int SetPreviewSource(Source sourceType, UInt64 serviceId, string appID = "");

        /// <summary>
        /// Gets information about the current source before setting the preview source on the preview screen
        /// </summary>
        ///
        /// <param name="source">The input source type</param>
        ///
        /// <returns>TVService error code</returns>
        /// <since_tizen> 5.5 </since_tizen>
        int GetCurrentSourceInfoBeforePreview(ref Source source);

        /// <summary>
        /// Stops the preview source
        /// </summary>
        ///
        /// <returns>TVService error code</returns>
        /// <since_tizen> 5.5 </since_tizen> 
        int StopPreviewSource();

        /// <summary>
        /// Sets MSM(Multi-Screen Mode) Order
        /// </summary>
        ///
        /// <param name="order">Refer MSM_Source_Order define </param>
        ///
        /// <returns>TVS error code</returns>
        /// <since_tizen> 6.5 </since_tizen>
        int SetMultiScreenOrder(string order);

        /// <summary>
        /// Gets MSM(Multi-Screen Mode) Order
        /// </summary>
        ///
        /// <param name="order">Refer MSM_Source_Order define </param>
        ///
        /// <returns>TVS error code</returns>
        /// <since_tizen> 6.5 </since_tizen>
        int GetMultiScreenOrder(ref string order);
    }
    /// <summary>
    /// ServiceDataAux interface for accessing service data Aux functions of ServiceLibrary.
    /// </summary>
    public interface IServiceDataAux : IDisposable
    {
        /// <summary>
        /// Call this first to learn how many audio entries a service has; valid GetAudio indexes
        /// run from 0 to size minus 1.
        /// </summary>
        int SizeOfAudio(ulong serviceId, ref uint size);
        /// <summary>
        /// Fills the caller-created AudioInformation object for the entry at the given index.
        /// </summary>
        int GetAudio(ulong serviceId, uint index, AudioInformation audio);

        /// <summary>
        /// Gives the count that bounds the index passed to GetHybridSBT.
        /// </summary>
        int SizeOfHybridSBT(ulong serviceId, ref uint size);
        int GetHybridSBT(ulong serviceId, uint index, ref LanguageCode language, HybridSBT hybridSbt);
    }

    /// <summary>
    /// IServiceDataUtility interface for accessing service data Utility functions of ServiceLibrary.
    /// </summary>
    public interface IServiceDataUtility : IDisposable
    {
        /// <summary>
        /// Returns a bool instead of an error code; true means a name was written into serviceName.
        /// </summary>
        bool GetServiceName(ulong serviceId, ref string serviceName, bool remembered = true);
        /// <summary>
        /// Picks the service name for the preferred language from the given service data.
        /// </summary>
        bool GetMultilanguageServiceName(ServiceData serviceData, ref string serviceName, LanguageCode preferLang);
    }

    /// <summary>
    /// IServiceNavigation interface for accessing service navigation functions of ServiceLibrary.
    /// </summary>
    public interface IServiceNavigation : IDisposable
    {
        /// <summary>
        /// The mode is taken by value, so the callee can only report back by changing fields of the
        /// object passed in, not by replacing it.
        /// </summary>
        int GetTvMode(TvMode TvMode);

        int SetTvMode(TvMode tvMode, string appID = "");

        /// <summary>
        /// With cacheOnly set, only the cached mode is updated.
        /// </summary>
        int SetTvModeInfo(TvMode tvMode, bool cacheOnly = false);

        /// <summary>
        /// The fetch criteria choose which service fields are written into the caller-created
        /// ServiceData.
        /// </summary>
        int GetCurrentServiceInfo(TvMode tvMode, CriteriaHelper fetchCriteria, ServiceData service);
        int GetCurrentServiceInfo(CriteriaHelper fetchCriteria, ServiceData service);

        /// <summary>
        /// Results are added to the caller's list; by default only displayable services are listed
        /// and the current default service is left out.
        /// </summary>
        int GetServiceList(CriteriaHelper criteria, List<ServiceData> services, TvMode tvMode,
                            ServiceListType serviceListType = ServiceListType.Displayable,
                            bool includeDefaultCurrent = false);
        /// <summary>
        /// Short overload that leaves the TV mode, list type and default-service flag unset.
        /// </summary>
        int GetServiceList(CriteriaHelper criteria, List<ServiceData> services);

        /// <summary>
        /// Counts with the same criteria and list type rules as GetServiceList, so the two agree on
        /// the same arguments.
        /// </summary>
        int GetServiceCount(CriteriaHelper criteria, ref int count, TvMode tvMode,
                            ServiceListType serviceListType = ServiceListType.Displayable);
        int GetServiceCount(CriteriaHelper criteria, ref int count);

        /// <summary>
        /// Gives the last service tuned from the RF source in the given mode.
        /// </summary>
        int GetLatestRFService(ref ulong serviceId, TvMode tvMode);

        int GetLatestTvPlusService(ref ulong serviceId, TvMode tvMode);

        /// <summary>
        /// Direction None means a direct jump rather than up or down; cacheOnly updates only the
        /// cached current service.
        /// </summary>
        int SetService(ulong serviceId, ServiceChangeDirection changeDirection = ServiceChangeDirection.None, bool cacheOnly = false, string appID = "");
        /// <summary>
        /// To switch service with no changes in some of service info.(Some info in SVL will not be changed.)
        /// For example, the locked state of the new service will not be changed.
        /// </summary>
        /// <param name="serviceId">The service id to change to.</param>
        /// <param name="retainUnlocked">
        /// If true, then set unlocked automatically.
        /// If false, then as it is.
        /// </param>
        /// <returns></returns>
        int SetServiceWithoutChangingServiceInfo(ulong serviceId, bool retainUnlocked = false);

        /// <summary>
        /// Returns both the service to start on and the source it belongs to.
        /// </summary>
        int GetStartService(ref ulong serviceId, ref Source source);
    }
}
