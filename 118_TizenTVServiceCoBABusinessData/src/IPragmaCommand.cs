/*
 * Declares a database integrity check, plus getters and bool-returning setters for version,
 * journal mode and synchronous mode.
 */
namespace Tizen.TV.Service.CoBA.BusinessData
{
    public interface IPragmaCommand
    {
        bool IsIntegrityCheckOK();

        int GetDBVersion();
        bool SetDBVersion(int newVersion);

        string GetJournalMode();
        bool SetJournalMode(string journalMode);

        int GetSynchronousMode();
        bool SetSynchronousMode(int syncMode);
    }
}
