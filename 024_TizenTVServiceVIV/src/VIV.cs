/*
 * Entry point that sets up the DB paths with the default data folder and then requests the
 * VIVManager singleton; Finish does nothing.
 */
using Tizen.TV.Service.CoBA.Common;
using FSLogger = Tizen.TV.Service.CoBA.Common.FSLogger;

namespace Tizen.TV.Service.VIV
{
    public sealed class VIV
    {
        public static void Initiailize(string packageName)
        {
            DB.Initialize(packageName, null);

            Singleton<VIVManager>.GetInstance();
        }
        public static void Finish()
        {
        }
    }
}
