/*
 * Checks what the TV window control sends to the TV service's video-control interface. Sent asks
 * the native library for the last request with a given function code and pulls the 4-byte int
 * values out of its entries. The tests compare those lists after attaching a control with a TV
 * attribute and after geometry calls.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Broadcast.TVWindowControl;
using Tizen.TV.UI.SharedAPI;
using Xunit;

namespace Tests.P097
{
    public class TVWindowControlTests
    {
        private const string VideoControl = "com.quavilor.IVideoControl";
        private const short SetSize = 3, SetRotation = 7, SetXWindowSize = 31;

        [DllImport("libtvs-api-lite.so", EntryPoint = "tvnative_tvs_last_call")]
        private static extern int LastCall(string interfaceName, short functionCode, byte[] data, int size);

        /// <summary>
        /// The int inputs of the last request the TV service got for a function (its profile,
        /// screen and arguments), or null when it got none.
        /// </summary>
        private static List<int> Sent(short functionCode)
        {
            byte[] data = new byte[256];
            int length = LastCall(VideoControl, functionCode, data, data.Length);
            if (length < 0)
            {
                return null;
            }
            var ints = new List<int>();
            // The first 6 bytes are skipped. Each entry keeps its data size as an int 2 bytes in,
            // with its data starting 6 bytes in. Entries of other sizes are stepped over, and only
            // 4-byte ones are read.
            for (int pos = 6; pos + 6 <= length; )
            {
                int size = BitConverter.ToInt32(data, pos + 2);
                if (size == 4)
                {
                    ints.Add(BitConverter.ToInt32(data, pos + 6));
                }
                pos += 6 + size;
            }
            return ints;
        }

        private static TVWindowControlAPI Attached()
        {
            var control = new TVWindowControlAPI();
            // Surface 5 in group 1 for PIP, on a 1920 by 1080 base screen.
            control.SetTVAttribute(new TVAttribute { WaylandSurfaceID = 5, GroupID = 1, Profile = Profile.PIP, BaseScreenResolution = (1920, 1080) });
            return control;
        }

        /// <summary>
        /// A video placed at 90 degrees reaches the TV service turned: rotation 270, and the area
        /// measured from the far edge with width and height swapped, height first.
        /// </summary>
        [Fact]
        public void RotatedGeometryReachesTheService()
        {
            var control = Attached();
            // Setting the attribute already sends the window size under profile Main: surface 5
            // and the base resolution as 1080, then 1920.
            Assert.Equal(new List<int> { (int)Profile.Main, 0, 5, 0, 0, 1080, 1920 }, Sent(SetXWindowSize));

            control.UpdateTVGeometry(100, 200, 640, 360, 90);
            Assert.Equal(new List<int> { (int)Profile.PIP, 0, (int)Rotation.ScreenRotation270 }, Sent(SetRotation));
            // From x 100, y 200 and width 640 on a 1080-high base, the sent x is the old y, 200.
            // The sent y is 1080 − 100 − 640 = 340.
            Assert.Equal(new List<int> { (int)Profile.PIP, 0, 200, 340, 640, 360 }, Sent(SetSize));
        }

        [Fact]
        public void GeometryOutsideTheScreenOrBeforeAttributeIsNotSent()
        {
            // before may be null when no SetSize request has been made yet; the test only needs it
            // to stay unchanged.
            var before = Sent(SetSize);
            new TVWindowControlAPI().UpdateTVGeometry(10, 10, 100, 100, 0);
            Assert.Equal(before, Sent(SetSize));

            var control = Attached();
            // x 4000 lies past the 1920 width, and a width of 0 is empty, so neither call reaches
            // the service.
            control.UpdateTVGeometry(4000, 0, 100, 100, 0);
            control.UpdateTVGeometry(0, 0, 0, 100, 0);
            Assert.Equal(before, Sent(SetSize));
        }

        [Fact]
        public void DisplayAreaNeedsSurfaceAndKnownDegree()
        {
            var video = new VideoAttribute { X = 0, Y = 0, Width = 640, Height = 360 };
            var window = new WindowAttribute { Position = (0, 0), Size = (800, 600), Degree = 45, BaseScreenResolution = (1920, 1080) };
            Assert.False(new TVWindowControlAPI().SetDisplayArea(video, window));
            Assert.False(Attached().SetDisplayArea(video, window));
        }
    }
}
