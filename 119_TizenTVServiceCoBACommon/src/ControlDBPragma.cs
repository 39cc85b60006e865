using System;
using SQLite;

namespace Tizen.TV.Service.CoBA.Common
{
    public static class ControlDBPragma
    {
        public static T ExecutePragmaCommand<T>(string query)
        {
            FSLogger.Info("[Start] Execute Pragma Command: {0}, {1}", query, CCDB.PATH);

            try
            {
                T result;
                // The connection is separate, so the query runs outside any transaction held by a
                // ControlDBHandler and is closed before returning.
                using (SQLiteConnection conn = new SQLiteConnection(CCDB.PATH, true))
                {
                    result = conn.ExecuteScalar<T>(query);
                }

                FSLogger.Info("[End] Result: {0}", result.ToString());
                return result;
            }
            catch (SQLiteException ex)
            {
                FSLogger.Error("[SQLiteDB Exception] Failed to execute pragma command({0}): {1}, {2}", query, ex.Message, CCDB.PATH);
                FSLogger.Exception(ex);
                return default(T);
            }
            catch (Exception ex)
            {
                FSLogger.Error("[Exception] Failed to execute pragma command({0}): {1}, {2}", query, ex.Message, CCDB.PATH);
                FSLogger.Exception(ex);
                return default(T);
            }
        }
    }
}
