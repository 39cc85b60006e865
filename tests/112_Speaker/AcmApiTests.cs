/*
 * Checks the speaker API against the native list library it loads. The first test reads the
 * speaker list while nothing has been announced, then announces one speaker group through the
 * library's own entry point and reads it back field by field. The second test sends native
 * notifications and records which ones come out as MultiroomChanged events. The empty-list checks
 * come before the announcement because announcing changes what every later read returns.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Tizen.TV.Network.Speaker;
using Xunit;

namespace Tests.P112
{
    /// <summary>
    /// Test classes in the same named collection never run in parallel with each other, so the
    /// native state these tests change is not touched by another test at the same time.
    /// </summary>
    [Collection("Cynara grants")]
    public class AcmApiTests
    {
        // The network's and the speaker manager's side of the libacm-interface-api stand-in.
        [DllImport("libacm-interface-api.so")]
        private static extern int acm_standin_announce_list(int id, int selected, string listName, int type, string speakerType,
            byte[] mac, string name, string model, string icon);

        /// <summary>
        /// Sends a native notification with an event number and a data length. The second test
        /// expects the length to come back as the change type of a multiroom event.
        /// </summary>
        [DllImport("libacm-interface-api.so")]
        private static extern void acm_standin_notify(int nEvent, int dataLength);

        [Fact]
        public void SpeakerGroupsAreReadFromTheNativeList()
        {
            // Nothing announced yet: one empty entry stands for "no speakers".
            AcmApi.NetSpkListInfo[] none = AcmApi.GetNetSpkListInfo(out int noneCount);
            Assert.Equal(0, noneCount);
            Assert.Single(none);
            Assert.Equal("", none[0].m_strListName);
            Assert.False(AcmApi.FlagEnableNetworkSpeaker());

            byte[] mac = { 0x00, 0x16, 0x6c, 0x01, 0x02, 0x03 };
            // A return of 0 means the announcement was accepted. The id 7 is used again below to
            // look up the connection type, which must be the type 3 given here.
            Assert.Equal(0, acm_standin_announce_list(7, 1, "Living room", 3, "Soundbar", mac, "HW-Q990", "Q990", "/icons/soundbar.png"));

            AcmApi.NetSpkListInfo[] lists = AcmApi.GetNetSpkListInfo(out int count);

            Assert.Equal(1, count);
            AcmApi.NetSpkListInfo list = lists[0];
            Assert.Equal(7, list.m_nID);
            Assert.Equal(1, list.m_nSelected);
            Assert.Equal("Living room", list.m_strListName);
            Assert.Equal(3, list.m_nType);
            Assert.Equal("Soundbar", list.m_strSpeakerType);
            Assert.Equal(1, list.m_nSpeakerCount);
            // The announcement carried exactly one speaker, which is why m_nSpeakerCount is 1 and
            // index 0 is the only entry.
            AcmApi.NetSpkInfo speaker = list.m_SpeakerList[0];
            Assert.Equal("HW-Q990", speaker.m_strName);
            Assert.Equal("Q990", speaker.m_strModelName);
            Assert.Equal("/icons/soundbar.png", speaker.m_strIconPath);
            // m_strMac is indexed as a fixed-size buffer, which needs an unsafe block. The checked
            // bytes are positions 2 and 5 of the array that was announced.
            unsafe
            {
                Assert.Equal(0x6c, speaker.m_strMac[2]);
                Assert.Equal(0x03, speaker.m_strMac[5]);
            }
            Assert.Equal(3, AcmApi.GetSpksConnectionTypeByID(7));
            // Once a group exists, the enable flag turns true.
            Assert.True(AcmApi.FlagEnableNetworkSpeaker());
        }

        [Fact]
        public void MultiroomStateNotificationRaisesMultiroomChanged()
        {
            var changes = new List<uint>();
            // Records only the change type of each event, so the final assertion compares values
            // in the order they arrived.
            EventHandler<MultiroomChangeEvent> handler = (s, e) => changes.Add(e.MultiroomChangeType);
            AcmApi.MultiroomChanged += handler;
            try
            {
                // Event 1 is not a multiroom notification, so nothing is recorded.
                acm_standin_notify(1, 9);
                // This event raises MultiroomChanged with its data length, 2, as the change type.
                acm_standin_notify(33685543, 2);
            }
            finally
            {
                AcmApi.MultiroomChanged -= handler;
            }
            // Sent after the handler has been removed, so its 5 never reaches the list and only
            // the 2 remains.
            acm_standin_notify(33685543, 5);

            Assert.Equal(new uint[] { 2 }, changes);
        }
    }
}
