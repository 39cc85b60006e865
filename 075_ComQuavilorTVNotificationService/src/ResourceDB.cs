/*
 * Wraps the SQLite table resource_list, which maps a tag to an icon string and a thumbnail string.
 * Access goes through a single lazily created instance whose database file sits under the app's
 * shared resource path. The class overrides the VerifyTable, CreateTable and Migration hooks of
 * the base DBManager, which supplies DbConnection. Each query method uses a parameterised command
 * and treats a SqliteException or InvalidOperationException by logging it and returning a default
 * value. Any other exception is rethrown.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Application;
using Mono.Data.Sqlite;

namespace Com.Quavilor.TV.NotificationServiceApp
{
    class ResourceDB : DBManager
    {
        /// <summary>
        /// Backing field for Instance; it is created on the first read of Instance and reused after
        /// that.
        /// </summary>
        private static ResourceDB ServiceDBManager = null;
        public static ResourceDB Instance
        {
            get
            {
                if (ServiceDBManager == null)
                {
                    ServiceDBManager = new ResourceDB();
                }
                return ServiceDBManager;
            }
        }

        /// <summary>
        /// The database file is .resource-list.db under Resource.Path.SharedRes; the second
        /// argument is passed to DBManager as it stands.
        /// </summary>
        private ResourceDB() : base(Resource.Path.SharedRes + "/.resource-list.db", 0)
        {
            ComUtil.LOGI("run constructor");
        }

        /// <summary>
        /// Returns every tag in the table, or an empty list when it has no rows. Returns null when
        /// the query fails with a logged SqliteException or InvalidOperationException, so callers
        /// must tell null apart from empty.
        /// </summary>
        public IList<string> GetResourceList()
        {
            string query = "select * from resource_list;";

            try
            {
                using (SqliteCommand cmd = new SqliteCommand(query, DbConnection))
                {
                    using (SqliteDataReader reader = cmd.ExecuteReader())
                    {
                        var lst = new List<string>();
                        while (reader.Read())
                            lst.Add(reader["tag"].ToString());
                        return lst;
                    }
                }
            }
            catch (Exception e)
            {
                if ((e is SqliteException) || (e is InvalidOperationException))
                {
                    ComUtil.LOGE(e.Message);
                }
                else
                {
                    throw e;
                }
            }

            return null;
        }

        /// <summary>
        /// Both outputs stay null when no row has this tag or the query fails. Since tag is the
        /// primary key, at most one row is read. A NULL column comes back as DBNull, whose ToString
        /// gives an empty string, so a stored NULL icon yields "" rather than null.
        /// </summary>
        public void GetResource(string tag, out string icon, out string thumbnail)
        {
            icon = null;
            thumbnail = null;
            string query = "select * from resource_list where tag = @tag;";

            try
            {
                using (SqliteCommand cmd = new SqliteCommand(query, DbConnection))
                {
                    cmd.Parameters.AddWithValue("@tag", tag);
                    using (SqliteDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            icon = reader["icon"].ToString();
                            thumbnail = reader["thumbnail"].ToString();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if ((e is SqliteException) || (e is InvalidOperationException))
                {
                    ComUtil.LOGE(e.Message);
                }
                else
                {
                    throw e;
                }
            }
            return;
        }

        /// <summary>
        /// True as soon as one row matches; false when none does or when the query fails, so a
        /// database error reads the same as an absent tag.
        /// </summary>
        public bool IsExistResource(string tag)
        {
            string query = "select * from resource_list where tag = @tag;";

            try
            {
                using (SqliteCommand cmd = new SqliteCommand(query, DbConnection))
                {
                    cmd.Parameters.AddWithValue("@tag", tag);
                    using (SqliteDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.Read())
                            return true;
                    }
                }
            }
            catch (Exception e)
            {
                if ((e is SqliteException) || (e is InvalidOperationException))
                {
                    ComUtil.LOGE(e.Message);
                }
                else
                {
                    throw e;
                }
            }
            return false;
        }

        /// <summary>
        /// Changes nothing and reports nothing when no row has this tag, so adding a new tag needs
        /// InsertResource instead.
        /// </summary>
        public void UpdateResource(string tag, string icon, string thumbnail)
        {
            string query = "update resource_list set icon = @icon, thumbnail = @thumbnail where tag = @tag;";
            try
            {
                using (SqliteCommand cmd = new SqliteCommand(query, DbConnection))
                {
                    cmd.Parameters.AddWithValue("@icon", icon);
                    cmd.Parameters.AddWithValue("@thumbnail", thumbnail);
                    cmd.Parameters.AddWithValue("@tag", tag);
                    ComUtil.LOGI("update item:" + tag);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                if ((e is SqliteException) || (e is InvalidOperationException))
                {
                    ComUtil.LOGE(e.Message);
                }
                else
                {
                    throw e;
                }
            }
            return;
        }

        /// <summary>
        /// Deleting a tag that is not stored affects no rows and raises no error.
        /// </summary>
        public void DeleteResource(string tag)
        {
            string query = "delete from resource_list where tag = @tag;";

            try
            {
                using (SqliteCommand cmd = new SqliteCommand(query, DbConnection))
                {
                    cmd.Parameters.AddWithValue("@tag", tag);
                    ComUtil.LOGI("delete item:" + tag);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                if ((e is SqliteException) || (e is InvalidOperationException))
                {
                    ComUtil.LOGE(e.Message);
                }
                else
                {
                    throw e;
                }
            }

            return;
        }

        /// <summary>
        /// tag is UNIQUE, so inserting an existing tag fails with a SqliteException, which is
        /// logged rather than thrown.
        /// </summary>
        public void InsertResource(string tag, string icon, string thumbnail)
        {
            string query = "insert into resource_list ('tag', 'icon', 'thumbnail') " +
                "VALUES (@tag, @icon, @thumbnail);";
            try
            {
                using (SqliteCommand cmd = new SqliteCommand(query, DbConnection))
                {
                    cmd.Parameters.AddWithValue("@tag", tag);
                    cmd.Parameters.AddWithValue("@icon", icon);
                    cmd.Parameters.AddWithValue("@thumbnail", thumbnail);
                    ComUtil.LOGI("insert item:" + tag);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                if ((e is SqliteException) || (e is InvalidOperationException))
                {
                    ComUtil.LOGE(e.Message);
                }
                else
                {
                    throw e;
                }
            }
            return;
        }

        /// <summary>
        /// Recreates the table when it is missing, so the query methods can find it.
        /// </summary>
        protected override void VerifyTable()
        {
            if (!IsExistTable("resource_list"))
            {
                ComUtil.LOGE("recovery table: resource_list");
                CreateTable();
            }
        }

        /// <summary>
        /// "if not exists" makes the call harmless when the table is already there. SQLite does not
        /// enforce the NVARCHAR lengths given here.
        /// </summary>
        protected override void CreateTable()
        {
            string queryCreateTable = "create table if not exists resource_list (tag NVARCHAR(2048) NOT NULL UNIQUE PRIMARY KEY, icon NVARCHAR(1024) NULL, thumbnail NVARCHAR(1024) NULL)";

            try
            {
                using (SqliteCommand cmd = new SqliteCommand(queryCreateTable, DbConnection))
                {
                    if (cmd != null)
                    {
                        // The reader returned for this statement carries no rows and is disposed
                        // right away.
                        var reader = cmd.ExecuteReader();
                        ComUtil.LOGI("create resource_list table");

                        reader?.Dispose();
                        cmd.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                if ((e is SqliteException) || (e is InvalidOperationException))
                {
                    ComUtil.LOGE(e.Message);
                }
                else
                {
                    throw e;
                }
            }
        }

        /// <summary>
        /// Leaves an existing database unchanged and only writes the log line.
        /// </summary>
        protected override void Migration()
        {
            ComUtil.LOGI("no migration needed");
        }

    }
}
