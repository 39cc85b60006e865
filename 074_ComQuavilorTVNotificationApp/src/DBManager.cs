using System;
using System.Data;
using Mono.Data.Sqlite;

namespace Com.Quavilor.TV.NotificationApp
{
    /// <summary>
    /// CreateTable and Migration are called from this base constructor, so they run before the
    /// subclass constructor body and cannot rely on fields that body assigns.
    /// </summary>
    public abstract class DBManager : IDisposable
    {
        public SqliteConnection DbConnection { get; internal set; } = null;

        public string FileName { get; internal set; } = string.Empty;

        public int Version { get; internal set; } = 0;

        /// <summary>
        /// Counts RecoveryDB calls for the life of this instance; it is never reset.
        /// </summary>
        private int recoveryCount = 0;

        private const int MAX_RETRY_NUM = 10;

        /// <summary>
        /// A null or empty path throws; the default version 0 is what a newly created file gets
        /// stamped with.
        /// </summary>
        public DBManager(string path, int version = 0)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new Exception("invalid parameter.");
            }

            FileName = path;
            Version = version;

            NotiLogger.Info($"file name:{FileName}, version:{Version}");

            CheckDBValidation();
        }

        ~DBManager()
        {
            Dispose();
        }

        /// <summary>
        /// Opening a connection to a missing path makes SQLite create the file; the tables are then
        /// built and user_version is set to Version, so the migration check later sees the current
        /// number.
        /// </summary>
        private void CreateDB()
        {
            NotiLogger.Info("create db");
            DbConnection = new SqliteConnection($"URI=file:{FileName}");
            DbConnection.Open();
            CreateTable();
            SetUserVersion();
        }

        private void DisconnectDB()
        {
            NotiLogger.Info("disconnect db");
            if (DbConnection != null)
            {
                if (DbConnection.State == ConnectionState.Open)
                {
                    DbConnection.Close();
                }
                DbConnection.Dispose();
                DbConnection = null;
            }
        }

        /// <summary>
        /// Once more than MAX_RETRY_NUM (10) recoveries have run, the eleventh and later calls
        /// still delete the file but return without reconnecting, leaving DbConnection as it was.
        /// </summary>
        private void RecoveryDB()
        {
            recoveryCount++;
            NotiLogger.Error($"recovery db..{recoveryCount}");

            System.IO.File.Delete(FileName);
            if (recoveryCount > MAX_RETRY_NUM)
            {
                NotiLogger.Error($"failed to recovery");
                return;
            }

            DisconnectDB();
            CreateDB();
        }

        /// <summary>
        /// A connection is settled first (new file, rebuilt empty file, or an unopened connection
        /// to an existing file), then opened, checked and migrated; only a null connection at that
        /// point throws.
        /// </summary>
        private void CheckDBValidation()
        {
            if (!System.IO.File.Exists(FileName))
            {
                NotiLogger.Info($"file does not exist");
                CreateDB();
            }
            else
            {
                System.IO.FileInfo info = new System.IO.FileInfo(FileName);
                if (info.Length == 0)
                {
                    NotiLogger.Error($"file size is 0, need to recovery");

                    RecoveryDB();
                }
                else
                {
                    if (DbConnection == null)
                    {
                        NotiLogger.Info("connect db");
                        DbConnection = new SqliteConnection("Data Source=" + FileName);
                    }
                }
            }
            if (DbConnection == null)
            {
                throw new Exception("failed to connection");
            }

            try
            {
                if (DbConnection.State != ConnectionState.Open)
                {
                    NotiLogger.Info($"open db");
                    DbConnection.Open();
                }

                // integrity_check yields the single row "ok" on success; any other first row
                // rebuilds the file.
                using (SqliteCommand cmd = new SqliteCommand($"pragma integrity_check;", DbConnection))
                {
                    using (SqliteDataReader rdr = cmd.ExecuteReader())
                    {
                        if (rdr.Read())
                        {
                            if (rdr.GetString(0).Equals("ok"))
                            {
                                NotiLogger.Info("integrity checking success");
                            }
                            else
                            {
                                NotiLogger.Error("need to recovery");
                                RecoveryDB();
                            }
                        }
                    }
                }

                // get user_version
                int currentVersion = GetUserVersion();
                NotiLogger.Info($"old version:{currentVersion}, current version:{Version}");

                // Migration runs only when the stored version is exactly 1 and differs from
                // Version: stored 1 with Version 2 begins an exclusive transaction, sets
                // user_version to 2, runs Migration and commits; a stored 0 or 2 never migrates.
                if (currentVersion == 1 && (currentVersion != Version))
                {
                    NotiLogger.Error($"Migration is needed");

                    LockDB();
                    try
                    {
                        SetUserVersion();
                        Migration();
                        UnLockDB();
                    }
                    catch
                    {
                        // A rollback error is ignored and the original exception rethrown; a
                        // SqliteException then reaches the outer catch, while other exceptions
                        // leave the constructor.
                        try
                        {
                            using (SqliteCommand cmd = new SqliteCommand($"ROLLBACK", DbConnection))
                            {
                                cmd.ExecuteNonQuery();
                            }
                        }
                        catch (SqliteException)
                        {
                        }
                        throw;
                    }
                }
            }
            catch (SqliteException e)
            {
                NotiLogger.Error("message:" + e.Message);
                NotiLogger.Error("stack:" + e.StackTrace);
                NotiLogger.Error($"error code:{e.ErrorCode}");
                // Only NotADatabase and Corrupt rebuild the file; any other SQLite error is just
                // logged.
                if (e.ErrorCode == SQLiteErrorCode.NotADatabase ||
                    e.ErrorCode == SQLiteErrorCode.Corrupt)
                {
                    RecoveryDB();
                }
            }
        }

        public void SetUserVersion()
        {
            using (SqliteCommand cmd = new SqliteCommand($"pragma user_version = {Version}", DbConnection))
            {
                cmd.ExecuteNonQuery();
                NotiLogger.Info($"set user_version:{Version}");
            }
        }

        public int GetUserVersion()
        {
            using (SqliteCommand cmd = new SqliteCommand($"pragma user_version", DbConnection))
            {
                using (SqliteDataReader rdr = cmd.ExecuteReader())
                {
                    if (rdr.Read())
                    {
                        return rdr.GetInt32(0);
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// BEGIN EXCLUSIVE opens a transaction on this connection, so each LockDB must be followed
        /// by UnLockDB or a rollback.
        /// </summary>
        public void LockDB()
        {
            using (SqliteCommand cmd = new SqliteCommand($"BEGIN EXCLUSIVE", DbConnection))
            {
                cmd.ExecuteNonQuery();
                NotiLogger.Info("lock db");
            }
        }

        public void UnLockDB()
        {
            using(SqliteCommand cmd = new SqliteCommand($"COMMIT", DbConnection))
            {
                cmd.ExecuteNonQuery();
                NotiLogger.Info("unlock db");
            }
        }

        public void Dispose()
        {
            DisconnectDB();
        }

        protected abstract void CreateTable();

        protected abstract void Migration();
    }
}
