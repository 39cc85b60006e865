namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// Specifies NavigationMode.
    /// </summary>
    public enum NavigationMode
    {
        /// <summary>
        /// Values are implicit from All = 0, so declaration order fixes each mode's number.
        /// </summary>
        All,
        Digital,
        Analog,
        Favorites,
        Satellite,
        Provider,
        Scrambled,
        Free,
        Bouquets,
        Themes,
        Genres,
        TV,
        Radio,
        Other,
        Full,
        Without3D,
        Virtual,
        Hotel
    }
}
