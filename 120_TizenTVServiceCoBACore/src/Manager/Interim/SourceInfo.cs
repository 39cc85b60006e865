namespace Tizen.TV.Service.CoBA.Core.Manager
{
    /// <summary>
    /// Interim form of src/Manager/SourceInfo.cs (pending with src/Manager/**): the members the
    /// built files read.
    /// </summary>
    public sealed class SourceInfo
    {
        public int SourceType { get; set; } = 0;
        public SourceCategory SourceCategory { get; set; } = SourceCategory.None;
    }
}
