namespace Tizen.TV.Service.CoBA.Core.Manager
{
    /// <summary>
    /// Interim form of src/Manager/BixbyManager*.cs (pending: it needs IBixbyHandler and the voice
    /// platform API). Initialize only marks it initialized.
    /// </summary>
    public sealed class BixbyManager
    {
        public bool Initialized { get; private set; } = false;

        public void Initialize()
        {
            Initialized = true;
        }
    }
}
