using System;

namespace Tizen.TV.Broadcast.Pvr
{
    /// <summary>
    /// Asks the PVR service about recordings in progress.
    /// </summary>
    public class ControlAPI
    {
        private static ControlAPI instance = null;
        private static object looker = new object();
        private static bool isSupportPVR = true;

        private ControlAPI()
        {
            isSupportPVR = PrivilegeChecker.IsSupported();
            if (!(PrivilegeChecker.IsAllowed("http://tizen.org/privilege/internal/default/platform")))
                throw new MethodAccessException("http://tizen.org/privilege/internal/default/platform");
        }

        public static ControlAPI GetInstance()
        {
            lock (looker)
            {
                if (instance == null)
                {
                    instance = new ControlAPI();
                }
                return instance;
            }
        }

        /// <summary>
        /// result is true only when the service answers 1; the native status is returned.
        /// </summary>
        public int IsRecordingNow(ref bool result)
        {
            if (isSupportPVR == false)
            {
                throw new NotImplementedException();
            }
            uint _result = 0;
            int ret = PvrServiceCTypeAPI.svc_pvr_is_recording_now(ref _result);
            result = _result == 1;
            return ret;
        }

        public int IsChChangeAvailableOnRecording(ulong serviceId, ref bool result)
        {
            if (isSupportPVR == false)
            {
                throw new NotImplementedException();
            }
            uint _result = 0;
            int ret = PvrServiceCTypeAPI.svc_pvr_is_ch_change_available_on_recording(serviceId, ref _result);
            result = _result == 1;
            return ret;
        }

        /// <summary>
        /// Fills serviceIdList with the IDs of the services being recorded (up to its length) and
        /// count with their number; the native status is returned.
        /// </summary>
        public int GetRecordingServiceidList(ulong[] serviceIdList, ref int count)
        {
            if (isSupportPVR == false)
            {
                throw new NotImplementedException();
            }
            return PvrServiceCTypeAPI.svc_pvr_get_recording_service_id_list(serviceIdList, serviceIdList.Length, ref count);
        }
    }
}
