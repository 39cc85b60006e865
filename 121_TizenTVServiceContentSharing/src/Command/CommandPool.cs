/*
 * Queues content-sharing commands and drives them on three polling threads started by the
 * constructor. Commands added without a key wait in a shared first-in-first-out list, and
 * MonitorActiveCommand takes one per pass, registers it as running and schedules its Execute on a
 * parallel task. Commands added with a key wait in a per-key list, and only the head of that list
 * is scheduled; once the head reports done or expired it is popped into the running list and the
 * next one can start. Finished, expired or removed commands go to a trash list, are marked
 * expired, and MonitorRunningCommand disposes them about five seconds later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ContentSharing.Command
{
    internal class CommandPool : Singleton<CommandPool>
    {
        /// <summary>
        /// Per-key queues in add order, where the first element is the command currently being
        /// driven for that key. Emptied lists stay in the dictionary, and the monitor skips them.
        /// </summary>
        private Dictionary<string, List<ICommand>> sequentialWaitingCommand = null;
        /// <summary>
        /// Each of these collections is also its own lock object. Where two locks are held at once,
        /// the outer one is a queue or runningCommand and the inner one is trashCommand, and the
        /// sequential queue is always taken before runningCommand.
        /// </summary>
        private List<ICommand> waitingCommand = null;
        private List<ICommand> runningCommand = null;
        private List<Trash> trashCommand = null;

        /// <summary>
        /// Counts commands added to the running list so that MonitorRunningCommand wakes early; it
        /// starts at 0 and holds at most 100 pending releases.
        /// </summary>
        private Semaphore runningSemaphore = null;
        /// <summary>
        /// Loop flag for all three monitor threads; only the finalizer clears it.
        /// </summary>
        private bool working = false;

        private CommandPool()
        {
            sequentialWaitingCommand = new Dictionary<string, List<ICommand>>();
            waitingCommand = new List<ICommand>();
            runningCommand = new List<ICommand>();
            trashCommand = new List<Trash>();
            runningSemaphore = new Semaphore(0, 100);
            working = true;

            // The threads start as soon as the singleton is built, so a command added later is
            // picked up within one sleep interval.
            new Thread(new ThreadStart(MonitorRunningCommand)).Start();
            new Thread(new ThreadStart(MonitorActiveCommand)).Start();
            new Thread(new ThreadStart(MonitorActiveSequentialCommand)).Start();
        }

        /// <summary>
        /// Stops the loops at their next check of working and disposes the semaphore.
        /// </summary>
        ~CommandPool()
        {
            working = false;
            runningSemaphore?.Dispose();
        }

        #region Public Methods
        public void Reset()
        {
            FSLogger.Info("[CoSS]");
        }
        /// <summary>
        /// A null or empty sequentialKey queues the command to run on its own. Otherwise the
        /// command is appended behind earlier commands with the same key: with key "A" and commands
        /// c1 then c2, c2 is not scheduled until c1 reports done or expired.
        /// </summary>
        public void Add(ICommand command, string sequentialKey = null)
        {
            if (command == null)
            {
                throw new ArgumentNullException("[CoSS] Command cannot be NULL");
            }

            if (String.IsNullOrEmpty(sequentialKey))
            {
                FSLogger.Info("[CoSS] Add Command: " + command.ToString());
                lock (waitingCommand)
                {
                    waitingCommand.Add(command);
                }
            }
            else
            {
                FSLogger.Info("[CoSS] Add Sequential Command: [" + sequentialKey + "] - " + command.ToString());
                lock (sequentialWaitingCommand)
                {
                    if (sequentialWaitingCommand.ContainsKey(sequentialKey))
                    {
                        sequentialWaitingCommand[sequentialKey].Add(command);
                    }
                    else
                    {
                        sequentialWaitingCommand.Add(sequentialKey, new List<ICommand> { command });
                    }
                }
            }
        }

        /// <summary>
        /// Cancels one queued command by its request ID. The shared queue is searched first, and if
        /// a match is found there the keyed queue is not examined. The match is moved to the trash
        /// and marked expired; commands already in the running list are not searched.
        /// </summary>
        public void Remove(string requestID, string sequentialKey)
        {
            FSLogger.Info("[CoSS] Request to remove [" + requestID + "] from Servier | SequentialKey[" + sequentialKey + "]");

            try
            {
                lock (waitingCommand)
                {
                    ICommand target = null;
                    foreach (var command in waitingCommand)
                    {
                        if (command is CommandBase cbase)
                        {
                            if (cbase.Info.RequestInfo.ID == requestID)
                            {
                                target = command;
                                break;
                            }
                        }
                    }
                    if (target != null)
                    {
                        waitingCommand.Remove(target);
                        AddTrashCommand(target);
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(string.Format("[CoSS] Exception: {0}", e));
            }

            // Dictionary.ContainsKey throws on a null key, so a null sequentialKey ends this
            // search in the catch below with only a log entry.
            try
            {
                lock (sequentialWaitingCommand)
                {
                    ICommand target = null;
                    if (sequentialWaitingCommand.ContainsKey(sequentialKey))
                    {
                        foreach (var command in sequentialWaitingCommand[sequentialKey])
                        {
                            if (command is CommandBase cbase)
                            {
                                if (cbase.Info.RequestInfo.ID == requestID)
                                {
                                    target = command;
                                    break;
                                }
                            }
                        }
                    }

                    if (target != null)
                    {
                        sequentialWaitingCommand[sequentialKey].Remove(target);
                        AddTrashCommand(target);
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.Error(string.Format("[CoSS] Exception: {0}", e));
            }
        }

        /// <summary>
        /// Cancels every queued command whose SessionID matches, both in the shared queue and under
        /// the given key, and logs the elapsed time through CheckTime.
        /// </summary>
        public void RemoveAll(string sessionID, string sequentialKey)
        {
            using (new CheckTime("[CoSS] Remove all requests by Session[" + sessionID + "|" + sequentialKey + "]"))
            {

                try
                {
                    lock (waitingCommand)
                    {
                        // Matches are collected first because removing from a List while
                        // enumerating it with foreach throws.
                        var targetList = new List<ICommand>();
                        foreach (var command in waitingCommand)
                        {
                            if (command is CommandBase cbase)
                            {
                                if (cbase.Info.SessionID == sessionID)
                                {
                                    targetList.Add(command);
                                }
                            }
                        }

                        foreach (var command in targetList)
                        {
                            waitingCommand.Remove(command);
                            AddTrashCommand(command);
                        }
                    }
                }
                catch (Exception e)
                {
                    FSLogger.Error(string.Format("[CoSS] Exception: {0}", e));
                }

                try
                {
                    lock (sequentialWaitingCommand)
                    {
                        var targetList = new List<ICommand>();
                        if (sequentialWaitingCommand.ContainsKey(sequentialKey))
                        {
                            foreach (var command in sequentialWaitingCommand[sequentialKey])
                            {
                                if (command is CommandBase cbase)
                                {
                                    if (cbase.Info.SessionID == sessionID)
                                    {
                                        targetList.Add(command);
                                    }
                                }
                            }
                        }

                        foreach (var command in targetList)
                        {
                            sequentialWaitingCommand[sequentialKey].Remove(command);
                            AddTrashCommand(command);
                        }
                    }
                }
                catch (Exception e)
                {
                    FSLogger.Error(string.Format("[CoSS] Exception: {0}", e));
                }
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Pairs a trashed command with the Unix time in milliseconds at which this entry was
        /// created.
        /// </summary>
        private class Trash
        {
            public ICommand Command { get; set; }
            public long Timestamp { get; } = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        /// <summary>
        /// Every removal path goes through here. Only CommandBase instances get the Expired flag
        /// set; other ICommand implementations are trashed unchanged.
        /// </summary>
        private void AddTrashCommand(ICommand command)
        {
            lock (trashCommand)
            {
                trashCommand.Add(new Trash { Command = command });
                //## expire running trashed runningCommand
                if (command is CommandBase cbase)
                {
                    cbase.Expired = true;
                }
            }
        }

        /// <summary>
        /// Adds the command under its lock, then releases the semaphore to wake
        /// MonitorRunningCommand. With 100 releases already pending, Release throws
        /// SemaphoreFullException, which is logged; the command stays in the running list and is
        /// still cleaned up on a later pass.
        /// </summary>
        private void AddToRunnningCommand(ICommand command)
        {
            lock (runningCommand)
            {
                FSLogger.Info("[CoSS] Add Command to runningCommand : " + command.ToString());
                runningCommand.Add(command);
            }
            try
            {
                runningSemaphore.Release();
            }
            catch (SemaphoreFullException e)
            {
                FSLogger.Error("[CoSS] Exception: " + e.Message);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }

        /// <summary>
        ///     Monitor Running Command
        ///     -Remove expired command from runningCommand
        ///     -Release command from runningSemaphore
        /// </summary>
        private void MonitorRunningCommand()
        {
            FSLogger.Info("[CoSS]");
            while (working)
            {
                Thread.Sleep(THREAD_SLEEP_TIME);
                // Blocks until a command is added to the running list or 10 seconds pass. Each
                // release wakes only one pass, so a command that is still unfinished on that pass
                // waits for the next release or the timeout before it is cleaned up.
                runningSemaphore.WaitOne(SEMAPHORE_WAITING_TIME);

                //[remove 'done' runningCommand]
                lock (runningCommand)
                {
                    var targetList = new List<ICommand>();
                    foreach (var command in runningCommand)
                    {
                        if (command.IsDone() || command.IsExpired())
                        {
                            targetList.Add(command);
                        }
                    }
                    foreach (var command in targetList)
                    {
                        AddTrashCommand(command);
                        runningCommand.Remove(command);
                    }
                    targetList = null;
                }

                // Example: an entry trashed at 1000 ms is disposed on the first pass at 6001 ms or
                // later, because its age must exceed TRASHCAN_FLUSH_TIME; the semaphore wait can
                // delay that pass further.
                var currentTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                lock (trashCommand)
                {
                    var targetList = new List<Trash>();
                    foreach (var trash in trashCommand)
                    {
                        if (currentTime - trash.Timestamp > TRASHCAN_FLUSH_TIME)
                        {
                            targetList.Add(trash);
                        }
                    }
                    foreach (var trash in targetList)
                    {
                        trashCommand.Remove(trash);
                        trash.Command.Dispose();
                    }
                }
            }
            FSLogger.Info("[CoSS] End of MonitorRunningCommand");
        }

        /// <summary>
        ///     Move waiting command to running command if command was runnable
        /// </summary>
        private void MonitorActiveCommand()
        {
            FSLogger.Info("[CoSS]");
            while (working)
            {
                Thread.Sleep(THREAD_SLEEP_TIME);
                // Only one command is taken per 10 ms pass, so this thread dispatches at most
                // about a hundred commands a second.
                ICommand command = null;
                lock (waitingCommand)
                {
                    if (waitingCommand.Count > 0)
                    {
                        command = waitingCommand[0];
                        waitingCommand.RemoveAt(0);
                    }
                }

                if (command != null)
                {
                    // The command is registered as running before Execute is scheduled, so the
                    // running monitor can trash it once it reports done or expired.
                    AddToRunnningCommand(command);
                    FSParallelThread.Task(new WorkerTask(o =>
                    {
                        command.Execute(ActionType.None);
                        return null;
                    }), null, false, 5000);
                }
            }
            FSLogger.Info("[CoSS] End of MonitorActiveCommand");
        }

        /// <summary>
        ///     Move sequential command to running command if command was runnable
        /// </summary>
        private void MonitorActiveSequentialCommand()
        {
            FSLogger.Info("[CoSS]");
            while (working)
            {
                Thread.Sleep(THREAD_SLEEP_TIME);
                lock (sequentialWaitingCommand)
                {
                    var keyTargetList = new List<string>();
                    foreach (var keyValuePair in sequentialWaitingCommand)
                    {
                        // Only the head of each key's list is considered; an empty list yields
                        // null and is skipped.
                        var command = keyValuePair.Value.FirstOrDefault();
                        if (command == null)
                        {
                            continue;
                        }

                        if (command.IsDone() || command.IsExpired())
                        {
                            keyTargetList.Add(keyValuePair.Key);
                        }
                        else
                        {
                            // The head is scheduled again on every pass for as long as it is
                            // neither done nor expired.
                            FSParallelThread.Task(new WorkerTask(o =>
                            {
                                command.Execute(ActionType.None);
                                return null;
                            }), null, false, 5000);
                        }
                    }

                    // Heads are popped only after the enumeration. The popped command goes to the
                    // running list, where the next MonitorRunningCommand pass trashes it because
                    // it is already done or expired, and the following head is scheduled on the
                    // next pass of this loop.
                    foreach (var key in keyTargetList)
                    {
                        //# run next command if poped command was done
                        var command = sequentialWaitingCommand[key][0];
                        sequentialWaitingCommand[key].RemoveAt(0);
                        AddToRunnningCommand(command);
                    }
                }
            }
            FSLogger.Info("[CoSS] End of MonitorActiveSequentialCommand");
        }

        #endregion Private Methods

        /// <summary>
        /// Pause in milliseconds at the start of each monitor pass.
        /// </summary>
        private static readonly int THREAD_SLEEP_TIME = 10;
        /// <summary>
        /// Longest wait in milliseconds for a running-list release before cleanup runs anyway.
        /// </summary>
        private static readonly int SEMAPHORE_WAITING_TIME = 10000;
        /// <summary>
        /// Milliseconds a trashed command is kept before it is disposed.
        /// </summary>
        private static readonly int TRASHCAN_FLUSH_TIME = 5000;
    }
}
