using System;
using Tizen.TV.ContextAware;
using Xunit;

namespace Tests.P099
{
    public class ContextAwareTests
    {
        [Fact]
        public void GetInstanceRefusesWhenTheTvDoesNotEnableTheService()
        {
            // This machine's system information has no context-aware feature key, so the service
            // counts as disabled.
            Assert.Throws<NotImplementedException>(() => ContextAwareAPI.GetInstance());
        }
    }
}
