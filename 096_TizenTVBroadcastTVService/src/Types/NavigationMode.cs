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
        Hotel,
        // Named by the CoBA engine's source and TV-service managers (120); they stand after the
        // last member so that no value above changes.
        None,
    }
}
