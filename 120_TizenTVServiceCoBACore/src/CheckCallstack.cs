/*
 * Watches for errors and deadlocks: the constructor registers the instance with FSLogger and as
 * the CheckDeadlock watchdog handler, and the finalizer unregisters the logger. In develop mode
 * each error-level log line becomes a debug toast showing the timestamp, thread id, message and
 * current stack trace.
 */
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    class CheckCallstack : FSLogger.ILogger, IWatchdogHandler
    {
        public CheckCallstack()
        {
            FSLogger.RegisterLogger(this);
            CheckDeadlock.SetWatchdogEvent(this, 4);
        }

        ~CheckCallstack()
        {
            FSLogger.UnregisterLogger(this);
        }

        public void OnDeadlock()
        {
            using (new CheckTime("OnDeadlock"))
            {
                if (FSSystemProperty.IsDevelopMode)
                {
                }
            }
        }

        public void Print(LogLevel level, string tag, string message, string member, string file, int line, int threadId, long time)
        {
            if (level != LogLevel.ERR)
            {
                return;
            }

            if (!FSSystemProperty.IsDevelopMode)
            {
                return;
            }

            // Time and thread id are right-aligned in 10-character fields, so thread 7 prints as
            // nine spaces followed by 7.
            string data = string.Format("NS{0, 10}, T{1, 10} {2} {3} {4}", time, threadId, level.ToString(), message, FSLogger.StackTrace);
            // The popup call is queued through FSEventManager with the formatted text as its
            // argument.
            FSEventManager.Send((msg) => { BPIFactory.GetInstance().ShowToastDebugPopup(new ToastPopup(msg)); }, data);
        }
    }
}
