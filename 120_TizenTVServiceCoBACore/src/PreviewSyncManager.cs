using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    /// <summary>
    /// Keeps the preview store in step with the content database while started (the home services and the
    /// first screen start it before the engine).
    /// </summary>
    public class PreviewSyncManager : Singleton<PreviewSyncManager>
    {
        public void Start()
        {
            PreviewManager.EnableSync();
        }

        public void Stop()
        {
            PreviewManager.DisableSync();
        }
    }
}
