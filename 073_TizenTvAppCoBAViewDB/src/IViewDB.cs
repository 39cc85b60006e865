namespace Tizen.Tv.App.CoBA.ViewDB
{
    /// <summary>
    /// The view database's face; the notifier holds ViewDB itself, so no member is called through it.
    /// </summary>
    internal interface IViewDB
    {
    }
}
