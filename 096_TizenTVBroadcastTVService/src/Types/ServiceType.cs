using System;

namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// Service Type
    /// </summary>
    public enum ServiceType
    {
        /// <summary>
        /// No member is 0, so a default ServiceType matches no name. Radio, Other and Ext take 2 to
        /// 4.
        /// </summary>
        Unknown = -1,
        TV = 1,
        Radio,
        Other,
        Ext,
        Virtual
    }
}
