/*
 * Wraps one SQLite connection to the CCDB.PATH file and opens a transaction as soon as it is
 * constructed. Callers run statements through Handle() and record the outcome with
 * UpdateTransactionStatus. Dispose then commits only if the last recorded status is OK or Done,
 * and otherwise rolls back. Because the status starts as Busy, a handler disposed without any
 * status update always rolls back. Wrapping it in a using block ties commit or rollback to the end
 * of that block.
 */
using SQLite;

namespace Tizen.TV.Service.CoBA.Common
{
    using System = global::System;
    public class ControlDBHandler : System.IDisposable
    {
        private SQLiteConnection conn;
        private long time;
        /// <summary>
        /// Both constructors set this to Busy. Without a later call reporting OK or Done, Dispose
        /// takes the rollback path.
        /// </summary>
        private SQLite3.Result transactionStatus;

        /// <summary>
        /// Seconds SQLite waits on a locked database before giving up. The parameterless
        /// constructor uses this value.
        /// </summary>
        private static double defaultTimeout = 5.0;

        public ControlDBHandler()
        {
            FSLogger.Info("[START] {0}, default timeout({1})", CCDB.PATH, defaultTimeout);
            time = FSLogger.CurrentTime();
            transactionStatus = SQLite3.Result.Busy;
            ConnectDB(defaultTimeout);
        }

        public ControlDBHandler(double timeout)
        {
            FSLogger.Info("[START] {0}, timeout({1})", CCDB.PATH, timeout);
            time = FSLogger.CurrentTime();
            transactionStatus = SQLite3.Result.Busy;
            ConnectDB(timeout);
        }

        public bool IsTransaction()
        {
            return conn?.IsInTransaction ?? false;
        }

        public void UpdateTransactionStatus(SQLite3.Result status)
        {
            transactionStatus = status;
        }

        public void RollbackTransaction()
        {
            conn.Rollback();
        }

        private void ConnectDB(double timeout)
        {
            conn = new SQLiteConnection(CCDB.PATH, true);
            // A positive cache_size is a page count, so this connection keeps at most 20 pages in
            // its page cache.
            conn.Execute("PRAGMA cache_size=20");
            conn.BusyTimeout = System.TimeSpan.FromSeconds(timeout);
            // Because the transaction starts here, every statement run through Handle() belongs to
            // it until Dispose commits or rolls back.
            conn.BeginTransaction();

            FSLogger.Info("Transaction({0}), Timeout({1} / {2})", conn.IsInTransaction ? "T" : "F", conn.BusyTimeout.Seconds, conn.BusyTimeout.TotalSeconds);
        }

        public void Dispose()
        {
            // Only OK and Done commit. Busy, the starting value, and any other result roll back.
            if (transactionStatus == SQLite3.Result.OK || transactionStatus == SQLite3.Result.Done)
            {
                FSLogger.Info("Transaction Commit: Time({0}), Transaction Result({1})", FSLogger.CurrentTime() - time, FSLogger.GetEnumName(transactionStatus));
                //모든 결과 확정
                conn.Commit();
            }
            else
            {
                FSLogger.Info("Transaction Rollback: Time({0}), Transaction Result({1})", FSLogger.CurrentTime() - time, FSLogger.GetEnumName(transactionStatus));
                //취소
                conn.Rollback();
            }

            conn.Dispose();
            FSLogger.Info("[END] Transaction({0}), Timeout({1} / {2}), {3}", conn.IsInTransaction ? "T" : "F", conn.BusyTimeout.Seconds, conn.BusyTimeout.TotalSeconds, CCDB.PATH);
            // After this, IsTransaction reports false, because of its null check.
            conn = null;
        }

        /// <summary>
        /// Returns the live connection owned by this handler. Dispose closes it.
        /// </summary>
        public SQLiteConnection Handle()
        {
            return conn;
        }
    }
}
