using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.TV.Service.CoBA.Core
{
    /// <summary>
    /// Service commands between components and hosts. A component registers a command with its
    /// handler (IHandleService); InvokeService hands the command to that handler, or, when no
    /// component registered it, to the hosting presentation (BPIBaseExtension).
    /// </summary>
    public class ServiceManager : Singleton<ServiceManager>
    {
        /// <summary>
        /// Reply of a service command to its caller
        /// </summary>
        /// <param name="result">Result values</param>
        public delegate void ReplyCallback(Dictionary<string, string> result);

        private class Command
        {
            public string command;
            public string doxygen;
            public IHandleService handler;
        }

        private class Ready
        {
            public string command;
            public IServiceReady listener;
        }

        private readonly List<Command> listCommand = new List<Command>();
        private readonly List<Ready> listReady = new List<Ready>();

        private ServiceManager() { }

        /// <summary>
        /// Registers a command; the returned object unregisters it.
        /// </summary>
        public object RegisterCommand(string command, string doxygen, IHandleService handler)
        {
            Command item = new Command() { command = command, doxygen = doxygen, handler = handler };
            List<Ready> ready;
            lock (listCommand)
            {
                listCommand.Add(item);
            }
            lock (listReady)
            {
                ready = listReady.FindAll(r => r.command == command);
                listReady.RemoveAll(r => r.command == command);
            }
            foreach (var r in ready)
            {
                r.listener.OnServiceReady(command);
            }
            FSLogger.DebugC("RegisterCommand : {0}", command);
            return item;
        }

        public void UnregisterCommand(object command)
        {
            lock (listCommand)
            {
                listCommand.Remove(command as Command);
            }
        }

        public bool IsServiceReady(string command)
        {
            lock (listCommand)
            {
                if (listCommand.Exists(c => c.command == command))
                {
                    return true;
                }
            }
            return BPIFactory.GetExtInstance()?.IsServiceReady(command) ?? false;
        }

        /// <summary>
        /// The last component that registered the command receives it; without one the host is asked.
        /// </summary>
        public bool InvokeService(string command, Dictionary<string, string> values = null, ReplyCallback callback = null)
        {
            Command item;
            lock (listCommand)
            {
                item = listCommand.FindLast(c => c.command == command);
            }
            if (item != null)
            {
                item.handler.OnCommand(command, values, callback);
                return true;
            }
            FSLogger.DebugC("No component handles {0}: asking the host", command);
            return BPIFactory.GetExtInstance()?.InvokeService(command, values) ?? false;
        }

        /// <summary>
        /// The listener is told once, when the command is ready (at once if it is already).
        /// </summary>
        public object RegisterServiceReady(string command, IServiceReady listener)
        {
            Ready item = new Ready() { command = command, listener = listener };
            if (IsServiceReady(command))
            {
                listener.OnServiceReady(command);
                return item;
            }
            lock (listReady)
            {
                listReady.Add(item);
            }
            return item;
        }

        public void UnregisterServiceReady(string command, object registered)
        {
            lock (listReady)
            {
                listReady.Remove(registered as Ready);
            }
        }
    }
}
