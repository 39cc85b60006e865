using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    /// <summary>
    /// Interface for Changed Web App List Listener
    /// </summary>
    public interface IChangedWebAppListener
    {
        /// <summary>
        /// Changed USB App List Listener
        /// </summary>
        /// <param name="storedId">application id</param>
        /// <param name="isExist">exist or not</param>
        void OnChangedUSBApp(string storedId, bool isExist);

        /// <summary>
        /// Changed Lock App List Listener
        /// </summary>
        /// <param name="storedId">application id</param>
        /// <param name="islocked">lock or unlock</param>
        void OnChangedLockApp(string storedId, bool islocked);

        /// <summary>
        /// Setup Preveiw is changed
        /// </summary>
        /// <param name="storeId">application id</param>
        void OnChangedSetupPreview(string storeId);

        /// <summary>
        /// IconChange
        /// </summary>
        void OnWASIconUpdated();
    }
}
