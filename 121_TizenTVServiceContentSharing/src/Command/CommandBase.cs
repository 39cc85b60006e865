/*
 * Tracks one content-sharing request as a chainable command. Execute stamps the start time, and
 * OnRequestDone counts sub-request completions; once all have arrived, it hands the result to the
 * successor command and runs it. IsDone walks the successor chain, and IsExpired compares elapsed
 * time with the configured timeout, reporting a timeout through the same OnRequestDone path.
 * SendError and SendException build a failed RequestDoneEventArgs and feed it to OnRequestDone, so
 * failures reach the listener and successor as results do. Dispose clears the shared
 * CommandBasicInfo and disposes the successor chain, after which OnRequestDone and SendError
 * ignore input.
 */
using System;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ContentSharing.Provider;
using Tizen.TV.Service.ContentSharing.Resolver;

namespace Tizen.TV.Service.ContentSharing.Command
{
    class CommandBase : ICommand, IRequestCallback, IDisposable
    {
        /// <summary>
        /// Falls back to "LocalFullPath" whenever no CacheType has been assigned.
        /// </summary>
        protected string CacheTypeInfoKey { get { return CacheType ?? "LocalFullPath"; } }
        /// <summary>
        /// Timeout in milliseconds used when ConfigInfo.RequestTimeout is -1.
        /// </summary>
        private static readonly long MAX_LIFETIME = 30000;

        public Tizen.TV.Service.ContentSharing.Command.CommandBasicInfo Info { get; protected set; } = null;
        protected bool Done { get; set; } = false;
        public bool Expired { get; set; } = false;
        /// <summary>
        /// Controls whether OnRequestDone forwards results to Info.Listener. It starts true, but
        /// SetSuccessor overwrites it with false unless the caller passes true.
        /// </summary>
        protected bool SendEventFlag { get; set; } = true;
        protected string CacheType { get; set; } = null;
        protected bool ForceToStopAllSuccessor { get; set; } = false;

        protected bool IsExecuted { get; set; } = false;
        /// <summary>
        /// Unix time in milliseconds set by Execute. A value of 0 means not started, which
        /// IsExpired treats as never expired.
        /// </summary>
        protected long ExecutionTime { get; set; } = 0;

        /// <summary>
        /// Bit set of sub-request results still pending, created on the first callback of a
        /// multi-part request.
        /// </summary>
        protected int? subRequestBitmasking = null;
        protected ICommand Successor { get; set; } = null;
        protected Tizen.TV.Service.ContentSharing.Resolver.RequestDoneEventArgs PreResult { get; private set; } = null;

        private bool disposed = false;

        protected  CommandBase(CommandBasicInfo info) {
            Info = info;
        }

        ~CommandBase()
        {
            FSLogger.Info("[CoSS]");
            Dispose(false);
        }

        /// <summary>
        /// A command counts as done only when it and every command down its successor chain report
        /// done, unless ForceToStopAllSuccessor ends the check early with true.
        /// </summary>
        public bool IsDone()
        {
            if (ForceToStopAllSuccessor)
            {
                return true;
            }
            else if (Successor != null)
            {
                return Done && Successor.IsDone();
            }
            else
            {
                FSLogger.Info($"[CoSS] ....Done:[{Done}] - {ToString()}");
                return Done;
            }
        }

        /// <summary>
        /// Example: with RequestTimeout 5000 and ExecutionTime 5000 ms earlier, the command is not
        /// yet expired; at 5001 ms it expires.
        /// </summary>
        public bool IsExpired()
        {
            if (ExecutionTime == 0)
            {
                FSLogger.Info($"[CoSS] Not executed yet!: {ToString()}");
                return false;
            }

            long maxlifetime = (Info.ConfigInfo.RequestTimeout == -1) ? MAX_LIFETIME : Info.ConfigInfo.RequestTimeout;
            long passedTIme = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - ExecutionTime;
            bool result = passedTIme > maxlifetime;
            if (result)
            {
                FSLogger.Info($"[CoSS] ....Expired: {ToString()}");
                // The error is sent before Expired is set because SendError drops anything once
                // Expired is true.
                SendError(new ResponseInfo() { RequestID=Info.RequestInfo.ID, ErrorType = ErrorType.TimeOut });
                Expired = true;
            }
            return result;
        }

        /// <summary>
        /// Only one successor may be attached. A second call throws AlreadySetException, and a null
        /// successor throws ArgumentNullException.
        /// </summary>
        public void SetSuccessor(ICommand successor, bool sendEventFlag = false)
        {
            if (Successor != null)
            {
                throw new AlreadySetException("[CoSS] Successor is already set");
            }

            Successor = successor ?? throw new ArgumentNullException("[CoSS] successor is null");
            SendEventFlag = sendEventFlag;
        }

        public void PropagatePreResult(RequestDoneEventArgs preResult)
        {
            PreResult = preResult;
        }

        /// <summary>
        /// Only ActionType.Execute runs the base logic. Any other action returns true without
        /// marking the command executed or starting its timer, and a repeated Execute returns
        /// false.
        /// </summary>
        public virtual bool Execute(ActionType action)
        {
            switch (action)
            {
                case ActionType.Execute:
                    break;
                default:
                    return true;
            }

            if (IsExecuted)
            {
                FSLogger.Info($"[CoSS] Already Executed: {ToString()}");
                return false;
            }

            IsExecuted = true;
            FSLogger.Info($"[CoSS] Execute: {ToString()}");

            ExecutionTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            return true;
        }

        public virtual bool OnRequestDone(Tizen.TV.Service.ContentSharing.Resolver.RequestDoneEventArgs e, object userData)
        {
            if (Expired || disposed)
            {
                FSLogger.Error($"[CoSS] Already Expired:({Expired}) Disposed:({disposed})!");
                return false;
            }

            FSLogger.Info($"[CoSS] RequestID: {Info.RequestInfo.ID}");

            // Results carrying another request's ID are rejected with false and leave Done
            // unchanged.
            if (e.RequestID != Info.RequestInfo.ID)
            {
                FSLogger.Error($"[CoSS] Wrong Request ID: Org:[{Info.RequestInfo.ID}] Args:[{e.RequestID}]");
                return false;
            }

            if (e.TotalSubRequests > 1)
            {
                if (subRequestBitmasking == null)
                {
                    // Example: TotalSubRequests 3 gives mask 111. Each callback clears the lowest
                    // set bit (110, 100, 000), so the third callback makes the mask zero and Done
                    // true.
                    subRequestBitmasking = (int)(Math.Pow(2, e.TotalSubRequests) - 1);
                }
                subRequestBitmasking = subRequestBitmasking & (subRequestBitmasking - 1);
                FSLogger.Info($"[CoSS] Remains: {Convert.ToString(subRequestBitmasking.Value, 2)}");
            }
            // A single-part request finishes on its first accepted callback.
            Done = (e.TotalSubRequests <= 1 || subRequestBitmasking == 0);

            FSLogger.Info($"[CoSS] Done:{Done}");

            // send if has event
            if (SendEventFlag) {
                Info.Listener.OnRequestDone(e);
            }

            if (Successor == null)
            { // last one
                return true;
            }

            if (Successor.IsDone())
            { // already done
                return true;
            }

            // The successor receives this result through PropagatePreResult before Execute, so
            // PreResult is set when it starts. Partial results never start it, and every accepted
            // result returns true.
            if (Done)
            {
                FSLogger.Info("[CoSS] Successor: Execute next Command");
                Successor.PropagatePreResult(e);
                Successor.Execute(ActionType.Successor);
                return true;
            }

            return true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing true, this clears every CommandBasicInfo field, drops Info and disposes
        /// the successor chain. The finalizer path only sets the disposed flag, and repeated calls
        /// return after logging.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            FSLogger.Info($"[CoSS] {disposing} - {Info?.RequestInfo?.ID}");

            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                Info.Listener = null;
                Info.Provider = null;
                Info.SessionID = null;
                Info.RequestInfo = null;
                Info.ConfigInfo = null;
                Info.Sql = null;
                Info = null;
                Successor?.Dispose();
                Successor = null;
            }

            disposed = true;
        }

        public override string ToString()
        {
            // Uses null-conditional access because Info is null after Dispose, and the string is
            // logged from Dispose and error paths.
            return $"[{Info?.Sql?.Type}|{Info?.RequestInfo?.ID}] in Session:{Info?.SessionID}";
        }

        protected void SendError(ResponseInfo responseInfo)
        {
            if (Expired || disposed)
            {
                FSLogger.Error($"[CoSS] Already Expired:({Expired}) Disposed:({disposed})!");
                return;
            }

            FSLogger.Info("[CoSS]");
            Tizen.TV.Service.ContentSharing.Resolver.RequestDoneEventArgs e = new Tizen.TV.Service.ContentSharing.Resolver.RequestDoneEventArgs();

            try
            {
                // Maps the SQL type name to a RequestType, ignoring case. Names with no matching
                // member fall back to RequestType.None.
                e.EventType = (RequestType)Enum.Parse(typeof(RequestType), Info.Sql.Type.ToString(), true);
            }
            catch (Exception)
            {
                e.EventType = RequestType.None;
            }

            e.RequestID = Info.RequestInfo.ID;
            e.Result = false;
            e.ResponseInfo = responseInfo;
            // Routed through OnRequestDone so the failure updates Done, reaches the listener and
            // can start the successor like any other result.
            OnRequestDone(e, Info.RequestInfo);
        }

        /// <summary>
        /// Logs the exception and reports it as an ErrorType.Exception error carrying its full
        /// text.
        /// </summary>
        protected void SendException(ref Exception exception)
        {
            FSLogger.Error($"[CoSS] Exception: {exception}");
            SendError(new ResponseInfo() { RequestID= Info.RequestInfo.ID, ErrorType= ErrorType.Exception, ErrorMessage=exception.ToString()});
        }
    }
}
