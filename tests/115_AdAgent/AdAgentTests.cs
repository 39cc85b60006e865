/*
 * Checks the ad agent's request path. InitialzeAd returns 0, and each well-formed ExecuteAd
 * returns an empty string without ever calling its callback. A missing callback or input that
 * yields no key throws ArgumentNullException. Loading the agent with the platform privilege denied
 * fails in its type initializer.
 */
using System;
using System.Collections.Generic;
using Xunit;
using Agent = Tizen.TV.Service.AdAgent.AdAgent;

namespace Tests.P115
{
    /// <summary>
    /// Sharing this collection keeps these tests from running in parallel with the others in the
    /// same collection, which also change privilege grants.
    /// </summary>
    [Collection("Cynara grants")]
    public class AdAgentTests
    {
        /// <summary>
        /// The privilege that the denial test takes away before loading the agent.
        /// </summary>
        private const string Platform = "http://tizen.org/privilege/internal/default/platform";

        // This build hands nothing to the ad daemon: a request is taken and its callback kept, and no
        // ad comes back.
        [Fact]
        public void AnAdRequestIsTakenAndNoAdComesBack()
        {
            var answers = new List<string>();
            Assert.Equal(0, Agent.InitialzeAd("p115.app"));
            // An ad id with a numeric exec type is accepted. The empty return and the empty
            // answers list show that nothing came back.
            Assert.Equal("", Agent.ExecuteAd("{\"param_reqs_adid\":\"p115-banner\",\"param_exec_type\":0}", answers.Add));
            Assert.Equal("", Agent.ExecuteAd("{\"param_reqs_appid\":\"p115.app\"}", answers.Add));
            Assert.Empty(answers);
        }

        [Fact]
        public void ARequestWithoutCallbackOrUsableKeyIsRejected()
        {
            Agent.InitialzeAd("p115.app");
            Assert.Throws<ArgumentNullException>(() => Agent.ExecuteAd("{\"param_reqs_appid\":\"p115.app\"}", null));
            // Unreadable JSON and an exec type that is no number give no key.
            Assert.Throws<ArgumentNullException>(() => Agent.ExecuteAd("not json", s => { }));
            Assert.Throws<ArgumentNullException>(() => Agent.ExecuteAd("{\"param_reqs_adid\":\"x\",\"param_exec_type\":\"0\"}", s => { }));
            // AdExecute also rejects an empty request with ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => Agent.AdExecute(""));
        }

        [Fact]
        public void TheAgentIsUnusableWithoutThePlatformPrivilege()
        {
            // CallDenied loads the assembly afresh with the privilege refused and calls
            // InitialzeAd. The refusal surfaces as a TypeInitializationException whose inner
            // exception is a MethodAccessException, so the check runs while the type initializes.
            var e = Assert.Throws<TypeInitializationException>(() => FreshLoad.CallDenied(Platform, "Tizen.TV.Service.AdAgent", "Tizen.TV.Service.AdAgent.AdAgent", "InitialzeAd", "p115.app"));
            Assert.IsType<MethodAccessException>(e.InnerException);
        }
    }
}
