namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// Columns that CriteriaHelper filters, sorts and fetches by. A column is the service data
    /// tag of the same datum, so a criteria column and the tag read back from ServiceData agree.
    /// </summary>
    public enum ServiceCriteria
    {
        Type = (int)ServiceDataTag.ChannelType,
        NumberIndex = (int)ServiceDataTag.ChannelNumber,
        IsDigital = (int)ServiceDataTag.Digital,
        SdsServiceId = (int)ServiceDataTag.ServiceID,
        MajorNumber = (int)ServiceDataTag.Major,
        MinorNumber = (int)ServiceDataTag.Minor,
        Name = (int)ServiceDataTag.ServiceName,
        SdsService = (int)ServiceDataTag.ServiceType,
        AccessCtrlType = (int)ServiceDataTag.LockedMode,
        SdsFreeCa = (int)ServiceDataTag.Scrambled,
        FavoriteId = (int)ServiceDataTag.FavoriteID,
        SDSSatelliteId = (int)ServiceDataTag.SatelliteID,
        SdsGenre = (int)ServiceDataTag.AirtelGenre,
    }
}
