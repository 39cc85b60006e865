/*
 * Provides a quick-settings item that lists the picture sizes the current source allows and moves
 * to the next one each time it is selected. When the media player is in the foreground, the
 * current size and the allowed sizes come from config keys, the allowed sizes as a JSON string;
 * otherwise both come from the TV service video control. Config changes and PictureInfoChanged
 * signals all lead to UpdateCurrentElement, which rebuilds the list at once and then uses a timer
 * to fold further changes into one more rebuild. Handlers are registered in Run, or on first show
 * when useCache is set, and removed in OnExit.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;
using Broadcast = Tizen.TV.Broadcast;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    /// <summary>
    /// Acts as its own listener for config, signal, enable and timer callbacks, so each handler
    /// here ends in either a list rebuild or an enable refresh.
    /// </summary>
    public sealed class CompSettingPictureSize :
        CompSettingAcceleratorBase,
        IConfigIntListener,
        IConfigStrListener,
        ITvsSignalListener,
        IEnableListener,
        ITimer,
        IAdditionalConfigIntListener
    {
        /// <summary>
        /// Passed to the base constructor as this component's class id.
        /// </summary>
        public static readonly string CLASS_ID = "s/setting.layer.picturesize";

        /// <summary>
        /// Passed to GetTimer in Run; it sets how long UpdateCurrentElement waits before OnTimer
        /// runs a deferred rebuild.
        /// </summary>
        private static readonly uint TIMER_UPDATE_DELAY = 800;

        /// <summary>
        /// Seed value for the ref argument of GetPictureSize; if the call leaves it unchanged, the
        /// cast back to PictureSize yields Ratio21x9.
        /// </summary>
        private const int TVS_DEFAULT_PICTURE_SIZE_TYPE = 4;

        #region PictureSize

        /// <summary>
        /// Values are cast directly to and from Broadcast PictureSizeType and from the media-player
        /// int config, so each number must match those sources. Enum.GetValues returns them in
        /// ascending order (0, 2, 3, 4, 15), which fixes the order of the list and of cycling.
        /// </summary>
        private enum PictureSize
        {
            Ratio16x9 = 0,
            Custom = 2,
            Ratio4x3 = 3,
            Ratio21x9 = 4,
            Ratio32x9 = 15,
        }

        /// <summary>
        /// Pairs a size with the element built for it; GenerateElements keys these by list
        /// position.
        /// </summary>
        private struct PictureSizeData
        {
            public PictureSize pictureSize;
            public Element element;
        }

        #endregion

        /// <summary>
        /// Created in Run; UpdateCurrentElement starts it and OnTimer handles its expiry.
        /// </summary>
        private CSTimer updateTimer = null;
        /// <summary>
        /// True from an immediate rebuild until OnTimer runs; while it is true, further changes are
        /// deferred rather than rebuilt.
        /// </summary>
        private bool timerInProgress = false;
        /// <summary>
        /// Set when a change arrives during the timer window, so OnTimer knows to run one more
        /// rebuild.
        /// </summary>
        private bool updateRequested = false;

        /// <summary>
        /// Keys run 0..Count-1 without gaps, as GenerateElements adds them with a running counter;
        /// TogglePictureSize and the Elements copy index it by position.
        /// </summary>
        Dictionary<int, PictureSizeData> pictureSizeData = new Dictionary<int, PictureSizeData>();
        /// <summary>
        /// Has an entry for all five sizes; ElementByPictureSize falls back to the 16:9 UI for
        /// anything else.
        /// </summary>
        Dictionary<PictureSize, ResourcePictureSize.UIType> pictureSizeUiData = new Dictionary<PictureSize, ResourcePictureSize.UIType>();
        /// <summary>
        /// Reset to the defaults at the start of every rebuild, then adjusted from the current
        /// source.
        /// </summary>
        Dictionary<PictureSize, bool> pictureSizeEnableData = new Dictionary<PictureSize, bool>();
        /// <summary>
        /// Strings written to DM_PICTURE_SIZE_SETTING in media-player mode. Ratio21x9 has no entry,
        /// and the media-player branch of GenerateElements never enables Ratio21x9.
        /// </summary>
        Dictionary<PictureSize, String> pictureSizePayloadData = new Dictionary<PictureSize, String>();
        /// <summary>
        /// Position of the active size within pictureSizeData and Elements.
        /// </summary>
        int currentIndex = 0;
        /// <summary>
        /// Tracks the PictureInfoChanged subscription so subscribe and unsubscribe each happen at
        /// most once per state change.
        /// </summary>
        bool flagRegisterPictureSizeChanged = false;

        #region Constructors
        /// <summary>
        /// The lookup maps are filled before GenerateElements because building elements and
        /// checking sizes read them; with useCache set, element building waits for UpdateByOnShow.
        /// </summary>
        public CompSettingPictureSize(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            InitializePictureSizeUiData();
            InitializePictureSizePayloadData();
            InitializePictureSizeEnableData();
            if (!useCache)
            {
                GenerateElements();
            }
        }

        public override void Run(int syncCount = 0)
        {
            base.Run(syncCount);

            // initialize timer
            try
            {
                // If timer creation throws, the error is only logged and registration below still
                // happens.
                updateTimer = BPIFactory.GetInstance().GetLibrary().GetTimer(TIMER_UPDATE_DELAY);
                updateTimer.SetHandler(this);
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("Can't create timer %s1", s1: e.Message);
            }

            // With useCache set, registration is deferred to UpdateByOnShow.
            if (!useCache)
            {
                RegisterUpdateHandler();
            }
        }

        public override void OnExit()
        {
            base.OnExit();

            if (!useCache)
            {
                UnregisterUpdateHandler();
            }
        }
        #endregion Constructors

        #region Private Internal
        /// <summary>
        /// UpdateByOnShow passes false and skips the enable refresh here.
        /// </summary>
        void RegisterUpdateHandler(bool force = true)
        {
            FSLogger.DebugC("RegisterUpdateHandler");
            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(CompSettingCommon.VCONF_HOME_SETTING_CHANGED, this);
            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.MMFW_PLAYER_FOREGROUND_STATE, this);
            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.DM_INTERNAL_SELECTED_PORT, this);
            FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.DM_PICTURE_SIZE_ENABLE_SETTING, this);
            FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.DM_PICTURE_SIZE_STATUS, this);
            FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.DM_CAPABILITY_DTV_INFO, this);

            // register menu enable changed
            Singleton<CompSettingEnableChecker>.GetInstance().RegisterEnableChanged(CompSettingEnableChecker.PICTURE_SIZE_MENU_ID, this);
            Singleton<CompSettingEnableChecker>.GetInstance().RegisterEnableChanged(CompSettingEnableChecker.PICTURE_SIZE_VIDEO, this);
            Singleton<CompSettingEnableChecker>.GetInstance().RegisterEnableChanged(CompSettingEnableChecker.PICTURE_SIZE_MYCONTENTS_VIDEO, this);
            Singleton<CompSettingEnableChecker>.GetInstance().RegisterEnableChanged(CompSettingEnableChecker.PICTURE_SIZE_PHOTO, this);
            Singleton<CompSettingEnableChecker>.GetInstance().RegisterEnableChanged(CompSettingEnableChecker.PICTURE_SIZE_MYCONTENTS_PHOTO, this);

            // Uses the guarded helper so a second registration does not subscribe twice.
            RegisterPicutreSizeChanged();

            if(force)
                UpdateEnable();
        }

        void UnregisterUpdateHandler()
        {
            FSLogger.DebugC("UnregisterUpdateHandler");
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(CompSettingCommon.VCONF_HOME_SETTING_CHANGED, this);
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.MMFW_PLAYER_FOREGROUND_STATE, this);
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.DM_INTERNAL_SELECTED_PORT, this);
            FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.DM_PICTURE_SIZE_ENABLE_SETTING, this);
            FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.DM_PICTURE_SIZE_STATUS, this);
            FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.DM_CAPABILITY_DTV_INFO, this);

            // Unregister menu enable changed
            Singleton<CompSettingEnableChecker>.GetInstance().UnregisterEnableChanged(CompSettingEnableChecker.PICTURE_SIZE_MENU_ID, this);
            Singleton<CompSettingEnableChecker>.GetInstance().UnregisterEnableChanged(CompSettingEnableChecker.PICTURE_SIZE_VIDEO, this);
            Singleton<CompSettingEnableChecker>.GetInstance().UnregisterEnableChanged(CompSettingEnableChecker.PICTURE_SIZE_MYCONTENTS_VIDEO, this);
            Singleton<CompSettingEnableChecker>.GetInstance().UnregisterEnableChanged(CompSettingEnableChecker.PICTURE_SIZE_PHOTO, this);
            Singleton<CompSettingEnableChecker>.GetInstance().UnregisterEnableChanged(CompSettingEnableChecker.PICTURE_SIZE_MYCONTENTS_PHOTO, this);

            // Also clears the flag, so a later RegisterUpdateHandler can subscribe again.
            UnRegisterPictureSizeChanged();
        }

        void RegisterPicutreSizeChanged()
        {
            if (!flagRegisterPictureSizeChanged)
            {
                Singleton<TVSSignalSubscriber>.GetInstance().Subscribe(Broadcast.TVService.Types.SignalType.PictureInfoChanged, this);
                flagRegisterPictureSizeChanged = true;
            }
        }

        void UnRegisterPictureSizeChanged()
        {
            if (flagRegisterPictureSizeChanged)
            {
                Singleton<TVSSignalSubscriber>.GetInstance().Unsubscribe(Broadcast.TVService.Types.SignalType.PictureInfoChanged, this);
                flagRegisterPictureSizeChanged = false;
            }
        }
        #endregion Private Internal

        /// <summary>
        /// While this item has focus, PictureInfoChanged no longer triggers a rebuild; the config
        /// and enable listeners stay registered.
        /// </summary>
        public override void OnFocused(Element element)
        {
            FSLogger.DebugC("OnFocused flagRegisterPictureSizeChanged: %s1", s1: flagRegisterPictureSizeChanged ? "T" : "F");
            base.OnFocused(element);
            UnRegisterPictureSizeChanged();
        }

        /// <summary>
        /// Restores the PictureInfoChanged subscription dropped in OnFocused.
        /// </summary>
        public override void OnUnfocused(Element element)
        {
            FSLogger.DebugC("OnUnfocused flagRegisterPictureSizeChanged: %s1", s1: flagRegisterPictureSizeChanged ? "T" : "F");
            base.OnUnfocused(element);
            RegisterPicutreSizeChanged();
        }

        /// <summary>
        /// Order matters: handlers are registered first when cached, then the list is refreshed,
        /// then useCache is cleared. From then on, OnSelected toggles and OnExit unregisters.
        /// </summary>
        public override void UpdateByOnShow()
        {
            FSLogger.DebugC("UpdateByOnShow");
            if (useCache)
            {
                RegisterUpdateHandler(false);
            }

            UpdateCurrentElement();
            useCache = false;
            base.UpdateByOnShow();
        }

        #region IConfigIntListener
        /// <summary>
        /// Every registered int key leads to the same refresh; the key is only logged.
        /// </summary>
        public void OnChange(FSConfigAdapter.IntKey key, int changedValue)
        {
            FSLogger.DebugC("key: %s1 /changedValue: %d1", s1: FSLogger.GetEnumName(key), d1: changedValue);
            UpdateCurrentElement();
        }
        #endregion IConfigIntListener

        #region IConfigStrListener
        /// <summary>
        /// Every registered string key leads to the same refresh; the value is only logged, and
        /// GenerateElements reads the config again itself.
        /// </summary>
        public void OnChange(FSConfigAdapter.StrKey key, string changedValue)
        {
            FSLogger.DebugC("key: %s1 /changedValue: %s2", s1: FSLogger.GetEnumName(key), s2: changedValue);
            UpdateCurrentElement();
        }
        #endregion IConfigStrListener

        #region ITvsSignalListener
        public void OnTvsSignalReceived(Broadcast.TVService.Types.SignalType signal)
        {
            // Other signal types are ignored; only PictureInfoChanged refreshes the list.
            if(signal != Broadcast.TVService.Types.SignalType.PictureInfoChanged)
                return;
            UpdateCurrentElement();
        }
        #endregion ITvsSignalListener

        /// <summary>
        /// Moves to the next size and applies it to the source, then points CurrentElement at that
        /// size's element before redrawing.
        /// </summary>
        private void ToggleCurrentElement()
        {
            TogglePictureSize();
            CurrentElement = Elements[currentIndex];

            UpdateItem();
        }

        /// <summary>
        /// Throttles rebuilds and does nothing while quick settings are hidden. Example: three
        /// changes in quick succession. The first starts the timer and rebuilds at once. The second
        /// and third set updateRequested and restart the timer. When it expires, OnTimer rebuilds
        /// once more and clears both flags.
        /// </summary>
        private void UpdateCurrentElement()
        {
            if (!CompSettingCommon.QuickSettingShowState())
                return;

            FSLogger.DebugC("timerInProgress:%s1", s1: timerInProgress ? "T" : "F");
            if (timerInProgress)
            {
                updateRequested = true;
                updateTimer.Stop(true);
                updateTimer.Start();
            }
            else
            {
                updateTimer.Start();
                timerInProgress = true;
                UpdateAsync();
            }
        }

        /// <summary>
        /// Rebuilds the element list from the live source, then refreshes the enabled state.
        /// </summary>
        private void UpdateAsync()
        {
            GenerateElements();
            UpdateEnable();
        }

        #region CompSetting common methods.
        /// <summary>
        /// Factory that creates a new instance for the given parent and instance id.
        /// </summary>
        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompSettingPictureSize(parent, instanceId);
        }

        /// <summary>
        /// String id used for the voice select command of this item.
        /// </summary>
        public override string VoiceSelectCommandSid()
        {
            return "COM_SID_PICTURE_SIZE";
        }

        public override void OnSelected(Element element)
        {
            base.OnSelected(element);
            // When the disabled-information path reports true, the selection ends here and the
            // size is not changed.
            if (PictureSizeCommon.ShowDisableInfomation())
            {
                return;
            }

            // Toggling needs pictureSizeData, which only GenerateElements fills; with useCache set
            // it may still be empty, and the modulo in TogglePictureSize would divide by zero.
            if (useCache)
            {
                return;
            }

            ToggleCurrentElement();
            KPIManager.SendSelect(this);
        }

        /// <summary>
        /// Queries the live size on each call rather than using currentIndex. A value outside the
        /// enum, such as an unexpected config int, is logged and gives "n".
        /// </summary>
        public override String AcceleratorInfo()
        {
            PictureSize pictureSize = CurrentPictureSize();
            switch (pictureSize)
            {
                case PictureSize.Ratio16x9:
                    return "PS_16:9";
                case PictureSize.Ratio4x3:
                    return "PS_4:3";
                case PictureSize.Custom:
                    return "PS_Custom";
                case PictureSize.Ratio21x9:
                    return "PS_21:9";
                case PictureSize.Ratio32x9:
                    return "PS_32:9";
                default:
                    FSLogger.ErrorC("Wrong Type: %s1", s1: FSLogger.GetEnumName(pictureSize));
                    break;
            }
            return "n";
        }
        #endregion CompSetting common methods.

        #region Private methods

        private void InitializePictureSizeUiData()
        {
            pictureSizeUiData.Add(PictureSize.Ratio16x9, ResourcePictureSize.UIType.Ratio16x9);
            pictureSizeUiData.Add(PictureSize.Custom, ResourcePictureSize.UIType.CUSTOM);
            pictureSizeUiData.Add(PictureSize.Ratio4x3, ResourcePictureSize.UIType.Ratio4x3);
            pictureSizeUiData.Add(PictureSize.Ratio21x9, ResourcePictureSize.UIType.Ratio21x9);
            pictureSizeUiData.Add(PictureSize.Ratio32x9, ResourcePictureSize.UIType.Ratio32x9);
        }

        private void InitializePictureSizePayloadData()
        {
            pictureSizePayloadData.Add(PictureSize.Ratio16x9, "set_16_9");
            pictureSizePayloadData.Add(PictureSize.Custom, "set_custom");
            pictureSizePayloadData.Add(PictureSize.Ratio4x3, "set_4_3");
            pictureSizePayloadData.Add(PictureSize.Ratio32x9, "set_32_9");
        }

        /// <summary>
        /// Defaults before a source is consulted: 16:9, Custom and 4:3 on; 21:9 and 32:9 off.
        /// </summary>
        private void InitializePictureSizeEnableData()
        {
            pictureSizeEnableData[PictureSize.Ratio16x9] = true;
            pictureSizeEnableData[PictureSize.Custom] = true;
            pictureSizeEnableData[PictureSize.Ratio4x3] = true;
            pictureSizeEnableData[PictureSize.Ratio21x9] = false;
            pictureSizeEnableData[PictureSize.Ratio32x9] = false;
        }

        /// <summary>
        /// Rebuilds pictureSizeData and Elements from scratch and selects the element matching the
        /// live size.
        /// </summary>
        private void GenerateElements()
        {
            currentIndex = 0;
            pictureSizeData.Clear();
            int idx = 0;
            InitializePictureSizeEnableData();

            // Read once and used both to force the active size on in the TV branch and to pick
            // currentIndex at the end.
            PictureSize currentPictureSize = CurrentPictureSize();
            try
            {
                string videoPictureSizeList = null;
                // In the media-player JSON, keys can only turn off the three default-on sizes or
                // turn on 32:9; a missing key or any other value keeps the default. Example:
                // {"4:3":"disable","32:9":"enable"} leaves 16:9, Custom and 32:9.
                if (PictureSizeCommon.IsMMPlayerForeground())
                {
                    FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.DM_PICTURE_SIZE_ENABLE_SETTING, out videoPictureSizeList);
                    FSLogger.DebugC("videoPictureSizeList: %s1", s1: videoPictureSizeList);
                    if (!string.IsNullOrEmpty(videoPictureSizeList))
                    {
                        JObject o = JObject.Parse(videoPictureSizeList);
                        if (o["16:9"]?.ToString() == "disable")
                        {
                            pictureSizeEnableData[PictureSize.Ratio16x9] = false;
                        }
                        if (o["4:3"]?.ToString() == "disable")
                        {
                            pictureSizeEnableData[PictureSize.Ratio4x3] = false;
                        }
                        if (o["custom"]?.ToString() == "disable")
                        {
                            pictureSizeEnableData[PictureSize.Custom] = false;
                        }
                        if (o["32:9"]?.ToString() == "enable")
                        {
                            pictureSizeEnableData[PictureSize.Ratio32x9] = true;
                        }
                    }
                }
                else // DTV/DTT
                {
                    // Asks the TV service about every enum value; the active size is forced on so
                    // the list always contains it.
                    using (IVideoControl video = TVServiceAPI.Instance().CreateVideoControl())
                    {
                        foreach (PictureSize pictureSize in Enum.GetValues(typeof(PictureSize)))
                        {
                            if (pictureSize == currentPictureSize) // current picture size just add
                            {
                                pictureSizeEnableData[pictureSize] = true;
                                FSLogger.DebugC("TVS picturesize: %s1 is current picture size just add item", s1: FSLogger.GetEnumName(pictureSize));
                                continue;
                            }
                            // Starts at true, so a size stays enabled if CheckPictureSize leaves
                            // the ref value unchanged.
                            bool enable = true;
                            video.CheckPictureSize((Broadcast.TVService.Types.PictureSizeType)pictureSize, ref enable);
                            FSLogger.DebugC("TVS picturesize: %s1, enable: %s2 "
                                , s1: FSLogger.GetEnumName(pictureSize)
                                , s2: enable ? "T" : "F");
                            pictureSizeEnableData[pictureSize] = enable;
                        }
                    }
                }

            }
            catch (Exception e)
            {
                // A parse or service error leaves the defaults plus any flags set before the
                // throw, and the list is still built from them.
                FSLogger.Exception(e);
            }

            // Adds the enabled sizes in ascending enum order under consecutive keys, which sets
            // the cycling order.
            foreach (PictureSize pictureSize in Enum.GetValues(typeof(PictureSize)))
            {
                if (!pictureSizeEnableData[pictureSize])
                {
                    FSLogger.DebugC("%s1 is disabled", s1: FSLogger.GetEnumName(pictureSize));
                   continue;
                }

                PictureSizeData cache = new PictureSizeData
                {
                    pictureSize = pictureSize,
                    element = ElementByPictureSize(pictureSize)
                };
                pictureSizeData.Add(idx++, cache);
            }

            // Keeps at least one element, so Elements[currentIndex] and the modulo in
            // TogglePictureSize always have a non-empty list.
            if (pictureSizeData.Count == 0)
            {
                FSLogger.ErrorC("pictureSizeData can not be empty! check TVS or MMPlayer");
                PictureSizeData cache = new PictureSizeData
                {
                    pictureSize = PictureSize.Ratio16x9,
                    element = ElementByPictureSize(PictureSize.Ratio16x9)
                };
                pictureSizeData.Add(idx++, cache);
            }

            // If the active size is not in the list, for example when the JSON disabled it,
            // currentIndex stays 0 and the first entry is shown.
            Elements = new Element[pictureSizeData.Count];
            for (int i = 0; i < pictureSizeData.Count; i++)
            {
                Elements[i] = pictureSizeData[i].element;

                if (currentPictureSize == pictureSizeData[i].pictureSize)
                {
                    currentIndex = i;
                }
            }
            CurrentElement = Elements[currentIndex];
        }

        /// <summary>
        /// Builds a new element for a size, carrying the base class's settingEnable; sizes without
        /// a UI mapping get the 16:9 UI.
        /// </summary>
        private Element ElementByPictureSize(PictureSize pictureSize)
        {
            if (pictureSizeUiData.ContainsKey(pictureSize))
            {
                return new PictureSizeElement(this, pictureSizeUiData[pictureSize], settingEnable);
            }
            FSLogger.DebugC("Wrong Picture Size: %s1", s1: FSLogger.GetEnumName(pictureSize));
            return new PictureSizeElement(this, ResourcePictureSize.UIType.Ratio16x9, settingEnable);
        }

        /// <summary>
        /// Returns Ratio16x9 unless a source supplies a value. The media-player int is cast
        /// directly to the enum. The TV query runs through FSTimeoutCall with a limit of 5000; if
        /// it fails or runs out of time, the default is returned unless the callback has already
        /// assigned pictureSize.
        /// </summary>
        private PictureSize CurrentPictureSize()
        {
            var pictureSize = PictureSize.Ratio16x9;

            using (new CheckDeadlock("TVServiceAPI: GetPictureSize"))
            {
                try
                {
                    if (PictureSizeCommon.IsMMPlayerForeground())
                    {
                        FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.MMFW_INTERNAL_PICTURE_SIZE_SETTING, out int pictureSizeType);
                        pictureSize = (PictureSize)pictureSizeType;
                        FSLogger.DebugC("MM pictureSizeType: %d1 /pictureSize: %s1", d1: pictureSizeType, s1: FSLogger.GetEnumName(pictureSize));
                    }
                    else
                    {
                        FSLogger.DebugC("Get Information Start");
                        if (!FSTimeoutCall.Run<Object>((o) =>
                        {
                            using (var video = TVServiceAPI.Instance().CreateVideoControl())
                            {
                                Broadcast.TVService.Types.PictureSizeType pictureSizeType = (Broadcast.TVService.Types.PictureSizeType)TVS_DEFAULT_PICTURE_SIZE_TYPE;
                                video.GetPictureSize(ref pictureSizeType);
                                pictureSize = (PictureSize)pictureSizeType;
                                FSLogger.DebugC("TVS pictureSizeType: %s1 /pictureSize: %s2"
                                    , s1: FSLogger.GetEnumName(pictureSizeType)
                                    , s2: FSLogger.GetEnumName(pictureSize));
                            }
                        }, null, 5000))
                        {
                            FSLogger.ErrorC("Cannot get picture size from GetPictureSize!!");
                        }
                    }
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
            }
            FSLogger.DebugC("TVS pictureSizeType: pictureSize: %s1", s1: FSLogger.GetEnumName(pictureSize));
            return pictureSize;
        }

        private void TogglePictureSize()
        {
            // Pre-increments, then wraps around. Example with three entries: index 2 becomes 3 % 3
            // = 0, back to the first size.
            currentIndex = ++currentIndex % pictureSizeData.Count;
            SetPictureSize(pictureSizeData[currentIndex].pictureSize);
        }

        /// <summary>
        /// In media-player mode the payload string is written to config; otherwise the enum is cast
        /// to the TV service type and applied. Only the TV branch catches exceptions.
        /// </summary>
        private void SetPictureSize(PictureSize pictureSize)
        {
            FSLogger.DebugC("Set pictureSize: %s1", s1: FSLogger.GetEnumName(pictureSize));
            if (PictureSizeCommon.IsMMPlayerForeground())
            {
                var sizeControlValue = pictureSizePayloadData[pictureSize];
                FSLogger.DebugC("Set sizeControlValue: %s1", s1: sizeControlValue);
                FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.DM_PICTURE_SIZE_SETTING, sizeControlValue);
            }
            else // DTV/DTT
            {
                try
                {
                    Broadcast.TVService.Types.PictureSizeType type = (Broadcast.TVService.Types.PictureSizeType)pictureSize;
                    FSLogger.DebugC("TVS pictureSizeType: %s1", s1: FSLogger.GetEnumName(type));
                    using (IVideoControl video = TVServiceAPI.Instance().CreateVideoControl())
                    {
                        video.SetPictureSize(type, true);
                    }
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
            }
        }
        #endregion Private methods

        #region override IEnableListener
        /// <summary>
        /// The checker recomputes the flag for the key that PictureSizeCommon picks for the current
        /// source, and the cached result is applied to this item.
        /// </summary>
        public override void UpdateEnable()
        {
            string key = PictureSizeCommon.GetEnableKey();
            FSLogger.DebugC("%s1", s1: key);
            Singleton<CompSettingEnableChecker>.GetInstance().UpdateMenuEnable(key);

            Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnableCache(key, out bool enable);

            SetEnableStatus(enable);

        }

        /// <summary>
        /// Applies the reported value directly, whichever of the registered enable keys changed.
        /// </summary>
        public void OnChange(string key, bool changedValue)
        {
            FSLogger.DebugC("key: %s1, changedValue: %s2", s1: key, s2: changedValue ? "T" : "F");
            SetEnableStatus(changedValue);
        }
        #endregion

        #region implement ITimer

        /// <summary>
        /// Runs the deferred rebuild under autoLock only if a change arrived during the window.
        /// Clearing timerInProgress lets the next change rebuild immediately.
        /// </summary>
        public bool OnTimer()
        {
            FSLogger.DebugC("OnTimer");
            if (updateRequested)
            {
                lock (autoLock)
                {
                    UpdateAsync();
                }
                updateRequested = false;
            }
            timerInProgress = false;
            return false;
        }
        #endregion

        #region implement IAdditionalConfigIntListener
        /// <summary>
        /// Recomputes only the enabled state; the size list is not rebuilt.
        /// </summary>
        public void OnChange(string key, int changedValue)
        {
            FSLogger.DebugC("key: %s1 /changedValue: %d1", s1: key, d1: changedValue);
            UpdateEnable();
        }
        #endregion

    }
}
