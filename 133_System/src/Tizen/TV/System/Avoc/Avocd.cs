using System;
using System.Collections.Generic;
using static Tizen.TV.System.Avoc.LibavocOriginEnum;
using System.IO;

namespace Tizen.TV.System.Avoc
{
    /// <summary>
    /// The Avoc Wrapper class.
    /// </summary>
    /// <since_tizen> 4 </since_tizen>
    public class Avocd
    {
        /// <summary>
        /// This maps each native callback id to its delegate. While the id is registered, the
        /// dictionary keeps the delegate reachable, so the garbage collector cannot reclaim a
        /// delegate the native side may still call. An entry is removed only in
        /// AvocUnregisterCallbackId, after the native unregister call.
        /// </summary>
        private static Dictionary<long, AvocCallback> avoccallBack = new Dictionary<long, AvocCallback>();

        /// <summary>
        /// Registration takes this lock around the native call and the dictionary write, so that
        /// two registrations do not update the dictionary at the same time.
        /// </summary>
        private static readonly object _locker = new object();

        /// <summary>
        /// PlatformPrivilege string.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        private static string PlatformPrivilege = "http://tizen.org/privilege/internal/default/platform";

        private static string LOG_TAG = "AVOC_DOTNET";

        /// <summary>
        /// A constructor of Avoc.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        static Avocd()
        {
            // This check runs once, in the static constructor, before the first member of Avocd is
            // used. If the privilege is missing, the MethodAccessException reaches callers wrapped
            // in a TypeInitializationException. Every later use of Avocd in the same process then
            // fails the same way, and the check is not repeated.
            if (false == PrivilegeUtil.IsAllowedStatic(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
        }
        /// <summary>
        /// A delegate used in the AvocPictureModeChangedEventArgs.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public delegate void AvocCallback(IntPtr element, int value, IntPtr streamData);

        /// <summary>
        /// Get Picture Mode Changed Event Handler.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        private static event EventHandler<AvocPictureModeChangedEventArgs> PictureModeChangeHandler;

        /// <summary>
        /// AvocPictureModeChangedEvent event which happens when Avoc picture mode is changed.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public static event EventHandler<AvocPictureModeChangedEventArgs> PictureModeChanged
        {
            // The native callback is registered once, when the first handler is added. Later
            // handlers only join the multicast delegate, so the native side holds one registration
            // per event no matter how many handlers are attached.
            add
            {
                // The null test must come before the handler is added. Otherwise the first
                // subscriber would never cause the native registration.
                if (PictureModeChangeHandler == null)
                {
                    PictureModeSubscribeEventListener();
                }

                PictureModeChangeHandler += value;
            }
            remove
            {
                PictureModeChangeHandler -= value;

                // The handler is removed first, and the null test comes after. This way the native
                // registration is dropped only when the last handler has gone. Removing a handler
                // that was never added leaves the field unchanged. If the field was already null,
                // the unregister call is made again.
                if (PictureModeChangeHandler == null)
                {
                    PictureModeUnSubscribeEventListener();
                }
            }
        }

        /// <summary>
        /// This field also holds a reference to the lambda that was passed to native code,
        /// alongside the dictionary entry.
        /// </summary>
        private static AvocCallback pictureModeChangedEventListener;
        /// <summary>
        /// This holds 0 when registration failed, because the register methods return 0 instead of
        /// throwing for a native failure.
        /// </summary>
        private static long avocPictureModeCallbackId;

        /// <summary>
        /// Avoc Callback for AvocPictureModeChange event.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        private static void PictureModeSubscribeEventListener()
        {
            // A new lambda is created on each first subscription. Because it reads
            // PictureModeChangeHandler when it runs, it picks up handlers added after
            // registration.
            pictureModeChangedEventListener = (element, option, data) =>
            {
                AvocPictureModeChangedEventArgs e = new AvocPictureModeChangedEventArgs
                {
                    Element = element,
                    Option = option,
                    UserData = data
                };
                // The sender is null because the event is static and there is no instance. The
                // null-conditional call covers a native callback that arrives after the last
                // handler was removed.
                PictureModeChangeHandler?.Invoke(null, e);
            };

            // The id is stored so that the matching remove accessor can unregister exactly this
            // registration.
            avocPictureModeCallbackId = AvocRegisterCallbackId("picture-mode-changed", pictureModeChangedEventListener, IntPtr.Zero);
        }

        /// <summary>
        /// UnRegistration of AvocPictureModeChange event.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        private static void PictureModeUnSubscribeEventListener()
        {
            UnregisterEventCallbackId(avocPictureModeCallbackId);
        }
        /// <summary>
        /// Avoc support AvocFmmSignalStatusChange .
        /// </summary>
        /// <since_tizen>5</since_tizen>
        private static event EventHandler<AvocFmmSignalStatusEventArgs> FmmSignalChangeStatusHandler;

        /// <summary>
        /// AvocFmmSignalStatus event which happens when Fmm signal status is changed.
        /// </summary>
        /// <since_tizen>5</since_tizen>
       public static event EventHandler<AvocFmmSignalStatusEventArgs> FmmSignalStatus
        {
           add
           {
              // This follows the same first-subscriber rule as PictureModeChanged: only the
              // transition from no handlers to one handler registers with the native side.
              if (FmmSignalChangeStatusHandler == null)
              {
                  FmmSignalStatusSubscribeEventListener();
              }

              FmmSignalChangeStatusHandler += value;
           }
            remove
           {
               FmmSignalChangeStatusHandler -= value;

              // Only the transition back to no handlers unregisters the native callback.
              if (FmmSignalChangeStatusHandler == null)
              {
                  FmmSignalStatusUnSubscribeEventListener();
              }
           }
        }

        private static AvocCallback FmmSignalStatusEventListener;
        /// <summary>
        /// This holds 0 when native registration failed.
        /// </summary>
        private static long avocFmmSignalStatusCallbackId;

       /// <summary>
        /// Avoc Callback for AvocFmmSignalStatus event.
        /// </summary>
        /// <since_tizen>5</since_tizen>
        private static void FmmSignalStatusSubscribeEventListener()
       {
           FmmSignalStatusEventListener = (element, option, data) =>
           {
               AvocFmmSignalStatusEventArgs e = new AvocFmmSignalStatusEventArgs
               {
                   Element = element,
                   Option = option,
                   UserData = data
               };
               // The sender is null because the event is static.
               FmmSignalChangeStatusHandler?.Invoke(null, e);
           };

           avocFmmSignalStatusCallbackId = AvocRegisterCallbackId("fmm-signal-status", FmmSignalStatusEventListener, IntPtr.Zero);
        }

       /// <summary>
        /// UnRegistration of AvocFmmSignalStatus event.
        /// </summary>
        /// <since_tizen>5</since_tizen>
        private static void FmmSignalStatusUnSubscribeEventListener()
        {
            UnregisterEventCallbackId(avocFmmSignalStatusCallbackId);
        }


        /// <summary>
        /// Get Sound Mode Changed Event Handler.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        private static event EventHandler<AvocSoundModeChangedEventArgs> SoundModeChangeHandler;

        /// <summary>
        /// AvocSoundModeChangedEvent event which happens when Avoc Sound Mode Change.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public static event EventHandler<AvocSoundModeChangedEventArgs> SoundModeChanged
        {
            add
            {
                // Only the first handler triggers the native registration for sound mode changes.
                if (SoundModeChangeHandler == null)
                {
                    SoundModeSubscribeEventListener();
                }

                SoundModeChangeHandler += value;
            }
            remove
            {
                SoundModeChangeHandler -= value;

                // The native registration is dropped once the last handler is removed.
                if (SoundModeChangeHandler == null)
                {
                    SoundModeUnSubscribeEventListener();
                }
            }
        }

        private static AvocCallback soundModeChangedEventListener;
        /// <summary>
        /// This holds 0 when native registration failed.
        /// </summary>
        private static long avocSoundModeCallbackId;
        /// <summary>
        /// Avoc Callback for AvocSoundModeChange event.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        private static void SoundModeSubscribeEventListener()
        {
            soundModeChangedEventListener = (element, option, data) =>
            {
                AvocSoundModeChangedEventArgs e = new AvocSoundModeChangedEventArgs
                {
                    Element = element,
                    Option = option,
                    UserData = data
                };
                SoundModeChangeHandler?.Invoke(null, e);
            };

            avocSoundModeCallbackId = AvocRegisterCallbackId("sound-mode-changed", soundModeChangedEventListener, IntPtr.Zero);
        }

        /// <summary>
        /// UnRegistration of AvocSoundModeChange event.
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        private static void SoundModeUnSubscribeEventListener()
        {
            UnregisterEventCallbackId(avocSoundModeCallbackId);
        }

        /// <summary>
        /// Get Hdr Mode Changed Event Handler.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        private static event EventHandler<AvocHdrModeChangedEventArgs> HdrModeChangeHandler;

        /// <summary>
        /// AvocHdrModeChangedEvent event which happens when Avoc Hdr Mode Change.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public static event EventHandler<AvocHdrModeChangedEventArgs> HdrModeChanged
        {
            add
            {
                // Only the first handler triggers the native registration for HDR mode changes.
                if (HdrModeChangeHandler == null)
                {
                    HdrModeSubscribeEventListener();
                }

                HdrModeChangeHandler += value;
            }
            remove
            {
                HdrModeChangeHandler -= value;

                // The native registration is dropped once the last handler is removed.
                if (HdrModeChangeHandler == null)
                {
                    HdrModeUnSubscribeEventListener();
                }
            }
        }

        private static AvocCallback hdrModeChangedEventListener;
        private static long avocHdrModeCallbackId;
        /// <summary>
        /// Avoc Callback for AvocHdrModeChanged event.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        private static void HdrModeSubscribeEventListener()
        {
            hdrModeChangedEventListener = (element, option, data) =>
            {
                AvocHdrModeChangedEventArgs e = new AvocHdrModeChangedEventArgs
                {
                    Element = element,
                    Option = option,
                    UserData = data
                };
                HdrModeChangeHandler?.Invoke(null, e);
            };

            // AvocRegisterCallback calls the same native function as AvocRegisterCallbackId, so
            // the returned id behaves the same way.
            avocHdrModeCallbackId = AvocRegisterCallback("hdr-mode-changed", hdrModeChangedEventListener, IntPtr.Zero);
        }

        /// <summary>
        /// UnRegistration of AvocHdrModeChanged event.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        private static void HdrModeUnSubscribeEventListener()
        {
            UnregisterEventCallbackId(avocHdrModeCallbackId);
        }

        /// <summary>
        /// Get Picture setting change period Event Handler.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        private static event EventHandler<AvocPictureSettingPeriodEventArgs> PictureSettingChangePeriodHandler;

        /// <summary>
        /// AvocPictureSettingPeriod event which happens when Avoc setting perios when changed.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        public static event EventHandler<AvocPictureSettingPeriodEventArgs> PictureSettingPeriod
        {
            add
            {
                // Only the first handler triggers the native registration for picture setting
                // periods.
                if (PictureSettingChangePeriodHandler == null)
                {
                    PictureSettingperiodSubscribeEventListener();
                }

                PictureSettingChangePeriodHandler += value;
            }
            remove
            {
                PictureSettingChangePeriodHandler -= value;

                // The native registration is dropped once the last handler is removed.
                if (PictureSettingChangePeriodHandler == null)
                {
                    PictureSettingperiodUnSubscribeEventListener();
                }
            }
        }

        private static AvocCallback PictureSettingperiodEventListener;
        private static long avocPictureSettingperiodCallbackId;
        /// <summary>
        /// Avoc Callback for AvocPictureSettingperiod event.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        private static void PictureSettingperiodSubscribeEventListener()
        {
            // Only the integer argument reaches subscribers, and it is exposed as period. The
            // element pointer and the user data are dropped.
            PictureSettingperiodEventListener = (element, option, data) =>
            {
                AvocPictureSettingPeriodEventArgs e = new AvocPictureSettingPeriodEventArgs
                {
                    period = option,
                };
                PictureSettingChangePeriodHandler?.Invoke(null, e);
            };

            avocPictureSettingperiodCallbackId = AvocRegisterCallback("picture-setting-period", PictureSettingperiodEventListener, IntPtr.Zero);
        }

        /// <summary>
        /// UnRegistration of AvocPictureSettingPeriod event.
        /// </summary>
        /// <since_tizen> 5 </since_tizen>
        private static void PictureSettingperiodUnSubscribeEventListener()
        {
            UnregisterEventCallbackId(avocPictureSettingperiodCallbackId);
        }

        /// <summary>
        /// Get Game item changed  Event Handler.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        private static event EventHandler<AvocGameItemChangedEventArgs> GameItemChangeHandler;

        /// <summary>
        /// AvocGameItemChanged event which happens when Game item is changed.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        public static event EventHandler<AvocGameItemChangedEventArgs> GameItemChanged
        {
            add
            {
                // Only the first handler triggers the native registration for game item changes.
                if (GameItemChangeHandler == null)
                {
                    GameItemSubscribeEventListener();
                }

                GameItemChangeHandler += value;
            }
            remove
            {
                GameItemChangeHandler -= value;

                // The native registration is dropped once the last handler is removed.
                if (GameItemChangeHandler == null)
                {
                    GameItemUnSubscribeEventListener();
                }
            }
        }

        private static AvocCallback gameItemChangedEventListener;
        private static long avocGameItemCallbackId;
        /// <summary>
        /// Avoc Callback for AvocGameItemChanged event.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        private static void GameItemSubscribeEventListener()
        {
            gameItemChangedEventListener = (element, option, data) =>
            {
                AvocGameItemChangedEventArgs e = new AvocGameItemChangedEventArgs
                {
                    Element = element,
                    Option = option,
                    UserData = data
                };
                GameItemChangeHandler?.Invoke(null, e);
            };

            avocGameItemCallbackId = AvocRegisterCallback("game-item-changed", gameItemChangedEventListener, IntPtr.Zero);
        }

        /// <summary>
        /// UnRegistration of AvocGameItemChanged event.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        private static void GameItemUnSubscribeEventListener()
        {
            UnregisterEventCallbackId(avocGameItemCallbackId);
        }

        /// <summary>
        /// Get AI Audio Scene Based changed  Event Handler.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        private static event EventHandler<AvocAiAudioSceneBasedEventArgs> AiAudioSceneChangeBasedHandler;

        /// <summary>
        /// AvocAiAudioSceneBased event which happens when Ai Audio Scene Based is changed.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        public static event EventHandler<AvocAiAudioSceneBasedEventArgs> AiAudioSceneBased
        {
            add
            {
                // Only the first handler triggers the native registration for scene-based audio
                // changes.
                if (AiAudioSceneChangeBasedHandler == null)
                {
                    AiAudioSceneBasedSubscribeEventListener();
                }

                AiAudioSceneChangeBasedHandler += value;
            }
            remove
            {
                AiAudioSceneChangeBasedHandler -= value;

                // The native registration is dropped once the last handler is removed.
                if (AiAudioSceneChangeBasedHandler == null)
                {
                    AiAudioSceneBasedUnSubscribeEventListener();
                }
            }
        }

        private static AvocCallback AiAudioSceneBasedEventListener;
        private static long avocAiAudioSceneBasedCallbackId;
        /// <summary>
        /// Avoc Callback for AvocAiAudioSceneBased event.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        private static void AiAudioSceneBasedSubscribeEventListener()
        {
            AiAudioSceneBasedEventListener = (element, option, data) =>
            {
                AvocAiAudioSceneBasedEventArgs e = new AvocAiAudioSceneBasedEventArgs
                {
                    Element = element,
                    Option = option,
                    UserData = data
                };
                AiAudioSceneChangeBasedHandler?.Invoke(null, e);
            };

            avocAiAudioSceneBasedCallbackId = AvocRegisterCallback("ai-audio-scene-based", AiAudioSceneBasedEventListener, IntPtr.Zero);
        }

        /// <summary>
        /// UnRegistration of AvocAiAudioSceneBased event.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        private static void AiAudioSceneBasedUnSubscribeEventListener()
        {
            UnregisterEventCallbackId(avocAiAudioSceneBasedCallbackId);
        }

        /// <summary>
        /// Get AvocAiTechIlluminationStatus
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        private static event EventHandler<AvocAiTechIlluminationStatusEventArgs> AiTechIlluminationChangeStatusHandler;

        /// <summary>
        /// AvocAiTechIlluminationStatus event which happens when  Ai-Tech illumination setting status is changed.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        public static event EventHandler<AvocAiTechIlluminationStatusEventArgs> AiTechIlluminationStatus
        {
            add
            {
                // Only the first handler triggers the native registration for illumination status
                // changes.
                if (AiTechIlluminationChangeStatusHandler == null)
                {
                    AiTechIlluminationStatusSubscribeEventListener();
                }

                AiTechIlluminationChangeStatusHandler += value;
            }
            remove
            {
                AiTechIlluminationChangeStatusHandler -= value;

                // The native registration is dropped once the last handler is removed.
                if (AiTechIlluminationChangeStatusHandler == null)
                {
                    AiTechIlluminationStatusUnSubscribeEventListener();
                }
            }
        }

        private static AvocCallback AiTechIlluminationStatusEventListener;
        private static long avocAiTechIlluminationStatusCallbackId;
        /// <summary>
        /// Avoc Callback for AvocAiTechIlluminationStatus event.
        /// </summary>

        private static void AiTechIlluminationStatusSubscribeEventListener()
        {
            AiTechIlluminationStatusEventListener = (element, option, data) =>
            {
                AvocAiTechIlluminationStatusEventArgs e = new AvocAiTechIlluminationStatusEventArgs
                {
                    Element = element,
                    Option = option,
                    UserData = data
                };
                AiTechIlluminationChangeStatusHandler?.Invoke(null, e);
            };

            avocAiTechIlluminationStatusCallbackId = AvocRegisterCallback("ai-tech-illumination-status", AiTechIlluminationStatusEventListener, IntPtr.Zero);
        }

        /// <summary>
        /// UnRegistration of AvocAiTechIlluminationStatus event.
        /// </summary>
        
        private static void AiTechIlluminationStatusUnSubscribeEventListener()
        {
            UnregisterEventCallbackId(avocAiTechIlluminationStatusCallbackId);
        }

        /// <summary>
        /// Get Digital Audio format changed event handler.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        private static event EventHandler<AvocDigitalAudioFormatChangedEventArgs> digitalAudioFormatHandler;

        /// <summary>
        /// AvocDigitalAudioFormatChangedEvent event which happens when Avoc Digital Audio format is changed.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        public static event EventHandler<AvocDigitalAudioFormatChangedEventArgs> digitalAudioFormatChanged
        {
            add
            {
                // Only the first handler triggers the native registration for digital audio format
                // changes.
                if (digitalAudioFormatHandler == null)
                {
                   DigitalAudioFormatChangedSubscribeEventListener();
                }

                digitalAudioFormatHandler += value;
            }
            remove
            {
                digitalAudioFormatHandler -= value;

                // The native registration is dropped once the last handler is removed.
                if (digitalAudioFormatHandler == null)
                {
                    DigitalAudioFormatChangedUnSubscribeEventListener();
                }
            }
        }

        private static AvocCallback digitalAudioFormatChangedEventListener;
        private static long avocDigitalAudioFormatChangedCallbackId;
        /// <summary>
        /// Avoc Callback for DigitalAudioFormatChanged event.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        private static void DigitalAudioFormatChangedSubscribeEventListener()
        {
            digitalAudioFormatChangedEventListener = (element, option, data) =>
            {
                AvocDigitalAudioFormatChangedEventArgs e = new AvocDigitalAudioFormatChangedEventArgs
                {
                    Element = element,
                    Option = option,
                    UserData = data
                };
                digitalAudioFormatHandler?.Invoke(null, e);
            };

            avocDigitalAudioFormatChangedCallbackId = AvocRegisterCallback("digital-audio-format-changed", digitalAudioFormatChangedEventListener, IntPtr.Zero);
        }

        /// <summary>
        /// UnRegistration of AvocDigitalAudioFormatChanged event.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        private static void DigitalAudioFormatChangedUnSubscribeEventListener()
        {
            UnregisterEventCallbackId(avocDigitalAudioFormatChangedCallbackId);
        }

        /// <summary>
        /// To register the callback for a specific event.
        /// </summary>
        /// <param name="signalName">Name of event.</param>
        /// <param name="callback">Event Callback type.</param>
        /// <param name="userData">Avoc element.</param>
        /// <returns>Returns an ID (>0) for the registered callback</returns>
        /// <exception cref="ArgumentNullException">Thrown when any input value is null.</exception>
        /// <exception cref="ArgumentException">Thrown when failed because of invalid value. or Callback registration failed</exception>
        /// <since_tizen> 4 </since_tizen>
        public static long AvocRegisterCallbackId(string signalName, AvocCallback callback, IntPtr userData)
        {
            long id = 0;

            // A null argument throws before the lock is taken and before anything is logged. This
            // ArgumentNullException is not caught here.
            if (signalName == null || callback == null)
            {
                throw new ArgumentNullException("Input value is Null");
            }

            Tizen.Log.Info(LOG_TAG, "AvocRegisterCallbackId '{0}' : ", signalName);

            lock (_locker)
            {
                try
                {
                    // An id of 0 from the native side means registration failed. It is turned into
                    // an ArgumentException so that it takes the same path as any other
                    // ArgumentException raised inside the try block.
                    id = global::Interop.Avocd.avoc_register_callback_id(signalName, callback, userData);
                    if (id == 0)
                    {
                        throw new ArgumentException("Callback registration failed");
                    }

                    // The indexer overwrites instead of throwing. If the native side returned an
                    // id that is already present, the older delegate is no longer referenced here.
                    avoccallBack[id] = callback;
                }
                catch (ArgumentException)
                {
                    Tizen.Log.Info(LOG_TAG, "Avoc callback FAILED to registered with given callback");

                    // Returning 0 from inside the lock releases the lock as the method exits.
                    return 0;
                }
            }
            return id;
        }


        /// <summary>
        /// To register any callback for a specific event.
        /// </summary>
        /// <param name="signalName">Name of event.</param>
        /// <param name="callback">Event Callback type.</param>
        /// <param name="userData">Avoc element.</param>
        /// <returns>Returns an ID (>0) for the registered callback</returns>
        /// <exception cref="ArgumentNullException">Thrown when any input value is null.</exception>
        /// <exception cref="ArgumentException">Thrown when failed because of invalid value. or Callback registration failed</exception>
        /// <since_tizen> 5 </since_tizen>
        public static long AvocRegisterCallback(string signalName, AvocCallback callback, IntPtr userData)
        {
            // This method has the same body as AvocRegisterCallbackId. Null arguments throw, and
            // native failure returns 0.
            long id = 0;

            if (signalName == null || callback == null)
            {
                throw new ArgumentNullException("Input value is Null");
            }

            Tizen.Log.Info(LOG_TAG, "AvocRegisterCallbackId '{0}' : ", signalName);

            lock (_locker)
            {
                try
                {
                    id = global::Interop.Avocd.avoc_register_callback_id(signalName, callback, userData);
                    if (id == 0)
                    {
                        throw new ArgumentException("Callback registration failed");
                    }

                    // The indexer overwrites an existing entry for the same id.
                    avoccallBack[id] = callback;
                }
                catch (ArgumentException)
                {
                    Tizen.Log.Info(LOG_TAG, "Avoc callback FAILED to registered with given callback");

                    // On failure the method returns 0 and the dictionary is left unchanged.
                    return 0;
                }
            }
            return id;
        }

        /// <summary>
        /// To unregister the callback registered as an id.
        /// </summary>
        /// <param name="id">Callback registered id.</param>
        /// <since_tizen> 4 </since_tizen>
        public static void AvocUnregisterCallbackId(long id)
        {
            // An id of 0 is rejected with ArgumentNullException, which is not caught. The events
            // skip this call through UnregisterEventCallbackId when their registration failed and
            // the id is 0.
            if (id == 0)
            {
                throw new ArgumentNullException("Input value is Null");
            }

            try
            {
                // The native unregister call is made only for ids that this class registered. An
                // unknown id only produces a log line.
                if (avoccallBack.ContainsKey(id))
                {
                    // The native side is unregistered before the entry is removed, so the delegate
                    // stays reachable until native code can no longer call it.
                    global::Interop.Avocd.avoc_unregister_callback_id(id);
                    avoccallBack.Remove(id);
                }
                else
                {
                    // This exception is thrown only to reach the logging catch below. It never
                    // leaves the method.
                    throw new ArgumentException("id not present");
                }
            }
            catch (ArgumentException)
            {
                Tizen.Log.Info(LOG_TAG, "No callback corresponding to given id to unregister");
            }
        }

        /// <summary>
        /// Unregisters an event's stored callback id. If the stored id is 0, nothing was
        /// registered, and AvocUnregisterCallbackId would reject it, so the call is skipped.
        /// </summary>
        /// <param name="id">The event's stored callback id.</param>
        private static void UnregisterEventCallbackId(long id)
        {
            if (id != 0)
            {
                AvocUnregisterCallbackId(id);
            }
        }

        /// <summary>
        /// To check whether the senior mode(720p) is enabled.
        /// </summary>
        /// <returns>AvocSettingOnOff if successful, an error code otherwise</returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocCheckSeniorMode()
        {
            // The native integer is cast straight to AvocErrore. A value with no named member
            // still comes back as that number.
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_check_senior_mode();

            return err_t;
        }
        /// <summary>
        /// To check the picture mode is enabled.
        /// </summary>
        /// <returns>One of:
        /// avoc_exit_enable the picture mode can be changed correctly\n
        /// avoc_exit_disable the picture mode should not be changed\n
        /// avoc_exit_retest wait for a while and retest\n
        /// avoc_exit_failure checking decide no pictrue mode support
        /// </returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocCheckPictureMode()
        {
            // The first native argument is always 0 in this class. Every method that takes such an
            // argument passes the same constant.
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_check_picture_mode(0);
            return err_t;
        }

        /// <summary>
        /// To check the picture mode by mode is enabled.
        /// </summary>
        /// <param name="mode">Picture mode.</param>
        /// <returns>One of:
        /// avoc_exit_enable the picture mode can be changed correctly\n
        /// avoc_exit_disable the picture mode should not be changed\n
        /// avoc_exit_retest wait for a while and retest\n
        /// avoc_exit_failure checking decide no pictrue mode support
        /// </returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocCheckPictureModeByMode(LibavocEnum.AvocPictureModee mode)
        {
            LibavocEnum.AvocPictureModee avocPictureModeEnum = mode;
            // The mode is passed straight through. The local copy changes nothing.
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_check_picture_mode_by_mode(0, avocPictureModeEnum);
            return err_t;
        }

        /// <summary>
        /// The API is to get game mode.
        /// </summary>
        /// <returns>AvocSettingOnOff if successful, an error code otherwise</returns>
        /// <since_tizen> 4 </since_tizen>
        public static int AvocCheckGameMode()
        {
            // This returns the raw native integer without casting it to AvocErrore.
            int res = global::Interop.Avocd.avoc_check_game_mode(0);
            return res;
        }

        /// <summary>
        /// The API is to get Goal Boost.
        /// </summary>
        /// <returns>AvocSettingOnOff if successful, an error code otherwise</returns>
        [global::System.Obsolete("AvocGetGameBoost is deprecated since 5.5.0 ", false)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static int AvocCheckGameBoost()
        {
            // This is kept only for compatibility. It is obsolete and hidden from editors, but it
            // still calls through to native code.
            int res = global::Interop.Avocd.avoc_check_game_boost();
            return res;
        }

        /// <summary>
        /// To check whether the game surround sound(Game Auto Surround) is enabled.
        /// </summary>
        /// <returns>AvocSettingOnOff if successful, an error code otherwise</returns>
        /// <since_tizen> 4 </since_tizen>
        public static int AvocCheckGameSurroundSound()
        {
            int res = global::Interop.Avocd.avoc_check_game_surround_sound();
            return res;
        }

        /// <summary>
        /// To check the audio sound mode is enabled.
        /// </summary>
        /// <returns>One of:
        /// avoc_exit_enable the audio mode can be changed correctly\n
        /// avoc_exit_disable the audio mode should not be changed\n
        /// avoc_exit_retest wait for a while and retest\n
        /// avoc_exit_failure checking decide no audio mode support
        /// </returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocCheckSoundMode()
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_check_sound_mode();
            return err_t;
        }

        /// <summary>
        /// To check the audio sound mode by mode is enabled.
        /// </summary>
        /// <param name="mode">Audio sound mode.</param>
        /// <returns>One of:
        /// avoc_exit_enable the audio mode can be changed correctly\n
        /// avoc_exit_disable the audio mode should not be changed\n
        /// avoc_exit_retest wait for a while and retest\n
        /// avoc_exit_failure checking decide no audio mode support
        /// </returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocCheckSoundModeByMode(LibavocEnum.AvocAudioSoundModee mode)
        {
            LibavocEnum.AvocAudioSoundModee avocAudioSoundModeEnum = mode;
            // The cast to the native enum keeps the numeric value. Members of the two enums must
            // therefore line up by value.
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_check_sound_mode_by_mode((avoc_audio_sound_mode_e)(avocAudioSoundModeEnum));
            return err_t;
        }


        /// <summary>
        /// To set the welcome mode.
        /// </summary>
        /// <param name="onOff">Welcome mode value.</param>
        /// <returns>One of:
        /// avoc_exit_enable the welcome mode can be changed correctly\n
        /// avoc_exit_disable the welcome mode should not be changed\n
        /// avoc_exit_retest wait for a while and retest\n
        /// avoc_exit_failure checking decide no welcome mode support
        /// </returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocSetWelcomeMode(LibavocEnum.AvocSettingOnOffe onOff)
        {
            LibavocEnum.AvocSettingOnOffe avocSettingonOffEnum = onOff;
            // The public on/off enum is converted to the native on/off enum by numeric value.
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_set_welcome_mode((avoc_setting_on_off_e)(avocSettingonOffEnum));
            return err_t;
        }

        /// <summary>
        /// To get Picture mode.
        /// </summary>
        /// <param name="mode">Picture mode (out).</param>
        /// <param name="saveType">Save type.</param>
        /// <returns>SUCCESS if successfully, an error code otherwise.</returns>
        /// <since_tizen> 4 </since_tizen>
        public static int AvocGetPictureMode(out LibavocEnum.AvocPictureModee mode, LibavocEnum.AvocSaveTypee saveType)
        {
            LibavocEnum.AvocSaveTypee avocSaveTypeEnum = saveType;
            // The out value is written directly by the native call. The returned int is the raw
            // native result.
            int err_t = global::Interop.Avocd.avoc_get_picture_mode(0, out mode, (avoc_save_type_e)(avocSaveTypeEnum));
            return err_t;
        }

        /// <summary>
        /// To set the Picture mode.
        /// </summary>
        /// <param name="mode">Picture Mode.</param>
        /// <param name="saveType">save type.</param>
        /// <returns>SUCCESS if successful, an error code of AvocErrore otherwise</returns>
        /// <since_tizen> 4 </since_tizen>
        public static int AvocSetPictureMode(LibavocEnum.AvocPictureModee mode, LibavocEnum.AvocSaveTypee saveType)
        {
            LibavocEnum.AvocPictureModee avocPictureModeEnum = mode;
            LibavocEnum.AvocSaveTypee avocSaveTypeEnum = saveType;
            // Only the save type is cast. The picture mode enum goes to native code as it is.
            int err_t = global::Interop.Avocd.avoc_set_picture_mode(0, avocPictureModeEnum, (avoc_save_type_e)(avocSaveTypeEnum));
            return err_t;
        }

        /// <summary>
        /// To get game mode.
        /// </summary>
        /// <param name="saveType">Save type.</param>
        /// <param name="mode">Game mode (out).</param>
        /// <returns>SUCCESS if successful, an error code otherwise</returns>
        /// <since_tizen> 4 </since_tizen>
        public static int AvocGetGameMode(LibavocEnum.AvocSaveTypee saveType, out LibavocEnum.AvocGameModee mode)
        {
            LibavocEnum.AvocSaveTypee avocSaveTypeEnum = saveType;
            // The save type comes before the out mode here, which is the reverse of
            // AvocGetPictureMode.
            int err_t = global::Interop.Avocd.avoc_get_game_mode(0, (avoc_save_type_e)(avocSaveTypeEnum), out mode);
            return err_t;
        }

        ///
        /// <summary>
        /// To set the game mode.
        /// </summary>
        /// <param name="saveType">Save_type.</param>
        /// <param name="mode">Game mode.</param>
        /// <returns>SUCCESS if successful, an error code otherwise</returns>
        /// <since_tizen> 4 </since_tizen>
        public static int AvocSetGameMode(LibavocEnum.AvocSaveTypee saveType, LibavocEnum.AvocGameModee mode)
        {
            LibavocEnum.AvocSaveTypee avocSaveTypeEnum = saveType;
            LibavocEnum.AvocGameModee avocGameModeEnum = mode;
            // Both enums are converted to their native counterparts by numeric value.
            int err_t = global::Interop.Avocd.avoc_set_game_mode(0, (avoc_save_type_e)(avocSaveTypeEnum), (avoc_game_mode_e)(avocGameModeEnum));
            return err_t;
        }

        /// <summary>
        /// To set the sound mode.
        /// </summary>
        /// <param name="mode">Sound mode.</param>
        /// <param name="saveType">Save type.</param>
        /// <returns>SUCCESS if successful, an error code otherwise</returns>
        /// <since_tizen> 4 </since_tizen>
        public static int AvocSetSoundMode(LibavocEnum.AvocAudioSoundModee mode, LibavocEnum.AvocSaveTypee saveType)
        {
            LibavocEnum.AvocAudioSoundModee avocAudioSoundModeEnum = mode;
            LibavocEnum.AvocSaveTypee avocSaveTypeEnum = saveType;
            // This call has no leading 0 argument, unlike the picture mode calls.
            int err_t = global::Interop.Avocd.avoc_set_sound_mode((avoc_audio_sound_mode_e)(avocAudioSoundModeEnum), (avoc_save_type_e)(avocSaveTypeEnum));
            return err_t;
        }

        /// <summary>
        /// To get the sound mode.
        /// </summary>
        /// <param name="mode">Sound mode (out).</param>
        /// <param name="saveType">Save type.</param>
        /// <returns>SUCCESS if successful, an error code otherwise</returns>
        /// <since_tizen> 4 </since_tizen>
        public static int AvocGetSoundMode(out LibavocEnum.AvocAudioSoundModee mode, LibavocEnum.AvocSaveTypee saveType)
        {
            LibavocEnum.AvocSaveTypee avocSaveTypeEnum = saveType;
            // The sound mode is read with the given save type and returned through the out
            // parameter.
            int err_t = global::Interop.Avocd.avoc_get_sound_mode(out mode, (avoc_save_type_e)(avocSaveTypeEnum));
            return err_t;
        }

        /// <summary>
        /// To set the senior mode.
        /// </summary>
        /// <param name="onOff">Senior mode.</param>
        /// <returns>
        /// One of:
        /// avoc_exit_enable the senior mode can be changed correctly\n
        /// avoc_exit_disable the senior mode should not be changed\n
        /// avoc_exit_retest wait for a while and retest\n
        /// avoc_exit_failure checking decide no senior mode support
        /// </returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocSetSeniorMode(LibavocEnum.AvocSettingOnOffe onOff)
        {
            LibavocEnum.AvocSettingOnOffe avocSettinonOffEnum = onOff;
            // The on/off enum is converted to the native on/off enum by numeric value.
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_set_senior_mode((avoc_setting_on_off_e)(avocSettinonOffEnum));
            return err_t;
        }

        /// <summary>
        /// To get the senior mode.
        /// </summary>
        /// <param name="onOff">Senior mode.</param>
        /// <returns>One of:
        /// avoc_exit_enable the senior mode can be changed correctly\n
        /// avoc_exit_disable the senior mode should not be changed\n
        /// avoc_exit_retest wait for a while and retest\n
        /// avoc_exit_failure checking decide no senior mode support
        /// </returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocGetSeniorMode(out LibavocEnum.AvocSettingOnOffe onOff)
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_get_senior_mode(out onOff);
            return err_t;
        }

        /// <summary>
        /// The API is to set Game Boost.
        /// </summary>
        /// <param name="onOff">On,Off.</param>
        /// <param name="saveType">Save type.</param>
        /// <returns>One of:
        /// avoc_exit_enable othe senior mode can be changed correctly\n
        /// avoc_exit_disable the senior mode should not be changed\n
        /// avoc_exit_retest wait for a while and retest\n
        /// avoc_exit_failure checking decide no senior mode support
        /// </returns>
        /// <since_tizen> 4 </since_tizen>
        [global::System.Obsolete("AvocSetGameBoost is deprecated since 5.5.0 ", false)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static LibavocEnum.AvocErrore AvocSetGameBoost(LibavocEnum.AvocSettingOnOffe onOff, LibavocEnum.AvocSaveTypee saveType)
        {
            LibavocEnum.AvocSettingOnOffe avocSettinonOffEnum = onOff;
            // The public save type is cast straight to the native save type.
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_set_game_boost((avoc_setting_on_off_e)(avocSettinonOffEnum), (avoc_save_type_e)(saveType));
            return err_t;
        }

        /// <summary>
        /// The API is to get Game Boost.
        /// </summary>
        /// <param name="onOff">On or Off (out).</param>
        /// <returns>One of:
        /// avoc_exit_enable othe senior mode can be changed correctly\n
        /// avoc_exit_disable the senior mode should not be changed\n
        /// avoc_exit_retest wait for a while and retest\n
        /// avoc_exit_failure checking decide no senior mode support
        /// </returns>
        /// <since_tizen> 4 </since_tizen>
        [global::System.Obsolete("AvocGetGameBoost is deprecated since 5.5.0 ", false)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static LibavocEnum.AvocErrore AvocGetGameBoost(out LibavocEnum.AvocSettingOnOffe onOff)
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_get_game_boost(out onOff);
            return err_t;
        }

        /// <summary>
        /// To set the game surround sound.
        /// </summary>
        /// <param name="onOff">On, Off.</param>
        /// <param name="saveType">Save type.</param>
        /// <returns>One of:
        /// avoc_exit_enable the game surround sound should be set correctly\n
        /// avoc_exit_disable the game surround sound should not be set\n
        /// avoc_exit_retest wait for a while and retest\n
        /// avoc_exit_failure unexpected error occurs
        /// </returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocSetGameSurroundSound(LibavocEnum.AvocSettingOnOffe onOff, LibavocEnum.AvocSaveTypee saveType)
        {
            LibavocEnum.AvocSettingOnOffe avocSettinonOffEnum = onOff;
            // The public save type is cast straight to the native save type.
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_set_game_surround_sound((avoc_setting_on_off_e)(avocSettinonOffEnum), (avoc_save_type_e)(saveType));
            return err_t;
        }

        /// <summary>
        /// To get the game surround sound.
        /// </summary>
        /// <param name="onOff">On, Off (out).</param>
        /// <param name="saveType">Save_type.</param>
        /// <returns>One of:
        /// avoc_exit_enable the game surround sound should be set correctly\n
        /// avoc_exit_disable the game surround sound should not be set\n
        /// avoc_exit_retest wait for a while and retest\n
        /// avoc_exit_failure unexpected error occurs
        /// </returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocGetGameSurroundSound(out LibavocEnum.AvocSettingOnOffe onOff,
                                                                      LibavocEnum.AvocSaveTypee saveType)
        {
            // The out value and the result both come from the native call.
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_get_game_surround_sound(out onOff, (avoc_save_type_e)(saveType));
            return err_t;
        }

        /// <summary>
        /// To get the HDR(High Dynamic Range) status.
        /// </summary>
        /// <param name="onOff">On, Off (out).</param>
        /// <returns>One of:
        /// avoc_exit_enable to get hdr status correctly\n
        /// avoc_exit_disable attempt to get hdr status failed\n
        /// avoc_exit_retest wait for a while and retest\n
        /// avoc_exit_failure unexpected error occurs
        /// </returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocGetHdrStatus(out LibavocEnum.AvocSettingOnOffe onOff)
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_get_hdr_status(out onOff);
            return err_t;
        }

        /// <summary>
        /// To get the color sensor information.
        /// </summary>
        /// <param name="colorSensor">Color sensor (out).</param>
        /// <returns>One of:
        /// avoc_exit_enable to get information of color sensor correctly\n
        /// avoc_exit_disable attempt to get color sensor informatio failed\n
        /// avoc_exit_retest wait for a while and retest\n
        /// avoc_exit_failure unexpected error occurs
        /// </returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocGetColorSensorInfoLibaveBypass(out LibavocEnum.AvocColorSensorInfos colorSensor)
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_get_color_sensor_info(out colorSensor);
            return err_t;
        }

        /// <summary>
        /// To set art mode condition.
        /// </summary>
        /// <param name="condition">Condition.</param>
        /// <param name="val">Value.</param>
        /// <returns>One of:
        /// avoc_exit_enable to set art mode condition correctly\n
        /// avoc_exit_disable attempt to set art mode condition failed\n
        /// avoc_exit_retest wait for a while and retest\n
        /// avoc_exit_failure unexpected error occurs
        /// </returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocSetArtModeConditionLibaveBypass(int condition, int val)
        {
            // The condition and the value are passed as plain ints, with no range check here.
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_set_art_mode_condition(condition, val);
            return err_t;
        }

        /// <summary>
        /// To get color sensor data.
        /// Color sensor data value is related to illumunance
        /// </summary>
        /// <param name="info">ALS_LUX,ALS_XRATIO ,ALS_YRATIO ,ALS_ZRATIOBypass.</param>
        /// <param name="val">Value (out).</param>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocGetColorSensorDataLibaveBypass(int info, out int val)
        {
            // info selects which sensor reading is returned in val. It is passed through
            // unchecked.
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_get_color_sensor_data(info, out val);
            return err_t;
        }

        /// <summary>
        /// To check the color tone mode is enabled.
        /// </summary>
        /// <returns>
        /// One of:
        /// avoc_exit_enable the color temperature mode can be changed correctly\n
        /// avoc_exit_disable the color temperature mode should not be changed\n
        /// avoc_exit_retest wait for a while and retest\n
        /// avoc_exit_failure checking decide no color tone mode support
        /// </returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocCheckColorTone()
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_check_color_tone(0);
            return err_t;
        }
        /// <summary>
        /// To check the color tone mode is enabled.
        /// </summary>
        /// <param name="mode">Color tone mode.</param>
        /// <returns>
        /// One of:
        /// avoc_exit_enable the color temperature mode can be changed correctly\n
        /// avoc_exit_disable the color temperature mode should not be changed\n
        /// avoc_exit_retest wait for a while and retest\n
        /// avoc_exit_failure checking decide no brightness support
        /// </returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocCheckColorToneMode(LibavocEnum.AvocColorToneModee mode)
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_check_color_tone_mode(0, mode);
            return err_t;
        }

        /// <summary>
        /// To set the color tone mode.
        /// </summary>
        /// <param name="mode">Color tone mode.</param>
        /// <param name="save_type">Save type.</param>
        /// <returns>AvocErrore if successful, an error code otherwise</returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocSetColorToneMode(LibavocEnum.AvocColorToneModee mode, LibavocEnum.AvocSaveTypee save_type)
        {
            // The save type is qualified through LibavocOriginEnum, so the same cast is applied as
            // elsewhere.
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_set_color_tone_mode(0, mode, (LibavocOriginEnum.avoc_save_type_e)save_type);
            return err_t;
        }

        /// <summary>
        /// To get the current color tone mode.
        /// </summary>
        /// <param name="mode">Color tone mode (out).</param>
        /// <param name="save_type">Save type.</param>
        /// <returns>
        /// One of:
        /// avoc_exit_enable the color temperature mode can be changed correctly\n
        /// avoc_exit_disable the color temperature mode should not be changed\n
        /// avoc_exit_retest wait for a while and retest\n
        /// avoc_exit_failure change is disabled
        /// </returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocGetColorToneMode(out LibavocEnum.AvocColorToneModee mode,
                                                                 LibavocEnum.AvocSaveTypee save_type)
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_get_color_tone_mode(0, out mode, (LibavocOriginEnum.avoc_save_type_e)save_type);
            return err_t;
        }

        /// <summary>
        /// To check Auto Motion Plus is enabled.
        /// </summary>
        /// <returns>avoc_exit_enable if successfully, an error AvocErrore otherwise</returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocCheckAutoMotionPlus()
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_check_auto_motion_plus(0);
            return err_t;
        }

        /// <summary>
        /// To set Auto Motion Plus.
        /// </summary>
        /// <param name="motion">AvocAutoMotionPlus.</param>
        /// <param name="save_type">Save type.</param>
        /// <returns>AvocErrore instance if successful, an error code otherwise</returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocSetAutoMotionPlus(LibavocEnum.AvocAutoMotionPluse motion, LibavocEnum.AvocSaveTypee save_type)
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_set_auto_motion_plus(0, motion, (LibavocOriginEnum.avoc_save_type_e)save_type);
            return err_t;
        }

        /// <summary>
        /// To get Auto Motion Plus.
        /// </summary>
        /// <param name="motion">AvocAutoMotionPlus (out).</param>
        /// <param name="save_type">Save type.</param>
        /// <returns>
        /// One of:
        /// avoc_exit_enable the Auto Motion Plus can be changed correctly\n
        /// avoc_exit_disable the Auto Motion Plus should not be changed\n
        /// avoc_exit_retest wait for a while and retest\n
        /// avoc_exit_failure unexpected error occurs
        /// </returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocGetAutoMotionPlus(out LibavocEnum.AvocAutoMotionPluse motion,
                                                                 LibavocEnum.AvocSaveTypee save_type)
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_get_auto_motion_plus(0, out motion, (LibavocOriginEnum.avoc_save_type_e)save_type);
            return err_t;
        }

        /// <summary>
        /// To check Audio Format is enabled.
        /// </summary>
        /// <param name="audio_format">AvocAudioFormat.</param>
        /// <returns>AvocErrore instance if enabled, an error AvocErrore otherwise</returns>
        /// <since_tizen> 5 </since_tizen>
        public static LibavocEnum.AvocErrore AvocCheckAudioFormat(LibavocEnum.AvocAudioFormate audio_format)
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_check_audio_format(audio_format);
            return err_t;
        }

        /// <summary>
        /// To get the Audio Format.
        /// </summary>
        /// <param name="audio_format">AvocAudioFormat (out).</param>
        /// <returns>AvocErrore instance if successful, an error AvocErrore otherwise</returns>
        /// <since_tizen>5</since_tizen>
        public static LibavocEnum.AvocErrore AvocGetAudioFormat(out LibavocEnum.AvocAudioFormate audio_format)
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_get_audio_format(out audio_format);
            return err_t;
        }

        /// <summary>
        /// To Set the Audio Format.
        /// </summary>
        /// <param name="audio_format">AvocAudioFormat (out).</param>
        /// <returns>AvocErrore instance if successful, an error AvocErrore otherwise</returns>
        /// <since_tizen>5</since_tizen>
        public static LibavocEnum.AvocErrore AvocSetAudioFormat(LibavocEnum.AvocAudioFormate audio_format)
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_set_audio_format(audio_format);
            return err_t;
        }

        /// <summary>
        /// To set the AI-Illumination Status.
        /// </summary>
        /// <param name="status">AI-Illumination Status.</param>
        /// <param name="save_type">Save mode.</param>
        /// <returns>ReturnType if successfully, an error ReturnType otherwise</returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocSetAiIllumination(int status, LibavocEnum.AvocSaveTypee save_type)
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_set_ai_illumination(status, (avoc_save_type_e)save_type);
            return err_t;
        }

        /// <summary>
        /// To get the AI-Illumination Status.
        /// </summary>
        /// <param name="status">AI-Illumination Status (out).</param>
        /// <returns>ReturnType if successful, an error ReturnType otherwise</returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocGetAiIllumination(out int status)
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_get_ai_illumination(out status);
            return err_t;
        }

        /// <summary>
        /// To check the AI-Illumination is enabled.
        /// </summary>
        /// <returns>AvocErrore instance if successful, an error AvocErrore otherwise</returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocCheckAiIllumination()
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_check_ai_illumination();
            return err_t;
        }

       /// <summary>
        /// To set Ai-Audio Scene Based.
        /// </summary>
        /// <param name="onOff">Ai-AudioScene Based.</param>
        /// <param name="save_type">Save mode.</param>
        /// <returns>AvocErrore instance if successful, an error AvocErrore otherwise</returns>
        /// <since_tizen> 9 </since_tizen>
        public static LibavocEnum.AvocErrore AvocSetAiAudioSceneBased(int onOff, LibavocEnum.AvocSaveTypee save_type)
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_set_ai_audio_scene_based(onOff, (avoc_save_type_e)save_type);
            return err_t;
        }

        /// <summary>
        /// To get the Ai-Audio Scene Based.
        /// </summary>
        /// <param name="onOff">AI-Audio Scene Based (out).</param>
        /// <returns>AvocErrore instance if successful, an error AvocErrore otherwise</returns>
        /// <since_tizen> 9 </since_tizen>
        public static LibavocEnum.AvocErrore AvocGetAiAudioSceneBased(out int onOff)
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_get_ai_audio_scene_based(out onOff);
            return err_t;
        }

        /// <summary>
        /// To check the Ai-Audio Scene Based is enabled.
        /// </summary>
        /// <returns>AvocErrore instance if successful, an error AvocErrore otherwise</returns>
        /// <since_tizen> 9 </since_tizen>
        public static LibavocEnum.AvocErrore AvocCheckAiAudioSceneBased()
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_check_ai_audio_scene_based();
            return err_t;
        }


        /// <summary>
        /// To get HDR Type.
        /// </summary>
        /// <param name="hdr_type">HDR Type (out).</param>
        /// <returns>
        /// One of:
        /// avoc_exit_enable to get hdr type correctly\n
        /// avoc_exit_disable attempt to get hdr type failed\n
        /// avoc_exit_retest wait for a while and retest\n
        /// avoc_exit_failure unexpected error occurs
        /// </returns>
        /// <since_tizen> 4 </since_tizen>
        public static Tizen.TV.System.Avoc.LibavocEnum.AvocErrore AvocGetHdrType(out LibavocEnum.AvocHDRTypee hdr_type)
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_get_hdr_type(out hdr_type);
            return err_t;
        }


        /// <summary>
        /// To check the Dynamic Contrast is enabled.
        /// </summary>
        /// <returns>
        /// One of:
        /// avoc_exit_enable the Dynamic Contrast can be changed correctly\n
        /// avoc_exit_disable the Dynamic Contrast should not be changed\n
        /// avoc_exit_retest wait for a while and retest\n
        /// avoc_exit_failure checking decide no Dynamic Contrast support
        /// </returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocCheckDynamicContrast()
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_check_dynamic_contrast(0);
            return err_t;
        }

        /// <summary>
        /// To set the DyanamicContrast.
        /// </summary>
        /// <param name="value">Dynamic contrast.</param>
        /// <param name="save_type">Save type.</param>
        /// <returns>
        /// One of:
        /// avoc_exit_enable the Dynamic Contrast can be changed correctly\n
        /// avoc_exit_disable the Dynamic Contrast should not be changed\n
        /// avoc_exit_retest wait for a while and retest\n
        /// avoc_exit_failure checking decide no Dynamic Contrast support
        /// </returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocSetDynamicContrast(LibavocEnum.AvocDynamicContrastTypee value, LibavocEnum.AvocSaveTypee save_type)
        {
            // save_type is passed without a cast, so the interop signature takes the public enum
            // directly.
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_set_dynamic_contrast(0, value, save_type);
            return err_t;
        }

        /// <summary>
        /// To get the DyanamicContrast.
        /// </summary>
        /// <param name="value">Dynamic contrast(out).</param>
        /// <param name="save_type">Save type.</param>
        /// <returns>
        /// One of:
        /// avoc_exit_enable the Dynamic Contrast can be changed correctly\n
        /// avoc_exit_disable the Dynamic Contrast should not be changed\n
        /// avoc_exit_retest wait for a while and retest\n
        /// avoc_exit_failure change is disabled
        /// </returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocGetDynamicContrast(out LibavocEnum.AvocDynamicContrastTypee value,
                                                                   LibavocEnum.AvocSaveTypee save_type)
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_get_dynamic_contrast(0, out value, save_type);
            return err_t;
        }

        /// <summary>
        /// To check the color space is enabled.
        /// </summary>
        /// <returns>
        /// One of:
        /// avoc_exit_enable the Auto Motion Plus should be set correctly\n
        /// avoc_exit_disable the Auto Motion Plus should be set correctly\n
        /// avoc_exit_disable the Auto Motion Plus should not be set at current condition or condition check is not supported\n
        /// avoc_exit_retest wait for a while and retest\n
        /// avoc_exit_failure unexpected error occurs
        /// </returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocCheckColorSpace()
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_check_color_space(0);
            return err_t;
        }

        /// <summary>
        /// To set the color space.
        /// </summary>
        /// <param name="value">Color space.</param>
        /// <param name="save_type">Save type.</param>
        /// <returns>
        /// One of:
        /// avoc_exit_enable the Auto Motion Plus should be set correctly\n
        /// avoc_exit_disable the Auto Motion Plus should be set correctly\n
        /// avoc_exit_disable the Auto Motion Plus should not be set at current condition or condition check is not supported\n
        /// avoc_exit_retest wait for a while and retest\n
        /// avoc_exit_failure unexpected error occurs
        /// </returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocSetColorSpace(LibavocEnum.AvocColorSpaceTypee value, LibavocEnum.AvocSaveTypee save_type)
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_set_color_space(0, value, save_type);
            return err_t;
        }

        /// <summary>
        /// To get the color space.
        /// </summary>
        /// <param name="value">Color space (out).</param>
        /// <param name="save_type">Save type.</param>
        /// <returns>
        /// One of:
        /// avoc_exit_enable the Auto Motion Plus should be set correctly\n
        /// avoc_exit_disable the Auto Motion Plus should be set correctly\n
        /// avoc_exit_disable the Auto Motion Plus should not be set at current condition or condition check is not supported\n
        /// avoc_exit_retest wait for a while and retest\n
        /// avoc_exit_failure unexpected error occurs
        /// </returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocGetColorSpace(out LibavocEnum.AvocColorSpaceTypee value, LibavocEnum.AvocSaveTypee save_type)
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_get_color_space(0, out value, save_type);
            return err_t;
        }

        /// <summary>
        /// To set the auto volume mode.
        /// </summary>
        /// <param name="mode">Auto volume mode.</param>
        /// <param name="save_type">Save type.</param>
        /// <returns>
        /// One of:
        /// avoc_exit_enable the Auto Volume Mode should be set correctly\n
        /// avoc_exit_disable the Auto Volume Mode should be set correctly\n
        /// avoc_exit_disable the Auto Volume Mode should not be set at current condition or condition check is not supported\n
        /// avoc_exit_retest wait for a while and retest\n
        /// avoc_exit_failure unexpected error occurs
        /// </returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocSetAutoVolume(LibavocEnum.AvocAutoVolumeTypee mode,
                                                             LibavocEnum.AvocSaveTypee save_type)
        {
            // The public enums go to native code without conversion.
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_set_auto_volume(mode, save_type);
            return err_t;
        }

        /// <summary>
        /// To get the auto volume mode.
        /// </summary>
        /// <param name="mode">Auto volume mode(out).</param>
        /// <param name="save_type">save_type.</param>
        /// <returns>
        /// One of:
        /// avoc_exit_enable the Auto Volume Mode information should be get correctly\n
        /// avoc_exit_disable the Auto Volume Mode should not be in use\n
        /// avoc_exit_retest wait for a while and retest\n
        /// avoc_exit_failure change is disabled
        /// </returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocGetAutoVolume(out LibavocEnum.AvocAutoVolumeTypee mode, LibavocEnum.AvocSaveTypee save_type)
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_get_auto_volume(out mode, save_type);
            return err_t;
        }

        /// <summary>
        /// To get the AVOC Fmm Signal Status.
        /// </summary>
        /// <param name="status">AVOC Fmm Signal Status.</param>
        /// <returns>ReturnType if successful, an error code otherwise</returns>
        /// <since_tizen>5</since_tizen>
        public static LibavocEnum.AvocErrore AvocGetFmmSignalStatus(out int status)
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_get_fmm_signal_status(out status);
            return err_t;
        }

        /// <summary>
        /// To initialize MLV for pre focus.
        /// </summary>
        /// <param name="vsinfo">Video source information.</param>
        /// <returns>
        /// One of:
        /// avoc_exit_enable the MLV can be initialized correctly\n
        /// avoc_exit_disable the MLV should not be initialized\n
        /// avoc_exit_retest wait for a while and retest\n
        /// avoc_exit_failure change is disabled
        /// </returns>
        /// <since_tizen> 4 </since_tizen>
        [global::System.Obsolete("AvocMlvPreFocusInit is deprecated since 8.8.0 ", false)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static LibavocEnum.AvocErrore AvocMlvPreFocusInit(int vsinfo)
        {
            // This is obsolete and hidden, but it still calls through to native code.
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_mlv_pre_focus_init(vsinfo);
            return err_t;
        }

        /// <summary>
        /// To set the audio dedicated mixing.
        /// </summary>
        /// <param name="type">Auto volume mode.</param>
        /// <param name="onoff">Auto volume On/Off.</param>
        /// <returns>
        /// One of:
        /// avoc_exit_enable the Audio Dedicated Mixing should be set correctly\n
        /// avoc_exit_disable the Audio Dedicated Mixing should be set correctly\n
        /// avoc_exit_disable the Audio Dedicated Mixing should not be set at current condition or condition check is not supported\n
        /// avoc_exit_retest wait for a while and retest\n
        /// avoc_exit_failure unexpected error occurs
        /// </returns>
        /// <since_tizen> 9 </since_tizen>
        public static LibavocEnum.AvocErrore AvocSetAudioDedicatedMixing(LibavocEnum.AvocDedicatedMixTypee type, int onoff)
        {
            // onoff is passed as a plain int, with no validation.
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_set_audio_dedicated_mixing(type, onoff);
            return err_t;
        }

        /// <summary>
        /// To get the audio dedicated mixing.
        /// </summary>
        /// <param name="type">Audio Dedicated Mixing (out).</param>
        /// <param name="onoff">Audio Dedicated Mixing (out).</param>
        /// <returns>
        /// One of:
        /// avoc_exit_enable the audio dedicated mixing information should be get correctly\n
        /// avoc_exit_disable the audio dedicated mixing should not be in use\n
        /// avoc_exit_retest wait for a while and retest\n
        /// avoc_exit_failure change is disabled
        /// </returns>
        /// <since_tizen> 6.5 </since_tizen>
        public static LibavocEnum.AvocErrore AvocGetAudioDedicatedMixing(out LibavocEnum.AvocDedicatedMixTypee type, out int onoff)
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_get_audio_dedicated_mixing(out type, out onoff);
            return err_t;
        }

        /// <summary>
        /// To check eye saver mode is enabled.
        /// </summary>
        /// <returns>AvocErrore if successful, an error code otherwise</returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocCheckEyeSaverMode()
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_check_eye_saver_mode();
            return err_t;
        }

        /// <summary>
        /// To set the Eye Saver mode.
        /// </summary>
        /// <param name="type">Eye Saver type.</param>
        /// <returns>AvocErrore instance if successful, an error AvocErrore otherwise</returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocSetEyeSaverMode(LibavocEnum.AvocEyeSaverModeTypee type)
        {

            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_set_eye_saver_mode(type);
            return err_t;
        }

        /// <summary>
        /// To get Eye Saver mode.
        /// </summary>
        /// <param name="type">Eye saver mode type(out).</param>
        /// <returns>AvocErrore instance if successful, an error AvocErrore otherwise</returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocGetEyeSaverMode(out LibavocEnum.AvocEyeSaverModeTypee type)
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_get_eye_saver_mode(out type);
            return err_t;
        }

        /// <summary>
        /// To set Wide Gaming Mode.
        /// </summary>
        /// <param name="source">Input source.</param>
        /// <param name="onoff">Wide gaming mode OnOff.</param>
        /// <returns>AvocErrore instance if successful, an error AvocErrore otherwise</returns>
        /// <since_tizen> 6 </since_tizen>
        public static LibavocEnum.AvocErrore AvocSetWideGaming(LibavocEnum.AvocInputSourcee source, int onoff)
        {
            // This initial value is overwritten on both branches below.
            LibavocEnum.AvocErrore err_t = LibavocEnum.AvocErrore.AvocExitCheckDisable;
            // Only sources from 524289 to 524292 inclusive, four values in all, reach native code.
            // Any other source returns AvocExitFailure without a native call. For example, 524289
            // passes and 524293 fails.
            if (((int)source >= 524289)
                && ((int)source <= 524292)) {
                err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_set_wide_gaming(source, onoff);
            }
            else {
                err_t = LibavocEnum.AvocErrore.AvocExitFailure;
                // The extra arguments after the message are passed to Log.Info as they stand.
                Tizen.Log.Info(LOG_TAG, "Wrong Input Source for AvocSetWideGaming", "/home/abuild/rpmbuild/BUILD/csapi-tv-system-1.0.124/Tizen.TV.System/Tizen.TV.System.Avoc/Avocd.cs", "AvocSetWideGaming", 1886);
                }
            return err_t;
        }

        /// <summary>
        /// To get Wide gaming mode status.
        /// </summary>
        /// <param name="source">Input source.</param>
        /// <param name="onoff">Ref value for on/off (out).</param>
        /// <returns>AvocErrore instance if successful, an error AvocErrore otherwise</returns>
        /// <since_tizen> 6 </since_tizen>
        public static LibavocEnum.AvocErrore AvocGetWideGaming(LibavocEnum.AvocInputSourcee source, out int onoff)
        {
            LibavocEnum.AvocErrore err_t = LibavocEnum.AvocErrore.AvocExitCheckDisable;
            // An out parameter must be assigned on every path. The rejected-source branch leaves
            // onoff at 0.
            onoff = 0;
            // This uses the same inclusive range, 524289 to 524292, as AvocSetWideGaming. Keep the
            // two checks in step.
            if ( ((int)source >= 524289)
                 && ((int)source <= 524292) ) {
                err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_get_wide_gaming(source, out onoff);
            }
            else {
                // For a source outside the range, the method returns failure and onoff stays 0.
                err_t = LibavocEnum.AvocErrore.AvocExitFailure;
                Tizen.Log.Info(LOG_TAG, "Wrong Input Source for AvocGetWideGaming", "/home/abuild/rpmbuild/BUILD/csapi-tv-system-1.0.124/Tizen.TV.System/Tizen.TV.System.Avoc/Avocd.cs", "AvocGetWideGaming", 1917);
                }
            return err_t;
        }

        /// <summary>
        /// To check the wide gaming mode is enabled.
        /// </summary>
        /// <returns>AvocErrore if enabled, an error AvocErrore otherwise</returns>
        /// <since_tizen> 6 </since_tizen>
        public static LibavocEnum.AvocErrore AvocCheckWideGaming()
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_check_wide_gaming();
            return err_t;
        }

        /// <summary>
        /// To set Eye Saver Mode with save type.
        /// </summary>
        /// <param name="type">Eye Saver Mode State.</param>
        /// <param name="save_type">Save type.</param>
        /// <returns>AvocErrore instance if successful, an error AvocErrore otherwise</returns>
        /// <since_tizen> 6 </since_tizen>
        public static LibavocEnum.AvocErrore AvocSetEyeSaverModeWithSaveType(LibavocEnum.AvocEyeSaverModeTypee type, LibavocEnum.AvocSaveTypee save_type)
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_set_eye_saver_mode_with_save_type(type, save_type);
            return err_t;
        }

        /// <summary>
        /// To get Eye Saver mode with save type.
        /// </summary>
        /// <param name="type">Eye saver mode type.</param>
        /// <param name="save_type">Save type.</param>
        /// <returns>AvocErrore instance if successful, an error AvocErrore otherwise</returns>
        /// <since_tizen> 6 </since_tizen>
        public static LibavocEnum.AvocErrore AvocGetEyeSaverModeWithSaveType(out LibavocEnum.AvocEyeSaverModeTypee type, LibavocEnum.AvocSaveTypee save_type)
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_get_eye_saver_mode_with_save_type(out type, save_type);
            return err_t;
        }

        /// <summary>
        /// To get ezcal status.
        /// </summary>
        /// <param name="onOff">ezcal on/off.</param>
        /// <returns>AvocErrore instance if successful, an error AvocErrore otherwise</returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocGetEzcalStatus(out LibavocEnum.AvocSettingOnOffe onOff)
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_get_ezcal_status(out onOff);
            return err_t;
        }

        /// <summary>
        /// To get ezcal status by pmode.
        /// </summary>
        /// <param name="mode">Picture mode.</param>
        /// <param name="onOff">Ezcal mode.</param>
        /// <returns>AvocErrore instance if successful, an error AvocErrore otherwise</returns>
        /// <since_tizen>4</since_tizen>
        public static LibavocEnum.AvocErrore AvocGetEzcalStatusByPmode(LibavocEnum.AvocPictureModee mode, out LibavocEnum.AvocSettingOnOffe onOff)
        {
            LibavocEnum.AvocPictureModee avocPictureModeEnum = mode;
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_get_ezcal_status_by_pmode(avocPictureModeEnum, out onOff);
            return err_t;
        }

        /// <summary>
        /// To set the game mode with source.
        /// </summary>
        /// <param name="source">input source.</param>
        /// <param name="game_mode">game mode to set.</param>
        /// <param name="save_type">save type to set.</param>
        /// <returns>AvocErrore instance if successful, an error AvocErrore otherwise</returns>
        /// <since_tizen> 5 </since_tizen>
        public static LibavocEnum.AvocErrore AvocSetGameModeBySource(LibavocEnum.AvocInputSourcee source, LibavocEnum.AvocGameModee game_mode, LibavocEnum.AvocSaveTypee save_type)
        {
            // All three enums go to native code without conversion.
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_set_game_mode_by_source(source, game_mode, save_type);
        return err_t;
        }


        /// <summary>
        /// To set the game mode without edid.
        /// </summary>
        /// <param name="saveType">Save type.</param>
        /// <param name="mode">Game mode.</param>
        /// <returns>AvocErrore instanc if successful, an error AvocErrore otherwise</returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocSetGameModeWithoutEDID(LibavocEnum.AvocSaveTypee saveType, LibavocEnum.AvocGameModee mode)
        {
            LibavocEnum.AvocSaveTypee avocSaveTypeEnum = saveType;
            LibavocEnum.AvocGameModee avocGameModeEnum = mode;
            // This uses the same leading 0 as AvocSetGameMode, but passes the public enums
            // directly.
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_set_game_mode_without_edid(0, avocSaveTypeEnum, avocGameModeEnum);
            return err_t;
        }

        /// <summary>
        /// To set the new home settings.
        /// </summary>
        /// <param name="value">New home state (on-off).</param>
        /// <returns>AvocErrore instance if successful, an error AvocErrore otherwise</returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocSetNewHome(int value)
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_set_new_home(value);
            return err_t;
        }

        /// <summary>
        /// To get the white card setting.
        /// </summary>
        /// <param name="on_off">The current wite card mode (out).</param>
        /// <returns>AvocErrore instance if successful, an error AvocErrore otherwise</returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocGetVideoGrayOnOff(out int on_off)
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_get_video_gray_onoff(out on_off);
            return err_t;
        }

        /// <summary>
        /// To set the white card setting.
        /// </summary>
        /// <param name="on_off">Set on-off.</param>
        /// <returns>AvocErrore instance if successful, an error AvocErrore otherwise</returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocSetVideoGrayOnOff(int on_off)
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_set_video_gray_onoff(on_off);
            return err_t;
        }

        /// <summary>
        /// To check the picture mode by group is enabled.
        /// </summary>
        /// <param name="picture_modes">Picture mode list. Key consists of picture_mode, value consists of visibility.</param>
        /// <returns>AvocErrore instance.</returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocCheckPictureModeByGroup(ref Dictionary<int, int> picture_modes)
        {
            // The dictionary is flattened into two parallel arrays of equal length. modes[i] and
            // key_value[i] refer to the same entry. A null dictionary throws
            // NullReferenceException here. An empty one sends arrays of length 0 with a count of
            // 0.
            int res = picture_modes.Count;
            int[] modes = new int[res];
            int[] key_value = new int[res];
            int index = 0;

            foreach (KeyValuePair<int, int> kvp in picture_modes)
            {
                modes[index] = kvp.Key;
                // Each value starts at -1, so an entry the native side does not fill comes back as
                // -1, not as the caller's old value.
                key_value[index] = -1;
                index++;
            }
            // The result is taken before the write-back, and the values are copied back whatever
            // the result is.
            LibavocEnum.AvocErrore ret = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_check_picture_mode_by_group(0, modes, key_value, res);
                // The write-back loop runs over the arrays, not the dictionary, because assigning
                // to a dictionary while enumerating it with foreach would throw. Each key already
                // exists, so only values change. For example, {5: 0, 7: 0} is sent as modes [5, 7]
                // with values [-1, -1]. If native code fills [1, 0], the dictionary becomes {5: 1,
                // 7: 0}.
                for (index = 0; index < res; index++)
                {
                    picture_modes[modes[index]] = key_value[index];
                    Tizen.Log.Info(LOG_TAG, "picture_mode=" + modes[index] + ", picture_modes_visibility=" + key_value[index], "/home/abuild/rpmbuild/BUILD/csapi-tv-system-1.0.124/Tizen.TV.System/Tizen.TV.System.Avoc/Avocd.cs", "AvocCheckPictureModeByGroup", 2168);
                }

                return ret;
        }

        /// <summary>
        /// To get ezcal_status by picture mode group.
        /// </summary>
        /// <param name="pmodes_ezcal">Picture mode list. Key consists of picture_mode, value consists of ezcal_mode_visibility.</param>
        /// <returns>AvocErrore instance.</returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocGetEzcalStatusByPmodeGroup(ref Dictionary<int, int> pmodes_ezcal)
        {
            // This uses the same parallel-array layout as AvocCheckPictureModeByGroup. It follows
            // the same rules for empty and null input.
            int res = pmodes_ezcal.Count;
            int[] modes = new int[res];
            int[] key_value = new int[res];
            int index = 0;

            foreach (KeyValuePair<int, int> kvp in pmodes_ezcal)
            {
                modes[index] = kvp.Key;
                // Values start at -1, so an entry the native side leaves alone comes back as -1.
                key_value[index] = -1;
                index++;
            }
            LibavocEnum.AvocErrore ret = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_get_ezcal_status_by_pmode_group(modes, key_value, res);
            // The arrays are walked so the dictionary can be updated safely. Only the values of
            // existing keys change.
            for (index = 0; index < res; index++)
            {
                pmodes_ezcal[modes[index]] = key_value[index];
                Tizen.Log.Info(LOG_TAG, "picture_mode=" + modes[index] + ", ezcal_mode_visibility=" + key_value[index], "/home/abuild/rpmbuild/BUILD/csapi-tv-system-1.0.124/Tizen.TV.System/Tizen.TV.System.Avoc/Avocd.cs", "AvocGetEzcalStatusByPmodeGroup", 2207);
            }

            return ret;
        }

        /// <summary>
        /// To get the dicom mode status.
        /// </summary>
        /// <param name="mode">Dicom mode (out).</param>
        /// <param name="saveType">Save type.</param>
        /// <returns>AvocErrore instance if successful, an error AvocErrore otherwise</returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocGetDicomMode(out LibavocEnum.AvocSettingOnOffe mode, LibavocEnum.AvocSaveTypee saveType)
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_get_dicom_mode(out mode, saveType);
            return err_t;
        }

        /// <summary>
        /// To get the direct mode status.
        /// </summary>
        /// <param name="mode">Director mode (out).</param>
        /// <param name="saveType">Save type.</param>
        /// <returns>AvocErrore instance if successful, an error AvocErrore otherwise</returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocGetDirectorMode(out LibavocEnum.AvocSettingOnOffe mode, LibavocEnum.AvocSaveTypee saveType)
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_get_director_mode(out mode, saveType);
            return err_t;
        }

        /// <summary>
        /// To get adaptive mode status.
        /// </summary>
        /// <param name="mode">Adaptive mode (out).</param>
        /// <param name="saveType">Save type.</param>
        /// <returns> AvocErrore instance if successful, an error AvocErrore otherwise</returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocGetAdaptiveMode(out LibavocEnum.AvocSettingOnOffe mode, LibavocEnum.AvocSaveTypee saveType)
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_get_adaptive_mode(out mode, saveType);
            return err_t;
        }

        /// <summary>
        /// To set base picture mode for common picture mode.
        /// </summary>
        /// <param name="mode">Picture mode.</param>
        /// <returns>AvocErrore instance if successful, an error AvocErrore otherwise</returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocSetBasePictureModeForCommonPictureMode(LibavocEnum.AvocPictureModee mode)
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_set_base_picture_mode_for_common_picture_mode(mode);
            return err_t;
        }

        /// <summary>
        /// To set common picture mode.
        /// </summary>
        /// <param name="on_off">On/Off.</param>
        /// <returns>AvocErrore instance if successful, an error AvocErrore otherwise</returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocSetCommonPictureMode(int on_off)
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_set_common_picture_mode(on_off);
            return err_t;
        }

        /// <summary>
        /// To get common picture mode.
        /// </summary>
        /// <param name="on_off">On/Off (out).</param>
        /// <returns>AvocErrore instance if successful, an error AvocErrore otherwise</returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocGetCommonPictureMode(out int on_off)
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_get_common_picture_mode(out on_off);
            return err_t;
        }

        /// <summary>
        /// To get backlight.
        /// </summary>
        /// <param name="value">Backlight value (out).</param>
        /// <param name="saveType">Save type.</param>
        /// <returns>SUCCESS if successful, an error code otherwise</returns>
        /// <since_tizen> 4 </since_tizen>
        public static int AvocGetBacklight(out int value, LibavocEnum.AvocSaveTypee saveType)
        {
            LibavocEnum.AvocSaveTypee avocSaveTypeEnum = saveType;
            // This returns the raw native integer.
            int err_t = global::Interop.Avocd.avoc_get_backlight(0, out value, (avoc_save_type_e)(avocSaveTypeEnum));
            return err_t;
        }

        /// <summary>
        /// To set the backlight.
        /// </summary>
        /// <param name="value">Backlight value.</param>
        /// <param name="saveType"> Save type.</param>
        /// <returns>SUCCESS if successful, an error code otherwise</returns>
        /// <since_tizen> 4 </since_tizen>
        public static int AvocSetBacklight(int value, LibavocEnum.AvocSaveTypee saveType)
        {
            int avocBacklightEnum = value;
            LibavocEnum.AvocSaveTypee avocSaveTypeEnum = saveType;
            // The backlight value is passed as it is, with no range check here.
            int err_t = global::Interop.Avocd.avoc_set_backlight(0, avocBacklightEnum, (avoc_save_type_e)(avocSaveTypeEnum));
            return err_t;
        }

        /// <summary>
        /// To set the panel mute.
        /// </summary>
        /// <param name="onOff">Panel mute On/Off.</param>
        /// <returns>AvocErrore instance if successful, an error AvocErrore otherwise</returns>
        /// <since_tizen> 4 </since_tizen>
        /// <remarks>Don't use this API</remarks>>
        public static LibavocEnum.AvocErrore AvocSetPanelMute(LibavocEnum.AvocSettingOnOffe onOff)
        {
            LibavocEnum.AvocSettingOnOffe avocSettinonOffEnum = onOff;
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_set_panel_mute((avoc_setting_on_off_e)(avocSettinonOffEnum));
            return err_t;
        }

        /// <summary>
        /// To get the panel mute.
        /// </summary>
        /// <param name="onOff">Panel mute On/Off(out).</param>
        /// <returns>AvocErrore instance if successful, an error AvocErrore otherwise</returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocGetPanelMuteCaseStatus(out LibavocEnum.AvocSettingOnOffe onOff)
        {
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_get_panel_mute_case_status(out onOff);
            return err_t;
        }

        /// <summary>
        /// To set energy saving.
        /// </summary>
        /// <param name="value">ON/OFF.</param>
        /// <param name="save_type">Save type.</param>
        /// <returns>AvocErrore instance if successful, an error AvocErrore otherwise</returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocSetEnergySaving(LibavocEnum.AvocEnergySavinge value, LibavocEnum.AvocSaveTypee save_type)
        {
            // The native call takes the save type before the value, which is the reverse of this
            // method's parameter order.
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_set_energy_saving(0, save_type, value);
            return err_t;
        }

        /// <summary>
        /// To get energy saving.
        /// </summary>
        /// <param name="value">ON/OFF (out).</param>
        /// <param name="save_type">Save type.</param>
        /// <returns>AvocErrore instance if successful, an error AvocErrore otherwise</returns>
        /// <since_tizen> 4 </since_tizen>
        public static LibavocEnum.AvocErrore AvocGetEnergySaving(out LibavocEnum.AvocEnergySavinge value, LibavocEnum.AvocSaveTypee save_type)
        {
            // The save type comes before the out value in the native call.
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_get_energy_saving(0, save_type, out value);
            return err_t;
        }

        /// <summary>
        /// To set multipip onoff in multiview.
        /// </summary>
        /// <param name="value">on_off (1): on, (others): off.</param>
        /// <returns>AvocErrore instance if successful, an error AvocErrore otherwise</returns>
        /// <since_tizen> 6 </since_tizen>
        public static LibavocEnum.AvocErrore AvocSetMultipbpOnOffInMultiview(int value)
        {
            // Per the parameter documentation, 1 means on and any other value means off. The value
            // is passed through unchanged.
            LibavocEnum.AvocErrore err_t = (LibavocEnum.AvocErrore)global::Interop.Avocd.avoc_set_multipbp_onoff_in_multiview(value);
            return err_t;
        }

        internal class PrivilegeUtil
        {
            private string smackLabel;
            private string uid;
            private string clientSession;
            private bool platfromPrivilegeStatus;
            /// <summary>
            /// This single shared instance is built the first time PrivilegeUtil is used, which is
            /// when the static constructor of Avocd calls IsAllowedStatic. Its constructor runs the
            /// privilege check once, and the answer is cached for the life of the process. A
            /// privilege granted or revoked after that point is not seen.
            /// </summary>
            private static PrivilegeUtil privUtil = new PrivilegeUtil();

            internal PrivilegeUtil()
            {
                // Cynara must be initialized before CynaraCheck is called. On a non-zero result
                // the IOException escapes the static initializer, so Avocd becomes unusable just
                // as it does when the privilege is missing.
                if (0 != Tizen.TV.Security.Privilege.Cynara.CynaraInitialize(false))
                {
                    throw new IOException("Cynara initialization failed");
                }

                // The process reads its own security label from this procfs entry. The label and
                // the uid together identify the caller to CynaraCheck.
                try { smackLabel = File.ReadAllText(@"/proc/self/attr/current"); }
                catch (global::System.IO.IOException) { smackLabel = ""; } // a host without a security module has no label: the check runs unlabelled
                uid = Tizen.TV.Security.Privilege.Cynara.GetUid();
                clientSession = "";

                // Only a result of 2 marks the platform privilege as granted. Every other result,
                // including any error value, leaves the status false.
                if (2 != Tizen.TV.Security.Privilege.Cynara.CynaraCheck(smackLabel, clientSession, uid, PlatformPrivilege))
                {
                    platfromPrivilegeStatus = false;
                }
                else
                {
                    platfromPrivilegeStatus = true;
                }
            }

            /// <summary>
            /// The finalizer runs only when the instance is collected. The static field keeps the
            /// one shared instance reachable, so in practice CynaraFinish runs only near process
            /// teardown, if at all.
            /// </summary>
            ~PrivilegeUtil()
            {
                Tizen.TV.Security.Privilege.Cynara.CynaraFinish();
            }

            public bool IsAllowed(String privilegeName)
            {
                // The comparison is ordinal, so it is case-sensitive and culture-independent. Only
                // the platform privilege string can ever return true. Any other name returns
                // false, whatever the process actually holds.
                if (0 == string.CompareOrdinal(PlatformPrivilege, privilegeName))
                {
                    return platfromPrivilegeStatus;
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// Callers reach the cached instance through this method and never trigger a second
            /// Cynara check.
            /// </summary>
            public static bool IsAllowedStatic(String privilegeName)
            {
                return privUtil.IsAllowed(privilegeName);
            }
        }
    }
}
