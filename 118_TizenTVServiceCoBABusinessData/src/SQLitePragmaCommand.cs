using System.Linq;

using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.BusinessData
{
    public class SQLitePragmaCommand : IPragmaCommand
    {
        public bool IsIntegrityCheckOK()
        {
            // SQLite replies ok when integrity_check finds no problems. A null or empty reply
            // counts as failure, and any other text returns false.
            string result = ControlDBPragma.ExecutePragmaCommand<string>("pragma integrity_check");
            if (string.IsNullOrEmpty(result))
            {
                FSLogger.ErrorC("[Exception] Failed integrity_check");
                return false;
            }

            return result.Equals("ok");
        }

        public int GetDBVersion()
        {
            return ControlDBPragma.ExecutePragmaCommand<int>("pragma user_version");
        }

        public bool SetDBVersion(int newVersion)
        {
            string command = string.Format("pragma user_version={0}", newVersion);

            // Success is decided by the read-back below, not by this return value; result only
            // feeds the log line.
            int result = ControlDBPragma.ExecutePragmaCommand<int>(command);
            int currentVersion = GetDBVersion();

            if (newVersion == currentVersion)
            {
                return true;
            }

            FSLogger.ErrorC("[Exception] Failed to set new db version(%d1): {%d2} != {%d3}", result, newVersion, currentVersion);
            FSLogger.Exception(new System.Exception("Failed to set new db version"));
            return false;
        }

        public string GetJournalMode()
        {
            return ControlDBPragma.ExecutePragmaCommand<string>("pragma journal_mode");
        }

        public bool SetJournalMode(string journalMode)
        {
            // The mode is concatenated into the SQL text, so it is limited to letters. For
            // example, WAL passes, while an empty string or wal2 is rejected and logged.
            if (string.IsNullOrEmpty(journalMode) || !journalMode.All(char.IsLetter))
            {
                FSLogger.ErrorC("[Exception] Failed to set new journal mode: %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, journalMode);
                return false;
            }

            string command = "pragma journal_mode=" + journalMode;

            // Assigning journal_mode returns the mode actually in effect, which can differ from
            // the request when SQLite declines the change.
            if (ControlDBPragma.ExecutePragmaCommand<string>(command).Equals(journalMode))
            {
                return true;
            }

            FSLogger.ErrorC("[Exception] Failed to set new journal mode: %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, journalMode);
            FSLogger.Exception(new System.Exception("Failed to set new journal mode"));
            return false;
        }

        public int GetSynchronousMode()
        {
            return ControlDBPragma.ExecutePragmaCommand<int>("pragma synchronous");
        }

        public bool SetSynchronousMode(int syncMode)
        {
            // SQLite synchronous levels are 0 OFF, 1 NORMAL, 2 FULL and 3 EXTRA. For example,
            // requesting 1 and reading back 2 returns false.
            string command = string.Format("pragma synchronous={0}", syncMode);

            int result = ControlDBPragma.ExecutePragmaCommand<int>(command);
            int currentMode = GetSynchronousMode();

            if (syncMode == currentMode)
            {
                return true;
            }

            FSLogger.ErrorC("[Exception] Failed to set new synchronous mode(%d1): {%d2} != {%d3}", result, syncMode, currentMode);
            FSLogger.Exception(new System.Exception("Failed to set new synchronous mode"));
            return false;
        }
    }
}
