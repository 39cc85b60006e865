using Tizen.TV.Service.ContentSharing.Common;

namespace Tizen.TV.Service.ContentSharing
{
    /// <summary>
    /// The local engine of a standalone process: it runs under the running application's package
    /// (its data and cache paths).
    /// </summary>
    internal static class CoSS
    {
        public static void Initialize()
        {
            PackageInfo.Initialize(Tizen.Applications.Application.Current?.ApplicationInfo.PackageId);
        }
    }
}
