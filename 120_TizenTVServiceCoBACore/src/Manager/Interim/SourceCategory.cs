namespace Tizen.TV.Service.CoBA.Core.Manager
{
    /// <summary>
    /// Interim copy of the source category enum of src/Manager/SourceManager.4.cs (pending).
    /// </summary>
    public enum SourceCategory
    {
        Invalid = -1,
        None = 0,
        CABLE_BOX = 1,
        GAME_CONSOLE = 2,
        PC = 3,
        DISC_PLAYER = 4,
        HOME_THEATER = 5,
        OTT = 6,
    }
}
