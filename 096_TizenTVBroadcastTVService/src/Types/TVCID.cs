namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// TV service client ids (the Setting package's data control asks as the first one).
    /// </summary>
    public enum TVCID : ushort
    {
        TVCID_MIN = 0,
    }
}
