/*
 * Keeps one SQLite database file at DBPath.Path behind a singleton that opens it, validates it and
 * runs all table reads and writes on a single shared connection. On construction the file must
 * exist, be non-empty and pass SQLite's integrity check. If any check fails, the file is deleted
 * and a fresh connection is opened on the same path. Public methods build SQL text from table and
 * column names and hand it to ExcuteDB for writes or GetDB for reads; both hold one lock object
 * while a command runs and bind values as named parameters, except InsertDB, which writes quoted
 * values into the text. ExecuteMulti runs a list of request dictionaries in one transaction and
 * sets a per-thread flag so that ExcuteDB rethrows errors and the whole batch rolls back. Reads
 * return rows as dictionaries from column name to string, or null on failure.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using System.IO;
using System.Data;

namespace Tizen.TV.Service.CoBA.Common
{
    /// <summary>
    /// ControlCoBA의 DB처리 관련 기능을 분류 하였다. <br></br>
    /// </summary>
    public class ControlCoBADB : Singleton<ControlCoBADB>
    {
        /// <summary>
        /// String values that ExecuteMulti matches against each request's "Command" entry to pick
        /// the operation; any other value makes it skip that request.
        /// </summary>
        public class Command
        {
            public const string INSERT = "Insert";
            public const string UPDATE = "Update";
            public const string UPDATEALL = "UpdateAll";
            public const string DELETE = "Delete";
        }

        /// <summary>
        /// Dictionary keys a batch request uses: Command selects the operation, and Key and Value
        /// give the column and new value for Update and UpdateAll; the row id comes from the
        /// FieldNameBase.Id entry.
        /// </summary>
        public class MultiParam
        {
            public static readonly string COMMAND = "Command";
            public static readonly string KEY = "Key";
            public static readonly string VALUE = "Value";
        }

        /// <summary>
        /// The one connection every query uses. OpenDB replaces it on each attempt and sets it to
        /// null when an attempt fails.
        /// </summary>
        SqliteConnection connection = null;

        /// <summary>
        /// Held by GetDB and ExcuteDB while a command runs, so only one thread at a time runs a
        /// command through them on the shared connection.
        /// </summary>
        object dblock = new object();

        /// <summary>
        /// ThreadStatic, so the batch flag that ExecuteMulti sets changes error handling only on
        /// the thread running the batch; failures on other threads are still only logged.
        /// </summary>
        [ThreadStatic]
        private static bool inMulti;

        /// <summary>
        /// Singleton creates the instance through this private constructor. Validation opens the
        /// connection as a side effect, because CheckDBIntegrity calls OpenDB(1). When validation
        /// fails, CreateNewDB removes the file and opens the path again, which yields an empty
        /// database.
        /// </summary>
        private ControlCoBADB()
        {
            FSLogger.DebugC("");
            if (!OpenDBWithVerification())
            {
                CreateNewDB();
            }
        }

        /// <summary>
        /// 테이블이 없는 경우 테이블을 생성 한다.
        /// </summary>
        public void CreateDBTable(string tableName, Dictionary<string, string> field, string primary)
        {
            // Each field entry becomes "name type, " and the list ends with a single-column
            // PRIMARY KEY. For example, {Id: TEXT, Data: TEXT} with primary "Id" gives "CREATE
            // TABLE IF NOT EXISTS T ( Id TEXT, Data TEXT, PRIMARY KEY('Id'));". Names go into the
            // text as given, not as parameters.
            string sql = "CREATE TABLE IF NOT EXISTS " + tableName + " ( ";
            foreach (KeyValuePair<string, string> pair in field)
            {
                sql = sql + pair.Key + " " + pair.Value + ", ";
            }

            sql = sql + "PRIMARY KEY('" + primary + "'));";
            ExcuteDB(sql);
        }

        #region DB Validation
        /// <summary>
        /// Deletes any existing file first, so the next open starts from an empty database and not
        /// from the file that failed validation.
        /// </summary>
        private void CreateNewDB()
        {
            FileInfo file = new FileInfo(DBPath.Path);
            if (file.Exists)
            {
                file.Delete();
            }

            // The result is not checked; if both attempts fail, connection stays null and later
            // commands throw inside their own try blocks.
            OpenDB(2);
        }

        /// <summary>
        /// Builds a connection string for DBPath.Path and opens it, trying up to tryNum times. It
        /// returns true on the first success. When every attempt fails, connection is left null, an
        /// exception is reported to FSLogger, and it returns false.
        /// </summary>
        private bool OpenDB(int tryNum = 2)
        {
            // try 횟수만큼 DB Open을 시도. 한번 시도하고 return하면 Hot booting 이후 dB 문제를 해결할 수 없음.
            while (tryNum > 0)
            {
                tryNum--;
                try
                {
                    SqliteConnectionStringBuilder dbConnectionStringBuilder = new SqliteConnectionStringBuilder();
                    dbConnectionStringBuilder.DataSource = DBPath.Path;
                    connection = new SqliteConnection(dbConnectionStringBuilder.ConnectionString);
                    connection.Open();
                    return true;
                }
                catch (Exception)
                {
                    // tryNum has already been decremented, so this logs the attempts still left:
                    // with 2, the first failure logs 1 and the second logs 0.
                    FSLogger.ErrorC("try : %d1 connection fail", tryNum);
                    connection = null;
                    continue;
                }
            }
            // A successful open returns from inside the loop, so with a positive starting count,
            // reaching here means no attempt succeeded.
            if (connection == null)
            {
                FSLogger.Exception(new Exception("DB Open Fail"));
            }
            return false;
        }

        // DB를 검사하고, Fail이면 DB를 지우고 재생성.
        private bool OpenDBWithVerification()
        {
            // Checks run from cheapest to most expensive and stop at the first failure: missing
            // file, then a zero-length file, then the integrity check. A true result leaves the
            // connection opened by the integrity check ready for use.
            if (File.Exists(DBPath.Path) == false)
            {
                FSLogger.ErrorC("DB Validation step.1 : File existance checking Failed");
                return false;
            }
            else if (new FileInfo(DBPath.Path).Length <= 0)
            {
                FSLogger.ErrorC("DB Validation step.2 : File size 0 checking Failed");
                return false;
            }
            else if (CheckDBIntegrity() == false)
            {
                FSLogger.ErrorC("DB Validation step.3 : DB Integrity checking Failed");
                return false;
            }
            else
            {
                return true;
            }
        }

        private bool CheckDBIntegrity()
        {
            string commandText = "PRAGMA integrity_check;";

            // DB Open fail할 경우 integrity return false, DB 지우고, 다시 생성.도록.
            try
            {
                // The return value is ignored; if the open failed, any exception from running the
                // command below lands in the catch and reports failure.
                OpenDB(1);
                using (CheckTime ct = new CheckTime("CheckDBIntegrity"))
                {
                    using (SqliteCommand command = new SqliteCommand(commandText, this.connection))
                    {
                        using (SqliteDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // A null cell does not equal "ok", so it also fails the check.
                                if (reader[0]?.ToString() != "ok")
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Looks the name up in sqlite_master, limited to tables: no rows means the table is
        /// missing, and a returned name that differs also fails. It does not take dblock and
        /// catches no exceptions, so errors reach CheckTable's caller.
        /// </summary>
        private bool CheckTableImpl(string tableName)
        {
            string commandText = "SELECT name FROM sqlite_master WHERE type='table' AND name = @name;";
            using (CheckTime ct = new CheckTime("CheckDBIntegrity : " + tableName))
            {
                using (SqliteCommand command = new SqliteCommand(commandText, this.connection))
                {
                    // A null name is bound as an empty string, which matches no table, so the
                    // result is false.
                    command.Parameters.AddWithValue("@name", tableName ?? "");
                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        if (reader.HasRows == false)
                        {
                            // Table not found
                            FSLogger.ErrorC("DB Validation step.5 : Table %s1 checking Failed, has no rows", tableName);
                            return false;
                        }

                        while (reader.Read())
                        {
                            // If the cell is null, the null-conditional yields null, and null ==
                            // false is false, so that row passes.
                            if (reader[0]?.ToString().Equals(tableName) == false)
                            {
                                FSLogger.ErrorC("DB Validation step.5 : Table %s1 checking Failed, table name not match", tableName);
                                return false;
                            }

                        }
                    }
                }
            }



            return true;
        }
        #endregion

        /// <summary>
        /// Binds each entry as a named parameter and does nothing for a null dictionary. A null
        /// value is bound as an empty string, so these parameters never store or match SQL NULL;
        /// for example, UpdateDB with value null writes "".
        /// </summary>
        private static void AddParameters(SqliteCommand dbcmd, Dictionary<string, string> parameters)
        {
            if (parameters == null)
            {
                return;
            }

            foreach (KeyValuePair<string, string> pair in parameters)
            {
                dbcmd.Parameters.AddWithValue(pair.Key, pair.Value ?? "");
            }
        }

        /// <summary>
        /// 질의에 따라 데이터를 가져온다.
        /// </summary>
        private List<Dictionary<string, string>> GetDB(string command, Dictionary<string, string> parameters = null)
        {
            // Runs the query under dblock and turns each row into a dictionary keyed by column
            // name, reading every value with GetString. It returns an empty list when nothing
            // matches but null when anything throws, so callers must tell the two apart.
            List<Dictionary<string, string>> result = new List<Dictionary<string, string>>();

            try
            {
                // The timing label keeps at most the first 100 characters: a 250-character
                // statement shows its first 100, and a 40-character one shows in full.
                int length = command.Length > 100 ? 100 : command.Length;
                using (CheckTime ct = new CheckTime("GetDB : " + command.Substring(0, length)))
                {
                    lock (this.dblock)
                    {
                        ct.Check();
                        using (SqliteCommand dbcmd = new SqliteCommand(command, this.connection))
                        {
                            AddParameters(dbcmd, parameters);
                            using (SqliteDataReader dbr = dbcmd.ExecuteReader())
                            {
                                while (dbr.Read())
                                {
                                    Dictionary<string, string> row = new Dictionary<string, string>();
                                    for (int i = 0; i < dbr.FieldCount; i++)
                                    {
                                        string name = dbr.GetName(i);
                                        string value = dbr.GetString(i);
                                        // If two result columns share a name, Dictionary.Add
                                        // throws, and the whole call returns null.
                                        row.Add(name, value);
                                        if (name == "Data" && !value.StartsWith("{"))
                                        {
                                            FSLogger.InfoC(value);
                                        }
                                    }
                                    result.Add(row);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // On any failure, the statement and message are logged at debug level, and rows
                // already read are discarded in favour of null.
                FSLogger.DebugC("commandText: %s1", command);
                FSLogger.DebugC(e.Message);
                return null;
            }

            return result;
        }

        /// <summary>
        /// Runs a non-query under dblock; the affected-row count is only logged. Nothing is
        /// returned, so callers outside a batch cannot tell success from failure.
        /// </summary>
        private void ExcuteDB(string command, Dictionary<string, string> parameters = null)
        {
            try
            {
                int length = command.Length > 100 ? 100 : command.Length;
                using (CheckTime ct = new CheckTime("ExcuteDB: " + command.Substring(0, length)))
                {
                    lock (this.dblock)
                    {
                        ct.Check();
                        using (SqliteCommand dbcmd = new SqliteCommand(command, this.connection))
                        {
                            AddParameters(dbcmd, parameters);
                            int nUpdate = dbcmd.ExecuteNonQuery();
                            FSLogger.DebugC("nUpdate: %d1", nUpdate);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.DebugC("commandText: %s1", command);
                // Errors are logged; inside ExecuteMulti they are rethrown so the batch is rolled
                // back.
                FSLogger.ErrorC(e.Message);
                if (inMulti)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// DB를 업데이트 한다.
        /// </summary>
        public void UpdateDB(string tableName, string id, string key, string value)
        {
            // Sets one column on the row whose Id matches. For example, ("T", "a1", "Data", "x")
            // runs "UPDATE T Set Data= @value WHERE Id = @id ;" with @value=x and @id=a1. An
            // unknown id changes nothing and raises no error.
            string sql = "UPDATE " + tableName + " Set " + key + "= @value" + " WHERE " + FieldNameBase.Id + " = @id ;";

            FSLogger.DebugC(sql);
            ExcuteDB(sql, new Dictionary<string, string> { { "@value", value }, { "@id", id } });
        }

        /// <summary>
        /// DB를 업데이트 한다.
        /// </summary>
        public void UpdateDBAll(string tableName, string key, string value)
        {
            // There is no WHERE clause, so every row in the table gets the new value.
            string sql = "UPDATE " + tableName + " Set " + key + "= @value" + " ;";

            ExcuteDB(sql, new Dictionary<string, string> { { "@value", value } });
        }

        /// <summary>
        /// DB를 삭제한다.
        /// </summary>
        public void DeleteDB(string tableName, string id)
        {
            // An id that matches no row deletes nothing and is not an error.
            string sql = "DELETE FROM " + tableName + " WHERE " + FieldNameBase.Id + " = @id ;";

            ExcuteDB(sql, new Dictionary<string, string> { { "@id", id } });
        }

        public void DropTable(string tableName)
        {
            // IF EXISTS makes dropping a missing table a no-op instead of a failure.
            string sql = "DROP TABLE IF EXISTS " + tableName + ";";

            ExcuteDB(sql);
        }

        public bool CheckTable(string tableName)
        {
            // Exceptions from the lookup pass through unchanged.
            return CheckTableImpl(tableName);
        }

        public void CreateIndex(string tableName, string indexName, string fieldName)
        {
            // Unlike CreateDBTable, there is no IF NOT EXISTS, so reusing an existing index name
            // fails; outside a batch, that failure is only logged.
            string sql = "CREATE INDEX " + indexName + " ON " + tableName + " (" + fieldName + ")";
            ExcuteDB(sql);
        }

        /// <summary>
        /// DB로 데이터를 저장한다.
        /// </summary>
        public void InsertDB(string tableName, Dictionary<string, string> field)
        {
            // Values are written straight into the SQL as quoted text with single quotes doubled.
            // For example, {Id: "a", Data: "it's"} builds keys "Id, Data" and values "a',
            // 'it''s'", which the final string wraps into "VALUES('a', 'it''s');". A null value
            // concatenates as nothing and is stored as ''.
            string values = "";
            string keys = "";

            // Drops the batch "Command" entry so it is not taken as a column. This changes the
            // caller's dictionary, including the request held in ExecuteMulti's list.
            if (field.ContainsKey(MultiParam.COMMAND))
            {
                field.Remove(MultiParam.COMMAND);
            }

            // The first flag puts separators only between entries. Each value after the first
            // opens its own quote, while the first value's opening quote comes from the "VALUES('"
            // literal.
            bool first = true;
            foreach (KeyValuePair<string, string> pair in field)
            {
                if (first == false)
                {
                    keys += ", ";
                    values += ", '";
                }

                keys += pair.Key;
                values = values + pair.Value?.Replace("'", "''") + "'";

                first = false;
            }

            // INSERT or REPLACE removes any row with the same primary key before inserting, so
            // columns not listed take their defaults rather than keeping old values.
            string sql = "INSERT or REPLACE INTO " + tableName + " (" + keys + ") VALUES('" + values + ");";

            ExcuteDB(sql);
        }

        /// <summary>
        /// Sends each request through the matching single-row method inside one transaction.
        /// Because inMulti makes ExcuteDB rethrow, the first failing statement jumps to the inner
        /// catch, which rolls back everything done so far and logs it; the caller gets no
        /// exception. A null list throws at data.Count before any try block.
        /// </summary>
        public void ExecuteMulti(string tableName, List<Dictionary<string, string>> data)
        {
            using (CheckTime ct = new CheckTime(String.Format("ExecuteMulti : {0}", data.Count)))
            {

                try
                {
                    // The outer catch covers failures of BeginTransaction itself, such as a null
                    // connection after a failed open.
                    using (SqliteTransaction sqliteTransaction = connection.BeginTransaction())
                    {
                        try
                        {
                            // Set inside the try so the finally clears it even when a statement
                            // throws; otherwise later single calls on this thread would start
                            // rethrowing.
                            inMulti = true;
                            foreach (Dictionary<string, string> field in data)
                            {
                                // A request without a "Command" entry, or without the Id, Key or
                                // Value it needs, throws KeyNotFoundException, which rolls back
                                // the whole batch.
                                switch (field[MultiParam.COMMAND])
                                {
                                    case Command.INSERT:
                                        InsertDB(tableName, field);
                                        break;
                                    case Command.UPDATE:
                                        UpdateDB(tableName, field[FieldNameBase.Id], field[MultiParam.KEY], field[MultiParam.VALUE]);
                                        break;
                                    case Command.UPDATEALL:
                                        UpdateDBAll(tableName, field[MultiParam.KEY], field[MultiParam.VALUE]);
                                        break;
                                    case Command.DELETE:
                                        DeleteDB(tableName, field[FieldNameBase.Id]);
                                        break;
                                    default:
                                        break;
                                }
                            }
                            // Reached only when every request ran without throwing.
                            sqliteTransaction.Commit();
                        }
                        catch (Exception e)
                        {
                            sqliteTransaction.Rollback();
                            FSLogger.Error(e.Message);
                        }
                        finally
                        {
                            inMulti = false;
                        }
                    }
                }
                catch (Exception e)
                {
                    FSLogger.Error(e.Message);
                }
            }
        }
        /// <summary>
        /// ID로만 데이터를 가져온다.
        /// </summary>
        public List<Dictionary<string, string>> GetData(string tableName, string id)
        {
            // Returns the rows whose Id equals id: an empty list when none match, null on error.
            string sql = "SELECT * FROM " + tableName + " WHERE " + FieldNameBase.Id + " = @id ;";
            return GetDB(sql, new Dictionary<string, string> { { "@id", id } });
        }
        /// <summary>
        /// 테이블 내의 데이터를 모두 가져온다.
        /// </summary>
        public List<Dictionary<string, string>> GetAllData(string tableName)
        {
            // Loads every row of the table into memory at once.
            string sql = "SELECT * FROM " + tableName + ";";
            return GetDB(sql);
        }


        /// <summary>
        /// 테이블 내의 데이터를 모두 가져온다.
        /// </summary>
        public List<Dictionary<string, string>> GetAllData(string tableName, string key, string value)
        {
            // Filters on the one column named by key. A null value is bound as "", so it matches
            // empty-string rows, not NULL ones.
            string sql = "SELECT * FROM " + tableName + " WHERE " + key + " = @value ;";
            return GetDB(sql, new Dictionary<string, string> { { "@value", value } });
        }

        /// <summary>
        /// 테이블 내의 데이터를 모두 가져온다.
        /// </summary>
        public List<Dictionary<string, string>> GetDataByOrder(string tableName, string key, string value, 
                                                               string order, string type, string limit = null)
        {
            // For example, key "Parent", order "Time", type "DESC" and limit "10" give "SELECT *
            // FROM T WHERE Parent = @value ORDER BY Time DESC LIMIT 10 ;". A null or empty limit
            // leaves out the LIMIT clause.
            string sql = "SELECT * FROM " + tableName + " WHERE " + key 
                + " = @value ORDER BY " + order + " " + type;
            if (!string.IsNullOrEmpty(limit))
            {
                sql = sql + " LIMIT " + limit;
            }

            sql = sql +  " ;";

            return GetDB(sql, new Dictionary<string, string> { { "@value", value } });
        }

        /// <summary>
        /// The connection is closed only here, when the instance is finalized; the class has no
        /// other close method.
        /// </summary>
        ~ControlCoBADB()
        {
            connection?.Close();
            connection = null;
        }
    }
}
