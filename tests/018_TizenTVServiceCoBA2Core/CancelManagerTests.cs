/*
 * Checks CancelManager.CheckCancel against a Cancel for one id: another id, or a call whose last
 * argument is true, returns false, while the first matching call with false returns true and uses
 * up the cancel.
 */
using Tizen.TV.Service.CoBA2.BPI;
using Tizen.TV.Service.CoBA2.Core;
using Xunit;

namespace Tests.P018
{
    public class CancelManagerTests
    {
        /// <summary>
        /// Request subclass that sets only type and id, the two fields this test gives the manager.
        /// </summary>
        private class Cancel : Request
        {
            public Cancel(string id)
            {
                type = RequestType.Cancel;
                this.id = id;
            }
        }

        [Fact]
        public void ACancelStopsOneLaterCreationOfTheItem()
        {
            var cancels = new CancelManager();
            cancels.AddCancel(new Cancel("d/webapp@a"));

            Assert.False(cancels.CheckCancel("d/webapp@b", null, false));
            Assert.False(cancels.CheckCancel("d/webapp@a", null, true));
            Assert.True(cancels.CheckCancel("d/webapp@a", null, false));
            Assert.False(cancels.CheckCancel("d/webapp@a", null, false));
        }
    }
}
