/*
 * Forwards audio and video control requests, such as muting, resolution, audio track and ATSC3
 * certificate queries, to a remote interface over a shared connection, and copies the results back
 * to the caller. Every public method follows the same sequence: build a MarshalHelperProxy,
 * register a pointer to a local return code, push the profile id and sub id, push the call's own
 * inputs or output slots, then Run it by function name and numeric code. The constructor must
 * finish first, because it waits for the interface and caches the process identity used by two
 * mute calls. Each method returns -1 when Run fails, and otherwise returns the code written into
 * its return slot.
 */
using System;
using System.Diagnostics;

using Tizen.TV.Broadcast.TVService.Core;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Broadcast.TVService.API.Interface;

namespace Tizen.TV.Broadcast.TVService.API.Bridges
{
    /// <summary>
    /// Bridge class: it keeps no audio or video state of its own, only the connection, the
    /// interface name, the profile handle and the cached process identity used for every call.
    /// </summary>
    internal class AVControl : TVSDisposable, IAVControl
    {
        #region Methods of Interface
        /// <summary>
        /// The int value of each member is the numeric code handed to Run next to the member's
        /// name, so changing a value changes which operation is requested. Only some members have a
        /// method below.
        /// </summary>
        internal enum FunctionCode : int
        {
            GetCurrentAudioInfo = 0,
            SetCurrentAudioByIndex = 1,
            SetAudioFormat = 2,
            GetAudioFormat = 3,
            GetPreferredAudio = 4,
            GetAVStatus = 5,
            FlagAudioLock = 6,
            GetResolution = 7,
            SetResolution = 8,
            SetServiceLock = 9,
            MuteVideo = 10,
            MuteAudio = 11,
            MuteVideo2 = 12,
            MuteAudio2 = 13,
            SetColorSystem = 14,
            GetColorSystem = 15,
            SetSoundSystem = 16,
            GetSoundSystem = 17,
            CheckAnalogmts = 18,
            ChangeAudio = 19,
            ChangeVideo = 20,
            ReleaseComponent = 21,
            ReserveComponent = 22,
            SetAudioDescriptionOnOff = 23,
            SetAnalogMTS = 24,
            GetAnalogMTS = 25,
            UnmuteByRatingPIN = 26,
            SetAudiodescriptionVolume = 27,
            GetRatingLockState = 28,
            GetDigitalDualSound = 29,
            GetDigitalDualSound2 = 30,
            GetDigitalDualSound3 = 31,
            SetDigitalDualSound = 32,
            SetDigitalDualSound2 = 33,
            GetAnalogDualSound = 34,
            SetAnalogDualSound = 35,
            ControlDualview = 36,
            GetDualTVProperty = 37,
            SetDualTVProperty = 38,
            SetDualViewType = 39,
            GetAnalogMTSBySignal = 40,
            ReapplyResolution = 41,
            SetAnalogCleanView = 42,
            GetDirect2TVProperty = 43,
            SetStandByVideoMute = 44,
            GetTVStreamProperty = 45,
            IsPipelineTypedTV = 46,
            IsPipelineInPlayingState = 47,
            GetRecommendedResolution = 48,
            MuteVideoForCI = 49,
            MuteAudioForCI = 50,
            CheckAudioLanguageChangeAvailable = 51,
            GetAudioDecoderMetadataFormPEGH = 52,
            SetAudioDecoderMetadataFormPEGH = 53,
            RestartVideoDecoder = 54,
            SetSpokenSubtitlesOff = 55,
            SetDialogueEnhancementOff = 56,
            GetSpokenSubtitlesOnOff = 57,
            GetHDMIAudioFormat = 58,
            CheckDolbyAtmosSupport = 59,
            UnlockATSC3ServiceWithInvalidCert = 60,
            GetATSC3ServiceCertWatchStatus = 61,
            ReconnectAudioSource = 62,
            GetATSC3CertificateIgnoreFlag = 63,
            SetATSC3CertificateIgnoreFlag = 64,
            GetMuteState = 65,
            StartExclusiveAVSession = 66,
            EndExclusiveAVSession = 67,
        }

        // GetCurrentAudioInfo
        public unsafe int GetCurrentAudioInfo(ref LanguageCode langCode, ref int index)
        {
            // Seeded with -1 so that, if Run never writes the slot, the error log shows -1. The
            // value returned on failure is still a literal -1 either way.
            int rtn = -1;

            MarshalHelperProxy helper = new MarshalHelperProxy();
            // The return slot is pushed before anything else in every method. Its ValueWrapper
            // holds the address of this stack local, so the helper must not be kept past this
            // call; Destroy runs on both exit paths.
            helper.PushOut(new ValueWrapper(&rtn, rtn.GetType()));
            // Adds the profile id and sub id right after the return slot. This is the same
            // position as in every other method, and it comes before the call's own arguments.
            _AddInterfaceProfiling(helper);

            // Out args.
            LanguageCode _langCode = LanguageCode.Unknown;
            int _index = 0;
            // Outputs go into locals first and are only copied to the ref parameters after Run
            // succeeds. On failure, the caller's langCode and index keep whatever values they had
            // on entry.
            helper.PushOut(new ValueWrapper(&_langCode, _langCode.GetType()));
            helper.PushOut(new ValueWrapper(&_index, _index.GetType()));

            // The final false argument is passed the same way in every method here. A false result
            // skips the copy-out, logs, destroys the helper and returns -1.
            if (false == helper.Run(tvsConnection, interfaceName, nameof(FunctionCode.GetCurrentAudioInfo), (int)FunctionCode.GetCurrentAudioInfo, false))
            {
                Logger.Error(String.Format("Fail: Run() rtn={0}", rtn));
                helper.Destroy();
                return -1;
            }

            // Reached only when Run returned true. rtn may still hold a failure code from the
            // remote side, and that code is returned unchanged.
            langCode = _langCode;
            index = _index;

            Logger.Info(String.Format("Run() returned: langCode={0}, index={1}, rtn={2}", langCode, index, rtn));
            helper.Destroy();
            return rtn;
        }

        // GetPreferredAudio
        public unsafe int GetPreferredAudio(ref uint index, AudioInformation audio)
        {
            int rtn = -1;

            MarshalHelperProxy helper = new MarshalHelperProxy();
            helper.PushOut(new ValueWrapper(&rtn, rtn.GetType()));
            _AddInterfaceProfiling(helper);

            // Out args.
            uint _index = 0u;
            helper.PushOut(new ValueWrapper(&_index, _index.GetType()));
            // The caller's AudioInformation instance is pushed directly as an output slot, with no
            // local copy. Unlike index, it is therefore not guarded by the success check.
            helper.PushOut(audio);

            if (false == helper.Run(tvsConnection, interfaceName, nameof(FunctionCode.GetPreferredAudio), (int)FunctionCode.GetPreferredAudio, false))
            {
                Logger.Error(String.Format("Fail: Run() rtn={0}", rtn));
                helper.Destroy();
                return -1;
            }

            index = _index;

            Logger.Info(String.Format("Run() returned: index={0}, rtn={1}", index, rtn));
            helper.Destroy();
            return rtn;
        }

        // GetResolution
        public unsafe int GetResolution(ref Resolution resolution, ResolutionInformation resolutionInformation)
        {
            // Seeded with 0 rather than -1. This changes only what the failure log prints, because
            // the failure path still returns -1.
            int rtn = 0;

            MarshalHelperProxy helper = new MarshalHelperProxy();
            helper.PushOut(new ValueWrapper(&rtn, rtn.GetType()));
            _AddInterfaceProfiling(helper);

            // Out args.
            Resolution _resolution = Resolution.Min;
            helper.PushOut(new ValueWrapper(&_resolution, _resolution.GetType()));
            // resolutionInformation is handed over as-is, like audio in GetPreferredAudio. Only
            // the Resolution enum travels through a local that is copied back.
            helper.PushOut(resolutionInformation);

            if (false == helper.Run(tvsConnection, interfaceName, nameof(FunctionCode.GetResolution), (int)FunctionCode.GetResolution, false))
            {
                Logger.Error(String.Format("Fail: Run() rtn={0}", rtn));
                helper.Destroy();
                return -1;
            }

            // Resolution.Min is only the local's starting value. After a successful Run, the
            // caller receives whatever the slot now holds.
            resolution = _resolution;

            Logger.Info(String.Format("Run() returned: resolution={0}, rtn={1}", resolution, rtn));
            helper.Destroy();
            return rtn;
        }

        // MuteVideo
        public unsafe int MuteVideo(int onoff)
        {
            int rtn = -1;

            MarshalHelperProxy helper = new MarshalHelperProxy();
            helper.PushOut(new ValueWrapper(&rtn, rtn.GetType()));
            _AddInterfaceProfiling(helper);

            // In args.
            helper.PushIn(onoff);
            // This overload adds the process id and name cached by the constructor after onoff,
            // giving inputs in the order onoff, pid, name. The MuteMode overload sends neither.
            helper.PushIn(processId);
            {
                // The braces only limit the scope of tmp. The helper keeps the wrapped UTF-8
                // string as an input until Run.
                var tmp = new MarshalableStringUTF8(processName);
                helper.PushIn(tmp);
            }

            if (false == helper.Run(tvsConnection, interfaceName, nameof(FunctionCode.MuteVideo), (int)FunctionCode.MuteVideo, false))
            {
                Logger.Error(String.Format("Fail: Run(onoff={0}, pid={1}, pname={2}) rtn={3}", onoff, processId, processName, rtn));
                helper.Destroy();
                return -1;
            }

            Logger.Info(String.Format("Run(onoff={0}, pid={1}, pname={2}) returned: rtn={3}", onoff, processId, processName, rtn));
            helper.Destroy();
            return rtn;
        }

        // MuteAudio
        public unsafe int MuteAudio(int onoff)
        {
            int rtn = -1;

            MarshalHelperProxy helper = new MarshalHelperProxy();
            helper.PushOut(new ValueWrapper(&rtn, rtn.GetType()));
            _AddInterfaceProfiling(helper);

            // In args.
            helper.PushIn(onoff);
            helper.PushIn(processId);
            {
                var tmp = new MarshalableStringUTF8(processName);
                helper.PushIn(tmp);
            }

            // Uses code MuteAudio (11), the same as the name. The two-argument overload below
            // passes the same name with code 13.
            if (false == helper.Run(tvsConnection, interfaceName, nameof(FunctionCode.MuteAudio), (int)FunctionCode.MuteAudio, false))
            {
                Logger.Error(String.Format("Fail: Run(onoff={0}, pid={1}) rtn={2}", onoff, processId, rtn));
                helper.Destroy();
                return -1;
            }

            Logger.Info(String.Format("Run(onoff={0}, pid={1}) returned: rtn={2}", onoff, processId, rtn));
            helper.Destroy();
            return rtn;
        }

        // MuteVideo
        public unsafe int MuteVideo(int onoff, MuteMode muteMode)
        {
            int rtn = -1;

            MarshalHelperProxy helper = new MarshalHelperProxy();
            helper.PushOut(new ValueWrapper(&rtn, rtn.GetType()));
            _AddInterfaceProfiling(helper);

            // In args.
            helper.PushIn(onoff);
            helper.PushIn(muteMode);

            // The name string is "MuteVideo", but the numeric code is MuteVideo2 (12). The two
            // overloads therefore share a name and differ by code and by inputs (onoff, muteMode).
            if (false == helper.Run(tvsConnection, interfaceName, nameof(FunctionCode.MuteVideo), (int)FunctionCode.MuteVideo2, false))
            {
                Logger.Error(String.Format("Fail: Run(onoff={0}, muteMode={1}) rtn={2}", onoff, muteMode, rtn));
                helper.Destroy();
                return -1;
            }

            Logger.Info(String.Format("Run(onoff={0}, muteMode={1}) returned: rtn={2}", onoff, muteMode, rtn));
            helper.Destroy();
            return rtn;
        }

        // MuteAudio
        public unsafe int MuteAudio(int onoff, MuteMode muteMode)
        {
            int rtn = -1;

            MarshalHelperProxy helper = new MarshalHelperProxy();
            helper.PushOut(new ValueWrapper(&rtn, rtn.GetType()));
            _AddInterfaceProfiling(helper);

            // In args.
            helper.PushIn(onoff);
            helper.PushIn(muteMode);

            // As with MuteVideo, the name stays "MuteAudio" while the code is MuteAudio2 (13).
            if (false == helper.Run(tvsConnection, interfaceName, nameof(FunctionCode.MuteAudio), (int)FunctionCode.MuteAudio2, false))
            {
                Logger.Error(String.Format("Fail: Run(onoff={0}, muteMode={1}) rtn={2}", onoff, muteMode, rtn));
                helper.Destroy();
                return -1;
            }

            Logger.Info(String.Format("Run(onoff={0}, muteMode={1}) returned: rtn={2}", onoff, muteMode, rtn));
            helper.Destroy();
            return rtn;
        }

        // SetCurrentAudioByIndex
        public unsafe int SetCurrentAudioByIndex(int index)
        {
            int rtn = -1;

            MarshalHelperProxy helper = new MarshalHelperProxy();
            helper.PushOut(new ValueWrapper(&rtn, rtn.GetType()));
            _AddInterfaceProfiling(helper);

            // In args.
            helper.PushIn(index);

            // index is sent as a plain int input with no range check here. Any validation, and the
            // result code for an out-of-range index, come from the remote side.
            if (false == helper.Run(tvsConnection, interfaceName, nameof(FunctionCode.SetCurrentAudioByIndex), (int)FunctionCode.SetCurrentAudioByIndex, false))
            {
                Logger.Error(String.Format("Fail: Run(index={0}) rtn={1}", index, rtn));
                helper.Destroy();
                return -1;
            }

            Logger.Info(String.Format("Run(index={0}) returned: rtn={1}", index, rtn));
            helper.Destroy();
            return rtn;
        }

        // GetRatingLockState
        public unsafe int GetRatingLockState(ref Boolean lockState)
        {
            int rtn = 0;

            MarshalHelperProxy helper = new MarshalHelperProxy();
            helper.PushOut(new ValueWrapper(&rtn, rtn.GetType()));
            _AddInterfaceProfiling(helper);

            // Out args.
            Boolean _lockState = false;
            // Boolean is pushed by address with its runtime type, the same way as the int and enum
            // outputs.
            helper.PushOut(new ValueWrapper(&_lockState, _lockState.GetType()));

            if (false == helper.Run(tvsConnection, interfaceName, nameof(FunctionCode.GetRatingLockState), (int)FunctionCode.GetRatingLockState, false))
            {
                Logger.Error(String.Format("Fail: Run() rtn={0}", rtn));
                helper.Destroy();
                return -1;
            }

            lockState = _lockState;

            Logger.Info(String.Format("Run() returned: lockState={0}, rtn={1}", lockState, rtn));
            helper.Destroy();
            return rtn;
        }

        // GetATSC3ServiceCertWatchStatus
        public unsafe int GetATSC3ServiceCertWatchStatus(ref Boolean isLocked)
        {
            int rtn = 0;

            MarshalHelperProxy helper = new MarshalHelperProxy();
            helper.PushOut(new ValueWrapper(&rtn, rtn.GetType()));
            _AddInterfaceProfiling(helper);

            // Out args.
            Boolean _isLocked = false;
            helper.PushOut(new ValueWrapper(&_isLocked, _isLocked.GetType()));

            if (false == helper.Run(tvsConnection, interfaceName, nameof(FunctionCode.GetATSC3ServiceCertWatchStatus), (int)FunctionCode.GetATSC3ServiceCertWatchStatus, false))
            {
                // This method and the ones after it set rtn to -1 and fall through to one shared
                // Destroy and return, instead of returning early.
                Logger.Error(String.Format("Fail: Run() rtn={0}", rtn));
                rtn = -1;
            }
            else
            {
                isLocked = _isLocked;
            }

            // Logged on both paths. After a failure, isLocked shows the caller's unchanged value,
            // not a result.
            Logger.Info(String.Format("Run() returned: isLocked={0}, rtn={1}", isLocked, rtn));

            helper.Destroy();
            return rtn;
        }

        // GetATSC3CertificateIgnoreFlag
        public unsafe int GetATSC3CertificateIgnoreFlag(ref Boolean isIgnored)
        {
            int rtn = 0;

            MarshalHelperProxy helper = new MarshalHelperProxy();
            helper.PushOut(new ValueWrapper(&rtn, rtn.GetType()));
            _AddInterfaceProfiling(helper);

            // Out args.
            Boolean _isIgnored = false;
            helper.PushOut(new ValueWrapper(&_isIgnored, _isIgnored.GetType()));

            if (false == helper.Run(tvsConnection, interfaceName, nameof(FunctionCode.GetATSC3CertificateIgnoreFlag), (int)FunctionCode.GetATSC3CertificateIgnoreFlag, false))
            {
                Logger.Error(String.Format("Fail: Run() rtn={0}", rtn));
                rtn = -1;
            }
            else
            {
                // Copied only on success. On failure, the caller's flag stays as it was.
                isIgnored = _isIgnored;
            }

            Logger.Info(String.Format("Run() returned: isLocked={0}, rtn={1}", isIgnored, rtn));

            helper.Destroy();
            return rtn;
        }

        // GetAVStatus
        public unsafe int GetAVStatus(ref AVStatus avStatus)
        {
            int rtn = 0;

            MarshalHelperProxy helper = new MarshalHelperProxy();
            helper.PushOut(new ValueWrapper(&rtn, rtn.GetType()));
            _AddInterfaceProfiling(helper);

            // Out args.
            AVStatus _avStatus = AVStatus.NotAvailableService;
            // NotAvailableService is just the local's seed. It never reaches the caller on
            // failure, because avStatus is assigned only in the success branch.
            helper.PushOut(new ValueWrapper(&_avStatus, _avStatus.GetType()));

            if (false == helper.Run(tvsConnection, interfaceName, nameof(FunctionCode.GetAVStatus), (int)FunctionCode.GetAVStatus, false))
            {
                Logger.Error(String.Format("Fail: Run() rtn={0}", rtn));
                rtn = -1;
            }
            else
            {
                avStatus = _avStatus;
                // Unlike the ATSC3 getters, the success result is logged only in this branch, so a
                // failure produces just the error line.
                Logger.Info(String.Format("Run() returned: avStatus={0}, rtn={1}", avStatus, rtn));
            }

            helper.Destroy();
            return rtn;
        }

        // ReapplyResolution
        public unsafe int ReapplyResolution()
        {
            int rtn = 0;

            MarshalHelperProxy helper = new MarshalHelperProxy();
            helper.PushOut(new ValueWrapper(&rtn, rtn.GetType()));
            _AddInterfaceProfiling(helper);

            // Takes no arguments beyond the return slot and the profile pair. The call is only a
            // trigger, and rtn is its sole result.
            if (false == helper.Run(tvsConnection, interfaceName, nameof(FunctionCode.ReapplyResolution), (int)FunctionCode.ReapplyResolution, false))
            {
                Logger.Error(String.Format("Fail: Run() rtn={0}", rtn));
                rtn = -1;
            }
            else
            {
                Logger.Info(String.Format("Run() returned: rtn={0}", rtn));
            }

            helper.Destroy();
            return rtn;
        }

        // StartExclusiveAVSession
        public unsafe int StartExclusiveAVSession()
        {
            int rtn = 0;

            MarshalHelperProxy helper = new MarshalHelperProxy();
            helper.PushOut(new ValueWrapper(&rtn, rtn.GetType()));
            _AddInterfaceProfiling(helper);

            // Only the request is sent. The code here does not track whether a session is open,
            // and it does not check that StartExclusiveAVSession and EndExclusiveAVSession are
            // called in pairs.
            if (false == helper.Run(tvsConnection, interfaceName, nameof(FunctionCode.StartExclusiveAVSession), (int)FunctionCode.StartExclusiveAVSession, false))
            {
                Logger.Error(String.Format("Fail: Run() rtn={0}", rtn));
                rtn = -1;
            }
            else
            {
                Logger.Info(String.Format("Run() returned: rtn={0}", rtn));
            }

            helper.Destroy();
            return rtn;
        }

        // EndExclusiveAVSession
        public unsafe int EndExclusiveAVSession()
        {
            int rtn = 0;

            MarshalHelperProxy helper = new MarshalHelperProxy();
            helper.PushOut(new ValueWrapper(&rtn, rtn.GetType()));
            _AddInterfaceProfiling(helper);

            // Mirrors StartExclusiveAVSession, with its own function code (67).
            if (false == helper.Run(tvsConnection, interfaceName, nameof(FunctionCode.EndExclusiveAVSession), (int)FunctionCode.EndExclusiveAVSession, false))
            {
                Logger.Error(String.Format("Fail: Run() rtn={0}", rtn));
                rtn = -1;
            }
            else
            {
                Logger.Info(String.Format("Run() returned: rtn={0}", rtn));
            }

            helper.Destroy();
            return rtn;
        }
        #endregion // Methods of Interface

        #region Things of Instance
        /// <summary>
        /// Set once in the constructor from the current process. These two fields are sent only by
        /// MuteVideo(int) and MuteAudio(int).
        /// </summary>
        private string processName;
        private int processId;
        #endregion // Things of Instance

        #region Things to support Profiling
        /// <summary>
        /// Starts null and is assigned in the constructor. Every Run uses it, so the constructor
        /// must receive a non-null connection; a null one throws at WaitForCreateInterface.
        /// </summary>
        private TVServiceAPIConnection tvsConnection = null;
        /// <summary>
        /// Serves two roles: the constructor waits on it, and every Run uses it to address the
        /// remote interface.
        /// </summary>
        private String interfaceName = "com.quavilor.IAVControl";
        /// <summary>
        /// Holds the profile id and sub id that _AddInterfaceProfiling sends with every call. They
        /// are fixed after construction.
        /// </summary>
        private TVSHandle tvsHandle = new TVSHandle();
        #endregion // Things to support Profiling

        internal AVControl(TVServiceAPIConnection pTVSConnection,
            Profile profileId, ushort subId)
        {
            // Assigned before the wait below, which uses this field.
            tvsConnection = pTVSConnection;

            tvsHandle.profileId = profileId;
            tvsHandle.subId = subId;

            // Blocks until the connection reports the interface as created. Any method call made
            // before this returns has no ready interface to reach.
            tvsConnection.WaitForCreateInterface(interfaceName);
            Logger.Debug("AVControl -> interface ready");

            // GetCurrentProcess returns a disposable Process. The using block releases it once the
            // id and name have been copied into fields.
            using (var p = Process.GetCurrentProcess())
            {
                this.processId = p.Id;
                this.processName = p.ProcessName;
            }
        }

        #region Things of ProfilingAnalyzeLogger
        /// <summary>
        /// Pushes two inputs in a fixed order, profile id then sub id. Each method calls it right
        /// after the return slot, so these always come ahead of the method's own arguments.
        /// </summary>
        private void _AddInterfaceProfiling(MarshalHelperProxy helper)
        {
            helper.PushIn(tvsHandle.profileId);
            // subId is stored as ushort and widened to int before it is pushed. For example, a sub
            // id of 3 is sent as the int 3, and 65535 stays 65535 with no sign change.
            helper.PushIn((int)tvsHandle.subId);
        }
        #endregion // Things of ProfilingAnalyzeLogger
    }
}
