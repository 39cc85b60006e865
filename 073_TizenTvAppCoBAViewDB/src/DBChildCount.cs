namespace Tizen.Tv.App.CoBA.ViewDB
{
    /// <summary>
    /// The notifier's count of changed children: a batch of item updates starts at NotExist (sent item by
    /// item), any other batch at Default; a count above NotExist sends the batch as a tree update.
    /// </summary>
    internal enum DBChildCount
    {
        NotExist = 0,
        Default = 1,
    }
}
