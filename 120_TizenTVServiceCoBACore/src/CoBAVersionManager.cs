/*
 * Keeps one process-wide CoBA version in a static field with no locking; until assigned it reads
 * CoBA_1, the enum's zero value.
 */
namespace Tizen.TV.Service.CoBA.Core
{
    internal static class CoBAVersionManager
    {
        public enum Version
        {
            CoBA_1,
            CoBA_2
        }

        private static Version version;
        public static Version CoBAVersion
        {
            get
            {
                return version;
            }
            set
            {
                version = value;
            }
        }
    }
}
