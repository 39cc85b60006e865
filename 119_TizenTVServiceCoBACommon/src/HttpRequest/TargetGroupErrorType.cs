using System.Runtime.Serialization.Json;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography.X509Certificates;
using Tizen.Network.Connection;

namespace Tizen.TV.Service.CoBA.Common.HttpRequest
{
#pragma warning disable CS0169
    /// <summary>
    /// @brief This is the Class for the error of Target Group State request
    /// </summary>
    public class TargetGroupErrorType
    {
        /// <summary>
        /// Both codes are negative and mark failed Target Group State requests, so new codes must
        /// stay distinct from these.
        /// </summary>
        public const int GPM_ERROR = -3;
        public const int TARGET_GROUP_TAG_NOT_SUPPORT = -4;
    }
}
