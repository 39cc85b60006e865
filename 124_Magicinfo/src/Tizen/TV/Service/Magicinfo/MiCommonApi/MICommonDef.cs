/*
 * Holds the log tag passed with every Log.Info call in these wrappers.
 */
namespace Tizen.TV.Service.Magicinfo.MiCommonApi
{
    public class MICommonDef
    {
        public static string LogTag = "mi-common-api-cs";
    }
}
