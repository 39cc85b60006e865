/*
 * Checks the soundbar bridge: a mode change raised from the soundbar's side reaches
 * SoundmodeChanged only while subscribed, and GetMode refuses when the machine lacks support. The
 * class shares an xUnit collection, so it never runs in parallel with the other classes of that
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Tizen.TV.Connectivity.ExternalSpeaker;
using Xunit;

namespace Tests.P098
{
    [Collection("Cynara grants")]
    public class SSCBridgeAPITests
    {
        // The soundbar's side of the libsscservice-api stand-in.
        [DllImport("libsscservice-api.so")]
        private static extern void ssc_standin_soundbar_mode(int soundmode);

        [Fact]
        public void SoundbarModeChangeRaisesSoundmodeChanged()
        {
            var modes = new List<SoundmodeType>();
            EventHandler<SoundmodeEventArgs> handler = (s, e) => modes.Add(e.ChangedSoundMode);
            SSCBridgeAPI.SoundmodeChanged += handler;
            try
            {
                ssc_standin_soundbar_mode((int)SoundmodeType.Cinema);
            }
            finally
            {
                SSCBridgeAPI.SoundmodeChanged -= handler;
            }
            // Raised after unsubscribing, Music must not be recorded.
            ssc_standin_soundbar_mode((int)SoundmodeType.Music);

            Assert.Equal(new[] { SoundmodeType.Cinema }, modes);
        }

        [Fact]
        public void SoundModeIsRefusedWhereTheTVHasNoSoundbarSupport()
        {
            // This machine's system information does not announce soundbar (SSC) support.
            Assert.Throws<NotImplementedException>(() => SSCBridgeAPI.GetMode());
        }
    }
}
