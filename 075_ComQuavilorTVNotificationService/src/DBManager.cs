using System;
using System.Data.Common;
using System.IO;
using System.Threading;

using Mono.Data.Sqlite;

namespace Com.Quavilor.TV.NotificationServiceApp
{
    /// <summary>
    /// Base class for DBManager
    /// </summary>
    public abstract class DBManager : IDisposable
    {
        /// <summary>
        /// Max retry DB count to connect db
        /// </summary>
        private const int MAX_RETRYDB_COUNT = 4;

        /// <summary>
        /// Max retry count to recovery DB
        /// </summary>
        private const int MAX_RETRY_NUM = 10;

        /// <summary>
        /// Timer for retry to connect db
        /// </summary>
        private Timer retryDBTimer = null;

        /// <summary>
        /// Retry db count
        /// </summary>
        private int retryDBCount = 0;

        /// <summary>
        /// Recovery db count
        /// </summary>
        private int recoveryCount = 0;

        /// <summary>
        /// Gets or sets database connection object
        /// </summary>
        public SqliteConnection DbConnection { get; internal set; } = null;

        /// <summary>
        /// Gets or sets database file name(.db)
        /// </summary>
        public string FileName { get; internal set; } = string.Empty;

        /// <summary>
        /// Gets or sets database version
        /// </summary>
        public int Version { get; internal set; } = 0;

        /// <summary>
        /// Initializes a new instance of the DBManager class
        /// </summary>
        /// <param name="path">
        /// The file path
        /// </param>
        /// <param name="version">
        /// The version
        /// </param>
        public DBManager(string path, int version = 0)
        {
            // A null or empty path is rejected before any file access.
            if (string.IsNullOrEmpty(path))
            {
                throw new Exception("invalid parameter");
            }

            FileName = path;
            Version = version;

            ComUtil.LOGI(string.Format("file name:{0}, version:{1}", FileName, Version));
            // This runs from the base constructor, so the abstract table methods run before the
            // derived constructor body, when its own fields are not yet assigned.
            CheckDBValidation();
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="DBManager"/> class.
        /// </summary>
        ~DBManager()
        {
            // Dispose nulls what it releases, so a second call finds nothing left to do.
            Dispose();
        }

        /// <summary>
        /// Creates Table
        /// </summary>
        protected abstract void CreateTable();

        /// <summary>
        /// This function checks the db's version and checksum in order to recovery the db
        /// </summary>
        protected abstract void VerifyTable();

        /// <summary>
        /// Migrates from previous ver.
        /// </summary>
        protected abstract void Migration();

        /// <summary>
        /// Creates DB
        /// </summary>
        private void CreateDB()
        {
            ComUtil.LOGI("create db");

            try
            {
                DbConnection = new SqliteConnection("URI=file:" + FileName);
                DbConnection.Open();
                CreateTable();

                /// for migration
                SetUserVersion();
            }
            catch (SqliteException e)
            {
                ComUtil.LOGE(e.Message);
                // A null DbConnection is the signal CheckDBValidation uses to start the retry
                // timer.
                DisconnectDB();
            }
        }

        /// <summary>
        ///  Disconnects DB
        /// </summary>
        private void DisconnectDB()
        {
            ComUtil.LOGI("disconnect db");
            if (DbConnection != null)
            {
                if (System.Data.ConnectionState.Open == DbConnection.State)
                {
                    DbConnection.Close();
                }
                DbConnection.Dispose();
                DbConnection = null;
            }
        }

        /// <summary>
        /// Recovers DB
        /// </summary>
        private void RecoveryDB()
        {
            recoveryCount++;

            ComUtil.LOGE(string.Format("recovery db...{0}", recoveryCount));
            try
            {
                // Delete failures are logged and recovery goes on regardless.
                File.Delete(FileName);
            }
            catch (ArgumentException e)
            {
                ComUtil.LOGE(e.Message);
            }
            catch (IOException e)
            {
                ComUtil.LOGE(e.Message);
            }
            catch (System.Security.SecurityException e)
            {
                ComUtil.LOGE(e.Message);
            }
            catch (UnauthorizedAccessException e)
            {
                ComUtil.LOGE(e.Message);
            }
            catch (NotSupportedException e)
            {
                ComUtil.LOGE(e.Message);
            }

            // The file is deleted on every call. From the 11th call on, no new database is
            // created, because recoveryCount is never reset.
            if (recoveryCount > MAX_RETRY_NUM)
            {
                ComUtil.LOGE("failed to recovery");
                return;
            }

            // The old connection is closed before the file is recreated under the same name.
            DisconnectDB();
            CreateDB();
        }

        /// <summary>
        /// Retry DB timer callback
        /// </summary>
        /// <param name="state">send or post callback state</param>
        private void RetryDBTimerCb(System.Object state)
        {
            // The timer ticks on its own thread, so the work is posted to
            // NotificationServiceApp.currentContext before it touches the counters or
            // DbConnection.
            NotificationServiceApp.currentContext.Post((param) =>
            {
                // The count is raised before the check, so ticks 1 to 4 may retry and tick 5 stops
                // the timer. Ticks after a success still count up but do nothing.
                if (++retryDBCount > MAX_RETRYDB_COUNT)
                {
                    ComUtil.LOGI("retryDBTimer dispose.");
                    retryDBTimer?.Dispose();
                    retryDBTimer = null;
                    return;
                }

                /// if retry is succeed, do needed jobs
                if (null == DbConnection)
                {
                    ComUtil.LOGI(string.Format("Retry DB...{0}", retryDBCount));

                    CreateDB();
                    if (DbConnection != null)
                    {
                        // This is called only after a timer retry succeeds, never after the
                        // constructor's first attempt.
                        OnRetrySuccess();
                    }
                }
            }, null);
        }

        /// <summary>
        /// This method is called when retry to DB is succeed.
        /// </summary>
        protected virtual void OnRetrySuccess()
        {

        }

        /// <summary>
        /// Checks that the db file is valid or not.
        /// If it's not valid(i.e. file size is zero), recovery the DB file.
        /// </summary>
        private void CheckDBValidation()
        {
            /// before open db, should check out the existence of db file
            if (!File.Exists(FileName))
            {
                ComUtil.LOGI("file does not exist");
                CreateDB();
            }
            else
            {
                /// check the file integrity
                FileInfo fi = new FileInfo(FileName);
                // A zero-length file is treated as broken, then deleted and rebuilt.
                if (fi.Length == 0)
                {
                    ComUtil.LOGE("file size is 0, need to recovery");
                    RecoveryDB();
                }
                else
                {
                    if (null == DbConnection)
                    {
                        ComUtil.LOGI("connect db");
                        // An existing non-empty file only gets a connection object here. It is
                        // opened further down.
                        DbConnection = new SqliteConnection("Data Source=" + FileName);
                    }
                }
            }

            // The connection is null only when CreateDB failed or recovery stopped at its limit.
            if (DbConnection == null)
            {
                /// start retry thread
                if (retryDBTimer != null)
                {
                    // Any earlier timer is dropped so that only one retry sequence runs, and its
                    // count starts again from zero.
                    retryDBTimer.Dispose();
                }
                retryDBCount = 0;
                retryDBTimer = new Timer(new TimerCallback(RetryDBTimerCb));
                // The first retry comes after 1000 ms and the next ones follow every 1000 ms.
                retryDBTimer.Change(1000, 1000);

                ComUtil.LOGI("failed to connect DB, retry...");
            }
            else
            {
                try
                {
                    if (DbConnection.State != System.Data.ConnectionState.Open)
                    {
                        ComUtil.LOGI("open db");
                        DbConnection.Open();
                    }

                    /// check integrity
                    VerifyTable();
                    string checkSql = "pragma integrity_check;";
                    using (SqliteCommand cmd = new SqliteCommand(checkSql, DbConnection))
                    {
                        using (SqliteDataReader reader = cmd.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                if (reader.GetString(0).Equals("ok"))
                                {
                                    ComUtil.LOGI("integrity checking success");
                                }
                                else
                                {
                                    ComUtil.LOGE("need to recovery");
                                    // RecoveryDB replaces DbConnection, so the version read below
                                    // uses the rebuilt database. That database already carries
                                    // Version, so it is not migrated.
                                    RecoveryDB();
                                }
                            }
                        }
                    }

                    int version = GetUserVersion();

                    ComUtil.LOGI(string.Format("old version:{0}, current version:{1}", version, Version));
                    // Migration runs only when the stored user_version is exactly 1 and differs
                    // from Version. For example, stored 1 and Version 2 migrates, while stored 0,
                    // 3 or -1 skips it.
                    if (version == 1 && version != Version)
                    {
                        ComUtil.LOGE("need to do migration");
                        // The version update and Migration share one exclusive transaction, so the
                        // COMMIT in UnLockDB writes them together.
                        LockDB();
                        try
                        {
                            SetUserVersion();
                            Migration();
                        }
                        catch
                        {
                            RollbackDB();
                            throw;
                        }
                        UnLockDB();
                    }
                }
                catch (SqliteException e)
                {
                    ComUtil.LOGE("message:" + e.Message);
                    ComUtil.LOGE("stack:" + e.StackTrace);
                    ComUtil.LOGE(string.Format("error code:{0}", e.ErrorCode));

                    /// recovery in case of not a database || corrupted database
                    if (e.ErrorCode == SQLiteErrorCode.NotADatabase || e.ErrorCode == SQLiteErrorCode.Corrupt)
                    {
                        RecoveryDB();
                    }
                }
            }
        }

        /// <summary>
        /// Sets user version
        /// </summary>
        public void SetUserVersion()
        {
            try
            {
                // Version is an int, so only digits are formatted into the statement.
                using (SqliteCommand cmd = new SqliteCommand(string.Format("pragma user_version = {0}", Version), DbConnection))
                {
                    cmd.ExecuteNonQuery();
                    ComUtil.LOGI(string.Format("set user_version:{0}", Version));
                }
            }
            catch (SqliteException e)
            {
                ComUtil.LOGE(e.Message);
            }
        }

        /// <summary>
        /// Gets user version
        /// </summary>
        /// <returns>
        /// Return user version.
        /// </returns>
        public int GetUserVersion()
        {
            try
            {
                using (SqliteCommand cmd = new SqliteCommand("pragma user_version", DbConnection))
                {
                    using (SqliteDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            return reader.GetInt32(0);
                        }
                    }
                }
            }
            catch (SqliteException e)
            {
                ComUtil.LOGE(e.Message);
            }

            // -1 means no row or an error, and it never starts a migration.
            return -1;
        }

        /// <summary>
        /// Lock DB for migration
        /// </summary>
        public void LockDB()
        {
            try
            {
                using (SqliteCommand cmd = new SqliteCommand("BEGIN EXCLUSIVE", DbConnection))
                {
                    cmd.ExecuteNonQuery();
                    ComUtil.LOGI("lock db");
                }
            }
            catch (SqliteException e)
            {
                ComUtil.LOGE(e.Message);
            }
        }

        /// <summary>
        /// Unlock DB after migration
        /// </summary>
        public void UnLockDB()
        {
            try
            {
                using (SqliteCommand cmd = new SqliteCommand("COMMIT", DbConnection))
                {
                    cmd.ExecuteNonQuery();
                    ComUtil.LOGI("unlock db");
                }
            }
            catch (SqliteException e)
            {
                ComUtil.LOGE(e.Message);
            }
        }

        /// <summary>
        /// Roll back the migration transaction
        /// </summary>
        private void RollbackDB()
        {
            try
            {
                using (SqliteCommand cmd = new SqliteCommand("ROLLBACK", DbConnection))
                {
                    cmd.ExecuteNonQuery();
                    ComUtil.LOGI("rollback db");
                }
            }
            catch (SqliteException e)
            {
                ComUtil.LOGE(e.Message);
            }
        }

        /// <summary>
        /// Check if specific table exist.
        /// </summary>
        /// <param name="table">Table name</param>
        /// <returns>Return exist</returns>
        public bool IsExistTable(string table)
        {
            int count = 0;
            try
            {
                string SelectCountSql = "SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name = @name";
                using (SqliteCommand cmd = new SqliteCommand(SelectCountSql, DbConnection))
                {
                    // A null name is bound as DBNull. It matches no row, so the result is false.
                    cmd.Parameters.AddWithValue("@name", (object)table ?? DBNull.Value);
                    count = Convert.ToInt32(cmd.ExecuteScalar());
                }
            }
            catch (SqliteException e)
            {
                ComUtil.LOGE(e.Message);
            }

            // An error leaves count at 0, so the result is false.
            return count > 0 ? true : false;
        }

        /// <summary>
        /// Release the object
        /// </summary>
        public void Dispose()
        {
            if (retryDBTimer != null)
            {
                retryDBTimer.Dispose();
                retryDBTimer = null;
            }
            DisconnectDB();
        }
    }
}
