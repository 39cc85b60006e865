/*
 * Checks the Logger's event-log calls. The synchronous call passes each accepted event to the
 * registered verification callbacks and rejects an empty service name with a LoggerException. The
 * asynchronous call reports its result code through the callback it is given. Callbacks are
 * removed afterwards because the registration is static and shared.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Logger;
using Xunit;

namespace Tests.P104
{
    public class LoggerTests
    {
        [Fact]
        public void AddEventLogSyncReachesTheVerificationCallbacks()
        {
            var logged = new List<string>();
            // Joins the four fields with "/", so a single string comparison checks all of them.
            VerificationCallback verify = (service, eventName, category, description) => logged.Add(service + "/" + eventName + "/" + category + "/" + description);
            Logger.AddVerificationCallback(verify);
            try
            {
                Logger.AddEventLogSync("p104", "TEST_EVENT", "Performance", "added");

                Assert.Equal(new[] { "p104/TEST_EVENT/Performance/added" }, logged);
                // The rejected call throws before any callback runs, so logged still holds one
                // entry.
                var error = Assert.Throws<LoggerException>(() => Logger.AddEventLogSync("", "TEST_EVENT", "Performance", "no service"));
                Assert.Equal(LoggerError.ServiceNameIsEmpty, error.ErrorCode);
                Assert.Single(logged);
            }
            finally
            {
                Logger.RemoveVerificationCallback(verify);
            }
        }

        [Fact]
        public void AddEventLogAsyncAnswersItsCallback()
        {
            var results = new List<int>();
            NativeCallback callback = (errorCode, userData) => results.Add(errorCode);

            Logger.AddEventLogAsync("p104", "TEST_EVENT", "Performance", "async", callback);
            Logger.AddEventLogAsync("p104", "", "Performance", "no event", callback);
            // The assertion after unregistering expects both answers to be recorded already, in
            // call order.
            Logger.UnregisterUsercallback(callback);

            Assert.Equal(new[] { (int)LoggerError.None, (int)LoggerError.EventNameIsEmpty }, results);
        }
    }
}
