/*
 * Keeps a two-way table between on-screen button names and numeric key codes, plus a separate
 * table from button names to MBR key indices, and uses them to inject key presses through a
 * virtual key device or through the Mbr service. A single shared instance is reached through
 * Instance; its constructor creates empty tables and the device, OnCreate fills the tables once,
 * and OnDestory releases everything. SendKey(string) is the main entry point: it first tries the
 * MBR route, then resolves a code (numeric text, table lookup or an alias read from XmlParse) and
 * sends press and release. Around a normal send it releases and then re-grabs the matching window
 * key grab. The GrabKey/UnGrabKey family sets and clears this window's grabs on remote keys, with
 * flags that make the bulk calls repeat-safe.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Collections.Generic;
using Tizen.TV.Application.Window;
using Tizen.TV.FLUX;
using Tizen.TV.System;
using Tizen.TV.System.Mbr;
using Tizen.TV.FLUX.Component;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    /// <summary>
    /// Lifecycle: get Instance, call OnCreate before any lookup, and call OnDestory at shutdown;
    /// the lookups read the tables directly and expect them to exist.
    /// </summary>
    internal class KeyMap
    {
        /// <summary>
        /// True while the four direction keys are held by GrabDirectionKey; makes both
        /// GrabDirectionKey and UnGrabDirectionKey no-ops when repeated.
        /// </summary>
        private bool flagGrabDirectionKeys = false;
        public bool HaveGrabedKeys { get; set; } = false;
        /// <summary>
        /// Set at the end of the bulk GrabKey() and cleared by UnGrabKey(), so a second bulk grab
        /// without a release in between does nothing.
        /// </summary>
        private bool flagGrabKeys = false;
        /// <summary>
        /// Set once OnCreate has filled the tables; OnDestory does not clear it, so OnCreate never
        /// refills tables on the same instance.
        /// </summary>
        private bool flagCreated = false;
        /// <summary>
        /// The virtual key device that carries every non-MBR key send; created in the constructor
        /// and disposed in OnDestory.
        /// </summary>
        private VirtualKey vk = null;
        /// <summary>
        /// Button name to MBR key index, filled by MapMbrKeyCode and read by GetMbrKeyCode; several
        /// names may share one index.
        /// </summary>
        private Dictionary<string, UInt32> MbrKeyMapDictionary = null;
        /// <summary>
        /// Button name to key code, the forward half of the table kept by MapKey; GetRealKey reads
        /// it.
        /// </summary>
        private Dictionary<string, UInt32> RealKeyMapDictionary = null;
        /// <summary>
        /// Key code to button name, the reverse half of the same table; MapKey keeps both halves
        /// one-to-one so each code maps back to exactly one name.
        /// </summary>
        private Dictionary<UInt32, string> VirtualKeyMapDictionary = null;
        /// <summary>
        /// The key codes added by AddMBRKeys, exposed as MBRKeyList; this class itself never reads
        /// it.
        /// </summary>
        private ArrayList mbrKeys = null;

        /// <summary>
        /// Private so the only way to get an instance is through Instance; the body only builds
        /// empty tables, the device and the list, leaving OnCreate to fill them.
        /// </summary>
        private KeyMap()
        {
            CommLogger.Error("------<<< Key Map Start >>>------");

            if (RealKeyMapDictionary != null)
            {
                RealKeyMapDictionary.Clear();
                RealKeyMapDictionary = null;
            }
            RealKeyMapDictionary = new System.Collections.Generic.Dictionary<string, UInt32>();

            if (VirtualKeyMapDictionary != null)
            {
                VirtualKeyMapDictionary.Clear();
                VirtualKeyMapDictionary = null;
            }
            VirtualKeyMapDictionary = new Dictionary<uint, string>();

            if (vk == null)
            {
                // The virtual key device is opened here, once per instance, so every SendKey on
                // this instance injects through the same device.
                vk = new VirtualKey("virtual key device");
            }

            if (MbrKeyMapDictionary != null)
            {
                MbrKeyMapDictionary.Clear();
                MbrKeyMapDictionary = null;
            }
            MbrKeyMapDictionary = new System.Collections.Generic.Dictionary<string, UInt32>();

            if (mbrKeys != null)
            {
                mbrKeys.Clear();
                mbrKeys = null;
            }
            mbrKeys = new System.Collections.ArrayList();
        }

        static KeyMap instance = null;
        /// <summary>
        /// Lazily builds the shared instance on first read. The setter lets callers replace it;
        /// assigning null makes the next read build a fresh instance with new tables, which is the
        /// only way to get tables back after OnDestory.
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

            set
            {
                instance = value;
            }
        }

        /// <summary>
        /// Only logs when the garbage collector finalizes the instance; the real cleanup is
        /// OnDestory.
        /// </summary>
        ~KeyMap()
        {
            CommLogger.Error("------<<< Key Map End >>>------");
        }

        /// <summary>
        /// Adds one name/code pair to both directions at once. A pair is rejected with a log entry
        /// when the name is already in the forward table or the code is already in the reverse
        /// table, so the first registration wins and later ones are dropped. The null-conditional
        /// adds leave nothing added once OnDestory has nulled the tables.
        /// </summary>
        private void MapKey(string key1, UInt32 key2)
        {
            if (VirtualKeyMapDictionary != null && VirtualKeyMapDictionary.ContainsKey(key2) || RealKeyMapDictionary != null && RealKeyMapDictionary.ContainsKey(key1))
            {
                CommLogger.Error(string.Format("Error Map {0} {1}! Please Add equal key in xml file!", key1, key2));
            }
            else
            {
                RealKeyMapDictionary?.Add(key1, key2);
                VirtualKeyMapDictionary?.Add(key2, key1);
            }
        }

        /// <summary>
        /// Each Map* group is registered by OnCreate in a fixed order; since MapKey keeps the first
        /// claim on a name or code, moving a group changes which name owns a shared code.
        /// </summary>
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

        /// <summary>
        /// Some entries use raw numeric codes instead of KeyCode constants; they go through the
        /// same uniqueness check as the rest.
        /// </summary>
        private void MapFunctionKey()
        {
            CommLogger.Error("***************** MapFunctionKey ****************");
            MapKey(ResourceDef.BtnDTVPlay, 219);
            MapKey(ResourceDef.BtnBDPower, KeyCode.KeyMBRBDDVDPower);
            MapKey(ResourceDef.BtnDiscTrayBtn, 392);
            MapKey(ResourceDef.BtnStbPower, 487);
            MapKey(ResourceDef.BtnTools, KeyCode.KeyTools);
            MapKey(ResourceDef.BtnTtx, KeyCode.KeyTTXMIX);
            MapKey(ResourceDef.BtnInfo, KeyCode.KeyInfo);
            MapKey(ResourceDef.BtnCMoreInfo, KeyCode.KeyMore);
            MapKey(ResourceDef.BtnMenu, KeyCode.KeyMBROption);
            MapKey(ResourceDef.BtnVolumeMute, KeyCode.KeyMute);
            MapKey(ResourceDef.BtnMinus, KeyCode.KeyMinus);
            MapKey(ResourceDef.BtnAntennaType, KeyCode.KeyAntena);
            MapKey(ResourceDef.BtnEnter, KeyCode.KeyOK);
            // BtnMenu above already claimed KeyCode.KeyMBROption, so this pair is rejected by
            // MapKey and BtnOption does not enter the two-way table.
            MapKey(ResourceDef.BtnOption, KeyCode.KeyMBROption);
            MapKey(ResourceDef.BtnBackSpace, 22);
            MapKey(ResourceDef.BtnLeft, KeyCode.KeyLeft);
            MapKey(ResourceDef.BtnRight, KeyCode.KeyRight);
            MapKey(ResourceDef.BtnLast, 190);
            MapKey(ResourceDef.BtnGuide, 138);
            MapKey(ResourceDef.BtnChList, 73);
            MapKey(ResourceDef.AndroidMenu, 595);
            MapKey(ResourceDef.BtnPlayBack, KeyCode.KeyPlayBack);
            MapKey(ResourceDef.BtnUp, KeyCode.KeyUp);
            MapKey(ResourceDef.BtnDown, KeyCode.KeyDown);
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
        /// Builds the list behind MBRKeyList: 20 entries mixing KeyCode constants and raw numbers.
        /// Only OnCreate calls it, and its flagCreated guard keeps the entries from being appended
        /// twice.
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
        /// Unlike MapKey, only duplicate names are rejected here; the same MBR index may be stored
        /// under many names.
        /// </summary>
        private void MapMbrKey(string key1, UInt32 key2)
        {
            if (MbrKeyMapDictionary != null && MbrKeyMapDictionary.ContainsKey(key1))
            {
                CommLogger.Error("Error Map " + key1 + " ! ");
            }
            else
                MbrKeyMapDictionary?.Add(key1, key2);
        }

        /// <summary>
        /// Groups of names share one index, for example the four power buttons all map to
        /// MbrKeyPowerOn and BtnPrevCh, BtnLast and BtnRecall all map to MbrKeyPChange. The names
        /// also handled in SendMbrKey(string) carry the same indices here as in its second switch,
        /// so the two tables must be changed together.
        /// </summary>
        private void MapMbrKeyCode()
        {
            MapMbrKey(ResourceDef.BtnStbPower, (UInt32)MbrKeyIndex.MbrKeyPowerOn);
            MapMbrKey(ResourceDef.BtnBDPower, (UInt32)MbrKeyIndex.MbrKeyPowerOn);
            MapMbrKey(ResourceDef.BtnHtsPower, (UInt32)MbrKeyIndex.MbrKeyPowerOn);
            MapMbrKey(ResourceDef.BtnUHDBDPower, (UInt32)MbrKeyIndex.MbrKeyPowerOn);

            MapMbrKey(ResourceDef.BtnHtsSource, (UInt32)MbrKeyIndex.MbrKeySource);
            MapMbrKey(ResourceDef.BtnStop, (UInt32)MbrKeyIndex.MbrKeyStop);
            MapMbrKey(ResourceDef.BtnRecord, (UInt32)MbrKeyIndex.MbrKeyRec);
            MapMbrKey(ResourceDef.BtnPrevCh, (UInt32)MbrKeyIndex.MbrKeyPChange);
            MapMbrKey(ResourceDef.BtnLast, (UInt32)MbrKeyIndex.MbrKeyPChange);
            MapMbrKey(ResourceDef.BtnRecall, (UInt32)MbrKeyIndex.MbrKeyPChange);
            MapMbrKey(ResourceDef.BtnRed, (UInt32)MbrKeyIndex.MbrKeyRed);
            MapMbrKey(ResourceDef.BtnGreen, (UInt32)MbrKeyIndex.MbrKeyGreen);
            MapMbrKey(ResourceDef.BtnYellow, (UInt32)MbrKeyIndex.MbrKeyYellow);
            MapMbrKey(ResourceDef.BtnBlue, (UInt32)MbrKeyIndex.MbrKeyBlue);
            MapMbrKey(ResourceDef.BtnMinus, (UInt32)MbrKeyIndex.MbrKeyMinus);
            MapMbrKey(ResourceDef.BtnDiscTrayBtn, (UInt32)MbrKeyIndex.MbrKeyTrayBtn);
            MapMbrKey(ResourceDef.BtnUHDBDDiscTrayBtn, (UInt32)MbrKeyIndex.MbrKeyTrayBtn);
            MapMbrKey(ResourceDef.BtnTools, (UInt32)MbrKeyIndex.MbrKeyTools);
            MapMbrKey(ResourceDef.BtnInfo, (UInt32)MbrKeyIndex.MbrKeyInfo);
            MapMbrKey(ResourceDef.BtnEnter, (UInt32)MbrKeyIndex.MbrKeyEnter);
            MapMbrKey(ResourceDef.BtnTelText, (UInt32)MbrKeyIndex.MbrKeyTTX);
            MapMbrKey(ResourceDef.BtnOption, (UInt32)MbrKeyIndex.MbrKeyScrnType);
            MapMbrKey(ResourceDef.BtnRewindUS, (UInt32)MbrKeyIndex.MbrKeyRewind);
            MapMbrKey(ResourceDef.BtnFastForwardUS, (UInt32)MbrKeyIndex.MbrKeyFf);
            MapMbrKey(ResourceDef.BtnHtsSoundMode, (UInt32)MbrKeyIndex.MbrKeySoundMode);
            MapMbrKey(ResourceDef.BtnRecordings, (UInt32)MbrKeyIndex.MbrKeyViewRs);
            MapMbrKey(ResourceDef.BtnStbRecordings, (UInt32)MbrKeyIndex.MbrKeyViewRs);
            MapMbrKey(ResourceDef.BtnUHDBDToolsBtn, (UInt32)MbrKeyIndex.MbrKeyTools);
            MapMbrKey(ResourceDef.BtnStbHome, (UInt32)MbrKeyIndex.MbrKeyMenu);
            MapMbrKey(ResourceDef.BtnStbGuide, (UInt32)MbrKeyIndex.MbrKeyGuide);
            MapMbrKey(ResourceDef.BtnUHDBDPlayDisc, (UInt32)MbrKeyIndex.MbrKeyPlaytypeInfo);
            MapMbrKey(ResourceDef.BtnUHDBDDiscMenu, (UInt32)MbrKeyIndex.MbrKeySoundMode);
            MapMbrKey(ResourceDef.BtnUHDBDTitleMenu, (UInt32)MbrKeyIndex.MbrKeyTitleMenu);
            MapMbrKey(ResourceDef.BtnUHDBDPlayerSettings, (UInt32)MbrKeyIndex.MbrKeyHomeMenu);
            MapMbrKey(ResourceDef.BtnUHDBDSelectDevice, (UInt32)MbrKeyIndex.MbrKeySubMenu);
        }

        /// <summary>
        /// Returns a key code for a button name, or -1 when none is known. With a downloadable
        /// keypad the code comes from the layout's button info; otherwise it comes from the MBR
        /// table, e.g. BtnLast gives (int)MbrKeyIndex.MbrKeyPChange.
        /// </summary>
        public int GetMbrKeyCode(string btn)
        {
            // The downloadable branch never consults MbrKeyMapDictionary, so its values come only
            // from the layout data.
            if (KeyPadCheck.IsSupportDownloadAble)
            {
                ButtonInfo DlKeyInfo = null;
                DlKeyInfo = LayoutInfomation.Instance.ButtonDictionary.GetBtnInfo(btn);
                if (DlKeyInfo == null)
                {
                    CommLogger.Error("BUTTON: Error Button Info " + btn + "!!");
                    return -1;
                }
                return DlKeyInfo.KeyCode;
            }
            else
            {
                if (MbrKeyMapDictionary != null && MbrKeyMapDictionary.ContainsKey(btn))
                {
                    return (int)MbrKeyMapDictionary[btn];
                }
                else
                    return -1;
            }
        }

        /// <summary>
        /// Fills all tables once. It returns early when the tables are null, which is the case
        /// after OnDestory, and when flagCreated is already set, so repeated calls on one instance
        /// are harmless.
        /// </summary>
        public void OnCreate()
        {
            if (RealKeyMapDictionary == null || VirtualKeyMapDictionary == null)
                return;
            if (flagCreated)
                return;
            CommLogger.Error("-------- << OnCreate >> -------");
            // Order matters because MapKey keeps the first claim on a name or code: colour, CD,
            // number and function keys are registered in that sequence, and the MBR table is
            // filled last in its own dictionary.
            AddMBRKeys();
            MapColorKey();
            MapCDKey();
            MapNumberKey();
            MapFunctionKey();
            MapMbrKeyCode();

            flagCreated = true;
        }

        /// <summary>
        /// Clears and nulls every table, disposes the device and drops the key list. flagCreated
        /// stays set, so this instance cannot be refilled; GetRealKey, GetVirtualKey and SendKey
        /// need a new instance afterwards.
        /// </summary>
        public void OnDestory()
        {
            CommLogger.Error("-------- << OnDestory >> -------");

            if (RealKeyMapDictionary != null)
            {
                RealKeyMapDictionary.Clear();
                RealKeyMapDictionary = null;
            }

            if (VirtualKeyMapDictionary != null)
            {
                VirtualKeyMapDictionary.Clear();
                VirtualKeyMapDictionary = null;
            }

            if (MbrKeyMapDictionary != null)
            {
                MbrKeyMapDictionary.Clear();
                MbrKeyMapDictionary = null;
            }

            // After disposal vk is null, so any later send on this instance has no device to use.
            if (vk != null)
            {
                vk.Dispose();
                vk = null;
            }

            if (mbrKeys != null)
            {
                mbrKeys.Clear();
                mbrKeys = null;
            }
        }

        /// <summary>
        /// Resolves a button name to a key code in three steps: BtnEnter is answered with
        /// KeyCode.KeyOK before any lookup, then the forward table is tried, then an alias from the
        /// parsed XML. 0 means not found, and SendKey treats 0 as failure.
        /// </summary>
        public UInt32 GetRealKey(string virtualKey)
        {
            if (virtualKey == ResourceDef.BtnEnter)
            {
                return KeyCode.KeyOK;
            }
            else
            if (!RealKeyMapDictionary.ContainsKey(virtualKey))
            {
                // The XML alias is followed one level only: its Equal value is either another
                // button name, looked up in the forward table, or decimal text such as "12", which
                // is parsed to 12.
                if (XmlParse.Instance.ElmentDictionary.ContainsKey(virtualKey))
                {
                    XmlParse.CXmlElment nodeVirtualKey = XmlParse.Instance.ElmentDictionary[virtualKey];
                    string res = null;
                    // An element without an Equal value falls through to the not-found log and
                    // returns 0.
                    if (nodeVirtualKey.Equal != null)
                    {
                        res = nodeVirtualKey.Equal;
                        // IsNumber returns true for an empty string, and Convert.ToInt32 throws
                        // for text outside the Int32 range, so such values do not reach the cast.
                        if (!IsNumber(res))
                        {
                            return RealKeyMapDictionary[res];
                        }
                        else
                        {
                            return (UInt32)Convert.ToInt32(res, CultureInfo.InvariantCulture);
                        }
                    }
                }

                // Reached when the name is in neither the forward table nor the XML elements, or
                // when its element has no Equal value.
                CommLogger.Error("Error! Not include this key :" + virtualKey);
                return 0;
            }
            else
                return RealKeyMapDictionary[virtualKey];
        }

        /// <summary>
        /// Reverse lookup from key code to button name; returns null and logs when the code was
        /// never registered by MapKey.
        /// </summary>
        public string GetVirtualKey(UInt32 realKey)
        {
            if (!VirtualKeyMapDictionary.ContainsKey(realKey))
            {
                CommLogger.Error(string.Format("Error! Not include this key :{0}", realKey));
                return null;
            }
            else
            if (VirtualKeyMapDictionary[realKey] == null)
            {
                CommLogger.Error("Error! Get Null key! Check Dictionary!");
                return null;
            }
            else
            {
                return VirtualKeyMapDictionary[realKey];
            }
        }

        /// <summary>
        /// True when every character is a Unicode numeric character per char.IsNumber, which
        /// accepts more than the ASCII digits 0 to 9. An empty string has no character to fail the
        /// test and returns true.
        /// </summary>
        private bool IsNumber(string str)
        {
            for (int index = 0; index < str.Length; index++)
            {
                if (!char.IsNumber(str, index))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Sends a raw code without touching any window grab. The two 20 ms sleeps block the
        /// calling thread for about 40 ms per key, spacing out rapid consecutive sends.
        /// </summary>
        public void SendKey(UInt32 keyCode)
        {
            CommLogger.Error(string.Format("[KEY]: =====> Send Key: {0} ", keyCode));
            System.Threading.Thread.Sleep(20);
            vk.Send(keyCode, ActionType.KeyPress);
            vk.Send(keyCode, ActionType.KeyRelease);
            System.Threading.Thread.Sleep(20);
        }

        /// <summary>
        /// Looks up MBR activity info for a TV source. An Undefined source returns null without
        /// calling the service, and an exception from the service is logged and not rethrown.
        /// </summary>
        public static ActivityInfoUnit GetMbrActivityInfoBySourceForStb(SourceType source)
        {
            ActivityInfoUnit retUnit = null;
            try
            {
                if (source != SourceType.Undefined)
                {
                    Mbr.GetActivityInfoBySourceForStb((int)source, out retUnit);
                }
                else
                {
                    // send key abnormal (mbr)
                    return null;
                }
            }
            catch (Exception e)
            {
                CommLogger.Error("FAILED to get MBR Activity Info [" + e.Message + "] => source :" + source);
            }
            return retUnit;
        }

        /// <summary>
        /// Sends an MBR key index to the device chosen from the current activity mode. In
        /// single-HTS modes, TWO_DEVICE_OTHER_POWEROFF and TWO_DEVICE_BOTH_ON the first device is
        /// used; in the second group the device that is not HTS is used. Any other mode logs and
        /// sends nothing.
        /// </summary>
        public void SendMbrKey(MbrKeyIndex keyIndex)
        {
            ActivityInfoUnit authUnit = null;
            MbrDeviceType type = MbrDeviceType.DEVICE_TYPE_NONE;
            MbrActivityMode state = MbrActivityMode.UNKNOWN;

            authUnit = MbrCheck.GetMbrActiveInfo();
            if (authUnit == null)
            {
                CommLogger.Error("GetCurrentActivityInfo failed.");
                return;
            }

            state = MbrCheck.GetMbrActiveMode();
            switch (state)
            {
                case MbrActivityMode.ONE_DEVICE_HTS_PLAYING:
                case MbrActivityMode.ONE_DEVICE_HTS_NO_PLAYING:
                case MbrActivityMode.ONE_DEVICE_HTS_SELF_POWEROFF:
                case MbrActivityMode.ONE_DEVICE_HTS_OTHER_POWEROFF:
                case MbrActivityMode.TWO_DEVICE_OTHER_POWEROFF:
                case MbrActivityMode.TWO_DEVICE_BOTH_ON:
                    type = authUnit.firstDeviceType;
                    break;

                case MbrActivityMode.TWO_DEVICE_SELF_POWEROFF:
                case MbrActivityMode.TWO_DEVICE_BOTH_OFF:
                case MbrActivityMode.IN_TRANSITION:
                case MbrActivityMode.TWO_DEVICE_MBR_SELF_HW:
                    // Picks the non-HTS device of the pair: with firstDeviceType HTS the second
                    // device is used, otherwise the first.
                    type = (authUnit.firstDeviceType == MbrDeviceType.HTS) ? authUnit.secondDeviceType : authUnit.firstDeviceType;
                    break;

                default:
                    CommLogger.Error("Invalid MBR Device Type");
                    return;
            }

            CommLogger.Error("--------------------------------------------");
            CommLogger.Error(string.Format("=====> Send Key: {0}, {1} ", keyIndex, type));
            CommLogger.Error("--------------------------------------------");

            // Reached only when activity info was found and the mode matched one of the listed
            // cases.
            Mbr.SendKeyIndex(keyIndex, type);
        }

        /// <summary>
        /// Returns false only when the name is not one of the eleven MBR button names below, which
        /// tells SendKey(string) to fall back to a normal key send. Every MBR name returns true,
        /// including the failure paths (missing info, unsupported mode), so no fallback send
        /// happens for them.
        /// </summary>
        private bool SendMbrKey(string name)
        {
            CommLogger.Error(string.Format("Current TV mode: {0}, {1}", TvSourceMgr.CurrentTVMode, name));
            ActivityInfoUnit authUnit = null;
            MbrKeyIndex keyIndex = MbrKeyIndex.MbrKeyMenu;
            MbrDeviceType type = MbrDeviceType.DEVICE_TYPE_NONE;
            MbrActivityMode state = MbrActivityMode.UNKNOWN;

            // First switch chooses the target device type, with a different rule per button
            // family; the second switch chooses the key index.
            switch (name)
            {
                case ResourceDef.BtnStbRecordings:
                case ResourceDef.BtnStbHome:
                case ResourceDef.BtnStbGuide:
                    // STB buttons use activity info looked up by the current TV source rather than
                    // the active MBR info.
                    authUnit = GetMbrActivityInfoBySourceForStb(TvSourceMgr.CurrentSource);
                    if (authUnit == null)
                        return true;
                    // With both devices on the first device is used, in every other mode the
                    // second, e.g. a mode other than TWO_DEVICE_BOTH_ON with secondDeviceType set
                    // sends to that second device.
                    if (authUnit.activityMode == MbrActivityMode.TWO_DEVICE_BOTH_ON)
                    {
                        type = authUnit.firstDeviceType;
                    }
                    else
                    {
                        type = authUnit.secondDeviceType;
                    }
                    break;
                case ResourceDef.BtnUHDBDPower:
                case ResourceDef.BtnUHDBDDiscTrayBtn:
                case ResourceDef.BtnUHDBDPlayDisc:
                case ResourceDef.BtnUHDBDPlayerSettings:
                case ResourceDef.BtnUHDBDDiscMenu:
                case ResourceDef.BtnUHDBDSelectDevice:
                case ResourceDef.BtnUHDBDTitleMenu:
                case ResourceDef.BtnUHDBDToolsBtn:
                    // UHD BD buttons use the active MBR info and accept fewer activity modes than
                    // SendMbrKey(MbrKeyIndex); a BD or two-device mode must be current.
                    authUnit = MbrCheck.GetMbrActiveInfo();
                    if (authUnit == null)
                    {
                        CommLogger.Error("GetCurrentActivityInfo failed.");
                        return true;
                    }
                    state = MbrCheck.GetMbrActiveMode();
                    switch (state)
                    {
                        case MbrActivityMode.ONE_DEVICE_BD_PLAYING:
                        case MbrActivityMode.ONE_DEVICE_BD_NO_PLAYING:
                        case MbrActivityMode.TWO_DEVICE_BOTH_ON:
                            type = authUnit.firstDeviceType;
                            break;

                        case MbrActivityMode.TWO_DEVICE_SELF_POWEROFF:
                        case MbrActivityMode.TWO_DEVICE_BOTH_OFF:
                            // Same non-HTS choice as in SendMbrKey(MbrKeyIndex): if the first
                            // device is HTS the second one is targeted.
                            type = (authUnit.firstDeviceType == MbrDeviceType.HTS) ? authUnit.secondDeviceType : authUnit.firstDeviceType;
                            break;
                        default:
                            CommLogger.Error("Invalid MBR Device Type");
                            return true;
                    }
                    break;
                default:
                    CommLogger.Error("not MBR keys.");
                    return false;
            }

            // Every name that passed the first switch has a case here; the indices match those
            // stored for the same names by MapMbrKeyCode.
            switch (name)
            {
                case ResourceDef.BtnStbHome:
                    keyIndex = MbrKeyIndex.MbrKeyMenu;
                    break;
                case ResourceDef.BtnStbGuide:
                    keyIndex = MbrKeyIndex.MbrKeyGuide;
                    break;
                case ResourceDef.BtnStbRecordings:
                    keyIndex = MbrKeyIndex.MbrKeyViewRs;
                    break;
                case ResourceDef.BtnUHDBDPlayDisc:
                    keyIndex = MbrKeyIndex.MbrKeyPlaytypeInfo;
                    break;
                case ResourceDef.BtnUHDBDDiscMenu:
                    keyIndex = MbrKeyIndex.MbrKeySoundMode;
                    break;
                case ResourceDef.BtnUHDBDTitleMenu:
                    keyIndex = MbrKeyIndex.MbrKeyTitleMenu;
                    break;
                case ResourceDef.BtnUHDBDToolsBtn:
                    keyIndex = MbrKeyIndex.MbrKeyTools;
                    break;
                case ResourceDef.BtnUHDBDPlayerSettings:
                    keyIndex = MbrKeyIndex.MbrKeyHomeMenu;
                    break;
                case ResourceDef.BtnUHDBDSelectDevice:
                    keyIndex = MbrKeyIndex.MbrKeySubMenu;
                    break;
                case ResourceDef.BtnUHDBDDiscTrayBtn:
                    keyIndex = MbrKeyIndex.MbrKeyTrayBtn;
                    break;
                case ResourceDef.BtnUHDBDPower:
                    keyIndex = MbrKeyIndex.MbrKeyPowerOn;
                    break;
                default:
                    CommLogger.Error("[STB send function key] FAILED to map from function name to key index.");
                    return true;
            }

            CommLogger.Error(string.Format("[KEY]: =====> Send Key: {0}, {1}, {2} ", name, keyIndex, type));

            Mbr.SendKeyIndex(keyIndex, type);
            return true;
        }

        /// <summary>
        /// Main send path. MBR buttons are handled first; otherwise the name is either numeric text
        /// used as the code directly or resolved through GetRealKey. With sendself false the
        /// matching window grab is released before the press/release pair and taken again after a
        /// 20 ms pause.
        /// </summary>
        public void SendKey(string name, bool sendself = false)
        {
            if (name == null)
            {
                CommLogger.Error("Error! Key name is null!");
                return;
            }

            // When SendMbrKey(string) returns true the key is treated as handled, even if the MBR
            // send itself failed.
            if (SendMbrKey(name))
            {
                return;
            }

            UInt32 keyValue = 0;

            // Numeric names bypass the tables, e.g. "36" is sent as code 36; an empty name counts
            // as numeric here.
            if (IsNumber(name))
            {
                keyValue = (UInt32)Convert.ToInt32(name, CultureInfo.InvariantCulture);
            }
            else
            {
                keyValue = GetRealKey(name);
            }

            // 0 is the not-found result of GetRealKey, so nothing is sent for an unresolved name.
            if (keyValue == 0)
            {
                CommLogger.Error("Error! Key code is null!");
                return;
            }

            // Only adds a separator to the log for this code; the send is unchanged.
            if (keyValue == 36)
            {
                CommLogger.Error("--------------------------");
            }

            // The grab on the sent key is released first so this window's own grab does not hold
            // the injected event; only codes and number buttons with a case in UnGrabKey(UInt32)
            // and UnGrabNumKey(string) are affected.
            if (sendself == false)
            {
                UnGrabKey(keyValue);
                UnGrabNumKey(name);
            }

            CommLogger.Error(string.Format("[KEY]: =====> Send Key: {0}, {1} ", name, keyValue));

            vk.Send(keyValue, ActionType.KeyPress);
            vk.Send(keyValue, ActionType.KeyRelease);

            // The 20 ms pause lets the injected press and release be delivered before the grab is
            // taken back; the grab is restored with the same mode it was released with.
            if (sendself == false)
            {
                System.Threading.Thread.Sleep(20);
                GrabKey(keyValue);
                GrabNumKey(name);
            }
        }

        /// <summary>
        /// Grabs the four direction keys exclusively, once; flagGrabDirectionKeys makes repeated
        /// calls no-ops until UnGrabDirectionKey runs. The calls go through Instance, which builds
        /// the shared instance if none exists.
        /// </summary>
        public void GrabDirectionKey()
        {
            if (flagGrabDirectionKeys == false)
            {
                CommLogger.Error("[Key]: Grab Direction Key!!");
                Instance.GrabKey(ResourceDef.LeftKey, TVKeyGrabModes.Exclusive);
                Instance.GrabKey(ResourceDef.RightKey, TVKeyGrabModes.Exclusive);
                Instance.GrabKey(ResourceDef.UpKey, TVKeyGrabModes.Exclusive);
                Instance.GrabKey(ResourceDef.DownKey, TVKeyGrabModes.Exclusive);

                flagGrabDirectionKeys = true;
            }
        }

        /// <summary>
        /// Releases the four direction keys in the same Exclusive mode used to grab them, and only
        /// when this instance's flag says they are held.
        /// </summary>
        public void UnGrabDirectionKey()
        {
            if (flagGrabDirectionKeys == true)
            {
                CommLogger.Error("[Key]: UnGrab Direction Key!!");
                Instance.UnGrabKey(ResourceDef.LeftKey, TVKeyGrabModes.Exclusive);
                Instance.UnGrabKey(ResourceDef.RightKey, TVKeyGrabModes.Exclusive);
                Instance.UnGrabKey(ResourceDef.UpKey, TVKeyGrabModes.Exclusive);
                Instance.UnGrabKey(ResourceDef.DownKey, TVKeyGrabModes.Exclusive);

                flagGrabDirectionKeys = false;
            }
        }

        /// <summary>
        /// Thin public wrapper over TVWindow.GrabKey on the NUI window instance, Exclusive unless a
        /// mode is given; it does not touch any of the flags.
        /// </summary>
        public void GrabKey(string key, TVKeyGrabModes mode = TVKeyGrabModes.Exclusive)
        {
            CommLogger.Info(string.Format("[KEY]: ------ << GrabKey: {0}, {1} >> ---------", key, mode));
            TVWindow.GrabKey(Tizen.NUI.Window.Instance, key, mode);
        }

        /// <summary>
        /// Public counterpart of the wrapper above; the mode passed should be the one used when the
        /// key was grabbed.
        /// </summary>
        public void UnGrabKey(string key, TVKeyGrabModes mode = TVKeyGrabModes.Exclusive)
        {
            CommLogger.Info(string.Format("[KEY]: ------ << UnGrabKey: {0}, {1} >> ---------", key, mode));
            TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, key, mode);
        }

        /// <summary>
        /// Re-grabs the single number key matching a BtnNum button name with OnTop mode, only when
        /// the real pad layout is LayoutNumZip. Any other name does nothing after the log line.
        /// </summary>
        public void GrabNumKey(string key)
        {
            if (ViewTypes.realPadType == ResourceDef.LayoutNumZip)
            {
                CommLogger.Info("[KEY]: ------ << GrabKey: " + key + " >> ---------");
                    if (key == ResourceDef.BtnNum1)
                    {
                        TVWindow.GrabKey(Tizen.NUI.Window.Instance, ResourceDef.Key1, TVKeyGrabModes.OnTop);
                    }
                    else
                    if (key == ResourceDef.BtnNum2)
                    {
                        TVWindow.GrabKey(Tizen.NUI.Window.Instance, ResourceDef.Key2, TVKeyGrabModes.OnTop);
                    }
                    else
                    if (key == ResourceDef.BtnNum3)
                    {
                        TVWindow.GrabKey(Tizen.NUI.Window.Instance, ResourceDef.Key3, TVKeyGrabModes.OnTop);
                    }
                    else
                    if (key == ResourceDef.BtnNum4)
                    {
                        TVWindow.GrabKey(Tizen.NUI.Window.Instance, ResourceDef.Key4, TVKeyGrabModes.OnTop);
                    }
                    else
                    if (key == ResourceDef.BtnNum5)
                    {
                        TVWindow.GrabKey(Tizen.NUI.Window.Instance, ResourceDef.Key5, TVKeyGrabModes.OnTop);
                    }
                    else
                    if (key == ResourceDef.BtnNum6)
                    {
                        TVWindow.GrabKey(Tizen.NUI.Window.Instance, ResourceDef.Key6, TVKeyGrabModes.OnTop);
                    }
                    else
                    if (key == ResourceDef.BtnNum7)
                    {
                        TVWindow.GrabKey(Tizen.NUI.Window.Instance, ResourceDef.Key7, TVKeyGrabModes.OnTop);
                    }
                    else
                    if (key == ResourceDef.BtnNum8)
                    {
                        TVWindow.GrabKey(Tizen.NUI.Window.Instance, ResourceDef.Key8, TVKeyGrabModes.OnTop);
                    }
                    else
                    if (key == ResourceDef.BtnNum9)
                    {
                        TVWindow.GrabKey(Tizen.NUI.Window.Instance, ResourceDef.Key9, TVKeyGrabModes.OnTop);
                    }
                    else
                    if (key == ResourceDef.BtnNum0)
                    {
                        TVWindow.GrabKey(Tizen.NUI.Window.Instance, ResourceDef.Key0, TVKeyGrabModes.OnTop);
                    }
            }

        }

        /// <summary>
        /// Mirror of GrabNumKey(string): releases only the number key matching the button name,
        /// with the same OnTop mode, and only for the LayoutNumZip pad.
        /// </summary>
        public void UnGrabNumKey(string key)
        {
            if (ViewTypes.realPadType == ResourceDef.LayoutNumZip)
            {
                CommLogger.Info("[KEY]: ------ << GrabKey: " + key + " >> ---------");
                    if (key == ResourceDef.BtnNum1)
                    {
                        TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.Key1, TVKeyGrabModes.OnTop);
                    }
                    else
                    if (key == ResourceDef.BtnNum2)
                    {
                        TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.Key2, TVKeyGrabModes.OnTop);
                    }
                    else
                    if (key == ResourceDef.BtnNum3)
                    {
                        TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.Key3, TVKeyGrabModes.OnTop);
                    }
                    else
                    if (key == ResourceDef.BtnNum4)
                    {
                        TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.Key4, TVKeyGrabModes.OnTop);
                    }
                    else
                    if (key == ResourceDef.BtnNum5)
                    {
                        TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.Key5, TVKeyGrabModes.OnTop);
                    }
                    else
                    if (key == ResourceDef.BtnNum6)
                    {
                        TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.Key6, TVKeyGrabModes.OnTop);
                    }
                    else
                    if (key == ResourceDef.BtnNum7)
                    {
                        TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.Key7, TVKeyGrabModes.OnTop);
                    }
                    else
                    if (key == ResourceDef.BtnNum8)
                    {
                        TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.Key8, TVKeyGrabModes.OnTop);
                    }
                    else
                    if (key == ResourceDef.BtnNum9)
                    {
                        TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.Key9, TVKeyGrabModes.OnTop);
                    }
                    else
                    if (key == ResourceDef.BtnNum0)
                    {
                        TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.Key0, TVKeyGrabModes.OnTop);
                    }
            }
        }
        /// <summary>
        /// Re-grabs the window key matching a sent code, limited to Up, Left, Right, Down, OK,
        /// More, PlayBack and, on AOT models, code 595. Note that KeyOK re-grabs
        /// ResourceDef.ReturnKey. Any other code does nothing, so its grab state is left as it was.
        /// </summary>
        private void GrabKey(UInt32 code)
        {
            if (code == KeyCode.KeyUp)
            {
                CommLogger.Info(string.Format("[KEY]: ------ << GrabKey: {0} >> ---------", code));
                TVWindow.GrabKey(Tizen.NUI.Window.Instance, ResourceDef.UpKey, TVKeyGrabModes.Exclusive);
            }
            else
            if (code == KeyCode.KeyLeft)
            {
                CommLogger.Info(string.Format("[KEY]: ------ << GrabKey: {0} >> ---------", code));
                TVWindow.GrabKey(Tizen.NUI.Window.Instance, ResourceDef.LeftKey, TVKeyGrabModes.Exclusive);
            }
            else
            if (code == KeyCode.KeyRight)
            {
                CommLogger.Info(string.Format("[KEY]: ------ << GrabKey: {0} >> ---------", code));
                TVWindow.GrabKey(Tizen.NUI.Window.Instance, ResourceDef.RightKey, TVKeyGrabModes.Exclusive);
            }
            else
            if (code == KeyCode.KeyDown)
            {
                CommLogger.Info(string.Format("[KEY]: ------ << GrabKey: {0} >> ---------", code));
                TVWindow.GrabKey(Tizen.NUI.Window.Instance, ResourceDef.DownKey, TVKeyGrabModes.Exclusive);
            }
            else
            if (code == KeyCode.KeyOK)
            {
                CommLogger.Info(string.Format("[KEY]: ------ << GrabKey: {0} >> ---------", code));
                TVWindow.GrabKey(Tizen.NUI.Window.Instance, ResourceDef.ReturnKey, TVKeyGrabModes.Exclusive);
            }
            else
            if (code == KeyCode.KeyMore)
            {
                CommLogger.Info(string.Format("[KEY]: ------ << GrabKey: {0} >> ---------", code));
                TVWindow.GrabKey(Tizen.NUI.Window.Instance, ResourceDef.MoreKey, TVKeyGrabModes.Exclusive);
            }
            else
            if (TVProductCheck.IsAOTModel() && code == 595)
            {
                CommLogger.Info(string.Format("[KEY]: ------ << GrabKey: {0} >> ---------", code));
                TVWindow.GrabKey(Tizen.NUI.Window.Instance, ResourceDef.AndroidMenu, TVKeyGrabModes.Exclusive);
            }
            else
            if (code == KeyCode.KeyPlayBack)
            {
                CommLogger.Info(string.Format("[KEY]: ------ << GrabKey: {0} >> ---------", code));
                TVWindow.GrabKey(Tizen.NUI.Window.Instance, ResourceDef.PlayBackKey, TVKeyGrabModes.Exclusive);
            }
        }

        /// <summary>
        /// Mirror of GrabKey(UInt32) with the same code-to-key pairs and Exclusive mode, so each
        /// key released before a send is the one re-grabbed after it.
        /// </summary>
        private void UnGrabKey(UInt32 code)
        {
            if (code == KeyCode.KeyUp)
            {
                CommLogger.Info(string.Format("[KEY]: ------ << UnGrabKey: {0} >> ---------", code));
                TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.UpKey, TVKeyGrabModes.Exclusive);
            }
            else
            if (code == KeyCode.KeyLeft)
            {
                CommLogger.Info(string.Format("[KEY]: ------ << UnGrabKey: {0} >> ---------", code));
                TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.LeftKey, TVKeyGrabModes.Exclusive);
            }
            else
            if (code == KeyCode.KeyRight)
            {
                CommLogger.Info(string.Format("[KEY]: ------ << UnGrabKey: {0} >> ---------", code));
                TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.RightKey, TVKeyGrabModes.Exclusive);
            }
            else
            if (code == KeyCode.KeyDown)
            {
                CommLogger.Info(string.Format("[KEY]: ------ << UnGrabKey: {0} >> ---------", code));
                TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.DownKey, TVKeyGrabModes.Exclusive);
            }
            else
            if (code == KeyCode.KeyOK)
            {
                CommLogger.Info(string.Format("[KEY]: ------ << UnGrabKey: {0} >> ---------", code));
                TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.ReturnKey, TVKeyGrabModes.Exclusive);
            }
            else
            if (code == KeyCode.KeyMore)
            {
                CommLogger.Info(string.Format("[KEY]: ------ << UnGrabKey: {0} >> ---------", code));
                TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.MoreKey, TVKeyGrabModes.Exclusive);
            }
            else
            if (TVProductCheck.IsAOTModel() && code == 595)
            {
                CommLogger.Info(string.Format("[KEY]: ------ << UnGrabKey: {0} >> ---------", code));
                TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.AndroidMenu, TVKeyGrabModes.Exclusive);
            }
            else
            if (code == KeyCode.KeyPlayBack)
            {
                CommLogger.Info(string.Format("[KEY]: ------ << UnGrabKey: {0} >> ---------", code));
                TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.PlayBackKey, TVKeyGrabModes.Exclusive);
            }
        }

        /// <summary>
        /// Takes every grab the view needs in one call, once, guarded by flagGrabKeys. Navigation
        /// and control keys are grabbed Exclusive, while the service, channel, volume, home and
        /// voice keys use OnTop; number keys follow through GrabNumKey().
        /// </summary>
        public void GrabKey()
        {
            if (flagGrabKeys)
                return;

            // In the "init" launch mode nothing is grabbed and the flag stays false, so a later
            // call in another mode still grabs.
            if (EntryParameters.launch_mode == "init")
                return;

            CommLogger.Info("[KEY]: ------ << GrabKey >> ---------");
            // In the number, option and setting views the direction keys are left ungrabbed.
            if (ViewTypes.viewType != ViewTypes.ViewType.E_VIEW_NUMBER
                        && ViewTypes.viewType != ViewTypes.ViewType.E_VIEW_OPTION && ViewTypes.viewType != ViewTypes.ViewType.E_VIEW_SETTING)
            {
                GrabDirectionKey();
            }

            TVKeyGrabModes TVKeyGrabMode = TVKeyGrabModes.Exclusive;

            TVWindow.GrabKey(Tizen.NUI.Window.Instance,
                                        ResourceDef.ReturnKey,
                                        TVKeyGrabMode);

            TVWindow.GrabKey(Tizen.NUI.Window.Instance,
                                        ResourceDef.BackKey,
                                        TVKeyGrabMode);

            TVWindow.GrabKey(Tizen.NUI.Window.Instance,
                                        ResourceDef.ExitKey,
                                        TVKeyGrabMode);

            TVWindow.GrabKey(Tizen.NUI.Window.Instance,
                                        ResourceDef.PlayBackKey,
                                        TVKeyGrabMode);

            TVWindow.GrabKey(Tizen.NUI.Window.Instance,
                                                ResourceDef.MoreKey,
                                                TVKeyGrabMode);

            TVWindow.GrabKey(Tizen.NUI.Window.Instance,
                                                ResourceDef.OptionKey,
                                                TVKeyGrabMode);

            // OnTop mode is used from here on, except for the Android menu key, which uses
            // Exclusive like the keys above.
            TVWindow.GrabKey(Tizen.NUI.Window.Instance,
                                                ResourceDef.WWWKey,
                                                TVKeyGrabModes.OnTop);

            // The Android menu key is grabbed only on AOT models; the same model check guards its
            // release in UnGrabKey().
            if (TVProductCheck.IsAOTModel())
            {
                TVWindow.GrabKey(Tizen.NUI.Window.Instance,
                                            ResourceDef.AndroidMenu,
                                            TVKeyGrabMode);
            }

            TVWindow.GrabKey(Tizen.NUI.Window.Instance,
                                                ResourceDef.PrimeVideoKey,
                                                TVKeyGrabModes.OnTop);

            TVWindow.GrabKey(Tizen.NUI.Window.Instance,
                                                ResourceDef.NetflixKey,
                                                TVKeyGrabModes.OnTop);

            TVWindow.GrabKey(Tizen.NUI.Window.Instance,
                                                ResourceDef.ChannelGuideKey,
                                                TVKeyGrabModes.OnTop);

            TVWindow.GrabKey(Tizen.NUI.Window.Instance,
                                                ResourceDef.HomeKey,
                                                TVKeyGrabModes.OnTop);
            TVWindow.GrabKey(Tizen.NUI.Window.Instance,
                                                ResourceDef.LowerChannelKey,
                                                TVKeyGrabModes.OnTop);
            TVWindow.GrabKey(Tizen.NUI.Window.Instance,
                                                ResourceDef.RaiseChannelKey,
                                                TVKeyGrabModes.OnTop);
            TVWindow.GrabKey(Tizen.NUI.Window.Instance,
                                            ResourceDef.LowerVolume,
                                            TVKeyGrabModes.OnTop);
            TVWindow.GrabKey(Tizen.NUI.Window.Instance,
                                            ResourceDef.RaiseVolume,
                                            TVKeyGrabModes.OnTop);
            TVWindow.GrabKey(Tizen.NUI.Window.Instance,
                                            ResourceDef.TvplusKey,
                                            TVKeyGrabModes.OnTop);
            TVWindow.GrabKey(Tizen.NUI.Window.Instance,
                                            ResourceDef.BTVoiceKey,
                                            TVKeyGrabModes.OnTop);

            // Number keys are grabbed only for the LayoutNumZip pad; GrabNumKey() itself checks
            // the layout.
            GrabNumKey();
            flagGrabKeys = true;
        }

        /// <summary>
        /// Grabs all ten number keys with OnTop mode when the real pad layout is LayoutNumZip; any
        /// other layout leaves them alone.
        /// </summary>
        public void GrabNumKey()
        {
            if (ViewTypes.realPadType == ResourceDef.LayoutNumZip)
            {
                CommLogger.Error("Grab Number Keys!!");
                TVWindow.GrabKey(Tizen.NUI.Window.Instance, ResourceDef.Key1, TVKeyGrabModes.OnTop);

                TVWindow.GrabKey(Tizen.NUI.Window.Instance, ResourceDef.Key2, TVKeyGrabModes.OnTop);

                TVWindow.GrabKey(Tizen.NUI.Window.Instance, ResourceDef.Key3, TVKeyGrabModes.OnTop);

                TVWindow.GrabKey(Tizen.NUI.Window.Instance, ResourceDef.Key4, TVKeyGrabModes.OnTop);

                TVWindow.GrabKey(Tizen.NUI.Window.Instance, ResourceDef.Key5, TVKeyGrabModes.OnTop);

                TVWindow.GrabKey(Tizen.NUI.Window.Instance, ResourceDef.Key6, TVKeyGrabModes.OnTop);

                TVWindow.GrabKey(Tizen.NUI.Window.Instance, ResourceDef.Key7, TVKeyGrabModes.OnTop);

                TVWindow.GrabKey(Tizen.NUI.Window.Instance, ResourceDef.Key8, TVKeyGrabModes.OnTop);

                TVWindow.GrabKey(Tizen.NUI.Window.Instance, ResourceDef.Key9, TVKeyGrabModes.OnTop);

                TVWindow.GrabKey(Tizen.NUI.Window.Instance, ResourceDef.Key0, TVKeyGrabModes.OnTop);

                CommLogger.Error("Grab Number Keys End!!");
            }
        }

        /// <summary>
        /// Releases all ten number keys in OnTop mode, matching GrabNumKey(), under the same layout
        /// check.
        /// </summary>
        public void UnGrabNumKey()
        {
            if (ViewTypes.realPadType == ResourceDef.LayoutNumZip)
            {
                CommLogger.Error("UnGrab Number Keys!!");
                TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.Key1, TVKeyGrabModes.OnTop);

                TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.Key2, TVKeyGrabModes.OnTop);

                TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.Key3, TVKeyGrabModes.OnTop);

                TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.Key4, TVKeyGrabModes.OnTop);

                TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.Key5, TVKeyGrabModes.OnTop);

                TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.Key6, TVKeyGrabModes.OnTop);

                TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.Key7, TVKeyGrabModes.OnTop);

                TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.Key8, TVKeyGrabModes.OnTop);

                TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.Key9, TVKeyGrabModes.OnTop);

                TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.Key0, TVKeyGrabModes.OnTop);
            }
        }

        /// <summary>
        /// Releases every grab taken by GrabKey(), each in the mode it was grabbed with, then
        /// clears flagGrabKeys. It does not check the flag first, so it issues the releases even
        /// when nothing was grabbed.
        /// </summary>
        public void UnGrabKey()
        {
            CommLogger.Info("[KEY]: ------ << UnGrabKey >> ---------");

            // Uses the current view type, so direction keys are released here only when the
            // current view is outside the three excluded views; UnGrabDirectionKey's own flag
            // makes a repeat release a no-op.
            if (ViewTypes.viewType != ViewTypes.ViewType.E_VIEW_NUMBER
                        && ViewTypes.viewType != ViewTypes.ViewType.E_VIEW_OPTION && ViewTypes.viewType != ViewTypes.ViewType.E_VIEW_SETTING)
            {
                UnGrabDirectionKey();
            }

            TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.ReturnKey, TVKeyGrabModes.Exclusive);
            TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.BackKey, TVKeyGrabModes.Exclusive);
            TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.ExitKey, TVKeyGrabModes.Exclusive);
            TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.PlayBackKey, TVKeyGrabModes.Exclusive);
            TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.MoreKey, TVKeyGrabModes.Exclusive);
            TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.OptionKey, TVKeyGrabModes.Exclusive);
            TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.WWWKey, TVKeyGrabModes.OnTop);
            if (TVProductCheck.IsAOTModel())
            {
                TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.AndroidMenu, TVKeyGrabModes.Exclusive);
            }
            TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.PrimeVideoKey, TVKeyGrabModes.OnTop);
            TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.NetflixKey, TVKeyGrabModes.OnTop);
            TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.ChannelGuideKey, TVKeyGrabModes.OnTop);
            TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.HomeKey, TVKeyGrabModes.OnTop);
            TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.LowerChannelKey, TVKeyGrabModes.OnTop);
            TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.RaiseChannelKey, TVKeyGrabModes.OnTop);
            TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.LowerVolume, TVKeyGrabModes.OnTop);
            TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.RaiseVolume, TVKeyGrabModes.OnTop);
            TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.TvplusKey, TVKeyGrabModes.OnTop);
            TVWindow.UnGrabKey(Tizen.NUI.Window.Instance, ResourceDef.BTVoiceKey, TVKeyGrabModes.OnTop);

            // Uses the pad layout at release time to decide whether number keys are released.
            UnGrabNumKey();
            flagGrabKeys = false;
        }

        /// <summary>
        /// Returns the list instance itself rather than a copy, so callers see later changes; it is
        /// null after OnDestory and empty until OnCreate runs.
        /// </summary>
        public ArrayList MBRKeyList
        {
            get { return mbrKeys; }
        }
    }
}
