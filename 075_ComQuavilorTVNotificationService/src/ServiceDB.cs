/*
 * Stores notification service records in a SQLite database through one lazily created instance
 * built on DBManager, and every query runs on the DbConnection it inherits. Two tables are kept:
 * one holds a full row per service (id, names, icon, three boolean options stored as text, popup
 * name), and the other holds bare service ids. Each public method builds a statement, binds the id
 * and values as parameters, and runs it. SqliteException or InvalidOperationException is logged
 * and becomes a null, false or no-op result, while any other exception is rethrown. Rows are read
 * by column position, so the create statement, the parameter order and the reader indexes must
 * stay in step; Migration reads an older layout whose fields sit one position later.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Mono.Data.Sqlite;

namespace Com.Quavilor.TV.NotificationServiceApp
{
    /// <summary>
    /// The persistence class for service manager
    /// </summary>
    internal class ServiceDB : DBManager
    {
        /// <summary>
        /// Holds the one shared instance; it stays null until Instance is first read.
        /// </summary>
        private static ServiceDB dataManager = null;

        /// <summary>
        /// The singleton instance
        /// </summary>
        /// <value>The instance</value>
        public static ServiceDB Instance
        {
            get
            {
                // Creates the instance on the first read and returns the same object afterwards;
                // the constructor is private, so this getter is the only way to obtain one.
                if (dataManager == null)
                {
                    dataManager = new ServiceDB();
                }
                return dataManager;
            }
        }

        /// <summary>
        /// Passes the database file path to the base class: the name is joined to the shared
        /// resource folder with a leading dot, so the file name starts with a dot.
        /// </summary>
        private ServiceDB() : base(Resource.Path.SharedRes + "/." + Resource.Path.DBName)
        {
            ComUtil.LOGI("run construct");
        }

        /// <summary>
        /// Gets the item.
        /// </summary>
        /// <returns>The service info item.</returns>
        /// <param name="serviceId">Service identifier.</param>
        /// <param name="key">Key.</param>
        public string GetItem(string serviceId, string key)
        {
            // The key is written into the SQL text as a column name, because parameters can only
            // bind values; only the service id is bound. The requested column is the sole result
            // column, read at index 0 below.
            string query = "select " + key + " from "
                + Table.Service + " where " + Column.ServiceId + " = @serviceId;";

            try
            {
                using (SqliteCommand dbCmd = new SqliteCommand(query, DbConnection))
                {
                    // A null service id is looked up as the empty string instead of failing, which
                    // matches how the insert methods store a null id.
                    dbCmd.Parameters.AddWithValue("@serviceId", serviceId ?? string.Empty);
                    using (SqliteDataReader dataReader = dbCmd.ExecuteReader())
                    {
                        // Only the first row is read; the service id is the table's primary key,
                        // so at most one row can match.
                        if (dataReader.Read())
                        {
                            // The value comes back as stored text, for example "True" for an
                            // option that AddServiceParameters wrote from a bool.
                            string value = dataReader.GetString(0);
                            ComUtil.LOGI ("key:" + key + ", value:" + value);
                            return value;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // SQL and connection-state errors are logged and fall through to the null return;
                // any other exception type is rethrown to the caller. Each query method in this
                // class splits errors the same way.
                if (e is SqliteException || e is InvalidOperationException)
                {
                    ComUtil.LOGE(e.Message);
                }
                else
                {
                    throw;
                }
            }
            // Null means either that no row matched or that a database error was caught; callers
            // cannot tell the two apart.
            return null;
        }

        /// <summary>
        /// Gets the service information.
        /// </summary>
        /// <returns>The service info by serviceId.</returns>
        /// <param name="serviceId">Service identifier.</param>
        public ServiceInfo GetService(string serviceId)
        {
            // Selects every column so that ServiceFromData can read them by position 0 to 7.
            string query = "select * from " + Table.Service
                + " where " + Column.ServiceId + " = @serviceId;";

            try
            {
                using (SqliteCommand dbCmd = new SqliteCommand(query, DbConnection))
                {
                    dbCmd.Parameters.AddWithValue("@serviceId", serviceId ?? string.Empty);
                    using (SqliteDataReader dataReader = dbCmd.ExecuteReader())
                    {
                        if (dataReader.Read())
                        {
                            // The reader sits on the matched row; ServiceFromData copies its
                            // fields before the reader is disposed.
                            return new ServiceFromData(dataReader);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (e is SqliteException || e is InvalidOperationException)
                {
                    ComUtil.LOGE(e.Message);
                }
                else
                {
                    throw;
                }
            }
            // Null means no row matched or a database error was caught.
            return null;
        }

        /// <summary>
        /// Gets the service
        /// </summary>
        /// <returns>The service.</returns>
        public List<ServiceInfo> GetServices()
        {
            string query = "select * from " + Table.Service + ";";

            try
            {
                using (SqliteCommand dbCmd = new SqliteCommand(query, DbConnection))
                using (SqliteDataReader dataReader = dbCmd.ExecuteReader())
                {
                    // An empty table yields an empty list, while a caught error yields null, so
                    // callers need to handle both.
                    List<ServiceInfo> services = new List<ServiceInfo>();
                    while (dataReader.Read())
                    {
                        services.Add(new ServiceFromData(dataReader));
                    }
                    return services;
                }
            }
            catch (Exception e)
            {
                if (e is SqliteException || e is InvalidOperationException)
                {
                    ComUtil.LOGE(e.Message);
                }
                else
                {
                    throw;
                }
            }
            return null;
        }

        /// <summary>
        /// Updates the service.
        /// </summary>
        /// <param name="service">Service.</param>
        public void UpdateService(ServiceInfo service)
        {
            // Builds an update that rewrites every column except the id, which only selects the
            // row.
            StringBuilder sbQuery = new StringBuilder();
            try
            {
                sbQuery.Append("update ")
                    .Append(Table.Service)
                    .Append(" set ")
                    .Append(Column.ServiceName)
                    .Append(" = @serviceName, ")
                    .Append(Column.ServiceNameSid)
                    .Append(" = @serviceNameSid, ")
                    .Append(Column.ServiceIcon)
                    .Append(" = @serviceIcon, ")
                    .Append(Column.DefaultOnoffOption)
                    .Append(" = @defaultOnoffOption, ")
                    .Append(Column.OnoffOption)
                    .Append(" = @onoffOption, ")
                    .Append(Column.ShowPopup)
                    .Append(" = @showPopup, ")
                    .Append(Column.PopupName)
                    .Append(" = @popupName ")
                    .Append("where ")
                    .Append(Column.ServiceId)
                    .Append(" = @serviceId;");
            }
            catch (ArgumentOutOfRangeException e)
            {
                // StringBuilder throws this only when its capacity limit is exceeded; the update
                // is then skipped without touching the database.
                ComUtil.LOGE(e.Message);
                return;
            }
            try
            {
                using (SqliteCommand dbCmd = new SqliteCommand(sbQuery.ToString(), DbConnection))
                {
                    // Binds all eight parameters, including @serviceId for the where clause; null
                    // strings become empty strings and bools become "True" or "False".
                    AddServiceParameters(dbCmd, service);
                    ComUtil.LOGI("update all info:" + service.service_id);
                    // If no row has this id, zero rows change and nothing signals it.
                    // ServiceManager.AddService checks IsExistService first and calls
                    // InsertService when the row is absent.
                    dbCmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                if (e is SqliteException || e is InvalidOperationException)
                {
                    ComUtil.LOGE(e.Message);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Updates the service by key.
        /// </summary>
        /// <param name="serviceId">Service identifier.</param>
        /// <param name="key">Key.</param>
        /// <param name="value">Value.</param>
        public void UpdateItem(string serviceId, string key, string value)
        {
            // As in GetItem, the key is a column name written into the statement, and only the
            // value and the id are bound.
            string query = "update " + Table.Service + " set " + key
                + " = @value where " + Column.ServiceId + " = @serviceId;";
            try
            {
                using (SqliteCommand dbCmd = new SqliteCommand(query, DbConnection))
                {
                    // A null value is stored as an empty string, which
                    // ServiceManager.GetOnOffOption reads back as off.
                    dbCmd.Parameters.AddWithValue("@value", value ?? string.Empty);
                    dbCmd.Parameters.AddWithValue("@serviceId", serviceId ?? string.Empty);
                    ComUtil.LOGI("update info:" + value);
                    // An unknown service id updates zero rows without any error.
                    dbCmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                if (e is SqliteException || e is InvalidOperationException)
                {
                    ComUtil.LOGE(e.Message);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Deletes the service.
        /// </summary>
        /// <param name="serviceId">Service identifier.</param>
        public void DeleteService(string serviceId)
        {
            string query = "delete from " + Table.Service
                + " where " + Column.ServiceId + " = @serviceId;";
            // Removes only the full service row; the bare id stays in the id table until
            // DeleteServiceId runs, which ServiceManager.DeleteService calls right after.
            ExecuteDeleteQuery(query, serviceId);
        }

        /// <summary>
        /// Inserts the service.
        /// </summary>
        /// <param name="service">Service.</param>
        public void InsertService(ServiceInfo service)
        {
            // Lists the eight columns in the same order as the value placeholders, so each bound
            // value lands in its named column.
            StringBuilder sbQuery = new StringBuilder();
            try
            {
                sbQuery.Append("insert into ").Append(Table.Service)
                    .Append(" ('")
                    .Append(Column.ServiceId)
                    .Append("', '")
                    .Append(Column.ServiceName)
                    .Append("', '")
                    .Append(Column.ServiceNameSid)
                    .Append("', '")
                    .Append(Column.ServiceIcon)
                    .Append("', '")
                    .Append(Column.DefaultOnoffOption)
                    .Append("', '")
                    .Append(Column.OnoffOption)
                    .Append("', '")
                    .Append(Column.ShowPopup)
                    .Append("', '")
                    .Append(Column.PopupName)
                    .Append("') VALUES (")
                    .Append("@serviceId, @serviceName, @serviceNameSid, @serviceIcon, ")
                    .Append("@defaultOnoffOption, @onoffOption, @showPopup, @popupName")
                    .Append(");");
            }
            catch (ArgumentOutOfRangeException e)
            {
                ComUtil.LOGE(e.Message);
                // The insert is skipped entirely when the statement could not be built.
                return;
            }
            try
            {
                using (SqliteCommand dbCmd = new SqliteCommand(sbQuery.ToString(), DbConnection))
                {
                    AddServiceParameters(dbCmd, service);
                    ComUtil.LOGI ("insert service info:" + service.service_id);
                    // A second insert with an existing id breaks the primary key rule; the
                    // SqliteException is logged, not thrown, and the stored row stays unchanged.
                    dbCmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                if (e is SqliteException || e is InvalidOperationException)
                {
                    ComUtil.LOGE(e.Message);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Determines whether exist the specified service.
        /// </summary>
        /// <returns><c>true</c> if this instance is exist service the specified serviceId; otherwise, <c>false</c>.</returns>
        /// <param name="serviceId">Service identifier.</param>
        public bool IsExistService(string serviceId)
        {
            // Checks the full service table, not the id table; an id can be registered without a
            // full row, as ServiceManager.AddServiceId leaves it.
            string query = "select * from " + Table.Service + " where " + Column.ServiceId + " = @serviceId;";
            return CheckQueryExisting(query, serviceId);
        }

        /// <summary>
        /// Determines whether exist the specified serviceId.
        /// </summary>
        /// <returns><c>true</c> if this instance is exist service id the specified serviceId; otherwise, <c>false</c>.</returns>
        /// <param name="serviceId">Service identifier.</param>
        public bool IsExistServiceId(string serviceId)
        {
            // Checks the bare id table, which ServiceManager.AddServiceId and AddService fill
            // before any full record is written.
            string query = "select * from " + Table.ServiceId + " where " + Column.ServiceId + " = @serviceId;";
            return CheckQueryExisting(query, serviceId);
        }

        /// <summary>
        /// Gets the service identifier list.
        /// </summary>
        /// <returns>The service identifier list.</returns>
        public IList<string> GetServiceIdList()
        {
            // Has no where clause, so it returns every registered id; there is no order by, so the
            // order is whatever SQLite yields.
            string query = "select " + Column.ServiceId + " from " + Table.ServiceId;

            try
            {
                using (SqliteCommand dbCmd = new SqliteCommand(query, DbConnection))
                using (SqliteDataReader dataReader = dbCmd.ExecuteReader())
                {
                    // An empty table gives an empty list; null is returned only after a caught
                    // database error.
                    List<string> ids = new List<string>();
                    while (dataReader.Read())
                    {
                        ids.Add(dataReader.GetString(0));
                    }
                    return ids;
                }
            }
            catch (Exception e)
            {
                if (e is SqliteException || e is InvalidOperationException)
                {
                    ComUtil.LOGE(e.Message);
                }
                else
                {
                    throw;
                }
            }
            return null;
        }

        /// <summary>
        /// Deletes the serviceId.
        /// </summary>
        /// <param name="serviceId">Service identifier.</param>
        public void DeleteServiceId(string serviceId)
        {
            // Counterpart of DeleteService for the id table; deleting an id that is not stored
            // changes nothing and raises no error.
            string query = "delete from " + Table.ServiceId
                + " where " + Column.ServiceId + " = @serviceId;";
            ExecuteDeleteQuery(query, serviceId);
        }

        /// <summary>
        /// Inserts the serviceId.
        /// </summary>
        /// <param name="serviceId">Service identifier.</param>
        public void InsertServiceId(string serviceId)
        {
            // The id is this table's primary key, so inserting a known id fails with a logged
            // SqliteException; ServiceManager checks IsExistServiceId before calling this.
            string query = "insert into " + Table.ServiceId + " ('" + Column.ServiceId
                + "') VALUES (@serviceId);";

            try
            {
                using (SqliteCommand dbCmd = new SqliteCommand(query, DbConnection))
                {
                    dbCmd.Parameters.AddWithValue("@serviceId", serviceId ?? string.Empty);
                    ComUtil.LOGI("insert into " + Table.ServiceId + ":" + serviceId);
                    dbCmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                if (e is SqliteException || e is InvalidOperationException)
                {
                    ComUtil.LOGE(e.Message);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Should call at constructor
        /// </summary>
        protected override void VerifyTable()
        {
            // Each table is checked on its own, so a missing one is recreated without touching the
            // other table or its rows.
            if (!IsExistTable(Table.Service))
            {
                ComUtil.LOGE("recovery table: " + Table.Service);
                CreateServiceInfoTable();
            }
            if (!IsExistTable(Table.ServiceId))
            {
                ComUtil.LOGE("recovery table: " + Table.ServiceId);
                CreateServiceIdTable();
            }
        }

        /// <summary>
        /// Create Tables
        /// </summary>
        protected override void CreateTable()
        {
            // Creates the service table before the id table; both statements use create if not
            // exists, so tables that already exist keep their rows.
            CreateServiceInfoTable();
            CreateServiceIdTable();
        }

        /// <summary>
        /// Migration of the old service table
        /// </summary>
        protected override void Migration()
        {
            // Rows are collected in memory first because the table is dropped before it is
            // rebuilt; any row not read here is lost.
            IList<ServiceInfo> infos = new List<ServiceInfo>();
            string query = "select * from " + Table.Service;
            try
            {
                using (SqliteCommand dbCmd = new SqliteCommand(query, DbConnection))
                using (SqliteDataReader dataReader = dbCmd.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        // The old table has an extra first column, so fields are read from
                        // positions 1 to 8 rather than 0 to 7 as in ServiceFromData. Any option
                        // text not starting with "Tr" or "tr" becomes false.
                        ServiceInfo newService = new ServiceInfo
                        {
                            service_id = dataReader.GetString(1),
                            service_name = dataReader.GetString(2),
                            service_name_sid = dataReader.GetString(3),
                            service_icon = dataReader.GetString(4),
                            service_default_option = StringToBool(dataReader.GetString(5)),
                            service_onoff_option = StringToBool(dataReader.GetString(6)),
                            service_show_popup = StringToBool(dataReader.GetString(7)),
                            service_popup_name = dataReader.GetString(8)
                        };
                        infos.Add(newService);
                    }
                }

                // drop old table
                using (SqliteCommand dbCmd = new SqliteCommand("drop table " + Table.Service, DbConnection))
                {
                    // Runs only after every row was read; if the select fails, control jumps to
                    // the catch and the drop is skipped.
                    dbCmd.ExecuteNonQuery();
                    ComUtil.LOGI("drop old " + Table.Service);
                }
            }
            catch (Exception e)
            {
                // select error if there is no table
                if (e is SqliteException || e is InvalidOperationException)
                {
                    // Execution continues after logging, so the tables are still created below,
                    // and with no rows collected nothing is copied.
                    ComUtil.LOGE(e.Message);
                }
                else
                {
                    throw;
                }
            }

            // Must come before the inserts, because InsertService needs the new service table; it
            // also makes sure the id table exists.
            CreateTable();

            // migration
            foreach (ServiceInfo info in infos)
            {
                // Copies each saved record into the new layout with options rewritten as "True" or
                // "False". Only the service table is filled, and the id table gets no entries from
                // here.
                InsertService(info);
            }
        }

        /// <summary>
        /// Defines the column order that ServiceFromData's reader indexes 0 to 7 depend on; the id
        /// is the primary key, so each service id has at most one row.
        /// </summary>
        private void CreateServiceInfoTable()
        {
            StringBuilder sbQuery = new StringBuilder();
            try
            {
                sbQuery.Append("create table if not exists ")
                    .Append(Table.Service)
                    .Append(" (")
                    .Append(Column.ServiceId)
                    .Append(" NVARCHAR(1024) NOT NULL UNIQUE PRIMARY KEY, ")
                    .Append(Column.ServiceName)
                    .Append(" NVARCHAR(1024) NULL, ")
                    .Append(Column.ServiceNameSid)
                    .Append(" NVARCHAR(1024) NULL, ")
                    .Append(Column.ServiceIcon)
                    .Append(" NVARCHAR(2048) NULL, ")
                    .Append(Column.DefaultOnoffOption)
                    .Append(" BOOLEAN, ")
                    .Append(Column.OnoffOption)
                    .Append(" BOOLEAN, ")
                    .Append(Column.ShowPopup)
                    .Append(" BOOLEAN, ")
                    .Append(Column.PopupName)
                    .Append(" NVARCHAR(1024) NULL)");
            }
            catch (ArgumentOutOfRangeException e)
            {
                ComUtil.LOGE(e.Message);
                return;
            }

            try
            {
                using (SqliteCommand dbCmd = new SqliteCommand(sbQuery.ToString(), DbConnection))
                {
                    if (dbCmd != null)
                    {
                        // The create statement returns no rows; the reader is only opened to run
                        // it and is disposed at once.
                        SqliteDataReader dataReader = dbCmd.ExecuteReader();
                        ComUtil.LOGI("create " + Table.Service + " table");
                        dataReader?.Dispose();
                        dbCmd.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                if (e is SqliteException || e is InvalidOperationException)
                {
                    // Logs the whole exception here, not just its message.
                    ComUtil.LOGE("failed to create " + Table.Service + " table:" + e);
                }
                else
                {
                    throw;
                }
            }
        }

        private void CreateServiceIdTable()
        {
            // Single-column table of registered ids, with the id as its primary key.
            string query = "create table if not exists " + Table.ServiceId
                + " (" + Column.ServiceId + " NVARCHAR(1024) NOT NULL UNIQUE PRIMARY KEY)";
            try
            {
                using (SqliteCommand dbCmd = new SqliteCommand(query, DbConnection))
                {
                    dbCmd.ExecuteNonQuery();
                    ComUtil.LOGI("create " + Table.ServiceId + " table");
                }
            }
            catch (Exception e)
            {
                if (e is SqliteException || e is InvalidOperationException)
                {
                    ComUtil.LOGE("failed to create " + Table.ServiceId + " table:" + e);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Called when the connection retry is success.
        /// </summary>
        protected override void OnRetrySuccess()
        {
            // After a retried connection succeeds, this registers services again through
            // ServiceController and then verifies them.
            ServiceController.RegisterServiceByDisclaimerAgree();
            ServiceController.VerifyService();
        }

        /// <summary>
        /// Translate a boolean expression option
        /// </summary>
        /// <param name="option">expression option</param>
        private static bool StringToBool(string option)
        {
            // Checks only the first two letters: "True", "true" and any text starting with "Tr" or
            // "tr" give true, while "TRUE", "False", an empty string and null give false. It reads
            // back the strings that bool.ToString writes in AddServiceParameters.
            return option != null && (option.StartsWith("Tr") || option.StartsWith("tr"));
        }

        private static void AddServiceParameters(SqliteCommand dbCmd, ServiceInfo service)
        {
            // Null strings are bound as empty strings, so a record saved here reads back with
            // empty strings where the object had null.
            dbCmd.Parameters.AddWithValue("@serviceId", service.service_id ?? string.Empty);
            dbCmd.Parameters.AddWithValue("@serviceName", service.service_name ?? string.Empty);
            dbCmd.Parameters.AddWithValue("@serviceNameSid", service.service_name_sid ?? string.Empty);
            dbCmd.Parameters.AddWithValue("@serviceIcon", service.service_icon ?? string.Empty);
            // bool.ToString gives "True" or "False", which StringToBool turns back into the same
            // bool when the row is read.
            dbCmd.Parameters.AddWithValue("@defaultOnoffOption", service.service_default_option.ToString());
            dbCmd.Parameters.AddWithValue("@onoffOption", service.service_onoff_option.ToString());
            dbCmd.Parameters.AddWithValue("@showPopup", service.service_show_popup.ToString());
            dbCmd.Parameters.AddWithValue("@popupName", service.service_popup_name ?? string.Empty);
        }

        /// <summary>
        /// Returns true if the query yields at least one row; no row and a caught database error,
        /// such as a missing table, both give false.
        /// </summary>
        private bool CheckQueryExisting(string query, string serviceId)
        {
            try
            {
                using (SqliteCommand dbCmd = new SqliteCommand(query, DbConnection))
                {
                    dbCmd.Parameters.AddWithValue("@serviceId", serviceId ?? string.Empty);
                    using (SqliteDataReader dataReader = dbCmd.ExecuteReader())
                    {
                        if (dataReader.Read())
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (e is SqliteException || e is InvalidOperationException)
                {
                    ComUtil.LOGE(e.Message);
                }
                else
                {
                    throw;
                }
            }
            return false;
        }

        private void ExecuteDeleteQuery(string query, string serviceId)
        {
            try
            {
                using (SqliteCommand dbCmd = new SqliteCommand(query, DbConnection))
                {
                    dbCmd.Parameters.AddWithValue("@serviceId", serviceId ?? string.Empty);
                    dbCmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                if (e is SqliteException || e is InvalidOperationException)
                {
                    ComUtil.LOGE(e.Message);
                }
                else
                {
                    throw;
                }
            }
        }

        // set from sqlite
        private class ServiceFromData : ServiceInfo
        {
            /// <summary>
            /// Reads columns by position, relying on the order set in CreateServiceInfoTable: id,
            /// name, name sid, icon, default option, on/off option, show popup, popup name.
            /// </summary>
            public ServiceFromData(SqliteDataReader dataReader)
            {
                this.service_id = dataReader.GetString(0);
                this.service_name = dataReader.GetString(1);
                this.service_name_sid = dataReader.GetString(2);
                this.service_icon = dataReader.GetString(3);
                this.service_default_option = StringToBool(dataReader.GetString(4));
                this.service_onoff_option = StringToBool(dataReader.GetString(5));
                this.service_show_popup = StringToBool(dataReader.GetString(6));
                this.service_popup_name = dataReader.GetString(7);
            }
        }
    }
}
