using System.Runtime.InteropServices;
using Tizen.TV.Broadcast.ItvsHybridInfo;
using Xunit;

namespace Tests.P095
{
    public class HybridInfoTests
    {
        [DllImport("libitvs-hybrid-info.so.0.1.0", EntryPoint = "tvnative_hc_program_changed")]
        private static extern int ProgramChanged();

        /// <summary>
        /// A service without a present program answers false, and still hands a program object.
        /// </summary>
        [Fact]
        public void NoPresentProgramAnswersFalse()
        {
            var (result, program) = new HCProgramAPI().GetPresentProgram(1001);
            Assert.False(result);
            Assert.NotNull(program);
        }

        /// <summary>
        /// One subscriber at a time: it is called when the program changes; a second Subscribe is
        /// refused until Unsubscribe, which itself is refused when nobody subscribed.
        /// </summary>
        [Fact]
        public void ProgramChangeReachesTheOneSubscriber()
        {
            int calls = 0;
            HCProgramSubscriber subscriber = new HCProgramSubscriber();
            Assert.True(subscriber.Subscribe(() => calls++));
            Assert.False(new HCProgramSubscriber().Subscribe(() => { }));

            Assert.Equal(1, ProgramChanged());
            Assert.Equal(1, calls);

            Assert.True(subscriber.Unsubscribe());
            Assert.Equal(0, ProgramChanged());
            Assert.False(subscriber.Unsubscribe());
        }
    }
}
