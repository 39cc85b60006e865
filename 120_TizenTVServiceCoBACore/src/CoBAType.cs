namespace Tizen.TV.Service.CoBA.Core
{
    /// <summary>
    /// Fixed parts of component ids: a category and a name joined as "d/demo" or "d/media.category".
    /// </summary>
    internal static class CoBAType
    {
        public const string delimeterID = "/";
    }
}
