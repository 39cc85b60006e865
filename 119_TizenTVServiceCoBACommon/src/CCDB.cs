/*
 * Supplies the SQLite database file path and, on every read, first makes sure the SQLitePCL native
 * provider has been set and frozen. The setup happens at most once per success. If setup throws,
 * the flag stays false, so the next read tries again. The path falls back to the shared trusted
 * directory plus "/sqlite.db" whenever it is null or empty.
 */
using System;
using Tizen.Applications;

namespace Tizen.TV.Service.CoBA.Common
{
    public static class CCDB
    {
        private static string m_path = "";
        public static string PATH
        {
            get
            {
                try
                {
                    // Setup runs lazily inside the getter. Callers that read PATH to open a
                    // connection therefore get a configured provider first.
                    if (RawInitCompleted == false)
                    {
                        FSLogger.Error("RawInitCompleted is false");
                        SQLitePCL.raw.SetProvider(new SQLitePCL.SQLite3Provider_sqlite3());
                        FSLogger.Error("End SetProvider");
                        SQLitePCL.raw.FreezeProvider(true);
                        FSLogger.Error("End FreezeProvider");
                        RawInitCompleted = true;
                    }
                }
                catch (Exception ex)
                {
                    FSLogger.Exception(new Exception("SetProvider or FreezeProvider Exception!!"));
                    FSLogger.Exception(ex);
                    // Resetting the flag makes the next PATH read repeat SetProvider and
                    // FreezeProvider rather than staying unconfigured.
                    RawInitCompleted = false;
                }

                // A null or empty value, including one assigned through the setter, is replaced by
                // the default. A non-empty value set earlier is kept as is.
                if (string.IsNullOrEmpty(m_path) == true)
                {
                    m_path = DB.PATH_SHARED_TRUSTED + "/sqlite.db";
                    FSLogger.Debug("m_path: {0}", m_path);
                }

                return m_path;
            }
            set => m_path = value;
        }
        public static bool RawInitCompleted { get; private set; } = false;
    }
}
