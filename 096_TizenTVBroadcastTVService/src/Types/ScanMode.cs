/*
 * Channel scan modes, from generic air and cable scans to operator-specific ones. Values count up
 * by one from AirCable = 0, after Unknown = -1.
 */
namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// Scan Mode
    /// </summary>
    public enum ScanMode
    {
        Unknown = -1,
        AirCable = 0,
        Air,
        Cable,
        AirDigital,
        AirAnalog,
        CableDigital,
        CableAnalog,
        TurboScan,
        AirAnalogSecam,
        CableAnalogSecam,
        Satellite,
        Freesat,
        Tivusat,
        CanalDigitalSat,
        CdTvvTelesat,
        Astra192e,
        DigitalPlus,
        NcPlus,
        DSmart,
        Digiturk,
        AirTel,
        Fransat,
        FreeviewnzSat,
        Skylink,
        Nnk,
        DVBNTAirDigital,
        DVBNTAirAnalog,
        DVBNTCableDigital,
        DVBNTCableAnalog,
        HDAustria,
        OTAU,
        Magyarorszag,
        Polsat,
        Tricolor,
        Telekarta,
        NTVPlus,
        Digi,
        MTSSat,
        ISDBPALAirDigital,
        ISDBPALAirAnalog,
        ISDBPALCableDigital,
        ISDBPALCableAnalog,
        SunDirect,
        DishTV,
        Diveo,
        SimpliTV,
        AlmaSat,
        TKGS,
        BulgariaA1,
        JapanBS,
        JapanCS,
        FreesatM7,
        UPCDirect,
        FocusSat,
        SlovakTelekom,
        /// <summary>
        /// DigiSk shares 54 with the member above. An implicit member after an alias continues from
        /// the alias, so the next member is 55 and the last is 58.
        /// </summary>
        DigiSk = SlovakTelekom,
        DigiSlovakia,
        TMobileCz,
        TellyCz,
        Osterreichliste
    }
}
