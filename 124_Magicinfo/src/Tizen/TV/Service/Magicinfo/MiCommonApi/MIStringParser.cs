/*
 * Entry points that turn XML text, or a name, into native-backed containers, plus a helper that
 * loads XML text from disk. Both loaders return null when the native null check flags the result.
 */
using System.IO;
namespace Tizen.TV.Service.Magicinfo.MiCommonApi
{
    public class MIStringParser
    {
        public MIStringParser()
        {

        }
        /// <summary>
        /// Logs the full XML source before parsing. Callers must check the result for null before
        /// calling GetScheduleData on it.
        /// </summary>
        public static MIScheduleContainer LoadParser(string strXmlSrc)
        {
            Log.Info(MICommonDef.LogTag, "strXmlSrc : " + strXmlSrc);

            System.IntPtr schedulecontainer_ptr = Interop.MICommonApis.mi_common_load_parser(strXmlSrc);
            bool is_schedule_null = Interop.MICommonApis.mi_common_is_schedule_object_null(schedulecontainer_ptr);
            Log.Info(MICommonDef.LogTag, "MIScheduleContainer isNullObj : " + is_schedule_null.ToString());
            if (is_schedule_null)
            {
                return null;
            }
            MIScheduleContainer mIScheduleContainer = new MIScheduleContainer();
            mIScheduleContainer.SetUnManagedPtr(schedulecontainer_ptr);
            return mIScheduleContainer;
        }

        /// <summary>
        /// Returns the string length in UTF-16 characters, not bytes. A missing file returns 0 and
        /// leaves XmlSrc as it was, and an existing empty file also returns 0.
        /// </summary>
        public static long ReadFile(string Filename, ref string XmlSrc)
        {
            if (!File.Exists(Filename))
            {
                Log.Info(MICommonDef.LogTag, "ReadFile File soes not Exist : " + Filename);
                return 0;
            }
            XmlSrc = File.ReadAllText(Filename);
            return XmlSrc.Length;
        }

        /// <summary>
        /// name goes unchanged to the native loader, and null means the native check flagged the
        /// container.
        /// </summary>
        public static MIFileContainer LoadExtentParser(string name)
        {
            System.IntPtr filecontainer_ptr = Interop.MICommonApis.mi_common_load_extent_parser(name);

            bool is_file_container_null = Interop.MICommonApis.mi_common_is_file_container_object_null(filecontainer_ptr);
            if (is_file_container_null)
            {
                return null;
            }
            MIFileContainer mIFileContainer = new MIFileContainer();
            mIFileContainer.SetUnManagedPtr(filecontainer_ptr);
            return mIFileContainer;
        }
    }
}
