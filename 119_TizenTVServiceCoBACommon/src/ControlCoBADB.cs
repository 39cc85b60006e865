/*
 * Holds the Id and Parent column names shared across table schemas, including the Id column
 * ControlCoBADB uses in its WHERE clauses, and the database file path under DB.PATH_DATA, which is
 * logged on every read. TableBase and DataBase are plain record shapes.
 */
using System;
using System.IO;

namespace Tizen.TV.Service.CoBA.Common
{
    /// <summary>
    /// DB Table 스키마에서 공통으로 쓰이는 상수들의 목록 입니다.
    /// </summary>
    public class FieldNameBase
    {
        public static readonly string Id = "Id";
        public static readonly string Parent = "Parent";
    }

    class DBPath : Singleton<DBPath>
    {
        static private string _path = DB.PATH_DATA + "/coba.db";
        static public string Path
        {
            get
            {
                FSLogger.DebugC(_path);
                return _path;
            }
        }
    }

    [Serializable]
    public class TableBase
    {
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int UID { set; get; }
    }

    public class DataBase
    {
        public string Id { set; get; }

        public string Parent { set; get; }
    }
}
