/*
 * Exercises the Vconf key-value store through typed set/get round trips, change notification with
 * NotifyKeyChanged and IgnoreKeyChanged, and the answers for an unknown key. The listener turns
 * the native key-node pointer into a VconfKeyNode and records its name and int value.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Tizen.TV.System;
using Xunit;

namespace Tests.P133
{
    public class VconfTests
    {
        [Fact]
        public void SetIsReadBackAndReachesListenersUntilIgnored()
        {
            const string key = "memory/tests/p133/count";
            var seen = new List<string>();
            Vconf.VconfCallBack listener = (node, userData) =>
            {
                VconfKeyNode keyNode = Marshal.PtrToStructure<VconfKeyNode>(node);
                seen.Add(Vconf.KeynodeGetName(ref keyNode) + "=" + Vconf.KeynodeGetInt(ref keyNode));
            };

            Assert.Equal(0, Vconf.NotifyKeyChanged(key, listener, IntPtr.Zero));
            // A second registration of the same callback is no second listener.
            Assert.Equal(0, Vconf.NotifyKeyChanged(key, listener, IntPtr.Zero));
            Assert.Equal(0, Vconf.SetInt(key, 7));
            Assert.Equal(0, Vconf.GetInt(key, out int value));
            Assert.Equal(7, value);
            // One entry after two registrations and one set shows that the duplicate registration
            // added no listener.
            Assert.Equal(new[] { key + "=7" }, seen);

            Assert.Equal(0, Vconf.IgnoreKeyChanged(key, listener));
            Vconf.SetInt(key, 8);
            Assert.Single(seen);
            // Once the listener is gone, ignoring it again throws instead of returning an error
            // code.
            Assert.Throws<Exception>(() => Vconf.IgnoreKeyChanged(key, listener));
        }

        [Fact]
        public void StringsAndBoolsRoundTripAndUnknownKeysAnswerNone()
        {
            Assert.Equal(0, Vconf.SetString("db/tests/p133/name", "living room"));
            Assert.Equal("living room", Vconf.GetString("db/tests/p133/name"));
            Assert.Equal(0, Vconf.SetBool("db/tests/p133/on", true));
            Assert.Equal(0, Vconf.GetBool("db/tests/p133/on", out bool on));
            Assert.True(on);

            // An unknown key answers an empty string from GetString but a negative code from
            // GetInt.
            Assert.Equal("", Vconf.GetString("db/tests/p133/missing"));
            Assert.True(Vconf.GetInt("db/tests/p133/missing", out _) < 0);
        }
    }
}
