using System;
using System.IO;
using System.Threading;
using Com.Quavilor.TV.NotificationServiceApp;
using Tizen.Applications;

namespace Tests.P075
{
    /// <summary>
    /// The notification service on the host stand-in: NotificationServiceApp run with launch keys
    /// and an input, and its app-control handler reached with keys a launch can't carry ("appid" is
    /// the launch's caller).
    /// </summary>
    internal class ServiceHost : NotificationServiceApp
    {
        private const string SmackEarlyReady = "/tmp/smack_early_ready";

        /// <summary>
        /// Runs the service with these launch keys until the input ends (at once when null).
        /// </summary>
        public static ServiceHost Launch(TextReader input, params string[] args)
        {
            File.WriteAllText(SmackEarlyReady, "");
            TextReader oldIn = Console.In;
            var app = new ServiceHost();
            try
            {
                Console.SetIn(input ?? new StringReader(""));
                app.Run(args);
            }
            finally
            {
                Console.SetIn(oldIn);
            }
            return app;
        }

        public static ServiceHost Launch(params string[] args) => Launch(null, args);

        /// <summary>
        /// An app control with these key, value pairs, as the platform hands it to the service.
        /// </summary>
        public void Receive(params string[] keyValues)
        {
            var appControl = new ReceivedAppControl(ComUtil.AppId);
            for (int i = 0; i + 1 < keyValues.Length; i += 2)
            {
                appControl.ExtraData.Add(keyValues[i], keyValues[i + 1]);
            }
            OnAppControlReceived(new AppControlReceivedEventArgs(appControl));
        }

        /// <summary>
        /// An input that gives no line until it is released, then ends.
        /// </summary>
        public class HeldInput : TextReader
        {
            private readonly ManualResetEventSlim released = new ManualResetEventSlim();

            public void Release() => released.Set();

            public override string ReadLine()
            {
                released.Wait();
                return null;
            }
        }
    }
}
