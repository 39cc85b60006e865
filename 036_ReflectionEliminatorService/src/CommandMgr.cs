/*
 * Queues commands and runs them one at a time on one background task that polls once per second.
 * After ten polls in a row with no command, the runner posts an application exit to the main
 * context and stops. The service therefore stays alive only while work keeps arriving.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Tizen.Applications;

namespace ReflectionEliminatorService
{
    class CommandMgr
    {
        /// <summary>
        /// Filled from the main thread through SetCommand and drained by the runner task.
        /// </summary>
        private Queue<ICommand> Commands = new Queue<ICommand>();

        public void SetCommand(ICommand cmd)
        {
            Commands.Enqueue(cmd);
        }

        public void StartCommandRunner()
        {
            Task.Run(() => CommandRunner());
        }

        private void CommandRunner()
        {
            int count = 0;
            while (true)
            {
                Thread.Sleep(1000);
                Tizen.Log.Info(ComData.LogTag, string.Format("Command Runner - {0}", count));
                count++;

                if (Commands.Count != 0)
                {
                    // The counter restarts after each command, and a long command blocks polling.
                    // For example, a command taken at tick 4 restarts the ten poll countdown once
                    // it returns.
                    count = 0;
                    ICommand cmd = Commands.Dequeue();
                    cmd.Execute();
                }

                // count reaches 10 after ten sleeps with no command, about ten seconds after start
                // or after the last command finished.
                if (count >= 10)
                {
                    Tizen.Log.Info(ComData.LogTag, "Timeout!");
                    App.mainSyncContext.Post(delegate (object o)
                    {
                        Application.Current.Exit();
                    }, null);
                    break;
                }
            }
        }
    }
}
