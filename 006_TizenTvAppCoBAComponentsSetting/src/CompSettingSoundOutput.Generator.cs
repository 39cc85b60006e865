/*
 * Builds the ordered list of sound output choices that this settings component cycles through.
 * GenerateElements holds autoLock, reads an integer from the
 * "memory/ssc/is_3dcollobation_supported" vconf key, clears the shared soundOutputData dictionary
 * and then calls one generator per kind of output in a fixed order. Each generator appends an
 * entry keyed by the dictionary's current Count, so the keys run 0..n-1 in display order. The
 * other methods use those keys both as list positions and as indexes into Elements. The integer
 * read from vconf is passed to the dual-speaker and multiroom generators, which add a dual entry
 * only when it matches the variant being asked for. A connected headphone short-circuits
 * everything into a single entry.
 */
namespace Tizen.Tv.App.CoBA.Components.Setting
{
    using System;

    using Tizen.TV.Accessory.Usbsound;
    using Tizen.TV.Network.BluetoothDevice;
    using Tizen.TV.Network.Speaker;
    using Tizen.TV.Service.CoBA.BPI;
    using Tizen.TV.Service.CoBA.BPI.Library;
    using Tizen.TV.Service.CoBA.Common;
    using Tizen.TV.Service.CoBA.Core;
    using Tizen.TV.Service.CoBA.Core.Manager;
    using Tizen.TV.System;
    using Tizen.TV.System.Hdmicec;

    public partial class CompSettingSoundOutput : CompSettingAcceleratorBase, IConfigIntListener, IConfigStrListener,
                                                  IMbrStateChangedListener, ITimer
    {
        /// <summary>
        /// Rebuilds soundOutputData and Elements from scratch. Callers in the other part of the
        /// class run it before UpdataAllInformation, so the current-element lookup always sees the
        /// fresh list.
        /// </summary>
        private void GenerateElements()
        {
            lock (this.autoLock)
            {
                int dualType;
                // A failed read is only logged. dualType is then used as the call left it, so
                // generation still goes ahead.
                if (Vconf.GetInt("memory/ssc/is_3dcollobation_supported", out dualType) != 0)
                {
                    FSLogger.ErrorC("Get Vconf memory/ssc/is_3dcollobation_supported failed");
                }

                // Resetting to 0 means UpdateCurrentElement falls back to the first entry when
                // nothing in the new list matches the active output.
                this.currentIndex = 0;

                // Clearing lets the Count-based keys restart at 0. Keys left over from an older,
                // longer list would otherwise break the 0..n-1 invariant.
                this.soundOutputData.Clear();

                // With headphones in, the list is just that one entry. GenerateHeadPhoneData has
                // already filled Elements, so the copy loop below is not needed.
                if (this.GenerateHeadPhoneData())
                {
                    return;
                }

                this.GenerateTvSpeakerData();

                this.GenerateReceiverData();

                if (SoundOutputCommon.FlagCenterSpeaker)
                {
                    this.GenerateCenterSpeakerData(dualType);
                }

                // The call order fixes each entry's position. For example, an HDMI dual entry
                // lands right after the receiver and optional center entry, while an Optical one
                // lands after the external speaker.
                this.GenerateDualSpeakerData(dualType, SoundOutputElementCommon.DualType.HDMI);

                this.GenerateBtDeviceData();
                this.GenerateUsbDeviceData();

                this.GenerateMultiRoomData(dualType);

                this.GenerateDualSpeakerData(dualType, SoundOutputElementCommon.DualType.SoundFrame);

                this.GenerateDualSpeakerData(dualType, SoundOutputElementCommon.DualType.OpticalBass);

                this.GenerateDualSpeakerData(dualType, SoundOutputElementCommon.DualType.HDMIBass);

                this.GenerateExternalSpeakerData();

                this.GenerateDualSpeakerData(dualType, SoundOutputElementCommon.DualType.Optical);

                if (SoundOutputCommon.FlagCenterSpeaker)
                {
                    this.GenerateCenterModeExternalSpeakerData();
                }
                this.GenerateLineOutSpeakerData();

                // Elements[i] is taken from key i, so an index chosen in soundOutputData always
                // points at the matching element.
                this.Elements = new Element[this.soundOutputData.Count];
                for (int i = 0; i < this.soundOutputData.Count; ++i)
                {
                    this.Elements[i] = this.soundOutputData[i].element;
                }
            }
        }

        /// <summary>
        /// Returns true only when a headphone is detected. It then fills both soundOutputData and
        /// Elements with that single entry, because GenerateElements returns before its own copy
        /// loop.
        /// </summary>
        private bool GenerateHeadPhoneData()
        {
            if (!SoundOutputCommon.IsHeadPhoneConnected())
            {
                return false;
            }

            SoundOutputData data = new SoundOutputData();
            data.soundOutputData.soundOutputType = SoundOutputElementCommon.SoundOutput.HeadPhone;
            data.element = new SoundOutputElement(this, data.soundOutputData);
            this.soundOutputData.Add(this.soundOutputData.Count, data);

            this.Elements = new Element[this.soundOutputData.Count];
            this.Elements[0] = this.soundOutputData[0].element;

            return true;
        }

        /// <summary>
        /// Adds a LineOut entry followed by a HeadPhone entry at the very end of the list. Both
        /// require the line-out feature flag and an earjack vconf value of exactly 1; any other
        /// value adds nothing.
        /// </summary>
        private void GenerateLineOutSpeakerData()
        {
            if(!SoundOutputCommon.FlagSupportLineOut){
                FSLogger.InfoC("FlagSupportLineOut false");
                return;
            }

            int earjackState = 0;
            Vconf.GetInt(EARJACK_VCONF, out earjackState);
            if(earjackState != 1){
                return;
            }

            SoundOutputData dataLineOut = new SoundOutputData();
            dataLineOut.soundOutputData.soundOutputType = SoundOutputElementCommon.SoundOutput.LineOut;
            dataLineOut.element = new SoundOutputElement(this, dataLineOut.soundOutputData);
            this.soundOutputData.Add(this.soundOutputData.Count, dataLineOut);

            SoundOutputData dataHeadPhone = new SoundOutputData();
            dataHeadPhone.soundOutputData.soundOutputType = SoundOutputElementCommon.SoundOutput.HeadPhone;
            dataHeadPhone.element = new SoundOutputElement(this, dataHeadPhone.soundOutputData);
            this.soundOutputData.Add(this.soundOutputData.Count, dataHeadPhone);
        }

        /// <summary>
        /// Adds the built-in speaker only when the device reports internal speaker support.
        /// </summary>
        private void GenerateTvSpeakerData()
        {
            if (!SoundOutputCommon.FlagSupportInternalSpeaker)
            {
                return;
            }

            SoundOutputData data = new SoundOutputData();
            data.soundOutputData.soundOutputType = SoundOutputElementCommon.SoundOutput.TvSpeaker;
            data.element = new SoundOutputElement(this, data.soundOutputData);
            this.soundOutputData.Add(this.soundOutputData.Count, data);
        }

        /// <summary>
        /// Adds at most one entry, and only when generalDualType equals currentDualType cast to the
        /// enum. For example, if vconf holds the numeric value of DualType.Optical, only the
        /// Optical call in GenerateElements gets past the check.
        /// </summary>
        private void GenerateDualSpeakerData(int currentDualType, SoundOutputElementCommon.DualType generalDualType)
        {
            FSLogger.DebugC("is_3dcollobation_supported: %d1, generalDualType: %s1", currentDualType, s1: FSLogger.GetEnumName(generalDualType));
            if (generalDualType != (SoundOutputElementCommon.DualType)currentDualType)
            {
                return;
            }

            var data = new SoundOutputData();
            switch (generalDualType)
            {
                case SoundOutputElementCommon.DualType.HDMI:
                    // The HDMI and HDMIBass variants need receiver data. If the fill fails, no
                    // entry is added; if it succeeds, the type it set is replaced with the dual
                    // variant.
                    if (!SoundOutputCommon.GetReceiverData(ref data.soundOutputData))
                    {
                        FSLogger.ErrorC("GetReceiverData failed");
                        break;
                    }

                    data.soundOutputData.soundOutputType = SoundOutputElementCommon.SoundOutput.TvDualReceiver;
                    data.element = new SoundOutputElement(this, data.soundOutputData);
                    this.soundOutputData.Add(this.soundOutputData.Count, data);
                    break;

                case SoundOutputElementCommon.DualType.Wifi:
                    var net = AcmApi.GetNetSpkListInfo(out var totalCount);
                    FSLogger.DebugC("CompSettingSoundOutput Network Count: %d1", totalCount);
                    // The Wifi variant needs at least one network speaker reported. The name comes
                    // from vconf and falls back to a fixed label when it is empty.
                    if (totalCount < 1)
                        break;
                    data.soundOutputData.deviceName = Vconf.GetString("db/acm/ext_last_symphony_name");
                    data.soundOutputData.soundOutputType = SoundOutputElementCommon.SoundOutput.TvDualMultiRoom;
                    FSLogger.DebugC("ext_last_symphony_name: %s1", s1: data.soundOutputData.deviceName);
                    if(string.IsNullOrEmpty(data.soundOutputData.deviceName)){
                        FSLogger.ErrorC("string.IsNullOrEmpty(data.soundOutputData.deviceName)");
                        data.soundOutputData.deviceName = "Multiroom Link(Wi-Fi)";
                    }
                    data.element = new SoundOutputElement(this, data.soundOutputData);
                    this.soundOutputData.Add(this.soundOutputData.Count, data);
                    break;

                case SoundOutputElementCommon.DualType.Optical:
                    data.soundOutputData.soundOutputType = SoundOutputElementCommon.SoundOutput.TvDualExternal;
                    data.element = new SoundOutputElement(this, data.soundOutputData);
                    this.soundOutputData.Add(this.soundOutputData.Count, data);
                    break;

                case SoundOutputElementCommon.DualType.SoundFrame:
                    data.soundOutputData.soundOutputType = SoundOutputElementCommon.SoundOutput.TVDualSoundFrame;
                    data.element = new SoundOutputElement(this, data.soundOutputData);
                    data.soundOutputData.deviceName = Vconf.GetString("db/acm/ext_last_symphony_name");
                    FSLogger.DebugC(data.soundOutputData.deviceName);
                    this.soundOutputData.Add(this.soundOutputData.Count, data);
                    break;

                case SoundOutputElementCommon.DualType.OpticalBass:
                    data.soundOutputData.soundOutputType = SoundOutputElementCommon.SoundOutput.OpticalBass;
                    data.element = new SoundOutputElement(this, data.soundOutputData);
                    data.soundOutputData.deviceName = Vconf.GetString("db/acm/ext_last_symphony_name");
                    FSLogger.DebugC(data.soundOutputData.deviceName);
                    this.soundOutputData.Add(this.soundOutputData.Count, data);
                    break;

                case SoundOutputElementCommon.DualType.HDMIBass:
                    if (!SoundOutputCommon.GetReceiverData(ref data.soundOutputData))
                    {
                        FSLogger.ErrorC("GetReceiverData failed");
                        break;
                    }

                    data.soundOutputData.soundOutputType = SoundOutputElementCommon.SoundOutput.HDMIBass;
                    data.element = new SoundOutputElement(this, data.soundOutputData);
                    this.soundOutputData.Add(this.soundOutputData.Count, data);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Adds the receiver only when GetReceiverData succeeds. Whatever output type that call
        /// stores is kept unchanged here.
        /// </summary>
        private void GenerateReceiverData()
        {
            var data = new SoundOutputData();
            if (!SoundOutputCommon.GetReceiverData(ref data.soundOutputData))
            {
                return;
            }

            data.element = new SoundOutputElement(this, data.soundOutputData);
            this.soundOutputData.Add(this.soundOutputData.Count, data);
        }

        /// <summary>
        /// The Bluetooth, USB and external speaker generators work the same way: the
        /// SoundOutputCommon getter decides whether an entry exists and fills it in.
        /// </summary>
        private void GenerateBtDeviceData()
        {
            var data = new SoundOutputData();
            if (!SoundOutputCommon.GetBtDeviceData(ref data.soundOutputData))
            {
                return;
            }

            data.element = new SoundOutputElement(this, data.soundOutputData);
            this.soundOutputData.Add(this.soundOutputData.Count, data);
        }

        private void GenerateUsbDeviceData()
        {
            var data = new SoundOutputData();
            if (!SoundOutputCommon.GetUsbDeviceData(ref data.soundOutputData))
            {
                return;
            }

            data.element = new SoundOutputElement(this, data.soundOutputData);
            this.soundOutputData.Add(this.soundOutputData.Count, data);
        }

        /// <summary>
        /// Adds one entry per network speaker, but only when network speakers are enabled and at
        /// least one is reported.
        /// </summary>
        private void GenerateMultiRoomData(int currentDualType)
        {
            if (!AcmApi.FlagEnableNetworkSpeaker())
            {
                FSLogger.DebugC("NetworkSpeaker Disable");
                return;
            }

            AcmApi.NetSpkListInfo[] speakers = AcmApi.GetNetSpkListInfo(out var totalCount);
            FSLogger.DebugC("CompSettingSoundOutput Network Count: %d1", totalCount);

            if (totalCount < 1)
            {
                return;
            }

            // lastIndex is compared with each speaker's m_nID to find where the Wifi dual entry
            // goes.
            int lastIndex = AcmApi.GetLastConnectSatIdx();
            FSLogger.ErrorC("lastIndex: %d1", lastIndex);

            bool addWifiSymphony = false;
            foreach (AcmApi.NetSpkListInfo speakerInfo in speakers)
            {
                SoundOutputData data = new SoundOutputData();
                SoundOutputCommon.GetMultiRoomSpeakerData(speakerInfo, ref data.soundOutputData);

                data.element = new SoundOutputElement(this, data.soundOutputData);
                this.soundOutputData.Add(this.soundOutputData.Count, data);

                FSLogger.ErrorC("is_3dcollobation_supported: %d1, speakerInfo.m_nID: %d2", currentDualType, speakerInfo.m_nID);
                // When the dual type is Wifi, the dual entry is inserted directly after the
                // speaker whose ID matches lastIndex.
                if (currentDualType == (int)SoundOutputElementCommon.DualType.Wifi && speakerInfo.m_nID == lastIndex)
                {
                    // The literal 2 is passed instead of currentDualType. Inside
                    // GenerateDualSpeakerData the Wifi case therefore runs only if DualType.Wifi's
                    // numeric value is 2.
                    this.GenerateDualSpeakerData(2, SoundOutputElementCommon.DualType.Wifi);
                    addWifiSymphony = true;
                }
            }

            // If no speaker ID matched, the Wifi dual entry is still added, this time after all
            // the multiroom entries.
            if(!addWifiSymphony && currentDualType == (int)SoundOutputElementCommon.DualType.Wifi)
            {
                FSLogger.ErrorC("addWifiSymphony is false but should be added");
                GenerateDualSpeakerData(2, SoundOutputElementCommon.DualType.Wifi);
            }
        }

        private void GenerateExternalSpeakerData()
        {
            SoundOutputData data = new SoundOutputData();
            if (!SoundOutputCommon.GetExternalSpeakerData(ref data.soundOutputData))
            {
                return;
            }

            data.element = new SoundOutputElement(this, data.soundOutputData);
            this.soundOutputData.Add(this.soundOutputData.Count, data);
        }

        /// <summary>
        /// On the first pass where needCheckCM is false and the active output is neither a
        /// center-mode receiver nor a receiver, no entry is added but the flag is set. Later passes
        /// skip this early exit and include the center entry.
        /// </summary>
        private void GenerateCenterSpeakerData(int dualType) {
            if (!this.needCheckCM) {
                var currentSpk = SoundOutputCommon.SoundOutput();
                if (currentSpk != SoundOutputElementCommon.SoundOutput.WallCenterModeReceiver && currentSpk != SoundOutputElementCommon.SoundOutput.Receiver) {
                    FSLogger.InfoC("needCheckCM: %s1, currentSpk:%s2 ", s1: this.needCheckCM ? "T" : "F", s2: FSLogger.GetEnumName(currentSpk));
                    this.needCheckCM = true;
                    return;
                }
            }

            //if dualtype==1 means Support Sympony
            if (dualType == 1 && HdmiCec.CecIsReceiverAvailable() == 1)
            {
                FSLogger.InfoC("dualType: %d1 Support sympony, not add center mode", dualType);
            }
            else
            {
                // A center-mode entry is built from receiver data and retyped. It is left out when
                // receiver data cannot be obtained.
                SoundOutputData data = new SoundOutputData();
                if (!SoundOutputCommon.GetReceiverData(ref data.soundOutputData)) {
                    FSLogger.ErrorC("GetReceiverData failed");
                    return;
                }

                data.soundOutputData.soundOutputType = SoundOutputElementCommon.SoundOutput.WallCenterModeReceiver;
                data.element = new SoundOutputElement(this, data.soundOutputData);
                this.soundOutputData.Add(this.soundOutputData.Count, data);
            }
        }

        /// <summary>
        /// Adds the center-mode external speaker entry only when its getter succeeds.
        /// GenerateElements calls this only when center speakers are supported.
        /// </summary>
        private void GenerateCenterModeExternalSpeakerData()
        {
            SoundOutputData data = new SoundOutputData();
            if (!SoundOutputCommon.GetCenterModeExternalSpeakerData(ref data.soundOutputData))
            {
                return;
            }

            data.element = new SoundOutputElement(this, data.soundOutputData);
            this.soundOutputData.Add(this.soundOutputData.Count, data);
        }
    }
}
