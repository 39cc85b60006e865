/*
 * Picks the resolver for a runtime mode. Explicit Standalone and Service are kept as given and
 * Test is treated as Service. Auto, or any other value, is decided at run time: if the flag file
 * exists, Service is used; otherwise the configured DDR memory size chooses between Service and
 * Standalone. Only the Standalone path initializes CoSS before building its resolver, and the
 * chosen mode is logged next to the requested one.
 */
using System;
using System.IO;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.System.Config;

namespace Tizen.TV.Service.ContentSharing.Resolver
{
    internal static class ContentResolverFactory
    {
        public static readonly string COSS_SERVICE_MODE_RUNNING_FLAG = "/home/owner/share/coss-service";

        public static IContentResolver CreateContentResolver(IContentResolverListener listener, UserConfigurationInfo userConfigurationInfo, RuntimeMode mode)
        {
            RuntimeMode modeCoordination = mode;
            switch (mode)
            {
                case RuntimeMode.Standalone:
                case RuntimeMode.Service:
                    modeCoordination = mode;
                    break;
                case RuntimeMode.Test:
                    // Test mode gets the same service-backed resolver as Service mode.
                    modeCoordination = RuntimeMode.Service;
                    break;
                case RuntimeMode.Auto:
                default:
                    // The flag file is checked first; when it exists, the memory size is never
                    // read.
                    FileInfo fi = new FileInfo(COSS_SERVICE_MODE_RUNNING_FLAG);
                    if (fi.Exists)
                    {
                        FSLogger.Info("[CoSS] Already running in Service Mode!");
                        modeCoordination = RuntimeMode.Service;
                    }
                    else
                    {
                        FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.DDR_MEMORY_SIZE, out int ddrsize);
                        SystemInfoDdrE memory_size = (SystemInfoDdrE)ddrsize;

                        FSLogger.Info($"[CoSS] DDR Memory Size : {memory_size}");
                        // Enum values 0, 1 and 2 select Standalone (the log line links these to
                        // under 2.5G of DDR), and 3 or more select Service. Because of the cast to
                        // uint, a negative value becomes a very large number, so it also selects
                        // Service.
                        if ((uint)memory_size < 3)
                        {
                            FSLogger.Info("[CoSS] CoSS Service is not running on this model (DDR is less than 2.5G)");
                            modeCoordination = RuntimeMode.Standalone;
                        } 
                        else
                        modeCoordination = RuntimeMode.Service;
                    }

                    break;
            }

            FSLogger.Info($"[CoSS] RuntimeMode:[Original:{mode}|Coordinated:{modeCoordination}]");
            switch (modeCoordination)
            {
                case RuntimeMode.Service:
                    return new ContentResolverService(listener, userConfigurationInfo);
                case RuntimeMode.Standalone:
                    // CoSS.Initialize runs only on this path; the Service path never calls it.
                    CoSS.Initialize();
                    return new ContentResolverStandalone(listener, userConfigurationInfo);
                default:
                    throw new ArgumentException($"[CoSS] Invalid RuntimeMode:{mode}");
            }
        }
    }
}
