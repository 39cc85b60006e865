using Mono.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace Tizen.TV.Service.CoBA.Common
{
    public partial class ControlDB
    {
        /// <summary>
        /// To create a new file DB.
        /// </summary>
        private void CreateNewDB ()
        {
            // To delete old DB if exist.
            FileInfo info = new FileInfo (DBPath.Path);
            // A damaged or empty file is removed first so that opening it creates a new database
            // instead of reopening the same bad file.
            if (info.Exists) {
                info.Delete ();
            }

            // The return value is not checked, so if both attempts fail the connection stays null
            // and later calls fail inside their own error handling.
            OpenDB (2);
        }

        /// <summary>
        /// Open DB, 2 chances.
        /// </summary>
        /// <param name="tryNum">Try time</param>
        /// <returns>If open DB successfully, return true.
        /// Oherwise return false.</returns>
        private bool OpenDB (int tryNum = 2)
        {
            // Each attempt builds a new connection; a failed attempt leaves connection as null.
            while (tryNum > 0) {
                tryNum--;
                try {
                    SqliteConnectionStringBuilder connectStrBuilder = new SqliteConnectionStringBuilder () {
                        DataSource = DBPath.Path
                    };
                    connection =
                        new SqliteConnection (connectStrBuilder.ConnectionString);
                    connection.Open ();
                    return true;
                } catch (Exception) {
                    FSLogger.Error (string.Format ("try : {0} connection fail", tryNum));
                    connection = null;
                }
            }

            // Both branches return false, and the connection is always null when the loop runs out
            // of attempts.
            if (connection == null) {
                FSLogger.Exception (new Exception ("DB Open Fail"));
                return false;
            } else {
                return false;
            }
        }

        /// <summary>
        /// To open opened DB, with verification.
        /// 1. Check If the file exists.
        /// 2. Check If the file is not empty.
        /// 3. Check If the DB check is normal.
        /// </summary>
        /// <returns>If open DB successfully, return true.
        /// Oherwise return false.</returns>
        private bool OpenDBWithVerification ()
        {
            // 1. Check If the file is exist.
            if (!File.Exists (DBPath.Path)) {
                FSLogger.Error ("DB Validation step.1 : File existance checking Failed");
                return false;
            }

            // 2. Check If the file is not empty.
            if (!(new FileInfo (DBPath.Path).Length > 0)) {
                FSLogger.Error ("DB Validation step.2 : File size 0 checking Failed");
                return false;
            }

            // 3. Check If the DB check is normal.
            if (!CheckDBIntegrity ()) {
                FSLogger.Error ("DB Validation step.3 : DB Integrity checking Failed");
                return false;
            }

            return true;
        }

        /// <summary>
        /// To check DB integrity.
        /// </summary>
        /// <returns>DB integrity with data.</returns>
        private bool CheckDBIntegrity ()
        {
            string commandText = "PRAGMA integrity_check;";
            try {
                // This is the connection the instance keeps and uses afterwards; if the open
                // fails, the command below throws and the method returns false.
                OpenDB (1);
                using (new CheckTime ("CheckDBIntegrity")) {
                    using (IDbCommand cmd = new SqliteCommand (commandText, connection)) {
                        using (IDataReader reader = cmd.ExecuteReader ()) {
                            while (reader.Read ()) {
                                if (reader[0]?.ToString () != "ok")
                                    return false;
                            }
                        }
                    }
                }
            } catch (Exception) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// To check whether one table exists in DB.
        /// </summary>
        /// <param name="tableName">Table name.</param>
        /// <returns>If true means correct.</returns>
        private bool CheckTableImpl (string tableName)
        {
            string commandText =
                "SELECT name FROM sqlite_master WHERE type='table' AND name = @tableName;";
            using (new CheckTime ("CheckDBIntegrity : " + tableName)) {
                using (IDbCommand cmd = new SqliteCommand (commandText, connection)) {
                    AddParameters (cmd, new Dictionary<string, string> {
                        { "@tableName", tableName }
                    });
                    using (IDataReader reader = cmd.ExecuteReader ()) {
                        // A table that does not exist produces no rows, so false is returned
                        // before any row is read.
                        if (!((SqliteDataReader)reader).HasRows) {
                            FSLogger.Error ("DB Validation step.5 : Table " + tableName +
                                            " checking Failed, has no rows");
                            return false;
                        }
                        while (reader.Read ()) {
                            if (reader[0]?.ToString ().Equals (tableName) == false) {
                                FSLogger.Error ("DB Validation step.5 : Table " + tableName +
                                                "checking Failed, table name not match");
                                return false;
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// To bind the given values to the command.
        /// </summary>
        /// <param name="cmd">DB command.</param>
        /// <param name="parameters">Parameter names with their values.</param>
        private static void AddParameters (IDbCommand cmd, Dictionary<string, string> parameters)
        {
            if (parameters == null) {
                return;
            }
            foreach (KeyValuePair<string, string> item in parameters) {
                IDbDataParameter param = cmd.CreateParameter ();
                param.ParameterName = item.Key;
                // A null value is bound as DBNull, because ADO.NET does not accept a null
                // parameter value.
                param.Value = (object)item.Value ?? DBNull.Value;
                cmd.Parameters.Add (param);
            }
        }

        /// <summary>
        /// To query from the DB.
        /// </summary>
        /// <param name="command">DB SQLite instruction.</param>
        /// <param name="parameters">Values bound to the instruction.</param>
        /// <returns>If query something is not null and exist in DB.
        /// The data will return.
        /// Otherwise null will be return.
        /// </returns>
        private List<Dictionary<string, string>> GetDB (string command,
                                                        Dictionary<string, string> parameters = null)
        {
            List<Dictionary<string, string>> dicList =
                new List<Dictionary<string, string>> ();
            try {
                // Only the first 100 characters of the SQL go into the timing label, to keep log
                // lines short.
                int length = command.Length > 100 ? 100 : command.Length;
                using (CheckTime ct = new CheckTime ("GetDB : " +
                                                     command.Substring (0, length))) {
                    // The lock serialises use of the shared connection among the GetDB and
                    // ExcuteDB calls; ct.Check records how long the wait for the lock took.
                    lock (dblock) {
                        ct.Check ();
                        using (IDbCommand cmd = new SqliteCommand (command, connection)) {
                            AddParameters (cmd, parameters);
                            using (IDataReader reader = cmd.ExecuteReader ()) {
                                while (reader.Read ()) {
                                    Dictionary<string, string> dic =
                                        new Dictionary<string, string> ();
                                    for (int i = 0; i < reader.FieldCount; i++) {
                                        // Each column is read as its stored value and converted
                                        // to text; a NULL column is stored as null.
                                        dic.Add (reader.GetName (i), reader.IsDBNull (i) ? null :
                                                 Convert.ToString (reader.GetValue (i),
                                                                   global::System.Globalization.CultureInfo.InvariantCulture));
                                    }
                                    dicList.Add (dic);
                                }
                            }
                        }
                    }
                }
            } catch (Exception e) {
                FSLogger.Debug ("commandText: " + command);
                FSLogger.Debug (e.ToString ());
                return null;
            }

            return dicList;
        }

        /// <summary>
        /// To excute one DB instruction.
        /// </summary>
        /// <param name="command">SQLite DB instruction.</param>
        /// <param name="parameters">Values bound to the instruction.</param>
        private void ExcuteDB (string command, Dictionary<string, string> parameters = null)
        {
            try {
                int length = command.Length > 100 ? 100 : command.Length;
                using (CheckTime ct = new CheckTime ("ExcuteDB: " +
                                                     command.Substring (0, length))) {
                    lock (dblock) {
                        ct.Check ();
                        using (IDbCommand cmd = new SqliteCommand (command, connection)) {
                            AddParameters (cmd, parameters);
                            // The number of affected rows is only logged and is not returned to
                            // the caller.
                            int nUpdate = cmd.ExecuteNonQuery ();
                            FSLogger.Debug (string.Format ("nUpdate: {0}", nUpdate));
                        }
                    }
                }
            } catch (Exception e) {
                FSLogger.Debug ("commandText: " + command);
                // Errors are swallowed here, so callers such as InsertDB and DeleteDB never learn
                // that a statement failed; inside ExecuteMulti they are rethrown so the batch is
                // rolled back.
                FSLogger.Error (e.ToString ());
                if (inMulti) {
                    throw;
                }
            }
        }
    }
}
