/*
 * Checks that Terms is a singleton and that disclaimer agreement is stored per item. An item never
 * set reads back 0 with a success code.
 */
using System;
using Tizen.TV.Device.Terms;
using Xunit;

namespace Tests.P031
{
    public class TermsTests
    {
        [Fact]
        public void DisclaimerAgreementIsKeptPerItem()
        {
            Terms terms = Terms.GetInstance();
            int agreed = -1;

            Assert.Same(terms, Terms.GetInstance());
            Assert.True(terms.IsServiceAvailable());
            // Stores agreement 1 for p031.privacy, and 0 means success.
            Assert.Equal(0, terms.SetDisclaimerItemAgreement("p031.privacy", 1, "p031"));
            Assert.Equal(0, terms.GetDisclaimerItemAgreement("p031.privacy", ref agreed));
            Assert.Equal(1, agreed);
            // A different item is unaffected. Its read overwrites agreed from 1 to 0 and still
            // returns success.
            Assert.Equal(0, terms.GetDisclaimerItemAgreement("p031.other", ref agreed));
            Assert.Equal(0, agreed);
        }
    }
}
