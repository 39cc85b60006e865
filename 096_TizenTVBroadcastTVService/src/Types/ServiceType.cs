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
        Virtual,
        // Named by the CoBA engine's source and TV-service managers (120); they stand after the
        // last member so that no value above changes.
        DigitalTV = 100,
        DigitalRadio,
        DigitalTV_C,
        DigitalRadio_C,
        DigitalTV_IPTV,
    }
}
