/*
 * Checks the TV service client library three ways: the navigation and optimum criteria that
 * NavigationModeHelper builds, ServiceData carried through the Formatter's tree format, and
 * signals dispatched to a subscriber callback. Each round trip runs in the same order: Serialize
 * into a Formatter, take its bytes with GetInputStream, hand them back with SerOutputStream, then
 * Deserialize into a fresh object. CriteriaHelper keeps its filter and sort order in non-public
 * fields, so the tests read them by reflection.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.TVService.Core;
using Tizen.TV.Broadcast.TVService.Types;
using Xunit;

namespace Tests.P096
{
    public class CriteriaTests
    {
        /// <summary>
        /// Looks up a non-public instance field of CriteriaHelper by name and casts its value. A
        /// misspelled name makes GetField return null, so GetValue throws NullReferenceException
        /// instead of failing an assertion. T must match the field's type, or the cast throws
        /// InvalidCastException.
        /// </summary>
        private static T Field<T>(CriteriaHelper criteria, string name)
        {
            return (T)typeof(CriteriaHelper).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(criteria);
        }

        /// <summary>
        /// The criteria a navigation mode builds reach the service as the library serializes them:
        /// read back, they hold the same filter and order.
        /// </summary>
        [Fact]
        public void NavigationCriteriaSurviveTheTripToTheService()
        {
            CriteriaHelper criteria = new CriteriaHelper();
            // Radio mode with name sorting is expected to succeed and to record the mode on the
            // criteria. The criteria object is passed by ref.
            Assert.True(NavigationModeHelper.GetNavigationCriteria(NavigationMode.Radio, ref criteria, NavigationSortMode.BYNAmE));
            Assert.Equal((int)NavigationMode.Radio, criteria.NavigationMode);

            CriteriaHelper received = new CriteriaHelper();
            // One Formatter both writes and reads. The bytes it produced become its own input
            // before Deserialize, so the check covers the library's encoder and decoder together.
            using (Formatter formatter = new Formatter())
            {
                // The whole criteria object is written under tag 0.
                formatter.Serialize(new TagAttribute((short)0), criteria);
                byte[] sent = formatter.GetInputStream();
                formatter.SerOutputStream(sent, 0, sent.Length);
                formatter.Deserialize(received);
            }

            // After the trip, Radio mode must leave exactly one filter, SdsService set to the
            // string "2", and one sort column, Name. A second entry in either collection fails
            // Single.
            var where = Field<SortedDictionary<int, string>>(received, "m_where");
            Assert.Equal("2", where[(int)ServiceCriteria.SdsService]);
            Assert.Single(where);
            var orderBy = Field<List<CriteriaHelper.SortOrderPair>>(received, "m_orderBy");
            Assert.Equal((int)ServiceCriteria.Name, Assert.Single(orderBy).sortColumn);
        }

        [Fact]
        public void FavoritesSortByNumberAndUnknownModeAddsNothing()
        {
            CriteriaHelper favorites = new CriteriaHelper();
            // Favorites takes a list id as its extra argument. With 3, the filter becomes
            // FavoriteId = "3" and the order is by NumberIndex alone.
            Assert.True(NavigationModeHelper.GetNavigationCriteria(NavigationMode.Favorites, 3, ref favorites));
            Assert.Equal("3", Field<SortedDictionary<int, string>>(favorites, "m_where")[(int)ServiceCriteria.FavoriteId]);
            Assert.Equal((int)ServiceCriteria.NumberIndex, Assert.Single(Field<List<CriteriaHelper.SortOrderPair>>(favorites, "m_orderBy")).sortColumn);

            CriteriaHelper unknown = new CriteriaHelper();
            // 999 matches no NavigationMode member, so the helper returns false and leaves the
            // criteria untouched: no filter, and NavigationMode still 0.
            Assert.False(NavigationModeHelper.GetNavigationCriteria((NavigationMode)999, ref unknown));
            Assert.Empty(Field<SortedDictionary<int, string>>(unknown, "m_where"));
            Assert.Equal(0, unknown.NavigationMode);
        }

        [Fact]
        public void OptimumCriteriaSkipTheAnyMinor()
        {
            CriteriaHelper criteria = new CriteriaHelper();
            // ushort.MaxValue as the minor number is treated as any minor and adds no MinorNumber
            // filter, while major 7 becomes the string "7".
            NavigationModeHelper.GetOptimumCriteria(7, ushort.MaxValue, ref criteria);
            var where = Field<SortedDictionary<int, string>>(criteria, "m_where");
            Assert.Equal("7", where[(int)ServiceCriteria.MajorNumber]);
            Assert.False(where.ContainsKey((int)ServiceCriteria.MinorNumber));
        }
    }

    public class ServiceDataTests
    {
        /// <summary>
        /// A service's data goes to the service and comes back through the library's tree format:
        /// numbers, flags and enums as fixed leaves, the id as 64 bits, the name as UTF-16 and a
        /// text held in a StringUTF8Wrapper as UTF-8.
        /// </summary>
        [Fact]
        public void ServiceDataRoundTripsThroughTheTreeFormat()
        {
            ServiceData sent = new ServiceData();
            sent.SetChannelNumber(12);
            sent.SetDigital(true);
            sent.SetLockedMode(LockedMode.Time);
            // 0x1_0000_0002 needs more than 32 bits. The equality check after the trip shows the
            // id is carried as 64 bits and not cut to its low half, which would read 2.
            sent.SetServiceId(0x1_0000_0002UL);
            // 'Ä' lies outside ASCII, so this name exercises the UTF-16 text path, and the same
            // letter in the wrapped authority exercises the UTF-8 path.
            sent.SetServiceName("Kanal Ä");
            sent.Set(ServiceDataTag.DefaultAuthority, new StringUTF8Wrapper("crid://ä.example"));

            ServiceData received = new ServiceData();
            using (Formatter formatter = new Formatter())
            {
                // Tag.Tree selects the tree format for the whole object; the fixed-size leaves and
                // both text encodings must all survive one Serialize and Deserialize.
                formatter.Serialize(new TagAttribute((short)ServiceData.Tag.Tree), sent);
                byte[] bytes = formatter.GetInputStream();
                formatter.SerOutputStream(bytes, 0, bytes.Length);
                formatter.Deserialize(received);
            }

            Assert.Equal(12, received.GetChannelNumber());
            Assert.True(received.GetDigital());
            Assert.Equal(LockedMode.Time, received.GetLockedMode());
            Assert.Equal(0x1_0000_0002UL, received.GetServiceId());
            Assert.Equal("Kanal Ä", received.GetServiceName());
            Assert.Equal("crid://ä.example", received.Get(ServiceDataTag.DefaultAuthority));
        }

        [Fact]
        public void MajorNumberSurvivesTheTreeFormat()
        {
            ServiceData sent = new ServiceData();
            sent.SetMajor(7);

            ServiceData received = new ServiceData();
            using (Formatter formatter = new Formatter())
            {
                formatter.Serialize(new TagAttribute((short)ServiceData.Tag.Tree), sent);
                byte[] bytes = formatter.GetInputStream();
                formatter.SerOutputStream(bytes, 0, bytes.Length);
                formatter.Deserialize(received);
            }

            // The major number gets its own round trip, outside the larger one above.
            Assert.Equal(7, received.GetMajor());
        }
    }

    public class SignalTests
    {
        /// <summary>
        /// A native hook that raises a signal as the service would. The test reads its result as
        /// the number of deliveries: 1 for the subscribed screen, 0 for another.
        /// </summary>
        [DllImport("libtvs-api-lite.so", EntryPoint = "tvnative_tvs_emit_signal")]
        private static extern int EmitSignal(int messageId, int profileId, int screenId, ulong data);

        /// <summary>
        /// A subscribed signal reaches the callback with its profile, screen, data and the user data
        /// given at Subscribe; the same signal on another screen is not delivered; the service's
        /// deactivate and activate signals set what IsTvsTerminated tells.
        /// </summary>
        [Fact]
        public unsafe void SubscribedSignalIsDispatchedWithItsUserData()
        {
            // Each delivery is stored as a tuple so both the count and the contents can be
            // checked. data.ll carries the 64-bit value that was emitted.
            var received = new List<(SignalType, Profile, ushort, ulong, object)>();
            object userData = new object();
            ISignalSubscriber subscriber = TVServiceAPI.Instance().CreateSignalSubscriber((type, profile, screen, data, user) =>
            {
                received.Add((type, profile, screen, data.ll, user));
                return 0;
            });
            // The subscription covers profile PIP on screen 2 and carries userData. Subscribe
            // returning 1 means it was accepted.
            Assert.Equal(1, subscriber.Subscribe(SignalType.SignalTuneSuccess, userData, Profile.PIP, 2));

            Assert.Equal(1, EmitSignal((int)SignalType.SignalTuneSuccess, (int)Profile.PIP, 2, 0x1122334455667788UL));
            // Screen 3 does not match the subscription, so nothing is delivered and the list still
            // holds only the first signal.
            Assert.Equal(0, EmitSignal((int)SignalType.SignalTuneSuccess, (int)Profile.PIP, 3, 1));
            var signal = Assert.Single(received);
            Assert.Equal((SignalType.SignalTuneSuccess, Profile.PIP, (ushort)2, 0x1122334455667788UL), (signal.Item1, signal.Item2, signal.Item3, signal.Item4));
            // Same, not Equal: the very object given to Subscribe must come back.
            Assert.Same(userData, signal.Item5);

            // These subscriptions give no user data, profile or screen. The Main-profile emissions
            // on screen 0 below must still change what IsTvsTerminated reports.
            subscriber.Subscribe(SignalType.SignalTvsDeactivate);
            subscriber.Subscribe(SignalType.SignalTvsActivate);
            bool terminated = false;
            EmitSignal((int)SignalType.SignalTvsDeactivate, (int)Profile.Main, 0, 0);
            // IsTvsTerminated answers through a ref parameter, so terminated is read after each
            // call: true after Deactivate, false after Activate.
            TVServiceAPI.Instance().CreateServiceUtility().IsTvsTerminated(ref terminated);
            Assert.True(terminated);
            EmitSignal((int)SignalType.SignalTvsActivate, (int)Profile.Main, 0, 0);
            TVServiceAPI.Instance().CreateServiceUtility().IsTvsTerminated(ref terminated);
            Assert.False(terminated);
        }
    }
}
