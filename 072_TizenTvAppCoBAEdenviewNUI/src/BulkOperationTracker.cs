/*
 * Disables UI updates on an ImplNUI while at least one tracker is alive, using a static counter
 * that every instance shares. The first construction turns updates off and the matching last
 * Dispose turns them back on, so nested trackers cause only one toggle each way.
 */
using System;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    class BulkOperationTracker : IDisposable
    {
        static int bulkOperationCount;

        readonly ImplNUI implNui;

        public BulkOperationTracker(ImplNUI implNui)
        {
            FSLogger.Debug("BulkOperationTracker begin");
            this.implNui = implNui;
            bulkOperationCount++;

            // When the first bulk operation starts, disable ui update
            if (bulkOperationCount == 1)
            {
                implNui.SetUiUpdateEnabled(false);
            }
        }

        public void Dispose()
        {
            bulkOperationCount--;

            // When last bulk operation is stopped, enable ui update
            if (bulkOperationCount == 0)
            {
                implNui.SetUiUpdateEnabled(true);
            }
            FSLogger.Debug("BulkOperationTracker end");
        }

        /// <summary>
        /// True between the first construction and the last Dispose, so other code can check
        /// whether a bulk operation is in progress.
        /// </summary>
        public static bool IsActive()
        {
            return bulkOperationCount > 0;
        }
    }
}
