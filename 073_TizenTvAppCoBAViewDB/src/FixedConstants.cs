namespace Tizen.Tv.App.CoBA.ViewDB
{
    /// <summary>
    /// UIDs that mark a row not (yet) stored: -1, as the other checks of the entity and element UIDs compare.
    /// </summary>
    internal static class FixedConstants
    {
        public const int INVALID_UID = -1;
        public const int INVALID_ENTITY_UID = -1;
    }
}
