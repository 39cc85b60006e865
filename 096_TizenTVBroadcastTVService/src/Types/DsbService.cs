namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// Broadcast service kinds, numbered as the service_type of the service descriptor.
    /// </summary>
    public enum DsbService
    {
        Invalid = 0x00,
        DigitalTvService = 0x01,
        DigitalRadioSoundsService = 0x02,
        DataBroadcastingService = 0x0C,
    }
}
