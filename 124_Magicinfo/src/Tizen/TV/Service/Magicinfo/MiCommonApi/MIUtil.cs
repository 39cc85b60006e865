/*
 * Static helpers that ask native code for schedule file paths and copy them into managed strings
 * through buffers of capacity 256.
 */
using System.Text;
namespace Tizen.TV.Service.Magicinfo.MiCommonApi
{
    public class MIUtil
    {
        public MIUtil()
        {
        }
        /// <summary>
        /// On failure it returns false and leaves localSchedulePath unchanged; the path is copied
        /// out only on success.
        /// </summary>
        public static bool CheckLocalSchedule(ref string localSchedulePath)
        {
            StringBuilder file_path = new StringBuilder("", 256);
            bool result = Interop.MICommonApis.mi_common_check_local_schedule(file_path);

            if (!result)
            {
                Log.Info(MICommonDef.LogTag, "CheckLocalSchedule Failed : " + result.ToString());
                return false;
            }
            localSchedulePath =file_path.ToString();
            Log.Info(MICommonDef.LogTag, "Local Schedule Path : " + localSchedulePath);
            return true;
        }

        /// <summary>
        /// output is assigned whether or not the native check passes, so read it only after
        /// checking the returned flag.
        /// </summary>
        public static bool CheckDeployedSchFilePath(ref string output, string usbpath="")
        {
            StringBuilder local_sch_file_path = new StringBuilder("", 256);
            bool result = Interop.MICommonApis.mi_common_check_deployed_sch_filepath(local_sch_file_path, usbpath);
            output =local_sch_file_path.ToString();

            return result;
        }
    }
}
