namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// The column names of the older CriteriaHelper API (VRView, 142 uses them): each is the ServiceDataTag it reads.
    /// </summary>
    public static class ChannelDataItem
    {
        public const int CHANNEL_DATA_SERVICE_ID = (int)ServiceDataTag.ServiceID;
        public const int CHANNEL_DATA_ATTRIBUTE_INFO = (int)ServiceDataTag.ServiceType;
        public const int CHANNEL_DATA_MAJOR_NUMBER = (int)ServiceDataTag.Major;
        public const int CHANNEL_DATA_MINOR_NUMBER = (int)ServiceDataTag.Minor;
        public const int CHANNEL_DATA_NAME = (int)ServiceDataTag.ServiceName;
        public const int CHANNEL_DATA_APPLIED_ANTENNA = (int)ServiceDataTag.RelatedAntennaMode;
    }

    /// <summary>
    /// The older API's criterion: a service whose channel type equals the value given.
    /// </summary>
    public static class CriteriaType
    {
        public const int Criteria_EqualTo = (int)ServiceDataTag.ChannelType;
    }
}
