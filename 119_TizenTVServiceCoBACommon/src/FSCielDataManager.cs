using System.Threading.Tasks;
using System;

namespace Tizen.TV.Service.CoBA.Common
{
    /// <summary>
    /// A CiEL API request class
    /// </summary>
    public sealed partial class FSCielDataManager
    {
        /// <summary>
        /// Interface for CiEL data changed event.
        /// </summary>
        public interface ICielDataChangedListener{
            /// <summary>
            /// This function is called when api data is obtained.
            /// </summary>
            /// <param name="e">Request API</param>
            /// <param name="data">Api data</param>
            void OnDataUpdate(APIType e, string data);
        }

        /// <summary>
        /// The list of CiEL APIs that can be requested
        /// </summary>
        public enum APIType
        {
            Placement,
        };
        private static FSCielDataManagerST st;
        /// <summary>
        /// A function that gets placement information.
        /// </summary>
        /// <param name="requestData">Data for API request</param>
        /// <param name="listener">Listener for changing Ciel data</param>
        /// <returns>Requested data</returns>
        public async Task<String> GetPlacementData(FSHttpRequest.RequestData requestData, ICielDataChangedListener listener)
        {
            // The privilege check runs before a listener is added or any request is made.
            FSPrivilegeUtil.PrivilegeChecker();
            FSLogger.DebugC("GetPlacementData");
            st.AddListener(requestData, listener);
            // Delegates to the shared instance, so every manager object shares one cache and one
            // in-progress list.
            return await st.GetPlacementData(requestData);
        }

        private static int stCnt;
        private static readonly object stLock = new object();
        /// <summary>
        /// A constructor
        /// </summary>
        public FSCielDataManager()
        {
            // The lock is static, like stCnt and st, which are shared across instances.
            lock (stLock)
            {
                if (stCnt == 0)
                {
                    // The shared instance is created only when the instance count goes from 0 to
                    // 1.
                    st = new FSCielDataManagerST();
                }
                stCnt++;
            }

        }

        /// <summary>
        /// A destructor
        /// </summary>
        ~FSCielDataManager()
        {
            lock (stLock)
            {
                stCnt--;
                // When the last instance is finalized, the shared reference is dropped, and with
                // it the cache and in-progress list.
                if (stCnt == 0)
                {
                    st = null;
                }
            }
        }
    }
}
