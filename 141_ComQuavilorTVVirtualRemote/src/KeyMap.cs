/*
 * Turns on-screen remote button names into key events, either by injecting a key code through a
 * virtual key device or by asking the MBR service to send a key index to a linked external device.
 * KeyMap is a lazily created singleton whose constructor only allocates empty tables. OnCreate
 * must then run once to fill them before GetRealKey, GetVirtualKey or SendKey can resolve names.
 * SendKey(string) tries the MBR route first, then resolves a numeric or mapped code and briefly
 * releases this window's key grab while injecting the press and release. The grab methods also
 * claim and release remote keys for the application window, and OnDestory tears everything down.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Tizen.TV.Application;
using Tizen.TV.Application.Window;
using Tizen.TV.FLUX;
using Tizen.TV.System;
using Tizen.TV.System.Mbr;
using Window = Tizen.NUI.Window;

namespace Com.Quavilor.TV.VirtualRemote
{
    /// <summary>
    /// Holds three lookup tables, the virtual key device and two one-shot flags, all shared by the
    /// mapping, sending and grabbing methods below.
    /// </summary>
    class KeyMap
    {
        /// <summary>
        /// Created on first read. The setter can replace the singleton or clear it to null, and the
        /// next read then builds a fresh, unfilled KeyMap.
        /// </summary>
        public static KeyMap Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new KeyMap();
                }
                return instance;
            }
            set => instance = value;
        }

        /// <summary>
        /// Only logs. OnDestory calls GC.SuppressFinalize, so this runs only for an instance that
        /// was never torn down.
        /// </summary>
        ~KeyMap()
        {
            CommLogger.Error("------<<< Key Map End >>>------");
        }

        /// <summary>
        /// Set by GrabKey() and cleared by UnGrabKey(), so the full grab set is applied once until
        /// it is released.
        /// </summary>
        private bool flagGrabKeys = false;
        /// <summary>
        /// Makes OnCreate fill the tables only once. OnDestory never resets it.
        /// </summary>
        private bool flagCreated = false;
        /// <summary>
        /// Injects key events in both SendKey overloads. It is created in the constructor and
        /// disposed and nulled by OnDestory.
        /// </summary>
        private Tizen.TV.Application.Window.VirtualKey vk = null;
        /// <summary>
        /// Maps button names to the integer codes returned by GetMbrKeyCode. Several names may
        /// share one code.
        /// </summary>
        private Dictionary<string, uint> MbrKeyMapDictionary = null;
        /// <summary>
        /// Maps button names to injectable key codes. MapKey keeps it an exact inverse of
        /// VirtualKeyMapDictionary.
        /// </summary>
        private Dictionary<string, uint> RealKeyMapDictionary = null;
        /// <summary>
        /// Reverse of RealKeyMapDictionary, from key code to button name, read by GetVirtualKey.
        /// </summary>
        private Dictionary<uint, string> VirtualKeyMapDictionary = null;
        /// <summary>
        /// Key codes listed by AddMBRKeys and exposed as MBRKeyList.
        /// </summary>
        private ArrayList mbrKeys = null;

        /// <summary>
        /// Allocates empty tables and the virtual key device only. No mappings exist until OnCreate
        /// runs.
        /// </summary>
        private KeyMap()
        {
            CommLogger.Error("------<<< Key Map Start >>>------");
            if (RealKeyMapDictionary != null)
            {
                RealKeyMapDictionary.Clear();
                RealKeyMapDictionary = null;
                GC.Collect();
            }
            RealKeyMapDictionary = new Dictionary<string, uint>();
            if (VirtualKeyMapDictionary != null)
            {
                VirtualKeyMapDictionary.Clear();
                VirtualKeyMapDictionary = null;
                GC.Collect();
            }
            VirtualKeyMapDictionary = new Dictionary<uint, string>();
            // Every injected key goes through this one device, so it must exist before any SendKey
            // call.
            if (vk == null)
            { vk = new VirtualKey("virtual key device"); }

            if (MbrKeyMapDictionary != null)
            {
                MbrKeyMapDictionary.Clear();
                MbrKeyMapDictionary = null;
                GC.Collect();
            }
            MbrKeyMapDictionary = new Dictionary<string, uint>();

            if (mbrKeys != null)
            {
                mbrKeys.Clear();
                mbrKeys = null;
                GC.Collect();
            }

            mbrKeys = new ArrayList();
        }

        /// <summary>
        /// Adds a name and code pair to both directions at once. If either the name or the code is
        /// already present, nothing is added and the first mapping stays, which keeps the two
        /// dictionaries exact inverses.
        /// </summary>
        private void MapKey(string key1, uint key2)
        {
            // Checks both sides before adding either one, so a half-added pair can never leave the
            // two maps out of step.
            if ((VirtualKeyMapDictionary != null && VirtualKeyMapDictionary.ContainsKey(key2)) ||
                (RealKeyMapDictionary != null && RealKeyMapDictionary.ContainsKey(key1)))
            {
                CommLogger.Error(String.Format("Error Map {0} {1}! Please Add equal key in xml file!", key1, key2));
                return;
            }

            RealKeyMapDictionary?.Add(key1, key2);
            VirtualKeyMapDictionary?.Add(key2, key1);
        }

        private void MapColorKey()
        {
            CommLogger.Error("***************** MapColorKey ****************");
            MapKey(ResourceDef.BtnRed, KeyCode.KeyRed);
            MapKey(ResourceDef.BtnGreen, KeyCode.KeyGreen);
            MapKey(ResourceDef.BtnYellow, KeyCode.KeyYellow);
            MapKey(ResourceDef.BtnBlue, KeyCode.KeyBlue);
        }

        private void MapCDKey()
        {
            CommLogger.Error("***************** MapCDKey ****************");
            MapKey(ResourceDef.BtnRecord, KeyCode.KeyRecord);
            MapKey(ResourceDef.BtnPlay, KeyCode.KeyAudioPlay);
            MapKey(ResourceDef.BtnPause, KeyCode.KeyAudioPause);
            MapKey(ResourceDef.BtnStop, KeyCode.KeyStop);
            MapKey(ResourceDef.BtnCFastRewind, KeyCode.KeyRewind);
            MapKey(ResourceDef.BtnCFastForward, KeyCode.KeyAudioNext);
            MapKey(ResourceDef.BtnCPrev, KeyCode.KeyPreviousChapter);
            MapKey(ResourceDef.BtnCNext, KeyCode.KeyNextChapter);
            MapKey(ResourceDef.BtnCReturn, KeyCode.KeyReturn);
            MapKey(ResourceDef.BtnVolumeDown, KeyCode.KeyVolumeDown);
            MapKey(ResourceDef.BtnVolumeUp, KeyCode.KeyVolumeUp);
        }

        private void MapFunctionKey()
        {
            CommLogger.Error("***************** MapFunctionKey ****************");
            // Some buttons use raw numeric codes instead of named KeyCode constants. Those values
            // are injected as they are.
            MapKey(ResourceDef.BtnDTVPlay, 219u);
            MapKey(ResourceDef.BtnBDPower, KeyCode.KeyMBRBDDVDPower);
            MapKey(ResourceDef.BtnDiscTrayBtn, 392u);
            MapKey(ResourceDef.BtnStbPower, 487u);
            MapKey(ResourceDef.BtnTools, KeyCode.KeyTools);
            MapKey(ResourceDef.BtnTtx, KeyCode.KeyTTXMIX);
            MapKey(ResourceDef.BtnInfo, KeyCode.KeyInfo);
            MapKey(ResourceDef.BtnCMoreInfo, KeyCode.KeyMore);
            MapKey(ResourceDef.BtnMenu, KeyCode.KeyMBROption);
            MapKey(ResourceDef.BtnVolumeMute, KeyCode.KeyMute);
            MapKey(ResourceDef.BtnMinus, KeyCode.KeyMinus);
            MapKey(ResourceDef.BtnAntennaType, KeyCode.KeyAntena);
            MapKey(ResourceDef.BtnEnter, KeyCode.KeyOK);
            // BtnMenu above already took KeyCode.KeyMBROption, so this pair is logged and skipped.
            // GetRealKey then resolves BtnOption only through its XML Equal entry.
            MapKey(ResourceDef.BtnOption, KeyCode.KeyMBROption);
            MapKey(ResourceDef.BtnBackSpace, 22u);
            MapKey(ResourceDef.BtnLeft, KeyCode.KeyLeft);
            MapKey(ResourceDef.BtnRight, KeyCode.KeyRight);
            MapKey(ResourceDef.BtnLast, 190u);
            MapKey(ResourceDef.BtnGuide, 138u);
            MapKey(ResourceDef.BtnChList, 73u);
        }

        private void MapNumberKey()
        {
            MapKey(ResourceDef.BtnNum0, KeyCode.Key0);
            MapKey(ResourceDef.BtnNum1, KeyCode.Key1);
            MapKey(ResourceDef.BtnNum2, KeyCode.Key2);
            MapKey(ResourceDef.BtnNum3, KeyCode.Key3);
            MapKey(ResourceDef.BtnNum4, KeyCode.Key4);
            MapKey(ResourceDef.BtnNum5, KeyCode.Key5);
            MapKey(ResourceDef.BtnNum6, KeyCode.Key6);
            MapKey(ResourceDef.BtnNum7, KeyCode.Key7);
            MapKey(ResourceDef.BtnNum8, KeyCode.Key8);
            MapKey(ResourceDef.BtnNum9, KeyCode.Key9);
        }

        /// <summary>
        /// Literal entries such as 487 are boxed as int. The other entries keep whatever type the
        /// KeyCode constants have.
        /// </summary>
        private void AddMBRKeys()
        {
            mbrKeys.Add(KeyCode.KeyPower);
            mbrKeys.Add(487);
            mbrKeys.Add(KeyCode.KeySource);
            mbrKeys.Add(KeyCode.KeyStop);
            mbrKeys.Add(KeyCode.KeyRecord);
            mbrKeys.Add(KeyCode.KeyPreviousChannel);
            mbrKeys.Add(KeyCode.KeyRed);
            mbrKeys.Add(KeyCode.KeyGreen);
            mbrKeys.Add(KeyCode.KeyYellow);
            mbrKeys.Add(KeyCode.KeyBlue);
            mbrKeys.Add(KeyCode.KeyMinus);
            mbrKeys.Add(392);
            mbrKeys.Add(KeyCode.KeyTools);
            mbrKeys.Add(KeyCode.KeyInfo);
            mbrKeys.Add(36);
            mbrKeys.Add(KeyCode.KeyMBROption);
            mbrKeys.Add(KeyCode.KeyRewind);
            mbrKeys.Add(216);
            mbrKeys.Add(KeyCode.KeySoundMode);
            mbrKeys.Add(KeyCode.KeyExit);
        }

        /// <summary>
        /// Rejects only duplicate names, unlike MapKey. The same code may appear under many names,
        /// and a duplicate name keeps its first code.
        /// </summary>
        private void MapMbrKey(string key1, uint key2)
        {
            if (MbrKeyMapDictionary != null && MbrKeyMapDictionary.ContainsKey(key1))
            {
                CommLogger.Error("Error Map " + key1 + " ! ");
            }
            else
                MbrKeyMapDictionary?.Add(key1, key2);
        }

        private void MapMbrKeyCode()
        {
            // All four power buttons share code 10, and three recall-style buttons below share 25.
            // This is allowed because only names must be unique here.
            MapMbrKey(ResourceDef.BtnStbPower, 10u);
            MapMbrKey(ResourceDef.BtnBDPower, 10u);
            MapMbrKey(ResourceDef.BtnHtsPower, 10u);
            MapMbrKey(ResourceDef.BtnUHDBDPower, 10u);
            MapMbrKey(ResourceDef.BtnHtsSource, 33u);
            MapMbrKey(ResourceDef.BtnStop, 18u);
            MapMbrKey(ResourceDef.BtnRecord, 21u);
            MapMbrKey(ResourceDef.BtnPrevCh, 25u);
            MapMbrKey(ResourceDef.BtnLast, 25u);

            MapMbrKey(ResourceDef.BtnRecall, 25u);

            MapMbrKey(ResourceDef.BtnRed, 39u);
            MapMbrKey(ResourceDef.BtnGreen, 40u);
            MapMbrKey(ResourceDef.BtnYellow, 41u);
            MapMbrKey(ResourceDef.BtnBlue, 42u);

            MapMbrKey(ResourceDef.BtnMinus, 43u);
            MapMbrKey(ResourceDef.BtnDiscTrayBtn, 44u);
            MapMbrKey(ResourceDef.BtnUHDBDDiscTrayBtn, 44u);
            MapMbrKey(ResourceDef.BtnTools, 48u);
            MapMbrKey(ResourceDef.BtnInfo, 49u);
            MapMbrKey(ResourceDef.BtnEnter, 54u);
            MapMbrKey(ResourceDef.BtnTelText, 56u);
            MapMbrKey(ResourceDef.BtnOption, 73u);

            MapMbrKey(ResourceDef.BtnRewindUS, 23u);
            MapMbrKey(ResourceDef.BtnFastForwardUS, 22u);

            MapMbrKey(ResourceDef.BtnHtsSoundMode, 61u);

            MapMbrKey(ResourceDef.BtnRecordings, 67u);
            MapMbrKey(ResourceDef.BtnStbRecordings, 67u);
            MapMbrKey(ResourceDef.BtnUHDBDToolsBtn, 48u);
            MapMbrKey(ResourceDef.BtnStbHome, 27u);
            MapMbrKey(ResourceDef.BtnStbGuide, 34u);
            MapMbrKey(ResourceDef.BtnUHDBDPlayDisc, 79u);
            MapMbrKey(ResourceDef.BtnUHDBDDiscMenu, 61u);
            MapMbrKey(ResourceDef.BtnUHDBDTitleMenu, 47u);
            MapMbrKey(ResourceDef.BtnUHDBDPlayerSettings, 46u);
            MapMbrKey(ResourceDef.BtnUHDBDSelectDevice, 74u);
        }

        /// <summary>
        /// Returns -1 for a name with no MBR mapping, or once OnDestory has nulled the table.
        /// </summary>
        public int GetMbrKeyCode(string btn)
        {
            if (MbrKeyMapDictionary != null && MbrKeyMapDictionary.ContainsKey(btn))
            {
                // Stored as uint and cast to int. The mapped values are all small, so the cast
                // keeps them unchanged.
                return (int) MbrKeyMapDictionary[btn];
            }

            return -1;
        }

        /// <summary>
        /// Fills every table in a fixed order. Entries added earlier win a conflict in MapKey, so
        /// reordering these calls can change which button owns a shared code.
        /// </summary>
        public void OnCreate()
        {
            // After OnDestory the tables are null, so OnCreate does nothing on the same instance.
            if (RealKeyMapDictionary == null || VirtualKeyMapDictionary == null)
                return;

            if (flagCreated)
                return;

            CommLogger.Error("-------- << OnCreate >> -------");

            // The list is filled here rather than in the constructor, so MBRKeyList stays empty
            // until OnCreate has run.
            AddMBRKeys();
            MapColorKey();
            MapCDKey();
            MapNumberKey();
            MapFunctionKey();
            MapMbrKeyCode();

            flagCreated = true;
        }

        /// <summary>
        /// Releases the tables, the key list and the virtual key device. After this, any SendKey
        /// call on this instance has no device to send through, and OnCreate cannot refill the
        /// tables.
        /// </summary>
        public void OnDestory()
        {
            CommLogger.Error("-------- << OnDestory >> -------");

            if (RealKeyMapDictionary != null)
            {
                RealKeyMapDictionary.Clear();
                RealKeyMapDictionary = null;
                GC.Collect();
            }

            if (VirtualKeyMapDictionary != null)
            {
                VirtualKeyMapDictionary.Clear();
                VirtualKeyMapDictionary = null;
                GC.Collect();
            }

            if (MbrKeyMapDictionary != null)
            {
                MbrKeyMapDictionary.Clear();
                MbrKeyMapDictionary = null;
                GC.Collect();
            }

            if (vk != null)
            {
                vk.Dispose();
                vk = null;
                GC.Collect();
            }

            if (mbrKeys != null)
            {
                mbrKeys.Clear();
                mbrKeys = null;
                GC.Collect();
            }

            // Stops the finalizer from running, so its end-of-life log line is skipped for
            // torn-down instances.
            GC.SuppressFinalize(this);

        }

        /// <summary>
        /// Throw Real keycode by virtual key
        /// </summary>
        public uint GetRealKey(string virtualKey)
        {
            // If a name has no direct mapping, the code falls back to its XML element's Equal
            // value. A numeric Equal is parsed directly, so "22" gives 22. Any other Equal is
            // looked up once more as a name in RealKeyMapDictionary, and that alias must already
            // be mapped there.
            if (!RealKeyMapDictionary.ContainsKey(virtualKey))
            {
                // The name must exist in the parsed XML element table when it is missing from the
                // map.
                var element = XmlParse.Instance.ElmentDictionary[virtualKey];
                string equalKey = null;
                // A name with neither a mapping nor an Equal value returns 0, which SendKey treats
                // as "no key".
                if (element.Equal != null)
                {
                    equalKey = element.Equal;
                    // IsNumber accepts any Unicode numeric character. Equal text that passes it
                    // but is not plain decimal digits makes Convert.ToInt32 throw.
                    if (!IsNumber(equalKey))
                    {
                        return RealKeyMapDictionary[equalKey];
                    }
                    else
                    {
                        // Parsing uses a fixed culture, so device locale settings cannot change
                        // how the digits are read.
                        CultureInfo myCItrad = new CultureInfo("en-US");
                        return (uint)Convert.ToInt32(equalKey, myCItrad);
                    }
                }
                else
                {
                    CommLogger.Error("Error! Not include this key :" + virtualKey);
                    return 0;
                }
            }


            return RealKeyMapDictionary[virtualKey];
        }

        /// <summary>
        /// throw virtual keycode by real key
        /// </summary>
        public string GetVirtualKey(uint realKey)
        {
            // Reverse lookup from code to button name. It returns null rather than throwing for an
            // unknown code.
            if (!VirtualKeyMapDictionary.ContainsKey(realKey))
            {
                CommLogger.Error(String.Format("Error! Not include this key :{0}", realKey ));
                return null;
            }
            // Guards against a null name stored for a code. MapKey itself cannot store one,
            // because a null key makes the Dictionary calls throw first.
            if (VirtualKeyMapDictionary[realKey] == null)
            {
                CommLogger.Error("Error! Get Null key! Check Dictionary!");
                return null;
            }
            return VirtualKeyMapDictionary[realKey];
        }

        /// <summary>
        /// Returns true only when every character is numeric by Char.IsNumber. An empty string also
        /// returns true, because the loop never runs.
        /// </summary>
        private bool IsNumber(string str)
        {
            for (var i = 0; i < str.Length; i++)
            {
                if (!Char.IsNumber(str, i))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// send key by keyvalue.
        /// </summary>
        public void SendKey(uint keyCode)
        {
            // Sends a raw code without touching key grabs. The 20 ms sleeps before and after block
            // the calling thread for about 40 ms per key.
            CommLogger.Error(String.Format("=====> Send Key: {0} ", keyCode));
            Thread.Sleep(20);
            vk.Send(keyCode, ActionType.Press);
            vk.Send(keyCode, ActionType.Release);
            Thread.Sleep(20);
        }

        /// <summary>
        /// Returns null when the source is Undefined or when the MBR call throws. The exception is
        /// logged with its source and is not passed on to the caller.
        /// </summary>
        public static ActivityInfoUnit GetMbrActivityInfoBySourceForStb(SourceType source)
        {
            ActivityInfoUnit data = null;

            try
            {
                // Undefined returns at once without querying MBR. Any other source is passed on as
                // its underlying integer value.
                if (source != SourceType.Undefined)
                {
                    Mbr.GetActivityInfoBySourceForStb(Convert.ToInt32(source), out data);
                }
                else
                {
                    return data;
                }
            }
            catch (Exception ex)
            {
                CommLogger.Error("FAILED to get MBR Activity Info [" + ex.Message + "] => source :" + source.ToString());
            }

            return data;
        }

        /// <summary>
        /// Returns true whenever the name belongs to the set-top-box or UHD BD button groups, even
        /// if sending then fails. That way SendKey never falls through to plain key injection for
        /// those buttons. It returns false only for all other names.
        /// </summary>
        private bool SendMbrKey(string name)
        {
            CommLogger.Error(String.Format("Current TV mode: {0}", TvSourceMgr.CurrentTVMode));
            ActivityInfoUnit mbrActivityInfo = null;
            MbrKeyIndex mbrKeyIndex = MbrKeyIndex.KeyIndexHome;
            MbrDeviceType mbrDeviceType = MbrDeviceType.AllLinkType;
            MbrActivityMode mbrActiveMode = MbrActivityMode.ActivityModeNone;
            // Set-top-box buttons pick the device slot from the activity for the current source.
            // In STB mode the first device is used, otherwise the second one.
            if (name == ResourceDef.BtnStbRecordings || name == ResourceDef.BtnStbHome || name == ResourceDef.BtnStbGuide)
            {
                mbrActivityInfo = GetMbrActivityInfoBySourceForStb((SourceType)TvSourceMgr.CurrentSource);
                if (mbrActivityInfo == null)
                    return true;

                // For example, if the current source's activity is ActivityModeSTB,
                // firstDeviceType becomes the target device.
                if (mbrActivityInfo.activityMode == MbrActivityMode.ActivityModeSTB)
                {
                    mbrDeviceType = mbrActivityInfo.firstDeviceType;
                }
                else
                {
                    mbrDeviceType = mbrActivityInfo.secondDeviceType;
                }
            }
            else if (name == ResourceDef.BtnUHDBDPower || name == ResourceDef.BtnUHDBDDiscTrayBtn || name == ResourceDef.BtnUHDBDPlayDisc
                || name == ResourceDef.BtnUHDBDPlayerSettings || name == ResourceDef.BtnUHDBDDiscMenu || name == ResourceDef.BtnUHDBDSelectDevice 
                || name == ResourceDef.BtnUHDBDTitleMenu || name == ResourceDef.BtnUHDBDToolsBtn)
            {
                // UHD BD buttons use the current MBR activity and its mode instead of the
                // source-based lookup.
                mbrActivityInfo = CheckApi.GetMbrActiveInfo();
                if (mbrActivityInfo == null)
                {
                    CommLogger.Error("GetCurrentActivityInfo failed.");
                    return true;
                }
                // The mode is read in a separate call from the activity info above, and it alone
                // decides which device slot is used.
                mbrActiveMode = CheckApi.GetMbrActiveMode();
                // The BD player modes and the transitions into or out of them use the first device
                // slot.
                switch (mbrActiveMode)
                {
                    case MbrActivityMode.ModeStbToBDPlayer:
                    case MbrActivityMode.ActivityModeBD:
                    case MbrActivityMode.ModeBDPlayerToSTB:
                        mbrDeviceType = mbrActivityInfo.firstDeviceType;
                        break;
                    case MbrActivityMode.ModeHTStoTV:
                    case MbrActivityMode.ModeHTSonly:
                        // In home theatre modes the BD player may sit in either slot, so whichever
                        // device of the pair is the BD player is used.
                        mbrDeviceType = mbrActivityInfo.firstDeviceType == MbrDeviceType.BDPlayerType 
                            ? mbrActivityInfo.firstDeviceType : mbrActivityInfo.secondDeviceType;
                        break;
                    // Any other mode counts as handled, so nothing is sent to either route.
                    default:
                        CommLogger.Error("Invalid MBR Device Type");
                        return true;
                }

            }
            else
            {
                // Returning false here is the only case that lets SendKey continue with normal key
                // injection.
                CommLogger.Error("not MBR keys.");
                return false;
            }

            // Case labels must be compile-time constants, so these ResourceDef names are const
            // strings. Each name that passes the group checks above has a case here.
            switch (name)
            {
                case ResourceDef.BtnStbHome:
                    mbrKeyIndex = MbrKeyIndex.KeyIndexHome;
                    break;
                case ResourceDef.BtnStbGuide:
                    mbrKeyIndex = MbrKeyIndex.KeyIndexGuide;
                    break;
                case ResourceDef.BtnStbRecordings:
                    mbrKeyIndex = MbrKeyIndex.STBDVR;
                    break;
                case ResourceDef.BtnUHDBDPlayDisc:
                    mbrKeyIndex = MbrKeyIndex.KeyIndexPlay;
                    break;
                case ResourceDef.BtnUHDBDDiscMenu:
                    mbrKeyIndex = MbrKeyIndex.KeyIndexDiscMenu;
                    break;
                case ResourceDef.BtnUHDBDTitleMenu:
                    mbrKeyIndex = MbrKeyIndex.BDPopUp;
                    break;
                case ResourceDef.BtnUHDBDToolsBtn:
                    mbrKeyIndex = MbrKeyIndex.KeyIndexTools;
                    break;
                case ResourceDef.BtnUHDBDPlayerSettings:
                    mbrKeyIndex = MbrKeyIndex.KeyIndexSettings;
                    break;
                case ResourceDef.BtnUHDBDSelectDevice:
                    mbrKeyIndex = MbrKeyIndex.KeyIndexSource;
                    break;
                case ResourceDef.BtnUHDBDDiscTrayBtn:
                    mbrKeyIndex = MbrKeyIndex.KeyIndexMBRDiscTray;
                    break;
                case ResourceDef.BtnUHDBDPower:
                    mbrKeyIndex = MbrKeyIndex.KeyIndexPower;
                    break;
                // Reached only if a name is added to one of the groups above without a matching
                // case here. Such a name is still treated as handled.
                default:
                    CommLogger.Error("[STB send function key] FAILED to map from function name to key index.");
                    return true;
            }


            CommLogger.Error(String.Format("=====> Send Key: {0}, {1}, {2} ", name, mbrKeyIndex, mbrDeviceType));
            // Sends an MBR key index to the chosen device type rather than a key code, so the
            // virtual key device is not used on this route.
            Mbr.SendKeyIndex(mbrKeyIndex, mbrDeviceType, false);

            return true;
        }

        /// <summary>
        /// send key by key name.
        /// </summary>
        public void SendKey(string name)
        {
            // Flow: try MBR first, resolve a key code, release any matching grab, inject a press
            // and release, then grab the key again.
            if (name == null)
            {
                CommLogger.Error("Error! Key name is null!");
                return;
            }

            // MBR buttons end here, whether or not their send succeeded.
            if (SendMbrKey(name))
            {
                return;
            }

            uint keyCode = 0;
            // An all-digit name is sent as a literal code and skips the name tables. For example,
            // "36" is sent as key 36.
            if (IsNumber(name))
            {
                CultureInfo myCItrad = new CultureInfo("en-US");
                keyCode = (uint)Convert.ToInt32(name, myCItrad);
            }
            else
            {
                // Names go through the map with its XML Equal fallback. An unknown name gives 0.
                keyCode = GetRealKey(name);
            }

            // A code of 0 is never injected, which covers unresolved names as well as a literal
            // "0".
            if (keyCode == 0)
            {
                CommLogger.Error("Error! Key code is null!");
                return;
            }

            // This only writes a separator line to the log and has no other effect.
            if (keyCode == 36u)
            {
                CommLogger.Error("--------------------------");
            }
            // Releases this window's exclusive grab on the matching navigation, OK, More or Color
            // key so it does not hold the injected event. Other codes pass through untouched.
            UnGrabKey(keyCode);

            CommLogger.Error(String.Format("=====> Send Key: {0}, {1} ", name, keyCode));
            // Press and release are sent back to back, with none of the delays used by
            // SendKey(uint).
            vk.Send(keyCode, ActionType.Press);
            vk.Send(keyCode, ActionType.Release);
            // Grabs the same key again right after the release, whether or not GrabKey() had
            // grabbed it before.
            GrabKey(keyCode);
        }

        /// <summary>
        /// Always uses exclusive mode, so it pairs with UnGrabKey(string) for keys grabbed
        /// exclusively.
        /// </summary>
        public void GrabKey(string key)
        {
            CommLogger.Info("------ << GrabKey: " + key + " >> ---------");
            TVWindow.GrabKey(Window.Instance, key, TVKeyGrabModes.GrabExclusive);
        }

        /// <summary>
        /// Mirrors GrabKey(string), and likewise always uses exclusive mode.
        /// </summary>
        public void UnGrabKey(string key)
        {
            CommLogger.Info("------ << UnGrabKey: " + key + " >> ---------");
            TVWindow.UnGrabKey(Window.Instance, key, TVKeyGrabModes.GrabExclusive);
        }

        /// <summary>
        /// Maps a numeric code to the key name used for grabbing. Only Up, Left, Right, Down, OK,
        /// More and Color are handled, and any other code does nothing.
        /// </summary>
        private void GrabKey(uint code)
        {
            if (code == Tizen.TV.Application.Window.KeyCode.KeyUp)
            {
                CommLogger.Info(String.Format("------ << GrabKey: {0} >> ---------", code));
                TVWindow.GrabKey(Window.Instance, ResourceDef.UpKey, TVKeyGrabModes.GrabExclusive);
            }
            else if (code == Tizen.TV.Application.Window.KeyCode.KeyLeft)
            {
                CommLogger.Info(String.Format("------ << GrabKey: {0} >> ---------", code));
                TVWindow.GrabKey(Window.Instance, ResourceDef.LeftKey, TVKeyGrabModes.GrabExclusive);
            }
            else if (code == Tizen.TV.Application.Window.KeyCode.KeyRight)
            {
                CommLogger.Info(String.Format("------ << GrabKey: {0} >> ---------", code));
                TVWindow.GrabKey(Window.Instance, ResourceDef.RightKey, TVKeyGrabModes.GrabExclusive);
            }
            else if (code == Tizen.TV.Application.Window.KeyCode.KeyDown)
            {
                CommLogger.Info(String.Format("------ << GrabKey: {0} >> ---------", code));
                TVWindow.GrabKey(Window.Instance, ResourceDef.DownKey, TVKeyGrabModes.GrabExclusive);
            }
            else if (code == Tizen.TV.Application.Window.KeyCode.KeyOK)
            {
                // OK is grabbed under ResourceDef.ReturnKey, matching the same pairing in
                // UnGrabKey(uint).
                CommLogger.Info(String.Format("------ << GrabKey: {0} >> ---------", code));
                TVWindow.GrabKey(Window.Instance, ResourceDef.ReturnKey, TVKeyGrabModes.GrabExclusive);
            }
            else if (code == Tizen.TV.Application.Window.KeyCode.KeyMore)
            {
                CommLogger.Info(String.Format("------ << GrabKey: {0} >> ---------", code));
                TVWindow.GrabKey(Window.Instance, ResourceDef.MoreKey, TVKeyGrabModes.GrabExclusive);
            }
            else if (code == Tizen.TV.Application.Window.KeyCode.KeyColor)
            {
                CommLogger.Info(String.Format("------ << GrabKey: {0} >> ---------", code));
                TVWindow.GrabKey(Window.Instance, ResourceDef.ColorKey, TVKeyGrabModes.GrabExclusive);
            }
        }

        /// <summary>
        /// Inverse of GrabKey(uint), covering the same seven codes with the same names and the same
        /// exclusive mode.
        /// </summary>
        private void UnGrabKey(uint code)
        {
            if (code == Tizen.TV.Application.Window.KeyCode.KeyUp)
            {
                CommLogger.Info(String.Format("------ << UnGrabKey: {0} >> ---------", code));
                TVWindow.UnGrabKey(Window.Instance, ResourceDef.UpKey, TVKeyGrabModes.GrabExclusive);
            }
            else if (code == Tizen.TV.Application.Window.KeyCode.KeyLeft)
            {
                CommLogger.Info(String.Format("------ << UnGrabKey: {0} >> ---------", code));
                TVWindow.UnGrabKey(Window.Instance, ResourceDef.LeftKey, TVKeyGrabModes.GrabExclusive);
            }
            else if (code == Tizen.TV.Application.Window.KeyCode.KeyRight)
            {
                CommLogger.Info(String.Format("------ << UnGrabKey: {0} >> ---------", code));
                TVWindow.UnGrabKey(Window.Instance, ResourceDef.RightKey, TVKeyGrabModes.GrabExclusive);
            }
            else if (code == Tizen.TV.Application.Window.KeyCode.KeyDown)
            {
                CommLogger.Info(String.Format("------ << UnGrabKey: {0} >> ---------", code));
                TVWindow.UnGrabKey(Window.Instance, ResourceDef.DownKey, TVKeyGrabModes.GrabExclusive);
            }
            else if (code == Tizen.TV.Application.Window.KeyCode.KeyOK)
            {
                CommLogger.Info(String.Format("------ << UnGrabKey: {0} >> ---------", code));
                TVWindow.UnGrabKey(Window.Instance, ResourceDef.ReturnKey, TVKeyGrabModes.GrabExclusive);
            }
            else if (code == Tizen.TV.Application.Window.KeyCode.KeyMore)
            {
                CommLogger.Info(String.Format("------ << UnGrabKey: {0} >> ---------", code));
                TVWindow.UnGrabKey(Window.Instance, ResourceDef.MoreKey, TVKeyGrabModes.GrabExclusive);
            }
            else if (code == Tizen.TV.Application.Window.KeyCode.KeyColor)
            {
                CommLogger.Info(String.Format("------ << UnGrabKey: {0} >> ---------", code));
                TVWindow.UnGrabKey(Window.Instance, ResourceDef.ColorKey, TVKeyGrabModes.GrabExclusive);
            }
        }

        /// <summary>
        /// Releases only Up and Down. It has no launch-mode check and does not touch flagGrabKeys.
        /// </summary>
        public void UnGrabUpDownKey()
        {
            CommLogger.Info("------ << UnGrabKey >> ---------");
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.UpKey, TVKeyGrabModes.GrabExclusive);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.DownKey, TVKeyGrabModes.GrabExclusive);
        }

        /// <summary>
        /// Re-grabs Up and Down exclusively. It does nothing in the "init" launch mode.
        /// </summary>
        public void GrabUpDownKey()
        {
            if (AppEntry.Instance.EntryPara.launch_mode == "init")
                return;
            CommLogger.Error("------ << GrabKey >> ---------");
            // Releases the grabs first, so the two grabs below start from a released state each
            // time this is called.
            UnGrabUpDownKey();
            TVWindow.GrabKey(Window.Instance, ResourceDef.UpKey, TVKeyGrabModes.GrabExclusive);
            TVWindow.GrabKey(Window.Instance, ResourceDef.DownKey, TVKeyGrabModes.GrabExclusive);
        }

        /// <summary>
        /// Claims the full remote key set once. Later calls do nothing until UnGrabKey() clears
        /// flagGrabKeys, and the "init" launch mode skips it entirely.
        /// </summary>
        public void GrabKey()
        {
            if (flagGrabKeys)
                return;
            if (AppEntry.Instance.EntryPara.launch_mode == "init")
                return;

            CommLogger.Info("------ << GrabKey >> ---------");
            // Navigation, OK, back, exit, playback, More and Color keys are grabbed exclusively.
            // These are also the keys that UnGrabKey(uint) and GrabKey(uint) toggle around each
            // injected key.
            TVWindow.GrabKey(Window.Instance, ResourceDef.UpKey, TVKeyGrabModes.GrabExclusive);
            TVWindow.GrabKey(Window.Instance, ResourceDef.DownKey, TVKeyGrabModes.GrabExclusive);
            TVWindow.GrabKey(Window.Instance, ResourceDef.LeftKey, TVKeyGrabModes.GrabExclusive);
            TVWindow.GrabKey(Window.Instance, ResourceDef.RightKey, TVKeyGrabModes.GrabExclusive);
            TVWindow.GrabKey(Window.Instance, ResourceDef.ReturnKey, TVKeyGrabModes.GrabExclusive);
            TVWindow.GrabKey(Window.Instance, ResourceDef.BackKey, TVKeyGrabModes.GrabExclusive);
            TVWindow.GrabKey(Window.Instance, ResourceDef.ExitKey, TVKeyGrabModes.GrabExclusive);
            TVWindow.GrabKey(Window.Instance, ResourceDef.PlayBackKey, TVKeyGrabModes.GrabExclusive);
            TVWindow.GrabKey(Window.Instance, ResourceDef.MoreKey, TVKeyGrabModes.GrabExclusive);
            TVWindow.GrabKey(Window.Instance, ResourceDef.ColorKey, TVKeyGrabModes.GrabExclusive);
            // Shortcut, channel and volume keys use topmost mode instead of exclusive. UnGrabKey()
            // must release them in the same mode.
            TVWindow.GrabKey(Window.Instance, ResourceDef.WWWKey, TVKeyGrabModes.GrabTopmost);
            TVWindow.GrabKey(Window.Instance, ResourceDef.PrimeVideoKey, TVKeyGrabModes.GrabTopmost);
            TVWindow.GrabKey(Window.Instance, ResourceDef.NetflixKey, TVKeyGrabModes.GrabTopmost);
            TVWindow.GrabKey(Window.Instance, ResourceDef.ChannelGuideKey, TVKeyGrabModes.GrabTopmost);
            TVWindow.GrabKey(Window.Instance, ResourceDef.HomeKey, TVKeyGrabModes.GrabTopmost);
            TVWindow.GrabKey(Window.Instance, ResourceDef.LowerChannelKey, TVKeyGrabModes.GrabTopmost);
            TVWindow.GrabKey(Window.Instance, ResourceDef.RaiseChannelKey, TVKeyGrabModes.GrabTopmost);
            TVWindow.GrabKey(Window.Instance, ResourceDef.LowerVolume, TVKeyGrabModes.GrabTopmost);
            TVWindow.GrabKey(Window.Instance, ResourceDef.RaiseVolume, TVKeyGrabModes.GrabTopmost);
            // Number keys are added only for the numeric keypad layout, as decided inside
            // GrabNumKey.
            GrabNumKey();

            flagGrabKeys = true;
        }

        /// <summary>
        /// Grabs the digit keys in topmost mode, but only while the detected pad type is the
        /// numeric layout.
        /// </summary>
        public void GrabNumKey()
        {
            // UnGrabNumKey checks the same condition. If the pad type changes between the two
            // calls, the number grabs are not released.
            if (KeyPadCheck.realPadType == ResourceDef.LayoutNumZip)
            {
                CommLogger.Error("Grab Number Keys!!");
                TVWindow.GrabKey(Window.Instance, ResourceDef.Key1, TVKeyGrabModes.GrabTopmost);
                TVWindow.GrabKey(Window.Instance, ResourceDef.Key2, TVKeyGrabModes.GrabTopmost);
                TVWindow.GrabKey(Window.Instance, ResourceDef.Key3, TVKeyGrabModes.GrabTopmost);
                TVWindow.GrabKey(Window.Instance, ResourceDef.Key4, TVKeyGrabModes.GrabTopmost);
                TVWindow.GrabKey(Window.Instance, ResourceDef.Key5, TVKeyGrabModes.GrabTopmost);
                TVWindow.GrabKey(Window.Instance, ResourceDef.Key6, TVKeyGrabModes.GrabTopmost);
                TVWindow.GrabKey(Window.Instance, ResourceDef.Key7, TVKeyGrabModes.GrabTopmost);
                TVWindow.GrabKey(Window.Instance, ResourceDef.Key8, TVKeyGrabModes.GrabTopmost);
                TVWindow.GrabKey(Window.Instance, ResourceDef.Key9, TVKeyGrabModes.GrabTopmost);
                TVWindow.GrabKey(Window.Instance, ResourceDef.Key0, TVKeyGrabModes.GrabTopmost);
                CommLogger.Error("Grab Number Keys End!!");
            }
        }

        /// <summary>
        /// Releases the digit grabs in the topmost mode used by GrabNumKey, under the same pad-type
        /// condition.
        /// </summary>
        public void UnGrabNumKey()
        {
            if (KeyPadCheck.realPadType == ResourceDef.LayoutNumZip)
            {
                CommLogger.Error("UnGrab Number Keys!!");
                TVWindow.UnGrabKey(Window.Instance, ResourceDef.Key1, TVKeyGrabModes.GrabTopmost);
                TVWindow.UnGrabKey(Window.Instance, ResourceDef.Key2, TVKeyGrabModes.GrabTopmost);
                TVWindow.UnGrabKey(Window.Instance, ResourceDef.Key3, TVKeyGrabModes.GrabTopmost);
                TVWindow.UnGrabKey(Window.Instance, ResourceDef.Key4, TVKeyGrabModes.GrabTopmost);
                TVWindow.UnGrabKey(Window.Instance, ResourceDef.Key5, TVKeyGrabModes.GrabTopmost);
                TVWindow.UnGrabKey(Window.Instance, ResourceDef.Key6, TVKeyGrabModes.GrabTopmost);
                TVWindow.UnGrabKey(Window.Instance, ResourceDef.Key7, TVKeyGrabModes.GrabTopmost);
                TVWindow.UnGrabKey(Window.Instance, ResourceDef.Key8, TVKeyGrabModes.GrabTopmost);
                TVWindow.UnGrabKey(Window.Instance, ResourceDef.Key9, TVKeyGrabModes.GrabTopmost);
                TVWindow.UnGrabKey(Window.Instance, ResourceDef.Key0, TVKeyGrabModes.GrabTopmost);
            }
        }

        /// <summary>
        /// Releases each key GrabKey() grabbed, using the matching mode. It runs even if nothing
        /// was grabbed.
        /// </summary>
        public void UnGrabKey()
        {
            CommLogger.Info("------ << UnGrabKey >> ---------");
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.UpKey, TVKeyGrabModes.GrabExclusive);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.LeftKey, TVKeyGrabModes.GrabExclusive);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.RightKey, TVKeyGrabModes.GrabExclusive);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.DownKey, TVKeyGrabModes.GrabExclusive);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.ReturnKey, TVKeyGrabModes.GrabExclusive);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.BackKey, TVKeyGrabModes.GrabExclusive);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.ExitKey, TVKeyGrabModes.GrabExclusive);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.PlayBackKey, TVKeyGrabModes.GrabExclusive);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.MoreKey, TVKeyGrabModes.GrabExclusive);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.ColorKey, TVKeyGrabModes.GrabExclusive);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.WWWKey, TVKeyGrabModes.GrabTopmost);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.PrimeVideoKey, TVKeyGrabModes.GrabTopmost);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.NetflixKey, TVKeyGrabModes.GrabTopmost);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.ChannelGuideKey, TVKeyGrabModes.GrabTopmost);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.HomeKey, TVKeyGrabModes.GrabTopmost);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.LowerChannelKey, TVKeyGrabModes.GrabTopmost);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.RaiseChannelKey, TVKeyGrabModes.GrabTopmost);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.LowerVolume, TVKeyGrabModes.GrabTopmost);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.RaiseVolume, TVKeyGrabModes.GrabTopmost);
            UnGrabNumKey();

            // Clearing the flag lets the next GrabKey() call apply the full grab set again.
            flagGrabKeys = false;
        }

        /// <summary>
        /// Returns the live list and not a copy, so callers see and share its contents. It is empty
        /// before OnCreate and null after OnDestory.
        /// </summary>
        public ArrayList MBRKeyList
        {
            get => mbrKeys;
        }

        /// <summary>
        /// Backing field for Instance. It is null until the first read of Instance or an explicit
        /// set.
        /// </summary>
        private static KeyMap instance = null;
    }
}
