using System.Linq;

namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// SignalType contains the prototype of signal names.\n
    /// </summary>
    public enum SignalType
    {
        /// <summary>
        /// Member values are implicit from here, so each signal's number is its position counted
        /// from 0x0010. Inserting, removing or reordering a member renumbers every signal after it
        /// and breaks any peer that still uses the old numbers. Add new signals only at the end of
        /// a block.
        /// </summary>
        Begin = 0x0010,

        /// <summary>
        /// Aliases Begin, so this first signal has the value 0x0010. Its comment says it arrives in
        /// two different situations, so a handler can't assume which one without checking whether a
        /// service is available.
        /// </summary>
        SignalSearchChannel = Begin, /**< Sent when searching channel ready. receive at Finalize Live TV if service available, receive at Deactivate TV Source if service not available.  */
        /// <summary>
        /// Arrives once per channel found during a search. Handlers should expect many of these
        /// before SignalSearchChannelDone.
        /// </summary>
        SignalChannelFound, /**< Sent when a channel is found while searching . */
        SignalSearchChannelDone, /**<  Sent when searching is done. */
        /// <summary>
        /// Members marked NO USE still hold their slot. Removing one would shift the value of every
        /// later signal.
        /// </summary>
        SignalSearchOptionChange, /**< NO USE */
        SignalSearchServiceListFull, /**< Sent when ServiceList is full while searching. In the case of exceeding the total number of channels with unknown positon information. */
        SignalServiceListChanged, /**< Sent when broadcast service list is changed*/
        SignalDigiturkAutoTuningResult, /**< NO USE */
        SignalEPGCompleted,/**< NO USE */
        SignalProgramChanged,/**< Sent when program information is loaded or changed */
        SignalExtSourceChangeStart, /**< Sent when external source is changed */
        SignalExtSourceSignalOk, /**< Sent when external service has signal */
        SignalExtSourceNotSupport, /**< Sent when external service does not support*/
        SignalExtSourceNoSignal, /**< Sent when external service doesn't have signal*/
        SignalExtSourceUnplug, /**< Sent when external service is unplugged */
        SignalExtSourceStop,/**< NO USE */
        SignalPVRSystemEvent, /**< Sent by PVR engine about recording information */
        SignalRatingChanged, /**< Sent when current program rating is changed */
        SignalChannelScrambledFound, /**< Sent when scrambled channel is found while searching */
        SignalSearchScramble,/**< NO USE  */
        SignalSearchScrambleDone,/**< NO USE  */
        SignalCiMMISessionClosed, /**< NO USE */
        SignalCiMMIEnquiryReceived, /**< NO USE */
        SignalCiMMITextReceived,/**< NO USE */
        SignalCiMMIMenuReceived, /**< NO USE */
        SignalCiMMIListReceived, /**< NO USE */
        SignalCiMMIStatusChanged,/**< NO USE */
        SignalCiCamReadyStatusChanged,/**< NO USE */
        SignalCiCheckParentalRatingHandlers, /**< NO USE */
        SignalCiPinReplyToPinMMIReq,/**< NO USE */
        SignalCiPinReplyToPinCmd,/**< NO USE */
        SignalCiPinReplyToPinPlayback,/**< NO USE */
        SignalCiPinReplyToPinEvent,/**< NO USE */
        SignalRecvCurrentEvent,/**< Sent when current program information is received while searching service */
        SignalCiAppMMIStartApp,/**< NO USE */
        SignalCiAppMMIileAck,/**< NO USE */
        SignalCiAppMMIAbortReq,/**< NO USE */
        SignalCiAppMMIAbortAck,/**< NO USE */
        SignalCiCamUgradeStatusChange,/**< NO USE */
        SignalCiOperatorProfileStatusChange,/**< NO USE */
        SignalCiSasStatusChange,/**< NO USE */
        SignalCiCaSystemsChange,/**< NO USE */
        SignalCiSlotTestResult,/**< NO USE */
        SignalCiCamMonitorStatus,/**< NO USE */
        /// <summary>
        /// SignalTuneStart and SignalTuneStop bracket one tune attempt. SignalTuneSuccess or
        /// SignalTunerLockFail normally reports the result in between.
        /// </summary>
        SignalTuneStart,/**< Sent when the starting point of tune process */
        SignalTuneSuccess, /**< Sent when the service tune is success */
        SignalTunerLockFail, /**< Sent when the service tunerlock is failed */
        SignalServiceLocked, /**< Sent when the service is locked due to countryrating */
        SignalTuneStop,/**< Sent when the ending point of tune process */
        SignalSignalStrength, /**< Sent when it draw signal strength bar with the loaded value by measuring DTV signal strength*/
        SignalChangeTVMode,/**< NO USE */
        SignalResolutionChanged,/**< NO USE */
        SignalCaptionDescriptor, /**< Sent in case of 'CC' & 'Caption' Text */
        SignalSITimeOut, /**< Sent in case that SI(ex: PSIP, PAT/PMT, VCT, NIT/TDT/TOT, PMT, SDT, PMT / PDSD) is not able to receive from MW for percified time */
        SignalSIChanged, /**< Sent in case that SI(ex: PAT/PMT) is changed */
        SignalTunePreparation,/**< NO USE */
        SignalTuneAbandoned,/**< NO USE */
        SignalTuneWeakSignal,/**< NO USE */
        SignalSourceStateChanged, /**< Sent when the status on state of current tuner is changed. (It means no delivery mode) */
        SignalMtsChanged,/**< NO USE */
        SignalTvsActivate,/**< Send when TVsrouter process start */
        SignalTvsDeactivate, /**< NO USE */
        SignalIgnoreTvsActive, /**< NO USE */
        SignalDeliverySystemChanged,/**< NO USE */
        SignalPresentEitChanged,/**< NO USE */
        SignalFollowingEitChanged,/**< NO USE */
        SignalSiStarted, /**< Sent when receiving SI(ex:PSIP, PAT/PMT, VCT, NIT/TDT/TOT, PMT, SDT). It means that mw is started receiving si*/
        SignalPictureSizeChange, /**< Sent when the size of the videos screen is changed*/
        SignalCountryChanged, /**< Sent when the country is changed */
        SignalSearchHomingChannelDone,/**< NO USE */
        SignalPesChanged, /**< Sent when current program rating is changed (program rating version is changed) */
        SignalCaptionDataModeChanged,/**< NO USE */
        SignalLockSuccess, /**< Sent for Unscrambling result */
        SignalBdwiseConnectedChange,/**< NO USE */
        SignalBdwisePanelOffChange,/**< NO USE */
        SignalVSI3DChange, /**< Sent when the 3d vsi info is changed on the coupled pvr file that have 3d sei & vsi */
        SignalUnmuteVideo,/**< NO USE */
        SignalNewTranspondersDetected,/**< Sent when the new transponder is detected while search new tp/channel */
        SignalBatChanged,/**< NO USE */
        SignalReceivedMatched3DChannel, /**< NO USE */
        SignalDataService, /**< Sent when current tuning service is data service */
        SignalScrambledService, /**< Sent when current tuning service is scrambled service */
        SignalClearService, /**< Sent when current tuning service is clear service */
        SignalNotAvailableService, /**< Sent when current tuning service is not available service */
        SignalTuneForFeedingSi, /**< Sent when receiver begins tuning for feeding SI from channel controller */
        SignalCiVideodecErrorDetect, /**< Sent when CI module try to decrypt scramble using CAS system and received error */
        SignalRatingChangedFromGuide,/**< NO USE */
        /// <summary>
        /// This member has no comment but still takes the next implicit value, so it must stay
        /// where it is.
        /// </summary>
        SignalMajorTune,
        SignalTuneVirtual, /**< Sent when tuning virtual service */
        SignalTuneVirtualNotsupported,/**< Sent if virtual service tune is not success*/
        SignalProgramChangeEpgDataDynamicUpdated,/**< Sent when the epg info is updated dynamically */
        SignalEpgLoadCompleted, /**< Sent when the epg information is loaded from database */
        SignalRequestBouquetID,/**< NO USE */
        SignalSystemTimeUpdated,/**< NO USE */
        SignalKr3dserviceDisappear,/**< NO USE */
        SignalChannelFrequencyAdjustment,/**< NO USE */
        SignalFedSectionsProcessed,/**< NO USE */
        SignalAsmDeactivatePipeline, /**< Send when  that ASM(share) request to deactivate dualview source */
        SignalSourceFailedByRSourceRestiction,/**< NO USE */
        SignalMLSRSourceConflict, /**< Sent when current screen and the signal of coupled UHD source from UHD-box(1st screen or multiscreen... case) are conflicted */
        SignalSubscribeChangeSubid, /**< Sent from still dvb-c super scan session */
        /// <summary>
        /// SignalSourcechangePreparation opens a source change, and SignalSourcechangeAbandoned
        /// reports that the change was dropped.
        /// </summary>
        SignalSourcechangePreparation, /**< Sent on source change start */
        SignalSourcechangeAbandoned, /**< Sent on source change abandoned signal */
        SignalCiCAReply, /**< NO USE */
        SignalCiTuneAckServiceChangeAllowed, /**< NO USE */
        SignalCiTuneAckServiceChangeNotAllowed, /**< NO USE */
        SignalCiTuneAckSourceChangeAllowed, /**< NO USE */
        SignalCiTuneAckSourceChangeNotAllowed, /**< NO USE */
        SignalCiRequestTuneBlocking, /**< NO USE */
        SignalNorwayTimelockChanged, /**< NO USE */
        SignalIgnoreTvsDeactive, /**<Send when TVsrouter process start */
        SignalPipelineActivateFail, /**< Send when to activate dualview source fails (some reason) */
        SignalPipelineDeactive, /**< Send when dualview source is dactivated */
        SignalSourceInfoChange, /**<  NO USE*/
        SignalDualViewStop, /**<  NO USE*/
        SignalMuteVideo, /**<  NO USE*/
        SignalMuteAudio, /**<  NO USE*/
        SignalJustUpdateServiceId, /**<  NO USE*/
        SignalEWBSStateChange, /**<  NO USE*/
        SignalCiTunerReleaseReplyStatus, /**<  NO USE*/
        SignalTuneToServiceID, /**<  NO USE*/
        SignalEWBSChanged, /**<  NO USE*/
        SignalCasPipelineTunerStatus,  /**<  NO USE*/
        SignalCasServiceChange,  /**<  NO USE*/
        SignalCasPidSet,  /**<  NO USE*/
        SignalCasPidSetDone,  /**<  NO USE*/
        SignalCasTunerDemodulatorStatusChanged,  /**<  NO USE*/
        SignalCasDecoderErrorStatusChanged, /**<  NO USE*/
        SignalCasBerLimitExceeded, /**<  NO USE*/
        /// <summary>
        /// Signal_PVR_MakeThumbnailDone and SignalPVRMakeThumbnailFileDone carry the same
        /// description but have different values. A handler that needs both cases must match both
        /// members.
        /// </summary>
        Signal_PVR_MakeThumbnailDone, /**<  Send when end to make thumbnail 'ok' or 'fail' */
        SignalAddReferenceCNTVC, /**<  NO USE*/
        SignalReleaseReferenceCNTVC, /**<  NO USE*/
        SignalDeactivatedSourceVC, /**<  NO USE*/
        SignalEWBSControl, /**<  NO USE*/
        SignalExecuteAutoAdjustment,/**<  NO USE*/
        SignalRecordProgressPosition, /**< Send when recording current time */
        SignalPlaybackProgressPosition,/**< Send when playback progress position */
        SignalTvPlusTuneSuccess,/**< NO USE*/
        SignalTvPlusTuneFail,/**< NO USE*/
        SignalTuningServiceId,/**< Sent when receiver tuning source change */
        SignalSourceChangeInTvsDeactivated,/**< NO USE*/
        SignalTvPlusTuneStart,/**< NO USE*/
        SignalPVRMakeThumbnailFileDone,/**< Send when end to make thumbnail 'ok' or 'fail' */
        /// <summary>
        /// Despite the TunerLock names, the comments tie SignalQuietTunerLockSuccess and
        /// SignalQuietTunerLockFailed to tuning a virtual channel.
        /// </summary>
        SignalQuietTunerLockSuccess, /**< Sent when tuning to virtual channel is success */
        SignalQuietTunerLockFailed,/**< Sent when tuning to virtual channel is failed */
        SignalATSC3ESGDataDone,/**< Sent when receiving end of ATSC3.0 ESG Data*/
        SignalATSC3ServiceLinkageStart,/**< Sent when start synchronous broadcasting*/
        SignalATSC3ServiceLinkageStop,/**< Sent when stop synchronous broadcasting*/
        SignalATSC3ServiceLinkagePlay,/**< Sent when play synchronous broadcasting*/
        SignalTunerSignalState,/**< ATSC3.0 only signal chainging detection sending signal */
        SignalSearchPrescanDone,/**< Sent when searching prescan is done. */
        SignalStartPrescanSuccess,/**< Sent when select prescan menu */
        SignalEventSimulcast,/**< Sent when receive the start event of ATSC3.0 Simulcast */
        SignalEventSimulcastEnd,/**< Sent when receive the end event of ATSC3.0 Simulcast */
        SignalBBServiceChange,/**< Sent when tuner type is set to ATSC 3.0 */
        SignalBCServiceChange,/**< Sent when tuner type is set except ATSC 3.0 */
        SignalUpdateSizeInfo,/**< NO USE*/
        SignalATSC3VideoDRMDecryptResult,/**< Sent video decrypt result */
        SignalATSC3AudioDRMDecryptResult,/**< Sent video audio result */
        SignalEventRestartPipeline,/**< Send when to recive pipeline restart on state change for video mute, freeze */
        SignalTvPlusUnmute,/**< NO USE*/
        SignalTvPlusMute,/**< NO USE*/
        SignalUnmuteByPincodeInput,/**< NO USE*/
        SignalATSC3ServiceSignalingDone,/**< Sent when ATSC3.0 service signaling process done */
        SignalTvSourceRealUnmute, /**< Sent when TVgroup RealUnmute of TVgroup*/
        SignalATSC3MetadataUpdated,/**< Sent when metadata is updated from the SLT of ATSC3.0 type */
        SignalTvSourceRealMute,/**< Sent when TVgroup RealMute of TVgroup*/
        SignalSiSectionTimeout,/**< Sent when Service Signaling Process is Timeout */
        SignalATSC3L1Ready,/**< NO USE*/
        SignalSiDynamicUpdate,/**< NO USE*/
        SignalCaptionDataExist,/**< NO USE*/
        SignalTvSourceRealUnmuteServiceId,/**< NO USE*/
        SignalSiRcnChanged,/**< NO USE*/
        SignalSiHotKeyChanged,/**< NO USE*/
        SignalQuietTuneVirtual,/**< NO USE*/
        SignalSourceChangeFinished,/**< NO USE*/
        /// <summary>
        /// The implicit run from Begin ends here, at 0x00BF, well below 0x0A00.
        /// </summary>
        SignalSourceStateChangedEx,/**< NO USE*/

        /// <summary>
        /// This value and SignalTypeB2bEnd are only range markers, 0x0A00 to 0x0AFF. Nothing is
        /// numbered between them.
        /// </summary>
        SignalTypeB2bBegin = 0x0A00,
        SignalTypeB2bEnd = 0x0AFF,
        /// <summary>
        /// Numbering restarts after SignalTypeB2bEnd, so this member is 0x0B00 and lies outside the
        /// 0x0A00..0x0AFF range. The members through SignalScanStop reach 0x0B14, so up to 0x0FFF
        /// there is room for more without reaching End.
        /// </summary>
        SignalPipOnPreparation, /**<  NO USE*/
        SignalPictureSizeChangeAfd, /**<  NO USE*/
        SignalChangeMainServiceId, /**<  NO USE*/
        SignalTvsDaemonStarted, /**<  NO USE*/
        SignalAudioChanged,
        SignalSubtitleChanged, /**<  NO USE*/
        SignalSiStopped, /**<  NO USE*/
        SignalExtSourceInfoPacket,/**<  NO USE*/
        SignalNewTKGSVersionDetected, /**<  NO USE*/
        SignalSOSpecChanged, /**<  NO USE*/
        SignalSpecialServiceStart, /**<  NO USE*/
        SignalXWindowChanged, /**<  NO USE*/
        SignalRotationChanged,/**<  NO USE*/
        SignalATSC3InvalidCertificate,
        /// <summary>
        /// The upper-case names still take the next implicit values like their neighbours. Renaming
        /// them to match the others changes no values.
        /// </summary>
        SIGNAL_AUDIO_FADE_IN_SET, /**<  NO USE*/
        SIGNAL_SERVICE_LIST_CHANGED_BY_APP,
        SIGNAL_PREVIEW_STOPPED, /**<  NO USE*/
        SignalMultiviewAudioStatusChanged, /**<  NO USE*/
        SignalGamebarZoomStatus, /**<  NO USE*/
        SignalScanStart, /**<  NO USE*/
        SignalScanStop, /**<  NO USE*/
        // Named by the CoBA engine's source and TV-service managers (120); they stand after the
        // last member so that no value above changes.
        SignalChannelMapChanged = 0x0E00,
        SignalSourceChanged,
        SignalSetChanged,
        SignalSyncDataComplete,
        ChannelChangedOnServiceListChanged,
        MsgTvMode,
        TVService,
        C2CloseGingaOut,
        /// <summary>
        /// Upper bound of the whole signal space. Every member above, including the block after
        /// SignalTypeB2bEnd, must stay below 0x0FFF.
        /// </summary>
        End = 0x0FFF,
        // Names the Setting package (006) uses.
        SIGNAL_AUDIO_PROFILE_CHANGED = 4096,
        TVS_SIGNAL_TYPE_AUDIO_CHANGED = 4097,
        TVS_SIGNAL_TYPE_EXT_AUDIO_LANG_CHANGED = 4098,
        PictureModeChanged = 4099,
        PICTURE_MODE_INFO_CHANGED = 4100,
        ANCILLARY_INFO_SETTINGS_CHANGED = 4101,
        AvocStateChanged = 4102,
        PowerStateChanged = 4103,
        ProfessionalModeStatus = 4104,
        PictureInfoChanged = 4105,
        PipStateChanged = 4106,
        ENVIRONMENT_HDMI_CEC_DEVICE_INFO = 4107,
        ENVIRONMENT_HDMI_ARC_STATUS = 4108,
        TVS_SGN_DATA_OSD_SETTING_UPDATE = 4109,
        RequestChangePfmWhenStandbyOutFor4K = 4110,
        // The names the Live TV component (008) uses for the signals above: the present EIT changed, a tune done,
        // the service being tuned (its id in the signal data), the programme changed, the service list changed.
        EVENT_EIT = SignalPresentEitChanged,
        SERVICE_START = SignalTuneSuccess,
        SERVICE_CHANGE = SignalTuningServiceId,
        TVSERVICE_TUNE = SignalTuneSuccess,
        TVSERVICE_PROGRAM_INFO = SignalProgramChanged,
        TVSERVICE_MODIFY_SERVICE = SignalServiceListChanged,
        // Signals 008 listens for that the service has no number for here.
        TVSERVICE_HOMEPAGE_SHOW = 4200,
        TVSERVICE_UPDATE_STATUS,
        POWER_HOTEL_MODE,
        ContextAwareAppFrameworkInfluence,
        // Named by the ViewPlugin Home tiles (139): a source's state changed, an external source
        // changed, and two signals of their own.
        SignalInformationUpdated = SignalSourceStateChanged,
        SourceConnected = SignalExtSourceChangeStart,
        RefreshUI = 0x0F00,
        ST_RecentUpdated,
    }
}
