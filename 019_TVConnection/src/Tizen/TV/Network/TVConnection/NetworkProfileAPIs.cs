using System;

namespace Tizen.TV.Network.TVConnection
{
    // Connection profile APIs
    public static class NetworkProfileAPIs
    {
        /// <summary>
        /// Sets flag to whether the current profile has a default gateway; throws
        /// InvalidOperationException when the platform call fails.
        /// </summary>
        public static void ConnProfileCheckDefaultGateway(ref bool flag)
        {
            int ret = Interop.Vdcapi.ConnProfileCheckDefaultGateway(ref flag);
            if (ret != 0)
            {
                throw new InvalidOperationException("connection_profile_check_default_gateway failed: " + ret);
            }
        }
    }
}
