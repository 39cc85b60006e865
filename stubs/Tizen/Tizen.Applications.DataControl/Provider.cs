// Stand-in for the Tizen platform's data control provider (Tizen.Applications.DataControl.Provider):
// Run() makes the provider reachable under its data id (ProviderHost), where the consumers'
// requests reach its On... handlers; Stop() withdraws it. SendDataChange hands the change to the
// consumers listening (ProviderHost.DataChanged).
using System;

namespace Tizen.Applications.DataControl
{
    /// <summary>
    /// Runs the provider inside the process. Run registers it with ProviderHost under its data id,
    /// Stop removes it, and Dispose stops it if it is still running. Map requests arrive through
    /// the internal Request methods, whose default handlers answer false. SendDataChange throws
    /// unless the data is non-null and the provider is running.
    /// </summary>
    public abstract class Provider : IDisposable
    {
        public Provider(string dataID)
        {
            DataID = dataID ?? throw new ArgumentException("Invalid data id", nameof(dataID));
        }

        public string DataID { get; }

        public bool IsRunning { get; private set; }

        public void Run()
        {
            ProviderHost.Register(this);
            IsRunning = true;
        }

        public void Stop()
        {
            ProviderHost.Unregister(this);
            IsRunning = false;
        }

        public void SendDataChange(ChangeType type, Bundle changedData)
        {
            if (changedData == null)
            {
                throw new ArgumentException("Invalid changed data", nameof(changedData));
            }
            if (!IsRunning)
            {
                throw new InvalidOperationException("The provider " + DataID + " is not running");
            }
            ProviderHost.RaiseDataChanged(this, type, changedData);
        }

        protected abstract SelectResult OnSelect(string query, string where, string[] columList, int columnCount, string order, int pageNum, int countPerPage);

        protected abstract InsertResult OnInsert(string query, Bundle insertData);

        protected abstract UpdateResult OnUpdate(string query, string where, Bundle updateData);

        protected abstract DeleteResult OnDelete(string query, string where);

        protected virtual MapGetResult OnMapGet(string key) => new MapGetResult(null, false);

        protected virtual MapAddResult OnMapAdd(string key, string value) => new MapAddResult(false);

        protected virtual MapRemoveResult OnMapRemove(string key, string value) => new MapRemoveResult(false);

        protected virtual MapSetResult OnMapSet(string key, string oldValue, string newValue) => new MapSetResult(false);

        protected virtual MapBulkAddResult OnMapBulkAdd(BulkData bulkAddData) => new MapBulkAddResult(null, false);

        protected virtual DataChangeListenResult OnDataChangeListenRequest(string requestAppID) => new DataChangeListenResult(ResultType.Success);

        internal MapGetResult RequestMapGet(string key) => OnMapGet(key);

        internal MapAddResult RequestMapAdd(string key, string value) => OnMapAdd(key, value);

        internal MapRemoveResult RequestMapRemove(string key, string value) => OnMapRemove(key, value);

        internal MapSetResult RequestMapSet(string key, string oldValue, string newValue) => OnMapSet(key, oldValue, newValue);

        internal MapBulkAddResult RequestMapBulkAdd(BulkData data) => OnMapBulkAdd(data);

        protected virtual void Dispose(bool disposing)
        {
            if (IsRunning)
            {
                Stop();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
