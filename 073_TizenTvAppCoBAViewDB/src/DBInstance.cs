namespace Tizen.Tv.App.CoBA.ViewDB
{
    /// <summary>
    /// The database users; the notifier passes its id as the number of attempts of each query.
    /// </summary>
    internal static class DBInstance
    {
        public enum emID
        {
            None,
            CoBAView,
        }
    }
}
