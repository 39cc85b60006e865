/*
 * Wraps one SQLite table per entity type T with generic helpers to create, query, insert, update
 * and delete rows, plus an optional in-memory ControlDBCache that mirrors the table. Static state
 * is kept per closed generic type. The first Initialize for a given T creates the table at
 * CCDB.PATH on its own short-lived connection, and later calls return at once. Instance operations
 * run on the connection a ControlDBHandler supplies, and the query builders produce SQL text that
 * ExecuteQuery and ExecuteNonQuery run. Writes go to the database first and then to the cache.
 * Reads use the cache alone whenever one exists, so it must be filled through EnableCache or
 * LoadAllCaches before it is read.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using SQLite;

namespace Tizen.TV.Service.CoBA.Common
{
    using System = global::System;
    /// <summary>
    /// The hand-written queries use typeof(T).Name as the table name, so they assume the table is
    /// named after the type. TableBase supplies the UID used as the row key throughout.
    /// </summary>
    public class ControlDB<T> where T : TableBase, new()
    {
        /// <summary>
        /// Static fields of a generic class are separate for each T, so this flag records whether
        /// the table for this T has been set up in the process, not for all tables.
        /// </summary>
        private static bool initialize = false;
        /// <summary>
        /// Lazy&lt;T&gt; runs its factory only on the first read of Value, and with the default
        /// mode only one thread runs it.
        /// </summary>
        private static readonly Lazy<ControlDB<T>> instance = new Lazy<ControlDB<T>>(() => CreateInstanceOfT());

        /// <summary>
        /// Null means caching is off. Each method tests it and either skips the cache or, for
        /// reads, uses it in place of the database.
        /// </summary>
        private ControlDBCache<T> dbCache = null;

        /// <summary>
        /// With bCache the cache is created empty. Until EnableCache or LoadAllCaches fills it, Get
        /// and List answer from the empty cache and return nothing from the database.
        /// </summary>
        public ControlDB(bool bCache = false, bool bForceCreateTable = false)
        {
            FSLogger.InfoC("[START][Cache({0})][Force CreateTable({1})] ControlDB({2}): {3}", bCache ? "T" : "F", bForceCreateTable ? "T" : "F", typeof(T).Name, CCDB.PATH);
            // Runs only once per T. A later instance with bForceCreateTable set does not create
            // the table again.
            ControlDB<T>.Initialize(bForceCreateTable);
            if(bCache)
                dbCache = new ControlDBCache<T>();
            FSLogger.InfoC("[END][Cache({0})][Force CreateTable({1})] ControlDB({2}): {3}", bCache ? "T" : "F", bForceCreateTable ? "T" : "F", typeof(T).Name, CCDB.PATH);
        }

        /// <summary>
        /// Opens and disposes a separate connection on CCDB.PATH rather than using a handler.
        /// sqlite-net's CreateTable creates the table if it is missing and otherwise adds any new
        /// mapped columns, and the result tells which case happened.
        /// </summary>
        public static void CreateTable()
        {
            using (var db = new SQLiteConnection(CCDB.PATH))
            {
                CreateTableResult createTableResult = db.CreateTable<T>();
                FSLogger.InfoC("[{0}] CreateTable: {1}, {2}", typeof(T).Name, createTableResult.GetEnumName(), CCDB.PATH);
            }
        }

        /// <summary>
        /// Forced or not, CreateTable runs on the first call. The flag only decides whether the
        /// database file is inspected and logged beforehand.
        /// </summary>
        public static void Initialize(bool bForceCreateTable = false)
        {
            FSLogger.InfoC("[START {0}][Flag({1})][Force CreateTable({2})] Initialize CreateDB: {3}", typeof(T).Name, initialize ? "TRUE" : "FALSE", bForceCreateTable ? "T" : "F", CCDB.PATH);
            if (initialize)
            {
                FSLogger.InfoC("[END {0}][Force CreateTable({1})] CreateDB is already initialized: {2}", typeof(T).Name, bForceCreateTable ? "T" : "F", CCDB.PATH);
                return;
            }

            // Set before the table is created, so a CreateTable that throws still leaves this T
            // marked as initialized.
            initialize = true;

            if (!bForceCreateTable)
            {
                System.IO.FileInfo info = new System.IO.FileInfo(CCDB.PATH);
                // Both a missing file and a zero-length file go to the no-DB branch. This is only
                // logged, and CreateTable below creates the file and table either way.
                if (info.Exists && info.Length > 0)
                {
                    FSLogger.InfoC("[{0}][Force CreateTable({1})] DB exist({2}). CreateTable if missing: {3}", typeof(T).Name, bForceCreateTable ? "T" : "F", info.Length, CCDB.PATH);
                }
                else
                {
                    FSLogger.InfoC("[{0}][Force CreateTable({1})] No DB File({2})", typeof(T).Name, bForceCreateTable ? "T" : "F", CCDB.PATH);
                }
            }
            CreateTable();
            FSLogger.InfoC("[END {0}][Force CreateTable({1})] Initialized CreateDB: {2}", typeof(T).Name, bForceCreateTable ? "T" : "F", CCDB.PATH);
        }

        /// <summary>
        /// Factory for the lazy instance. It makes sure the table exists before the object is
        /// built.
        /// </summary>
        private static ControlDB<T> CreateInstanceOfT()
        {
            ControlDB<T>.Initialize(false);
            return Activator.CreateInstance(typeof(ControlDB<T>), true) as ControlDB<T>;
        }

        public bool HasCache()
        {
            return dbCache != null ? true : false;
        }

        /// <summary>
        /// Either makes a new cache or empties the existing one, then loads every row from the
        /// database through the handler. A repeat call therefore rebuilds the cache instead of
        /// adding duplicates.
        /// </summary>
        public void EnableCache(ControlDBHandler handler)
        {
            if(dbCache == null)
            {
                dbCache = new ControlDBCache<T>();
            }
            else
            {
                this.dbCache.ClearCache();
                FSLogger.DebugC("[SQLiteDB({0}) Debug] Cache is cleared", typeof(T).Name);
            }
            LoadAllCaches(handler);
            FSLogger.InfoC("[SQLiteDB({0}) Info] Cache is enabled", typeof(T).Name);
        }


        /// <summary>
        /// Clears the cache before dropping it, so any other holder of the same cache object sees
        /// it emptied. Afterwards every read goes to the database.
        /// </summary>
        public void DisableCache()
        {
            if(dbCache != null)
            {
                this.dbCache.ClearCache();
                dbCache = null;
                FSLogger.DebugC("[SQLiteDB({0}) Debug] Cache is cleared", typeof(T).Name);
            }
            FSLogger.InfoC("[SQLiteDB({0}) Info] Cache is disabled", typeof(T).Name);
        }

        /// <summary>
        /// Adds every row of the table to the cache without clearing it first. Calling this twice
        /// adds the same rows again unless the cache handles duplicates itself. ReloadAllCaches
        /// clears the cache first.
        /// </summary>
        public void LoadAllCaches(ControlDBHandler handler)
        {
            if(dbCache == null)
            {
                FSLogger.ErrorC("[SQLiteDB({0}) Error] LoadAllCaches is failed", typeof(T).Name);
                return;
            }

            using (new CheckTime("LoadAllCaches " + typeof(T).Name))
                dbCache.AddCaches(ExecuteQuery(handler, GetQueryString()));
        }

        public void ReloadAllCaches(ControlDBHandler handler)
        {
            if (dbCache == null)
            {
                FSLogger.ErrorC("[SQLiteDB({0}) Error] ReloadAllCaches is failed", typeof(T).Name);
                return;
            }

            this.dbCache.ClearCache();
            LoadAllCaches(handler);
            FSLogger.InfoC("[SQLiteDB({0}) Info] Cache is reloaed", typeof(T).Name);
        }

        /// <summary>
        /// Keeps the cache object, so caching stays on and later Get and List calls return nothing
        /// until the cache is reloaded. DisableCache is the call that switches reads back to the
        /// database.
        /// </summary>
        public void ClearCache()
        {
            if (dbCache == null)
            {
                FSLogger.ErrorC("[SQLiteDB({0}) Error] ClearCache is failed", typeof(T).Name);
                return;
            }

            this.dbCache.ClearCache();
            FSLogger.InfoC("[SQLiteDB({0}) Info] Cache is cleared", typeof(T).Name);
        }

        /// <summary>
        /// Doubles each double quote so the value can sit inside the double-quoted literals built
        /// below. For example, a"b becomes a""b. A null value stays null and interpolates as an
        /// empty string.
        /// </summary>
        private static string EscapeValue(string value)
        {
            return value?.Replace("\"", "\"\"");
        }

        public string GetQueryString()
        {
            return "SELECT * FROM " + typeof(T).Name;
        }

        public string GetQueryStringWithTable(string tableName)
        {
            return "SELECT * FROM " + tableName;
        }

        /// <summary>
        /// For a type named Foo and id 7, this gives SELECT * FROM Foo Where UID="7".
        /// </summary>
        public string GetQueryString(int id)
        {
            return GetQueryString() + $" Where UID=\"{id}\"";
        }

        public string GetQueryStringWithTable(string tableName, int id)
        {
            return GetQueryStringWithTable(tableName) + $" Where UID=\"{id}\"";
        }

        public string GetQueryStringWithTable(string tableName, string id)
        {
            return GetQueryStringWithTable(tableName) + $" Where UID=\"{EscapeValue(id)}\"";
        }

        public string GetQueryString(string key, string value)
        {
            return GetQueryString() + $" Where {key}=\"{EscapeValue(value)}\"";
        }

        /// <summary>
        /// The number is not quoted. For example, entityUID and 3 give SELECT * FROM Foo Where
        /// entityUID=3, while the string overload gives entityUID="3".
        /// </summary>
        public string GetQueryString(string key, int value)
        {
            return GetQueryString() + $" Where {key}={value}";
        }

        /// <summary>
        /// The values text is inserted as given. Callers pass either a comma list or placeholders
        /// such as "?, ?", which gives SELECT * FROM Foo Where UID IN(?, ?).
        /// </summary>
        public string GetWhereInQueryString(string key, string values)
        {
            return GetQueryString() + $" Where {key} IN(" + values + ")";
        }

        /// <summary>
        /// Selects only T's columns for rows whose entityUID equals the UID of some row in
        /// joinTableName. This assumes both tables have those columns.
        /// </summary>
        public string GetJoinQueryString(string joinTableName)
        {
            return "SELECT " + typeof(T).Name + ".* FROM "
                + typeof(T).Name + " INNER JOIN (SELECT * FROM "
                + joinTableName + ") AS tmpJoinTable ON "
                + typeof(T).Name + ".entityUID = tmpJoinTable.UID";
        }

        /// <summary>
        /// Unlike the other string overloads, the value is neither quoted nor escaped. A text value
        /// must already carry its own quotes.
        /// </summary>
        public string GetJoinQueryString(string joinTableName, string key, string value)
        {
            return "SELECT " + typeof(T).Name + ".* FROM "
                + typeof(T).Name + " INNER JOIN (SELECT * FROM "
                + joinTableName + " WHERE " + key + " = " + value + ") AS tmpJoinTable ON "
                + typeof(T).Name + ".entityUID = tmpJoinTable.UID";
        }

        public string GetJoinQueryString(string joinTableName, string key, int value)
        {
            return $"SELECT {typeof(T).Name}.* FROM {typeof(T).Name} INNER JOIN (SELECT * FROM {joinTableName} WHERE {key} = {value}) AS tmpJoinTable ON {typeof(T).Name}.entityUID = tmpJoinTable.UID";
        }

        public string GetDeleteQueryString()
        {
            return "DELETE FROM " + typeof(T).Name;
        }

        public string GetDeleteQueryString(string key, string value)
        {
            return GetDeleteQueryString() + $" WHERE {key}=\"{EscapeValue(value)}\"";
        }

        public string GetDeleteQueryString(string key, int value)
        {
            return GetDeleteQueryString() + $" WHERE {key}={value}";
        }

        public string GetDeleteWhereInQueryString(string key, string values)
        {
            return GetDeleteQueryString() + $" Where {key} IN(" + values + ")";
        }

        /// <summary>
        /// Runs on the handler's connection rather than opening one, and maps each result row to a
        /// new T by column name.
        /// </summary>
        public List<T> ExecuteQuery(ControlDBHandler handler, string sqlCommandText)
        {
            SQLiteCommand dbCommand = new SQLiteCommand(handler.Handle());
            dbCommand.CommandText = sqlCommandText;
            FSLogger.DebugC("ExecuteDBCommand SqlCommandText:{0}", dbCommand.CommandText);
            return dbCommand.ExecuteQuery<T>();
        }

        public int ExecuteNonQuery(ControlDBHandler handler, string sqlCommandText)
        {
            SQLiteCommand dbCommand = new SQLiteCommand(handler.Handle());
            dbCommand.CommandText = sqlCommandText;
            FSLogger.DebugC("ExecuteNonQuery SqlCommandText:{0}", dbCommand.CommandText);
            return dbCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Inserts a fresh default T and returns its UID as it stands after the insert. If an
        /// attempt throws, the loop logs it, waits 10 ms and tries again. When attempt index 5
        /// fails, the exception is rethrown, so there are at most six attempts in total. The cache
        /// is updated only after a successful insert.
        /// </summary>
        public int Alloc(ControlDBHandler handler)
        {
            using (new CheckTime("Alloc"))
            {
                T data = new T();
                int createResult = 0;

                for (int i = 0; ; i++)
                {
                    try
                    {
                        createResult = handler.Handle().Insert(data);
                    }
                    catch (Exception e)
                    {
                        createResult = -1;
                        FSLogger.ErrorC("Exception : {0} Retry : {1}", e.Message, i);
                        if (i >= 5)
                        {
                            throw e;
                        }
                        Thread.Sleep(10);
                    }
                    // A successful insert returns a row count of zero or more and ends the loop. A
                    // caught exception leaves -1 and goes round again.
                    if (createResult > -1)
                        break;
                }
                dbCache?.AddCache(data);
                return data.UID;
            }
        }

        /// <summary>
        /// Same retry rule as the parameterless Alloc, but it inserts the caller's object. That
        /// object is the one added to the cache and whose UID is returned.
        /// </summary>
        public int Alloc(ControlDBHandler handler, T data)
        {
            using (new CheckTime("Alloc with T (" + typeof(T).Name + ")"))
            {
                int createResult = 0;

                for (int i = 0; ; i++)
                {
                    try
                    {
                        createResult = handler.Handle().Insert(data);
                    }
                    catch (Exception e)
                    {
                        createResult = -1;
                        FSLogger.ErrorC("Exception : {0} Retry : {1}", e.Message, i);
                        if (i >= 5)
                        {
                            throw e;
                        }
                        Thread.Sleep(10);
                    }
                    if (createResult > -1)
                        break;
                }
                dbCache?.AddCache(data);
                return data.UID;
            }
        }

        /// <summary>
        /// Update returns the number of rows changed. Zero, when no row has this UID, still ends
        /// the retry loop, and the cache is still updated with the data. If all six attempts throw,
        /// the exception leaves before the cache is touched.
        /// </summary>
        public void Update(ControlDBHandler handler, T data)
        {
            using (new CheckTime($"[ControlDB Perf] [T ({typeof(T).Name})] Update: UID ({data.UID})"))
            {
                int updatedItems = 0;

                for (int i = 0; ; i++)
                {
                    try
                    {
                        updatedItems = handler.Handle().Update(data);
                    }
                    catch (Exception e)
                    {
                        updatedItems = -1;
                        FSLogger.ErrorC("Exception : {0} Retry : {1}", e.Message, i);
                        if (i >= 5)
                        {
                            throw e;
                        }
                        Thread.Sleep(10);
                    }
                    if (updatedItems > -1)
                        break;
                }
                FSLogger.DebugC("[ControlDB Debug] [T (" + typeof(T).Name + ")] Updated Data Count (" + updatedItems + ")");
            }
            dbCache?.UpdateCache(data);
        }

        /// <summary>
        /// Convert.ToInt32 turns a null id into 0 and throws FormatException on text that is not a
        /// number.
        /// </summary>
        public void Delete(ControlDBHandler handler, string id)
        {
            Delete(handler, Convert.ToInt32(id));
        }

        /// <summary>
        /// Deletes by primary key with the same six-attempt retry rule. The cache entry is removed
        /// only after the database delete returns, even when zero rows were deleted.
        /// </summary>
        public void Delete(ControlDBHandler handler, int id)
        {
            using (new CheckTime($"[ControlDB Perf] [T ({typeof(T).Name})] Delete: UID ({id})"))
            {
                int deleteRet = 0;

                for (int i = 0; ; i++)
                {
                    try
                    {
                        deleteRet = handler.Handle().Delete<T>(id);
                    }
                    catch (Exception e)
                    {
                        deleteRet = -1;
                        FSLogger.ErrorC("Exception : {0} Retry : {1}", e.Message, i);
                        if (i >= 5)
                        {
                            throw e;
                        }
                        Thread.Sleep(10);
                    }
                    if (deleteRet > -1)
                        break;
                }

                FSLogger.DebugC("[ControlDB Debug] [T (" + typeof(T).Name + ")] Deleted Data Count (" + deleteRet + ")");
            }
            dbCache?.DeleteCache(id);
        }

        /// <summary>
        /// The value is parsed as an integer, so the string overload fits only numeric columns.
        /// </summary>
        public void Delete(ControlDBHandler handler, string key, string value)
        {
            Delete(handler, key, Convert.ToInt32(value));
        }

        /// <summary>
        /// Reads the matching rows first so the later delete can be checked against their count and
        /// the cache can be pruned with the full rows. If nothing matches, it returns without
        /// running any delete.
        /// </summary>
        public void Delete(ControlDBHandler handler, string key, int value)
        {
            List<T> deleteList = null;
            using (new CheckTime($"[ControlDB Perf] [T ({typeof(T).Name})] Get List: Key ({key}) / Value ({value})"))
            {
                deleteList = ExecuteQuery(handler, GetQueryString(key, value));
            }
            FSLogger.DebugC("[ControlDB Debug] [T (" + typeof(T).Name + ")] Delete Table Data Count (" + (deleteList != null ? deleteList.Count : 0) + ")");

            if (deleteList == null || deleteList.Count == 0)
            {
                FSLogger.ErrorC("[ControlDB Error] [T (" + typeof(T).Name + ")] There are no datas to delete: Key (" + key + ") / Value (" + value + ")");
                return;
            }

            using (new CheckTime($"[ControlDB Perf] [T ({typeof(T).Name})] Delete: Key ({key}) / Value ({value})"))
            {
                int deleteCount = ExecuteNonQuery(handler, GetDeleteQueryString(key, value));
                // A mismatch means rows changed between the select and the delete, or the two
                // statements matched differently. It is only logged, and the cache is still pruned
                // from the earlier list.
                if (deleteCount != deleteList.Count)
                    FSLogger.ErrorC("[ControlDB Error] [T (" + typeof(T).Name + ")] Invalid DB Data!!! Delete DB Items (" + deleteCount + ") != Table Data Count (" + deleteList.Count + ")");
                else
                    FSLogger.DebugC("[ControlDB Debug] [T (" + typeof(T).Name + ")] ExecuteNonQuery: Deleted Count (" + deleteCount + ")");
            }

            // Cache pruning depends on the key: entityUID and elementUID remove every row read
            // above, UID removes the single id, and any other key leaves the cache unchanged.
            if (string.Compare(key, "entityUID") == 0 || string.Compare(key, "elementUID") == 0)
            {
                dbCache?.DeleteCaches(deleteList);
            }
            else if (string.Compare(key, "UID") == 0)
            {
                dbCache?.DeleteCache(value);
            }
        }

        /// <summary>
        /// The values must be a comma-separated list that is valid inside IN(...), such as "3, 5".
        /// Each entry is then trimmed and removed from the cache as a string, here "3" and "5".
        /// </summary>
        public void DeleteList(ControlDBHandler handler, string key, string values)
        {
            using (new CheckTime("[ControlDB Perf] [T (" + typeof(T).Name + ")] Delete: Key (" + key + ") / Values (" + values + ")"))
            {
                string sql = GetDeleteWhereInQueryString(key, values);
                int deleteCount = ExecuteNonQuery(handler, sql);
                FSLogger.InfoC("[ControlDB Debug][T ({0})] Deleted Data Count({1}), Query({2})", typeof(T).Name, deleteCount, sql);
            }

            if(dbCache != null)
            {
                string[] array = values?.Split(',');
                if (array != null)
                {
                    foreach (string value in array)
                    {
                        dbCache?.DeleteCache(value.Trim());
                    }
                }
            }
        }

        /// <summary>
        /// With a cache, the answer comes only from the cache, with no database fallback. Without
        /// one, it returns the first matching row, or default(T), which is null for a class, when
        /// there is none.
        /// </summary>
        public T Get(ControlDBHandler handler, int id)
        {
            using (new CheckTime($"Get(): {typeof(T).Name} ID:{id}"))
            {
                if (dbCache != null)
                {
                    FSLogger.DebugC("[DB Cache - {0}] Get(): UID({1})", typeof(T).Name, id);
                    return dbCache.GetCache(id);
                }
                else
                {
                    var resultArr = ExecuteQuery(handler, GetQueryString(id));
                    if (resultArr == null || resultArr?.Count == 0)
                        return default(T);

                    FSLogger.DebugC("[DB Query - {0}] Get(): DataCount({1}) / {2}", typeof(T).Name, resultArr.Count, GetQueryString(id));
                    return resultArr[0];
                }
            }
        }

        /// <summary>
        /// Without a cache, an empty or null key lists the whole table. Otherwise the value is
        /// compared as a quoted string, as in key="value".
        /// </summary>
        public List<T> List(ControlDBHandler handler, string key, string value)
        {
            using (new CheckTime("[SQLiteDB(" + typeof(T).Name + ") CheckTime] List: Key(" + key + "), Value(" + value + ")"))
            {
                if (dbCache != null)
                {
                    FSLogger.DebugC("[DB Cache - {0}] List(): Key({1}), Value({2})", typeof(T).Name, key, value);
                    return dbCache.GetCacheList(key, value);
                }
                else
                {
                    string query;
                    if (string.IsNullOrEmpty(key))
                    {
                        query = GetQueryString();
                    }
                    else
                    {
                        query = GetQueryString(key, value);
                    }
                    FSLogger.DebugC("[DB Query - {0}] List(): {1}", typeof(T).Name, query);
                    return ExecuteQuery(handler, query);
                }
            }
        }

        /// <summary>
        /// Converts the number to text and reuses the string overload, so the value is quoted. For
        /// example, 5 gives entityUID="5".
        /// </summary>
        public List<T> List(ControlDBHandler handler, string key, int value)
        {
            return this.List(handler, key, value.ToString());
        }

        public List<T> JoinList(ControlDBHandler handler, string joinTableName, string key, string value)
        {
            // Null becomes 0 and non-numeric text throws FormatException.
            return this.JoinList(handler, joinTableName, key, Convert.ToInt32(value));
        }

        /// <summary>
        /// A join cannot be answered from the cache, so with a cache present this only logs and
        /// still queries the database. An empty key joins against the whole of joinTableName.
        /// </summary>
        public List<T> JoinList(ControlDBHandler handler, string joinTableName, string key, int value)
        {
            using (new CheckTime($"[SQLiteDB({typeof(T).Name}) CheckTime] Join Table Name ({joinTableName}) / Key ({key}) / Value ({value})"))
            {
                if (dbCache != null)
                {
                    FSLogger.ErrorC("[SQLiteDB ({0}) Exception] Join Table Name ({1}) / Key ({2}) / Value ({3})", typeof(T).Name, joinTableName, key, value);
                }

                string query;
                if (string.IsNullOrEmpty(key))
                {
                    query = GetJoinQueryString(joinTableName);
                }
                else
                {
                    query = GetJoinQueryString(joinTableName, key, value);
                }
                FSLogger.DebugC("[SQLiteDB({0}) Debug] Join List: SQL Command ({1})", typeof(T).Name, query);

                return ExecuteQuery(handler, query);
            }
        }

        /// <summary>
        /// Takes UIDs joined by underscores. For example, "12_7_30" gives the tokens 12, 7 and 30,
        /// which are matched against entityUID. The rows are returned in whatever order the cache
        /// or database yields, and the result is never null: empty input and no matches both give
        /// an empty list.
        /// </summary>
        public List<T> JoinList(ControlDBHandler handler, string uidList)
        {
            using (new CheckTime("[SQLiteDB(" + typeof(T).Name + ") CheckTime] UIDList(" + uidList + ")"))
            {
                if (uidList == null || uidList.Length == 0)
                {
                    FSLogger.InfoC("[SQLiteDB ({0})] Empty UIDList", typeof(T).Name);
                    return new List<T>();
                }

                string[] list = uidList.Split('_');
                if (list == null || list.Length == 0)
                {
                    FSLogger.ErrorC("[SQLiteDB ({0}) Exception] Invalid UIDList({1})", typeof(T).Name, uidList);
                    return new List<T>();
                }

                List<T> listResult;
                if (dbCache != null)
                    listResult = dbCache.GetCacheListByList("entityUID", list);
                else
                    listResult = handler.Handle().Query<T>(GetWhereInQueryString("entityUID", string.Join(", ", Array.ConvertAll(list, s => "?"))), (object[])list);
                if (listResult == null || listResult.Count == 0)
                {
                    FSLogger.ErrorC("[SQLiteDB ({0})][Split ListCount({1})]", typeof(T).Name, list.Length);
                    return new List<T>();
                }
                return listResult;
            }
        }

        /// <summary>
        /// Loads every row matching key=value, then returns them in the order the
        /// underscore-separated childList names their UIDs. For example, childList "4_9_2" with
        /// rows 2 and 4 present gives [4, 2], and 9 is logged and skipped. A token that appears
        /// twice produces the same row twice.
        /// </summary>
        public List<T> SortedList(ControlDBHandler handler, string key, int value, string childList)
        {
            List<T> result = new List<T>();
            if (childList == null || childList.Length == 0)
            {
                FSLogger.InfoC("[SQLiteDB ({0}) Info] Empty Child List: Key({1}), Value({2})", typeof(T).Name, key, value);
                return result;
            }

            FSLogger.InfoC("[DB Cache - {0}] {1}: Key({2}), Value({3})", typeof(T).Name, childList, key, value);
            string[] childListArr = childList.Split('_');
            if (childListArr == null || childListArr.Length == 0)
            {
                FSLogger.ErrorC("[SQLiteDB ({0}) Exception] Invalid Child List: Key({1}), Value({2}), Child List({3})", typeof(T).Name, key, value, childList);
                return result;
            }

            using (new CheckTime($"[SQLiteDB ({typeof(T).Name}) Info] [Split List Count ({childListArr.Length})]"))
            {
                List<T> datas;

                if (dbCache != null)
                {
                    datas = dbCache.GetCacheList(key, value);
                    FSLogger.DebugC("[DB Cache - {0}] SortedList(): Key({1}), Value({2}), DataCount({3})", typeof(T).Name, key, value, datas?.Count ?? -1);
                }
                else
                {
                    string query = GetQueryString(key, value);
                    datas = ExecuteQuery(handler, query);
                    FSLogger.DebugC("[DB Query - {0}] SortedList(): {1} / DataCount({2})", typeof(T).Name, query, datas?.Count ?? -1);
                }

                if (datas == null || datas.Count == 0)
                {
                    FSLogger.ErrorC("[SQLiteDB ({0}) Info] [Split List Count ({1})] There are no datas in DB: Key({2}), Value({3})", typeof(T).Name, childListArr.Length, key, value);
                    return result;
                }

                foreach (string uid in childListArr)
                {
                    // Matches by UID.ToString(), so tokens must be plain decimal with no spaces or
                    // leading zeros. For example, "09" never matches UID 9.
                    T foundData = datas.Find(o => o.UID.ToString() == uid);
                    if (foundData == null)
                    {
                        FSLogger.ErrorC("[Exception] [SQLiteDB ({0}) Info] [Split List Count ({1})] Can not find data in DB: UID({2}), Key({3}), Value({4})", typeof(T).Name, childListArr.Length, uid, key, value);
                        FSLogger.Exception(new Exception("SortedList: Can not find data in DB"));
                        continue;
                    }

                    result.Add(foundData);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the slice [start, start+count) of the underscore-separated childList as rows in
        /// that order. For example, "10_11_12_13" with start 1 and count 2 gives rows 11 and 12.
        /// Any invalid range or count mismatch yields an empty list.
        /// </summary>
        public List<T> RangeSortedList(ControlDBHandler handler, int start, int count, string childList)
        {
            List<T> result = new List<T>();
            if (start < 0 || count < 1)
            {
                FSLogger.InfoC("[SQLiteDB ({0})] Invalid Range: Start({1}), Count({2})", typeof(T).Name, start, count);
                return result;
            }

            if (childList == null || childList.Length == 0)
            {
                FSLogger.InfoC("[SQLiteDB ({0})] Empty Child List: Start({1}), Count({2})", typeof(T).Name, start, count);
                return result;
            }

            string[] childListArr = childList.Split('_');
            if (childListArr == null || childListArr.Length == 0)
            {
                FSLogger.ErrorC("[SQLiteDB ({0}) Exception] Invalid Child List: Start({1}), Count({2}), ChildList({3})", typeof(T).Name, start, count, childList);
                return result;
            }

            // Requires the whole range to lie inside the list. With four tokens, start 3 and count
            // 2 gives 5 > 4 and is rejected.
            if ((start + count) > childListArr.Length)
            {
                FSLogger.ErrorC("[SQLiteDB ({0}) Exception] Invalid Child List: Start({1}), Count({2}), Split ListCount({3})", typeof(T).Name, start, count, childListArr.Length);
                return result;
            }

            string[] rangeChildList = new string[count];
            Array.Copy(childListArr, start, rangeChildList, 0, count);
            FSLogger.ErrorC("[SQLiteDB ({0})] rangeChildList Count({1}), ChildList({2}), Start({3}), Count({4})", typeof(T).Name, rangeChildList.Length, childList, start, count);

            using (new CheckTime($"[SQLiteDB ({typeof(T).Name})][Split ListCount({childListArr.Length})] Start({start}), Count({count})"))
            {
                List<T> datas = null;

                if (dbCache != null)
                {
                    datas = dbCache.GetCacheListByList("UID", rangeChildList);
                    FSLogger.DebugC("[DB Cache - {0}] RangeSortedList(): DataCount({1}), ChildList({2}), SplitCount({3}), Start({4}), Count({5})", typeof(T).Name, datas?.Count ?? -1, childList, childListArr.Length, start, count);
                }
                else
                {
                    string placeholders = null;
                    // Produces count placeholders joined by ", ". For example, count 3 gives "?,
                    // ?, ?", and the query becomes ... Where UID IN(?, ?, ?) with the range tokens
                    // bound to them.
                    for (int index = 0; index < count; index++)
                    {
                        if (placeholders == null)
                        {
                            placeholders = "?";
                        }
                        else
                        {
                            placeholders = placeholders + ", ?";
                        }
                    }
                    string query = GetWhereInQueryString("UID", placeholders);
                    FSLogger.DebugC("ExecuteDBCommand SqlCommandText:{0}", query);
                    datas = handler.Handle().Query<T>(query, (object[])rangeChildList);
                    FSLogger.DebugC("[DB Query - {0}] RangeSortedList(): DataCount({1}) / {2} / UIDs({3})", typeof(T).Name, datas?.Count ?? -1, query, string.Join(", ", rangeChildList));
                }

                if (datas == null || datas.Count == 0)
                {
                    FSLogger.ErrorC("[SQLiteDB ({0})][Split ListCount({1})] No datas in DB: ChildList({2}), Start({3}), Count({4})", typeof(T).Name, childListArr.Length, childList, start, count);
                    return result;
                }

                // Every requested UID must come back exactly once. Without a cache, a range that
                // repeats a token, such as 5_5, yields one row for two slots and so returns empty
                // here.
                if (datas.Count != count)
                {
                    FSLogger.ErrorC("[SQLiteDB ({0})][Split ListCount({1})] Data Count is not matched: ChildList({2}), Start({3}), Count({4})", typeof(T).Name, childListArr.Length, childList, start, count);
                    return result;
                }

                for (int index = 0; index < count; index++)
                {
                    // The rows come back in database or cache order, so each slot is looked up by
                    // UID to restore the childList order.
                    T foundData = datas.Find(o => o.UID.ToString() == rangeChildList[index]);
                    if (foundData == null)
                    {
                        FSLogger.ErrorC("[SQLiteDB ({0})][Split ListCount({1})] Can not find data in DB: Index({2}), EntityUID({3}), Start({4}), Count({5})", typeof(T).Name, childListArr.Length, index, childListArr[index], start, count);
                        // Returns the rows found so far rather than an empty list.
                        return result;
                    }

                    result.Add(foundData);
                }
                FSLogger.InfoC("[SQLiteDB ({0})][Split ListCount({1})] Sorted ListCount({2}), Start({3}), Count({4})", typeof(T).Name, childListArr.Length, result.Count, start, count);
            }

            return result;
        }
    } // class ControllDB
} // namespace Tizen.TV.Service.CoBA.Common
