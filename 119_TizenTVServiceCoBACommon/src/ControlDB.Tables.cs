using Mono.Data.Sqlite;
using System;
using System.Collections.Generic;

namespace Tizen.TV.Service.CoBA.Common
{
    /// <summary>
    /// This class is for creating sqlite DB.
    /// And also there are some interfaces to control this DB.
    /// </summary>
    public partial class ControlDB : Singleton<ControlDB>
    {
        /// <summary>
        /// Defines the command list which can be used in ExcuteMulti.
        /// </summary>
        public class Command
        {
            /// <summary>
            /// These strings are matched against the "Command" entry of each dictionary passed to
            /// ExecuteMulti; a value that matches none of them is skipped without error.
            /// </summary>
            public const string INSERT = "Insert";
            public const string UPDATE = "Update";
            public const string UPDATEALL = "UpdateAll";
            public const string DELETE = "Delete";
        }

        /// <summary>
        /// Hard coding the used key for parameter.
        /// </summary>
        public class MultiParam
        {
            /// <summary>
            /// InsertDB removes the entry under this key before building the column list, so a
            /// command dictionary can be passed straight through as the row data.
            /// </summary>
            public static readonly string COMMAND = "Command";
            public static readonly string KEY = "Key";
            public static readonly string VALUE = "Value";
        }

        /// <summary>
        /// SqliteConnection handler.
        /// </summary>
        private SqliteConnection connection = null;

        /// <summary>
        /// Datebase write locker.
        /// </summary>
        private object dblock = new object();

        [ThreadStatic]
        private static bool inMulti;

        /// <summary>
        /// The singleton constructor.
        /// </summary>
        private ControlDB ()
        {
            FSLogger.Debug ();
            // Any failed check (missing file, zero length, failed integrity check) leads to
            // deleting the file and opening a fresh, empty database.
            if (!OpenDBWithVerification ()) {
                CreateNewDB ();
            }
        }

        /// <summary>
        /// The singleton destructor.
        /// </summary>
        ~ControlDB ()
        {
            // Runs on the finalizer thread, so the connection may already be closed or unusable at
            // this point.
            connection?.Close ();
            connection = null;
        }

        /// <summary>
        /// Create a DB table.
        /// </summary>
        /// <param name="tableName">Designated table name.</param>
        /// <param name="field">One parameter with key-value type.</param>
        /// The key is the column name and the value is the column type.
        /// <param name="primary">Primary key.</param>
        public void CreateDBTable (string tableName, Dictionary<string, string> field, string primary)
        {
            // Table, column and type names are joined into the SQL text as they are, not bound as
            // parameters, so they must be valid SQL identifiers supplied by the caller.
            string commandText = "CREATE TABLE IF NOT EXISTS " +
                                 tableName + " ( ";
            foreach (KeyValuePair<string, string> item in field) {
                commandText += item.Key + " " + item.Value + ", ";
            }
            // The primary key is emitted as a single quoted name, so only a one-column key can be
            // given here; e.g. "Id" gives PRIMARY KEY('Id').
            commandText += "PRIMARY KEY('" + primary + "'));";
            ExcuteDB (commandText);
        }

        /// <summary>
        /// Public interface to check whether one table exist in DB.
        /// </summary>
        /// <param name="tableName">Table name.</param>
        /// <returns>If true, table exist. Otherwise false.</returns>
        public bool CheckTable (string tableName)
        {
            return CheckTableImpl (tableName);
        }

        /// <summary>
        /// To create index for increasing searching speed.
        /// </summary>
        /// <param name="tableName">Table name.</param>
        /// <param name="indexName">Index name.</param>
        /// <param name="fieldName">Field name.</param>
        public void CreateIndex (string tableName, string indexName, string fieldName)
        {
            // Unlike CreateDBTable there is no IF NOT EXISTS, so calling this twice with the same
            // index name fails inside ExcuteDB, which logs the error and does not rethrow.
            string commandText = "CREATE INDEX " + indexName + " ON " +
                                 tableName + " (" + fieldName + ")";
            ExcuteDB (commandText);
        }

        /// <summary>
        /// Insert data into designated DB table.
        /// </summary>
        /// <param name="tableName">Table name.</param>
        /// <param name="field">
        /// One parameter with key-value type.
        /// Which means the data for storing into DB.
        /// The key is the columne name, and the value is the real content.
        /// </param>
        public void InsertDB (string tableName, Dictionary<string, string> field)
        {
            string primaryPart = "";
            string valuePart = "";

            // This mutates the caller's dictionary; the command entry would otherwise be inserted
            // as a column.
            if (field.ContainsKey (MultiParam.COMMAND)) {
                field.Remove (MultiParam.COMMAND);
            }

            bool first = true;
            foreach (KeyValuePair<string, string> item in field) {
                if (!first) {
                    primaryPart += ", ";
                    // Each value after the first opens its own quote here, and the first one is
                    // opened by the "VALUES('" text below, so every value ends up quoted.
                    valuePart += ", '";
                }
                primaryPart += item.Key;
                // Doubling single quotes keeps a value such as O'Brien from ending the SQL string
                // early: it becomes 'O''Brien'. A null value becomes the empty string '' rather
                // than NULL.
                valuePart += item.Value?.Replace ("'", "''") + "'";
                first = false;
            }
            // INSERT or REPLACE overwrites any existing row that has the same primary key instead
            // of failing.
            string commandText =
                "INSERT or REPLACE INTO " + tableName + " (" +
                primaryPart +
                ") VALUES('" +
                valuePart +
                ");";
            ExcuteDB (commandText);
        }

        /// <summary>
        /// Update designated data pointed by field.
        /// </summary>
        /// <param name="tableName">Table name.</param>
        /// <param name="id">Key value.</param>
        /// <param name="key">Column name.</param>
        /// <param name="value">Data for storing.</param>
        public void UpdateDB (string tableName, string id, string key, string value)
        {
            // The column name is joined into the text, while the value and id are bound as
            // parameters.
            string commandText =
                "UPDATE " + tableName +
                " Set " +
                key + "= @value WHERE " +
                FieldNameBase.Id + " = @id ;";
            FSLogger.Debug (commandText);
            ExcuteDB (commandText, new Dictionary<string, string> {
                { "@value", value },
                { "@id", id }
            });
        }

        /// <summary>
        /// To update all data pointed by field.
        /// </summary>
        /// <param name="tableName">Table name.</param>
        /// <param name="key">Column name.</param>
        /// <param name="value">Data for storing.</param>
        public void UpdateDBAll (string tableName, string key, string value)
        {
            // There is no WHERE clause, so every row in the table gets the new value.
            string commandText =
                "UPDATE " + tableName +
                " Set " +
                key + "= @value ;";
            ExcuteDB (commandText, new Dictionary<string, string> {
                { "@value", value }
            });
        }

        /// <summary>
        /// To delete one record of the designated table.
        /// </summary>
        /// <param name="tableName">Designated table name.</param>
        /// <param name="id">Key. Designated by column Id.</param>
        public void DeleteDB (string tableName, string id)
        {
            string commandText =
                "DELETE FROM " + tableName +
                " WHERE " + FieldNameBase.Id + " = @id ;";
            ExcuteDB (commandText, new Dictionary<string, string> {
                { "@id", id }
            });
        }

        /// <summary>
        /// To drop the designated table.
        /// </summary>
        /// <param name="tableName">Designated table name.</param>
        public void DropTable (string tableName)
        {
            string commandText =
                "DROP TABLE IF EXISTS " +
                tableName + ";";
            ExcuteDB (commandText);
        }

        /// <summary>
        /// To execute DB one transaction grouping more instructions.
        /// </summary>
        /// <param name="tableName">Designated table name.</param>
        /// <param name="data">
        /// First grouping a DB instruction.
        /// The grouping items are listed as fellows:
        ///     command : should be one of definitions in Command.
        ///     column : updated column name.
        ///     value : updated data.
        ///     id : the key.
        /// And more setence.
        /// </param>
        public void ExecuteMulti (string tableName,
                                  List<Dictionary<string, string>> data)
        {
            using (new CheckTime (string.Format ("ExecuteMulti : {0}", data.Count))) {
                try {
                    // All commands in the list run on the one shared connection, so they either
                    // commit together or are rolled back together.
                    using (var tran = connection.BeginTransaction ()) {
                        try {
                            inMulti = true;
                            foreach (Dictionary<string, string> v in data) {
                                // Each dictionary must hold a "Command" entry, and for UPDATE also
                                // Id, Key and Value. A missing key throws KeyNotFoundException,
                                // which rolls back the whole batch.
                                switch (v[MultiParam.COMMAND]) {
                                case Command.INSERT:
                                    InsertDB (tableName, v);
                                    break;
                                case Command.UPDATE:
                                    UpdateDB (tableName, v[FieldNameBase.Id],
                                              v[MultiParam.KEY], v[MultiParam.VALUE]);
                                    break;
                                case Command.UPDATEALL:
                                    UpdateDBAll (tableName, v[MultiParam.KEY],
                                                 v[MultiParam.VALUE]);
                                    break;
                                case Command.DELETE:
                                    DeleteDB (tableName, v[FieldNameBase.Id]);
                                    break;
                                default:
                                    break;
                                }
                            }
                            // The helpers rethrow their SQL errors while inMulti is set, so a
                            // failed statement inside the loop rolls the batch back.
                            tran.Commit ();
                        } catch (Exception e) {
                            // Errors are logged rather than rethrown, so the caller cannot tell
                            // whether the batch was committed.
                            tran.Rollback ();
                            FSLogger.Error (e.Message);
                        } finally {
                            inMulti = false;
                        }
                    }
                } catch (Exception e) {
                    FSLogger.Error (e.Message);
                }
            }
        }

        /// <summary>
        /// To query new thing from DB.
        /// </summary>
        /// <param name="tableName">Designated table name.</param>
        /// <param name="id">Key. Designated by column Id.</param>
        /// <returns>If query something is not null and exist in DB.
        /// The data will return.
        /// Otherwise null will be return.
        /// </returns>
        public List<Dictionary<string, string>> GetData (string tableName, string id)
        {
            string commandText =
                "SELECT * FROM " + tableName +
                " WHERE " + FieldNameBase.Id + " = @id ;";
            // Returns an empty list when no row matches, and null only when the query throws.
            return GetDB (commandText, new Dictionary<string, string> {
                { "@id", id }
            });
        }

        /// <summary>
        /// To query the designated table all data.
        /// </summary>
        /// <param name="tableName">Designated table name.</param>
        /// <returns>If query something is not null and exist in DB.
        /// The data will return.
        /// Otherwise null will be return.
        /// </returns>
        public List<Dictionary<string, string>> GetAllData (string tableName)
        {
            string commandText =
                "SELECT * FROM " + tableName + ";";
            return GetDB (commandText);
        }

        /// <summary>
        /// The column name in key is joined into the text; only the value is bound.
        /// </summary>
        public List<Dictionary<string, string>> GetAllData (string tableName, string key, string value)
        {
            string commandText =
               "SELECT * FROM " + tableName +
               " WHERE " + key + " = @value ;";
            return GetDB (commandText, new Dictionary<string, string> {
                { "@value", value }
            });
        }

        /// <summary>
        /// To get the reverse order data.
        /// </summary>
        /// <param name="tableName">Table name for data being clued.</param>
        /// <param name="key">Where to search.</param>
        /// <param name="value">Matching data.</param>
        /// <param name="order">How to sequence.</param>
        /// <param name="type">Descampding.</param>
        /// <param name="limit">Limit count.</param>
        /// <returns>Cluing dictionary.</returns>
        public List<Dictionary<string, string>> GetDataByOrder (string tableName, string key,
                                                                string value, string order,
                                                                string type, string limit = null)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string> {
                { "@value", value }
            };
            // order and type are placed into the text as they are, so type is expected to be
            // something like ASC or DESC.
            string commandText =
                "SELECT * FROM " + tableName +
                " WHERE " + key + " = @value ORDER BY " +
                order + " " + type;
            // A null or empty limit leaves the query without any row limit; otherwise the string
            // is bound as @limit, e.g. "10" returns at most ten rows.
            if (!string.IsNullOrEmpty (limit)) {
                commandText += " LIMIT @limit";
                parameters.Add ("@limit", limit);
            }

            commandText += " ;";
            return GetDB (commandText, parameters);
        }
    }
}
