/*
 * Classifies SQLite result codes into reset, disable, missing-table and retry groups, and acts on
 * them for the database layer. Callers retry an operation by passing each caught SQLiteException
 * to RetryDBException with a zero-based attempt count, and pausing with RetrySleep between
 * attempts. RetryDBException rethrows as this type once attempts run out or the code can't be
 * cured by retrying. HandleDBException then picks one outcome: delete the database files and exit
 * the process, or report through its out flag that database work should stop.
 */
using System;
using System.IO;
using System.Threading;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.Common;
using static Tizen.TV.Service.CoBA.Common.FSLogger;
using Application = Tizen.Applications.Application;
using File = System.IO.File;
using SQLite;

using Result = SQLite.SQLite3.Result;

namespace Tizen.Tv.App.CoBA.ViewDB
{
    /// <summary>
    /// SQLiteException subclass whose instances are made only through New or RetryDBException, so
    /// the result code and message always come from SQLite.
    /// </summary>
    internal class BusinessDBException : SQLiteException
    {
        protected BusinessDBException(Result r, string message) : base(r, message) { }

        public static BusinessDBException New(Result r, string message)
        {
            return new BusinessDBException(r, message);
        }

        /**
         * BusinessDBException
         */
        public static bool IsDBResetException(Result exceptionType)
        {
            // Codes outside the listed cases fall through the switch and leave the flag false.
            bool dbResetFlag = false;
            switch (exceptionType)
            {
                case Result.Corrupt:            // DB Corrupted
                case Result.SchemaChngd:        // Schema Changed
                case Result.Mismatch:           // Data Type Mismatch
                case Result.NotImplementedLFS:  // Large File Support Unavailable
                case Result.NonDBFile:          // Not a Database File

                    dbResetFlag = true;
                    break;
            }

            return dbResetFlag;
        }
        public bool IsDBResetException()
        {
            return IsDBResetException(Result);
        }

        /// <summary>
        /// Deletes the main database file and its journal, then exits the current application even
        /// if a delete throws. A null Application.Current skips both the log name and the exit.
        /// </summary>
        private void DBReset()
        {
            try
            {
                // The journal path is built from a separate directory constant, not from
                // CCDB.PATH.
                var journalPath = DB.PATH_SHARED_TRUSTED + "/sqlite.db-journal";
                ErrorC("[BusinessDB Exception] Delete DB Files: %s1, %s2", CCDB.PATH, journalPath);

                File.Delete(CCDB.PATH);
                File.Delete(journalPath);
            }
            catch (Exception exception)
            {
                FSLogger.Exception(exception);
            }
            finally
            {
                ErrorC("[BusinessDB Exception] %s1 process will be restarted", Application.Current?.Name);

                Application.Current?.Exit();
            }
        }

        /**
         * BusinessDBException
         */
        public static bool IsDBDisableException(Result exceptionType)
        {
            // Only Result.Full disables further database work; every other code returns false.
            bool dbDisableFlags = false;
            switch(exceptionType)
            {
                case Result.Full:       // DB Size Overflow

                    dbDisableFlags = true;
                    break;
            }

            return dbDisableFlags;
        }
        public bool IsDBDisableException()
        {
            return IsDBDisableException(Result);
        }

        /**
         * BusinessDBException
         */
        public static bool IsInvalidTableException(Result exceptionType, string Message)
        {
            // Result.Error is also a retry code, so a missing table matches here and in
            // IsRetryException.
            bool invalidTableFlag = false;
            switch(exceptionType)
            {
                case Result.Error:      // SQL Error or Missing Database

                    // Message must be non-null when the code is Error, since Contains is called on
                    // it directly.
                    if(true == Message.Contains("no such table"))
                    {
                        invalidTableFlag = true;
                    }
                    break;
            }

            return invalidTableFlag;
        }
        public bool IsInvalidTableException()
        {
            return IsInvalidTableException(Result, Message);
        }
        /// <summary>
        /// Takes the text after the last space, so "no such table: Orders" yields "Orders". With no
        /// space, LastIndexOf returns -1 and the whole message is returned.
        /// </summary>
        public static string GetTableName(string exceptionMessage)
        {
            if (null == exceptionMessage || true == string.IsNullOrEmpty(exceptionMessage)) return null;

            int lastIndex = exceptionMessage.LastIndexOf(' ');
            var tableName = exceptionMessage.Substring(lastIndex + 1);
            ErrorC("[BusinessDB Exception] Get TableName: %s1 => %s2 (%d1 / %d2)", lastIndex, exceptionMessage.Length, exceptionMessage, tableName);

            return tableName.Trim();
        }
        private void CreateTable()
        {
            ErrorC("[BusinessDB Exception] Create Table: %s1", CCDB.PATH);
        }

        /**
         * BusinessDBException
         */
        public static bool IsRetryException(Result exceptionType)
        {
            // Codes not listed, such as Corrupt, Full or Row, keep the flag false, so reset and
            // disable codes never count as retryable.
            bool retryDBFlag = false;
            switch(exceptionType)
            {
                case Result.Error:          // SQL error or Missing Database, Error Reason
                case Result.Internal:       // Internal Logic Error
                case Result.Perm:           // Access Permission
                case Result.Abort:          // Callback Routine Requested
                case Result.Busy:           // Callback Routine requested BUSY
                case Result.Locked:         // Shard Cache Lock
                case Result.NoMem:          // Out of Memory
                case Result.ReadOnly:       // Read Only Mode
                case Result.Interrupt:      // Includded SQL Interrupt
                case Result.IOError:        // Input/Output Error
                case Result.NotFound:       // Unknown Opcode Error
                case Result.CannotOpen:     // CantOpen Error
                case Result.LockErr:        // Lock Protocol Error
                case Result.Empty:          // Empty DB
                case Result.TooBig:         // Too Big Error (TBD Resource Size)
                case Result.Constraint:     // Constraint Violation
                case Result.Misuse:         // Library Misuse
                case Result.AccessDenied:   // Authorization Denied
                case Result.Format:         // Format Error
                case Result.Range:          // Bind Range Error
                case Result.Notice:
                case Result.Warning:
                    retryDBFlag = true;
                    break;

                case Result.Done:
                    retryDBFlag = false;
                    break;

                case Result.OK:
                    retryDBFlag = false;
                    break;
            }

            return retryDBFlag;
        }
        public bool IsRetryException()
        {
            return IsRetryException(Result);
        }

        /// <summary>
        /// count is zero-based: with totalCount 3, counts 0 and 1 give false and count 2 gives
        /// true, marking the last allowed attempt.
        /// </summary>
        public static bool IsRetryDone(in int count, in int totalCount)
        {
            return (count + 1 == totalCount);
        }

        /// <summary>
        /// Logs the failure, then checks the groups in a fixed order: reset first, then disable,
        /// then missing table. Only the disable branch sets dbDisableFlag to true; the reset branch
        /// ends in an application exit.
        /// </summary>
        public void HandleDBException(out bool dbDisableFlag)
        {
            ErrorC("[BusinessDB Exception] %s1(%d1): %s2", (int)Result, GetEnumName(Result), Message);

            FSLogger.Exception(this);

            dbDisableFlag = false;
            if (true == IsDBResetException())
            {
                DBReset();
            }
            else if(true == IsDBDisableException())
            {
                ErrorC("[BusinessDB Exception] DB Operations will be disabled of %s1 process", Application.Current?.Name);

                dbDisableFlag = true;
            }
            else if (true == IsInvalidTableException())
            {
                CreateTable();
            }
            else if (false == IsDBResetException())
            {
                DBReset();
            }

        }
        /// <summary>
        /// Returns normally when the caller may try again. Example: Busy with count 0 and
        /// totalCount 3 returns, while Busy with count 2, or Corrupt at any count, throws.
        /// </summary>
        public static void RetryDBException(in SQLiteException dbex, in int count, in int totalCount)
        {
            ErrorC("[BusinessDB Exception][Retry(%d1 / %d2)] %s1(%d3): %s2", count + 1, totalCount, (int)dbex.Result, GetEnumName(dbex.Result), dbex.Message);

            if (true == IsRetryDone(in count, in totalCount) ||    // Retry Count Exceed
                true == IsDBResetException(dbex.Result) ||  // Reset Exception
                true == IsDBDisableException(dbex.Result))  // Operation Disable
            {
                // The new exception keeps the original code and message, so HandleDBException can
                // classify it later.
                throw new BusinessDBException(dbex.Result, dbex.Message);
            }
        }
        /// <summary>
        /// Waits a fixed 500 ms only when the flag is true and returns the flag unchanged, so a
        /// false flag returns at once.
        /// </summary>
        public static bool RetrySleep(in bool dbExceptionFlag, in int count, in int totalCount)
        {
            if (true == dbExceptionFlag)
            {
                int ms = 500;
                ErrorC("[BusinessDB Exception][Retry(%d1 / %d2)] Waiting...%d3 ms", count + 1, totalCount, ms);
                Thread.Sleep(ms);
            }

            return dbExceptionFlag;
        }
    }
}
