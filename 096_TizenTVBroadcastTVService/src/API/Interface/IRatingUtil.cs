using System;

namespace Tizen.TV.Broadcast.TVService.API.Interface
{
    /// <summary>
    /// IRatingUtil interface for accessing rating utility functions.
    /// </summary>
    public interface IRatingUtil : System.IDisposable
    {
        /// <summary>
        /// Function for checking if the child lock is unblocked.
        /// </summary>
        /// <remarks>
        /// This API provides the function for checking if the child lock
        /// is unblocked by flag temp unblock api
        /// </remarks>
        /// <param name="childLocked">ignored if true</param>
        /// <returns></returns>
        int FlagTempUnblockedValsalinChildLock(ref bool childLocked);
    }
}
