/*
 * Runs this assembly's NUnit tests inside a Tizen service application. Main starts the app, and
 * OnCreate starts a worker thread that runs NUnitLite, writes XML results under /tmp, logs the
 * captured text output, and then ends the process.
 */
using System;
using System.Reflection;
using System.Text;
using System.IO;
using NUnitLite;
using NUnit.Common;
using Tizen.Applications;

namespace Tizen.TV.DataService.HbbTV.Tests
{
    class App : ServiceApplication
    {
        const string Tag = "UT";

        static void ThreadEntry()
        {
            StringBuilder stringBuilder = new StringBuilder();

            // The result file is named after the module without its extension, so a module X.dll
            // gives /tmp/X.xml.
            string resultFile = Path.GetFileNameWithoutExtension(typeof(App).GetTypeInfo().Assembly.ManifestModule.ToString());
            var writer = new ExtendedTextWrapper(new StringWriter(stringBuilder));
            global::System.Threading.SynchronizationContext.SetSynchronizationContext(
                new global::System.Threading.SynchronizationContext());

            var args = new string[] { "--result=/tmp/" + resultFile + ".xml" };
            using (writer)
            {
                new AutoRun(typeof(App).GetTypeInfo().Assembly).Execute(args, writer, Console.In);
            }

            Tizen.Log.Info(Tag, stringBuilder.ToString());
            // Ends the whole process once the tests finish, regardless of the application's own
            // lifecycle.
            Environment.Exit(0);
        }

        protected override void OnCreate()
        {
            base.OnCreate();
            // Tests run on a separate thread so that OnCreate returns immediately.
            var t = new global::System.Threading.Thread(ThreadEntry);
            t.Start();
        }

        static void Main(string[] args)
        {
            App app = new App();
            app.Run(args);
        }
    }
}
