/*
 * Exposes PVR file utilities through a lazily created singleton whose methods forward to native
 * functions in PvrServiceCTypeAPI. Creating the instance records whether the platform supports PVR
 * and requires the internal platform privilege, so GetInstance throws MethodAccessException when
 * that privilege is missing. Each method checks the stored support flag, logs, calls one native
 * function and returns its integer status unchanged. Native yes/no answers arrive as a uint and
 * are turned into a bool written to the caller's ref parameter.
 */
using System;
using Tizen.TV.Broadcast.Pvr.Types;

namespace Tizen.TV.Broadcast.Pvr
{
    /// <summary>
    /// Provide function about Util.
    /// </summary>
    public class UtilAPI
    {
        private static UtilAPI instance = null;
        private static object looker = new object();
        /// <summary>
        /// Starts true and is only overwritten when the constructor runs; every instance method
        /// reads it, so its value reflects the check made at construction.
        /// </summary>
        private static bool isSupportPVR = true;

        private UtilAPI()
        {
            isSupportPVR = PrivilegeChecker.IsSupported();
            // The support check runs before the privilege check, so the static flag is updated
            // even when construction then throws and no instance is stored.
            if (!(PrivilegeChecker.IsAllowed("http://tizen.org/privilege/internal/default/platform")))
                throw new MethodAccessException("http://tizen.org/privilege/internal/default/platform");
        }

        /// <summary>
        /// Get UtilAPI singleton instance.
        /// </summary>
        public static UtilAPI GetInstance()
        {
            Interop.Logger.Fatal("UtilAPI GetInstance");
            // Double-checked locking: the outer test skips the lock once an instance exists, and
            // the inner test stops two threads that both passed the outer test from each building
            // an instance.
            if (instance == null)
            {
                lock (looker)
                {
                    if (instance == null)
                    {
                        instance = new UtilAPI();
                        return instance;
                    }
                }
            }

            return instance;
        }

        public int GetPvrFileInfo(string filePath, ref PvrFileInfo pvrInfo)
        {
            // Every public method starts with this guard. On a device without PVR support each
            // call throws instead of returning a status code, except IsSupportPvr, which reports
            // false through its result when support is missing.
            if (isSupportPVR == false)
            {
                throw new NotImplementedException();
            }
            Interop.Logger.Fatal("UtilAPI GetPvrFileInfo");
            // The native call fills pvrInfo in place; its returned status is passed back without
            // interpretation.
            return PvrServiceCTypeAPI.svc_pvr_get_pvr_file_info(filePath, ref pvrInfo);
        }

        public int DeleteRecordFile(string filePath, ref bool result)
        {
            if (isSupportPVR == false)
            {
                throw new NotImplementedException();
            }
            Interop.Logger.Fatal("==================== Run GetRecordingServiceidList ====================");

            uint _result = 0;
            int ret = 0;
            ret = PvrServiceCTypeAPI.svc_pvr_delete_record_file(filePath, ref _result);
            // Only a native flag of exactly 1 becomes true; 0 or any other value, such as 2,
            // yields false. The ref result is set whether or not ret signals an error.
            if (_result == 1)
                result = true;
            else
                result = false;
            return ret;
        }

        public int IsFileRecordedLocal(string filePath, ref bool result)
        {
            if (isSupportPVR == false)
            {
                throw new NotImplementedException();
            }
            Interop.Logger.Fatal("==================== Run IsFileRecordedLocal ====================");
            uint _result = 0;
            int ret = 0;
            ret = PvrServiceCTypeAPI.svc_pvr_is_file_recorded_local(filePath, ref _result);
            // Same mapping as in DeleteRecordFile: 1 gives true, anything else gives false,
            // independent of ret.
            if (_result == 1)
                result = true;
            else
                result = false;
            return ret;
        }

        public int IsRecordingFile(string filePath, ref bool result)
        {
            if (isSupportPVR == false)
            {
                throw new NotImplementedException();
            }
            Interop.Logger.Fatal("==================== Run IsRecordingFile ====================");

            uint _result = 0;
            int ret = 0;
            ret = PvrServiceCTypeAPI.svc_pvr_is_recording_file(filePath, ref _result);
            if (_result == 1)
                result = true;
            else
                result = false;
            return ret;
        }

        public int IsSupportPvr(ref bool result)
        {
            // Unlike the other methods, a missing platform feature is reported as status 0 with
            // result false, and the native service is not called.
            if (isSupportPVR == false)
            {
                result = false;
                return 0;
            }
            Interop.Logger.Fatal("==================== Run IsSupportPvr ====================");

            uint _result = 0;
            int ret = 0;
            // With the feature present, the native service still decides, so result can be false
            // here too.
            ret = PvrServiceCTypeAPI.svc_pvr_is_support_pvr(ref _result);
            if (_result == 1)
                result = true;
            else
                result = false;
            return ret;
        }

        public int GetSystemRecordNum(ref int count)
        {
            if (isSupportPVR == false)
            {
                throw new NotImplementedException();
            }
            Interop.Logger.Fatal("==================== Run GetSystemRecordNum ====================");
            // count is written directly by the native call, with no conversion.
            return PvrServiceCTypeAPI.svc_pvr_get_system_record_num(ref count);
        }

        public int IsThisWholeFileExceededRetentionLimit(string fileName, ref bool limitFile)
        {
            if (isSupportPVR == false)
            {
                throw new NotImplementedException();
            }
            Interop.Logger.Fatal("==================== Run IsThisWholeFileExceededRetentionLimit ====================");

            uint _limitFile = 0;
            int ret = 0;
            ret = PvrServiceCTypeAPI.svc_pvr_is_this_whole_file_exceeded_retention_limit(fileName, ref _limitFile);
            // limitFile is true only when the native flag equals 1.
            if (_limitFile == 1)
                limitFile = true;
            else
                limitFile = false;
            return ret;
        }

        // Preview about PVR
        public int IsThumbnailValid(string fileName, int position, ref bool result)
        {
            if (isSupportPVR == false)
            {
                throw new NotImplementedException();
            }
            Interop.Logger.Fatal("==================== Run IsThumbnailValid ====================");

            uint _result = 0;
            int ret = 0;
            // position is forwarded unchanged; no range check is done here.
            ret = PvrServiceCTypeAPI.svc_pvr_is_thumbnail_valid(fileName, position, ref _result);
            if (_result == 1)
                result = true;
            else
                result = false;
            return ret;
        }

        public int GetCIThumbType(string filename, ref PsPvrThumbType thumbType, ref bool result)
        {
            if (isSupportPVR == false)
            {
                throw new NotImplementedException();
            }
            Interop.Logger.Fatal("==================== Run GetCIThumbType ====================");

            uint _result = 0;
            int ret = 0;
            // thumbType is passed to the native call by reference and comes back filled, while the
            // validity flag goes through the same 1-means-true mapping into result.
            ret = PvrServiceCTypeAPI.svc_pvr_get_ci_thumb_type(filename, ref thumbType, ref _result);
            if (_result == 1)
                result = true;
            else
                result = false;
            return ret;
        }
    }
}
