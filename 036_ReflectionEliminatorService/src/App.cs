/*
 * Service entry point. On creation it saves the main thread's synchronization context and starts
 * the background command runner. An app control whose extra data has mode set to "Initialize" then
 * queues an initialize command for that runner. The runner later posts the application exit back
 * through the saved context.
 */
using System.Threading;
using Tizen.Applications;

namespace ReflectionEliminatorService
{
    class App : ServiceApplication
    {

        private CommandMgr commandMgr = new CommandMgr();
        /// <summary>
        /// Set in OnCreate before the runner starts, so CommandMgr can post
        /// Application.Current.Exit to run on the main thread.
        /// </summary>
        internal static SynchronizationContext mainSyncContext;

        protected override void OnCreate()
        {
            base.OnCreate();
            mainSyncContext = SynchronizationContext.Current;
            commandMgr.StartCommandRunner();
        }

        protected override void OnAppControlReceived(AppControlReceivedEventArgs e)
        {
            if (e.ReceivedAppControl != null && e.ReceivedAppControl.ExtraData != null)
            {
                if (e.ReceivedAppControl.ExtraData.TryGet("mode", out string currentMode))
                {
                    if (currentMode == "Initialize")
                    {
                        // Only the exact string "Initialize" queues work; other modes, a missing
                        // mode key or null extra data are ignored.
                        commandMgr.SetCommand(CommandFactory.CreateCommand("Initialize", null));
                    }
                }
            }
            base.OnAppControlReceived(e);
        }

        protected override void OnTerminate()
        {
            base.OnTerminate();
        }

        static void Main(string[] args)
        {
            App app = new App();
            app.Run(args);
        }
    }
}
