/*
 * Tests the source list service. A source is made known by setting its detected name and device
 * type. Edits to its names and type then show up in the list and in the per‑field getters. While a
 * listener is registered, each change reaches it. Unknown sources, negative ids and USB lookups
 * are refused with exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.TV.Service.SourceList;
using Xunit;

namespace Tests.P030
{
    // One class: the source service stand-in holds one list per process.
    [Collection("Cynara grants")]
    public class SourceListTests
    {
        [Fact]
        public void DetectedSourceIsListedWithItsNamesDecodedAndChangesReachListeners()
        {
            var events = new List<SourceChangedEventType>();
            SourceListChanged listener = (type, userData) => events.Add(type);
            // The listener records each change type until it is ignored below.
            SourceList.NotifySourceListChanged(listener);

            // The ampersand in the name must come back unchanged in detectedName.
            Assert.True(SourceList.SetSourceDetectedNameAndDeviceType(7001, "Blu-ray & Co", (uint)DeviceType.BluRay, -1));
            SourceList.SetSourceEditName(7001, "Living room #1");
            // After this, the device‑type change on the next line is not recorded, so only two
            // events remain.
            SourceList.IgnoreSourceListChanged(listener);
            SourceList.SetSourceDeviceType(7001, (int)DeviceType.Game);

            SourceList.GetSourceList(out List<SourceItem> sources);
            // Exactly one entry has source type 7001.
            SourceItem item = Assert.Single(sources, s => s.sourceType == 7001);
            Assert.Equal("Living room #1", item.editName);
            Assert.Equal("Blu-ray & Co", item.detectedName);
            // The last argument of the detect call is kept as the entry's activity index.
            Assert.Equal(-1, item.mbrActivityIndex);
            Assert.Equal(new[] { SourceChangedEventType.changed, SourceChangedEventType.changed }, events);

            SourceList.GetSourceEditName(7001, out string editName);
            SourceList.GetSourceDeviceType(7001, out int deviceType);
            Assert.Equal("Living room #1", editName);
            Assert.Equal((int)DeviceType.Game, deviceType);
            // Switching to a known source succeeds.
            SourceList.ChangeSource(7001);
        }

        [Fact]
        public void OsdTextIsTheNameShownElseFalse()
        {
            SourceList.SetSourceDetectedNameAndDeviceType(7002, "Console", (uint)DeviceType.Game, -1);
            // With no edit name set, the OSD text is the detected name.
            Assert.True(SourceList.GetSourceOSDText(7002, out string text));
            Assert.Equal("Console", text);
            // An unknown source gives false instead of throwing.
            Assert.False(SourceList.GetSourceOSDText(7999, out _));
        }

        [Fact]
        public void UnknownSourcesAndDevicesAreRefused()
        {
            Assert.Throws<InvalidOperationException>(() => SourceList.ChangeSource(7998));
            Assert.Throws<InvalidOperationException>(() => SourceList.SetSourceEditName(7998, "x"));
            // A negative id is treated as a bad argument, unlike a valid but unknown id.
            Assert.Throws<ArgumentException>(() => SourceList.SetSourceEditName(-1, "x"));
            Assert.Throws<InvalidOperationException>(() => SourceList.GetUsbData("usb-key", out _));
        }
    }
}
