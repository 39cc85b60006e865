/*
 * Exercises the assistant client from the assistant's side. Handlers are registered on the
 * process-wide client, and the native request functions are called directly. The test then checks
 * which handler ran and which answer came back. Action handlers are keyed by action name, the
 * state handler is a single slot, and Dispose ends the instance.
 */
using System;
using System.Runtime.InteropServices;
using Tizen.Bixby;
using Xunit;

namespace Tests.P089
{
    // One class: the assistant client is one instance per process.
    public class BixbyTests
    {
        // The assistant's side of the libbixby stand-in.
        [DllImport("libbixby.so")]
        private static extern int bixby_standin_request_action(string actionId, out string answer);

        [DllImport("libbixby.so")]
        private static extern int bixby_standin_request_app_state(out string answer);

        [Fact]
        public void ActionRequestReachesTheHandlerOfItsNameAndCarriesItsAnswerBack()
        {
            Bixby bixby = Bixby.Instance;
            string asked = null;
            bixby.ActionExecutionRequestedEventHandler["p089.play"] = (sender, e) =>
            {
                asked = "play";
                // The handler completes the request with its key while the native call is still in
                // progress, so the answer is already in place when that call returns.
                bixby.CompleteExecutionRequestHandler(e.ActionHandlerKey, "{\"result\":\"played\"}");
            };
            bixby.ActionExecutionRequestedEventHandler["p089.stop"] = (sender, e) => asked = "stop";

            Assert.Equal(0, bixby_standin_request_action("p089.play", out string answer));
            Assert.Equal("play", asked);
            Assert.Equal("{\"result\":\"played\"}", answer);

            // A handler set to null is gone for the assistant too.
            bixby.ActionExecutionRequestedEventHandler["p089.play"] = null;
            // With no handler left under that name, the request returns -1 instead of 0.
            Assert.Equal(-1, bixby_standin_request_action("p089.play", out _));
            Assert.Throws<ArgumentException>(() => bixby.ActionExecutionRequestedEventHandler[""] = (sender, e) => { });
            // Clearing the second handler leaves the shared instance with no handler from this
            // test.
            bixby.ActionExecutionRequestedEventHandler["p089.stop"] = null;
        }

        [Fact]
        public void StateRequestIsAnsweredOnceByTheHandlerSetAndEndsWithDispose()
        {
            Bixby bixby = Bixby.Instance;
            int asked = 0;
            bixby.ApplicationStateRequestedEventHandler = (sender, e) =>
            {
                asked++;
                bixby.CompleteApplicationStateRequestHandler((int)e.AppStateHandlerKey, "{\"state\":\"home\"}");
                // A request is completed once: the second answer is not taken.
                bixby.CompleteApplicationStateRequestHandler((int)e.AppStateHandlerKey, "{\"state\":\"other\"}");
            };

            Assert.Equal(0, bixby_standin_request_app_state(out string answer));
            Assert.Equal(1, asked);
            Assert.Equal("{\"state\":\"home\"}", answer);

            // Because Instance hands out a fresh client after Dispose, the other test still finds
            // a working instance whichever order the two tests run in.
            bixby.Dispose();
            Assert.Equal(-1, bixby_standin_request_app_state(out _));
            Assert.NotSame(bixby, Bixby.Instance);
        }
    }
}
